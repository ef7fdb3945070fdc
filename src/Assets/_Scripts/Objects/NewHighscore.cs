using UnityEngine;

public class NewHighscore : MonoBehaviour {
    public static NewHighscore Instance;

    //switch of the new highscore banner
    public bool showHighscore;

    void Awake() {
        Instance = this;
    }
}
