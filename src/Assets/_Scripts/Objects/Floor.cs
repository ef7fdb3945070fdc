using UnityEngine;

//marker of the road parts
public class Floor : MonoBehaviour {
    public static bool IsFloor(GameObject obj) {
        return obj.GetComponent<Floor>() != null;
    }
}
