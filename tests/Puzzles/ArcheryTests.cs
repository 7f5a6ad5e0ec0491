// Archery: each tap on the target shoots an arrow into the ring under it and adds the ring's value;
// exactly 100 wins, and the scene's eraser button (RemoveLastArrow) takes the newest arrow back.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class ArcheryTests : GameTest
    {
        private static readonly int[] Values = { 16, 17, 23, 24, 39, 40 };
        private ArcheryPuzzle puzzle;

        // Six flat square rings, outermost first, each smaller one a little nearer the camera.
        private void Target()
        {
            PuzzleScene.MainCamera();
            GameObject root = new GameObject("puzzle");
            puzzle = root.AddComponent<ArcheryPuzzle>();
            puzzle.victoryEffect = PuzzleScene.Object("victory", Vector3.zero, root).AddComponent<ParticleSystem>();
            puzzle._Score = PuzzleScene.Object("score", new Vector3(0f, 4f, 0f), root).AddComponent<TextMesh>();
            GameObject arrow = PuzzleScene.Object("arrow", new Vector3(0f, -50f, 0f));
            arrow.AddComponent<ArcheryArrow>();
            puzzle._arrow = arrow.transform;
            root.AddComponent<AudioSource>();
            for (int k = 0; k < Values.Length; k++)
            {
                GameObject ring = PuzzleScene.Box("ring" + Values[k], new Vector3(0f, 0f, -0.1f * k), root);
                ring.GetComponent<BoxCollider>().size = new Vector3(6f - k, 6f - k, 0.05f);
                ring.AddComponent<ArcheryRing>()._value = Values[k];
            }
        }

        // Taps the target inside the ring of that value and outside the smaller ones.
        private static void Shoot(int value)
        {
            int k = System.Array.IndexOf(Values, value);
            Player.Tap(MouseMoves.At(new Vector3(2.75f - 0.5f * k, 0.1f, 0f)));
        }

        private int Score()
        {
            Player.Run(0.1f);
            return int.Parse(puzzle._Score.text);
        }

        [Fact]
        public void ArcheryIsWonWithExactlyAHundred()
        {
            GameManager game = PlayLevel("puzzle_archery", Target);
            foreach (int value in new[] { 17, 17, 17, 17, 16, 40 })
                Shoot(value);
            Assert.Equal(124, Score());
            Assert.False(game._queuedVictory);
            puzzle.RemoveLastArrow();
            Assert.Equal(84, Score());
            Shoot(16);
            Assert.Equal(100, Score());
            Assert.Equal(6, Object.FindObjectsOfType(typeof(ArcheryArrow)).Length - 1);
            AssertWon(game, "puzzle_archery");
        }

        [Fact]
        public void EraserTakesBackTheNewestArrowsAndStopsAtNone()
        {
            GameManager game = PlayLevel("puzzle_archery", Target);
            Shoot(39);
            Shoot(24);
            puzzle.RemoveLastArrow();
            Assert.Equal(39, Score());
            puzzle.RemoveLastArrow();
            puzzle.RemoveLastArrow();
            Assert.Equal(0, Score());
            Assert.Single(Object.FindObjectsOfType(typeof(ArcheryArrow)));
            Assert.Empty(Player.Errors);
        }
    }
}
