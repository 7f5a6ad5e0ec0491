// Pony (puzzle_pony): pieces are panned with one finger and twisted with two until every piece lies
// on one pivot at one angle.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class PonyTests : GesturePuzzleTest
    {
        private const string Level = "puzzle_pony";

        private PonyPuzzleSolver solver;
        private GameObject a, b;

        // Two 2 x 1 pieces on the board: A at (-2, 0, 0) square, B at (2, 0, 0) a quarter turn round.
        private void Scene()
        {
            TopCamera();
            solver = new GameObject("puzzle").AddComponent<PonyPuzzleSolver>();
            solver.victoryEffect = Particles();
            a = Piece("A", new Vector3(-2f, 0f, 0f), 0f);
            b = Piece("B", new Vector3(2f, 0f, 0f), 90f);
        }

        private static GameObject Piece(string name, Vector3 position, float yaw)
        {
            GameObject piece = GesturePiece(name, position, yaw, new Vector3(2f, 0.2f, 1f));
            piece.AddComponent<PonyPuzzlePiece>();
            return piece;
        }

        [Fact]
        public void TwistingAndPanningThePiecesTogetherWinsPony()
        {
            GameManager game = PlayLevel(Level, Scene);
            Twist(b, 120f, 90f, 90f);
            Assert.Equal(0f, Mathf.DeltaAngle(b.transform.eulerAngles.y, 0f), 2);
            Drag(b, a.transform.position);
            Player.Run(1f);
            Assert.True(solver.IsSolved());
            AssertWon(game, Level);
        }

        [Fact]
        public void PiecesOnOnePivotAtDifferentAnglesAreNotSolved()
        {
            GameManager game = PlayLevel(Level, Scene);
            Drag(b, a.transform.position);
            Player.Run(1f);
            Assert.True((b.transform.position - a.transform.position).magnitude < 0.11f);
            Assert.False(solver.IsSolved());
            Assert.False(game._queuedVictory);
            Assert.Empty(Player.Errors);
        }
    }
}
