// Stand-in for Unity's Transform (the engine can't be had here): position, rotation and scale in a parent hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// World position and rotation are composed up the parent chain on every read, and a world
    /// value is written by converting it into the parent's local space, with nothing cached.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_localPosition = Vector3.zero;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return (object)m_parent == null ? m_localPosition : m_parent.ToWorld(m_localPosition); }
            set { m_localPosition = (object)m_parent == null ? value : m_parent.ToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return (object)m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        // Product of the local scales up the hierarchy (rotation ignored).
        internal Vector3 lossyScale
        {
            // Internal here, while Unity's lossyScale is public.
            get
            {
                Vector3 s = m_localScale;
                for (Transform p = m_parent; (object)p != null; p = p.m_parent)
                {
                    s = new Vector3(s.x * p.m_localScale.x, s.y * p.m_localScale.y, s.z * p.m_localScale.z);
                }
                return s;
            }
        }

        Vector3 ToWorld(Vector3 p)
        {
            Vector3 v = m_localPosition + m_localRotation * new Vector3(p.x * m_localScale.x, p.y * m_localScale.y, p.z * m_localScale.z);
            return (object)m_parent == null ? v : m_parent.ToWorld(v);
        }

        Vector3 ToLocal(Vector3 p)
        {
            if ((object)m_parent != null) p = m_parent.ToLocal(p);
            Vector3 v = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
            return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        // Keeps the world position, rotation and scale, as Unity's setter does.
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (ReferenceEquals(value, m_parent)) return;
                bool wasActive = gameObject.activeInHierarchy;
                Vector3 pos = position, scale = lossyScale;
                Quaternion rot = rotation;
                if ((object)m_parent != null) m_parent.m_children.RemoveAll(t => ReferenceEquals(t, this));
                m_parent = value;
                Vector3 ps = Vector3.one;
                if ((object)value != null)
                {
                    value.m_children.Add(this);
                    ps = value.lossyScale;
                }
                position = pos;
                rotation = rot;
                m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                if (!wasActive && gameObject.activeInHierarchy) Host.Activated(gameObject);
            }
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }

        // Local (self space) Euler rotation.
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            m_localRotation = m_localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public int childCount { get { return m_children.Count; } }

        // Direct child by name.
        public Transform Find(string name)
        {
            // Only an exact direct child name matches, while Unity's Find also takes a
            // slash-separated path to reach deeper descendants.
            foreach (Transform c in m_children)
            {
                if (c.name == name) return c;
            }
            return null;
        }

        /// <summary>
        /// Enumerates a snapshot of the children, so reparenting children inside a foreach skips
        /// none, whereas Unity's enumerator reads the live children by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }
    }
}
