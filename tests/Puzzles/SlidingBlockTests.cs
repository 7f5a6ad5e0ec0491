// Sliding blocks: blocks dragged a slot at a time into free neighbouring slots, won on the target
// layout; the level variants (circus hint, submarine, quinties, Romeo, ancient Greek, mine shaft,
// train) and the hint replays that solve them.
using System.Collections.Generic;
using System.Linq;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Scene builders assemble boards with SlidingBoard inside PlayLevel; the tests then move
    /// blocks with pointer drags or hint replays and check slot holders, positions and the win.
    /// </summary>
    public class SlidingBlockTests : BoardPuzzleTest
    {
        /// <summary>
        /// Offsets of one world unit, one slot step on the default board, scaled down below for
        /// short drags and up for long ones.
        /// </summary>
        private static readonly Vector3 Right = new Vector3(1f, 0f, 0f), Left = new Vector3(-1f, 0f, 0f), Up = new Vector3(0f, 1f, 0f), Down = new Vector3(0f, -1f, 0f);

        // 2 x 2: A on 00, B on 01; A must reach 01 and B 11.
        private SlidingBoard board;
        private SlidingBlock a, b;

        /// <summary>
        /// Grid names slots by row and column at (c, -r): slot00 (0, 0), slot01 (1, 0), slot10 (0,
        /// -1) and slot11 (1, -1).
        /// </summary>
        private void TwoBlocks()
        {
            board = SlidingBoard.Grid(2, 2);
            a = board.Block("A", "slot00");
            b = board.Block("B", "slot01");
            board.Target("slot01", a);
            board.Target("slot11", b);
        }

        [Theory]
        [InlineData("puzzle30_monkeyandbananas")]
        [InlineData("puzzle13_infantsprogress")]
        [InlineData("puzzle_bee")]
        public void StandardLevelIsWonByDraggingTheBlocksOntoTheirTargets(string level)
        {
            GameManager game = PlayLevel(level, TwoBlocks);
            // B goes down first to free slot01; while B is there, a drag of A to the right does
            // not move it.
            SlidingBoard.Drag(b, Down);
            SlidingBoard.Drag(a, Right);
            Assert.True(board.Holds("slot01", a) && board.Holds("slot11", b));
            AssertWon(game, level);
        }

        [Fact]
        public void BlocksOnlyMoveIntoFreeNeighbouringSlotsAndShortDragsSnapBack()
        {
            GameManager game = PlayLevel("puzzle30_monkeyandbananas", TwoBlocks);
            Vector3 start = a.transform.position;
            // Right is held by B and no slot lies above slot00, so neither drag moves A; a
            // 0.15-unit drag then falls short and snaps back.
            SlidingBoard.Drag(a, Right);
            SlidingBoard.Drag(a, Up);
            SlidingBoard.Drag(a, Down * 0.15f);
            Assert.True(board.Holds("slot00", a) && board.Holds("slot01", b));
            Assert.Equal(start, a.transform.position);
            // A 0.3-unit drag carries A a whole slot down, to exactly one unit below its start, so
            // the move threshold lies between 0.15 and 0.3 of a unit.
            SlidingBoard.Drag(a, Down * 0.3f);
            Assert.True(board.Holds("slot10", a) && board.Slots["slot00"].blockCurrent == null);
            Assert.Equal(start + Down, a.transform.position);
            // slot10 is not A's target, so the level stays unwon.
            NotWon(game);
            Assert.Empty(Player.Errors);
        }

        // A's impassable slot (a wall for it, such as an exit only the target block may take) below it.
        [Fact]
        public void ABlockDoesNotEnterASlotThatIsImpassableForIt()
        {
            GameManager game = PlayLevel("puzzle30_monkeyandbananas", () =>
            {
                TwoBlocks();
                // slot10 is free but listed as impassable for A only.
                a.inpassableSlots.Add(board.Slots["slot10"]);
            });
            SlidingBoard.Drag(a, Down);
            Assert.True(board.Holds("slot00", a) && board.Slots["slot10"].blockCurrent == null);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void CircusShowsBlockIdsWhileTheHintIsUpAndItsReplaySolvesTheLevel()
        {
            // Set inside the scene action and read once PlayLevel returns.
            UIPuzzleHint hint = null;
            GameManager game = PlayLevel("puzzle15_circus", () =>
            {
                TwoBlocks();
                foreach (SlidingBlock block in new[] { a, b })
                    PuzzleScene.Object("#_#ID", block.transform.position, block.gameObject);
                var triggerObject = new GameObject("trigger");
                // Unity runs no Awake or OnEnable on an inactive object, so activating the trigger
                // last lets those callbacks find its blocks and its hint parent already set.
                triggerObject.SetActive(false);
                var trigger = triggerObject.AddComponent<CircusPuzzleHintTrigger>();
                var player = new GameObject("player").AddComponent<SlidingBlockPuzzlePlayer>();
                player._input = board.Handler;
                // The replay repeats the manual solution: B down, then A right.
                player._moves = new List<SlidingBlockPuzzlePlayer.SlidingBlockMove>
                {
                    new SlidingBlockPuzzlePlayer.SlidingBlockMove { block = b, move = SlidingBlockInputHandler.BlockMove.Down },
                    new SlidingBlockPuzzlePlayer.SlidingBlockMove { block = a, move = SlidingBlockInputHandler.BlockMove.Right },
                };
                var blocks = new GameObject("blocks");
                a.transform.parent = blocks.transform;
                b.transform.parent = blocks.transform;
                trigger.blocks = blocks.transform;
                // The trigger object is moved under the hint's hidden Root.
                hint = SlidingBoard.Hint(player, triggerObject);
                triggerObject.SetActive(true);
            });
            GameObject id = a.transform.FindChild("#_#ID").gameObject;
            Assert.False(id.activeSelf);
            hint.Show();
            // The IDs show one frame after Show, and go again as soon as Hide is called.
            Player.Frame();
            Assert.True(id.activeSelf);
            hint.Hide();
            Assert.False(id.activeSelf);
            // Six seconds cover both replayed moves; the static playback flag must then be false
            // again, since a static value is shared by every later test.
            Player.Run(6f);
            Assert.True(board.Holds("slot01", a) && board.Holds("slot11", b));
            Assert.False(SlidingBlockPuzzlePlayer.SLIDING_BLOCK_PLAYBACK);
            AssertWon(game, "puzzle15_circus");
        }

        [Fact]
        public void SubmarineCameraPansLeftAfterTheWin()
        {
            GameManager game = PlayLevel("puzzle79_submarine", () =>
            {
                TwoBlocks();
                board.Handler.isSubmarinePuzzle = true;
            });
            Transform cam = Camera.main.transform;
            SlidingBoard.Drag(b, Down);
            // The first move does not win and leaves the camera where it was.
            Assert.Equal(0f, cam.localPosition.x);
            SlidingBoard.Drag(a, Right);
            // 3.6 seconds after the winning move the camera has travelled to between -10.1 and -10
            // on x.
            Player.Run(3.6f);
            Assert.InRange(cam.localPosition.x, -10.1f, -10f);
            AssertWon(game, "puzzle79_submarine");
        }

        [Fact]
        public void QuintiesIsWonWhenEveryTargetSlotShowsAMarkedBlock()
        {
            SlidingBlock c1 = null, c2 = null, plain = null;
            GameManager game = PlayLevel("puzzle05_quinties", () =>
            {
                // A 2 x 3 grid: slot00, slot01, slot02 on top, slot10, slot11, slot12 below; C1
                // and C2 start on the top left, W on the bottom right.
                board = SlidingBoard.Grid(2, 3);
                board.Handler.isQuinties = true;
                c1 = board.Block("C1", "slot00");
                c2 = board.Block("C2", "slot01");
                plain = board.Block("W", "slot12");
                c1.gameObject.AddComponent<SlidingBlockCorrectBlock>();
                c2.gameObject.AddComponent<SlidingBlockCorrectBlock>();
                // Both targets list only C1, yet the win below comes with C2 on slot02 and C1 on
                // slot01, so any marked block on a target is expected to count.
                board.Target("slot01", c1);
                board.Target("slot02", c1);
            });
            // W is unmarked, and its standing on slot02 does not win; it then goes back down to
            // free slot02.
            SlidingBoard.Drag(plain, Up);
            NotWon(game);
            SlidingBoard.Drag(plain, Down);
            // C2 moves first, since C1 can only step right once slot01 is empty.
            SlidingBoard.Drag(c2, Right);
            SlidingBoard.Drag(c1, Right);
            AssertWon(game, "puzzle05_quinties");
        }

        // Romeo (tag "1") on 00 and Juliet (tag "2") on 01 of a 2 x 2 board with no target slots.
        private void RomeoAndJuliet()
        {
            board = SlidingBoard.Grid(2, 2);
            board.Handler.isRomeoPuzzle = true;
            a = board.Block("Romeo", "slot00");
            b = board.Block("Juliet", "slot01");
            a.gameObject.tag = "1";
            b.gameObject.tag = "2";
        }

        [Fact]
        public void RomeoAndJulietIsWonWithJulietBelowRomeo()
        {
            GameManager game = PlayLevel("puzzle20_romeojuliet", RomeoAndJuliet);
            // Juliet goes from slot01 to slot11 and then to slot10, directly below Romeo on
            // slot00.
            SlidingBoard.Drag(b, Down);
            SlidingBoard.Drag(b, Left);
            AssertWon(game, "puzzle20_romeojuliet");
        }

        [Fact]
        public void RomeoInTheBottomRowIsNotASolution()
        {
            GameManager game = PlayLevel("puzzle20_romeojuliet", RomeoAndJuliet);
            // Romeo on slot10 and Juliet still on slot01 are not one above the other, and the
            // level stays unwon.
            SlidingBoard.Drag(a, Down);
            Assert.True(board.Holds("slot10", a));
            NotWon(game);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void AncientGreekEventsAreDroppedOnTheirAgesOnAScrolledColumn()
        {
            SlidingBlock e1 = null, e2 = null;
            GameManager game = PlayLevel("puzzle16_ancientgreek", () =>
            {
                // Size Screen.height / 2 gives one world unit per pixel, and unit 100 makes blocks
                // 90 pixels square and puts the backdrop 100 behind.
                board = SlidingBoard.Create(Screen.height / 2f, 100f);
                for (int age = 1; age <= 6; age++)
                {
                    // Age slots run down one column at y = 350 - 100 * age: 250 for age 1, 50 for
                    // age 3, -50 for age 4, -250 for age 6.
                    SlotScript slot = board.Slot("block00" + age, new Vector3(0f, 350f - 100f * age, 0f));
                    slot.gameObject.AddComponent<AncientGreekAgeSlot>();
                    PuzzleScene.Object("age", slot.transform.position, slot.gameObject).AddComponent<TextMesh>();
                }
                // Dragging on the backdrop scrolls Root, limited by max.
                AncientGreekScroller scroller = board.Backdrop(Vector3.zero).AddComponent<AncientGreekScroller>();
                scroller.scrollee = board.Root.transform;
                scroller.max = 100f;
                e1 = board.Block("E1", "block001");
                e2 = board.Block("E2", "block004");
                board.Target("block003", e1);
                board.Target("block006", e2);
            });
            // Each age label shows its age: slot block004 reads "4".
            Assert.Equal("4", board.Slots["block004"].GetComponentInChildren<TextMesh>().text);
            var empty = new Vector3(800f, 300f, 0f);
            // A 150-pixel upward drag over empty space, one world unit per pixel, leaves Root at y
            // 100, the scroller's max, not at 150.
            SlidingBoard.DragScreen(empty, empty + new Vector3(0f, 150f, 0f));
            Assert.Equal(100f, board.Root.transform.position.y);
            // E1 moves 200 units down, two slots of 100, from age 1 to its target at age 3.
            SlidingBoard.Drag(e1, new Vector3(0f, -200f, 0f));
            Assert.True(board.Holds("block003", e1));
            // E2 likewise goes from age 4 to its target at age 6.
            SlidingBoard.Drag(e2, new Vector3(0f, -200f, 0f));
            AssertWon(game, "puzzle16_ancientgreek");
        }

        // 4 x 2: the shaft block M on 00 and 10 must go down to 20 and 30, where X stands on 20.
        private SlidingBlock shaft, cart;

        /// <summary>
        /// M spans slot00 and slot10, so its box is centred at (0, -0.5) and scaled 0.9 by 1.9.
        /// </summary>
        private void MineShaft()
        {
            board = SlidingBoard.Grid(4, 2);
            shaft = board.Block("M", "slot00", "slot10");
            cart = board.Block("X", "slot20");
            board.Target("slot20", shaft);
            board.Target("slot30", shaft);
        }

        [Fact]
        public void MineShaftIsWonByMovingTheLongBlockDownTheShaft()
        {
            GameManager game = PlayLevel("puzzle95_mineshaft", MineShaft);
            // X on slot20 blocks the way, so M keeps both slots.
            SlidingBoard.Drag(shaft, Down);
            Assert.True(board.Holds("slot00", shaft) && board.Holds("slot10", shaft));
            SlidingBoard.Drag(cart, Right);
            // Two slots in one drag: 16 steps keep each pointer move an eighth of a unit, as in
            // the default 8-step one-unit drag.
            SlidingBoard.Drag(shaft, Down * 2f, 16);
            Assert.True(board.Holds("slot20", shaft) && board.Holds("slot30", shaft) && board.Slots["slot10"].blockCurrent == null);
            AssertWon(game, "puzzle95_mineshaft");
        }

        [Fact]
        public void MineShaftHintReplaySolvesTheLevel()
        {
            UIPuzzleHint hint = null;
            GameManager game = PlayLevel("puzzle95_mineshaft", () =>
            {
                MineShaft();
                var player = new GameObject("player").AddComponent<MineShaftPuzzlePlayer>();
                player._input = board.Handler;
                player._moves = new List<MineShaftPuzzlePlayer.MineShaftBlockMove>
                {
                    new MineShaftPuzzlePlayer.MineShaftBlockMove { block = cart, move = SlidingBlockInputHandler.BlockMove.Right },
                    new MineShaftPuzzlePlayer.MineShaftBlockMove { block = shaft, moveCount = 2, move = SlidingBlockInputHandler.BlockMove.Down },
                };
                hint = SlidingBoard.Hint(player);
            });
            hint.Show();
            hint.Hide();
            // Eight seconds cover both replayed moves.
            Player.Run(8f);
            Assert.True(board.Holds("slot20", shaft) && board.Holds("slot30", shaft) && board.Holds("slot21", cart));
            Assert.False(SlidingBlockPuzzlePlayer.SLIDING_BLOCK_PLAYBACK);
            AssertWon(game, "puzzle95_mineshaft");
        }

        // A row of four slots; the last two stand on the turntable, carts A on 02 and B on 03.
        private Shunter shunter;
        private GameObject button;

        private void Train()
        {
            // One row of four slots at x 0 to 3; the turntable at x 2.5 sits midway between slot02
            // and slot03.
            board = SlidingBoard.Grid(1, 4);
            a = board.Block("A", "slot02");
            b = board.Block("B", "slot03");
            shunter = PuzzleScene.Object("turntable", new Vector3(2.5f, 0f, 0f)).AddComponent<Shunter>();
            shunter.track = board.Root;
            // Only slot02 and slot03 are handed to the turntable.
            shunter.slots = new List<SlotScript> { board.Slots["slot02"], board.Slots["slot03"] };
            button = PuzzleScene.Box("shunt", new Vector3(2.5f, -2f, 0f));
            button.AddComponent<ShuntButton>().shunter = shunter;
        }

        [Fact]
        public void TrainIsWonByTheTurnThatCompletesTheLayout()
        {
            GameManager game = PlayLevel("puzzle09_trainofthought", () =>
            {
                Train();
                // The targets swap the two carts, so a single turn can complete the layout.
                board.Target("slot02", b);
                board.Target("slot03", a);
            });
            Tap(button);
            // Dragged right after the tap, B stays on slot03.
            SlidingBoard.Drag(b, Left);
            Assert.True(board.Holds("slot03", b));
            Player.Run(1.5f);
            // After 1.5 seconds the turn has swapped the carts: B on slot02 at x 2, A on slot03.
            Assert.True(board.Holds("slot02", b) && board.Holds("slot03", a));
            Assert.InRange(b.transform.position.x, 1.99f, 2.01f);
            AssertWon(game, "puzzle09_trainofthought");
        }

        [Fact]
        public void TurntableRefusesToTurnWithACartHalfOnIt()
        {
            GameManager game = PlayLevel("puzzle09_trainofthought", () =>
            {
                Train();
                // Object.Destroy removes A after the current frame; Long replaces it, lying across
                // slot01, off the turntable, and slot02, on it.
                Object.Destroy(a.gameObject);
                a = board.Block("Long", "slot01", "slot02");
            });
            Tap(button);
            Player.Run(1.5f);
            Assert.True(board.Holds("slot01", a) && board.Holds("slot02", a) && board.Holds("slot03", b));
            // B is still at x 3 on slot03, so the turn did not happen.
            Assert.InRange(b.transform.position.x, 2.99f, 3.01f);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void TrainHintReplayWithSweepsSolvesTheLevelAndFreesInput()
        {
            UIPuzzleHint hint = null;
            GameManager game = PlayLevel("puzzle09_trainofthought", () =>
            {
                Train();
                // The carts are moved to slot01 and slot02 in both their slot lists and their
                // transforms; the targets then want A one slot left and B where it is.
                a.occupiedSlots = new List<SlotScript> { board.Slots["slot01"] };
                b.occupiedSlots = new List<SlotScript> { board.Slots["slot02"] };
                a.transform.position = new Vector3(1f, 0f, 0f);
                b.transform.position = new Vector3(2f, 0f, 0f);
                board.Target("slot00", a);
                board.Target("slot02", b);
                // The replay: a sweep of all carts right, A left, then a sweep of all carts left.
                hint = SlidingBoard.Hint(TrainReplay(
                    new TrainOfThoughtPuzzlePlayer.TrainOfThoughtBlockMove { allRight = true },
                    new TrainOfThoughtPuzzlePlayer.TrainOfThoughtBlockMove { block = a, move = SlidingBlockInputHandler.BlockMove.Left },
                    new TrainOfThoughtPuzzlePlayer.TrainOfThoughtBlockMove { allLeft = true }));
            });
            hint.Show();
            hint.Hide();
            // Ten seconds cover all three steps; the asserts then check that no error was logged,
            // the layout and that the playback flag is cleared.
            Player.Run(10f);
            Assert.Empty(Player.Errors);
            Assert.True(board.Holds("slot00", a) && board.Holds("slot02", b));
            Assert.False(SlidingBlockPuzzlePlayer.SLIDING_BLOCK_PLAYBACK);
            AssertWon(game, "puzzle09_trainofthought");
        }

        /// <summary>
        /// Builds a train replay wired to the board's handler and turntable, with the four row
        /// slots passed in order slot00 to slot03.
        /// </summary>
        private TrainOfThoughtPuzzlePlayer TrainReplay(params TrainOfThoughtPuzzlePlayer.TrainOfThoughtBlockMove[] moves)
        {
            var player = new GameObject("player").AddComponent<TrainOfThoughtPuzzlePlayer>();
            player._input = board.Handler;
            player._shunter = shunter;
            player._slots = new List<SlotScript>(new[] { "slot00", "slot01", "slot02", "slot03" }.Select(n => board.Slots[n]));
            player._moves = moves.ToList();
            return player;
        }

        // The second hint is closed while the first one's replay is moving cart A: the first replay
        // stops where it is, and the second (a turn, then cart B left) plays to the win.
        [Fact]
        public void TrainHintReplayStartedDuringAnotherOneStopsTheFirst()
        {
            UIPuzzleHint first = null, second = null;
            GameManager game = PlayLevel("puzzle09_trainofthought", () =>
            {
                Train();
                // A starts on slot01 and B stays on slot03; A's target is slot00 and B's is
                // slot01.
                a.occupiedSlots = new List<SlotScript> { board.Slots["slot01"] };
                a.transform.position = new Vector3(1f, 0f, 0f);
                board.Target("slot00", a);
                board.Target("slot01", b);
                first = SlidingBoard.Hint(TrainReplay(
                    new TrainOfThoughtPuzzlePlayer.TrainOfThoughtBlockMove { block = a, move = SlidingBlockInputHandler.BlockMove.Left },
                    new TrainOfThoughtPuzzlePlayer.TrainOfThoughtBlockMove { shunt = true }));
                second = SlidingBoard.Hint(TrainReplay(
                    new TrainOfThoughtPuzzlePlayer.TrainOfThoughtBlockMove { shunt = true },
                    new TrainOfThoughtPuzzlePlayer.TrainOfThoughtBlockMove { block = b, move = SlidingBlockInputHandler.BlockMove.Left }));
            });
            first.Show();
            first.Hide();
            // 0.2 seconds lets the first replay start on A before the second hint is closed.
            Player.Run(0.2f);
            second.Show();
            second.Hide();
            Player.Run(6f);
            Assert.Empty(Player.Errors);
            // The second replay's turn takes B from slot03 to slot02 and its left move to slot01,
            // while A ends on slot00.
            Assert.True(board.Holds("slot00", a) && board.Holds("slot01", b));
            Assert.False(SlidingBlockPuzzlePlayer.SLIDING_BLOCK_PLAYBACK);
            AssertWon(game, "puzzle09_trainofthought");
        }
    }
}
