// Cog wheel: tilting spins the cog; gold and white balls alternating in its pockets (triggers that
// report to an Alternating LevelEvaluator) win; the countdown's end fails. The plain physics does
// not carry a ball round a cog, so the tests put the balls where the turning cog leaves them.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;
using static Game.Tests.Puzzles.TiltScenes;

namespace Game.Tests.Puzzles
{
    public class CogWheelTests : GameTest
    {
        private readonly List<GameObject> balls = new List<GameObject>();
        private readonly List<Transform> pockets = new List<Transform>();
        private SelectDifficulty selector;
        private GameObject cog;

        private GameManager PlayCogWheel()
        {
            GameManager game = PlayLevel("puzzle_cogwheel", () =>
            {
                PuzzleScene.MainCamera();
                CogWheelPuzzle puzzle = new GameObject("puzzle").AddComponent<CogWheelPuzzle>();
                puzzle._selectDifficulty = selector = Selector();
                LevelEvaluator evaluator = Evaluator("evaluator", LevelEvaluator.EvalType.Alternating);
                cog = PuzzleScene.Object("cog", new Vector3(0f, 3f, 0f));
                cog.AddComponent<Rigidbody>().useGravity = false;
                cog.AddComponent<CogScript>().puzzle = puzzle;
                for (int i = 0; i < 4; i++)
                {
                    float a = i * Mathf.PI / 2f;
                    GameObject pocket = PuzzleScene.Object("pocket" + i, cog.transform.position + new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0f) * 1.5f, cog);
                    BoxCollider box = pocket.AddComponent<BoxCollider>();
                    box.size = Vector3.one * 0.8f;
                    box.isTrigger = true;
                    PegJumpScenes.Watch(pocket, evaluator);
                    pockets.Add(pocket.transform);
                }
                PuzzleScene.Box("tray", new Vector3(0f, -1f, 0f)).transform.localScale = new Vector3(10f, 1f, 2f);
                puzzle.balls = balls;
                puzzle.startingPositions = new List<Transform>();
                for (int i = 0; i < 4; i++)
                {
                    GameObject ball = Ball(i % 2 == 0 ? "gold" : "white", -3f + 2f * i, 0f);
                    if (i % 2 == 0)
                        ball.tag = "Gold";
                    balls.Add(ball);
                    puzzle.startingPositions.Add(Spot("start", ball));
                }
            });
            selector.resetPuzzle(0);
            selector.resetTimer(60);
            return game;
        }

        // Tilting spins the cog; levelled again, it leaves the balls in its pockets in this order.
        private void SpinAndFill(params int[] ballInPocket)
        {
            Player.Tilt(Right);
            Player.Run(1f);
            Assert.True(Vector3.Angle(new Vector3(1f, 0f, 0f), pockets[0].position - cog.transform.position) > 60f);
            Player.Tilt(Flat);
            for (int i = 0; i < 4; i++)
                balls[ballInPocket[i]].transform.position = pockets[i].position;
            Player.Frame();
        }

        [Fact]
        public void GoldAndWhiteBallsAlternatingRoundTheCogWin()
        {
            GameManager game = PlayCogWheel();
            SpinAndFill(0, 1, 2, 3);
            AssertWon(game, "puzzle_cogwheel");
        }

        // The pause button's press (GameManager.pauseGame) stops the falling balls.
        [Fact]
        public void TheBallsStayStillWhilePaused()
        {
            GameManager game = PlayCogWheel();
            Player.Run(0.2f);
            game.pauseGame();
            Player.Frame();
            Vector3 paused = balls[0].transform.position;
            Player.Run(1f);
            Assert.Equal(paused, balls[0].transform.position);
        }

        [Fact]
        public void SameColoursSideBySideDoNotWinAndTheCountdownsEndFails()
        {
            GameManager game = PlayCogWheel();
            SpinAndFill(0, 2, 1, 3);
            Assert.False(game._queuedVictory);
            Player.Run(60f, 0.05f);
            AssertLost(game);
        }
    }
}
