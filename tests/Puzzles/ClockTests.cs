// Clocks (no level ID): row and column buttons turn their clocks on by their hours; all clocks at
// twelve wins; the Easy/Medium/Hard buttons drawn in OnGUI reshuffle.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Loads a clock scene and turns clocks with the row and column buttons until every hour reads
    /// twelve.
    /// </summary>
    public class ClockTests : BoardPuzzleTest
    {
        private readonly TimeClock[,] clocks = new TimeClock[3, 5];
        private readonly GameObject[] rows = new GameObject[3], columns = new GameObject[5];

        // 3 x 5 clocks seen from above (row 0 farthest up the screen), a column button above each
        // column, a row button to the left of each row.
        private void Clocks()
        {
            // The camera hangs 20 units up looking straight down, and an orthographic size of 8
            // shows 16 world units from top to bottom.
            Camera cam = PuzzleScene.MainCamera();
            cam.orthographic = true;
            cam.orthographicSize = 8f;
            cam.transform.position = new Vector3(0f, 20f, 0f);
            cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            TimePuzzle puzzle = new GameObject("puzzle").AddComponent<TimePuzzle>();
            puzzle.victoryEffect = new GameObject("effect").AddComponent<ParticleSystem>();
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 5; c++)
                {
                    // Columns run from x -4.5 to 4.5 and rows from z 2.25 (row 0, top of the
                    // screen) to z -2.25 (row 2).
                    GameObject clock = PuzzleScene.Object("clock", new Vector3(2.25f * (c - 2), 0f, 2.25f * (1 - r)));
                    clock.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 2f);
                    PuzzleScene.Object("Hand", clock.transform.position, clock);
                    clocks[r, c] = clock.AddComponent<TimeClock>();
                }
            for (int c = 0; c < 5; c++)
                columns[c] = Button(new Vector3(2.25f * (c - 2), 0f, 4.5f), 0f);
            for (int r = 0; r < 3; r++)
                rows[r] = Button(new Vector3(-6.75f, 0f, 2.25f * (1 - r)), 90f);
        }

        private static GameObject Button(Vector3 position, float turn)
        {
            GameObject button = PuzzleScene.Object("button", position);
            button.transform.rotation = Quaternion.Euler(0f, turn, 0f);
            button.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1f, 1.5f);
            button.AddComponent<TimeButton>()._amount = 1;
            return button;
        }

        // The frame (layer 8, the puzzle's frame layer) lies over the clocks, under the puzzle's rays.
        private static void Frame()
        {
            GameObject frame = PuzzleScene.Object("frame", new Vector3(0f, 1f, 0f));
            frame.layer = 8;
            // The frame spans x ±5.5 and z ±3.25, exactly the clocks' extent (±4.5 and ±2.25 plus
            // half a clock), leaving the buttons uncovered: column buttons start at z 3.75 and row
            // buttons end at x -6.
            frame.AddComponent<BoxCollider>().size = new Vector3(11f, 0.2f, 6.5f);
            // 1 << 8 is the mask for layer 8 only, matching the frame's layer.
            Object.FindObjectOfType<TimePuzzle>().frameLayer = 1 << 8;
        }

        private GameManager Load(bool frame = false)
        {
            // The scene builds the clocks, adds the frame if asked, and adds the aim popup whose
            // play button starts the level.
            Player.AddScene("clocks", () =>
            {
                Clocks();
                if (frame)
                    Frame();
                PuzzleScene.AimPopup();
            });
            GameManager game = Boot();
            game.loadLevel("clocks", true);
            Player.Run(0.5f);
            Tap(GameObject.Find("#_#Aim/Root/PlayButton"));
            return game;
        }

        private static void Press(GameObject button, int times)
        {
            // The count is brought into 0..11 because each tap adds one hour: -5 gives -5 % 12 =
            // -5, then (-5 + 12) % 12 = 7 taps, turning a five on to twelve, while -12 or 0 gives
            // no taps.
            for (int i = 0; i < (times % 12 + 12) % 12; i++)
                Tap(button);
        }

        /// <summary>
        /// Iterating a two-dimensional array goes row by row, so the string lists row 0's five
        /// hours first.
        /// </summary>
        private string Hours()
        {
            string hours = "";
            foreach (TimeClock clock in clocks)
                hours += clock.GetNumber() + " ";
            return hours;
        }

        [Fact]
        public void ClocksAreAllSetToTwelveByTheRowAndColumnButtons()
        {
            GameManager game = Load();
            string before = Hours();
            // Tapping this screen point must reshuffle the clocks, changing at least one hour.
            Player.Tap(new Vector2(100f, Screen.height - 350f));
            Assert.NotEqual(before, Hours());
            SetAllToTwelve();
            Assert.True(game._queuedVictory);
            Player.Run(2.1f);
            Assert.NotNull(CurrentMenu<UILevelComplete>(game));
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void AFrameOverTheClocksIsNotReadAsTwelve()
        {
            GameManager game = Load(true);
            // With the frame in place, a column press must not queue a victory, and setting every
            // clock to twelve still must.
            Tap(columns[0]);
            Assert.False(game._queuedVictory);
            SetAllToTwelve();
            Assert.True(game._queuedVictory);
            Assert.Empty(Player.Errors);
        }

        private void SetAllToTwelve()
        {
            // Each column button first brings its row 0 clock to twelve; the lower rows can then
            // only be fixed if every clock in a row shows the same hour modulo 12, which the inner
            // loop asserts before the row button turns them.
            for (int c = 0; c < 5; c++)
                Press(columns[c], -clocks[0, c].GetNumber());
            for (int r = 1; r < 3; r++)
            {
                for (int c = 1; c < 5; c++)
                    Assert.Equal((clocks[r, 0].GetNumber() + 12) % 12, (clocks[r, c].GetNumber() + 12) % 12);
                Press(rows[r], -clocks[r, 0].GetNumber());
            }
            // The expected string is "0 " fifteen times, in the same format Hours builds, trailing
            // space included.
            Assert.Equal(new string('0', 15).Replace("0", "0 "), Hours());
        }
    }
}
