// The GameInit scene as the scene file held it: GameManager on the root with the children and
// inspector values its scripts look up or read. Art is missing; nothing is drawn.
using SmoothMoves;
using UnityEngine;

namespace Host
{
    public static class GameInitScene
    {
        public static void Build()
        {
            var root = new GameObject("GameManager");
            GameManager game = root.AddComponent<GameManager>();
            game.levelData = LevelList.Build();
            game.googleAnalytics = Child(root, "GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
            game.rootMenu = Child(root, "RootMenu");
            game.navCtlr = Child(game.rootMenu, "NavigationController").AddComponent<UINavigationController>();
            game.navCtlr.navMenus = new GameObject[0];

            GameObject levelSelectCamera = Child(root, "LevelSelectCamera");
            game.levelSelectCamera = levelSelectCamera.AddComponent<Camera>();
            levelSelectCamera.SetActive(false);

            game.musicSource = Child(root, "Music").AddComponent<AudioSource>();
            game.musicSource.loop = true;
            game.sfxSource = Child(root, "Sfx").AddComponent<AudioSource>();
            game.failedPuzzleClip = new AudioClip("FailedPuzzle", 1f);

            game.curtains = Child(root, "Curtains").AddComponent<BoneAnimation>();
            game.curtains.AddClip("open", 1f, false);
            game.curtains.AddClip("close", 1f, false, (1f, "closed"));
            game.curtainsLogo = Child(game.curtains.gameObject, "Logo");

            game.VictoryParticles = Child(root, "VictoryParticles");
            game.VictoryParticles.AddComponent<ParticleSystem>();
        }

        public static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }
    }
}
