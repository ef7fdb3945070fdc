/*
 * Describes one piece of track by its turn type, index and curve values, and reports visibility by
 * checking its child renderers against PersonController's current camera.
 */
using UnityEngine;

public class TerrainPart : MonoBehaviour {
    public enum TerrainPartType {
        Forward,
        Right,
        Left
    }    

    public int IndexNumber { get; set; }

    public TerrainPartType partType;

    public float curvature;
    public float m;
    public float n;

    public bool IsVisible {
        get {
            // Only direct children are checked, not this object's own renderer or deeper
            // descendants; a part with no child renderers is never visible.
            foreach (Transform t in transform) {
                if (t.GetComponent<Renderer>() != null)
                    if (t.GetComponent<Renderer>().IsVisibleFrom(PersonController.CurrentCamera)) return true;
            }
            return false;
        }
    }

    void Start() {
        
    }

    void Update() {

    }

    public override string ToString() {
        return string.Format("[TerrainPart: IndexNumber={0}, IsVisible={1}]", IndexNumber, IsVisible);
    }
}
