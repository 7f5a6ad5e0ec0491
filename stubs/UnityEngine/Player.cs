// Not Unity's API: the host's side of the engine stand-in. It registers and loads scenes, runs frames
// (lifecycle, fixed steps, pointer, Update, Invokes, coroutines, animators, LateUpdate, OnGUI, end of
// frame, scene loads, deferred destroys) and feeds the pointer, tilt, device and keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Player
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<Action> later = new List<Action>();
        private static readonly List<Action> resetHooks = new List<Action>();
        private static readonly List<string> errors = new List<string>();
        private static string pendingScene;
        private static float fixedTime;

        // The messages of exceptions that scripts threw (the engine logs them and goes on).
        public static IReadOnlyList<string> Errors { get { return errors; } }

        public static string DataPath
        {
            get { return Application.persistentDataPath; }
            set { Application.persistentDataPath = value; }
        }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject go in Objects())
                if (go.transform.parent == null && !go.keepOnLoad)
                    DestroyNow(go);
            Application.loadedLevelName = name;
            Lifecycle.building++;
            try
            {
                if (scenes.TryGetValue(name, out Action build))
                    build();
            }
            finally
            {
                Lifecycle.EndBuild();
            }
            Lifecycle.Broadcast("OnLevelWasLoaded", true);
        }

        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        public static void Frame(float dt = 1f / 60f)
        {
            Time.Advance(dt);
            Input.BeginFrame();
            Lifecycle.RunStarts();
            Action[] due = later.ToArray();
            later.Clear();
            foreach (Action a in due)
                a();
            fixedTime += dt;
            // The number of fixed steps in one frame has no cap, so a large dt runs every step it
            // covers, whereas Unity limits catch-up through Time.maximumDeltaTime.
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Lifecycle.Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Pointer.Dispatch();
            Lifecycle.Broadcast("Update");
            Scheduler.RunInvokes();
            Scheduler.RunRoutines(false);
            Animator.Advance(dt);
            Lifecycle.Broadcast("LateUpdate");
            AudioSource.Advance(dt);
            Lifecycle.Broadcast("OnGUI");
            Scheduler.RunRoutines(true);
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            foreach (Object o in toDestroy.ToArray())
                DestroyNow(o);
            toDestroy.Clear();
            Input.EndFrame();
        }

        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += dt)
                Frame(dt);
        }

        public static void PointerDown(Vector2 screenPoint, int finger = 0) { Input.Press(finger, screenPoint); }
        public static void PointerMove(Vector2 screenPoint, int finger = 0) { Input.Move(finger, screenPoint); }
        public static void PointerUp(int finger = 0) { Input.Release(finger); }

        public static void Tap(Vector2 screenPoint)
        {
            PointerDown(screenPoint);
            Frame();
            PointerUp();
            Frame();
        }

        public static void Tilt(Vector3 acceleration) { Input.acceleration = acceleration; }
        public static void TurnDevice(DeviceOrientation orientation)
        {
            Input.deviceOrientation = orientation;
            Screen.Follow();
        }
        public static void PressKey(KeyCode key) { Input.PressKey(key); }

        // Sends OnApplicationQuit, as the engine does when the game closes.
        public static void Quit()
        {
            Lifecycle.Broadcast("OnApplicationQuit", true);
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components)
                    c.destroyed = true;
                go.destroyed = true;
            }
            objects.Clear();
            toDestroy.Clear();
            later.Clear();
            errors.Clear();
            scenes.Clear();
            pendingScene = null;
            fixedTime = 0f;
            Lifecycle.Clear();
            Scheduler.Clear();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Physics.Reset();
            Camera.Reset();
            AudioSource.Reset();
            Pointer.Reset();
            Application.Reset();
            // Random is reseeded to 1 so that runs repeat exactly, while Unity seeds it
            // differently on each start.
            Random.Seed(1);
            foreach (Action clear in resetHooks)
                clear();
        }

        internal static void AtReset(Action clear) { resetHooks.Add(clear); }
        internal static void Later(Action action) { later.Add(action); }

        internal static void Fail(Exception e, string where)
        {
            errors.Add(where + ": " + e.GetType().Name + ": " + e.Message);
            Debug.LogError(where + ": " + e);
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static List<GameObject> Objects()
        {
            return objects.FindAll(go => !go.destroyed);
        }

        internal static void DestroyLater(Object obj)
        {
            if (!toDestroy.Contains(obj))
                toDestroy.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                List<GameObject> all = GameObject.Descendants(go);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        Lifecycle.Destroyed(c);
                go.transform.parent = null;
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components)
                        c.destroyed = true;
                    g.destroyed = true;
                }
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component c)
            {
                Lifecycle.Destroyed(c);
                c.gameObject.Detach(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }
    }
}
