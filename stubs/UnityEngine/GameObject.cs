// Stand-in for Unity's GameObject (the engine can't be had here): components, active state, tag and layer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_active = true;
        readonly Transform m_transform;

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            m_transform = new Transform();
            Attach(m_transform);
            Host.s_objects.Add(this);
        }

        /// <summary>
        /// Any string is accepted here, whereas Unity throws when the tag is not defined in its tag
        /// manager.
        /// </summary>
        public string tag { get; set; }
        public int layer { get; set; }
        public Transform transform { get { return m_transform; } }
        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = m_transform.m_parent;
                return m_active && ((object)p == null || p.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Activation only wakes behaviours that never had Awake. Unity also sends OnEnable on
        /// activation and OnDisable on deactivation, and this stub sends neither.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            m_active = value;
            if (!was && activeInHierarchy)
            {
                Host.Activated(this);
            }
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
            Host.Added(c);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && c is T) return (T)c;
            }
            return null;
        }

        // Unity 4: only active objects are searched.
        public T GetComponentInChildren<T>() where T : Component
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list) where T : Component
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.m_components)
            {
                if (!c.m_destroyed && c is T) list.Add((T)c);
            }
            foreach (Transform child in go.m_transform.m_children)
            {
                Collect(child.gameObject, list);
            }
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
    }
}
