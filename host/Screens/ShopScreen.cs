// The chicken shop (UIShop): packs to buy, the watch-an-ad button and the counter.
using SmoothMoves;
using TMPro;
using UnityEngine;

namespace Host
{
    public static class ShopScreen
    {
        // The packs' item IDs (InitInAppStoreItems), one button each.
        private static readonly string[] Packs = { "ChickenPack1", "ChickenPack2", "ChickenPack3", "ChickenPack4", "ChickenPack7" };

        public static GameObject Build(GameManager game)
        {
            var shop = Ui.Menu<UIShop>(game.rootMenu, game, "UIShop", true);
            GameObject go = shop.gameObject;
            GameObject root = shop._panel.gameObject;
            go.AddComponent<AudioListener>();
            Ui.Child(go, "Background");
            Ui.Child(go, "LoadingScreen");
            shop._ShopHighlight = Ui.Child(go, "ShopHighlight");
            shop._ChickenCounterHighlight = Ui.Child(root, "ChickenCounterHighlight", 300f, 300f);
            shop._chickenCounter = Ui.Text(Ui.Child(root, "ChickenCounter", 300f, 300f), "Text");
            shop._chickenApplause = new AudioClip("ChickenApplause", 2f);

            shop.baffles = Ui.Bones(root, "baffles");
            shop.baffles.AddClip("Fox_Idle", 2f, true);
            shop.baffles.AddClip("Fox_Idle_Talk", 2f, true);
            shop.baffles_happy = Ui.Bones(root, "baffles_happy");
            shop.baffles_happy.AddClip("Fox_Dance", 2f, true);
            shop._speechBubble = Bubble(root, "SpeechBubble", -250f, 250f);
            shop._speechMessageBubble = Bubble(root, "SpeechMessageBubble", -250f, 250f);

            // A pack: its button sends the item ID; beside it the price ("Text") and worth ("chickenCost").
            for (int i = 0; i < Packs.Length; i++)
            {
                GameObject pack = Ui.Child(root, Packs[i], -400f + 200f * i, 50f);
                Ui.Button(pack, "Button", 0f, 0f, "onPressedButtonBuyChickens", shop, Packs[i]);
                Ui.Text(pack, "Text", 0f, -50f);
                Ui.Text(pack, "chickenCost", 0f, 50f);
            }
            GameObject watchAd = Ui.Child(root, "WatchAd", 0f, -150f);
            Ui.Button(watchAd, "Button", 0f, 0f, "onPressedButtonWatchAdvert", shop);
            Ui.Child(watchAd, "chickenCost", 0f, -50f).AddComponent<TextMesh>();
            Ui.Button(root, "BackButton", -400f, -300f, "startSlideOutBack", shop);

            Transform levelSelect = game.rootMenu.transform.FindChild("UILevelSelect");
            if (levelSelect != null)
                shop._UILevelSelect = levelSelect.GetComponent<UILevelSelect>();
            return go;
        }

        // A speech bubble: the nine frame pieces it lays out around its typewriter text.
        public static UIPuzzleSpeechBubblePro Bubble(GameObject parent, string name, float x, float y)
        {
            GameObject go = Ui.Child(parent, name, x, y);
            var bubble = go.AddComponent<UIPuzzleSpeechBubblePro>();
            bubble._topLeft = Piece(go, "TopLeft");
            bubble._top = Piece(go, "Top");
            bubble._topRight = Piece(go, "TopRight");
            bubble._middleLeft = Piece(go, "MiddleLeft");
            bubble._middle = Piece(go, "Middle");
            bubble._middleRight = Piece(go, "MiddleRight");
            bubble._bottomLeft = Piece(go, "BottomLeft");
            bubble._bottom = Piece(go, "Bottom");
            bubble._bottomRight = Piece(go, "BottomRight");
            TextMeshPro text = Ui.Text(go, "Text");
            text.gameObject.AddComponent<UIPuzzleTypewriterTextPro>();
            bubble._text = text;
            return bubble;
        }

        private static Transform Piece(GameObject bubble, string name)
        {
            GameObject piece = Ui.Child(bubble, name);
            piece.transform.localScale = new Vector3(20f, 20f, 1f);
            return piece.transform;
        }
    }
}
