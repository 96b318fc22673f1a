// Stand-in for the Unity engine, which can't be had here (see README): scene objects and the
// components that the scripts use, with only the members that they and the example call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Object
    {
        public string name;

        // Clones original with its components and children under parent, keeping its place
        // relative to its own parent.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // A null parent throws here at parent.position, while Unity accepts null and makes a
            // root object.
            var clone = Copy(original, parent, original.name + "(Clone)");
            Engine.Say(clone.name, "created");
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, string name)
        {
            var clone = new GameObject(name) { tag = original.tag, active = original.active };
            var from = original.transform;
            clone.transform.SetParent(parent);
            clone.transform.position = parent.position + from.position - (from.parent?.position ?? default);
            foreach (var component in original.components.Where(c => c is not Transform))
            {
                var copy = clone.Attach(component.Clone());
                if (copy is MonoBehaviour behaviour) { behaviour.started = false; }
            }
            foreach (var child in from.children) { Copy(child.gameObject, clone.transform, child.gameObject.name); }
            return clone;
        }

        public static void Destroy(GameObject obj)
        {
            obj.transform.SetParent(null);
            // Unity removes the object only after the current frame's updates. This stub detaches
            // it and hides it at once, so later scripts in the same frame already miss it in Find.
            obj.destroyed = true;
            Engine.Say(obj.name, "destroyed");
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new();
        internal List<Component> components = new();
        internal bool active = true;
        internal bool destroyed;
        public string tag;

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        // inScene false makes an asset, such as a prefab, that the scene does not hold.
        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene) { all.Add(this); }
        }

        public static GameObject Find(string name) => all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public void SetActive(bool value) => Engine.Set(ref active, value, this, value ? "active" : "inactive");

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new();
        internal Vector3 shown;
        Vector3 at;

        // Moving a transform moves its children with it.
        public Vector3 position
        {
            get => at;
            set
            {
                var by = value - at;
                at = value;
                foreach (var child in children) { child.position += by; }
            }
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new();

        /// <summary>
        /// Any name reads false until it is set here. Unity's Animator knows only its controller's
        /// parameters and warns about any others.
        /// </summary>
        public bool GetBool(string name) => bools.GetValueOrDefault(name);

        public void SetBool(string name, bool value)
        {
            if (GetBool(name) != value) { Engine.Say(gameObject.name, $"{name} = {value}"); }
            bools[name] = value;
        }
    }

    public class SpriteRenderer : Component
    {
        bool on = true;
        // The size of the blank art.
        public Vector3 size;

        /// <summary>
        /// The bounds here hold only the size set by the example, not the world-space box Unity
        /// computes from the sprite and transform.
        /// </summary>
        public Bounds bounds => new Bounds { size = size };
        public bool enabled { get => on; set => Engine.Set(ref on, value, gameObject, value ? "shown" : "hidden"); }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        bool playing;
        public AudioClip clip;

        public void Play()
        {
            playing = true;
            Engine.Say(gameObject.name, "plays " + clip?.name);
        }

        public void Stop() => Engine.Set(ref playing, false, gameObject, "stops");
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        string shown;
        public string text { get => shown; set => UnityEngine.Engine.Set(ref shown, value, gameObject, $"text \"{value}\""); }
    }
}
