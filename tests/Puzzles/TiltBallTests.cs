// Tilt puzzles (spiral, trench football, flamingo, vortex, spot the dog): tilting the device turns
// the board, the balls roll into their zones, and the zones' scripts decide the win; the
// countdowns' end fails.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;
using static Game.Tests.Puzzles.TiltScenes;

namespace Game.Tests.Puzzles
{
    public class TiltBallTests : GameTest
    {
        /// <summary>
        /// Balls of the current scene, filled by its builder so the tests can check them after
        /// PlayLevel.
        /// </summary>
        private readonly List<GameObject> balls = new List<GameObject>();
        /// <summary>
        /// Set by the Flamingo and Spot the Dog scenes; the tests start their countdowns through
        /// it.
        /// </summary>
        private SelectDifficulty selector;

        private static void AssertNear(Vector3 expected, Vector3 actual, float within = 0.3f)
        {
            // Passes when the two points are closer than within, 0.3 by default, and otherwise
            // names both points in the failure.
            Assert.True((expected - actual).magnitude < within, "expected " + expected + ", was " + actual);
        }

        // Waits out a countdown of the given seconds.
        private static void RunOut(float seconds)
        {
            // Runs one second past the countdown, with 0.05 as Run's second argument, so its end
            // has passed before the test checks for a loss.
            Player.Run(seconds + 1f, 0.05f);
        }

        [Fact]
        public void SpiralRollsTheBallToTheTargetThatHoldsIt()
        {
            GameObject ball = null, target = null;
            GameManager game = PlayLevel("puzzle26_thequery", () =>
            {
                GameObject board = Board(4f, 1f);
                // The ball is not held, so it can roll from the start; this board spans x = -4 to
                // 4.
                ball = Ball("ball", -3f, 0f, false);
                SpiralPuzzle spiral = new GameObject("spiral").AddComponent<SpiralPuzzle>();
                spiral._ball = ball;
                spiral._startLocaiton = Spot("start", ball).gameObject;
                target = Zone(board, "target", 3f, 0f, Vector3.one);
                target.AddComponent<SpiralTarget>();
                PegJumpScenes.Watch(target, Evaluator("puzzle", LevelEvaluator.EvalType.Standard));
            });
            // With the +x end down, the ball rolls from x = -3 to the target at x = 3 and must
            // stay within 0.3 of it.
            Player.Tilt(Right);
            Player.Run(2.5f);
            AssertNear(target.transform.position, ball.transform.position);
            AssertWon(game, "puzzle26_thequery");
        }

        private GameObject TrenchBoard(out GameObject ball)
        {
            // The board is 3 wide and 12 long. The ball starts at x = -0.75 just inside the south
            // wall, and the goal spans the full width from z = 4.25 to 5.75.
            GameObject board = Board(1.5f, 6f);
            ball = Ball("ball", -0.75f, -5f, false);
            ball.tag = "Player";
            TrenchFootball trench = new GameObject("puzzle").AddComponent<TrenchFootball>();
            trench._ball = ball;
            trench._startLocaiton = Spot("start", ball).gameObject;
            GameObject goal = Zone(board, "goal", 0f, 5f, new Vector3(3f, 1f, 1.5f));
            goal.tag = "Player";
            goal.AddComponent<TrenchFootballGoal>();
            return board;
        }

        private static void Hole(GameObject board, GameObject ball, float z)
        {
            // The hole is 0.6 wide at x = 1.05, covering x = 0.75 to 1.35 on the east half of the
            // trench, and is handed the ball's collider.
            Zone(board, "hole", 1.05f, z, new Vector3(0.6f, 1f, 1f)).AddComponent<TrenchFootballHole>()._ball = ball.GetComponent<Collider>();
        }

        [Fact]
        public void TrenchFootballRollsPastTheHoleIntoTheGoal()
        {
            GameObject ball = null;
            // With the hole at z = 0, a ball rolling straight north along x = -0.75 passes beside
            // it.
            GameManager game = PlayLevel("puzzle28_trenchfootball", () => Hole(TrenchBoard(out ball), ball, 0f));
            Player.Tilt(Away);
            Player.Run(3.5f);
            // A z above 3.5 puts the ball past the hole and in the goal's end of the trench.
            Assert.True(ball.transform.position.z > 3.5f);
            AssertWon(game, "puzzle28_trenchfootball");
        }

