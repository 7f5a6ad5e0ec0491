// The start and the save: booting GameInit makes or loads the game, quitting saves it.
using System.IO;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BootTests : GameTest
    {
        [Fact]
        public void StartCommandBootsRunsAndSaves()
        {
            // Runs the host program from its entry point; exit code 0 and a save file on disk show
            // that the run got through boot and the save on quit.
            Assert.Equal(0, Host.Program.Main(new[] { "2" }));
            Assert.True(File.Exists(SavePath));
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void FirstBootMakesANewGame()
        {
            // With no save yet, Boot has to make a new game, which shows as 50 chicken tokens and
            // no completed puzzles.
            GameManager game = Boot();

            Assert.Equal(50, game.ChickenTokens);
            Assert.Equal(0, game.CompletedPuzzlesTotal);
            Assert.True(File.Exists(SavePath));
            GameManager.LevelData elephant = game.levelData[0];
            Assert.Equal("ELEPHANT", elephant.currentLevelName);
            Assert.Equal("Just make the elephant run!", elephant.aim);
            // Card 2 costs nothing and is open from the start, while card 3 is still locked.
            Assert.Equal(0, game.levelData[2].requiredChickens);
            Assert.True(game.levelData[2].cardUnlocked);
            Assert.False(game.levelData[3].cardUnlocked);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void SecondBootLoadsWhatTheFirstSaved()
        {
            GameManager game = Boot();
            // Values are set straight on the game; Player.Quit then writes them to the save that
            // Reboot reads back.
            game.ChickenTokens = 321;
            game.CompletedPuzzlesTotal = 4;
            game.Tutorial_BafflesFirstIntro = true;
            game.levelData[6].currentChickens[1] = 40;
            game.levelData[9].cardUnlocked = true;
            game.levelData[9].cardRevealed = true;
            Player.Quit();

            game = Reboot();

            Assert.Equal(321, game.ChickenTokens);
            Assert.Equal(4, game.CompletedPuzzlesTotal);
            Assert.True(game.Tutorial_BafflesFirstIntro);
            // A flag that was never set must load as false, so loading does not turn on flags it
            // was not given.
            Assert.False(game.Tutorial_BafflesSecondIntro);
            Assert.Equal(40, game.levelData[6].currentChickens[1]);
            Assert.True(game.levelData[9].cardUnlocked && game.levelData[9].cardRevealed);
            // The card after the one unlocked must stay locked, showing that the save keeps each
            // card's state apart.
            Assert.False(game.levelData[10].cardUnlocked);
        }

        /// <summary>
        /// Runs once for each kind of damage: a save cut short and a save with one byte changed.
        /// </summary>
        [Theory]
        [InlineData("cut")]
        [InlineData("altered")]
        public void DamagedSaveIsRejectedAndTheGameStartsAnew(string damage)
        {
            GameManager game = Boot();
            game.ChickenTokens = 999;
            game.levelData[9].cardUnlocked = true;
            Player.Quit();
            byte[] bytes = File.ReadAllBytes(SavePath);
            if (damage == "cut")
                bytes = bytes[..(bytes.Length - 3)];
            else
                bytes[bytes.Length / 2] ^= 0x10;
            File.WriteAllBytes(SavePath, bytes);

            game = Reboot();

            // 50 tokens and a locked card 9 are the new-game values, so the damaged save was
            // thrown away whole rather than partly read.
            Assert.Equal(50, game.ChickenTokens);
            Assert.False(game.levelData[9].cardUnlocked);
        }
    }
}
