// Trick assembly (puzzle01_donkey, puzzle_getmygoat): pieces panned, twisted and tapped to flip until
// every lock on a piece has one of its keys close enough; then the pieces fly to their finishing
// places and the level is won.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class TrickAssemblyTests : GesturePuzzleTest
    {
        private GameObject rider, donkeys, goat, post;

        private static void Solver()
        {
            TopCamera();
            new GameObject("puzzle").AddComponent<PuzzleSolver>().solutionEffect = Particles();
        }

        // A 2 x 1 piece with its art (pieceObject) and no locks yet.
        private static T Piece<T>(string name, Vector3 position, float yaw) where T : PuzzlePiece
        {
            GameObject go = GesturePiece(name, position, yaw, new Vector3(2f, 0.2f, 1f));
            T piece = go.AddComponent<T>();
            piece.locks = new List<PuzzlePieceLock>();
            piece.pieceObject = PuzzleScene.Object("art", position, go);
            return piece;
        }

        // A small marker (0.2 across, so a lock and a key match within 0.2) at a local point of a piece.
        private static GameObject Marker(string name, PuzzlePiece piece, Vector3 local)
        {
            GameObject go = PuzzleScene.Object(name, Vector3.zero, piece.gameObject);
            go.transform.localPosition = local;
            go.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            return go;
        }

        private static void Lock(PuzzlePiece piece, Vector3 local, GameObject key)
        {
            PuzzlePieceLock l = Marker("lock", piece, local).AddComponent<PuzzlePieceLock>();
            l.keys = new[] { key };
            piece.locks.Add(l);
        }

        private static TrickDonkeyPiece Donkey(string name, Vector3 position, float yaw, Vector3 finish)
        {
            TrickDonkeyPiece piece = Piece<TrickDonkeyPiece>(name, position, yaw);
            piece.rotateAnchor = Marker("anchor", piece, Vector3.zero);
            piece.finishingRotations = new List<float> { 0f, 90f };
            piece.finishingPositions = new List<Vector3> { finish, new Vector3(5f, 0f, 5f) };
            return piece;
        }

        // Jockey: the rider (turned a quarter round) carries a lock at its end; the key sits at the end
        // of the donkeys' piece.
        private void DonkeyScene()
        {
            Solver();
            TrickDonkeyPiece d = Donkey("donkeys", new Vector3(-2f, 0f, 0f), 0f, Vector3.zero);
            TrickDonkeyPiece r = Donkey("rider", new Vector3(1.5f, 0f, 0f), 90f, new Vector3(0f, 0f, 0.5f));
            Lock(r, new Vector3(1f, 0f, 0f), Marker("key", d, new Vector3(1f, 0f, 0f)));
            donkeys = d.gameObject;
            rider = r.gameObject;
        }

        // Get my goat: the goat's lock is on its top face, the key under the post's, so the goat must
        // be flipped over before it is panned onto the post.
        private void GoatScene()
        {
            Solver();
            PuzzlePiece p = Piece<PuzzlePiece>("post", new Vector3(-2f, 0f, 0f), 0f);
            PuzzlePiece g = Piece<PuzzlePiece>("goat", new Vector3(2f, 0f, 0f), 0f);
            Lock(g, new Vector3(0f, 0.5f, 0f), Marker("key", p, new Vector3(0f, -0.5f, 0f)));
            post = p.gameObject;
            goat = g.gameObject;
        }

        [Fact]
        public void TurningTheRiderOntoTheDonkeysWinsJockey()
        {
            GameManager game = PlayLevel("puzzle01_donkey", DonkeyScene);
            Twist(rider, 80f, 90f, 90f);
            Drag(rider, donkeys.transform.position);
            Player.Run(1f);
            Assert.True(game._queuedVictory);
            Assert.Equal(new Vector3(0f, 0f, 0.5f), rider.transform.position);
            Assert.Equal(0f, Mathf.DeltaAngle(rider.transform.eulerAngles.y, 0f), 1);
            AssertWon(game, "puzzle01_donkey");
        }

        [Fact]
        public void FlippingTheGoatAndPanningItOntoThePostWinsGetMyGoat()
        {
            GameManager game = PlayLevel("puzzle_getmygoat", GoatScene);
            Tap(goat);
            Drag(goat, post.transform.position);
            Player.Run(1f);
            AssertWon(game, "puzzle_getmygoat");
        }

        [Fact]
        public void OnlyATapFlipsAPieceNotADragOrATwist()
        {
            GameManager game = PlayLevel("puzzle_getmygoat", GoatScene);
            Drag(goat, goat.transform.position + new Vector3(0f, 0f, 1f));
            Twist(goat, 80f, 0f, 30f);
            Player.Run(1f);
            Assert.Equal(0f, goat.transform.eulerAngles.x, 3);
            Assert.Equal(0f, goat.transform.eulerAngles.z, 3);
            Drag(goat, post.transform.position);
            Player.Run(1f);
            Assert.False(game._queuedVictory);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void ADonkeyPiecePannedOffTheBoardIsPulledBack()
        {
            PlayLevel("puzzle01_donkey", DonkeyScene);
            Drag(rider, new Vector3(1.5f, 0f, 4.5f));
            Player.Run(2f);
            Assert.InRange(rider.transform.position.z, 0f, 2.8f);
            Assert.Empty(Player.Errors);
        }
    }
}
