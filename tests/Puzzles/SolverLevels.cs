// Solvers that no level ID names: their scene is registered under a name of the test's choosing and
// played as a level is (load with a pending play, Play on the aim screen); a win reaches GameManager
// and the complete screen, but pays nothing, as there is no LevelData.
using System;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public abstract class SolverLevels : GameTest
    {
        protected GameManager PlaySolver(string sceneName, Action buildScene)
        {
            GameManager game = PlayLevel(sceneName, buildScene);
            Assert.Null(game.GetCurrentLevelData());
            return game;
        }

        // clean: no script threw. The pause menu reads the level's data, which a solver without a
        // level ID lacks, so a paused solver logs that error.
        protected static void AssertSolved(GameManager game, bool clean = true)
        {
            Assert.True(game._queuedVictory);
            Player.Run(4f);
            Assert.NotNull(CurrentMenu<UILevelComplete>(game));
            Assert.Equal(50, game.ChickenTokens);
            if (clean)
                Assert.Empty(Player.Errors);
        }

        // The screen point of a GUI rect's centre (GUI rects have their origin top-left).
        protected static Vector2 GuiPoint(Rect rect)
        {
            return new Vector2(rect.x + rect.width / 2f, Screen.height - (rect.y + rect.height / 2f));
        }
    }
}
