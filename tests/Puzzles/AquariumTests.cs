// The aquarium: pieces dragged into holes; every hole holding its own piece wins.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Drags pieces with simulated mouse moves and checks where they settle and which hole records
    /// them as occupant.
    /// </summary>
    public class AquariumTests : GameTest
    {
        /// <summary>
        /// The two arrays pair by index: pieces[i] is the correct piece for holes[i].
        /// </summary>
        private readonly AquariumPuzzlePiece[] pieces = new AquariumPuzzlePiece[4];
        private readonly AquariumPuzzleSlot[] holes = new AquariumPuzzleSlot[4];

        // An orthographic camera over the tank: four holes along the top, their pieces along the bottom.
        private void Tank()
        {
            Camera cam = PuzzleScene.MainCamera();
            cam.orthographic = true;
            new GameObject("puzzle").AddComponent<AquariumPuzzle>();
            GameObject label = PuzzleScene.Object("label", new Vector3(0f, 4f, 0f));
            label.AddComponent<MeshRenderer>();
            label.AddComponent<AquariumLabel>();
            for (int i = 0; i < 4; i++)
            {
                // For i = 0..3 the x is -4.5, -1.5, 1.5, 4.5, so each piece starts 5 units
                // straight below its hole (y -3 against y 2).
                pieces[i] = PuzzleScene.Box("piece" + i, new Vector3(3f * i - 4.5f, -3f, 0f)).AddComponent<AquariumPuzzlePiece>();
                holes[i] = PuzzleScene.Object("hole" + i, new Vector3(3f * i - 4.5f, 2f, 0f)).AddComponent<AquariumPuzzleSlot>();
                holes[i].correctPiece = pieces[i];
            }
        }

        // Drags a piece by its middle to a world point, a few frames on the way.
        private static void Move(AquariumPuzzlePiece piece, Vector3 to)
        {
            // The drag passes through the midpoint so the piece is seen moving over a few frames
            // rather than jumping from start to end.
            Vector3 from = piece.transform.position;
            MouseMoves.Drag(MouseMoves.At(from), MouseMoves.At(Vector3.Lerp(from, to, 0.5f)), MouseMoves.At(to));
        }

        [Fact]
        public void AquariumIsWonWithEveryPieceInItsHole()
        {
            GameManager game = PlayLevel("puzzle_aquarium", Tank);
            for (int i = 0; i < 4; i++)
            {
                // The drop lands 0.3 right of and 0.2 below the hole's centre; the next line
                // expects the piece to snap exactly onto the hole's position.
                Move(pieces[i], holes[i].transform.position + new Vector3(0.3f, -0.2f, 0f));
                Assert.Equal(holes[i].transform.position, pieces[i].transform.position);
            }
            AssertWon(game, "puzzle_aquarium");
        }

        [Fact]
        public void DropAwayFromTheHolesSendsThePieceHome()
        {
            GameManager game = PlayLevel("puzzle_aquarium", Tank);
            Vector3 home = pieces[0].transform.position;
            // The point (0, -0.5) lies between the hole row and the piece row, away from every
            // hole, so the piece must return to where it started.
            Move(pieces[0], new Vector3(0f, -0.5f, 0f));
            Assert.Equal(home, pieces[0].transform.position);
            Assert.Null(holes[0].occupant);
        }

        [Fact]
        public void PieceDroppedOnAFullHoleSendsTheOtherHome()
        {
            GameManager game = PlayLevel("puzzle_aquarium", Tank);
            Vector3 home = pieces[0].transform.position;
            // Piece 0 is put into hole 1 first; dropping piece 1 there must push piece 0 back to
            // its own start and leave piece 1 as the occupant.
            Move(pieces[0], holes[1].transform.position);
            Move(pieces[1], holes[1].transform.position);
            Assert.Equal(home, pieces[0].transform.position);
            Assert.Same(pieces[1], holes[1].occupant);
        }

        [Fact]
        public void PieceTakenOutOfItsHoleLeavesTheHoleEmpty()
        {
            GameManager game = PlayLevel("puzzle_aquarium", Tank);
            Move(pieces[0], holes[0].transform.position);
            // Dragging piece 0 back out must clear hole 0, so with the other three placed and a
            // second run, no victory is queued.
            Move(pieces[0], new Vector3(0f, -0.5f, 0f));
            Assert.Null(holes[0].occupant);
            for (int i = 1; i < 4; i++)
                Move(pieces[i], holes[i].transform.position);
            Player.Run(1f);
            Assert.False(game._queuedVictory);
        }
    }
}
