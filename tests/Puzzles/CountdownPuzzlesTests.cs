// Puzzles against the clock, whose difficulty buttons (SelectDifficulty) the scene wires to
// resetPuzzle(difficulty), resetTimer(seconds) and the puzzle's randomiseBoard(moves): new 14/15
// (puzzle_new1415) and primary colours (puzzle_primarycolours).
using System.Collections.Generic;
using System.Linq;
using Game.Tests.Support;
using UnityEngine;
using Xunit;
using static Game.Tests.Puzzles.MousePuzzles;

namespace Game.Tests.Puzzles
{
    public class CountdownPuzzlesTests : GameTest
    {
        private const float Cell = 2.95f;

        private static SelectDifficulty Difficulty()
        {
            SelectDifficulty select = new GameObject("SelectDifficulty").AddComponent<SelectDifficulty>();
            select._Canvas = PuzzleScene.Object("Canvas", Vector3.zero, select.gameObject);
            select._timerText = new GameObject("Timer").AddComponent<TMPro.TextMeshProUGUI>();
            select.timerBlip = new AudioClip("blip", 0.1f);
            return select;
        }

        // The easy button: difficulty 0, the given seconds, a one-move shuffle.
        private static void PressEasy(int seconds)
        {
            SelectDifficulty select = Object.FindObjectOfType<SelectDifficulty>();
            select.resetPuzzle(0);
            select.resetTimer(seconds);
            GameObject.Find("puzzle").SendMessage("randomiseBoard", 1);
        }

        // ---- New 14/15: 3 rows x 5 columns of numbered pieces on the y = 0 plane, with the wrap-round
        // pieces beyond each end of every row and column (31 in all), seen from above.
        private static void New1415Scene()
        {
            TopDown(7f);
            GameObject puzzle = new GameObject("puzzle");
            puzzle.AddComponent<AudioSource>();
            New1415Puzzle board = puzzle.AddComponent<New1415Puzzle>();
            board.victoryEffect = Particles("victory");
            board.frameLayer = 1 << 8;
            board._selectDifficulty = Difficulty();
            GameObject root = new GameObject("board");
            for (int r = 1; r >= -1; r--)
                for (int c = -3; c <= 3; c++)
                    Piece(root, r, c, Number(r, c > 2 ? -2 : c < -2 ? 2 : c));
            for (int c = -2; c <= 2; c++)
            {
                Piece(root, 2, c, Number(-1, c));
                Piece(root, -2, c, Number(1, c));
            }
        }

        private static int Number(int row, int column)
        {
            return (1 - row) * 5 + column + 3;
        }

        private static void Piece(GameObject root, int row, int column, int number)
        {
            GameObject piece = PuzzleScene.Box("piece", new Vector3(column * Cell, 0f, row * Cell), root);
            piece.GetComponent<BoxCollider>().size = new Vector3(2.9f, 1f, 2.9f);
            piece.AddComponent<New1415Piece>();
            PuzzleScene.Object("Number", piece.transform.position, piece).AddComponent<TextMesh>().text = number.ToString();
        }

        // The numbers shown on the board, top row first.
        private static int[] Board()
        {
            New1415Piece[] pieces = (New1415Piece[])Object.FindObjectsOfType(typeof(New1415Piece));
            var numbers = new int[15];
            for (int i = 0; i < 15; i++)
            {
                Vector3 at = new Vector3((i % 5 - 2) * Cell, 0f, (1 - i / 5) * Cell);
                numbers[i] = pieces.Single(p => (p.transform.position - at).magnitude < 0.1f).GetNumber();
            }
            return numbers;
        }

        // A move is a row (0..2, top first) slid left (-1) or right (+1), or a column (3..7) slid
        // down (-1) or up (+1).
        private static int[] Apply(int[] b, int line, int dir)
        {
            var n = new int[15];
            for (int i = 0; i < 15; i++)
            {
                int r = i / 5, c = i % 5;
                bool moved = line < 3 ? r == line : c == line - 3;
                int from = !moved ? i : line < 3 ? r * 5 + (c + 5 - dir) % 5 : (r + 3 + dir) % 3 * 5 + c;
                n[i] = b[from];
            }
            return n;
        }

        private static List<(int line, int dir)> Solve(int[] start)
        {
            string goal = string.Join(",", Enumerable.Range(1, 15));
            var seen = new Dictionary<string, List<(int, int)>> { [string.Join(",", start)] = new List<(int, int)>() };
            var queue = new Queue<int[]>();
            queue.Enqueue(start);
            while (queue.Count > 0)
            {
                int[] b = queue.Dequeue();
                List<(int, int)> path = seen[string.Join(",", b)];
                if (string.Join(",", b) == goal)
                    return path;
                for (int line = 0; line < 8; line++)
                    foreach (int dir in new[] { -1, 1 })
                    {
                        int[] n = Apply(b, line, dir);
                        string key = string.Join(",", n);
                        if (!seen.ContainsKey(key))
                        {
                            seen[key] = new List<(int, int)>(path) { (line, dir) };
                            queue.Enqueue(n);
                        }
                    }
            }
            return null;
        }

