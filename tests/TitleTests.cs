// The title screen and the first-time tutorial.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// GameTest gives every test a fresh engine and data folder, so each boot here starts as a new
    /// player unless the test itself sets and saves the tutorial flags.
    /// </summary>
    public class TitleTests : GameTest
    {
        // Boots and waits for the title's "in" clip, which shows Play and Credits.
        private GameManager BootToTitle()
        {
            GameManager game = Boot();
            Player.Run(2f);
            Assert.NotNull(CurrentMenu<UIIntro>(game));
            return game;
        }

        /// <summary>
        /// The button must be a child of the menu that is current when it is tapped.
        /// </summary>
        private static void TapButton(GameManager game, string name)
        {
            Tap(game.navCtlr.GetCurrentMenu().transform.FindChild(name).gameObject);
        }

        [Fact]
        public void PlayLeadsANewPlayerThroughTheTutorialToLevelSelect()
        {
            GameManager game = BootToTitle();
            TapButton(game, "PlayButton");
            var tutorial = CurrentMenu<UIFirstTime>(game);
            Assert.NotNull(tutorial);
            // For a new player, Play opens the first-time tutorial with the first intro pending.
            Assert.Equal(GameManager.PendingTutorialStateType.Tutorial_BafflesFirstIntro, game.Tutorial_PendingTutorialState);

            // Each line types out, then OK moves on to the next one.
            string[] lines = { "Hi, I'm your host", "When you solve a puzzle", "You can also tap the chicken" };
            // The lines are checked in order. Each one must be in the bubble, 4 seconds let it
            // finish typing, and OK then moves on, so the third OK leaves the tutorial.
            foreach (string line in lines)
            {
                Assert.Contains(line, tutorial._speechBubble.GetText());
                Player.Run(4f);
                TapButton(game, "OKButton");
            }

            Assert.NotNull(CurrentMenu<UILevelSelect>(game));
            // All three intro flags are set and nothing is pending. The reboot without a Quit
            // shows the third flag was already saved when the tutorial ended.
            Assert.True(game.Tutorial_BafflesFirstIntro && game.Tutorial_BafflesSecondIntro && game.Tutorial_BafflesThirdIntro);
            Assert.Equal(GameManager.PendingTutorialStateType.Tutorial_None, game.Tutorial_PendingTutorialState);
            game = Reboot();
            Assert.True(game.Tutorial_BafflesThirdIntro);
        }

        [Fact]
        public void OkWhileALineIsTypingFinishesItFirst()
        {
            GameManager game = BootToTitle();
            TapButton(game, "PlayButton");
            var tutorial = CurrentMenu<UIFirstTime>(game);
            // Only 0.2 seconds pass, so the first line is still typing when OK is pressed.
            Player.Run(0.2f);
            TapButton(game, "OKButton");

            // The OK finished the line rather than advancing: the whole line is shown, no "<#"
            // markup from the typing is left, and the first intro is still not marked done.
            Assert.StartsWith("Hi, I'm your host", tutorial._speechBubble.GetText());
            Assert.DoesNotContain("<#", tutorial._speechBubble.GetText());
            Assert.False(game.Tutorial_BafflesFirstIntro);
        }

        [Fact]
        public void AReturningPlayerGoesThroughTheCurtainsToLevelSelect()
        {
            GameManager game = Boot();
            // The flag is set, then Quit and Reboot bring the game back as a returning player who
            // skips the tutorial.
            game.Tutorial_BafflesThirdIntro = true;
            Player.Quit();
            game = Reboot();
            Player.Run(2f);

            // Play first keeps the title menu current while the curtains play "close". After 1.5
            // seconds level select is current and the curtains play "open".
            TapButton(game, "PlayButton");
            Assert.NotNull(CurrentMenu<UIIntro>(game));
            Assert.True(game.curtains.IsPlaying("close"));
            Player.Run(1.5f);

            Assert.NotNull(CurrentMenu<UILevelSelect>(game));
            Assert.True(game.curtains.IsPlaying("open"));
        }

        [Fact]
        public void CreditsOpensAndCloseReturnsToTheTitle()
        {
            GameManager game = BootToTitle();
            // No time is run between taps, so Credits and Close switch menus within the tap
            // itself.
            TapButton(game, "CreditsButton");
            Assert.NotNull(CurrentMenu<UICredits>(game));

            TapButton(game, "CloseButton");
            Assert.NotNull(CurrentMenu<UIIntro>(game));
        }
    }
}
