// Playing a level: winning and losing, the result screens' buttons.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ScreensTests : GameTest
    {
        internal static PuzzleBase EmptyPuzzle()
        {
            PuzzleScene.MainCamera();
            return new GameObject("puzzle").AddComponent<PuzzleBase>();
        }

        /// <summary>
        /// Looks the path up under whichever menu the navigation controller shows at that moment,
        /// so a button on a menu that is still sliding away or not yet current is not found.
        /// </summary>
        private static void Press(GameManager game, string button)
        {
            Tap(game.navCtlr.GetCurrentMenu().transform.FindChild(button).gameObject);
        }

        [Fact]
        public void WinningPaysTheLevelsChickensOnceAndRevealsAffordableCards()
        {
            GameManager game = PlayLevel("puzzle08_elephant", () => EmptyPuzzle());
            // The balance is set to 80 so the payout shows as a difference: the first win adds 30,
            // and 80 + 30 gives the 110 checked below.
            game.ChickenTokens = 80;
            Object.FindObjectOfType<PuzzleBase>().queueLevelComplete(1f);
            // The win is queued with a 1-second delay, so running 2 seconds lets the delay pass
            // and the complete screen come up.
            Player.Run(2f);
            Assert.NotNull(CurrentMenu<UILevelComplete>(game));
            Assert.Equal(110, game.ChickenTokens);
            Assert.Equal(1, game.CompletedPuzzlesTotal);
            // The win reaches the kangaroo's 110 chickens, not trench football's 1890.
            Assert.True(game.levelData[3].cardPendingReveal);
            Assert.False(System.Array.Find(game.levelData, d => d.currentLevelID == "puzzle28_trenchfootball").cardPendingReveal);

            // Retry reloads the level straight into play; a second win pays nothing.
            Player.Run(1f);
            Press(game, "Root/RestartButton");
            Player.Run(0.5f);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
            Object.FindObjectOfType<PuzzleBase>().queueLevelComplete(1f);
            Player.Run(2f);
            Assert.NotNull(CurrentMenu<UILevelComplete>(game));
            // The replay is flagged as already completed, and the balance and completed count
            // staying at 110 and 1 show that nothing more is paid.
            Assert.True(game._queuedPuzzleAlreadyCompleted);
            Assert.Equal(110, game.ChickenTokens);
            Assert.Equal(1, game.CompletedPuzzlesTotal);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void LosingShowsTheFailedScreenAndRetryPlaysAgain()
        {
            GameManager game = PlayLevel("puzzle08_elephant", () => EmptyPuzzle());
            // AssertLost runs 4.5 seconds, which covers this 1-second delay. It then checks for
            // the failed screen and the untouched starting balance of 50.
            Object.FindObjectOfType<PuzzleBase>().queueLevelFailed(1f);
            AssertLost(game);

            Press(game, "Root/RestartButton");
            Player.Run(0.5f);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
            // The reloaded level starts with no failure still queued from the lost attempt.
            Assert.False(game._queuedFailure);
        }
    }
}
