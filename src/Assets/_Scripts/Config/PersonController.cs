using UnityEngine;

public class PersonController : MonoBehaviour {
    //the person and its camera, as SpeedProperties holds them
    public Transform Person {
        get { return SpeedProperties.Instance.PersonTransform; }
    }

    public static Camera CurrentCamera {
        get { return SpeedProperties.Instance.CameraTransform.GetComponent<Camera>(); }
    }

    //road part under the person
    public TerrainPart currTerrainPart;

    public TerrainPart CurrentTerrainPart {
        get { return currTerrainPart; }
    }

    void Update() {
        currTerrainPart = TerrainController.GetCurrentTerrainPart(Person);
    }
}
