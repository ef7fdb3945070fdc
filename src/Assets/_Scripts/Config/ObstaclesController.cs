/*
 * Pools 50 obstacle copies and places one at a road part's origin, parented to the part. It is
 * filed under the part's IndexNumber, so RemoveObstacleRequests can return it to the pool by that
 * number.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstaclesController : MonoBehaviour {
    public static ObstaclesController Instance;

    public Transform obstacle;

    //obstacles by the IndexNumber of their road part
    private Dictionary<int, Transform> obstacles = new Dictionary<int, Transform>();

    void Awake() {
        Instance = this;
        ObjectsPool.Instance.AddPoolElement(new ObjectsPool.PoolElement() { obj = obstacle, count = 50 });
    }

    public static void GenerateObstacle(Transform part) {
        Transform t = ObjectsPool.Push(Instance.obstacle, part.position, part.rotation);
        t.parent = part;
        Instance.obstacles[part.GetComponent<TerrainPart>().IndexNumber] = t;
    }

    public static void RemoveObstacleRequests(int index) {
        // An index with no entry throws KeyNotFoundException here, before anything is removed.
        ObjectsPool.Pull(Instance.obstacles[index]);
        Instance.obstacles.Remove(index);
    }
}
