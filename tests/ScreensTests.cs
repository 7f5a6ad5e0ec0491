// The game's screens as a player meets them: playing a level, winning and losing.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ScreensTests : GameTest
    {
        private static PuzzleBase EmptyPuzzle()
        {
            PuzzleScene.MainCamera();
            return new GameObject("puzzle").AddComponent<PuzzleBase>();
        }

        [Fact]
        public void WinningPaysTheLevelsChickensOnce()
        {
            GameManager game = PlayLevel("puzzle08_elephant", () => EmptyPuzzle());
            Object.FindObjectOfType<PuzzleBase>().queueLevelComplete(1f);
            AssertWon(game, "puzzle08_elephant");
        }

        [Fact]
        public void LosingShowsTheFailedScreen()
        {
            GameManager game = PlayLevel("puzzle08_elephant", () => EmptyPuzzle());
            Object.FindObjectOfType<PuzzleBase>().queueLevelFailed(1f);
            AssertLost(game);
        }
    }
}
