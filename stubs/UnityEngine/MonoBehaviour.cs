// Stand-in for UnityEngine.MonoBehaviour: script lifecycle state, Invoke and coroutines by method name.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Lifecycle flags plus Invoke and coroutine calls that pass this behaviour and a method name
    /// to Scheduler; StartCoroutine finds its IEnumerator through Messages.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool onEnableSent;

        public void Invoke(string methodName, float time)
        {
            Scheduler.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Scheduler.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Scheduler.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Scheduler.CancelInvoke(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Scheduler.IsInvoking(this, methodName);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            object result = Messages.Call(this, methodName, null, out bool found);
            if (!found || !(result is IEnumerator routine))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + name);
                return null;
            }
            return Scheduler.Start(this, methodName, routine);
        }

        public void StopCoroutine(string methodName)
        {
            Scheduler.Stop(this, methodName);
        }
    }
}
