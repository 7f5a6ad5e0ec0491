// Ask a friend: the share card made from the level's screenshot, name and aim, written to screenshot.png
// and handed to the phone's share; the ask-a-friend screen's buttons hand the puzzle to the native share.
using System.Collections.Generic;
using System.IO;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AskAFriendTests : GameTest
    {
        private const string Level = "puzzle08_elephant";

        // Job: ask a friend from the pause menu. Its button renders the card from the level's screenshot,
        // name and aim, writes screenshot.png and hands it to the phone's share.
        [Fact]
        public void AskAFriendFromThePauseMenu()
        {
            GameManager game = PlayLevel(Level, AskAFriendSupport.EmptyPuzzle);
            Tap(GameObject.Find("GameManager/PauseButton"));
            Player.Run(1f);
            UIOptions menu = CurrentMenu<UIOptions>(game);

            string log = AskAFriendSupport.Logged(() =>
            {
                Tap(menu.transform.FindChild("Root/AskAFriendButton").gameObject);
                Player.Run(0.5f);
            });

            Assert.Equal("1. ELEPHANT PUZZLE", game.AskAFriend.PuzzleName.text);
            Assert.Equal("Just make the elephant run!", game.AskAFriend.PuzzleAim.text);
            AskAFriendSupport.AssertShared(game, log);
            Assert.Empty(Player.Errors);
        }

        // Job: ask a friend from the help tip that comes after two minutes of play.
        [Fact]
        public void AskAFriendFromAHelpTip()
        {
            GameManager game = PlayLevel(Level, AskAFriendSupport.EmptyPuzzle);
            Player.Run(121f, 0.1f);
            Player.Run(1f);
            UIPopup tip = CurrentMenu<UIPopup>(game);

            string log = AskAFriendSupport.Logged(() =>
            {
                Tap(tip.transform.FindChild("Root/AskAFriendButton").gameObject);
                Player.Run(0.5f);
            });

            AskAFriendSupport.AssertShared(game, log);
            Assert.Empty(Player.Errors);
        }

        // Job: the ask-a-friend screen (no code opens it; the test does, from the pause menu). Opening it
        // captures the card; its Facebook, Twitter, e-mail and message buttons hand the screenshot to the
        // native share.
        [Fact]
        public void AskAFriendScreenHandsThePuzzleToTheShare()
        {
            GameManager game = PlayLevel(Level, AskAFriendSupport.EmptyPuzzle);
            Tap(GameObject.Find("GameManager/PauseButton"));
            Player.Run(1f);
            game.navCtlr.navigateTo(typeof(UIAskAFriend));
            Player.Run(1f);
            UIAskAFriend screen = CurrentMenu<UIAskAFriend>(game);
            Assert.True(File.Exists(GameManager.ScreenShotFilePath));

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
