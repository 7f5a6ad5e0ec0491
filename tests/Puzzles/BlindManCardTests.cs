// The blind man's cards (no level ID): tapping both solution cards wins, any other card fails.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Taps cards by name and checks that the level is won or failed.
    /// </summary>
    public class BlindManCardTests : SolverLevels
    {
        private static void Cards()
        {
            // Four cards sit at x -3, -1, 1 and 3; only Card1 and Card2 are marked as solution
            // cards.
            PuzzleScene.MainCamera();
            BlindManCardPuzzle puzzle = new GameObject("puzzle").AddComponent<BlindManCardPuzzle>();
            puzzle.victoryFanfare = new GameObject("Fanfare").AddComponent<ParticleSystem>();
            puzzle.selectedCardMaterial = new Material("");
            for (int i = 0; i < 4; i++)
                PuzzleScene.Box("Card" + i, new Vector3(-3f + 2f * i, 0f, 0f)).AddComponent<BlindManCard>().isSolutionCard = i == 1 || i == 2;
        }

        private static void Pick(int card)
        {
            Tap(GameObject.Find("Card" + card));
        }

        [Fact]
        public void BothSolutionCardsWin()
        {
            GameManager game = PlaySolver("blindman", Cards);
            Pick(1);
            // A picked card must show the puzzle's selected material, the same instance, while one
            // solution card alone queues no victory.
            Assert.Same(Object.FindObjectOfType<BlindManCardPuzzle>().selectedCardMaterial, GameObject.Find("Card1").GetComponent<Renderer>().material);
            Assert.False(game._queuedVictory);
            Pick(2);
            AssertSolved(game);
        }

        [Fact]
        public void AnotherCardFails()
        {
            GameManager game = PlaySolver("blindman", Cards);
            Pick(1);
            Pick(3);
            // After a wrong card, 4 s are enough for the failed menu to appear.
            Player.Run(4f);
            Assert.NotNull(CurrentMenu<UILevelFailed>(game));
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void OneSolutionCardTappedTwiceDoesNotWin()
        {
            GameManager game = PlaySolver("blindman", Cards);
            // Tapping the same solution card twice must not count as picking both.
            Pick(2);
            Pick(2);
            Player.Run(4f);
            Assert.False(game._queuedVictory);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
        }

        [Fact]
        public void AWrongCardAfterTheWinDoesNotFail()
        {
            GameManager game = PlaySolver("blindman", Cards);
            Pick(1);
            Pick(2);
            // Once both solution cards are picked, a wrong card no longer fails: 5 s later the
            // complete menu is current.
            Pick(0);
            Player.Run(5f);
            Assert.NotNull(CurrentMenu<UILevelComplete>(game));
        }
    }
}
