// Stand-in for Unity's MonoBehaviour (the engine can't be had here): script base with messages found by name and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool m_awoken;
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            Host.s_coroutines.Add(c);
            c.Step();
            return c;
        }

        // Calls a parameterless message method (private or public, own or inherited) if the script has one.
        internal void Send(string message)
        {
            Type type = GetType();
            MethodInfo m;
            if (!s_methods.TryGetValue((type, message), out m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_methods[(type, message)] = m;
            }
            if (m != null)
            {
                object r = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                if (r is IEnumerator) StartCoroutine((IEnumerator)r);
            }
        }
    }
}
