/*
 * Holds inspector-set terrain settings (part counts, straight and curve flags, road texture,
 * colour, width, angle) behind the static Instance, which Awake points at this component.
 */
using UnityEngine;

public class TerrainProperties : MonoBehaviour {

    public static TerrainProperties Instance {get; private set;}
	
	public float destroyingDistance;

	public int curveParts;
	public int straightParts;
	public bool straight;
	public bool curve = true;

	public Texture2D roadTexture;
	public Vector2 roadTextureScale;

	public Color roadMaterialColor;
	public float roadWidth;
	public float roadAngle;

    void Awake () {
        Instance = this;
    }

    // Use this for initialization
    void Start () {
	}
    
    // Update is called once per frame
    void Update () {		
	}
}
