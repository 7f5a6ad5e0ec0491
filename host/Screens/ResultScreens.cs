// The level complete and level failed screens (UILevelComplete, UILevelFailed): a sliding Root with
// the puzzle name, the chicken counter, the Home, Restart and Shop buttons, the result bubble with the
// congratulation or bad-luck line and the chickens won, and Explain: the fox who types the level's
// explanation in his bubble, beside the root that the puzzle's explanation content joins.
using TMPro;
using UnityEngine;

namespace Host
{
    public static class ResultScreens
    {
        public static GameObject BuildComplete(GameManager game)
        {
            var menu = Ui.Menu<UILevelComplete>(game.rootMenu, game, "UILevelComplete");
            GameObject root = menu._panel.gameObject;
            menu._chickenCounter = Common(menu, root);
            menu._CompletedBG = Ui.Child(root, "CompletedBG");
            menu._ChickensCounterTick = Ui.Child(root, "Tick");
            menu._bafflesWin = Ui.Bones(root, "baffles_win");
            menu._CongratsText = CanvasText(root, "CongratsText", 0f, 200f);
            menu._ChickensWonText = CanvasText(root, "ChickensWonText", 0f, -50f);
            menu._ChickensCounterText = CanvasText(root, "ChickensCounterText", 0f, -100f);
            menu._NormalColor = new Color32(255, 255, 255, 255);
            menu._CompeletedColor = new Color32(255, 204, 0, 255);
            menu.SpeechBubble_Result = Result(root);
            Explain(menu, root, out menu._ExplainButton, out menu.SpeechBubble_Explain, out menu._ContentRoot);
            return menu.gameObject;
        }

        public static GameObject BuildFailed(GameManager game)
        {
            var menu = Ui.Menu<UILevelFailed>(game.rootMenu, game, "UILevelFailed");
            GameObject root = menu._panel.gameObject;
            Common(menu, root);
            menu._CompletedBG = Ui.Child(root, "CompletedBG");
            menu.baffles_sad = Ui.Bones(root, "baffles_sad");
            menu._BadLuckText = CanvasText(root, "BadLuckText", 0f, 200f);
            menu._ChickensCounterText = CanvasText(root, "ChickensCounterText", 0f, -100f);
            menu.SpeechBubble_Result = Result(root);
            Explain(menu, root, out menu._ExplainButton, out menu.SpeechBubble_Explain, out menu._ContentRoot);
            return menu.gameObject;
        }

        private static TextMeshPro Common(UIBase menu, GameObject root)
        {
            GameObject name = Ui.Child(root, "#_#Puzzle_Name", 0f, 300f);
            name.AddComponent<TextMesh>();
            name.AddComponent<MeshRenderer>();
            TextMeshPro counter = Ui.Text(Ui.Child(root, "ChickenCounter", 300f, 300f), "TextMeshPro");
            Ui.Button(root, "HomeButton", -200f, -250f, "onPressedButtonHome", menu);
            Ui.Button(root, "RestartButton", 0f, -250f, "onPressedButtonRestart", menu);
            Ui.Button(root, "ShopButton", 200f, -250f, "onPressedButtonShop", menu);
            menu.baffles = Ui.Fox(root);
            return counter;
        }

        private static TextMeshProUGUI CanvasText(GameObject parent, string name, float x, float y)
        {
            return Ui.Child(parent, name, x, y).AddComponent<TextMeshProUGUI>();
        }

        // The result bubble (SpeechBubblePro, where the failed screen writes the level's failure text).
        private static Transform Result(GameObject root)
        {
            UIPuzzleSpeechBubblePro bubble = Ui.SpeechBubble(root, "SpeechBubblePro", -150f, 50f);
            bubble._text.fontSize = 12f;
            return bubble.transform;
        }

        // Explain: its button, the fox's explanation bubble and the root the puzzle's explanation content joins.
        private static void Explain(UIBase menu, GameObject root, out GameObject button, out UIPuzzleSpeechBubbleProUGUI bubble, out Transform content)
        {
            button = Ui.Button(root, "ExplainButton", -400f, -250f, "onPressedExplain", menu).gameObject;
            bubble = Ui.CanvasSpeechBubble(root, "SpeechBubble_Explain", -150f, 50f);
            bubble._text.fontSize = 12f;
            content = Ui.Child(root, "ContentRoot", 200f, 0f).transform;
        }
    }
}
