// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): written from what the game's scripts call. The scene, the frame
// loop and the lifecycle calls live in Engine.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string object_name = "";

        public virtual string name { get => object_name; set => object_name = value; }

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Clone(original, position, rotation);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj);

        static bool is_null(Object o) => o is null || o.destroyed;

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b) => is_null(a) || is_null(b) ? is_null(a) && is_null(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is null ? destroyed : ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active_self = true;
        /// <summary>True for the root of a hierarchy that belongs to the running scene.</summary>
        internal bool scene_root;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name) : this(name, true, false) { }

        /// <summary>Only RectTransform is taken from the list: a UI object gets one in place of Transform.</summary>
        public GameObject(string name, params Type[] components) : this(name, true, Array.IndexOf(components, typeof(RectTransform)) >= 0) { }

        internal GameObject(string name, bool in_scene, bool rect)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.attach(this);
            if (in_scene)
            {
                Engine.add_root(this);
            }
        }

        public bool activeSelf => active_self;
        public bool activeInHierarchy => active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active => activeInHierarchy;

        public void SetActive(bool value) => Engine.set_active(this, value);

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.attach(this);
            Engine.component_added(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.find(o => o.name == name);
        public static GameObject FindWithTag(string tag) => Engine.find(o => o.tag == tag);
    }

    public class Component : Object
    {
        internal bool awoken, started, enabled_called;

        public GameObject gameObject { get; private set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal virtual void attach(GameObject owner)
        {
            gameObject = owner;
            owner.components.Add(this);
        }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        internal virtual void engine_awake() { }
        internal virtual void engine_enable() { }
        internal virtual void engine_disable() { }
    }

    public class Behaviour : Component
    {
        bool is_enabled = true;

        public bool enabled
        {
            get => is_enabled;
            set
            {
                if (is_enabled != value)
                {
                    is_enabled = value;
                    Engine.enabled_changed(this);
                }
            }
        }

        internal void copy_enabled(Behaviour from) => is_enabled = from.is_enabled;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly Dictionary<string, Action> calls = new Dictionary<string, Action>();

        /// <summary>Calls the named method after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.schedule(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.schedule(this, methodName, time, repeatRate);

        public void CancelInvoke(string methodName) => Engine.cancel(this, methodName);

        internal override void engine_awake() => Engine.message(this, "Awake");
        internal override void engine_enable() => Engine.message(this, "OnEnable");
        internal override void engine_disable() => Engine.message(this, "OnDisable");
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }

        internal void add_child(Transform child)
        {
            child.parent = this;
            children.Add(child);
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        Vector3 lossy_scale => parent == null ? localScale : Vector3.Scale(parent.lossy_scale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossy_scale, localPosition);
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                Vector3 s = parent.lossy_scale;
                localPosition = new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>Moves in local space (the object's own axes).</summary>
        public void Translate(Vector3 translation) => position = position + rotation * translation;

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was_active = gameObject.activeInHierarchy, was_running = Engine.running(gameObject);
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            else
            {
                Engine.remove_root(gameObject);
            }
            parent = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            else
            {
                Engine.add_root(gameObject);
            }
            // Only position and rotation are restored here, and localScale is left as it was.
            // Unity's SetParent with worldPositionStays also adjusts the local scale to keep the
            // world scale.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
            Engine.hierarchy_changed(gameObject, was_active && was_running);
        }
    }

    public class RectTransform : Transform
    {
    }
}
