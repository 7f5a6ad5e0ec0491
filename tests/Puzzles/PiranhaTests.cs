// Piranha (no level ID): fish are dragged into bowls and bowls into bowls; every fish in a bowl and no
// bowl holding an even number wins. A bowl left even for seven seconds turns bloody and fails.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Each test passes Build to PlayLevel under the "piranha" scene name, drives the scene with
    /// drags and timed frame runs, and ends by checking that no script logged an error.
    /// </summary>
    public class PiranhaTests : GesturePuzzleTest
    {
        private const string Scene = "piranha";

        private GameObject big, small;
        private GameObject[] fish;
        /// <summary>
        /// One material shared by both bowls, so a test can compare a bowl's renderer material to
        /// it with Assert.Same.
        /// </summary>
        private Material blood;

        // A big bowl with two fish slots and a slot for a bowl, a small bowl with one fish slot, and
        // three fish below them: the fish fit only with the small bowl inside the big one.
        private void Build()
        {
            FrontCamera();
            new GameObject("puzzle").AddComponent<PiranhaPuzzleSolver>();
            // Created before the Bowl calls, because Bowl reads this field; building the bowls
            // first would leave them with no bloody material.
            blood = new Material("blood");
            big = Bowl("big", new Vector3(-2f, 1f, 0f), 3f, new Vector3(-0.8f, -0.8f, -0.3f), new Vector3(0f, -0.8f, -0.3f));
            // The slot is found by its name "bowlSlot", and the first test expects the small bowl
            // to become its child.
            PuzzleScene.Object("bowlSlot", Vector3.zero, big).transform.localPosition = new Vector3(0.6f, 0.6f, -0.2f);
            small = Bowl("small", new Vector3(3f, 2f, 0f), 2f, new Vector3(0.6f, 0.6f, -0.3f));
            fish = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // Fish sit one row below the bowls at x = -2, 0 and 2 for i = 0, 1 and 2.
                fish[i] = PuzzleScene.Box("fish" + i, new Vector3(-2f + 2f * i, -3f, 0f));
                fish[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                fish[i].AddComponent<PiranhaPuzzleFish>();
            }
        }

        private GameObject Bowl(string name, Vector3 position, float size, params Vector3[] slots)
        {
            GameObject bowl = PuzzleScene.Box(name, position);
            bowl.GetComponent<BoxCollider>().size = new Vector3(size, size, 1f);
            bowl.AddComponent<PiranhaPuzzleBowl>().bloodyMaterial = blood;
            foreach (Vector3 slot in slots)
                PuzzleScene.Object("fishSlot", Vector3.zero, bowl).transform.localPosition = slot;
            return bowl;
        }

        private static void DragTo(GameObject what, GameObject onto)
        {
            Drag(what, onto.transform.position);
        }

        [Fact]
        public void OddFishInEveryBowlWithTheSmallBowlNestedWins()
        {
            GameManager game = PlayLevel(Scene, Build);
            DragTo(fish[0], small);
            DragTo(small, big);
            Assert.Same(big.transform.Find("bowlSlot"), small.transform.parent);
            // With fish[2] still outside any bowl, the second second of play must not queue a
            // victory.
            DragTo(fish[1], big);
            Player.Run(1f);
            Assert.False(game._queuedVictory);
            DragTo(fish[2], big);
            // A single frame after the last drop is enough for the victory to be queued; the four
            // seconds after that let the complete screen appear.
            Player.Frame();
            Assert.True(game._queuedVictory);
            Player.Run(4f);
            Assert.NotNull(CurrentMenu<UILevelComplete>(game));
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void ABowlLeftEvenForSevenSecondsTurnsBloodyAndFailsOnce()
        {
            GameManager game = PlayLevel(Scene, Build);
            DragTo(fish[0], big);
            DragTo(fish[1], big);
            // Two fish in the big bowl make an even count; at 5.5 s the bowl is already bloody and
            // its fish hidden, and 1.5 s more brings it to seven seconds and the loss.
            Player.Run(5.5f);
            Assert.Same(blood, big.GetComponent<Renderer>().material);
            Assert.False(fish[0].GetComponent<Renderer>().enabled);
            Player.Run(1.5f);
            AssertLost(game);
            Assert.False(game._queuedVictory);
            // The failed screen, once in, is not slid in again while the player reads it.
            Transform panel = CurrentMenu<UILevelFailed>(game).transform.Find("Root");
            for (int i = 0; i < 600; i++)
            {
                Player.Frame();
                Assert.Equal(0f, panel.localPosition.x);
            }
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void ABowlOrFishNudgedAndDroppedOnItsOwnBowlStaysInIt()
        {
            PlayLevel(Scene, Build);
            DragTo(fish[0], small);
            // A 0.2-unit shift keeps the drop point over the same bowl, so the piece should settle
            // back into its old slot.
            Vector3 nudge = new Vector3(0.2f, 0f, 0f);
            Transform fishSlot = fish[0].transform.parent;
            Drag(fish[0], fish[0].transform.position + nudge);
            Assert.Same(fishSlot, fish[0].transform.parent);
            DragTo(small, big);
            Transform bowlSlot = small.transform.parent;
            Drag(small, small.transform.position + nudge);
            Assert.Same(bowlSlot, small.transform.parent);
            // The fish still reports the small bowl after that bowl has been nested inside the big
            // one.
            Assert.Same(small.GetComponent<PiranhaPuzzleBowl>(), fish[0].GetComponent<PiranhaPuzzleFish>()._currentBowl);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void AFishDroppedOutsideTheBowlsGoesBack()
        {
            GameManager game = PlayLevel(Scene, Build);
            Vector3 start = fish[0].transform.position;
            // The drop point lies away from both bowls, so the fish returns exactly to its start
            // with no bowl.
            Drag(fish[0], new Vector3(5f, -1f, 0f));
            Assert.Equal(start, fish[0].transform.position);
            Assert.Null(fish[0].GetComponent<PiranhaPuzzleFish>()._currentBowl);
            Assert.Empty(Player.Errors);
        }
    }
}
