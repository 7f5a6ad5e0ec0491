// Part of the engine stand-in: Awake, OnEnable, Start and OnDisable sent as the engine sends them.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        // While the host builds a scene, messages wait until the whole scene stands, as on a scene load.
        internal static int building;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();

        internal static void Clear()
        {
            building = 0;
            behaviours.Clear();
            pendingAwake.Clear();
            pendingStart.Clear();
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb))
                return;
            behaviours.Add(mb);
            if (building > 0)
                pendingAwake.Add(mb);
            else
                Activate(mb);
        }

        internal static void EndBuild()
        {
            if (--building > 0)
                return;
            MonoBehaviour[] waiting = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (MonoBehaviour mb in waiting)
                if (!mb.destroyed)
                    Activate(mb);
        }

        private static void Activate(MonoBehaviour mb)
        {
            if (!mb.gameObject.activeInHierarchy)
                return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Send(mb, "Awake");
                if (mb.destroyed || !mb.gameObject.activeInHierarchy)
                    return;
            }
            if (mb.enabled && !mb.onEnableSent)
            {
                mb.onEnableSent = true;
                Messages.Send(mb, "OnEnable");
            }
            if (mb.enabled && !mb.started)
                pendingStart.Add(mb);
        }

        private static void Deactivate(MonoBehaviour mb)
        {
            if (!mb.onEnableSent)
                return;
            mb.onEnableSent = false;
            Messages.Send(mb, "OnDisable");
        }

        internal static void HierarchyActiveChanged(GameObject root, bool nowActive)
        {
            if (building > 0 && nowActive)
                return;
            foreach (GameObject go in GameObject.Descendants(root))
            {
                if (go != root && !go.activeSelf)
                    continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed)
                        continue;
                    if (nowActive)
                    {
                        Activate(mb);
                    }
                    else
                    {
                        Deactivate(mb);
                        Scheduler.Stop(mb, null);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || building > 0 || !mb.gameObject.activeInHierarchy)
                return;
            if (mb.enabled)
                Activate(mb);
            else
                Deactivate(mb);
        }

        internal static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] due = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in due)
                {
                    if (mb.destroyed || mb.started || !mb.enabled || !mb.gameObject.activeInHierarchy)
                        continue;
                    mb.started = true;
                    Messages.Send(mb, "Start");
                }
            }
        }

        // Sends a message to every script running when the pass begins (with all, also to those not started yet):
        // one turned on during the pass gets it from the next pass on; one turned off, disabled or destroyed
        // during the pass gets nothing more.
        internal static void Broadcast(string message, bool all = false)
        {
            foreach (MonoBehaviour mb in behaviours.FindAll(b => Running(b, all)))
                if (Running(mb, all))
                    Messages.Send(mb, message);
        }

        private static bool Running(MonoBehaviour mb, bool all)
        {
            return (mb.started || all && mb.awoken) && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static void Destroyed(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.gameObject.activeInHierarchy)
                    Deactivate(mb);
                Scheduler.Stop(mb, null);
                behaviours.Remove(mb);
            }
        }
    }
}