        [Fact]
        public void TheTrenchsHoleSendsTheBallBackAfterASecondAndItsSlopePushesItBack()
        {
            GameObject ball = null;
            GameManager game = PlayLevel("puzzle28_trenchfootball", () =>
            {
                GameObject board = TrenchBoard(out ball);
                Hole(board, ball, -5f);
                // The slope covers the middle of the trench, from z = -1 to 1.
                Zone(board, "slope", 0f, 0f, new Vector3(3f, 1f, 2f)).AddComponent<TrenchFootballSlope>();
            });
            Player.Tilt(Right);
            // Tilting east rolls the ball toward the hole beside its start. The loop stops as soon
            // as the ball reaches x = 0.3, or after 180 frames.
            for (int i = 0; i < 180 && ball.transform.position.x < 0.3f; i++)
                Player.Frame();
            Assert.True(ball.transform.position.x >= 0.3f);
            // After 0.8 seconds the ball is still over the hole and has not yet been sent back.
            Player.Run(0.8f);
            Assert.True(ball.transform.position.x > 0.3f);
            Player.Run(0.3f);
            // By 1.1 seconds it is back at its start spot, (-0.75, 0.5, -5).
            AssertNear(new Vector3(-0.75f, 0.5f, -5f), ball.transform.position);
            Player.Tilt(Away);
            Player.Run(4f);
            // Tipped north for 4 seconds, the slope keeps the ball south of z = 0, so it never
            // reaches the goal.
            Assert.True(ball.transform.position.z < 0f);
            Assert.False(game._queuedVictory);
            Assert.Empty(Player.Errors);
        }

        // Two balls at the west end and a spinning field between them and the end zone at the east.
        private FlamingoPuzzle FlamingoScene()
        {
            // The board is 10 x 6. The end zone covers x = 3.5 to 5 across the full width, and the
            // field, scaled up 4 times, covers the middle 4 x 4.
            GameObject board = Board(5f, 3f);
            FlamingoPuzzle puzzle = new GameObject("puzzle").AddComponent<FlamingoPuzzle>();
            puzzle._selectDifficulty = selector = Selector();
            GameObject endZone = Zone(board, "endZone", 4.25f, 0f, new Vector3(1.5f, 1f, 6f));
            GameObject field = Zone(board, "field", 0f, 0f, Vector3.one);
            field.transform.localScale = new Vector3(4f, 1f, 4f);
            puzzle.field = field.AddComponent<FlamingoField>();
            puzzle.field.SpinForce = 1f;
            puzzle.balls = new List<GameObject>();
            puzzle.startingPositions = new List<Transform>();
            foreach (float z in new[] { -1.5f, 1.5f })
            {
                // Each ball starts held at x = -3, one on either side of the centre line. It is
                // tied to the puzzle and the end zone, and a start spot is recorded at its
                // position.
                GameObject ball = Ball("ball", -3f, z);
                FlamingoBall flamingo = ball.AddComponent<FlamingoBall>();
                flamingo.puzzle = puzzle;
                flamingo.endZone = endZone;
                puzzle.balls.Add(ball);
                puzzle.startingPositions.Add(Spot("start", ball));
                balls.Add(ball);
            }
            return puzzle;
        }

        [Fact]
        public void FlamingoRollsEveryBallIntoTheEndZone()
        {
            GameManager game = PlayLevel("puzzle_flamingo", () => FlamingoScene());
            // These two calls come before the tilt; in the last Spot the Dog test the balls stay
            // at their start until they are made.
            selector.resetPuzzle(0);
            selector.resetTimer(60);
            Player.Tilt(Right);
            Player.Run(3f);
            // Every ball's InZone flag must be set, not just one ball's.
            Assert.All(balls, b => Assert.True(b.GetComponent<FlamingoBall>().InZone));
            AssertWon(game, "puzzle_flamingo");
        }

        [Fact]
        public void FlamingoFailsWhenTheCountdownEnds()
        {
            GameManager game = PlayLevel("puzzle_flamingo", () => FlamingoScene());
            selector.resetPuzzle(0);
            selector.resetTimer(60);
            // There is no tilt, so the balls never move and the 60-second countdown runs out.
            RunOut(60f);
            AssertLost(game);
        }

        private void VortexScene()
        {
            GameObject board = Board(5f, 3f);
            VortexPuzzle puzzle = new GameObject("puzzle").AddComponent<VortexPuzzle>();
            // Unlike Flamingo, Vortex gets a victory effect and has no selector and no spin force.
            puzzle.victoryEffect = new GameObject("victory").AddComponent<ParticleSystem>();
            GameObject endZone = Zone(board, "endZone", 4.25f, 0f, new Vector3(1.5f, 1f, 6f));
            GameObject field = Zone(board, "field", 0f, 0f, Vector3.one);
            field.transform.localScale = new Vector3(4f, 1f, 4f);
            puzzle.field = field.AddComponent<VortexField>();
            puzzle.balls = new List<GameObject>();
            puzzle.startingPositions = new List<Transform>();
            foreach (float z in new[] { -1.5f, 1.5f })
            {
                GameObject ball = Ball("ball", -3f, z);
                VortexBall vortex = ball.AddComponent<VortexBall>();
                vortex.puzzle = puzzle;
                vortex.endZone = endZone;
                puzzle.balls.Add(ball);
                puzzle.startingPositions.Add(Spot("start", ball));
                balls.Add(ball);
            }
        }

        // The OnGUI difficulty buttons along the bottom of the screen (screen y from the bottom).
        private static readonly Vector2 MediumButton = new Vector2(Screen.width / 2f - 85f, 52f);
        /// <summary>
        /// Hard sits 172.5 pixels right of Medium, and both are 52 pixels above the bottom edge of
        /// the screen.
        /// </summary>
        private static readonly Vector2 HardButton = new Vector2(Screen.width / 2f + 87.5f, 52f);

