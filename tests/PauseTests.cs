// Pausing a level with the fox's tail, and the help tips that come during long plays.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Drives the pause menu and the timed help popups through real taps, each test starting from
    /// the empty puzzle loaded as level "puzzle08_elephant".
    /// </summary>
    public class PauseTests : GameTest
    {
        /// <summary>
        /// Leaves the game paused with the options menu current and the state at Menu, then lets a
        /// further second pass before returning, so each button below is pressed on a menu that has
        /// been open for that long.
        /// </summary>
        private GameManager PlayAndPause()
        {
            GameManager game = PlayLevel("puzzle08_elephant", () => ScreensTests.EmptyPuzzle());
            Tap(GameObject.Find("GameManager/PauseButton"));
            Assert.NotNull(CurrentMenu<UIOptions>(game));
            Assert.Equal(GameManager.GameState.GameState_Menu, game.gameState);
            Player.Run(1f);
            return game;
        }

        /// <summary>
        /// The path is looked up under whichever menu the navigation controller holds as current; a
        /// path that matches nothing makes FindChild return null and the .gameObject read throws.
        /// </summary>
        private static void Press(GameManager game, string button)
        {
            Tap(game.navCtlr.GetCurrentMenu().transform.FindChild(button).gameObject);
        }

        [Fact]
        public void ResumeReturnsToThePuzzle()
        {
            GameManager game = PlayAndPause();
            Press(game, "Root/ResumeButton");
            Player.Run(1.5f);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
            // Back in the level the root menu object must be hidden, not merely left behind with
            // the state changed.
            Assert.False(game.rootMenu.activeSelf);
        }

        [Fact]
        public void RestartReloadsTheLevel()
        {
            GameManager game = PlayAndPause();
            // The puzzle found here must be destroyed by the restart while a fresh one appears.
            PuzzleBase before = Object.FindObjectOfType<PuzzleBase>();
            Press(game, "Root/RestartButton");
            Player.Run(0.5f);
            // Unity's overloaded == reports a destroyed object as null, whereas Assert.Null would
            // only see the C# reference, which is still set.
            Assert.True(before == null);
            Assert.NotNull(Object.FindObjectOfType<PuzzleBase>());
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
        }

        [Fact]
        public void HomeGoesToLevelSelect()
        {
            GameManager game = PlayAndPause();
            PuzzleBase before = Object.FindObjectOfType<PuzzleBase>();
            Press(game, "Root/HomeButton");
            Player.Run(0.5f);
            // The level went with the empty scene (level select then preloads its centred card's level).
            Assert.True(before == null);
            Assert.NotNull(CurrentMenu<UILevelSelect>(game));
        }

        [Fact]
        public void HelpTipsComeAfterTwoAndFiveMinutesOnceEach()
        {
            GameManager game = PlayLevel("puzzle08_elephant", () => ScreensTests.EmptyPuzzle());
            // At 119 s of play no tip has come yet; the next 2 s cross the two-minute mark (121 s
            // in all), so the first popup must be up and its flag set.
            Player.Run(119f, 0.1f);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
            Player.Run(2f, 0.1f);
            Assert.NotNull(CurrentMenu<UIPopup>(game));
            Assert.True(game.TutorialHelp[0]);

            Player.Run(1f);
            Tap(game.navCtlr.GetCurrentMenu().transform.FindChild("Root/BackButton").gameObject);
            Player.Run(1.5f);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
            // Counting the popup time, about 121 + 1 + 1.5 + 170 = 293.5 s have run with no second
            // tip; 10 s more (303.5 s) pass the five-minute mark and bring it.
            Player.Run(170f, 0.1f);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
            Player.Run(10f, 0.1f);
            Assert.Equal(GameManager.GameState.GameState_Menu, game.gameState);
            Assert.True(game.TutorialHelp[1]);
            // Only the first two tips come; the third flag is untouched.
            Assert.False(game.TutorialHelp[2]);

            // After a reboot both shown flags remain set, so each tip is shown once and not again
            // in a later session.
            game = Reboot();
            Assert.True(game.TutorialHelp[0] && game.TutorialHelp[1]);
            Assert.False(game.TutorialHelp[2]);
        }
    }
}
