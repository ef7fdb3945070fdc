/*
 * Keeps a list of copies for each prefab, parented to the pool object. Push reuses the first
 * inactive copy, or makes one more when all are active, then places and activates it. Pull
 * deactivates a copy and moves it back under the pool, keeping its world place. AddPoolElement
 * must run for a prefab before its first Push, or the dictionary lookup throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectsPool : MonoBehaviour {
    public class PoolElement {
        public Transform obj;
        public int count;
    }

    public static ObjectsPool Instance;

    //inactive copies are free to be pushed
    private Dictionary<Transform, List<Transform>> copies = new Dictionary<Transform, List<Transform>>();

    void Awake() {
        Instance = this;
    }

    public void AddPoolElement(PoolElement element) {
        copies[element.obj] = new List<Transform>();
        for (int i = 0; i < element.count; i++) {
            AddCopy(element.obj);
        }
    }

    private Transform AddCopy(Transform obj) {
        Transform copy = Instantiate(obj.gameObject).transform;
        copy.gameObject.SetActive(false);
        copy.parent = transform;
        copies[obj].Add(copy);
        return copy;
    }

    public static Transform Push(Transform obj, Vector3 position, Quaternion rotation) {
        Transform t = Instance.copies[obj].Find(c => !c.gameObject.activeSelf) ?? Instance.AddCopy(obj);
        t.position = position;
        t.rotation = rotation;
        t.gameObject.SetActive(true);
        return t;
    }

    public static void Pull(Transform t) {
        t.gameObject.SetActive(false);
        t.parent = Instance.transform;
    }
}