        [Fact]
        public void VortexRollsEveryBallIntoTheEndZoneOnMedium()
        {
            GameManager game = PlayLevel("puzzle_vortex", VortexScene);
            Player.Tilt(Right);
            Player.Run(1f);
            // Before a difficulty is tapped, a second of tilt leaves the first ball at its start,
            // within 0.01.
            AssertNear(new Vector3(-3f, 0.5f, -1.5f), balls[0].transform.position, 0.01f);
            Player.Tap(MediumButton);
            Player.Run(3f);
            Assert.All(balls, b => Assert.True(b.GetComponent<VortexBall>().InZone));
            AssertWon(game, "puzzle_vortex", 40, 1);
        }

        [Fact]
        public void VortexFailsWhenTheHardMinuteEnds()
        {
            GameManager game = PlayLevel("puzzle_vortex", VortexScene);
            Player.Tap(HardButton);
            // Tapping Hard must set the game's difficulty level to 2.
            Assert.Equal(2, game.CurrentDifficultyLevel);
            RunOut(60f);
            AssertLost(game);
        }

        // Two balls at the west end, each in line with a spot to the east.
        private void SpotScene()
        {
            GameObject board = Board(5f, 3f);
            SpotTheDogPuzzle puzzle = new GameObject("puzzle").AddComponent<SpotTheDogPuzzle>();
            puzzle._selectDifficulty = selector = Selector();
            puzzle.balls = new List<GameObject>();
            puzzle.startingPositions = new List<Transform>();
            foreach (float z in new[] { -1.5f, 1.5f })
            {
                // Each spot spans x = 1.25 to 2.75 and lies in line with one ball.
                Zone(board, "spot", 2f, z, new Vector3(1.5f, 1f, 1.5f)).AddComponent<SpotTheDogSpot>();
                GameObject ball = Ball("ball", -3f, z);
                puzzle.balls.Add(ball);
                puzzle.startingPositions.Add(Spot("start", ball));
                balls.Add(ball);
            }
        }

        [Fact]
        public void SpotTheDogRollsABallOntoEverySpot()
        {
            GameManager game = PlayLevel("puzzle_spotthedog", SpotScene);
            selector.resetPuzzle(0);
            selector.resetTimer(60);
            Player.Tilt(Right);
            Player.Run(3f);
            // The first ball stops on its spot, between x = 1.5 and 2.5, instead of rolling on to
            // the east wall at x = 5.
            Assert.InRange(balls[0].transform.position.x, 1.5f, 2.5f);
            AssertWon(game, "puzzle_spotthedog");
        }

        // The pause button's press (GameManager.pauseGame) stops the rolling balls until the game resumes.
        [Fact]
        public void SpotTheDogsBallsStayStillWhilePaused()
        {
            GameManager game = PlayLevel("puzzle_spotthedog", SpotScene);
            selector.resetPuzzle(0);
            selector.resetTimer(60);
            Player.Tilt(Right);
            Player.Run(0.5f);
            game.pauseGame();
            // One frame lets the pause take effect before the position is recorded.
            Player.Frame();
            Vector3 paused = balls[0].transform.position;
            Player.Run(1f);
            // Over a second of pause the ball moves less than 0.001.
            AssertNear(paused, balls[0].transform.position, 0.001f);
            game.resumeGame();
            Player.Run(2.5f);
            // After resuming, the same tilt carries the balls onto their spots and the victory is
            // queued.
            Assert.True(game._queuedVictory);
        }

        // Tipped 45°, the board turns toward 14° (0.7 of its 20°) at 20° a second and stays there.
        [Fact]
        public void TheBoardFollowsTheTiltUpToItsMaximumAngle()
        {
            PlayLevel("puzzle_spotthedog", SpotScene);
            Transform board = GameObject.Find("board").transform;
            Player.Tilt(Right);
            Player.Run(0.25f);
            // After 0.25 seconds at 20° a second the board has turned about 5°, which is why the
            // range is 4 to 6.
            Assert.InRange(Vector3.Angle(board.up, Vector3.up), 4f, 6f);
            Player.Run(1.5f);
            Assert.InRange(Vector3.Angle(board.up, Vector3.up), 13.9f, 14.1f);
            // A negative right.y means the +x end of the board is the lower one.
            Assert.True(board.right.y < 0f);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void SpotTheDogHoldsTheBallsUntilADifficultyIsChosenAndFailsWhenTheCountdownEnds()
        {
            GameManager game = PlayLevel("puzzle_spotthedog", SpotScene);
            Player.Tilt(Right);
            // Without resetPuzzle and resetTimer, two seconds of tilt leave the second ball at its
            // start.
            Player.Run(2f);
            AssertNear(new Vector3(-3f, 0.5f, 1.5f), balls[1].transform.position, 0.01f);
            // The board is levelled before the countdown starts, so the 30 seconds can run out
            // with no ball reaching a spot.
            Player.Tilt(Flat);
            Player.Run(1f);
            selector.resetPuzzle(0);
            selector.resetTimer(30);
            RunOut(30f);
            AssertLost(game);
        }
    }
}
