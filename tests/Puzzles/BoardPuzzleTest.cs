// Base of the board puzzle tests. AssertWon runs exactly the 4 s that a 4 s victory delay takes, so
// float time can leave the complete screen one frame short: Won gives it a tenth of a second more.
using Game.Tests.Support;
using UnityEngine;

namespace Game.Tests.Puzzles
{
    public abstract class BoardPuzzleTest : GameTest
    {
        protected void Won(GameManager game, string levelId, int reward = 30, int difficulty = 0)
        {
            Player.Run(0.1f);
            AssertWon(game, levelId, reward, difficulty);
        }
    }
}
