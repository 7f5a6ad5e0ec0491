// The three light switches (no level ID): two switches chosen and one left on for 15 seconds, then
// the OnGUI attic button tells whether exactly one chosen switch is on.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class LightSwitchTests : SolverLevels
    {
        /// <summary>
        /// This is the pointer point GuiPoint gives for the attic button's GUI rectangle, so a tap
        /// here reaches the OnGUI button.
        /// </summary>
        private static Vector2 Attic { get { return GuiPoint(new Rect(300f, 630f, 512f, 105f)); } }

        private static void Switches()
        {
            PuzzleScene.MainCamera();
            ThreeLightSwitchPuzzle puzzle = new GameObject("puzzle").AddComponent<ThreeLightSwitchPuzzle>();
            puzzle.victoryEffect = new GameObject("VictoryEffect").AddComponent<ParticleSystem>();
            puzzle._failedText = new GameObject("FailedText").AddComponent<GUIText>();
            // The two materials are separate instances, so Assert.Same can tell from a switch's
            // renderer material whether it shows on or off.
            puzzle._onMaterial = new Material("");
            puzzle._offMaterial = new Material("");
            foreach (string name in new[] { "A", "B", "C" })
                PuzzleScene.Box(name, new Vector3(name[0] - 'B', 1.5f, 0f)).AddComponent<ThreeLightSwitch>();
        }

        private static void Flip(params string[] names)
        {
            foreach (string name in names)
                Tap(GameObject.Find(name));
        }

        private static bool FailedTextShown()
        {
            return GameObject.Find("FailedText").GetComponent<GUIText>().enabled;
        }

        [Fact]
        public void OneSwitchLeftOnAfterTheWaitSolvesIt()
        {
            GameManager game = PlaySolver("lightswitches", Switches);
            Flip("A", "B");
            Assert.Same(Object.FindObjectOfType<ThreeLightSwitchPuzzle>()._onMaterial, GameObject.Find("B").GetComponent<Renderer>().material);
            // Tapping before any switch has been on for 15 seconds shows the failed text but
            // doesn't end the puzzle, since the same run goes on to solve it.
            Player.Tap(Attic);
            Assert.True(FailedTextShown());
            // After 15.5 s, turning B off leaves chosen A on and chosen B off, so the second attic
            // tap hides the failed text and solves the puzzle.
            Player.Run(15.5f);
            Flip("B");
            Player.Tap(Attic);
            Assert.False(FailedTextShown());
            AssertSolved(game);
        }

        [Fact]
        public void OneOnWaitedThenSwappedForTheOtherAlsoSolvesIt()
        {
            GameManager game = PlaySolver("lightswitches", Switches);
            Flip("A");
            Player.Run(15.5f);
            // A has already waited on, so A goes off and B goes on. That still leaves exactly one
            // chosen switch on, and the test expects it to solve.
            Flip("A", "B");
            Player.Tap(Attic);
            AssertSolved(game);
        }

        [Fact]
        public void TurningAChosenSwitchOffTooSoonFailsForGood()
        {
            GameManager game = PlaySolver("lightswitches", Switches);
            Flip("A", "B");
            // B goes off after only 5 s, so the later wait and tap still fail and no victory is
            // queued.
            Player.Run(5f);
            Flip("B");
            Player.Run(15.5f);
            Player.Tap(Attic);
            Assert.True(FailedTextShown());
            Assert.False(game._queuedVictory);
        }

        [Fact]
        public void TouchingTheThirdSwitchFailsForGood()
        {
            GameManager game = PlaySolver("lightswitches", Switches);
            Flip("A", "B");
            Player.Run(15.5f);
            // Once A and B are chosen, C is a third switch, and touching it makes the tap fail
            // even with B then off.
            Flip("C", "B");
            Player.Tap(Attic);
            Assert.True(FailedTextShown());
            Assert.False(game._queuedVictory);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void TheAtticButtonComesBackAfterAPause()
        {
            GameManager game = PlaySolver("lightswitches", Switches);
            Flip("A", "B");
            game.pauseGame();
            // The whole wait passes while the game is paused, and the test expects it to count.
            // The frame after resuming brings the OnGUI button back so the tap reaches it.
            Player.Run(15.5f);
            game.resumeGame();
            Player.Frame();
            Flip("B");
            Player.Tap(Attic);
            AssertSolved(game, false);
        }
    }
}
