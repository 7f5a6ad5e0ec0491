// Building blocks of the puzzle scenes that tests build: the main camera, the root "puzzle" object and
// the aim popup (#_#Aim) that briefs the level.
using SmoothMoves;
using UnityEngine;

namespace Game.Tests.Support
{
    public static class PuzzleScene
    {
        // A perspective main camera at (0, 0, -10) looking along +z, with the listener the game needs.
        public static Camera MainCamera(float z = -10f)
        {
            var go = new GameObject("Main Camera");
            go.tag = "MainCamera";
            go.transform.position = new Vector3(0f, 0f, z);
            go.AddComponent<AudioListener>();
            return go.AddComponent<Camera>();
        }

        public static GameObject Object(string name, Vector3 position, GameObject parent = null)
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.parent = parent.transform;
            go.transform.position = position;
            return go;
        }

        // A clickable object: a unit box collider (scaled by the object's scale).
        public static GameObject Box(string name, Vector3 position, GameObject parent = null)
        {
            GameObject go = Object(name, position, parent);
            go.AddComponent<BoxCollider>();
            go.AddComponent<MeshRenderer>();
            return go;
        }

        // The aim popup with its own camera, far from the puzzle, and its Play button.
        public static GameObject AimPopup()
        {
            var aim = new GameObject("#_#Aim");
            aim.layer = 5;
            aim.transform.position = new Vector3(0f, 5000f, 0f);
            aim.AddComponent<UIPuzzleAim>();
            GameObject root = Child(aim, "Root");
            root.AddComponent<UISlidingPanel>();
            GameObject cam = Child(aim, "Camera");
            cam.transform.localPosition = new Vector3(0f, 0f, -100f);
            Camera camera = cam.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = Screen.height / 2f;
            camera.depth = 5f;
            camera.cullingMask = 1 << 5;
            BoneAnimation baffles = Child(root, "baffles").AddComponent<BoneAnimation>();
            baffles.AddClip("Fox_Idle", 2f, true);
            baffles.AddClip("Fox_Idle_Talk", 2f, true);
            Child(Child(root, "BubbleBack"), "History_Tab");
            GameObject play = Child(root, "PlayButton");
            play.AddComponent<BoxCollider>().size = new Vector3(120f, 60f, 10f);
            play.AddComponent<MeshRenderer>();
            UIPuzzlePopupButton button = play.AddComponent<UIPuzzlePopupButton>();
            button.functionName = "onPressedButtonResume";
            button.stringParam = "";
            return aim;
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.layer = parent.layer;
            go.transform.parent = parent.transform;
            go.transform.localPosition = Vector3.zero;
            return go;
        }
    }
}
