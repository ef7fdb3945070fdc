/*
 * Moves and spins its object every frame at per-second rates, scaled by Time.deltaTime.
 */
using UnityEngine;

public class ConstantMotion : MonoBehaviour {

    public Vector3 rotation;
    public Vector3 position;

    public bool local;

	void Start () {
	
	}

    void Update() {
        // Local mode turns and moves along the object's own axes; otherwise the rotation is added
        // to world Euler angles and the position moves in world space.
        if (local) {
            transform.Rotate(rotation * Time.deltaTime);
            transform.Translate(position * Time.deltaTime);
        }
        else {
            transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles + rotation * Time.deltaTime);
            transform.position += position * Time.deltaTime;
        }  
    }
}
