// The level complete and level failed screens (UILevelComplete, UILevelFailed): a sliding Root with
// the puzzle name, the chicken counter and the Home, Restart and Shop buttons.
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
            return menu.gameObject;
        }

        public static GameObject BuildFailed(GameManager game)
        {
            var menu = Ui.Menu<UILevelFailed>(game.rootMenu, game, "UILevelFailed");
            GameObject root = menu._panel.gameObject;
            Common(menu, root);
            menu._CompletedBG = Ui.Child(root, "CompletedBG");
            return menu.gameObject;
        }

        private static TMPro.TextMeshPro Common(UIBase menu, GameObject root)
        {
            GameObject name = Ui.Child(root, "#_#Puzzle_Name", 0f, 300f);
            name.AddComponent<TextMesh>();
            name.AddComponent<MeshRenderer>();
            TMPro.TextMeshPro counter = Ui.Text(Ui.Child(root, "ChickenCounter", 300f, 300f), "TextMeshPro");
            Ui.Button(root, "HomeButton", -200f, -250f, "onPressedButtonHome", menu);
            Ui.Button(root, "RestartButton", 0f, -250f, "onPressedButtonRestart", menu);
            Ui.Button(root, "ShopButton", 200f, -250f, "onPressedButtonShop", menu);
            return counter;
        }
    }
}
