// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        internal bool m_keep_on_load;
        private string m_name;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool a_null = ReferenceEquals(a, null) || a.m_destroyed;
            bool b_null = ReferenceEquals(b, null) || b.m_destroyed;
            if (a_null || b_null) return a_null && b_null;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && this == null); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the short type name, where Unity's ToString gives the full one, as in "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original) { return Engine.instantiate(original, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.instantiate(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.instantiate(original, position, rotation); }

        public static void Destroy(Object obj) { Engine.destroy(obj); }
        public static void Destroy(Object obj, float delay) { Engine.destroy_after(obj, delay); }
        /// <summary>
        /// Unity keeps only root objects and warns for others; this stub marks the given object's
        /// root instead, so the whole tree is kept.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_keep_on_load = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.scene_objects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.m_components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }

        /// <summary>
        /// Unity's instance IDs are unique per object; the runtime identity hash used here can
        /// repeat across objects.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        internal Object clone_shallow() { return (Object)MemberwiseClone(); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_active_self = true;
        internal bool m_is_asset;
        private Transform m_transform;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_game_object = this;
            m_components.Add(m_transform);
            Engine.register(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active_self; } }
        public bool activeInHierarchy
        {
            get { return m_active_self && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_active_self == value) return;
            m_active_self = value;
            Engine.refresh_hierarchy(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        /// <summary>
        /// RequireComponent attributes are not read here, unlike Unity, which adds each required
        /// component; only a TextMesh gets a MeshRenderer added, and only when no Renderer is
        /// there.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_game_object = this;
            m_components.Add(c);
            if (c is TextMesh && GetComponent<Renderer>() == null) AddComponent(typeof(MeshRenderer));
            Engine.refresh_hierarchy(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }
        public Component[] GetComponents(Type type) { return m_components.FindAll(c => type.IsInstanceOfType(c) && !c.m_destroyed).ToArray(); }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public Component GetComponentInChildren(Type type)
        {
            Component[] all = GetComponentsInChildren(type, false);
            return all.Length > 0 ? all[0] : null;
        }
        public T[] GetComponentsInChildren<T>(bool include_inactive) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), include_inactive), c => (T)(object)c); }
        public Component[] GetComponentsInChildren(Type type, bool include_inactive)
        {
            List<Component> found = new List<Component>();
            collect(type, include_inactive, found);
            return found.ToArray();
        }
        private void collect(Type type, bool include_inactive, List<Component> found)
        {
            if (!include_inactive && !activeInHierarchy) return;
            found.AddRange(GetComponents(type));
            foreach (Transform child in m_transform) child.gameObject.collect(type, include_inactive, found);
        }

        public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_components.ToArray())
                if (c is MonoBehaviour mb && !c.m_destroyed)
                    received |= Engine.send(mb, method, value == null ? null : new object[] { value });
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver on " + name);
        }

        /// <summary>Finds an active object by name, or by a path of names from a root.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.scene_objects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/"))
                {
                    if (go.transform.parent != null) continue;
                    string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                    if (go.name != parts[0]) continue;
                    Transform t = go.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                else if (go.name == name) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_game_object;

        public GameObject gameObject { get { return m_game_object; } }
        public Transform transform { get { return m_game_object.transform; } }
        public override string name { get { return m_game_object.name; } set { m_game_object.name = value; } }

        public T GetComponent<T>() { return m_game_object.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_game_object.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool include_inactive) { return m_game_object.GetComponentsInChildren<T>(include_inactive); }
        public void SendMessage(string method) { m_game_object.SendMessage(method); }
        public void SendMessage(string method, object value) { m_game_object.SendMessage(method, value); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool m_awake;
        internal bool m_on;
        internal bool m_started;

        public bool enabled
        {
            get { return m_enabled; }
            set { if (m_enabled == value) return; m_enabled = value; Engine.refresh(this); }
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal bool m_done;
        internal Coroutine m_waiting_on;
        internal float m_resume_time;
        internal int m_frame;
        internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> m_coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.start_coroutine(this, routine); }
        public void StopAllCoroutines() { m_coroutines.ForEach(c => c.m_done = true); }

        public void Invoke(string method, float delay) { StartCoroutine(Engine.invoke_later(this, method, delay)).m_invoke = method; }
        public void CancelInvoke(string method) { m_coroutines.ForEach(c => { if (c.m_invoke == method) c.m_done = true; }); }

    }

    public class YieldInstruction
    {
        internal string m_invoke;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public class ScriptableObject : Object
    {
    }

    public class TextAsset : Object
    {
        private string m_text;
        public TextAsset(string text) { m_text = text; }
        public string text { get { return m_text; } }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
