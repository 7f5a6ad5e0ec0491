// Puzzles played by tapping: pig pen (puzzle35_pigpen), pot of gold (puzzle29_potofgold) and pets
// (puzzle_pets, with its balance whose plates are dragged onto the trays).
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;
using static Game.Tests.Puzzles.MousePuzzles;

namespace Game.Tests.Puzzles
{
    public class TapPuzzlesTests : GameTest
    {
        // ---- Pig pen: 8 x 8 pens "penSquare" + row + column (row 1 at the bottom), fences under pens
        // 48, 44 and 65, the pig outside the gate at pen 48.
        private static void PigpenScene()
        {
            Camera(new Vector3(0f, 0f, -10f), Vector3.zero, 5f);
            PigpenSolver solver = new GameObject("puzzle").AddComponent<PigpenSolver>();
            solver.penSquare = new Material("pen");
            solver.penSquareSelectable = new Material("selectable");
            solver.penSquareVisited = new Material("visited");
            solver.victoryFanfare = Particles("fanfare");
            for (int row = 1; row <= 8; row++)
                for (int column = 1; column <= 8; column++)
                {
                    GameObject pen = PuzzleScene.Box("penSquare" + row + column, new Vector3(column - 4.5f, row - 4.5f, 0f));
                    pen.transform.localScale = new Vector3(0.95f, 0.95f, 0.2f);
                    pen.AddComponent<PigpenSquare>().isFenced = pen.name == "penSquare48" || pen.name == "penSquare44" || pen.name == "penSquare65";
                }
            PuzzleScene.Object("pig", new Vector3(4.7f, -0.5f, -1f));
        }

        private static void Pen(int square)
        {
            Tap(GameObject.Find("penSquare" + square));
        }

        private static Vector3 Pig()
        {
            return GameObject.Find("pig").transform.position;
        }

        private static Vector3 PenAt(int square)
        {
            return GameObject.Find("penSquare" + square).transform.position;
        }

        [Fact]
        public void Pigpen_EveryPenOnceFromTheGateToPen38Wins()
        {
            int[] path =
            {
                48, 58, 68, 78, 88, 87, 86, 85, 84, 83, 82, 81, 71, 72, 73, 74, 75, 76, 77, 67, 66, 65, 64, 63, 62, 61,
                51, 52, 53, 54, 55, 56, 57, 47, 46, 45, 44, 43, 42, 41, 31, 21, 11, 12, 22, 32, 33, 23, 13, 14, 24, 34,
                35, 25, 15, 16, 26, 36, 37, 27, 17, 18, 28, 38,
            };
            GameManager game = PlayLevel("puzzle35_pigpen", PigpenScene);
            foreach (int square in path)
                Pen(square);
            Assert.Equal(PenAt(38), Pig());
            AssertWon(game, "puzzle35_pigpen");
        }

        [Fact]
        public void Pigpen_ThePigStepsOnlyToOpenNeighboursAndStepsBackFromTheLastPen()
        {
            GameManager game = PlayLevel("puzzle35_pigpen", PigpenScene);
            Vector3 gate = Pig();
            Pen(47);
            Assert.Equal(gate, Pig());
            Pen(48);
            Pen(38);
            Assert.Equal(PenAt(48), Pig());
            Pen(47);
            Pen(37);
            Pen(38);
            Assert.Equal(PenAt(38), Pig());
            Pen(47);
            Assert.Equal(PenAt(38), Pig());
            Pen(38);
            Assert.Equal(PenAt(37), Pig());
            Pen(37);
            Pen(47);
            Pen(48);
            Assert.Equal(gate, Pig());
            Pen(48);
            Assert.Equal(PenAt(48), Pig());
            Assert.Empty(Player.Errors);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
        }

