// The snail (no level ID): the answer in hours goes to SnailPuzzle.checkAnswer; 16 solves it.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class SnailTests : SolverLevels
    {
        /// <summary>
        /// Builds the snail scene: the camera, the puzzle with its fanfare, and a PuzzleUI object
        /// parented to the puzzle; the pause test finds that object by its name.
        /// </summary>
        private static void Well()
        {
            PuzzleScene.MainCamera();
            SnailPuzzle puzzle = new GameObject("puzzle").AddComponent<SnailPuzzle>();
            puzzle.victoryFanfare = new GameObject("Fanfare").AddComponent<ParticleSystem>();
            puzzle.puzzleUI = PuzzleScene.Object("PuzzleUI", Vector3.zero, puzzle.gameObject);
        }

        private static void Answer(int hours)
        {
            // Finds the single SnailPuzzle that Well placed in the scene.
            Object.FindObjectOfType<SnailPuzzle>().checkAnswer(hours);
        }

        [Fact]
        public void SixteenHoursSolvesTheSnail()
        {
            GameManager game = PlaySolver("snail", Well);
            Answer(16);
            AssertSolved(game);
        }

        [Fact]
        public void AnotherAnswerDoesNothing()
        {
            GameManager game = PlaySolver("snail", Well);
            Answer(20);
            // Four seconds of play give any delayed result time to queue; after a wrong answer
            // neither result is queued, and the game stays in the level state.
            Player.Run(4f);
            Assert.False(game._queuedVictory || game._queuedFailure);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
        }

        [Fact]
        public void ThePuzzleScreenHidesWhileThePauseShows()
        {
            GameManager game = PlaySolver("snail", Well);
            GameObject ui = GameObject.Find("PuzzleUI");
            game.pauseGame();
            // Pausing turns off the puzzle UI's own active flag, and resuming turns it back on.
            Assert.False(ui.activeSelf);
            game.resumeGame();
            Assert.True(ui.activeSelf);
        }
    }
}
