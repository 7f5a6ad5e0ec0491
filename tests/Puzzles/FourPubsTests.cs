// The four pubs: pub tokens dragged from the tray onto the map's spots; a tap on the map judges
// it, every spot holding its own pub wins and anything else loses.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Map builds the board, Move drags one pub token and Submit taps open map, so each test is a
    /// series of drags followed, when judged, by one tap.
    /// </summary>
    public class FourPubsTests : GameTest
    {
        /// <summary>
        /// Pub id wanted on each spot: spot 0 wants pub 3, spot 1 pub 1, and so on.
        /// </summary>
        private static readonly int[] Solution = { 3, 1, 4, 2 };
        /// <summary>
        /// Five entries so a pub's id is its index; entry 0 stays empty.
        /// </summary>
        private readonly FourPubsPub[] pubs = new FourPubsPub[5];
        private readonly FourPubsSlot[] spots = new FourPubsSlot[4];
        private GameObject board;

        // An orthographic camera over the map (the puzzle's own collider), four spots on it and the
        // tray of pubs 1-4 below, each pub in front of its tray place.
        private void Map()
        {
            Camera cam = PuzzleScene.MainCamera();
            cam.orthographic = true;
            // At z 1 the map lies behind the spots at z 0 and the pubs at z -1, so for a camera
            // looking along +z the pubs and spots are nearer.
            board = PuzzleScene.Box("puzzle", new Vector3(0f, 0f, 1f));
            board.GetComponent<BoxCollider>().size = new Vector3(12f, 9f, 0.1f);
            board.AddComponent<FourPubsPuzzle>();
            for (int i = 0; i < 4; i++)
            {
                // Spots sit at x -3, -1, 1 and 3, at y 1.5.
                spots[i] = PuzzleScene.Box("spot" + i, new Vector3(2f * i - 3f, 1.5f, 0f)).AddComponent<FourPubsSlot>();
                spots[i].solutionPubId = Solution[i];
                GameObject place = PuzzleScene.Object("tray" + (i + 1), new Vector3(2f * i - 3f, -3f, 0f));
                // Each pub starts parented to its tray place, at the same x, one unit nearer than
                // the spots.
                pubs[i + 1] = PuzzleScene.Box("pub" + (i + 1), new Vector3(2f * i - 3f, -3f, -1f), place).AddComponent<FourPubsPub>();
                pubs[i + 1].id = i + 1;
            }
        }

        private static void Move(FourPubsPub pub, FourPubsSlot spot)
        {
            Vector3 from = pub.transform.position, to = spot.transform.position;
            // One press on the pub, one move to the midpoint and the release over the spot.
            MouseMoves.Drag(MouseMoves.At(from), MouseMoves.At(Vector3.Lerp(from, to, 0.5f)), MouseMoves.At(to));
        }

        private void Submit()
        {
            // Point (5, -1) lies inside the 12 by 9 map yet away from every spot and tray place.
            Player.Tap(MouseMoves.At(new Vector3(5f, -1f, 1f)));
        }

        [Fact]
        public void FourPubsIsWonWithEveryPubOnItsSpot()
        {
            GameManager game = PlayLevel("puzzle_fourpubs", Map);
            for (int i = 0; i < 4; i++)
            {
                Move(pubs[Solution[i]], spots[i]);
                // A dropped pub is reparented under its spot.
                Assert.Same(spots[i].transform, pubs[Solution[i]].transform.parent);
            }
            Submit();
            AssertWon(game, "puzzle_fourpubs");
        }

        [Fact]
        public void FourPubsIsLostWithTwoPubsSwapped()
        {
            GameManager game = PlayLevel("puzzle_fourpubs", Map);
            Move(pubs[1], spots[0]);
            Move(pubs[3], spots[1]);
            Move(pubs[4], spots[2]);
            // Spots 0 and 1 hold pubs 1 and 3, the reverse of what Solution asks.
            Move(pubs[2], spots[3]);
            Submit();
            AssertLost(game);
        }

        [Fact]
        public void PubTakesOnlyAFreeSpotAndFreesTheOneItLeaves()
        {
            GameManager game = PlayLevel("puzzle_fourpubs", Map);
            Move(pubs[1], spots[0]);
            // Spot 0 is taken, so pub 2 goes back to its tray place at (-1, -3, -1).
            Move(pubs[2], spots[0]);
            Assert.Equal("tray2", pubs[2].transform.parent.name);
            Assert.Equal(new Vector3(-1f, -3f, -1f), pubs[2].transform.position);
            Move(pubs[1], spots[1]);
            Assert.Equal(-1, spots[0].currentPubId);
            Assert.Equal(1, spots[1].currentPubId);
            Move(pubs[2], spots[0]);
            Assert.Equal(2, spots[0].currentPubId);
            // Without a Submit tap neither result is queued.
            Assert.False(game._queuedVictory || game._queuedFailure);
            Assert.Empty(Player.Errors);
        }
    }
}
