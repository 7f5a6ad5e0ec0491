// A level's scene as level select loads it: the main camera, the root "puzzle", the aim popup (#_#Aim)
// with its name, typed aim bubble, History tab and Play, and the history popup (#_#History) with its
// scrolling bubble and Aim tab. The popups start hidden (Root and Camera off) until their screens show them.
using SmoothMoves;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests.Support
{
    public static class LevelSelectScene
    {
        public static void Level()
        {
            PuzzleScene.MainCamera();
            new GameObject("puzzle");
            AimPopup();
            HistoryPopup();
        }

        public static GameObject AimPopup()
        {
            GameObject aim = Popup<UIPuzzleAim>("#_#Aim", 5000f, out GameObject root);
            GameObject name = Child(root, "#_#Puzzle_Name", 0f, 300f);
            name.AddComponent<TextMesh>();
            name.AddComponent<MeshRenderer>();
            Bubble(root, "SpeechBubbleProUGUI", 0f, 100f).gameObject.AddComponent<UIPuzzleTypewriterTextProUGUI>().playOnEnable = false;
            BoneAnimation baffles = Child(root, "baffles", -350f, 0f).AddComponent<BoneAnimation>();
            baffles.AddClip("Fox_Idle", 2f, true);
            baffles.AddClip("Fox_Idle_Talk", 2f, true);
            Button(Child(root, "BubbleBack", 0f, -100f), "History_Tab", 200f, 0f, "startSlideOutHistory");
            Button(root, "PlayButton", 0f, -250f, "slideOutButtonResume");
            return aim;
        }

        public static GameObject HistoryPopup()
        {
            GameObject history = Popup<UIPuzzleHistory>("#_#History", 7000f, out GameObject root);
            UIPuzzleSpeechBubbleProUGUI bubble = Bubble(root, "SpeechBubblePro", 0f, 100f).transform.parent.GetComponent<UIPuzzleSpeechBubbleProUGUI>();
            var bar = new GameObject("ScrollBar", typeof(RectTransform));
            bar.layer = 5;
            bar.transform.parent = bubble.transform;
            bar.AddComponent<Scrollbar>();
            ((RectTransform)bar.transform).sizeDelta = new Vector2(20f, 40f);
            bubble._scrollBar = (RectTransform)bar.transform;
            Child(root, "_Contents", 0f, 0f);
            Button(root, "AimTab", -200f, -100f, "startSlideOutAim");
            Button(root, "PlayButton", 0f, -250f, "onPressedButtonResume");
            return history;
        }

        // A popup far from the puzzle with its own camera, which sees the UI layer above the menus'.
        private static GameObject Popup<T>(string name, float y, out GameObject root) where T : UIPuzzlePopups
        {
            var popup = new GameObject(name);
            popup.layer = 5;
            popup.transform.position = new Vector3(0f, y, 0f);
            popup.AddComponent<T>();
            root = Child(popup, "Root", 0f, 0f);
            root.AddComponent<UISlidingPanel>();
            GameObject cam = Child(popup, "Camera", 0f, 0f);
            cam.transform.localPosition = new Vector3(0f, 0f, -100f);
            Camera camera = cam.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = Screen.height / 2f;
            camera.depth = 5f;
            camera.cullingMask = 1 << 5;
            root.SetActive(false);
            cam.SetActive(false);
            return popup;
        }

        // A nine-piece bubble around a canvas text; returns the text.
        private static TextMeshProUGUI Bubble(GameObject parent, string name, float x, float y)
        {
            GameObject go = Child(parent, name, x, y);
            var bubble = go.AddComponent<UIPuzzleSpeechBubbleProUGUI>();
            bubble._topLeft = Child(go, "TopLeft", 0f, 0f).transform;
            bubble._top = Child(go, "Top", 0f, 0f).transform;
            bubble._topRight = Child(go, "TopRight", 0f, 0f).transform;
            bubble._middleLeft = Child(go, "MiddleLeft", 0f, 0f).transform;
            bubble._middle = Child(go, "Middle", 0f, 0f).transform;
            bubble._middleRight = Child(go, "MiddleRight", 0f, 0f).transform;
            bubble._bottomLeft = Child(go, "BottomLeft", 0f, 0f).transform;
            bubble._bottom = Child(go, "Bottom", 0f, 0f).transform;
            bubble._bottomRight = Child(go, "BottomRight", 0f, 0f).transform;
            bubble._text = Child(go, "Text", 0f, 0f).AddComponent<TextMeshProUGUI>();
            bubble._text.fontSize = 12f;
            return bubble._text;
        }

        private static GameObject Button(GameObject parent, string name, float x, float y, string functionName)
        {
            GameObject go = Child(parent, name, x, y);
            go.AddComponent<BoxCollider>().size = new Vector3(120f, 60f, 10f);
            go.AddComponent<MeshRenderer>();
            UIPuzzlePopupButton button = go.AddComponent<UIPuzzlePopupButton>();
            button.functionName = functionName;
            button.stringParam = "";
            return go;
        }

        private static GameObject Child(GameObject parent, string name, float x, float y)
        {
            var go = new GameObject(name);
            go.layer = parent.layer;
            go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, 0f);
            return go;
        }
    }
}