        // ---- Pot of gold: platforms P0..P2, the five bands B1 (smallest, on top) to B5 on P0, each band
        // with a left and a right arrow at its ends; the hint popup #_#Hint1 whose close button starts
        // the replay of its moves.
        private static void RainbowScene(List<RainbowPuzzlePlayer.RainbowMove> hint)
        {
            Camera(new Vector3(0f, 0f, -10f), Vector3.zero, 5.5f);
            RainbowSolver solver = new GameObject("puzzle").AddComponent<RainbowSolver>();
            solver.victoryEffect = Particles("victory");
            var platforms = new GameObject[3];
            for (int i = 0; i < 3; i++)
                platforms[i] = PuzzleScene.Object("P" + i, new Vector3((i - 1) * 4.5f, -2f, 0f));
            foreach (GameObject p in platforms)
                p.AddComponent<RainbowPlatform>();
            for (int k = 1; k <= 5; k++)
            {
                GameObject band = PuzzleScene.Object("B" + k, platforms[0].transform.position, platforms[0]);
                band.AddComponent<RainbowBand>().size = k;
                Arrow(band, "Left", -1, k);
                Arrow(band, "Right", 1, k);
            }
            GameObject player = new GameObject("HintPlayer");
            RainbowPuzzlePlayer replay = player.AddComponent<RainbowPuzzlePlayer>();
            replay._solver = solver;
            replay._moves = hint;

            var popup = new GameObject("#_#Hint1");
            popup.layer = 5;
            popup.transform.position = new Vector3(0f, 8000f, 0f);
            popup.AddComponent<UIPuzzleHint>()._player = replay;
            GameObject root = PuzzleScene.Object("Root", popup.transform.position, popup);
            PuzzleScene.Object("#_#Title_#_#Hint1", popup.transform.position, root).SetActive(false);
            GameObject close = PuzzleScene.Box("Close", popup.transform.position, PuzzleScene.Object("Panel", popup.transform.position, root));
            close.GetComponent<BoxCollider>().size = new Vector3(100f, 50f, 10f);
            close.AddComponent<UIPuzzleHintCloseButton>();
            GameObject cam = PuzzleScene.Object("Camera", popup.transform.position + new Vector3(0f, 0f, -100f), popup);
            Camera camera = cam.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = Screen.height / 2f;
            camera.depth = 5f;
            camera.cullingMask = 1 << 5;
            root.layer = close.layer = cam.layer = 5;
            root.SetActive(false);
            cam.SetActive(false);
        }

        private static void Arrow(GameObject band, string name, int direction, int size)
        {
            Vector3 at = band.transform.position + new Vector3(direction * (0.3f + 0.35f * size), 0.35f * size, -0.5f);
            GameObject arrow = PuzzleScene.Box(name, at, band);
            arrow.transform.localScale = Vector3.one * 0.3f;
            RainbowButton button = arrow.AddComponent<RainbowButton>();
            button.target = band.GetComponent<RainbowBand>();
            button.direction = direction;
        }

        // The moves that take n bands from one end platform to the other, one platform at a time.
        private static void Tower(int n, int from, int to, List<(int band, int direction)> moves)
        {
            if (n == 0)
                return;
            int step = (to - from) / 2;
            Tower(n - 1, from, to, moves);
            moves.Add((n, step));
            Tower(n - 1, to, from, moves);
            moves.Add((n, step));
            Tower(n - 1, from, to, moves);
        }

        private static List<(int band, int direction)> Solution()
        {
            var moves = new List<(int band, int direction)>();
            Tower(5, 0, 2, moves);
            return moves;
        }

        private static void Press(int band, int direction)
        {
            Tap(GameObject.Find("B" + band).transform.Find(direction < 0 ? "Left" : "Right").gameObject);
        }

        private static string PlatformOf(int band)
        {
            return GameObject.Find("B" + band).transform.parent.name;
        }

