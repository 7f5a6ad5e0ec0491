// The level select screen (UILevelSelect) and its card carousel (LevelSelectManager under the level-select camera).
// The menu holds the fox and its bubbles on the left, the chicken counter (the shop's button), the settings
// fan-out (music, help) and the slider; the carousel's cards are on their own layer, seen only by the
// level-select camera.
using SmoothMoves;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class LevelSelectScreen
    {
        // The cards' layer, which only the level-select camera sees.
        public const int CardLayer = 8;

        public static GameObject Build(GameManager game)
        {
            var menu = Ui.Menu<UILevelSelect>(game.rootMenu, game, "UILevelSelect", false);
            GameObject go = menu.gameObject;
            Ui.Child(go, "LoadingScreen");

            menu.baffles = Fox(go);
            menu.baffles_happy = Ui.Bones(go, "BafflesHappy");
            menu.baffles_happy.gameObject.SetActive(false);
            menu._speechBubble = Bubble(go, "SpeechBubble");
            menu.speechTextContainer = menu._speechBubble._text.gameObject.AddComponent<TextContainer>();
            menu._speechBubbleQuestion = Bubble(go, "SpeechBubbleQuestion");
            menu.levelNumberTab = Ui.Child(go, "LevelNumberTab", -480f, 170f);
            menu.levelNumberText = Ui.Text(menu.levelNumberTab, "Text");
            menu._chickenShopButton = ChickenShopButton(go, menu);
            menu.chickenCount = menu._chickenShopButton._chickenCount;
            menu._ShopHighlight = Ui.Child(go, "ShopHighlight", -440f, 340f);
            menu._BlackOut = Ui.Child(go, "BlackOut");
            menu._BlackOut.AddComponent<MeshRenderer>();
            menu._stars = Ui.Child(go, "Stars").AddComponent<ParticleSystem>();
            menu._stars.gameObject.AddComponent<AudioSource>();
            menu._speechStars = Ui.Child(go, "SpeechStars").AddComponent<ParticleSystem>();
            menu.hSlider = Ui.Child(go, "Slider", 0f, -350f).AddComponent<Scrollbar>();

            // The settings button fans out the music toggle and help.
            GameObject settings = Ui.Button(go, "SettingsButton", -440f, -330f, "settingsPressed", menu).gameObject;
            GameObject fan = Ui.Child(settings, "Root");
            UIPuzzlePopupButton music = Ui.Button(fan, "MusicButton", 140f, 0f, "toggleMusic", menu);
            music.toggleButton = true;
            menu.musicButton = music.gameObject;
            Ui.Button(fan, "HelpButton", 280f, 0f, "helpPressed", menu);

            menu._levelSelectManager = Carousel(game, menu);
            return go;
        }

        // The fox: idle (looping), talk, blink and wag clips in the order UILevelSelect indexes them,
        // each telling its end.
        private static BoneAnimation Fox(GameObject parent)
        {
            BoneAnimation fox = Ui.Bones(parent, "Baffles", "Fox_Idle", "Fox_Idle_Talk", "Fox_Idle_Blink", "Fox_Idle_WagTail");
            fox.AddClip("Fox_Idle", 2f, true, (2f, "Fox_Idle"));
            fox.transform.localPosition = new Vector3(-400f, -150f, 0f);
            return fox;
        }

        // The chicken counter is the shop's button: it shows the count under "your chickens", or now
        // and then a message to tap it.
        private static ChickenShopButton ChickenShopButton(GameObject parent, UILevelSelect menu)
        {
            GameObject go = Ui.Button(parent, "ChickenShopButton", -440f, 340f, "onPressedButtonShop", menu).gameObject;
            var button = go.AddComponent<ChickenShopButton>();
            button._chickenCount = Ui.Text(go, "ChickenCount");
            button._yourChickens = Ui.Child(go, "YourChickens", 0f, 30f);
            button._text = Ui.Text(go, "Text");
            return button;
        }

        private static UIPuzzleSpeechBubblePro Bubble(GameObject parent, string name)
        {
            UIPuzzleSpeechBubblePro bubble = Ui.SpeechBubble(parent, name, -330f, 120f);
            bubble._text.fontSize = 12f;
            bubble.gameObject.SetActive(false);
            return bubble;
        }

        // The level-select camera's view: the right of the screen (the manager moves its rect's
        // origin there), one pixel a unit; the manager under it with its drag collider in front of the
        // cards, and the card prefab it copies.
        private static LevelSelectManager Carousel(GameManager game, UILevelSelect menu)
        {
            Camera cam = game.levelSelectCamera;
            GameObject camera = cam.gameObject;
            camera.layer = CardLayer;
            camera.transform.localPosition = new Vector3(0f, -2000f, -100f);
            cam.orthographic = true;
            cam.orthographicSize = Screen.height / 2f;
            cam.pixelRect = new Rect(0f, 0f, Screen.width - 0.3125f * Screen.width, Screen.height);
            cam.cullingMask = 1 << CardLayer;

            GameObject holder = Ui.Child(camera, "Prefabs");
            holder.SetActive(false);

            GameObject go = Ui.Child(camera, "LevelSelectManager");
            go.transform.localPosition = new Vector3(0f, 0f, 100f);
            var box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(cam.pixelRect.width, 300f, 1f);
            box.center = new Vector3(0f, 0f, -10f);
            var manager = go.AddComponent<LevelSelectManager>();
            manager.totalCards = 7;
            manager.maxWidth = 448f;
            manager.maxDepth = 50f;
            manager.levelCard = Card(holder, menu);
            manager._UILevelSelect = menu;
            manager._UICamera = game.transform.FindChild("UICamera").GetComponent<Camera>();
            return manager;
        }

        private static GameObject Card(GameObject parent, UILevelSelect menu)
        {
            GameObject card = Ui.Child(parent, "LevelCard");
            card.AddComponent<BoxCollider>().size = new Vector3(110f, 160f, 1f);
            card.AddComponent<LevelSelectCard>();
            Ui.Child(card, "Card").AddComponent<MeshRenderer>();
            GameObject chickens = Ui.Child(card, "Chickens", 0f, -60f);
            foreach (int n in new[] { 1, 3 })
            {
                GameObject count = Ui.Child(chickens, n.ToString());
                for (int k = 1; k <= n; k++)
                {
                    GameObject chicken = Ui.Child(count, k.ToString(), (k - 1) * 30f, 0f);
                    chicken.AddComponent<LevelSelectChicken>();
                    Ui.Child(chicken, "tick");
                    Ui.Text(chicken, "number");
                }
            }
            Ui.Text(Ui.Child(card, "Sleeve"), "ChickenCount");
            Ui.Child(card, "Unlocked");
            Ui.Text(card, "Name", 0f, 60f);
            Ui.Child(card, "ComingSoon");
            Ui.Child(card, "ChickenBG");
            Ui.Child(card, "ChickenCompletedBG");
            Ui.Child(card, "Hidden");
            Ui.Child(card, "Tint").AddComponent<MeshRenderer>();
            GameObject play = Ui.Button(card, "PlayButton", 0f, -110f, "onPressedButtonLevelStart", menu).gameObject;
            play.GetComponent<BoxCollider>().size = new Vector3(100f, 40f, 1f);
            play.transform.localPosition = new Vector3(0f, -110f, -20f);
            Ui.Bones(card, "PlayAnimation").AddClip("loop", 1f, true);
            Ui.Child(card, "RewardHighlight");
            Ui.Child(card, "GoldMedal");
            return card;
        }
    }
}
