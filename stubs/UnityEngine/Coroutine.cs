// Stand-in for Unity's Coroutine (the engine can't be had here): an IEnumerator stepped once a frame by Host.Frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        YieldInstruction m_wait;
        internal bool m_done;
        internal int m_frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }

        internal override bool keepWaiting { get { return !m_done; } }

        // Runs until the next yield; a yielded IEnumerator runs nested, a yielded instruction is waited on.
        internal void Step()
        {
            m_frame = Host.s_frame;
            if (m_wait != null)
            {
                if (m_wait.keepWaiting) return;
                m_wait = null;
            }
            while (m_stack.Count > 0 && !m_done)
            {
                IEnumerator top = m_stack.Peek();
                if (!top.MoveNext())
                {
                    m_stack.Pop();
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator)
                {
                    m_stack.Push((IEnumerator)cur);
                    continue;
                }
                m_wait = cur as YieldInstruction;
                return;
            }
            m_done = true;
        }
    }
}