        [Fact]
        public void PotOfGold_TheWholeRainbowMovedToTheLastPlatformWins()
        {
            GameManager game = PlayLevel("puzzle29_potofgold", () => RainbowScene(new List<RainbowPuzzlePlayer.RainbowMove>()));
            List<(int band, int direction)> moves = Solution();
            Assert.Equal(242, moves.Count);
            foreach ((int band, int direction) in moves)
                Press(band, direction);
            for (int k = 1; k <= 5; k++)
                Assert.Equal("P2", PlatformOf(k));
            AssertWon(game, "puzzle29_potofgold");
        }

        [Fact]
        public void PotOfGold_OnlyATopBandMovesAndNeverOntoASmallerOne()
        {
            GameManager game = PlayLevel("puzzle29_potofgold", () => RainbowScene(new List<RainbowPuzzlePlayer.RainbowMove>()));
            Press(2, 1);
            Assert.Equal("P0", PlatformOf(2));
            Press(1, -1);
            Assert.Equal("P0", PlatformOf(1));
            Press(1, 1);
            Assert.Equal("P1", PlatformOf(1));
            Press(2, 1);
            Assert.Equal("P0", PlatformOf(2));
            Press(1, 1);
            Press(1, 1);
            Assert.Equal("P2", PlatformOf(1));
            Press(2, 1);
            Assert.Equal("P1", PlatformOf(2));
            Press(2, 1);
            Assert.Equal("P1", PlatformOf(2));
            Assert.Empty(Player.Errors);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
        }

        [Fact]
        public void PotOfGold_ClosingTheHintReplaysItsMovesOneEveryOneAndAHalfSeconds()
        {
            var hint = new List<RainbowPuzzlePlayer.RainbowMove>();
            GameManager game = PlayLevel("puzzle29_potofgold", () => RainbowScene(hint));
            foreach ((int band, int direction) in Solution().GetRange(0, 4))
                hint.Add(new RainbowPuzzlePlayer.RainbowMove { band = GameObject.Find("B" + band).GetComponent<RainbowBand>(), direction = direction });
            // The hint screen shows the bought hint (the options and hint screens are not in the host).
            GameObject.Find("#_#Hint1").GetComponent<UIPuzzleHint>().Show();
            Player.Frame();
            Tap(GameObject.Find("#_#Hint1/Root/Panel/Close"));
            Assert.True(RainbowPuzzlePlayer.RAINBOW_PLAYBACK);
            Assert.Equal("P1", PlatformOf(1));
            Player.Run(1.4f, 0.1f);
            Assert.Equal("P1", PlatformOf(1));
            Player.Run(0.2f, 0.1f);
            Assert.Equal("P2", PlatformOf(1));
            Player.Run(5f, 0.1f);
            Assert.False(RainbowPuzzlePlayer.RAINBOW_PLAYBACK);
            Assert.Equal(new[] { "P1", "P1", "P0" }, new[] { PlatformOf(1), PlatformOf(2), PlatformOf(3) });
            Assert.Empty(Player.Errors);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
        }

        // ---- Pets: the answer (starting at 1) with +1, -1 and submit buttons, 5 the right answer; the
        // balance with its bar, two trays and the kitten (5) and bird (1) plates.
        private static void PetsScene()
        {
            Camera(new Vector3(0f, 0f, -10f), Vector3.zero, 5f);
            PetsPuzzle puzzle = new GameObject("puzzle").AddComponent<PetsPuzzle>();
            puzzle.victoryEffect = Particles("victory");
            puzzle.correctAnswer = 5;
            puzzle.answerText = new GameObject("Answer").AddComponent<TextMesh>();
            PetsButton("Plus", -2f, 1, false);
            PetsButton("Minus", 0f, -1, false);
            PetsButton("Submit", 2f, 0, true);

            Scale_Bar bar = PuzzleScene.Object("Bar", new Vector3(0f, 1f, 0f)).AddComponent<Scale_Bar>();
            bar.anchor_left = PuzzleScene.Object("AnchorL", new Vector3(-2f, 1f, 0f), bar.gameObject).transform;
            bar.anchor_right = PuzzleScene.Object("AnchorR", new Vector3(2f, 1f, 0f), bar.gameObject).transform;
            bar.tray_left = Tray("TrayL", bar.anchor_left.position, bar);
            bar.tray_right = Tray("TrayR", bar.anchor_right.position, bar);
            Plate("Kitten", 5, new Vector3(-4.5f, -1.5f, 0f));
            Plate("Bird", 1, new Vector3(4.5f, -1.5f, 0f));
        }

