// The chicken shop (UIShop): packs to buy, the watch-an-ad button and the counter.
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
            // Ui.Menu gives the shop's panel only because its last argument is true; with false,
            // _panel would be null and this line would throw. Children of go below hang off the
            // menu's own object, while children of root sit under the panel's "Root" child.
            GameObject root = shop._panel.gameObject;
            go.AddComponent<AudioListener>();
            Ui.Child(go, "Background");
            Ui.Child(go, "LoadingScreen");
            shop._ShopHighlight = Ui.Child(go, "ShopHighlight");
            shop._ChickenCounterHighlight = Ui.Child(root, "ChickenCounterHighlight", 300f, 300f);
            shop._chickenCounter = Ui.Text(Ui.Child(root, "ChickenCounter", 300f, 300f), "Text");
            shop._chickenApplause = new AudioClip("ChickenApplause", 2f);

            shop.baffles = Ui.Fox(root);
            shop.baffles_happy = Ui.Bones(root, "baffles_happy", "Fox_Dance");
            shop._speechBubble = Ui.SpeechBubble(root, "SpeechBubble", -250f, 250f);
            shop._speechMessageBubble = Ui.SpeechBubble(root, "SpeechMessageBubble", -250f, 250f);

            // A pack: its button sends the item ID; beside it the price ("Text") and worth ("chickenCost").
            for (int i = 0; i < Packs.Length; i++)
            {
                // Packs sit 200 apart starting at x = -400, so indices 0 to 4 land at -400, -200,
                // 0, 200 and 400, all at y = 50.
                GameObject pack = Ui.Child(root, Packs[i], -400f + 200f * i, 50f);
                // Packs[i] goes in as stringParam, so onPressedButtonBuyChickens on the shop
                // receives that item ID.
                Ui.Button(pack, "Button", 0f, 0f, "onPressedButtonBuyChickens", shop, Packs[i]);
                Ui.Text(pack, "Text", 0f, -50f);
                Ui.Text(pack, "chickenCost", 0f, 50f);
            }
            GameObject watchAd = Ui.Child(root, "WatchAd", 0f, -150f);
            Ui.Button(watchAd, "Button", 0f, 0f, "onPressedButtonWatchAdvert", shop);
            // The advert's cost label is a plain TextMesh, unlike the packs' TextMeshPro labels.
            Ui.Child(watchAd, "chickenCost", 0f, -50f).AddComponent<TextMesh>();
            Ui.Button(root, "BackButton", -400f, -300f, "startSlideOutBack", shop);

            // UILevelSelect must already be a child of rootMenu before Build runs. Otherwise
            // FindChild gives null and GetComponent throws.
            shop._UILevelSelect = game.rootMenu.transform.FindChild("UILevelSelect").GetComponent<UILevelSelect>();
            // The menu object comes back still inactive, since Ui.Menu deactivated it.
            return go;
        }
    }
}
