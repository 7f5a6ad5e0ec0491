// Buying a hint in the pause menu, reading it, and the replay that starts when it closes.
using Game.Tests.Support;
using SmoothMoves;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HintTests : GameTest
    {
        /// <summary>
        /// Takes the place of the hint's replay player, so the test can see whether closing a hint
        /// starts playback.
        /// </summary>
        private sealed class ReplayProbe : PuzzlePlayer
        {
            public bool started;
            public override void StartPlayback() { started = true; }
        }

        // The level's puzzle with two hint popups, as a level scene holds them; closing the first
        // starts its replay.
        private static void SceneWithHints()
        {
            // The puzzle scene from ScreensTests is built first, and the two hint popups are added
            // to it.
            ScreensTests.EmptyPuzzle();
            // Only Hint1 gets the probe as its replay player; Hint2 is never opened, so it needs
            // none.
            Hint("#_#Hint1", 6000f).GetComponent<UIPuzzleHint>()._player = new GameObject("Replay").AddComponent<ReplayProbe>();
            Hint("#_#Hint2", 6500f);
        }

        /// <summary>
        /// Builds a hint popup with a title, an animated figure and a close button under
        /// Root/Panel; the box collider gives that button an area a tap can hit.
        /// </summary>
        private static GameObject Hint(string name, float y)
        {
            GameObject hint = PuzzleScene.Popup<UIPuzzleHint>(name, y, out GameObject root);
            Host.Ui.Child(root, "#_#Title_" + name);
            Host.Ui.Child(root, "baffles").AddComponent<BoneAnimation>();
            GameObject close = Host.Ui.Child(Host.Ui.Child(root, "Panel"), "CloseButton");
            close.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 10f);
            close.AddComponent<UIPuzzleHintCloseButton>();
            return hint;
        }

        private static Transform Options(GameManager game, string path)
        {
            // Paths are taken under the pause menu's Root, such as "Hint1/Locked/chickenCost".
            return CurrentMenu<UIOptions>(game).transform.FindChild("Root/" + path);
        }

        private static string Price(GameManager game, string hint)
        {
            // The price is read as it is shown, so it is compared as text, not as a number.
            return Options(game, hint + "/Locked/chickenCost").GetComponent<TMPro.TextMeshPro>().text;
        }

        private static void Pause()
        {
            // The second after the tap lets the pause menu open before the test looks it up.
            Tap(GameObject.Find("GameManager/PauseButton"));
            Player.Run(1f);
        }

        // Job: buy a hint with chickens at the level list's prices, read it, and close it to watch the
        // replay.
        [Fact]
        public void BuyingAHintTakesItsPriceShowsItAndClosingItStartsTheReplay()
        {
            GameManager game = PlayLevel("puzzle08_elephant", SceneWithHints);
            Pause();
            // Before buying, the hint shows as locked with its price, and the answer button is
            // hidden.
            Assert.True(Options(game, "Hint1/Locked").gameObject.activeSelf);
            Assert.Equal("20", Price(game, "Hint1"));
            Assert.False(Options(game, "AnswerButton").gameObject.activeSelf);

            // A tap on the locked hint only asks; it is the question bubble's yes button that
            // pays.
            Tap(Options(game, "Hint1/Locked/BG").gameObject);
            UIOptions options = CurrentMenu<UIOptions>(game);
            Assert.Contains("20 chickens", options._speechBubbleQuestion.GetText());
            GameObject buy = Options(game, "Hint1/Locked/Buy").gameObject;
            Assert.True(buy.activeSelf);
            Player.Run(0.5f);
            Tap(options._speechBubbleQuestion._yesButton.gameObject);
            Assert.False(buy.activeSelf);
            // A new game's 50 chickens less the 20 paid leaves 30, and the spend is kept per hint
            // slot in hintsSpent.
            Assert.Equal(30, game.ChickenTokens);
            Assert.Equal(20, game.levelData[0].hintsSpent[0]);

            // Four seconds later the bought hint is the current menu and the scene's Hint1 popup
            // is active.
            Player.Run(4f);
            Assert.NotNull(CurrentMenu<UIHint>(game));
            Assert.True(GameObject.Find("#_#Hint1/Root") != null);
            Tap(GameObject.Find("#_#Hint1/Root/Panel/CloseButton"));
            // Closing Hint1 called StartPlayback on the probe set as its player.
            Assert.True(Object.FindObjectOfType<ReplayProbe>().started);

            // The back key leaves the hint for the pause menu, where Hint2 costs more than is left.
            Player.PressKey(KeyCode.Escape);
            Player.Run(1f);
            // The same pause menu instance comes back, now showing Hint1 unlocked.
            Assert.Same(options, CurrentMenu<UIOptions>(game));
            Assert.Equal(GameManager.GameState.GameState_Menu, game.gameState);
            Assert.True(Options(game, "Hint1/Unlocked").gameObject.activeSelf);
            // Hint2 costs 40 against the 30 left, so the tap gets the refusal bubble and no
            // question, and the balance stays at 30.
            Assert.Equal("40", Price(game, "Hint2"));
            Tap(Options(game, "Hint2/Locked/BG").gameObject);
            Assert.Contains("Not enough Chickens!", options._speechBubble.GetText());
            Assert.False(options._speechBubbleQuestion.gameObject.activeSelf);
            Assert.Equal(30, game.ChickenTokens);
            Assert.Empty(Player.Errors);

            // After a restart the balance and the spend hold: there are four hint slots, and only
            // the first has 20 spent.
            game = Reboot();
            Assert.Equal(30, game.ChickenTokens);
            Assert.Equal(new[] { 20, 0, 0, 0 }, game.levelData[0].hintsSpent);
        }
    }
}
