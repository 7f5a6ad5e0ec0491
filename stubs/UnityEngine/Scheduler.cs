// Part of the engine stand-in: Invoke/InvokeRepeating and coroutines, run by the frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Scheduler
    {
        private sealed class Invocation
        {
            public MonoBehaviour target;
            public string name;
            public float due;
            public float repeat;
        }

        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<Routine> routines = new List<Routine>();

        internal static void Clear()
        {
            invokes.Clear();
            routines.Clear();
        }

        internal static void AddInvoke(MonoBehaviour target, string name, float time, float repeat)
        {
            invokes.Add(new Invocation { target = target, name = name, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string name)
        {
            invokes.RemoveAll(i => i.target == (object)target && (name == null || i.name == name));
        }

        internal static bool IsInvoking(MonoBehaviour target, string name)
        {
            return invokes.Exists(i => i.target == (object)target && i.name == name);
        }

        internal static void RunInvokes()
        {
            var due = invokes.FindAll(i => i.due <= Time.time + 1e-5f);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (Invocation i in due)
            {
                if (!invokes.Contains(i))
                    continue;
                if (i.target.destroyed)
                {
                    invokes.Remove(i);
                    continue;
                }
                if (i.repeat > 0f)
                    i.due += i.repeat;
                else
                    invokes.Remove(i);
                Messages.Call(i.target, i.name, null, out bool found);
                if (!found)
                    Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.name + " couldn't be called.");
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, string name, IEnumerator routine)
        {
            var r = new Routine(owner, name, routine);
            routines.Add(r);
            Step(r);
            return r;
        }

        internal static void Stop(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines)
                if (r.owner == (object)owner && (name == null || r.name == name))
                    r.done = true;
        }

        // Resumes the coroutines waiting for this point of the frame.
        internal static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                // Only a destroyed owner ends a coroutine here, whereas Unity also stops an
                // object's coroutines when that object is deactivated.
                if (r.done || r.owner.destroyed)
                {
                    r.done = true;
                    continue;
                }
                if (r.waitingFor != null)
                {
                    if (!r.waitingFor.done)
                        continue;
                    r.waitingFor = null;
                }
                else if (r.endOfFrame != endOfFrame || (!endOfFrame && r.resumeFrame > Time.frameCount))
                {
                    continue;
                }
                Step(r);
            }
            routines.RemoveAll(r => r.done);
        }

        private static void Step(Routine r)
        {
            while (!r.done)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Player.Fail(e, "coroutine " + r.name);
                    r.done = true;
                    return;
                }
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0)
                        r.done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                r.endOfFrame = current is WaitForEndOfFrame;
                r.waitingFor = current as Routine;
                r.resumeFrame = Time.frameCount + 1;
                return;
            }
        }
    }

    internal sealed class Routine : Coroutine
    {
        public readonly MonoBehaviour owner;
        public readonly string name;
        public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        public bool done;
        public bool endOfFrame;
        public Routine waitingFor;
        public int resumeFrame;

        public Routine(MonoBehaviour owner, string name, IEnumerator routine)
        {
            this.owner = owner;
            this.name = name;
            stack.Push(routine);
        }
    }
}
