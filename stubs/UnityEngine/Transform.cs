// Stand-in for the Unity engine's Transform: a hierarchy with position, rotation and scale
// (world positions follow the parents' positions and scales; rotations are not composed).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal List<Transform> m_children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// Unity keeps world rotation and scale as well when world_position_stays is true; this
        /// stub keeps only the world position, so a scaled parent changes the child's world scale.
        /// </summary>
        public void SetParent(Transform new_parent, bool world_position_stays)
        {
            Vector3 world = position;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = new_parent;
            if (new_parent != null) new_parent.m_children.Add(this);
            if (world_position_stays) position = world;
            Engine.refresh_hierarchy(gameObject);
        }

        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public bool IsChildOf(Transform other) { for (Transform t = this; t != null; t = t.m_parent) if (t == other) return true; return false; }
        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        /// <summary>Finds a child by name, or by a path of names ("a/b/c"), inactive ones too.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_children)
                    if (child.name == part && !child.m_destroyed) { next = child; break; }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }
        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

        public Vector3 TransformPoint(Vector3 local) { return position + Vector3.Scale(lossyScale, local); }
        public Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 s = lossyScale, d = world - position;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }
    }

}
