/*
 * Pools 100 building copies and gives each road part one pair, placed roadWidth to the left and
 * right of the part's origin in the part's own axes. Both are parented to the part, so they follow
 * it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingsController : MonoBehaviour {
    public static BuildingsController Instance;

    public Transform building;

    //road parts that have their buildings (they keep them in the pool)
    private HashSet<Transform> builtParts = new HashSet<Transform>();

    void Awake() {
        Instance = this;
        ObjectsPool.Instance.AddPoolElement(new ObjectsPool.PoolElement() { obj = building, count = 100 });
    }

    public static void GenerateRoadsideBuildings(Transform part) {
        // HashSet.Add returns false for a part that already has its pair, so calling this again
        // for that part adds nothing.
        if (!Instance.builtParts.Add(part)) return;
        float side = TerrainController.Instance.roadWidth;
        ObjectsPool.Push(Instance.building, part.TransformPoint(new Vector3(-side, 0f, 0f)), part.rotation).parent = part;
        ObjectsPool.Push(Instance.building, part.TransformPoint(new Vector3(side, 0f, 0f)), part.rotation).parent = part;
    }
}
