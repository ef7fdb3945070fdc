/*
 * Holds audio clips assigned in the Unity inspector and exposes the last instance to run Awake
 * through the static Instance, so other scripts can reach the clips without a scene reference.
 */
using UnityEngine;

public class SoundsProperties : MonoBehaviour {
    
    public static SoundsProperties Instance {get; private set;}

    void Awake () {
        Instance = this;        
    }

    public AudioClip magnetSound;       
    public AudioClip tigerPowerSound;       
    public AudioClip bottleHugeSound;       
    public AudioClip roosterSound;       
    public AudioClip rebirthAudio;       
    public AudioClip bottlesSound;    
    public AudioClip highscoreSound;       
    public AudioClip sceneMusicNormal;    
    public AudioClip sceneMusicSurvival;    
    public AudioClip buttonsSound;    

    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {        
    }
}
