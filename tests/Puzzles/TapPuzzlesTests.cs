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
            // Pens are named "penSquare" + row + column. For example, row 4, column 8 is
            // "penSquare48" at (3.5, -0.5); the pig at (4.7, -0.5) starts just right of it,
            // outside the gate. Row 1 lies at y -3.5, the bottom.
            for (int row = 1; row <= 8; row++)
                for (int column = 1; column <= 8; column++)
                {
                    GameObject pen = PuzzleScene.Box("penSquare" + row + column, new Vector3(column - 4.5f, row - 4.5f, 0f));
                    pen.transform.localScale = new Vector3(0.95f, 0.95f, 0.2f);
                    // Only these three pens get isFenced, matched by name.
                    pen.AddComponent<PigpenSquare>().isFenced = pen.name == "penSquare48" || pen.name == "penSquare44" || pen.name == "penSquare65";
                }
            PuzzleScene.Object("pig", new Vector3(4.7f, -0.5f, -1f));
        }

        private static Vector3 PenAt(int square)
        {
            return GameObject.Find("penSquare" + square).transform.position;
        }

        [Fact]
        public void Pigpen_EveryPenOnceFromTheGateToPen38Wins()
        {
            // 64 entries cover every pen exactly once, from the gate pen 48 to 38, each step one
            // row or one column. The path passes through the fenced pens 48, 44 and 65, leaving
            // each one sideways or upward, never downward.
            int[] path =
            {
                48, 58, 68, 78, 88, 87, 86, 85, 84, 83, 82, 81, 71, 72, 73, 74, 75, 76, 77, 67, 66, 65, 64, 63, 62, 61,
                51, 52, 53, 54, 55, 56, 57, 47, 46, 45, 44, 43, 42, 41, 31, 21, 11, 12, 22, 32, 33, 23, 13, 14, 24, 34,
                35, 25, 15, 16, 26, 36, 37, 27, 17, 18, 28, 38,
            };
            GameManager game = PlayLevel("puzzle35_pigpen", PigpenScene);
            PigAfter(38, path);
            AssertWon(game, "puzzle35_pigpen");
        }

        // Presses the pens in turn; the pig then stands on the given pen (0: at the gate).
        private static void PigAfter(int pen, params int[] pens)
        {
            foreach (int square in pens)
                Tap(GameObject.Find("penSquare" + square));
            // Pen 0 stands for the pig's starting spot, the same position PigpenScene gives it.
            Assert.Equal(pen == 0 ? new Vector3(4.7f, -0.5f, -1f) : PenAt(pen), GameObject.Find("pig").transform.position);
        }

        [Fact]
        public void Pigpen_ThePigStepsOnlyToOpenNeighboursAndStepsBackFromTheLastPen()
        {
            GameManager game = PlayLevel("puzzle35_pigpen", PigpenScene);
            // Trace: 47 is not next to the gate, so the pig stays outside. After 48, the move down
            // to 38 is refused, since 48 is fenced. The route 47, 37, 38 is taken; 47 is diagonal
            // from 38 and refused. Tapping 38, the pen the pig stands on, steps it back to 37, and
            // 37, 47, 48 keep stepping it back to the gate.
            PigAfter(0, 47);
            PigAfter(48, 48, 38);
            PigAfter(38, 47, 37, 38);
            PigAfter(38, 47);
            PigAfter(37, 38);
            PigAfter(0, 37, 47, 48);
            AssertStillPlaying(game);
        }

        // ---- Pot of gold: platforms P0..P2, the five bands B1 (smallest, on top) to B5 on P0, each band
        // with a left and a right arrow at its ends; the hint popup #_#Hint1 whose close button starts
        // the replay of the hint's moves (the first four of the answer).
        private static void RainbowScene()
        {
            // The three platforms sit at x -4.5, 0 and 4.5 and are named P0 to P2. Every band
            // starts parented to P0, so PlatformOf reads a band's platform from its parent's name.
            Camera(new Vector3(0f, 0f, -10f), Vector3.zero, 5.5f);
            RainbowSolver solver = new GameObject("puzzle").AddComponent<RainbowSolver>();
            solver.victoryEffect = Particles("victory");
            // Index 0 stays empty, so bands[k] is the band of size k.
            var bands = new RainbowBand[6];
            for (int i = 0; i < 3; i++)
                PuzzleScene.Object("P" + i, new Vector3((i - 1) * 4.5f, -2f, 0f)).AddComponent<RainbowPlatform>();
            for (int k = 1; k <= 5; k++)
            {
                bands[k] = PuzzleScene.Object("B" + k, new Vector3(-4.5f, -2f, 0f), GameObject.Find("P0")).AddComponent<RainbowBand>();
                bands[k].size = k;
                foreach (int direction in new[] { -1, 1 })
                {
                    // Arrows reach farther out and higher as bands widen. For example, band 5's
                    // right arrow: 0.3 + 0.35·5 = 2.05, so x = -4.5 + 2.05 = -2.45 and y = 1.75 -
                    // 2 = -0.25.
                    Vector3 at = new Vector3(-4.5f + direction * (0.3f + 0.35f * k), 0.35f * k - 2f, -0.5f);
                    GameObject arrow = PuzzleScene.Box(direction < 0 ? "Left" : "Right", at, bands[k].gameObject);
                    arrow.transform.localScale = Vector3.one * 0.3f;
                    RainbowButton button = arrow.AddComponent<RainbowButton>();
                    button.target = bands[k];
                    button.direction = direction;
                }
            }
            RainbowPuzzlePlayer replay = new GameObject("HintPlayer").AddComponent<RainbowPuzzlePlayer>();
            replay._solver = solver;
            // The replay gets the first four moves of Solution: (1,+1), (1,+1), (2,+1), (1,-1),
            // with band numbers mapped to the band components.
            replay._moves = Solution().GetRange(0, 4).ConvertAll(m => new RainbowPuzzlePlayer.RainbowMove { band = bands[m.band], direction = m.direction });

            // The popup sits far from the puzzle, on layer 5. Its own orthographic camera, half
            // the screen height in size, draws at depth 5 and culls everything but layer 5 (1 << 5
            // = 32), so the 100 x 50 Close box can be tapped. Root and camera start inactive, so
            // the test calls Show first.
            Vector3 far = new Vector3(0f, 8000f, 0f);
            GameObject popup = PuzzleScene.Object("#_#Hint1", far);
            popup.AddComponent<UIPuzzleHint>()._player = replay;
            GameObject root = PuzzleScene.Object("Root", far, popup);
            PuzzleScene.Object("#_#Title_#_#Hint1", far, root).SetActive(false);
            GameObject close = PuzzleScene.Box("Close", far, PuzzleScene.Object("Panel", far, root));
            close.transform.localScale = new Vector3(100f, 50f, 10f);
            close.AddComponent<UIPuzzleHintCloseButton>();
            GameObject cam = PuzzleScene.Object("Camera", far - new Vector3(0f, 0f, 100f), popup);
            Camera camera = cam.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = Screen.height / 2f;
            camera.depth = 5f;
            camera.cullingMask = 1 << 5;
            popup.layer = root.layer = close.layer = cam.layer = 5;
            root.SetActive(false);
            cam.SetActive(false);
        }

        // The moves that take n bands from one end platform to the other, one platform at a time.
        private static void Tower(int n, int from, int to, List<(int band, int direction)> moves)
        {
            // Moves n bands from one end to the other while only ever stepping one platform at a
            // time. The n-1 smaller bands go to the far end, band n steps to the middle, the
            // smaller bands come back, band n steps on, and the smaller bands go over again. Moves
            // T(n) = 3·T(n-1) + 2, so 2, 8, 26, 80, 242 for n = 1 to 5.
            if (n == 0)
                return;
            Tower(n - 1, from, to, moves);
            // Only end platforms 0 and 2 are passed in, so (to - from) / 2 is +1 or -1, the arrow
            // side: (2 - 0) / 2 = 1.
            moves.Add((n, (to - from) / 2));
            Tower(n - 1, to, from, moves);
            moves.Add((n, (to - from) / 2));
            Tower(n - 1, from, to, moves);
        }

        private static List<(int band, int direction)> Solution()
        {
            var moves = new List<(int band, int direction)>();
            Tower(5, 0, 2, moves);
            return moves;
        }

        private static string PlatformOf(int band)
        {
            return GameObject.Find("B" + band).transform.parent.name;
        }

        // Taps the band's arrow; the band then stands on the given platform.
        private static void After(int band, int direction, string platform)
        {
            Tap(GameObject.Find("B" + band).transform.Find(direction < 0 ? "Left" : "Right").gameObject);
            Assert.Equal(platform, PlatformOf(band));
        }

        [Fact]
        public void PotOfGold_TheWholeRainbowMovedToTheLastPlatformWins()
        {
            GameManager game = PlayLevel("puzzle29_potofgold", RainbowScene);
            List<(int band, int direction)> moves = Solution();
            Assert.Equal(242, moves.Count);
            for (int i = 0; i < moves.Count; i++)
                After(moves[i].band, moves[i].direction, PlatformOf(moves[i].band) == "P1" ? "P" + (1 + moves[i].direction) : "P1");
            AssertWon(game, "puzzle29_potofgold");
        }

        [Fact]
        public void PotOfGold_OnlyATopBandMovesAndNeverOntoASmallerOne()
        {
            GameManager game = PlayLevel("puzzle29_potofgold", RainbowScene);
            // Band 2 lies under band 1, and band 1 has no platform to its left, so both stay put.
            // Band 1 goes to P1, and band 2 may not land on it. Band 1 then goes on to P2, band 2
            // reaches the now empty P1, and its next step, onto band 1 on P2, is refused.
            After(2, 1, "P0");
            After(1, -1, "P0");
            After(1, 1, "P1");
            After(2, 1, "P0");
            After(1, 1, "P2");
            After(2, 1, "P1");
            After(2, 1, "P1");
            AssertStillPlaying(game);
        }

        [Fact]
        public void PotOfGold_ClosingTheHintReplaysItsMovesOneEveryOneAndAHalfSeconds()
        {
            GameManager game = PlayLevel("puzzle29_potofgold", RainbowScene);
            // The hint screen shows the bought hint (the options and hint screens are not in the host).
            GameObject.Find("#_#Hint1").GetComponent<UIPuzzleHint>().Show();
            Player.Frame();
            // RAINBOW_PLAYBACK, a static flag, is raised by the replay. The first hint move, band
            // 1 to P1, happens at once, and later moves come every 1.5 s: at 1.4 s band 1 is still
            // on P1, and at 1.6 s it is on P2.
            Tap(GameObject.Find("#_#Hint1/Root/Panel/Close"));
            Assert.True(RainbowPuzzlePlayer.RAINBOW_PLAYBACK);
            Assert.Equal("P1", PlatformOf(1));
            Player.Run(1.4f, 0.1f);
            Assert.Equal("P1", PlatformOf(1));
            Player.Run(0.2f, 0.1f);
            Assert.Equal("P2", PlatformOf(1));
            Player.Run(5f, 0.1f);
            Assert.False(RainbowPuzzlePlayer.RAINBOW_PLAYBACK);
            // By 6.6 s all four moves have run (at 0, 1.5, 3 and 4.5 s): band 2 to P1 and then
            // band 1 back to P1, leaving band 3 on P0 and the puzzle unsolved.
            Assert.Equal(new[] { "P1", "P1", "P0" }, new[] { PlatformOf(1), PlatformOf(2), PlatformOf(3) });
            AssertStillPlaying(game);
        }

        // ---- Pets: the answer (starting at 1) with +1, -1 and submit buttons, 5 the right answer; the
        // balance with its bar, two trays and the kitten (5) and bird (1) plates.
        private static void PetsScene()
        {
            Camera(new Vector3(0f, 0f, -10f), Vector3.zero, 5f);
            PetsPuzzle puzzle = new GameObject("puzzle").AddComponent<PetsPuzzle>();
            puzzle.victoryEffect = Particles("victory");
            // The answer text starts at 1, so four Plus taps reach this value.
            puzzle.correctAnswer = 5;
            puzzle.answerText = new GameObject("Answer").AddComponent<TextMesh>();
            PetsButton("Plus", -2f, 1, false);
            PetsButton("Minus", 0f, -1, false);
            PetsButton("Submit", 2f, 0, true);

            // The bar's anchors sit 2 units either side at y 1, and each tray is placed at its
            // anchor's position.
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
            // The trigger spans z -3.5 to -2.5 in front of the tray, 1.5 wide and 1 high, which
            // catches a plate carried at z -3.
            trigger.center = new Vector3(0f, 0f, -3f);
            trigger.size = new Vector3(1.5f, 1f, 1f);
            Scale_Tray tray = go.AddComponent<Scale_Tray>();
            tray._bar = bar;
            // A plate dropped on the tray rests 1.2 above the tray, at this anchor.
            tray._anchor = PuzzleScene.Object(name + "Rest", position + new Vector3(0f, 1.2f, 0f), go).transform;
            return tray;
        }

        private static void Plate(string name, int weight, Vector3 home)
        {
            GameObject go = PuzzleScene.Box(name, home);
            go.transform.localScale = Vector3.one * 0.8f;
            Rigidbody body = go.AddComponent<Rigidbody>();
            // The plate is kinematic and has no gravity, so only scripts move it; its home anchor
            // is where it is sent back to.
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
            // 0.2 s gives the dropped plate time to move to the tray's rest anchor.
            Player.Run(0.2f);
        }

        private static void AssertOn(string plate, string anchor)
        {
            // Passes when the plate is within 0.01 units of the anchor.
            Assert.True((GameObject.Find(plate).transform.position - GameObject.Find(anchor).transform.position).magnitude < 0.01f);
        }

        [Fact]
        public void Pets_WeighingThePetsAndAnsweringFiveWins()
        {
            GameManager game = PlayLevel("puzzle_pets", PetsScene);
            PutOnTray("Kitten", "TrayL");
            PutOnTray("Bird", "TrayR");
            Player.Run(5f);
            // Kitten 5 against bird 1 tips the bar, and after five seconds its z angle is between
            // 25 and 30.5 degrees.
            Assert.InRange(GameObject.Find("Bar").transform.eulerAngles.z, 25f, 30.5f);
            AssertOn("Kitten", "TrayLRest");
            AssertOn("Bird", "TrayRRest");
            Press("Plus", 4);
            Assert.Equal("5", GameObject.Find("Answer").GetComponent<TextMesh>().text);
            Press("Submit");
            Player.Run(1f); // the complete screen comes 4 s after the answer, AssertWon waits 4 s
            AssertWon(game, "puzzle_pets");
        }

        [Fact]
        public void Pets_AWrongAnswerFails()
        {
            GameManager game = PlayLevel("puzzle_pets", PetsScene);
            // 1 + 5 = 6, not 5, so submitting loses.
            Press("Plus", 5);
            Press("Submit");
            AssertLost(game);
        }

        [Fact]
        public void Pets_TheAnswerStaysAtLeastOneAndASecondPlateSendsTheFirstHome()
        {
            GameManager game = PlayLevel("puzzle_pets", PetsScene);
            // Two Minus taps from 1 leave the answer at 1.
            Press("Minus", 2);
            Assert.Equal("1", GameObject.Find("Answer").GetComponent<TextMesh>().text);
            // A second plate dropped on the same tray takes the tray, and the bird goes back to
            // its home anchor.
            PutOnTray("Bird", "TrayL");
            PutOnTray("Kitten", "TrayL");
            Player.Run(0.5f);
            AssertOn("Kitten", "TrayLRest");
            AssertOn("Bird", "BirdHome");
            AssertStillPlaying(game);
        }

        // A plate resting on the tray whose trigger reaches forward too: the lifted plate touches it
        // after the tray's and still takes the tray.
        [Fact]
        public void Pets_APlateTouchingTheRestingPlatesTriggerStillTakesTheTray()
        {
            GameManager game = PlayLevel("puzzle_pets", PetsScene);
            PutOnTray("Bird", "TrayL");
            BoxCollider reach = GameObject.Find("Bird").AddComponent<BoxCollider>();
            reach.isTrigger = true;
            // The added trigger sits 3.75 in front of the resting bird, in the path of the kitten
            // being carried.
            reach.center = new Vector3(0f, 0f, -3.75f);
            Drag(GameObject.Find("Kitten").transform.position, GameObject.Find("TrayL").transform.position + new Vector3(0f, 0.6f, 0f));
            Player.Run(0.5f);
            AssertOn("Kitten", "TrayLRest");
            AssertOn("Bird", "BirdHome");
            AssertStillPlaying(game);
        }
    }
}
