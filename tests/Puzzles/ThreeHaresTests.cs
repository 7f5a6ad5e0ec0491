// Three hares (puzzle_threehares): three cards panned onto one another and twisted so that one is
// turned 120 degrees one way and another 120 degrees the other way from the first.
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class ThreeHaresTests : GesturePuzzleTest
    {
        private const string Level = "puzzle_threehares";

        /// <summary>
        /// Set by Scene, which PlayLevel runs to build the level, and read by the tests once it has
        /// loaded.
        /// </summary>
        private ThreeHaresPuzzleSolver solver;
        private GameObject first, left, right;

        private void Scene()
        {
            TopCamera();
            solver = new GameObject("puzzle").AddComponent<ThreeHaresPuzzleSolver>();
            solver.victoryEffect = Particles();
            // The first card sits at the origin and the other two 3 units to either side, each 2 x
            // 2 across.
            first = Card("first", 0f);
            left = Card("left", -3f);
            right = Card("right", 3f);
        }

        private static GameObject Card(string name, float x)
        {
            GameObject card = GesturePiece(name, new Vector3(x, 0f, 0f), 0f, new Vector3(2f, 0.1f, 2f));
            card.AddComponent<ThreeHaresPuzzlePiece>();
            return card;
        }

        /// <summary>
        /// Both cards are turned before they are dragged onto the first card's position. The last
        /// Twist argument is the turn passed in. The closing second of Player.Run gives the solver
        /// time to see the stack.
        /// </summary>
        private void StackWithTurns(float leftTurn, float rightTurn)
        {
            Twist(left, 120f, 0f, leftTurn);
            Twist(right, 120f, 0f, rightTurn);
            Drag(left, first.transform.position);
            Drag(right, first.transform.position);
            Player.Run(1f);
        }

        [Fact]
        public void TurningTwoCardsOppositeWaysOnTheFirstWinsThreeHares()
        {
            GameManager game = PlayLevel(Level, Scene);
            StackWithTurns(120f, -120f);
            Assert.True(solver.IsSolved());
            AssertWon(game, Level);
        }

        [Fact]
        public void TwoCardsTurnedTheSameWayAreNotSolved()
        {
            GameManager game = PlayLevel(Level, Scene);
            StackWithTurns(120f, 120f);
            // Both cards ended within 0.145 of each other on the first card, so only their turns
            // keep the puzzle from being solved.
            Assert.True((left.transform.position - right.transform.position).magnitude < 0.145f);
            Assert.False(solver.IsSolved());
            Assert.False(game._queuedVictory);
            Assert.Empty(Player.Errors);
        }
    }
}