        // Drags a row or column one cell: 0.3 to choose the direction, then exactly one cell in small steps.
        private static void Slide(int line, int dir)
        {
            Vector3 from = line < 3 ? new Vector3(0f, 0.5f, (1 - line) * Cell) : new Vector3((line - 5) * Cell, 0.5f, 0f);
            Vector3 way = line < 3 ? new Vector3(dir, 0f, 0f) : Vector3.forward * dir;
            Player.PointerDown(At(from));
            Player.Frame();
            MoveTo(from, from + way * 0.3f, 1, 0);
            MoveTo(from + way * 0.3f, from + way * (0.3f + Cell), 10, 0);
            Player.PointerUp();
            Player.Frame();
            Player.Run(0.6f);
        }

        [Fact]
        public void New1415_SlidingTheShuffledRowsAndColumnsBackInOrderWins()
        {
            GameManager game = PlayLevel("puzzle_new1415", New1415Scene);
            PressEasy(120);
            int[] shuffled = Board();
            List<(int line, int dir)> moves = Solve(shuffled);
            Assert.NotNull(moves);
            // A shuffle can leave the board in order; the player then slides a row away and back.
            if (moves.Count == 0)
                moves.AddRange(new[] { (0, 1), (0, -1) });
            int[] expected = shuffled;
            foreach ((int line, int dir) in moves)
            {
                Slide(line, dir);
                expected = Apply(expected, line, dir);
                Assert.Equal(expected, Board());
            }
            Assert.Equal(Enumerable.Range(1, 15), Board());
            AssertWon(game, "puzzle_new1415");
        }

        [Fact]
        public void New1415_TheBoardWaitsForADifficultyAndTheEndOfTheCountdownFails()
        {
            GameManager game = PlayLevel("puzzle_new1415", New1415Scene);
            Slide(0, 1);
            Assert.Equal(Enumerable.Range(1, 15), Board());
            PressEasy(3);
            Player.Run(3.1f);
            int[] shuffled = Board();
            Slide(0, 1);
            Assert.Equal(shuffled, Board());
            AssertLost(game);
            Assert.Empty(Player.Errors);
        }

        // ---- Primary colours: three circles of six pieces round RotationAxis0..2, each turned in
        // 60-degree steps by dragging a piece round its centre.
        private static readonly Vector3[] Centres = { new Vector3(-2.2f, 0f, 0f), Vector3.zero, new Vector3(2.2f, 0f, 0f) };

        private static void PrimaryColoursScene()
        {
            Camera(new Vector3(0f, 0f, -10f), Vector3.zero, 3f);
            PrimaryColourPuzzleSolver solver = new GameObject("puzzle").AddComponent<PrimaryColourPuzzleSolver>();
            solver._selectDifficulty = Difficulty();
            for (int j = 0; j < 3; j++)
            {
                PuzzleScene.Object("RotationAxis" + j, Centres[j]);
                for (int k = 0; k < 6; k++)
                {
                    GameObject piece = PuzzleScene.Box("piece" + j + k, Centres[j] + Round(30f + 60f * k));
                    piece.transform.localScale = Vector3.one * 0.3f;
                    piece.AddComponent<PrimaryColourPiece>();
                }
            }
        }

        private static Vector3 Round(float degrees)
        {
            double a = degrees * System.Math.PI / 180.0;
            return new Vector3((float)System.Math.Cos(a), (float)System.Math.Sin(a), 0f) * 0.6f;
        }

        // How far circle j stands turned from its start, in degrees.
        private static float Turned(int j)
        {
            Vector3 d = GameObject.Find("piece" + j + "0").transform.position - Centres[j];
            return Mathf.DeltaAngle(30f, (float)(System.Math.Atan2(d.y, d.x) * 180.0 / System.Math.PI));
        }

        // Drags circle j's first piece round the circle's centre by the given degrees and lets it snap.
        private static void Turn(int j, float degrees)
        {
            float start = 30f + Turned(j);
            Player.PointerDown(At(Centres[j] + Round(start)));
            Player.Frame();
            for (int i = 1; i <= 10; i++)
            {
                Player.PointerMove(At(Centres[j] + Round(start + degrees * i / 10f)));
                Player.Frame();
            }
            Player.PointerUp();
            Player.Frame();
            Player.Run(0.5f);
        }

        // The last circle is turned back with under a second left: the win stays won.
        [Fact]
        public void PrimaryColours_TurningEachShuffledCircleBackWins()
        {
            GameManager game = PlayLevel("puzzle_primarycolours", PrimaryColoursScene);
            PressEasy(5);
            for (int j = 0; j < 3; j++)
                Assert.Equal(60f, Mathf.Abs(Turned(j)), 2);
            for (int j = 0; j < 3; j++)
            {
                while (j == 2 && Object.FindObjectOfType<SelectDifficulty>()._timerText.text != "0:01")
                    Player.Frame();
                float back = -Turned(j);
                Turn(j, back + Mathf.Sign(back) * 10f);
                Assert.Equal(0f, Turned(j), 2);
            }
            AssertWon(game, "puzzle_primarycolours");
        }
    }
}
