// The birthday paradox (no level ID): guests added and removed with the OnGUI buttons; the attic
// button checks for exactly 23.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Taps the OnGUI buttons at screen points and counts guests as children of the "puzzle"
    /// object.
    /// </summary>
    public class BirthdayTests : SolverLevels
    {
        /// <summary>
        /// The rectangles are GUI coordinates measured from the screen top, placed by Screen.height
        /// so they stay near the bottom edge; Remove (x 405–475), Add (480–555) and the attic
        /// (580–1000) do not overlap.
        /// </summary>
        private static Vector2 Attic { get { return GuiPoint(new Rect(580f, Screen.height - 138f, 420f, 105f)); } }
        private static Vector2 Add { get { return GuiPoint(new Rect(480f, Screen.height - 128f, 75f, 85f)); } }
        private static Vector2 Remove { get { return GuiPoint(new Rect(405f, Screen.height - 128f, 70f, 85f)); } }

        private static void Party()
        {
            PuzzleScene.MainCamera();
            BirthdayPuzzle puzzle = new GameObject("puzzle").AddComponent<BirthdayPuzzle>();
            puzzle.victoryEffect = new GameObject("VictoryEffect").AddComponent<ParticleSystem>();
            puzzle._failedText = new GameObject("FailedText").AddComponent<GUIText>();
            puzzle._guyMaterial = new Material("");
            puzzle._girlMaterial = new Material("");
        }

        private static void Press(Vector2 button, int times = 1)
        {
            for (int i = 0; i < times; i++)
                Player.Tap(button);
        }

        private static int Guests()
        {
            // Each guest is counted as one child of the "puzzle" object, so anything else parented
            // there would change the count.
            return GameObject.Find("puzzle").transform.childCount;
        }

        [Fact]
        public void TwentyThreeGuestsSolveTheBirthday()
        {
            GameManager game = PlaySolver("birthday", Party);
            Press(Add, 23);
            // One frame passes after the last tap before the children are counted.
            Player.Frame();
            Assert.Equal(23, Guests());
            Press(Attic);
            AssertSolved(game);
        }

        [Fact]
        public void AnotherCountShowsTheFailedTextUntilTheNextCheck()
        {
            GameManager game = PlaySolver("birthday", Party);
            // 24 guests fail the check; one removal gives 23, and the next check must both hide
            // the failed text and solve.
            Press(Add, 24);
            Press(Attic);
            GUIText failed = GameObject.Find("FailedText").GetComponent<GUIText>();
            Assert.True(failed.enabled);
            Press(Remove);
            Player.Frame();
            Assert.Equal(23, Guests());
            Press(Attic);
            Assert.False(failed.enabled);
            AssertSolved(game);
        }

        [Fact]
        public void RemovingWithNoGuestsLeavesNone()
        {
            PlaySolver("birthday", Party);
            // Two removals with no guests must not leave a negative count, since 23 additions
            // afterwards give exactly 23.
            Press(Remove, 2);
            Press(Add, 23);
            Player.Frame();
            Assert.Equal(23, Guests());
        }

        [Fact]
        public void TheButtonsComeBackAfterAPause()
        {
            GameManager game = PlaySolver("birthday", Party);
            // Pausing and resuming, with a frame after each, must leave the OnGUI buttons tappable
            // at the same points.
            game.pauseGame();
            Player.Frame();
            game.resumeGame();
            Player.Frame();
            Press(Add, 23);
            Press(Attic);
            AssertSolved(game, false);
        }
    }
}
