// Puzzles where pieces are dragged into places: eight mice (puzzle17_mouse), prison (puzzle_prison)
// and seventeen horses (puzzle_17horses).
using System.Collections.Generic;
using System.Threading;
using Game.Tests.Support;
using UnityEngine;
using Xunit;
using static Game.Tests.Puzzles.MousePuzzles;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// The mice and horse tests check where a piece ends up after each drag, so each test shows
    /// which drops are taken and which send the piece back. The prison tests mostly check the final
    /// outcome.
    /// </summary>
    public class DragIntoPlaceTests : GameTest
    {
        // ---- Eight mice: an 8 x 8 floor of boxes on layer 16 ("box" + column + two-digit row), the cat
        // on box404, the board's frame (also layer 16) on the right, and eight mice on the left.
        private static readonly string[] MiceAnswer = { "box101", "box205", "box308", "box406", "box503", "box607", "box702", "box804" };

        private static void MiceScene()
        {
            Camera(new Vector3(0f, 0f, -10f), Vector3.zero, 5f);
            var solver = new GameObject("puzzle").AddComponent<MousePuzzleSolver>();
            solver._RedGlow = new GameObject("RedGlow");
            solver._RedGlow.SetActive(false);
            for (int c = 1; c <= 8; c++)
                for (int r = 1; r <= 8; r++)
                {
                    // The name joins the column to a zero-padded row, so column 3, row 8 gives
                    // "box308". Rows stop at 8, so the "0" always makes two digits. Centres run
                    // from -3.5 to 3.5, so the floor covers -4 to 4.
                    GameObject box = PuzzleScene.Box("box" + c + "0" + r, new Vector3(c - 4.5f, r - 4.5f, 0f));
                    box.layer = 16;
                    box.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 0.2f);
                    MouseGridBox grid = box.AddComponent<MouseGridBox>();
                    // The answer's rows by column are 1, 5, 8, 6, 3, 7, 2, 4. Column minus row (0,
                    // -3, -5, -2, 2, -1, 5, 4) and column plus row (2, 7, 11, 10, 8, 13, 9, 12)
                    // are all distinct, so no two answer boxes share a row, column or diagonal.
                    grid.isSolutionBox = System.Array.IndexOf(MiceAnswer, box.name) >= 0;
                    // Only box404, the cat's box, is marked illegal.
                    grid.isIllegalMove = box.name == "box404";
                }
            // The frame shares layer 16 with the floor and stands just right of it (x from 5 to 6,
            // nine high), so a drop there hits layer-16 geometry that is not a grid box.
            GameObject frame = PuzzleScene.Box("frame", new Vector3(5.5f, 0f, 0f));
            frame.layer = 16;
            frame.GetComponent<BoxCollider>().size = new Vector3(1f, 9f, 0.2f);
            for (int i = 0; i < 8; i++)
            {
                // MouseTo's refusal check expects each mouse back at exactly this start: x = -6.2,
                // y = i - 3.5, z = -1.
                GameObject mouse = PuzzleScene.Box("mouse" + i, new Vector3(-6.2f, i - 3.5f, -1f));
                mouse.transform.localScale = Vector3.one * 0.6f;
                mouse.AddComponent<AudioSource>();
                mouse.AddComponent<Mouse>().clips = new List<AudioClip> { new AudioClip("squeak", 0.3f) };
            }
        }

        // Drags the mouse onto the object; it then sits there or, refused, back at its start.
        private static void MouseTo(int mouse, string target, bool stays)
        {
            Transform m = GameObject.Find("mouse" + mouse).transform;
            Vector3 to = GameObject.Find(target).transform.position;
            Drag(m.position, to);
            // An accepted mouse takes the target's x and y but keeps its own z of -1.
            Assert.Equal(stays ? new Vector3(to.x, to.y, -1f) : new Vector3(-6.2f, mouse - 3.5f, -1f), m.position);
        }

        [Fact]
        public void EightMice_OnePerRowColumnAndDiagonalWins()
        {
            GameManager game = PlayLevel("puzzle17_mouse", MiceScene);
            for (int i = 0; i < 8; i++)
                MouseTo(i, MiceAnswer[i], true);
            AssertWon(game, "puzzle17_mouse");
        }

        [Fact]
        public void EightMice_MiceInLineOrOnTheCatGoBackAndALiftedMouseFreesItsBox()
        {
            GameManager game = PlayLevel("puzzle17_mouse", MiceScene);
            GameObject glow = GameObject.Find("puzzle").GetComponent<MousePuzzleSolver>()._RedGlow;
            MouseTo(0, "box101", true);
            // box202 lies on box101's diagonal (column minus row is 0 for both), so the drop is
            // refused and the red glow shows for under a second.
            MouseTo(1, "box202", false);
            Assert.True(glow.activeSelf);
            Player.Run(1f);
            Assert.False(glow.activeSelf);
            // box404 is the cat's box, and it also lies on box101's diagonal.
            MouseTo(1, "box404", false);
            // Lifted off box101, mouse 0 no longer blocks its own column.
            MouseTo(0, "box108", true);
            // box101 is empty again but shares column 1 with mouse 0 on box108, so mouse 1 is
            // still refused.
            MouseTo(1, "box101", false);
            AssertStillPlaying(game);
        }

        [Fact]
        public void EightMice_AMouseDroppedOnTheFrameGoesBack()
        {
            GameManager game = PlayLevel("puzzle17_mouse", MiceScene);
            MouseTo(2, "frame", false);
            AssertStillPlaying(game);
        }

        // ---- Prison: the walls (600 x 600, scaled) round the tower, three prisoners in each of the eight
        // yards and eight new prisoners waiting below.
        private static void PrisonScene()
        {
            Camera(new Vector3(0f, 0f, -100f), Vector3.zero, Screen.height / 2f);
            GameObject walls = PuzzleScene.Box("puzzle", Vector3.zero);
            // The walls' scale sets the world size that the yard spacing of 190 and the waiting
            // row at y = -340 are measured against.
            walls.transform.localScale = new Vector3(600f, 600f, 1f);
            walls.AddComponent<AudioSource>();
            PrisonPuzzlePrison prison = walls.AddComponent<PrisonPuzzlePrison>();
            prison.tower = new GameObject("tower").transform;
            prison.victoryFanfare = Particles("fanfare");
            prison.grunts = new List<AudioClip> { new AudioClip("grunt1", 0.5f), new AudioClip("grunt2", 0.5f), new AudioClip("grunt3", 0.5f) };
            // The centre cell (1, 1) is the tower and gets no prisoners, so the eight yards hold
            // 24. Names read row, column, then index: "i02_1" is the second prisoner of row 0,
            // column 2.
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    for (int n = 0; n < 3 && !(i == 1 && j == 1); n++)
                        Inmate("i" + i + j + "_" + n, Yard(i, j), false);
            // The new prisoners stand at x = -210 to 210 in steps of 60, at y = -340, below the
            // walls' lower edge at -300.
            for (int k = 0; k < 8; k++)
                Inmate("new" + k, new Vector3((k - 3.5f) * 60f, -340f, -1f), true);
        }

        private static void Inmate(string name, Vector3 position, bool isNew)
        {
            GameObject inmate = PuzzleScene.Box(name, position);
            inmate.transform.localScale = new Vector3(20f, 20f, 1f);
            inmate.AddComponent<PrisonPuzzleInmate>().isNewInmate = isNew;
        }

        private static Vector3 Yard(int row, int column)
        {
            // Row 0 is the bottom row (y = -190) and column 0 the left (x = -190). Yard(1, 1) is
            // the tower at the origin.
            return new Vector3((column - 1) * 190f, (row - 1) * 190f, -1f);
        }

        private static void MoveInmate(string name, Vector3 to)
        {
            Drag(GameObject.Find(name).transform.position, to);
        }

        [Fact]
        public void Prison_OneInEachCornerAndSevenOnEachSideWins()
        {
            GameManager game = PlayLevel("puzzle_prison", PrisonScene);
            // Each corner yard sends one prisoner to the middle yard of its row and one to the
            // middle yard of its column, keeping one. For corner (0, 0), i00_0 goes to Yard(0, 1)
            // and i00_1 to Yard(1, 0).
            int[,] corners = { { 0, 0 }, { 0, 2 }, { 2, 0 }, { 2, 2 } };
            for (int c = 0; c < 4; c++)
            {
                int i = corners[c, 0], j = corners[c, 1];
                MoveInmate("i" + i + j + "_0", Yard(i, 1));
                MoveInmate("i" + i + j + "_1", Yard(1, j));
            }
            int[,] sides = { { 0, 1 }, { 1, 0 }, { 1, 2 }, { 2, 1 } };
            // k / 2 picks the side, so each side yard gets two newcomers. Each side yard then
            // holds 3 + 2 + 2 = 7, each wall row or column still adds up to 1 + 7 + 1 = 9, and all
            // 32 prisoners are placed.
            for (int k = 0; k < 8; k++)
                MoveInmate("new" + k, Yard(sides[k / 2, 0], sides[k / 2, 1]));
            AssertWon(game, "puzzle_prison");
        }

        // A prisoner picked up grunts: with a single clip, or none, the pick-up still ends and the drop counts.
        [Theory]
        [InlineData(1)]
        [InlineData(0)]
        public void Prison_APrisonerIsMovedWithOneGruntClipOrNone(int grunts)
        {
            GameManager game = PlayLevel("puzzle_prison", () =>
            {
                PrisonScene();
                // The call keeps the first `grunts` clips: with 1 only grunt1 remains, and with 0
                // all three are removed.
                Object.FindObjectOfType<PrisonPuzzlePrison>().grunts.RemoveRange(grunts, 3 - grunts);
            });
            // The drag runs on its own thread so that a pick-up that never ends fails the
            // assertion after 20 seconds instead of blocking the run. As a background thread it
            // does not keep the process alive.
            var move = new Thread(() => MoveInmate("new0", Yard(0, 1))) { IsBackground = true };
            move.Start();
            Assert.True(move.Join(20000), "the grunt never ended");
            Player.Frame();
            Vector3 at = GameObject.Find("new0").transform.position;
            // Yard(0, 1) is (0, -190), and yards lie 190 apart, so staying within 95 on both axes
            // means new0 landed somewhere inside that yard rather than on the exact drop point.
            Assert.True(Mathf.Abs(at.x) < 95f && Mathf.Abs(at.y + 190f) < 95f, "new0 at " + at);
            AssertStillPlaying(game);
        }

        // ---- Seventeen horses: the father's paddock (one stall for the borrowed black horse) with the
        // seventeen white horses standing in it, the sons' paddocks of 9, 6 and 2 stalls, the black horse
        // waiting outside.
        private static void HorsesScene()
        {
            Camera(new Vector3(0f, 0f, -10f), Vector3.zero, 5f);
            SeventeenHorsesPuzzle puzzle = new GameObject("puzzle").AddComponent<SeventeenHorsesPuzzle>();
            puzzle.victoryFanfare = Particles("fanfare");
            // The main paddock gets no ordinary stalls and a solution count of 0. Its only stall
            // is the black one added below.
            puzzle.mainPaddock = Paddock("MainPaddock", new Vector3(-3.5f, 2f, 0f), 0, 0);
            puzzle.otherPaddocks = new[]
            {
                Paddock("Paddock9", new Vector3(3.5f, 2f, 0f), 9, 9),
                Paddock("Paddock6", new Vector3(3.5f, -2.2f, 0f), 6, 6),
                Paddock("Paddock2", new Vector3(-3.5f, -2.2f, 0f), 2, 2),
            };
            // The black stall sits just under the main paddock's centre, and only the black horse
            // may take it.
            GameObject stall = PuzzleScene.Object("BlackStall", new Vector3(-3.5f, 0.9f, -1f), puzzle.mainPaddock.gameObject);
            stall.AddComponent<SeventeenHorsesSlot>().blackHorseOnly = true;
            // The white horses stand in rows of six, 0.8 apart. For example, k = 16 stands at
            // (-2.3, 1.6), still inside the main paddock's box (x from -6 to -1, y from 0.5 to
            // 3.5).
            for (int k = 0; k < 17; k++)
                Horse("white" + k, new Vector3(-5.5f + (k % 6) * 0.8f, 3.2f - (k / 6) * 0.8f, -1f), false);
            // The black horse starts above the paddocks, outside all of them, and the win test
            // expects it back on this exact spot.
            Horse("black", new Vector3(0f, 4.3f, -1f), true);
        }

        private static SeventeenHorsesPaddock Paddock(string name, Vector3 position, int stalls, int solution)
        {
            GameObject go = PuzzleScene.Box(name, position);
            go.GetComponent<BoxCollider>().size = new Vector3(5f, 3f, 0.2f);
            SeventeenHorsesPaddock paddock = go.AddComponent<SeventeenHorsesPaddock>();
            paddock.solutionHorseCount = solution;
            for (int k = 0; k < stalls; k++)
                PuzzleScene.Object(name + "_stall" + k, position + new Vector3((k % 5 - 2) * 0.9f, (k / 5 - 0.5f) * 1.2f, -1f), go)
                    .AddComponent<SeventeenHorsesSlot>();
            return paddock;
        }

        private static void Horse(string name, Vector3 position, bool black)
        {
            GameObject horse = PuzzleScene.Box(name, position);
            horse.GetComponent<BoxCollider>().size = Vector3.one * 0.5f;
            horse.AddComponent<SeventeenHorsesHorse>().isBlack = black;
        }

        // Drags the horse to the point; when refused it stands where it started.
        private static void HorseTo(string horse, Vector3 to, bool refused = false)
        {
            Transform h = GameObject.Find(horse).transform;
            Vector3 start = h.position;
            Drag(start, to);
            if (refused)
                Assert.Equal(start, h.position);
        }

        private static Vector3 Centre(string paddock)
        {
            return GameObject.Find(paddock).transform.position;
        }

        private static int Count(string paddock)
        {
            return GameObject.Find(paddock).GetComponent<SeventeenHorsesPaddock>().horseCount();
        }

        [Fact]
        public void SeventeenHorses_LendTheBlackHorseShareNineSixTwoAndTakeItBackWins()
        {
            GameManager game = PlayLevel("puzzle_17horses", HorsesScene);
            // This point is next to the black stall at (-3.5, 0.9, -1).
            HorseTo("black", new Vector3(-3.5f, 1f, 0f));
            Assert.Equal(1, Count("MainPaddock"));
            for (int k = 0; k < 17; k++)
                HorseTo("white" + k, Centre(k < 9 ? "Paddock9" : k < 15 ? "Paddock6" : "Paddock2"));
            Assert.Equal(new[] { 9, 6, 2 }, new[] { Count("Paddock9"), Count("Paddock6"), Count("Paddock2") });
            // The drop point lies below every paddock (Paddock6 reaches down only to y = -3.7),
            // and the test expects the black horse to return to its start.
            HorseTo("black", new Vector3(0f, -4.5f, 0f));
            Assert.Equal(new Vector3(0f, 4.3f, -1f), GameObject.Find("black").transform.position);
            AssertWon(game, "puzzle_17horses");
        }

        [Fact]
        public void SeventeenHorses_AHorseWithNoFreeStallOfItsColourGoesBack()
        {
            GameManager game = PlayLevel("puzzle_17horses", HorsesScene);
            // Paddock9 has only white stalls, so the black horse is refused. White0 is then
            // refused at the black stall, and white2 is refused once Paddock2's two stalls are
            // full.
            HorseTo("black", Centre("Paddock9"), true);
            HorseTo("white0", new Vector3(-3.5f, 0.9f, 0f), true);
            HorseTo("white0", Centre("Paddock2"));
            HorseTo("white1", Centre("Paddock2"));
            HorseTo("white2", Centre("Paddock2"), true);
            // The main paddock is expected to count 0 even though fifteen white horses still stand
            // inside its area.
            Assert.Equal(new[] { 2, 0 }, new[] { Count("Paddock2"), Count("MainPaddock") });
            AssertStillPlaying(game);
        }
    }
}