        private static void PetsButton(string name, float x, int amount, bool submit)
        {
            PetsPuzzleButton button = PuzzleScene.Box(name, new Vector3(x, -3.8f, 0f)).AddComponent<PetsPuzzleButton>();
            button.answerAmount = amount;
            button.isSubmitButton = submit;
        }

        // A tray's trigger reaches forward to where a lifted plate is carried (z = -3); a plate rests
        // on the tray's anchor above it.
        private static Scale_Tray Tray(string name, Vector3 position, Scale_Bar bar)
        {
            GameObject go = PuzzleScene.Object(name, position);
            BoxCollider trigger = go.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.center = new Vector3(0f, 0f, -3f);
            trigger.size = new Vector3(1.5f, 1f, 1f);
            Scale_Tray tray = go.AddComponent<Scale_Tray>();
            tray._bar = bar;
            tray._anchor = PuzzleScene.Object(name + "Rest", position + new Vector3(0f, 1.2f, 0f), go).transform;
            return tray;
        }

        private static void Plate(string name, int weight, Vector3 home)
        {
            GameObject go = PuzzleScene.Box(name, home);
            go.transform.localScale = Vector3.one * 0.8f;
            Rigidbody body = go.AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.useGravity = false;
            Scale_Plate plate = go.AddComponent<Scale_Plate>();
            plate._weight = weight;
            plate._anchor = PuzzleScene.Object(name + "Home", home).transform;
        }

        private static void Press(string button, int times = 1)
        {
            for (int i = 0; i < times; i++)
                Tap(GameObject.Find(button));
        }

        private static void PutOnTray(string plate, string tray)
        {
            Drag(GameObject.Find(plate).transform.position, GameObject.Find(tray).transform.position);
            Player.Run(0.2f);
        }

        private static void AssertOn(string plate, string anchor)
        {
            Assert.True((GameObject.Find(plate).transform.position - GameObject.Find(anchor).transform.position).magnitude < 0.01f);
        }

        [Fact]
        public void Pets_WeighingThePetsAndAnsweringFiveWins()
        {
            GameManager game = PlayLevel("puzzle_pets", PetsScene);
            PutOnTray("Kitten", "TrayL");
            PutOnTray("Bird", "TrayR");
            Player.Run(5f);
            Assert.InRange(GameObject.Find("Bar").transform.eulerAngles.z, 25f, 30.5f);
            AssertOn("Kitten", "TrayLRest");
            AssertOn("Bird", "TrayRRest");
            Press("Plus", 4);
            Assert.Equal("5", GameObject.Find("Answer").GetComponent<TextMesh>().text);
            Press("Submit");
            Player.Run(1f);
            AssertWon(game, "puzzle_pets");
        }

        [Fact]
        public void Pets_AWrongAnswerFails()
        {
            GameManager game = PlayLevel("puzzle_pets", PetsScene);
            Press("Plus", 5);
            Press("Submit");
            AssertLost(game);
        }

        [Fact]
        public void Pets_TheAnswerStaysAtLeastOneAndASecondPlateSendsTheFirstHome()
        {
            GameManager game = PlayLevel("puzzle_pets", PetsScene);
            Press("Minus", 2);
            Assert.Equal("1", GameObject.Find("Answer").GetComponent<TextMesh>().text);
            PutOnTray("Bird", "TrayL");
            PutOnTray("Kitten", "TrayL");
            Player.Run(0.5f);
            AssertOn("Kitten", "TrayLRest");
            AssertOn("Bird", "BirdHome");
            Assert.Empty(Player.Errors);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
        }
    }
}
