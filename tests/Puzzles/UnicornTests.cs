// Unicorn: rows and columns of tiles slide with wrap-around, the wrapped tile mirrored; every tile
// the right way round wins, the countdown's end fails. The difficulty button shuffles the board, so
// the test reads it and finds the shortest line of slides to solve it.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class UnicornTests : BoardPuzzleTest
    {
        /// <summary>
        /// Centres of the 4 columns and 3 rows on the board; cell (r, c) sits at (Xs[c], Zs[r]).
        /// </summary>
        private static readonly float[] Xs = { -6.75f, -2.25f, 2.25f, 6.75f }, Zs = { 2.95f, 0f, -2.95f };
        private UnicornPuzzle puzzle;
        private SelectDifficulty difficulty;

        // Camera looking down on 3 x 4 tiles, with the off-board tiles that slides bring in.
        private void Board()
        {
            Camera cam = PuzzleScene.MainCamera();
            cam.orthographic = true;
            // The camera is orthographic and looks straight down, so screen positions map linearly
            // onto x and z, with +z toward the top of the screen.
            cam.orthographicSize = 6f;
            cam.transform.position = new Vector3(0f, 20f, 0f);
            cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            difficulty = new GameObject("difficulty").AddComponent<SelectDifficulty>();
            difficulty._Canvas = new GameObject("canvas");
            difficulty.timerBlip = new AudioClip("blip", 0.1f);
            var go = new GameObject("puzzle");
            // Unity runs Awake and OnEnable only when the object becomes active, so the puzzle
            // finds _selectDifficulty already set.
            go.SetActive(false);
            puzzle = go.AddComponent<UnicornPuzzle>();
            puzzle._selectDifficulty = difficulty;
            go.SetActive(true);
            // Each row has six tiles, two of them off the board at x = ±11.25, and each column has
            // one more above and below at z = ±5.9, ready for slides to bring in.
            for (int r = 0; r < 3; r++)
                foreach (float x in new[] { -11.25f, -6.75f, -2.25f, 2.25f, 6.75f, 11.25f })
                    Tile(x, Zs[r]);
            foreach (float x in Xs)
                foreach (float z in new[] { -5.9f, 5.9f })
                    Tile(x, z);
        }

        private static void Tile(float x, float z)
        {
            GameObject tile = PuzzleScene.Object("tile", new Vector3(x, 0f, z));
            // The collider is 4.4 x 2.9, just under the 4.5 x 2.95 cell spacing, so neighbouring
            // tiles do not overlap.
            tile.AddComponent<BoxCollider>().size = new Vector3(4.4f, 1f, 2.9f);
            tile.AddComponent<UnicornPiece>();
            PuzzleScene.Object("Unicorn", tile.transform.position, tile);
        }

        private static UnicornPiece At(int r, int c)
        {
            var at = new Vector3(Xs[c], 0f, Zs[r]);
            // Returns the tile within 0.01 of the cell centre, or null if no tile sits there.
            foreach (UnicornPiece p in (UnicornPiece[])Object.FindObjectsOfType(typeof(UnicornPiece)))
                if ((p.transform.position - at).magnitude < 0.01f)
                    return p;
            return null;
        }

        // The board as 2 bits a cell (bit 1 mirrored left-right, bit 0 upside down), cell r * 4 + c.
        private static int Read()
        {
            int s = 0;
            for (int i = 0; i < 12; i++)
                s |= At(i / 4, i % 4).GetNumber() << (2 * i);
            return s;
        }

        // Move m: rows 0-2 (m / 2) then columns 0-3 ((m - 6) / 2); even m slides right or down.
        private static int Apply(int s, int m)
        {
            bool row = m < 6;
            int line = row ? m / 2 : (m - 6) / 2, n = row ? 4 : 3, flip = row ? 2 : 1;
            var cells = new int[n];
            for (int k = 0; k < n; k++)
                cells[k] = (s >> (2 * Cell(row, line, k))) & 3;
            for (int k = 0; k < n; k++)
            {
                // For even m, cell k takes cell k - 1, and cell 0 takes the last cell, which is
                // the one that wraps. Odd m is the reverse, so m ^ 1 undoes m. Example: Apply(0,
                // 0) sets cell 0 to 0 ^ 2, which gives board 2.
                int from = m % 2 == 0 ? (k + n - 1) % n : (k + 1) % n;
                bool wraps = m % 2 == 0 ? k == 0 : k == n - 1;
                int i = Cell(row, line, k);
                // The cells were copied out first, so these writes never read a value already
                // moved.
                s = (s & ~(3 << (2 * i))) | ((cells[from] ^ (wraps ? flip : 0)) << (2 * i));
            }
            return s;
        }

        private static int Cell(bool row, int line, int k)
        {
            return row ? line * 4 + k : k * 4 + line;
        }

        // Shortest line of moves to the solved board (0), searched from both ends.
        private static List<int> Solve(int start)
        {
            // For each direction there is one byte per board: 255 means unvisited, 254 marks the
            // search's root, and any other value is the move that reached it.
            var seen = new[] { new byte[1 << 24], new byte[1 << 24] };
            System.Array.Fill(seen[0], (byte)255);
            System.Array.Fill(seen[1], (byte)255);
            seen[0][start] = seen[1][0] = 254;
            var fronts = new[] { new List<int> { start }, new List<int> { 0 } };
            // If start is already solved, the search is skipped and the returned list is empty.
            int meet = start == 0 ? 0 : -1;
            while (meet < 0)
            {
                // Each round widens the smaller frontier by all 14 moves. It stops at the first
                // board that both sides have seen.
                int side = fronts[0].Count <= fronts[1].Count ? 0 : 1;
                var next = new List<int>();
                foreach (int s in fronts[side])
                    for (int m = 0; m < 14 && meet < 0; m++)
                    {
                        int t = Apply(s, m);
                        if (seen[side][t] != 255)
                            continue;
                        seen[side][t] = (byte)m;
                        next.Add(t);
                        if (seen[1 - side][t] != 255)
                            meet = t;
                    }
                fronts[side] = next;
            }
            var moves = new List<int>();
            // From the meeting board, inverse moves walk back to start, inserting each move at the
            // front. The second loop walks on to 0, adding the inverse of each move the backward
            // search recorded.
            for (int x = meet; seen[0][x] != 254; x = Apply(x, seen[0][x] ^ 1))
                moves.Insert(0, seen[0][x]);
            for (int x = meet; seen[1][x] != 254; x = Apply(x, seen[1][x] ^ 1))
                moves.Add(seen[1][x] ^ 1);
            return moves;
        }

        // Slides a row from its second tile (or a column from its middle tile) most of a cell, holds
        // it so many seconds; the release snaps it into place.
        private static void Slide(int m, float hold = 0f)
        {
            bool row = m < 6;
            int line = row ? m / 2 : (m - 6) / 2;
            // A row is dragged by its column-1 tile, and a column by its row-1 tile.
            UnicornPiece tile = row ? At(line, 1) : At(1, line);
            // The drag moves 0.3 per frame: 13 steps carry a row 3.9 of its 4.5 cell width, and 9
            // steps carry a column 2.7 of 2.95. Even m moves toward +x or -z, which is right or
            // down on screen.
            Vector3 step = (row ? new Vector3(1f, 0f, 0f) : new Vector3(0f, 0f, -1f)) * (m % 2 == 0 ? 0.3f : -0.3f);
            Vector3 from = tile.transform.position;
            Player.PointerDown(Camera.main.WorldToScreenPoint(from));
            Player.Frame();
            for (int k = 1; k <= (row ? 13 : 9); k++)
            {
                Player.PointerMove(Camera.main.WorldToScreenPoint(from + step * k));
                Player.Frame();
            }
            Player.Run(hold);
            Player.PointerUp();
            // Half a second after release lets the line settle before the next Read.
            Player.Run(0.5f);
        }

        [Fact]
        public void ShuffledBoardIsSolvedBySlidingRowsAndColumns()
        {
            GameManager game = PlayLevel("puzzle_unicorn", Board);
            difficulty.resetPuzzle(1);
            difficulty.resetTimer(120);
            puzzle.randomiseBoard(8);
            int board = Read();
            Assert.NotEqual(0, board);
            Slide(6);
            // Checks that Apply matches the game's column-0 slide before Solve's moves are relied
            // on.
            Assert.Equal(Apply(board, 6), Read());
            foreach (int m in Solve(Read()))
                Slide(m);
            Assert.Equal(0, Read());
            AssertWon(game, "puzzle_unicorn", 40, 1);
        }

        [Fact]
        public void CountdownRunningOutFailsAndStopsTheSlides()
        {
            GameManager game = PlayLevel("puzzle_unicorn", Board);
            difficulty.resetPuzzle(0);
            difficulty.resetTimer(5);
            puzzle.randomiseBoard(8);
            Player.Run(5f);
            int board = Read();
            // Five seconds have run, so the countdown has ended and this slide must leave the
            // board unchanged.
            Slide(0);
            Assert.Equal(board, Read());
            AssertLost(game);
        }

        [Fact]
        public void ARowHeldWhenTheCountdownEndsSnapsIntoPlaceOnRelease()
        {
            GameManager game = PlayLevel("puzzle_unicorn", Board);
            difficulty.resetPuzzle(0);
            difficulty.resetTimer(1);
            Slide(0, 1f);
            Assert.Empty(Player.Errors);
            // The board starts at 0 here. The release still completes the held slide, giving
            // Apply(0, 0) = 2, with cell 0 mirrored.
            Assert.Equal(Apply(0, 0), Read());
            AssertLost(game);
        }
    }
}
