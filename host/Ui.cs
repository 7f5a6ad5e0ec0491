// Helpers for building the GameInit scene's objects as the scene file held them: menu objects on the
// UI layer seen by the UI camera, buttons with their colliders and inspector values, texts and clips.
using SmoothMoves;
using TMPro;
using UnityEngine;

namespace Host
{
    public static class Ui
    {
        // Menus are on this layer, which only the UI camera sees.
        public const int Layer = 5;

        public static GameObject Child(GameObject parent, string name, float x = 0f, float y = 0f)
        {
            var go = new GameObject(name);
            go.layer = parent.layer;
            go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, 0f);
            return go;
        }

        // A menu: its UIBase on the object and a sliding panel on its child Root.
        public static T Menu<T>(GameObject parent, GameManager game, string name, bool slidingPanel = true) where T : UIBase
        {
            GameObject go = Child(parent, name);
            go.layer = Layer;
            T menu = go.AddComponent<T>();
            menu.navCtlr = game.navCtlr;
            if (slidingPanel)
                menu._panel = Child(go, "Root").AddComponent<UISlidingPanel>();
            go.SetActive(false);
            return menu;
        }

        // A button as the scenes wire them: a collider with UIPuzzlePopupButton sending functionName
        // (with stringParam when it is not empty) to baseUI, or to the current menu when baseUI is null.
        public static UIPuzzlePopupButton Button(GameObject parent, string name, float x, float y, string functionName, UIBase baseUI = null, string stringParam = "")
        {
            GameObject go = Child(parent, name, x, y);
            go.AddComponent<BoxCollider>().size = new Vector3(120f, 60f, 10f);
            go.AddComponent<MeshRenderer>();
            var button = go.AddComponent<UIPuzzlePopupButton>();
            button.functionName = functionName;
            button.stringParam = stringParam;
            button.baseUI = baseUI;
            return button;
        }

        // An orthographic camera showing one layer at one pixel a unit, in front of its parent.
        public static Camera Camera2D(GameObject parent, string name, float x, float y, float depth, int layer)
        {
            GameObject go = Child(parent, name);
            go.transform.localPosition = new Vector3(x, y, -100f);
            Camera camera = go.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = Screen.height / 2f;
            camera.depth = depth;
            camera.cullingMask = 1 << layer;
            return camera;
        }

        public static TextMeshPro Text(GameObject parent, string name, float x = 0f, float y = 0f)
        {
            return Child(parent, name, x, y).AddComponent<TextMeshPro>();
        }

        public static BoneAnimation Bones(GameObject parent, string name, params string[] clips)
        {
            GameObject go = Child(parent, name);
            go.AddComponent<MeshRenderer>();
            BoneAnimation bones = go.AddComponent<BoneAnimation>();
            foreach (string clip in clips)
                bones.AddClip(clip, 2f, false, (2f, clip));
            return bones;
        }

        // The fox as the menus have him: idle and talking clips, each with a user trigger at its end.
        public static BoneAnimation Fox(GameObject parent)
        {
            return Bones(parent, "baffles", "Fox_Idle", "Fox_Idle_Talk");
        }

        // A speech bubble: the nine frame pieces and the tail, and its text with the typewriter.
        public static UIPuzzleSpeechBubblePro SpeechBubble(GameObject parent, string name, float x = 0f, float y = 0f)
        {
            GameObject go = Child(parent, name, x, y);
            var bubble = go.AddComponent<UIPuzzleSpeechBubblePro>();
            Transform[] p = Pieces(go);
            bubble._topLeft = p[0]; bubble._top = p[1]; bubble._topRight = p[2];
            bubble._middleLeft = p[3]; bubble._middle = p[4]; bubble._middleRight = p[5];
            bubble._bottomLeft = p[6]; bubble._bottom = p[7]; bubble._bottomRight = p[8];
            bubble._tail = p[9];
            bubble._text = Text(go, "Text");
            bubble._text.gameObject.AddComponent<UIPuzzleTypewriterTextPro>();
            return bubble;
        }

        // The same bubble drawn on a canvas (TextMeshProUGUI).
        public static UIPuzzleSpeechBubbleProUGUI CanvasSpeechBubble(GameObject parent, string name, float x = 0f, float y = 0f)
        {
            GameObject go = Child(parent, name, x, y);
            var bubble = go.AddComponent<UIPuzzleSpeechBubbleProUGUI>();
            Transform[] p = Pieces(go);
            bubble._topLeft = p[0]; bubble._top = p[1]; bubble._topRight = p[2];
            bubble._middleLeft = p[3]; bubble._middle = p[4]; bubble._middleRight = p[5];
            bubble._bottomLeft = p[6]; bubble._bottom = p[7]; bubble._bottomRight = p[8];
            bubble._tail = p[9];
            bubble._text = Child(go, "Text").AddComponent<TextMeshProUGUI>();
            bubble._text.gameObject.AddComponent<UIPuzzleTypewriterTextProUGUI>();
            return bubble;
        }

        private static Transform[] Pieces(GameObject bubble)
        {
            string[] names = { "TopLeft", "Top", "TopRight", "MiddleLeft", "Middle", "MiddleRight", "BottomLeft", "Bottom", "BottomRight", "Tail" };
            var pieces = new Transform[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                pieces[i] = Child(bubble, names[i]).transform;
                pieces[i].localScale = new Vector3(20f, 20f, 1f);
            }
            return pieces;
        }
    }
}
