// Ask a friend: the share card made from the level's screenshot, name and aim, written to screenshot.png
// and handed to the phone's share; the ask-a-friend screen's buttons hand the puzzle to the native share.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AskAFriendTests : GameTest
    {
        private const string Level = "puzzle08_elephant";

        // Job: the ask-a-friend screen. Opening it captures and shares the card; its Facebook, Twitter,
        // e-mail and message buttons hand the screenshot to the native share.
        [Fact]
        public void AskAFriendScreenHandsThePuzzleToTheShare()
        {
            Player.AddScene(Level, () =>
            {
                AskAFriendSupport.EmptyPuzzle();
                PuzzleScene.AimPopup();
            });
            GameManager game = Boot();
            game.loadLevel(Level, true);
            Player.Run(0.5f);
            UIAskAFriend screen = null;
            string log = AskAFriendSupport.Logged(() =>
            {
                game.navCtlr.navigateTo(typeof(UIAskAFriend));
                Player.Run(1f);
                screen = CurrentMenu<UIAskAFriend>(game);
            });

            Assert.Equal("1. ELEPHANT PUZZLE", game.AskAFriend.PuzzleName.text);
            Assert.Equal("Just make the elephant run!", game.AskAFriend.PuzzleAim.text);
            Assert.Same(game.LevelScreenshotTexture, game.AskAFriend.LevelScreenShot.sprite.texture);
            AskAFriendSupport.AssertShared(game, log);

            foreach (string button in new[] { "Facebook", "Twitter", "Email", "Message" })
                Tap(screen.transform.FindChild("Root/" + button + "Button").gameObject);

            IReadOnlyList<string> calls = SocialNativeBindings.Calls;
            Assert.Equal(4, calls.Count);
            Assert.StartsWith("PostFacebook(", calls[0]);
            Assert.StartsWith("PostTwitter(", calls[1]);
            Assert.StartsWith("SendEmail(", calls[2]);
            Assert.StartsWith("SendMessage(", calls[3]);
            Assert.All(calls, call => Assert.Contains("\"" + GameManager.ScreenShotFilePath + "\"", call));
            Assert.Contains("event:AskAFriend/Message/" + Level + "/0", game.googleAnalytics.Hits);
            Assert.Empty(Player.Errors);
        }
    }
}
