// Cog wheel: tilting turns the cog; gold and white balls alternating in its pockets (triggers that
// report to an Alternating LevelEvaluator) win; the countdown's end fails. The balls wait in a tube
// over the cog, as the starting positions put them; each cell of the cog that passes under the tube
// takes the next ball and carries it round inside a guard.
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
        private SelectDifficulty selector;

        // Gold and white balls (in that order, twice), each started at the spot of the tube (counted
        // from the bottom) that its starting position names.
        private GameManager PlayCogWheel(params int[] spots)
        {
            GameManager game = PlayLevel("puzzle_cogwheel", () =>
            {
                PuzzleScene.MainCamera();
                CogWheelPuzzle puzzle = new GameObject("puzzle").AddComponent<CogWheelPuzzle>();
                puzzle._selectDifficulty = selector = Selector();
                LevelEvaluator evaluator = Evaluator("evaluator", LevelEvaluator.EvalType.Alternating);
                GameObject cog = PuzzleScene.Object("cog", Vector3.zero);
                cog.AddComponent<Rigidbody>().useGravity = false;
                CogScript script = cog.AddComponent<CogScript>();
                script.puzzle = puzzle;
                script.maxAngularVelocity = 0.5f;
                PuzzleScene.Object("hub", Vector3.zero, cog).AddComponent<SphereCollider>().radius = 1.5f;
                // Eight teeth make eight cells a ball wide; the four first under the tube have pockets.
                for (int i = 0; i < 8; i++)
                {
                    Piece(cog, "tooth", 2f, 90f - 45f * i, new Vector3(1f, 0.2f, 1f));
                    if (i < 4)
                    {
                        GameObject pocket = Piece(cog, "pocket", 1.8f, 67.5f - 45f * i, Vector3.one * 0.2f);
                        pocket.GetComponent<BoxCollider>().isTrigger = true;
                        PegJumpScenes.Watch(pocket, evaluator);
                    }
                }
                // The guard rings the cells round but for the top, where the tube stands.
                for (float a = 112.5f; a < 430f; a += 15f)
                    Piece(null, "guard", 2.7f, a, new Vector3(0.3f, 0.75f, 1f));
                PuzzleScene.Box("tube", new Vector3(-0.7f, 5.6f, 0f)).transform.localScale = new Vector3(0.3f, 6f, 1f);
                PuzzleScene.Box("tube", new Vector3(0.7f, 5.6f, 0f)).transform.localScale = new Vector3(0.3f, 6f, 1f);
                puzzle.balls = balls;
                puzzle.startingPositions = new List<Transform>();
                for (int i = 0; i < 4; i++)
                {
                    GameObject ball = Ball(i % 2 == 0 ? "gold" : "white", 0f, 0f);
                    if (i % 2 == 0)
                        ball.tag = "Gold";
                    balls.Add(ball);
                    puzzle.startingPositions.Add(PuzzleScene.Object("start", new Vector3(0f, 3f + spots[i], 0f)).transform);
                }
            });
            selector.resetPuzzle(0);
            selector.resetTimer(60);
            for (int i = 0; i < 4; i++)
                Assert.Equal(new Vector3(0f, 3f + spots[i], 0f), balls[i].transform.position);
            return game;
        }

        // A box at a distance from the cog's axis and an angle round it, turned to face the axis.
        private static GameObject Piece(GameObject parent, string name, float r, float degrees, Vector3 size)
        {
            Quaternion turn = Quaternion.Euler(0f, 0f, degrees);
            GameObject go = PuzzleScene.Object(name, turn * new Vector3(r, 0f, 0f), parent);
            go.transform.rotation = turn;
            go.AddComponent<BoxCollider>().size = size;
            return go;
        }

        [Fact]
        public void GoldAndWhiteBallsAlternatingRoundTheCogWin()
        {
            GameManager game = PlayCogWheel(0, 1, 2, 3);
            Player.Tilt(Right);
            Player.Run(8f);
            Assert.All(balls, b => Assert.True(b.transform.position.magnitude < 2.2f));
            Assert.True(balls[0].transform.position.y < -1.5f);
            AssertWon(game, "puzzle_cogwheel");
        }

        // The pause button's press (GameManager.pauseGame) stops the cog and the ball it carries.
        [Fact]
        public void TheBallsStayStillWhilePaused()
        {
            GameManager game = PlayCogWheel(0, 1, 2, 3);
            Player.Tilt(Right);
            Player.Run(2f);
            game.pauseGame();
            Player.Frame();
            Vector3 paused = balls[0].transform.position;
            Player.Run(1f);
            Assert.Equal(paused, balls[0].transform.position);
        }

        [Fact]
        public void SameColoursSideBySideDoNotWinAndTheCountdownsEndFails()
        {
            GameManager game = PlayCogWheel(0, 2, 1, 3);
            Player.Tilt(Right);
            Player.Run(8f);
            Assert.All(balls, b => Assert.True(b.transform.position.magnitude < 2.2f));
            Assert.False(game._queuedVictory);
            Player.Run(53f, 0.05f);
            AssertLost(game);
        }
    }
}
