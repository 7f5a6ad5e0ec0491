// Sliding blocks: blocks dragged a slot at a time into free neighbouring slots, won on the target
// layout; the level variants (circus hint, submarine, quinties, Romeo, ancient Greek, mine shaft,
// train) and the hint replays that solve them.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class SlidingBlockTests : BoardPuzzleTest
    {
        private static readonly Vector3 Right = new Vector3(1f, 0f, 0f), Left = new Vector3(-1f, 0f, 0f), Up = new Vector3(0f, 1f, 0f), Down = new Vector3(0f, -1f, 0f);

        // 2 x 2: A on 00, B on 01; A must reach 01 and B 11.
        private SlidingBoard board;
        private SlidingBlock a, b;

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
            SlidingBoard.Drag(b, Down);
            SlidingBoard.Drag(a, Right);
            Assert.True(board.Holds("slot01", a) && board.Holds("slot11", b));
            Won(game, level);
        }

        [Fact]
        public void BlocksOnlyMoveIntoFreeNeighbouringSlotsAndShortDragsSnapBack()
        {
            GameManager game = PlayLevel("puzzle30_monkeyandbananas", TwoBlocks);
            Vector3 start = a.transform.position;
            SlidingBoard.Drag(a, Right);
            SlidingBoard.Drag(a, Up);
            SlidingBoard.Drag(a, Down * 0.15f);
            Assert.True(board.Holds("slot00", a) && board.Holds("slot01", b));
            Assert.Equal(start, a.transform.position);
            SlidingBoard.Drag(a, Down * 0.3f);
            Assert.True(board.Holds("slot10", a) && board.Slots["slot00"].blockCurrent == null);
            Assert.Equal(start + Down, a.transform.position);
            Player.Run(5f);
            Assert.False(game._queuedVictory);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void CircusShowsBlockIdsWhileTheHintIsUpAndItsReplaySolvesTheLevel()
        {
            UIPuzzleHint hint = null;
            GameManager game = PlayLevel("puzzle15_circus", () =>
            {
                TwoBlocks();
                foreach (SlidingBlock block in new[] { a, b })
                    PuzzleScene.Object("#_#ID", block.transform.position, block.gameObject);
                var triggerObject = new GameObject("trigger");
                triggerObject.SetActive(false);
                var trigger = triggerObject.AddComponent<CircusPuzzleHintTrigger>();
                var player = new GameObject("player").AddComponent<SlidingBlockPuzzlePlayer>();
                player._input = board.Handler;
                player._moves = new List<SlidingBlockPuzzlePlayer.SlidingBlockMove>
                {
                    new SlidingBlockPuzzlePlayer.SlidingBlockMove { block = b, move = SlidingBlockInputHandler.BlockMove.Down },
                    new SlidingBlockPuzzlePlayer.SlidingBlockMove { block = a, move = SlidingBlockInputHandler.BlockMove.Right },
                };
                var blocks = new GameObject("blocks");
                a.transform.parent = blocks.transform;
                b.transform.parent = blocks.transform;
                trigger.blocks = blocks.transform;
                hint = SlidingBoard.Hint(player, triggerObject);
                triggerObject.SetActive(true);
            });
            GameObject id = a.transform.FindChild("#_#ID").gameObject;
            Assert.False(id.activeSelf);
            hint.Show();
            Player.Frame();
            Assert.True(id.activeSelf);
            hint.Hide();
            Assert.False(id.activeSelf);
            Player.Run(6f);
            Assert.True(board.Holds("slot01", a) && board.Holds("slot11", b));
            Assert.False(SlidingBlockPuzzlePlayer.SLIDING_BLOCK_PLAYBACK);
            Won(game, "puzzle15_circus");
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
            Assert.Equal(0f, cam.localPosition.x);
            SlidingBoard.Drag(a, Right);
            Player.Run(3.6f);
            Assert.InRange(cam.localPosition.x, -10.1f, -10f);
            Won(game, "puzzle79_submarine");
        }

        [Fact]
        public void QuintiesIsWonWhenEveryTargetSlotShowsAMarkedBlock()
        {
            SlidingBlock c1 = null, c2 = null, plain = null;
            GameManager game = PlayLevel("puzzle05_quinties", () =>
            {
                board = SlidingBoard.Grid(2, 3);
                board.Handler.isQuinties = true;
                c1 = board.Block("C1", "slot00");
                c2 = board.Block("C2", "slot01");
                plain = board.Block("W", "slot12");
                c1.gameObject.AddComponent<SlidingBlockCorrectBlock>();
                c2.gameObject.AddComponent<SlidingBlockCorrectBlock>();
                board.Target("slot01", c1);
                board.Target("slot02", c1);
            });
            SlidingBoard.Drag(plain, Up);
            Player.Run(5f);
            Assert.False(game._queuedVictory);
            SlidingBoard.Drag(plain, Down);
            SlidingBoard.Drag(c2, Right);
            SlidingBoard.Drag(c1, Right);
            Won(game, "puzzle05_quinties");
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
            SlidingBoard.Drag(b, Down);
            SlidingBoard.Drag(b, Left);
            Won(game, "puzzle20_romeojuliet");
        }

        [Fact]
        public void RomeoInTheBottomRowIsNotASolution()
        {
            GameManager game = PlayLevel("puzzle20_romeojuliet", RomeoAndJuliet);
            SlidingBoard.Drag(a, Down);
            Assert.True(board.Holds("slot10", a));
            Player.Run(5f);
            Assert.False(game._queuedVictory);
            Assert.Empty(Player.Errors);
        }
    }
}
