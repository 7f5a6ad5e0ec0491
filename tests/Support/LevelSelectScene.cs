// A level's scene as level select loads it: the main camera, the root "puzzle", the aim popup (#_#Aim)
// with its name, typed aim bubble, History tab and Play, and the history popup (#_#History) with its
// scrolling bubble and Aim tab. The popups start hidden (Root and Camera off) until their screens show them.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Ui = Host.Ui;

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
            GameObject aim = PuzzleScene.Popup<UIPuzzleAim>("#_#Aim", 5000f, out GameObject root);
            GameObject name = Ui.Child(root, "#_#Puzzle_Name", 0f, 300f);
            name.AddComponent<TextMesh>();
            name.AddComponent<MeshRenderer>();
            Bubble(root, "SpeechBubbleProUGUI").GetComponent<UIPuzzleTypewriterTextProUGUI>().playOnEnable = false;
            Ui.Fox(root);
            Ui.Button(Ui.Child(root, "BubbleBack", 0f, -100f), "History_Tab", 200f, 0f, "startSlideOutHistory");
            Ui.Button(root, "PlayButton", 0f, -250f, "slideOutButtonResume");
            return aim;
        }

        public static GameObject HistoryPopup()
        {
            GameObject history = PuzzleScene.Popup<UIPuzzleHistory>("#_#History", 7000f, out GameObject root);
            TextMeshProUGUI text = Bubble(root, "SpeechBubblePro");
            text.GetComponent<UIPuzzleTypewriterTextProUGUI>().playOnEnable = false;
            UIPuzzleSpeechBubbleProUGUI bubble = text.transform.parent.GetComponent<UIPuzzleSpeechBubbleProUGUI>();
            var bar = new GameObject("ScrollBar", typeof(RectTransform));
            bar.layer = 5;
            bar.transform.parent = bubble.transform;
            bar.AddComponent<Scrollbar>();
            ((RectTransform)bar.transform).sizeDelta = new Vector2(20f, 40f);
            bubble._scrollBar = (RectTransform)bar.transform;
            Ui.Child(root, "_Contents");
            Ui.Button(root, "AimTab", -200f, -100f, "startSlideOutAim");
            Ui.Button(root, "PlayButton", 0f, -250f, "onPressedButtonResume");
            return history;
        }

        // A canvas bubble with a small text; returns the text.
        private static TextMeshProUGUI Bubble(GameObject parent, string name)
        {
            TextMeshProUGUI text = Ui.CanvasSpeechBubble(parent, name, 0f, 100f)._text;
            text.fontSize = 12f;
            return text;
        }
    }
}
