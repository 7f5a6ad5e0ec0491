// Peg jumping (kangaroo, shark, mountain goat, frog pond): a tapped piece jumps over a neighbour
// into an empty node, and the goal triggers or the count of sharks left decide the win.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;
using static Game.Tests.Puzzles.PegJumpScenes;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Each test builds its board in the setup delegate passed to PlayLevel and keeps the pieces it
    /// needs in captured locals. It then taps pieces and nodes and runs time so the jump clips play
    /// out.
    /// </summary>
    public class PegJumpTests : GameTest
    {
        [Fact]
        public void KangarooJumpsOverTheJoeyOntoTheGoal()
        {
            NodeJumpScript roo = null;
            GameManager game = PlayLevel("puzzle_kangaroo", () =>
            {
                // Piece defaults to a jump distance of exactly 2, so the kangaroo at x = 0 clears
                // the joey at 1 and lands on the node and goal at 2.
                LevelEvaluator evaluator = Evaluator(LevelEvaluator.EvalType.Standard);
                var empty = new List<GameObject>();
                Node("node", 2f, 0f, empty);
                Goal(evaluator, 2f, 0f);
                roo = Piece("kangaroo", 0f, 0f, empty);
                roo.isKangaroo = true;
                Piece("joey", 1f, 0f, empty).isKangaroo = true;
            });
            // With a single landing node, one tap is enough: the test taps no node before the
            // jump.
            Tap(roo.gameObject);
            Player.Run(1.5f);
            Assert.Equal(new Vector3(2f, 0f, 0f), roo.transform.position);
            AssertWon(game, "puzzle_kangaroo");
        }

        [Fact]
        public void MountainGoatPicksTheLitLedgeOnTheGoal()
        {
            NodeJumpScript goat = null;
            HighlightSwitch ledge = null, other = null;
            GameManager game = PlayLevel("puzzle_mountaingoat", () =>
            {
                LevelEvaluator evaluator = Evaluator(LevelEvaluator.EvalType.Standard);
                var empty = new List<GameObject>();
                ledge = Node("ledge", 2f, 0f, empty).GetComponent<HighlightSwitch>();
                other = Node("other", 0f, 2f, empty).GetComponent<HighlightSwitch>();
                Goal(evaluator, 2f, 0f);
                goat = Piece("goat", 0f, 0f, empty);
                goat.isGoat = true;
                GameObject model = PuzzleScene.Object("model", Vector3.zero, goat.gameObject);
                model.AddComponent<MountainGoatAnimations>();
                // The 1 s jump clip carries PlayJump and PlayLand events at 0 and 0.9 s, so the
                // 1.5 s run covers the whole jump.
                model.AddComponent<Animator>().AddClip("jump", 1f, (0f, "PlayJump"), (0.9f, "PlayLand"));
                // The rocks at (1,0) and (0,1) are what the goat jumps over to reach each ledge
                // two cells away.
                PuzzleScene.Box("rock", new Vector3(1f, 0f, 0f));
                PuzzleScene.Box("rock", new Vector3(0f, 1f, 0f));
            });
            Tap(goat.gameObject);
            // Both ledges are lit after the first tap, and choosing one turns the other off before
            // the goat moves.
            Assert.True(ledge.isOn && other.isOn);
            Tap(ledge.gameObject);
            Assert.False(other.isOn);
            Player.Run(1.5f);
            Assert.Equal(new Vector3(2f, 0f, 0f), goat.transform.position);
            AssertWon(game, "puzzle_mountaingoat");
        }

        [Fact]
        public void FrogsSwapSidesOntoTheGoalsOfTheirTag()
        {
            NodeJumpScript green = null, brown = null;
            GameManager game = PlayLevel("puzzle_frogpond", () =>
            {
                // The Tag evaluator expects each frog on the goal carrying its own tag: brown at x
                // = 0, green at x = 2.
                LevelEvaluator evaluator = Evaluator(LevelEvaluator.EvalType.Tag);
                var empty = new List<GameObject>();
                Node("lilypad", 1f, 0f, empty);
                Goal(evaluator, 0f, 0f, "BrownFrog");
                Goal(evaluator, 2f, 0f, "GreenFrog");
                green = Frog("GreenFrog", 0f, new Vector3(1f, 0f, 0f), empty);
                brown = Frog("BrownFrog", 2f, new Vector3(-1f, 0f, 0f), empty);
            });
            // Expected moves: green hops one cell to the lily pad at x = 1, brown jumps over it to
            // x = 0, and only after green moves on to x = 2 are both frogs on their goals.
            Tap(green.gameObject);
            Player.Run(1.2f);
            Tap(brown.gameObject);
            Player.Run(1.2f);
            Assert.False(game._queuedVictory);
            Tap(green.gameObject);
            Player.Run(1.5f);
            Assert.Equal(new Vector3(0f, 0f, 0f), brown.transform.position);
            AssertWon(game, "puzzle_frogpond");
        }

        private static NodeJumpScript Frog(string tag, float x, Vector3 way, List<GameObject> empty)
        {
            NodeJumpScript frog = Piece(tag, x, 0f, empty, 1, 2);
            frog.gameObject.tag = tag;
            // Each frog jumps a distance of 1 or 2 along one fixed direction: +x for the green
            // frog, -x for the brown.
            frog.lockJumpDirection = true;
            frog.lockedJumpDirection = way;
            return frog;
        }

        // Sharks at 1, 2 and 4 on a row of five: the shark at 1 eating the one at 2 leaves a jump for
        // the last two; the one at 2 eating the one at 1 leaves two sharks apart.
        private static List<GameObject> SharkRow()
        {
            // With a solution count of 1, the tests expect a win with one shark left and none with
            // two.
            LevelEvaluator evaluator = Evaluator(LevelEvaluator.EvalType.Standard, 1);
            var empty = new List<GameObject>();
            // Water at 0 and 3 gives the first landing cells: the shark at 1 can reach 3 over the
            // one at 2, or the one at 2 can reach 0 over the one at 1.
            Node("water", 0f, 0f, empty);
            Node("water", 3f, 0f, empty);
            return Sharks(evaluator, empty, 1f, 2f, 4f);
        }

        [Fact]
        public void SharksEatEachOtherDownToTheLastOneOnTheRightLine()
        {
            List<GameObject> sharks = null;
            GameManager game = PlayLevel("puzzle_shark", () => sharks = SharkRow());
            Tap(sharks[0]);
            // At 0.7 s the EatShark event at 0.5 s has fired and disabled the victim's collider;
            // by 1.5 s its die clip has cleared it away.
            Player.Run(0.7f);
            Assert.False(sharks[1].collider.enabled);
            Player.Run(0.8f);
            // The test compares with == because Unity's equality reports a destroyed object as
            // null while the reference itself is not null, which is what Assert.Null would check.
            Assert.True(sharks[1] == null);
            Assert.Equal(new Vector3(3f, 0f, 0f), sharks[0].transform.position);
            Assert.False(game._queuedVictory);
            // The shark at 4 jumps west over the one at 3 into the cell at 2 that the eaten shark
            // left, leaving one shark and the win.
            Tap(sharks[2]);
            Player.Run(1.5f);
            Assert.True(sharks[0] == null);
            Assert.Equal(new Vector3(2f, 0f, 0f), sharks[2].transform.position);
            AssertWon(game, "puzzle_shark");
        }

        [Fact]
        public void OnTheWrongLineTheLastTwoSharksAreStuck()
        {
            List<GameObject> sharks = null;
            GameManager game = PlayLevel("puzzle_shark", () => sharks = SharkRow());
            Tap(sharks[1]);
            Player.Run(1.5f);
            Assert.True(sharks[0] == null);
            Assert.Equal(new Vector3(0f, 0f, 0f), sharks[1].transform.position);
            // The sharks at 0 and 4 are four apart with no shark between them, so neither tap
            // moves anything or throws.
            Tap(sharks[1]);
            Tap(sharks[2]);
            Player.Run(1.5f);
            Assert.Equal(new Vector3(0f, 0f, 0f), sharks[1].transform.position);
            Assert.Equal(new Vector3(4f, 0f, 0f), sharks[2].transform.position);
            Assert.False(game._queuedVictory);
            Assert.Empty(Player.Errors);
        }

        // Of the lit choices only those over a shark are offered, and the chosen one eats the shark
        // it passes; with two sharks left the level goes on.
        [Fact]
        public void ASharkEatsOnlyTheSharkUnderItsChosenJump()
        {
            List<GameObject> sharks = null;
            HighlightSwitch east = null, west = null, north = null;
            GameManager game = PlayLevel("puzzle_shark", () =>
            {
                LevelEvaluator evaluator = Evaluator(LevelEvaluator.EvalType.Standard, 1);
                var empty = new List<GameObject>();
                // With sharks at -1, 0 and 1, the east and west jumps from the middle shark each
                // pass over a shark. North at (0,2) passes none, so it stays dark.
                east = Node("east", 2f, 0f, empty).GetComponent<HighlightSwitch>();
                west = Node("west", -2f, 0f, empty).GetComponent<HighlightSwitch>();
                north = Node("north", 0f, 2f, empty).GetComponent<HighlightSwitch>();
                sharks = Sharks(evaluator, empty, -1f, 0f, 1f);
            });
            Tap(sharks[1]);
            Assert.True(east.isOn && west.isOn);
            Assert.False(north.isOn);
            Tap(west.gameObject);
            Player.Run(1.5f);
            Assert.Equal(new Vector3(-2f, 0f, 0f), sharks[1].transform.position);
            // The eaten shark at -1 is dropped from the other sharks' own lists, and with two
            // sharks left the level goes on.
            Assert.Equal(new[] { sharks[1], sharks[2] }, sharks[2].GetComponent<NodeJumpScript>().sharks);
            Assert.False(game._queuedVictory);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void NoPieceJumpsOverAnEmptyCell()
        {
            NodeJumpScript piece = null;
            HighlightSwitch far = null;
            GameManager game = PlayLevel("puzzle_kangaroo", () =>
            {
                LevelEvaluator evaluator = Evaluator(LevelEvaluator.EvalType.Standard);
                var empty = new List<GameObject>();
                // The near node at 1 is empty, so the distance-2 jump to far has nothing to clear:
                // far stays dark and the piece stays put.
                Node("near", 1f, 0f, empty);
                far = Node("far", 2f, 0f, empty).GetComponent<HighlightSwitch>();
                Goal(evaluator, 2f, 0f);
                piece = Piece("kangaroo", 0f, 0f, empty);
            });
            Tap(piece.gameObject);
            Player.Run(1.5f);
            Assert.Equal(Vector3.zero, piece.transform.position);
            Assert.False(far.isOn || game._queuedVictory);
        }

        [Fact]
        public void TappingAnotherPieceWithdrawsTheLitChoice()
        {
            NodeJumpScript goat = null, other = null;
            HighlightSwitch a = null, b = null;
            GameManager game = PlayLevel("puzzle_mountaingoat", () =>
            {
                LevelEvaluator evaluator = Evaluator(LevelEvaluator.EvalType.Standard);
                var empty = new List<GameObject>();
                a = Node("a", 2f, 0f, empty).GetComponent<HighlightSwitch>();
                b = Node("b", 0f, 2f, empty).GetComponent<HighlightSwitch>();
                Goal(evaluator, 2f, 0f);
                goat = Piece("goat", 0f, 0f, empty);
                other = Piece("goat2", -3f, 0f, empty);
            });
            // Tapping goat2 withdraws the goat's lit choices, so the later tap on a moves nothing
            // and no victory follows.
            Tap(goat.gameObject);
            Assert.True(a.isOn && b.isOn);
            Tap(other.gameObject);
            Assert.False(a.isOn || b.isOn);
            Tap(a.gameObject);
            Player.Run(1.5f);
            Assert.Equal(Vector3.zero, goat.transform.position);
            Assert.False(game._queuedVictory);
        }
    }
}
