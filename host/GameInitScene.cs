// The GameInit scene as the scene file held it: GameManager on the root with the children and
// inspector values its scripts look up or read, the UI camera and the menus. Art is missing;
// nothing is drawn.
using System.Collections.Generic;
using SmoothMoves;
using UnityEngine;

namespace Host
{
    public static class GameInitScene
    {
        public static void Build()
        {
            // The menus stand far below the puzzles' world, so that no puzzle camera sees them.
            var root = new GameObject("GameManager");
            root.transform.position = new Vector3(0f, -10000f, 0f);
            GameManager game = root.AddComponent<GameManager>();
            root.AddComponent<AudioSource>();
            game.levelData = LevelList.Build();
            game.googleAnalytics = Ui.Child(root, "GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();

            Ui.Camera2D(root, "UICamera", 0f, 0f, 10f, Ui.Layer);

            game.rootMenu = Ui.Child(root, "RootMenu");
            game.rootMenu.layer = Ui.Layer;
            game.navCtlr = Ui.Child(root, "NavigationController").AddComponent<UINavigationController>();

            GameObject levelSelectCamera = Ui.Child(root, "LevelSelectCamera");
            game.levelSelectCamera = levelSelectCamera.AddComponent<Camera>();
            levelSelectCamera.SetActive(false);

            game.musicSource = Ui.Child(root, "Music").AddComponent<AudioSource>();
            game.musicSource.loop = true;
            game.sfxSource = Ui.Child(root, "Sfx").AddComponent<AudioSource>();
            game.failedPuzzleClip = new AudioClip("FailedPuzzle", 1f);

            game.curtains = Ui.Bones(root, "Curtains");
            game.curtains.AddClip("open", 1f, false);
            game.curtains.AddClip("close", 1f, false, (1f, "closed"));
            game.curtainsLogo = Ui.Child(game.curtains.gameObject, "Logo");

            game.VictoryParticles = Ui.Child(root, "VictoryParticles");
            game.VictoryParticles.AddComponent<ParticleSystem>();

            PauseButton(root);
            Services.Build(game);

            // The menus in the navigation controller's order; the title screen is active at start.
            var menus = new List<GameObject>();
            menus.Add(IntroScreen.Build(game));
            menus.Add(FirstTimeScreen.Build(game));
            menus.Add(LevelSelectScreen.Build(game));
            menus.Add(ShopScreen.Build(game));
            GameObject aim = AimScreen.Build(game);
            GameObject hint = HintScreen.Build(game);
            GameObject history = HistoryScreen.Build(game);
            menus.Add(aim);
            menus.Add(OptionsScreen.Build(game, hint.GetComponent<UIHint>(), aim.GetComponent<UIAim>(), history.GetComponent<UIHistory>()));
            menus.Add(PopupScreen.Build(game));
            menus.Add(hint);
            menus.Add(history);
            menus.Add(ResultScreens.BuildComplete(game));
            menus.Add(ResultScreens.BuildFailed(game));
            menus.Add(CreditsScreen.Build(game));
            menus.Add(HelpScreen.Build(game));
            menus.Add(AskAFriendScreen.Build(game));
            game.navCtlr.navMenus = menus.ToArray();
            menus[0].SetActive(true);
        }

        // The fox's tail over a running level (GuiButtonPause), seen by its own camera.
        private static void PauseButton(GameObject root)
        {
            GameObject tail = Ui.Child(root, "PauseButton", 3000f, 0f);
            tail.layer = 9;
            tail.AddComponent<BoxCollider>().size = new Vector3(120f, 120f, 10f);
            var pause = tail.AddComponent<GuiButtonPause>();
            pause._tail = Ui.Bones(tail, "Tail", "flick", "idle");
            pause._cam = Ui.Camera2D(tail, "Camera", 400f, 300f, 20f, 9);
        }
    }
}
