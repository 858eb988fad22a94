// Stand-in for Unity's Object (the engine can't be had here): names, Instantiate, Destroy, FindObjectOfType and "destroyed equals null".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Objects count as null once flagged destroyed, and Instantiate copies a GameObject tree by
    /// reflection, so references that point inside the copied tree lead to the copies.
    /// </summary>
    public class Object
    {
        string m_name = "";
        internal bool m_destroyed;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string value) { m_name = value; }

        public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, true, position, rotation);
        }

        // The copy's Awake calls wait until every field is copied and the copy is placed.
        static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
            {
                // A plain object is a shallow MemberwiseClone, so a cloned Material shares its
                // colour and texture dictionaries with the original, unlike Unity, whose copy is
                // independent.
                Object o = (Object)original.MemberwiseClone();
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Host.s_deferDepth++;
            try
            {
                GameObject copy = CloneTree(go != null ? go : comp.gameObject, map);
                copy.name += "(Clone)";
                foreach (var pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields((Component)pair.Key, (Component)pair.Value, map);
                    }
                }
                if (place)
                {
                    copy.transform.position = position;
                    copy.transform.rotation = rotation;
                }
                return go != null ? copy : (Object)map[comp];
            }
            finally
            {
                Host.EndDefer();
            }
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var dst = new GameObject(src.name);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.m_active = src.m_active;
            Transform st = src.transform, dt = dst.transform;
            dt.m_localPosition = st.m_localPosition;
            dt.m_localRotation = st.m_localRotation;
            dt.m_localScale = st.m_localScale;
            map[src] = dst;
            map[st] = dt;
            foreach (Component c in src.m_components.ToArray())
            {
                if (!(c is Transform) && !c.m_destroyed)
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    map[c] = n;
                    dst.Attach(n);
                }
            }
            foreach (Transform child in st.m_children.ToArray())
            {
                Transform ct = CloneTree(child.gameObject, map).transform;
                ct.m_parent = dt;
                dt.m_children.Add(ct);
            }
            return dst;
        }

        // Copies the instance fields declared below the engine base classes; references into the copied hierarchy go to the copies.
        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity never serializes delegates, so a copy starts without callbacks.
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // Every instance field is copied, serialized or not, and a plain class or
                    // dictionary held in a field is shared by reference, unlike Unity, which
                    // copies only serialized fields and gives serializable classes their own copy.
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
            if (src is Behaviour)
            {
                ((Behaviour)dst).enabled = ((Behaviour)src).enabled;
            }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            object r;
            if (v is Object && map.TryGetValue(v, out r))
            {
                return r;
            }
            Array arr = v as Array;
            if (arr != null)
            {
                Array a = (Array)arr.Clone();
                if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                {
                    for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                }
                return a;
            }
            if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in (IList)v) list.Add(Remap(item, map));
                return list;
            }
            return v;
        }

        // Deferred to the end of the frame, as in Unity.
        public static void Destroy(Object obj)
        {
            if ((object)obj != null)
            {
                Host.s_destroyQueue.Add(obj);
            }
        }

        // Active objects only.
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Host.s_objects)
            {
                if (go.m_destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (Component c in go.m_components)
                {
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
                }
            }
            return null;
        }

        static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
    }
}
