/*
 * Asks TerrainController to restart the road in Start, at the first frame, after every Awake in
 * the scene.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
    public enum GameMode {
        Normal,
        Survival
    }

    void Start() {
        TerrainController.Instance.Restart();
    }
}
