// Stand-in for the Unity engine's player loop: messages by name, frames, coroutines, scenes,
// Instantiate and Destroy. `Engine` is the host's entry beside Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static List<GameObject> s_objects = new List<GameObject>();
        private static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        private static List<KeyValuePair<Object, float>> s_delayed_destroys = new List<KeyValuePair<Object, float>>();
        private static string s_pending_level;
        private static int s_frame;

        /// <summary>Exceptions thrown by messages and coroutines; logged, as Unity does, and kept here.</summary>
        public static List<Exception> errors = new List<Exception>();
        public static bool quit_requested;

        public static void register_scene(string name, Action build) { s_scenes[name] = build; }

        /// <summary>A prefab: an object outside the scene, never awoken, only instantiated.</summary>
        public static GameObject prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.m_is_asset = true;
            s_objects.Remove(go);
            return go;
        }

        /// <summary>Destroys everything and clears time and errors (tests start with it).</summary>
        public static void reset()
        {
            foreach (GameObject go in s_objects.ToArray()) if (go.transform.parent == null) destroy(go);
            s_objects.Clear();
            s_delayed_destroys.Clear();
            s_pending_level = null;
            errors.Clear();
            quit_requested = false;
            Time.time = 0;
            Time.deltaTime = 0;
            Application.s_loaded_level_name = "";
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        internal static void register(GameObject go) { s_objects.Add(go); }
        internal static List<GameObject> scene_objects() { return s_objects.FindAll(go => !go.m_destroyed); }
        private static bool is_asset(GameObject go) { return go.transform.root.gameObject.m_is_asset; }

        // ---- Scenes ----
        internal static void request_level(string name) { s_pending_level = name; }
        public static void load_level(string name)
        {
            s_pending_level = null;
            // An unknown scene name throws an ArgumentException in this stub, unlike Unity, which
            // logs an error and loads nothing.
            if (!s_scenes.ContainsKey(name)) throw new ArgumentException("no scene " + name);
            foreach (GameObject go in s_objects.ToArray())
                if (go.transform.parent == null && !go.m_keep_on_load && !go.m_destroyed) destroy(go);
            Application.s_loaded_level_name = name;
            s_scenes[name]();
        }

        // ---- Frames ----
        /// <summary>Runs one frame of the given length.</summary>
        public static void tick(float seconds)
        {
            if (s_pending_level != null) load_level(s_pending_level);
            s_frame++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            List<MonoBehaviour> live = live_behaviours();
            foreach (MonoBehaviour b in live)
                if (b.m_on && !b.m_started && !b.m_destroyed) { b.m_started = true; call(b, "Start"); }
            foreach (MonoBehaviour b in live) if (b.m_on && !b.m_destroyed) call(b, "Update");
            foreach (MonoBehaviour b in live) if (b.m_on && !b.m_destroyed) call(b, "LateUpdate");
            Rigidbody.step_all();
            // Coroutines resume here, after LateUpdate, unlike Unity, which resumes `yield return
            // null` and WaitForSeconds coroutines after Update and before LateUpdate.
            foreach (MonoBehaviour b in live) step_coroutines(b);
            foreach (KeyValuePair<Object, float> d in s_delayed_destroys.ToArray())
                if (Time.time >= d.Value) { s_delayed_destroys.Remove(d); destroy(d.Key); }
        }

        /// <summary>Runs frames of 1/30 s for the given time.</summary>
        public static void run(float seconds)
        {
            for (float t = 0; t < seconds - 0.0001f && !quit_requested; t += 1f / 30f) tick(1f / 30f);
        }

        public static void pause(bool paused) { broadcast("OnApplicationPause", paused); }

        /// <summary>The game ends: OnApplicationQuit, then the prefs are saved.</summary>
        public static void quit()
        {
            broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        private static void broadcast(string method, params object[] args)
        {
            foreach (MonoBehaviour b in live_behaviours()) if (b.m_awake && !b.m_destroyed) call(b, method, args);
        }

        private static List<MonoBehaviour> live_behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in scene_objects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        // ---- Messages ----
        private static Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

        internal static MethodInfo find_method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (!s_methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(ALL | BindingFlags.DeclaredOnly))
                        if (m.Name == name && (found == null || m.GetParameters().Length < found.GetParameters().Length)) found = m;
                s_methods[key] = found;
            }
            return found;
        }

        /// <summary>Calls a message by name; a method taking `ref POINTER_INFO` gets a tap.</summary>
        internal static bool send(MonoBehaviour b, string name, object[] args)
        {
            MethodInfo m = find_method(b.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] actual = new object[ps.Length];
            for (int i = 0; i < ps.Length; ++i)
            {
                Type pt = ps[i].ParameterType.IsByRef ? ps[i].ParameterType.GetElementType() : ps[i].ParameterType;
                if (args != null && i < args.Length) actual[i] = args[i];
                else if (pt.IsValueType) actual[i] = Activator.CreateInstance(pt);
            }
            invoke(b, m, actual);
            return true;
        }

        private static void call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = find_method(b.GetType(), name);
            if (m != null && m.GetParameters().Length == args.Length) invoke(b, m, args);
        }

        private static void invoke(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(b, args);
                if (result is IEnumerator routine) start_coroutine(b, routine);
            }
            catch (TargetInvocationException e) { fail(e.InnerException); }
        }

        private static void fail(Exception e)
        {
            errors.Add(e);
            Debug.LogError(e.ToString());
        }

        // ---- Lifecycle ----
        internal static void refresh_hierarchy(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray()) if (c is Behaviour b) refresh(b);
            foreach (Transform child in go.transform) refresh_hierarchy(child.gameObject);
        }

        /// <summary>Awake once the object is first active in the scene; OnEnable/OnDisable as it turns on and off.</summary>
        internal static void refresh(Behaviour b)
        {
            GameObject go = b.gameObject;
            bool live = !b.m_destroyed && !go.m_destroyed && !is_asset(go) && go.activeInHierarchy;
            if (live && !b.m_awake)
            {
                b.m_awake = true;
                if (b is MonoBehaviour mb) call(mb, "Awake");
            }
            bool on = live && b.m_enabled && b.m_awake;
            if (on == b.m_on) return;
            b.m_on = on;
            if (b is MonoBehaviour m)
            {
                call(m, on ? "OnEnable" : "OnDisable");
                if (!live) m.m_coroutines.Clear();
            }
        }

        internal static void destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) destroy(child.gameObject);
                foreach (Component c in go.m_components.ToArray()) destroy(c);
                go.m_destroyed = true;
                if (go.transform.parent != null) go.transform.parent.m_children.Remove(go.transform);
                s_objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_on) { mb.m_on = false; call(mb, "OnDisable"); }
                    if (mb.m_awake) call(mb, "OnDestroy");
                    mb.m_coroutines.Clear();
                }
                c.m_destroyed = true;
                if (!(c is Transform)) c.gameObject.m_components.Remove(c);
            }
            else obj.m_destroyed = true;
        }

        internal static void destroy_after(Object obj, float delay)
        {
            s_delayed_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        // ---- Coroutines ----
        internal static Coroutine start_coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.m_stack.Push(routine);
            owner.m_coroutines.Add(c);
            step(c);
            return c;
        }

        private static void step_coroutines(MonoBehaviour b)
        {
            foreach (Coroutine c in b.m_coroutines.ToArray())
            {
                if (c.m_done || c.m_frame == s_frame) continue;
                if (c.m_waiting_on != null && !c.m_waiting_on.m_done) continue;
                if (Time.time < c.m_resume_time) continue;
                step(c);
            }
            b.m_coroutines.RemoveAll(c => c.m_done);
        }

        private static void step(Coroutine c)
        {
            c.m_frame = s_frame;
            c.m_waiting_on = null;
            while (!c.m_done)
            {
                IEnumerator top = c.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { fail(e); c.m_done = true; return; }
                if (!more)
                {
                    c.m_stack.Pop();
                    if (c.m_stack.Count == 0) c.m_done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { c.m_stack.Push(nested); continue; }
                if (current is WaitForSeconds wait) c.m_resume_time = Time.time + wait.m_seconds;
                else if (current is Coroutine other) c.m_waiting_on = other;
                // Any other yielded value, such as WaitForEndOfFrame or WaitForFixedUpdate, just
                // waits until the next frame in this stub, unlike Unity, where WaitForEndOfFrame
                // resumes later in the same frame.
                return;
            }
        }

        internal static IEnumerator invoke_later(MonoBehaviour b, string method, float delay)
        {
            yield return new WaitForSeconds(delay);
            send(b, method, null);
        }

        // ---- Instantiate ----
        internal static Object instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = clone_tree(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (object copy in new List<object>(map.Values)) if (copy is Component comp) remap_fields(comp, map);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            refresh_hierarchy(clone);
            return (Object)map[original];
        }

        private static GameObject clone_tree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = (GameObject)source.clone_shallow();
            go.m_is_asset = false;
            go.m_keep_on_load = false;
            go.m_components = new List<Component>();
            map[source] = go;
            foreach (Component c in source.m_components)
            {
                Component copy = (Component)c.clone_shallow();
                copy.m_game_object = go;
                if (copy is Behaviour b) { b.m_awake = false; b.m_on = false; b.m_started = false; }
                if (copy is MonoBehaviour mb) mb.m_coroutines = new List<Coroutine>();
                if (copy is Transform t) { t.m_children = new List<Transform>(); set_transform(go, t); }
                go.m_components.Add(copy);
                map[c] = copy;
            }
            if (parent != null) { set_parent_field(go.transform, parent); parent.m_children.Add(go.transform); }
            s_objects.Add(go);
            foreach (Transform child in source.transform) clone_tree(child.gameObject, go.transform, map);
            return go;
        }

        private static void set_transform(GameObject go, Transform t)
        {
            typeof(GameObject).GetField("m_transform", ALL).SetValue(go, t);
        }

        private static void set_parent_field(Transform t, Transform parent)
        {
            typeof(Transform).GetField("m_parent", ALL).SetValue(t, parent);
        }

        private static void remap_fields(object target, Dictionary<object, object> map)
        {
            // Every field is remapped, private and non-serialized ones included, unlike Unity,
            // which clones only public and [SerializeField] fields.
            for (Type t = target.GetType(); t != null && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(ALL | BindingFlags.DeclaredOnly))
                    if (f.DeclaringType.Namespace != "UnityEngine" || !f.Name.StartsWith("m_"))
                        f.SetValue(target, remap(f.GetValue(target), map));
        }

        /// <summary>References into the original point at the clone; arrays, lists and serializable objects are copied.</summary>
        private static object remap(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Object || value is Delegate) return value;
            Type type = value.GetType();
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                map[value] = copy;
                for (int i = 0; i < copy.Length; ++i) copy.SetValue(remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in list) copy.Add(remap(item, map));
                return copy;
            }
            // Only [Serializable] classes in the global namespace are deep-copied; an instance of
            // such a class in any other namespace stays shared between original and clone, unlike
            // Unity, which copies serializable classes whatever their namespace.
            if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsValueType && type.Namespace == null)
            {
                object copy = typeof(object).GetMethod("MemberwiseClone", ALL).Invoke(value, null);
                map[value] = copy;
                remap_fields(copy, map);
                return copy;
            }
            return value;
        }
    }
}
