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

        // A popup of the level scene (aim, history, hint): far from the puzzle on the UI layer, with a
        // sliding Root and its own Camera, hidden until the popup is shown.
        public static GameObject Popup<T>(string name, float y, out GameObject root) where T : UIPuzzlePopups
        {
            var popup = new GameObject(name);
            popup.layer = Host.Ui.Layer;
            popup.transform.position = new Vector3(0f, y, 0f);
            popup.AddComponent<T>();
            root = Host.Ui.Child(popup, "Root");
            root.AddComponent<UISlidingPanel>();
            GameObject camera = Host.Ui.Camera2D(popup, "Camera", 0f, 0f, 5f, Host.Ui.Layer).gameObject;
            root.SetActive(false);
            camera.SetActive(false);
            return popup;
        }

        // The aim popup and its Play button.
        public static GameObject AimPopup()
        {
            GameObject aim = Popup<UIPuzzleAim>("#_#Aim", 5000f, out GameObject root);
            BoneAnimation baffles = Host.Ui.Child(root, "baffles").AddComponent<BoneAnimation>();
            baffles.AddClip("Fox_Idle", 2f, true);
            baffles.AddClip("Fox_Idle_Talk", 2f, true);
            Host.Ui.Child(Host.Ui.Child(root, "BubbleBack"), "History_Tab");
            Host.Ui.Button(root, "PlayButton", 0f, 0f, "onPressedButtonResume");
            return aim;
        }
    }
}
