// Buying a hint in the pause menu, reading it, and the replay that starts when it closes.
using Game.Tests.Support;
using SmoothMoves;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HintTests : GameTest
    {
        private sealed class ReplayProbe : PuzzlePlayer
        {
            public bool started;
            public override void StartPlayback() { started = true; }
        }

        // The level's puzzle with one hint popup, as a level scene holds it.
        private static void SceneWithHint()
        {
            ScreensTests.EmptyPuzzle();
            GameObject hint = PuzzleScene.Popup<UIPuzzleHint>("#_#Hint1", 6000f, out GameObject root);
            hint.GetComponent<UIPuzzleHint>()._player = new GameObject("Replay").AddComponent<ReplayProbe>();
            Host.Ui.Child(root, "#_#Title_#_#Hint1");
            Host.Ui.Child(root, "baffles").AddComponent<BoneAnimation>();
            GameObject close = Host.Ui.Child(Host.Ui.Child(root, "Panel"), "CloseButton");
            close.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 10f);
            close.AddComponent<UIPuzzleHintCloseButton>();
        }

        private GameManager PauseWithHintCost(int cost)
        {
            GameManager game = PlayLevel("puzzle08_elephant", SceneWithHint, g => g.levelData[0].hintsCost.Add(cost));
            Tap(GameObject.Find("GameManager/PauseButton"));
            Player.Run(1f);
            return game;
        }

        private static Transform Options(GameManager game, string path)
        {
            return CurrentMenu<UIOptions>(game).transform.FindChild(path);
        }

        [Fact]
        public void BuyingAHintTakesItsPriceShowsItAndClosingItStartsTheReplay()
        {
            GameManager game = PauseWithHintCost(20);
            Assert.True(Options(game, "Root/Hint1/Locked").gameObject.activeSelf);
            Assert.Equal("20", Options(game, "Root/Hint1/Locked/chickenCost").GetComponent<TMPro.TextMeshPro>().text);

            Tap(Options(game, "Root/Hint1/Locked/BG").gameObject);
            UIOptions options = CurrentMenu<UIOptions>(game);
            Assert.Contains("20 chickens", options._speechBubbleQuestion.GetText());
            Player.Run(0.5f);
            Tap(options._speechBubbleQuestion._yesButton.gameObject);
            Assert.Equal(30, game.ChickenTokens);
            Assert.Equal(20, game.levelData[0].hintsSpent[0]);

            Player.Run(4f);
            Assert.NotNull(CurrentMenu<UIHint>(game));
            Assert.True(GameObject.Find("#_#Hint1/Root") != null);
            Tap(GameObject.Find("#_#Hint1/Root/Panel/CloseButton"));
            Assert.True(Object.FindObjectOfType<ReplayProbe>().started);

            game = Reboot(g => g.levelData[0].hintsCost.Add(20));
            Assert.Equal(30, game.ChickenTokens);
            Assert.Equal(20, game.levelData[0].hintsSpent[0]);
        }

        [Fact]
        public void AHintCostingMoreThanTheBalanceIsRefused()
        {
            GameManager game = PauseWithHintCost(60);
            Tap(Options(game, "Root/Hint1/Locked/BG").gameObject);
            UIOptions options = CurrentMenu<UIOptions>(game);
            Assert.Contains("Not enough Chickens!", options._speechBubble.GetText());
            Assert.False(options._speechBubbleQuestion.gameObject.activeSelf);
            Assert.Equal(50, game.ChickenTokens);
            Assert.Equal(0, game.levelData[0].hintsSpent[0]);
        }
    }
}
