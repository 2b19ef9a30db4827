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
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original) { return Engine.instantiate(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.instantiate(original, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.instantiate(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.instantiate(original, position, rotation); }

        public static void Destroy(Object obj) { Engine.destroy(obj); }
        public static void Destroy(Object obj, float delay) { Engine.destroy_after(obj, delay); }
        public static void DestroyImmediate(Object obj) { Engine.destroy(obj); }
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

        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        internal Object clone_shallow() { return (Object)MemberwiseClone(); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum HideFlags { None, HideAndDontSave }

    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_active_self = true;
        internal bool m_is_asset;
        private Transform m_transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_game_object = this;
            m_components.Add(m_transform);
            Engine.register(this);
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(bool bare) { }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active_self; } }
        public bool activeInHierarchy
        {
            get { return m_active_self && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (m_active_self == value) return;
            m_active_self = value;
            Engine.refresh_hierarchy(this);
        }
        public void SetActiveRecursively(bool value)
        {
            m_active_self = value;
            foreach (Transform child in m_transform) child.gameObject.SetActiveRecursively(value);
            Engine.refresh_hierarchy(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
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
        public Component GetComponent(string type_name)
        {
            foreach (Component c in m_components)
                if (c.GetType().Name == type_name && !c.m_destroyed) return c;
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
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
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
        public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_components.ToArray())
                if (c is MonoBehaviour mb && !c.m_destroyed)
                    received |= Engine.send(mb, method, value == null ? null : new object[] { value });
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver on " + name);
        }
        public void SendMessageUpwards(string method, object value, SendMessageOptions options)
        {
            for (Transform t = m_transform; t != null; t = t.parent) t.gameObject.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }
        public void BroadcastMessage(string method, object value, SendMessageOptions options)
        {
            SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in m_transform) child.gameObject.BroadcastMessage(method, value, options);
        }

        public bool CompareTag(string t) { return tag == t; }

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
        public static GameObject FindWithTag(string tag) { GameObject[] all = FindGameObjectsWithTag(tag); return all.Length > 0 ? all[0] : null; }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.scene_objects().FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject m_game_object;

        public GameObject gameObject { get { return m_game_object; } }
        public Transform transform { get { return m_game_object.transform; } }
        public override string name { get { return m_game_object.name; } set { m_game_object.name = value; } }
        public string tag { get { return m_game_object.tag; } set { m_game_object.tag = value; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

        public T GetComponent<T>() { return m_game_object.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_game_object.GetComponent(type); }
        public Component GetComponent(string type_name) { return m_game_object.GetComponent(type_name); }
        public T[] GetComponents<T>() { return m_game_object.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_game_object.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_game_object.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool include_inactive) { return m_game_object.GetComponentsInChildren<T>(include_inactive); }
        public Component[] GetComponentsInChildren(Type type, bool include_inactive) { return m_game_object.GetComponentsInChildren(type, include_inactive); }
        public void SendMessage(string method) { m_game_object.SendMessage(method); }
        public void SendMessage(string method, object value) { m_game_object.SendMessage(method, value); }
        public void SendMessage(string method, object value, SendMessageOptions options) { m_game_object.SendMessage(method, value, options); }
        public void BroadcastMessage(string method, object value, SendMessageOptions options) { m_game_object.BroadcastMessage(method, value, options); }
        public bool CompareTag(string t) { return m_game_object.tag == t; }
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
        public bool isActiveAndEnabled { get { return m_enabled && gameObject.activeInHierarchy; } }
    }

    public class Coroutine : YieldInstruction
    {
        internal IEnumerator m_routine;
        internal MonoBehaviour m_owner;
        internal bool m_done;
        internal Coroutine m_waiting_on;
        internal float m_resume_time;
        internal int m_frame;
        internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> m_coroutines = new List<Coroutine>();

        public bool useGUILayout;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.start_coroutine(this, routine); }
        public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
        public Coroutine StartCoroutine(string method, object value)
        {
            MethodInfo m = Engine.find_method(GetType(), method);
            IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine c = StartCoroutine(routine);
            c.m_method_name = method;
            return c;
        }
        public void StopCoroutine(IEnumerator routine) { m_coroutines.ForEach(c => { if (c.m_routine == routine) c.m_done = true; }); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_done = true; }
        public void StopCoroutine(string method) { m_coroutines.ForEach(c => { if (c.m_method_name == method) c.m_done = true; }); }
        public void StopAllCoroutines() { m_coroutines.ForEach(c => c.m_done = true); }

        public void Invoke(string method, float delay) { StartCoroutine(Engine.invoke_later(this, method, delay, -1f)).m_invoke = method; }
        public void InvokeRepeating(string method, float delay, float rate) { StartCoroutine(Engine.invoke_later(this, method, delay, rate)).m_invoke = method; }
        public void CancelInvoke() { m_coroutines.ForEach(c => { if (c.m_invoke != null) c.m_done = true; }); }
        public void CancelInvoke(string method) { m_coroutines.ForEach(c => { if (c.m_invoke == method) c.m_done = true; }); }
        public bool IsInvoking(string method) { return m_coroutines.Exists(c => c.m_invoke == method && !c.m_done); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction
    {
        internal string m_method_name;
        internal string m_invoke;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    public class TextAsset : Object
    {
        private string m_text;
        public TextAsset(string text) { m_text = text; }
        public string text { get { return m_text; } }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(m_text); } }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string text) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
