// The ring puzzles: the elephant (six wedges) and the cuckoo clock (twelve numbers), where dragging
// a wedge round the centre swaps it with its neighbour.
using System.Linq;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Each test builds a ring with Ring inside PlayLevel, drags wedges with Turn and reads the
    /// settled order with Order, so Turn and Order both rely on the geometry Ring lays out.
    /// </summary>
    public class ElephantTests : GameTest
    {
        /// <summary>
        /// Distance of each wedge's collider centre from the ring centre; Turn drags along a circle
        /// of the same radius, so the pointer stays over the wedges.
        /// </summary>
        private const float Radius = 3f;

        // The solver on "puzzle" and a ring at the origin tilted so that the wedges' local up faces
        // the camera; wedge `id` shows at -(id - 1) * arc degrees (clockwise, as the ring order runs).
        private static void Ring(int wedges, float arc, bool cuckoo, int locked = 0)
        {
            PuzzleScene.MainCamera();
            var puzzle = new GameObject("puzzle");
            ElephantPuzzleSolver solver = puzzle.AddComponent<ElephantPuzzleSolver>();
            solver.wedges = wedges;
            solver.wedgeArc = arc;
            solver.victoryEffect = PuzzleScene.Object("victory", Vector3.zero, puzzle).AddComponent<ParticleSystem>();
            if (cuckoo)
            {
                solver.isActuallyTheCuckooClockPuzzle = true;
                puzzle.AddComponent<MeshRenderer>();
                puzzle.AddComponent<AudioSource>().clip = new AudioClip("tick", 1f);
                solver.cuckooClockPuzzleVictoryMaterial = new Material("cuckoo");
                solver.cuckooWinSound = new AudioClip("cuckoo", 1f);
            }
            GameObject ring = PuzzleScene.Object("ring", Vector3.zero);
            // A -90° turn about x maps local +y to world -z and local +z to world +y, so a
            // collider centre at local (x, 0, z) lands at world (x, z, 0) in the screen plane.
            ring.transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
            for (int id = 1; id <= wedges; id++)
            {
                GameObject piece = PuzzleScene.Object("wedge" + id, Vector3.zero, ring);
                // Every wedge shares the ring's origin and rotation; only its collider centre
                // places it on the circle.
                piece.transform.localRotation = Quaternion.identity;
                double a = -(id - 1) * arc * System.Math.PI / 180.0;
                BoxCollider box = piece.AddComponent<BoxCollider>();
                // For id 2 and a 60° arc, a is -60°, giving a local centre of about (1.5, 0, -2.6)
                // and a world point of about (1.5, -2.6, 0).
                box.center = new Vector3(Radius * (float)System.Math.Cos(a), 0f, Radius * (float)System.Math.Sin(a));
                box.size = new Vector3(0.8f, 0.1f, 0.8f);
                ElephantPuzzlePiece wedge = piece.AddComponent<ElephantPuzzlePiece>();
                wedge.id = id;
                // With the default locked of 0 no wedge is locked, since ids start at 1.
                wedge.allowRotate = id != locked;
            }
        }

        private static ElephantPuzzlePiece Wedge(int id)
        {
            // Single throws unless exactly one wedge carries the id.
            return ((ElephantPuzzlePiece[])Object.FindObjectsOfType(typeof(ElephantPuzzlePiece))).Single(p => p.id == id);
        }

        // The angle (degrees, counter-clockwise) where the wedge shows now.
        private static float AngleOf(int id)
        {
            ElephantPuzzlePiece piece = Wedge(id);
            // TransformPoint includes the ring's tilt and any turn applied to the wedge, so Atan2
            // of the world y and x gives its on-screen angle in (-180, 180].
            Vector3 p = piece.transform.TransformPoint(piece.GetComponent<BoxCollider>().center);
            return (float)(System.Math.Atan2(p.y, p.x) * 180.0 / System.Math.PI);
        }

        // Drags the wedge counter-clockwise by `degrees`, in small steps.
        private static void Turn(int id, float degrees, float step)
        {
            float from = AngleOf(id);
            // The arc starts at the wedge's current angle, so the press lands on the wedge itself.
            MouseMoves.Drag(MouseMoves.Arc(Radius, from, from + degrees, step));
        }

        // The ring order read from the wedges' resting angles, starting at the top of the list (0°).
        private static int[] Order(int wedges, float arc)
        {
            // Lets the wedges settle before their angles are read.
            Player.Run(1f);
            var order = new int[wedges];
            for (int id = 1; id <= wedges; id++)
            {
                // A wedge resting at -120° with a 60° arc gives index 2; one resting at +60° gives
                // -1.
                int index = (int)System.Math.Round(-AngleOf(id) / arc);
                // Wraps negative indices: -1 % 6 is -1 in C#, then adding 6 and taking % 6 gives
                // slot 5.
                order[((index % wedges) + wedges) % wedges] = id;
            }
            return order;
        }

        [Fact]
        public void ElephantIsWonBySwappingTheFirstAndLastWedges()
        {
            GameManager game = PlayLevel("puzzle08_elephant", () => Ring(6, 60f, false));
            // Wedge 1 starts at 0° and its counter-clockwise neighbour, wedge 6, at +60°; a 45°
            // drag passes half of the 60° arc, so the two swap.
            Turn(1, 45f, 45f);
            Assert.Equal(new[] { 6, 2, 3, 4, 5, 1 }, Order(6, 60f));
            AssertWon(game, "puzzle08_elephant");
        }

        [Fact]
        public void CuckooClockIsWonWithEveryHexagonEdgeMakingSeventeen()
        {
            GameManager game = PlayLevel("puzzle_cuckooclock", () => Ring(12, 30f, true));
            // (number, wedges to move counter-clockwise)
            var moves = new[] { (3, 2), (10, 8), (4, 2), (8, 5), (5, 2), (11, 5), (7, 2), (9, 2), (6, 1) };
            foreach ((int id, int slots) in moves)
            {
                // Each slot counts as 32°, a little over the 30° arc, dragged in 16° steps; (3, 2)
                // turns wedge 3 by 64°.
                Turn(id, slots * 32f, 16f);
                // Lets each move settle before the next Turn reads its start angle.
                Player.Run(1f);
            }
            Assert.Equal(new[] { 3, 10, 4, 8, 5, 11, 1, 7, 9, 6, 2, 12 }, Order(12, 30f));
            AssertWon(game, "puzzle_cuckooclock");
        }
    
        [Fact]
        public void ReleaseSwapsOnlyPastHalfAWedgeAndTowardsTheDrag()
        {
            GameManager game = PlayLevel("puzzle08_elephant", () => Ring(6, 60f, false));
            // 25° stays under half of the 60° arc, so wedge 1 falls back to slot 0.
            Turn(1, 25f, 25f);
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Order(6, 60f));
            // A negative angle drags clockwise; past half a wedge, wedge 1 swaps with wedge 2
            // resting at -60°.
            Turn(1, -45f, 45f);
            Assert.Equal(new[] { 2, 1, 3, 4, 5, 6 }, Order(6, 60f));
            Assert.False(game._queuedVictory);
        }

        [Fact]
        public void LockedWedgeIsNeverSwappedButADragJumpsOverIt()
        {
            GameManager game = PlayLevel("puzzle08_elephant", () => Ring(6, 60f, false, locked: 6));
            Turn(1, 45f, 45f);
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Order(6, 60f));
            // Seventy degrees in 10° steps carries wedge 1 past locked wedge 6 at +60° towards
            // wedge 5 at +120°, and the order below expects 1 and 5 to trade slots.
            Turn(1, 70f, 10f);
            Assert.Equal(new[] { 5, 2, 3, 4, 1, 6 }, Order(6, 60f));
            Assert.False(game._queuedVictory);
            Assert.Empty(Player.Errors);
        }
    }
}
