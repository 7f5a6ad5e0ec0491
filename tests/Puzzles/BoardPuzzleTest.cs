// Base of the board puzzle tests. AssertWon runs exactly the 4 s that a 4 s victory delay takes, so
// float time can leave the complete screen one frame short: Won gives it a tenth of a second more.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public abstract class BoardPuzzleTest : GameTest
    {
        // Nothing was won: no chickens came and no complete screen shows after the longest delay.
        protected static void NotWon(GameManager game)
        {
            Player.Run(4.1f);
            Assert.Equal(50, game.ChickenTokens);
            Assert.Null(CurrentMenu<UILevelComplete>(game));
        }
    }
}
