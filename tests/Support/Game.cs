// Shared set-up: a fresh engine and data folder for each test, and booting the GameInit scene as
// the host does.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests.Support
{
    public abstract class GameTest : IDisposable
    {
        protected readonly string dataPath;

        protected GameTest()
        {
            Player.Reset();
            dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataPath);
            Player.DataPath = dataPath;
        }

        protected string SavePath { get { return Path.Combine(dataPath, "cbggmft"); } }

        // Boots GameInit as the host does and runs its first frames; setUp changes the scene's data
        // before the game starts (before the save is loaded).
        protected GameManager Boot(Action<GameManager> setUp = null)
        {
            Host.Program.Boot();
            setUp?.Invoke(GameManager.instance);
            Player.Run(0.5f);
            return GameManager.instance;
        }

        // Starts the game again from the same data folder.
        protected GameManager Reboot(Action<GameManager> setUp = null)
        {
            Player.Reset();
            Player.DataPath = dataPath;
            return Boot(setUp);
        }

        // Registers the level's scene (with its aim popup), boots, loads the level as the game does
        // with a pending play, and presses Play on the aim screen.
        protected GameManager PlayLevel(string levelId, Action buildScene, Action<GameManager> setUp = null)
        {
            Player.AddScene(levelId, () =>
            {
                buildScene();
                PuzzleScene.AimPopup();
            });
            GameManager game = Boot(setUp);
            game.loadLevel(levelId, true);
            Player.Run(0.5f);
            Assert.NotNull(game.navCtlr.GetCurrentMenu().GetComponent<UIAim>());
            Tap(GameObject.Find("#_#Aim/Root/PlayButton"));
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
            return game;
        }

        // Taps an object where the camera that sees it shows it.
        protected static void Tap(GameObject target)
        {
            Player.Tap(ScreenPoint(target));
        }

        protected static Vector3 ScreenPoint(GameObject target)
        {
            Camera best = null;
            Vector3 point = Vector3.zero;
            foreach (Camera cam in (Camera[])UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
            {
                Vector3 p = cam.WorldToScreenPoint(target.transform.position);
                bool onScreen = p.z > 0f && p.x >= 0f && p.y >= 0f && p.x <= Screen.width && p.y <= Screen.height;
                if (cam.enabled && onScreen && (cam.cullingMask & (1 << target.layer)) != 0 && (best == null || cam.depth > best.depth))
                {
                    best = cam;
                    point = p;
                }
            }
            Assert.NotNull(best);
            return point;
        }

        protected static T CurrentMenu<T>(GameManager game) where T : Component
        {
            return game.navCtlr.GetCurrentMenu().GetComponent<T>();
        }

        // The level was won: its reward reached the balance, the save and the complete screen.
        protected void AssertWon(GameManager game, string levelId, int reward = 30, int difficulty = 0)
        {
            Player.Run(4.5f);
            Assert.NotNull(CurrentMenu<UILevelComplete>(game));
            Assert.Equal(50 + reward, game.ChickenTokens);
            Assert.Empty(Player.Errors);
            game = Reboot();
            Assert.Equal(50 + reward, game.ChickenTokens);
            Assert.Equal(reward, Array.Find(game.levelData, d => d.currentLevelID == levelId).currentChickens[difficulty]);
        }

        // The level was lost: the failed screen shows and no chickens came.
        protected void AssertLost(GameManager game)
        {
            Player.Run(4.5f);
            Assert.NotNull(CurrentMenu<UILevelFailed>(game));
            Assert.Equal(50, game.ChickenTokens);
        }

        public void Dispose()
        {
            Player.Reset();
            try { Directory.Delete(dataPath, true); } catch (IOException) { }
        }
    }
}
