// Stand-in for the Unity engine's player loop, written from what the game's scripts call. It
// holds the running scene, calls the scripts' lifecycle methods, runs Invoke timers on scaled
// time, and takes the host's taps and presses. Time, Input, Debug and PlayerPrefs are here too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// Each frame adds 0.02 s times Time.timeScale to the clock, so at scale 1 every frame runs
        /// one fixed step, and at scale 2 (0.04 s) the loop in Frame runs two; Unity's frame time
        /// instead follows the real frame rate.
        /// </summary>
        const double step = 0.02;

        class invoke_call
        {
            public MonoBehaviour target;
            public string name;
            public Action call;
            public double due;
            public float rate;
        }

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<invoke_call> invokes = new List<invoke_call>();
        static readonly List<Object> destroy_queue = new List<Object>();
        static readonly List<GameObject> presses = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        static double clock, fixed_clock;
        static int? load_queue;
        static Vector3? tap;

        /// <summary>The host's scene builders by build index; a load with no builder leaves the scene empty.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static int Scene { get; private set; }
        public static IEnumerable<GameObject> Roots => roots.ToArray();

        /// <summary>A template object: it never runs, and Find, raycasts and triggers don't see it.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false, false);

        public static void Load(int scene)
        {
            // The old scene's objects are only marked destroyed, with no OnDisable or OnDestroy
            // call, unlike Unity, which sends both to the scripts of a scene it unloads.
            foreach (var root in roots.ToArray())
            {
                mark_destroyed(root);
            }
            roots.Clear();
            invokes.Clear();
            destroy_queue.Clear();
            presses.Clear();
            Physics.reset();
            tap = null;
            Scene = scene;
            loading = true;
            try
            {
                if (Scenes.TryGetValue(scene, out var build))
                {
                    build();
                }
            }
            finally
            {
                loading = false;
            }
            foreach (var root in roots.ToArray())
            {
                if (root.active_self)
                {
                    activate_tree(root);
                }
            }
        }

        /// <summary>The player taps the ground at world (x, z) in the next frame.</summary>
        public static void Tap(float x, float z) => tap = new Vector3(x, z, 0);

        /// <summary>The player presses the active UI element of that name in the next frame.</summary>
        public static bool Press(string name)
        {
            var target = find(o => (o.name == name || o.name == name + "(Clone)") && o.GetComponent<EventTrigger>() != null);
            if (target != null)
            {
                presses.Add(target);
            }
            return target != null;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 50); i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            double dt = step * Time.timeScale;
            clock += dt;
            Time.time = (float)clock;
            run_starts();
            while (fixed_clock + step <= clock + 1e-9)
            {
                fixed_clock += step;
                Time.deltaTime = (float)step;
                run_starts();
                each<MonoBehaviour>(b => message(b, "FixedUpdate"));
                each<AI.NavMeshAgent>(a => a.step((float)step));
                Physics.step_triggers();
            }
            Time.deltaTime = (float)dt;
            run_starts();
            Input.tapped = tap;
            tap = null;
            each<MonoBehaviour>(b => message(b, "Update"));
            if (Input.tapped.HasValue)
            {
                var under = Physics.hits(Camera.tap_ray(Input.tapped.Value), float.PositiveInfinity)
                    .FirstOrDefault(h => h.transform.gameObject.GetComponent<EventTrigger>() != null);
                if (under.transform != null)
                {
                    presses.Insert(0, under.transform.gameObject);
                }
                Input.tapped = null;
            }
            foreach (var pressed in presses.ToArray())
            {
                var trigger = pressed.GetComponent<EventTrigger>();
                if (pressed.activeInHierarchy && trigger != null)
                {
                    guarded(trigger, "PointerClick", () => trigger.click(new BaseEventData()));
                }
            }
            presses.Clear();
            each<Animator>(a => a.step((float)dt));
            run_invokes();
            foreach (var obj in destroy_queue.ToArray())
            {
                destroy_now(obj);
            }
            destroy_queue.Clear();
            if (load_queue.HasValue)
            {
                int scene = load_queue.Value;
                load_queue = null;
                Load(scene);
            }
        }

        internal static void load_at_frame_end(int scene) => load_queue = scene;

        internal static void add_root(GameObject go)
        {
            go.scene_root = true;
            roots.Add(go);
        }

        internal static void remove_root(GameObject go)
        {
            go.scene_root = false;
            roots.Remove(go);
        }

        static GameObject root_of(GameObject go)
        {
            var t = go.transform;
            while (t.parent != null)
            {
                t = t.parent;
            }
            return t.gameObject;
        }

        /// <summary>In the scene (not a prefab), not destroyed, and the scene is not being built.</summary>
        internal static bool running(GameObject go) => !loading && !go.destroyed && root_of(go).scene_root;

        internal static GameObject find(Func<GameObject, bool> match)
        {
            foreach (var c in active_components())
            {
                if (c is Transform && match(c.gameObject))
                {
                    return c.gameObject;
                }
            }
            return null;
        }

        /// <summary>The components of the scene's active objects, in hierarchy order.</summary>
        internal static List<Component> active_components()
        {
            var list = new List<Component>();
            foreach (var root in roots.ToArray())
            {
                if (root.active_self)
                {
                    each_in_tree(root, list.Add);
                }
            }
            return list;
        }

        static void each<T>(Action<T> act) where T : Behaviour
        {
            foreach (var c in active_components())
            {
                if (c is T b && b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    act(b);
                }
            }
        }

        static void run_starts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var waiting = active_components().OfType<Behaviour>().Where(b => !b.started && b.enabled).ToList();
                if (waiting.Count == 0)
                {
                    return;
                }
                foreach (var b in waiting)
                {
                    if (!b.started && !b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        b.started = true;
                        if (b is MonoBehaviour mb)
                        {
                            message(mb, "Start");
                        }
                    }
                }
            }
        }

        internal static void set_active(GameObject go, bool value)
        {
            if (go.active_self == value)
            {
                return;
            }
            bool was = go.activeInHierarchy && running(go);
            go.active_self = value;
            hierarchy_changed(go, was);
        }

        internal static void hierarchy_changed(GameObject go, bool was_running_active)
        {
            bool now = go.activeInHierarchy && running(go);
            if (now && !was_running_active)
            {
                activate_tree(go);
            }
            else if (!now && was_running_active)
            {
                deactivate_tree(go);
            }
        }

        static void activate_tree(GameObject go) => each_in_tree(go, activate);
        static void deactivate_tree(GameObject go) => each_in_tree(go, deactivate);

        /// <summary>The object's components, then its active children's, depth first.</summary>
        static void each_in_tree(GameObject go, Action<Component> act)
        {
            foreach (var c in go.components.ToArray())
            {
                act(c);
            }
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.active_self)
                {
                    each_in_tree(child.gameObject, act);
                }
            }
        }

        static void activate(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                guarded(c, "Awake", c.engine_awake);
            }
            if (!c.enabled_called && !(c is Behaviour b && !b.enabled) && c.gameObject.activeInHierarchy)
            {
                c.enabled_called = true;
                guarded(c, "OnEnable", c.engine_enable);
            }
        }

        static void deactivate(Component c)
        {
            if (c.enabled_called)
            {
                c.enabled_called = false;
                guarded(c, "OnDisable", c.engine_disable);
            }
        }

        internal static void enabled_changed(Behaviour b)
        {
            if (b.gameObject.activeInHierarchy && running(b.gameObject))
            {
                if (b.enabled)
                {
                    activate(b);
                }
                else
                {
                    deactivate(b);
                }
            }
        }

        internal static void component_added(Component c)
        {
            if (c.gameObject.activeInHierarchy && running(c.gameObject))
            {
                activate(c);
            }
        }

        static MethodInfo find_method(Type type, string name, params Type[] parameters)
        {
            if (!methods.TryGetValue((type, name + parameters.Length), out var found))
            {
                for (var t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethod(name, members, null, parameters, null);
                }
                methods[(type, name + parameters.Length)] = found;
            }
            return found;
        }

        /// <summary>Calls a script's own lifecycle method by name, when the script has one.</summary>
        internal static void message(MonoBehaviour target, string name)
        {
            if (!target.calls.TryGetValue(name, out var call))
            {
                var method = find_method(target.GetType(), name);
                call = method == null ? null : (Action)Delegate.CreateDelegate(typeof(Action), target, method);
                target.calls[name] = call;
            }
            if (call != null)
            {
                guarded(target, name, call);
            }
        }

        internal static void message(MonoBehaviour target, string name, Collider other)
        {
            var method = find_method(target.GetType(), name, typeof(Collider));
            if (method != null)
            {
                guarded(target, name, () => method.Invoke(target, new object[] { other }));
            }
        }

        /// <summary>An exception in a script call is logged and the frame goes on.</summary>
        internal static void guarded(object target, string name, Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                Debug.LogError($"{e.GetType().Name}: {e.Message} ({target?.GetType().Name}.{name})");
            }
        }

        internal static void schedule(MonoBehaviour target, string name, float delay, float rate)
        {
            var method = find_method(target.GetType(), name);
            if (method == null)
            {
                Debug.LogError($"Trying to Invoke method: {target.GetType().Name}.{name} couldn't be called.");
                return;
            }
            var call = (Action)Delegate.CreateDelegate(typeof(Action), target, method);
            invokes.Add(new invoke_call { target = target, name = name, call = () => guarded(target, name, call), due = clock + delay, rate = rate });
        }

        internal static void cancel(MonoBehaviour target, string name) => invokes.RemoveAll(i => i.target == target && i.name == name);

        /// <summary>Due calls in time order; they go on while the object is inactive and stop once it is destroyed.</summary>
        static void run_invokes()
        {
            while (true)
            {
                invokes.RemoveAll(i => i.target.destroyed);
                var next = invokes.Where(i => i.due <= clock + 1e-9).OrderBy(i => i.due).FirstOrDefault();
                if (next == null)
                {
                    return;
                }
                if (next.rate > 0)
                {
                    next.due += next.rate;
                }
                else
                {
                    invokes.Remove(next);
                }
                next.call();
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null)
            {
                destroy_queue.Add(obj);
            }
        }

        /// <summary>
        /// Destroying sends OnDisable but never OnDestroy in this stub, unlike Unity, which calls
        /// OnDestroy on a destroyed script and on every script of a destroyed object.
        /// </summary>
        static void destroy_now(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && running(go))
                {
                    deactivate_tree(go);
                }
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                else
                {
                    remove_root(go);
                }
                mark_destroyed(go);
            }
            else if (obj is Component c)
            {
                deactivate(c);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static void mark_destroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components)
            {
                c.destroyed = true;
            }
            foreach (var child in go.transform.children)
            {
                mark_destroyed(child.gameObject);
            }
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = clone_tree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    copy_fields(from, (Component)pair.Value, map);
                }
            }
            add_root(copy);
            if (copy.active_self && running(copy))
            {
                activate_tree(copy);
            }
            return (T)map[original];
        }

        static GameObject clone_tree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false, source.transform is RectTransform);
            copy.tag = source.tag;
            copy.active_self = source.active_self;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            parent?.add_child(copy.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components)
            {
                if (!(c is Transform))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.attach(copy);
                    map[c] = n;
                }
            }
            foreach (var child in source.transform.children)
            {
                clone_tree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>Public fields as Unity serializes them: references into the copied hierarchy point at the copies.</summary>
        static void copy_fields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
            {
                ((Behaviour)to).copy_enabled(b);
            }
            // Only public fields that are not readonly are copied here; Unity also copies private
            // fields marked SerializeField, which in a clone here keep the values their
            // initializers give.
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly)
                    {
                        f.SetValue(to, copy_value(f.GetValue(from), map));
                    }
                }
            }
        }

        static object copy_value(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                case string _:
                    return value;
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a when a.Rank == 1:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                    {
                        array.SetValue(copy_value(a.GetValue(i), map), i);
                    }
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                    {
                        copy.Add(copy_value(item, map));
                    }
                    return copy;
            }
            var type = value.GetType();
            // Here the clone shares an object of a class without [Serializable] with the original;
            // Unity does not serialize such a field, so its clone keeps the field's own initial
            // value instead.
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false))
            {
                return value;
            }
            var clone = Activator.CreateInstance(type, true);
            // Every instance field is copied here, private and readonly ones included, unless
            // marked NonSerialized; Unity's serializer copies only the public and SerializeField
            // fields of such a class.
            for (var t = type; t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(members))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        f.SetValue(clone, copy_value(f.GetValue(value), map));
                    }
                }
            }
            return clone;
        }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float time;
    }

    public static class Input
    {
        internal static Vector3? tapped;

        /// <summary>
        /// True here only for button 0, and only during the Update pass of the frame after
        /// Engine.Tap, unlike Unity, which reports each mouse button from the real device.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && tapped.HasValue;
        /// <summary>
        /// Gives the tapped ground point as (x, z, 0) in world units, or zero when there is no tap,
        /// unlike Unity, which gives the pointer's screen position in pixels.
        /// </summary>
        public static Vector3 mousePosition => tapped ?? Vector3.zero;
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard error here rather than to Unity's console and log.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are kept, and only in memory for the life of the process, unlike Unity, which
        /// also stores floats and strings and keeps them on disk across sessions.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditModeAttribute : Attribute
    {
    }
}
