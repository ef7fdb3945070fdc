// Stand-in for the Unity engine's scene objects: game objects, their components and hierarchy,
// meshes, materials, box colliders with ray casts, and a perspective camera.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        //copies the object with its components' field values and its children, as Unity does
        public static GameObject Instantiate(GameObject original) {
            GameObject copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            copy.SetActive(copy.activeSelf);
            return copy;
        }
    }

    public class GameObject : Object {
        public string name;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }

        public GameObject(string name = "New Game Object") {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            Add(transform);
        }

        public bool active {
            get { return activeSelf; }
            set { SetActive(value); }
        }

        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            activeSelf = value;
            // Only Awake is called here. Unity also sends OnEnable when an object becomes active
            // and OnDisable when it becomes inactive.
            if (activeInHierarchy) Wake();
        }

        //Awake for each component that an active object has and that hasn't had it yet
        void Wake() {
            foreach (Component c in components.ToList()) {
                if (c.awoken) continue;
                c.awoken = true;
                Engine.Call(c, "Awake");
            }
            foreach (Transform child in transform) {
                if (child.gameObject.activeSelf) child.gameObject.Wake();
            }
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            Add(component);
            return component;
        }

        void Add(Component component) {
            component.gameObject = this;
            components.Add(component);
            Engine.components.Add(component);
            //a box collider takes the bounds of the object's mesh
            if (component is BoxCollider box && GetComponent<MeshFilter>() is MeshFilter filter) {
                box.center = filter.mesh.bounds.center;
                box.size = filter.mesh.bounds.size;
            }
            if (activeInHierarchy) Wake();
        }

        public T GetComponent<T>() where T : class {
            return components.OfType<T>().FirstOrDefault();
        }

        internal GameObject Copy(Transform parent) {
            GameObject copy = new GameObject(name) { activeSelf = false };
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (Component c in components) {
                if (c is Transform) continue;
                Component d = (Component)Activator.CreateInstance(c.GetType());
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        // Fields are copied as they are, so a reference to another part of the
                        // original still points at the original. Unity remaps references inside
                        // the cloned hierarchy to the copies.
                        f.SetValue(d, f.GetValue(c));
                    }
                }
                copy.Add(d);
            }
            foreach (Transform child in transform) child.gameObject.Copy(copy.transform);
            copy.activeSelf = activeSelf;
            return copy;
        }
    }

    public class Component : Object {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component, IEnumerable {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = new Quaternion(0, 0, 0, 1);

        //children keep their place in the world when their parent changes
        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        /// <summary>
        /// This stub has no scale. Unity's TransformPoint also applies the transform's scale,
        /// besides its rotation and position.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point) {
            return position + rotation * point;
        }

        public void Rotate(Vector3 eulerAngles) {
            localRotation = localRotation * Quaternion.Euler(eulerAngles);
        }

        public void Translate(Vector3 translation) {
            position += rotation * translation;
        }

        public IEnumerator GetEnumerator() {
            return children.ToList().GetEnumerator();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        public void StartCoroutine(IEnumerator routine) {
            Engine.Step(routine);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute {
    }

    public class Mesh : Object {
        public Vector3[] vertices;
        public Vector3[] normals;
        public Vector2[] uv;
        public int[] triangles;

        public Bounds bounds {
            get {
                Vector3 min = vertices[0], max = vertices[0];
                foreach (Vector3 v in vertices) {
                    min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                    max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
                }
                return new Bounds() { center = 0.5f * (min + max), size = max - min };
            }
        }
    }

    public class MeshFilter : Component {
        public Mesh mesh;
    }

    public class Texture2D : Object {
        public readonly int width, height;

        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
        }
    }

    public class AudioClip : Object {
    }

    public class Material : Object {
        internal Renderer owner;

        public Color color = Color.white;
        public Texture2D mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1, 1);

        internal Material CopyFor(Renderer renderer) {
            Material copy = (Material)MemberwiseClone();
            copy.owner = renderer;
            return copy;
        }
    }

    public class Renderer : Component {
        public bool enabled = true;
        public Material sharedMaterial;

        //the renderer's own copy of its material, made on first use
        public Material material {
            get {
                if (sharedMaterial.owner != this) sharedMaterial = sharedMaterial.CopyFor(this);
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer {
    }

    public class ParticleSystem : Component {
        public bool enableEmission = true;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play and Stop only flip isPlaying here, while Unity's ParticleSystem also emits and
        /// simulates particles.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class BoxCollider : Component {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct RaycastHit {
        public BoxCollider collider;
        public float distance;
    }

    public static class Physics {
        //the nearest box of an active object that the ray meets, tested in the box's own axes
        public static bool Raycast(Ray ray, out RaycastHit hit) {
            hit = new RaycastHit() { distance = float.MaxValue };
            foreach (BoxCollider box in Engine.components.OfType<BoxCollider>()) {
                if (!box.gameObject.activeInHierarchy) continue;
                Quaternion inverse = Quaternion.Inverse(box.transform.rotation);
                Vector3 o = inverse * (ray.origin - box.transform.position) - box.center;
                Vector3 d = inverse * ray.direction;
                // Starting near at 0 makes a ray whose origin lies inside a box hit it at distance
                // 0. Unity's Raycast does not report colliders that the ray starts inside.
                float near = 0f, far = float.MaxValue;
                if (Slab(o.x, d.x, box.size.x, ref near, ref far) && Slab(o.y, d.y, box.size.y, ref near, ref far)
                    && Slab(o.z, d.z, box.size.z, ref near, ref far) && near < hit.distance) {
                    hit = new RaycastHit() { collider = box, distance = near };
                }
            }
            return hit.collider != null;
        }

        static bool Slab(float origin, float direction, float size, ref float near, ref float far) {
            float half = size / 2f;
            if (Math.Abs(direction) < 1e-6f) return Math.Abs(origin) <= half;
            float t1 = (-half - origin) / direction, t2 = (half - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    public class Camera : Component {
        public float fieldOfView = 60f;
        /// <summary>
        /// Fixed at 16:9 here, while Unity derives a camera's aspect from the size of the screen or
        /// target it renders to.
        /// </summary>
        public float aspect = 16f / 9f;

        //x and y from 0 to 1 across the view, z the depth in front of the camera
        public Vector3 WorldToViewportPoint(Vector3 position) {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float height = p.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            return new Vector3(0.5f + 0.5f * p.x / (height * aspect), 0.5f + 0.5f * p.y / height, p.z);
        }
    }
}
