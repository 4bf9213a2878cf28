// Stands in for the Unity engine: game objects and the components that src/ uses.
using System.Collections;

namespace UnityEngine
{
    public class GameObject
    {
        public string name, tag = "Untagged";
        public Transform transform;
        readonly List<Component> components = new List<Component>();
        bool active = true;
        // A new object goes into the scene that is loading, as in the engine.
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }
        // A RectTransform takes the place of the Transform, as in the engine.
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t)
            {
                t.parent = transform?.parent;
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        /// <summary>
        /// This only sets the flag; Unity also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(routine);
    }

    public class Transform : Component
    {
        // Set by the host; the local position and rotation are kept.
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * Vector3.up;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Translate(Vector3 translation) => position = position + rotation * translation;
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public Vector3 TransformVector(Vector3 vector) => rotation * vector;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta, anchoredPosition;
    }

    public enum ForceMode { Force, Impulse }

    // Mass 1: a force acts over the next physics step, an impulse at once.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        Vector3 force;
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse) velocity = velocity + f;
            else force = force + f;
        }
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
        internal void Step(float dt)
        {
            velocity = velocity + (useGravity ? force + Vector3.down * 9.81f : force) * dt;
            force = Vector3.zero;
            transform.position = transform.position + velocity * dt;
        }
    }

    public class Collider : Component { }

    public struct ContactPoint { public Vector3 point; }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && (bool)v;
    }

    // A played system stops by itself after its duration, 5 s of game time.
    public class ParticleSystem : Component
    {
        float end;
        public bool isPlaying => PlayerLoop.time < end;
        public bool isStopped => !isPlaying;
        public void Play() { if (!isPlaying) end = PlayerLoop.time + 5; }
        public void Stop() => end = PlayerLoop.time;
    }

    public class TextMesh : Component
    {
        public string text;
        public int fontSize;
    }
}
