// Analytics: the session, screens, level events and timings and each purchase reach the analytics
// plug-in's stand-in, which keeps the hits.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AnalyticsTests : GameTest
    {
        private const string Level = "puzzle08_elephant";

        // Job: analytics, followed through a session in which a level is completed and a pack is bought
        // from the complete screen's shop.
        [Fact]
        public void ALevelCompletionAndAPurchaseReachAnalytics()
        {
            // Set up before the level is played, so the pack can be tapped in the shop later and
            // found in the store when the hits are checked.
            ShopSupport.SellPacks("ChickenPack1");
            GameManager game = PlayLevel(Level, AskAFriendSupport.EmptyPuzzle);
            // This second of play is the level time that the timing hit is expected to report.
            Player.Run(1f);
            // A zero delay queues the completion at once; the four seconds after it let the
            // complete screen appear before its ShopButton is tapped.
            Object.FindObjectOfType<PuzzleBase>().queueLevelComplete(0f);
            Player.Run(4f);
            Tap(CurrentMenu<UILevelComplete>(game).transform.FindChild("Root/ShopButton").gameObject);
            Player.Run(1f);
            UIShop shop = CurrentMenu<UIShop>(game);
            Tap(ShopSupport.Pack(shop, "ChickenPack1"));
            Player.Run(1f);
            // Quitting ends the session, which the last hit must record.
            Player.Quit();

            IReadOnlyList<string> hits = game.googleAnalytics.Hits;
            InAppStoreItem pack = game.inAppStore.FindItemFromItemId("ChickenPack1");
            Assert.Equal("session:start", hits[0]);
            Assert.Equal("session:stop", hits[hits.Count - 1]);
            // Only the order is checked: each prefix must match a hit after the one the previous
            // prefix matched, and other hits may sit between them.
            AssertInOrder(hits,
                "screen:Intro",
                "event:Level/Complete/" + Level + "/0",
                "timing:Level/",
                "screen:Shop",
                "transaction:order.1/Shop/0.99/0/0/EUR",
                "item:order.1/ChickenPack1/" + pack.ProductId + "/Chickens/0.99/1/EUR",
                "event:Purchase/" + pack.AnalyticsId + "/",
                "event:Purchase/Purchase1/" + pack.AnalyticsId + "/0");
            // The timing hit reads like "timing:Level/1016/Complete/puzzle08_elephant":
            // Split('/')[1] gives "1016", the milliseconds, which may be at most 100 above the one
            // second played.
            string timing = hits[IndexOf(hits, "timing:Level/")];
            int ms = int.Parse(timing.Split('/')[1]);
            Assert.InRange(ms, 1000, 1100);
            Assert.EndsWith("/Complete/" + Level, timing);
            // IndexOf takes the first hit with this prefix, and its last field must be 1.
            Assert.EndsWith("/1", hits[IndexOf(hits, "event:Purchase/" + pack.AnalyticsId + "/")]);
            Assert.Empty(Player.Errors);
        }

        // Each hit starts with the given text, in that order.
        private static void AssertInOrder(IReadOnlyList<string> hits, params string[] starts)
        {
            // The search start moves to just past each match, so two equal prefixes need two
            // separate hits.
            int from = 0;
            foreach (string start in starts)
            {
                int at = IndexOf(hits, start, from);
                // On failure the message lists every hit, one per line, to show what was recorded
                // instead.
                Assert.True(at >= 0, "no hit " + start + " after hit " + from + " in:\n" + string.Join("\n", hits));
                from = at + 1;
            }
        }

        private static int IndexOf(IReadOnlyList<string> hits, string start, int from = 0)
        {
            // Returns the first index at or after from whose hit starts with the text, or -1; from
            // defaults to 0, so the whole list is searched.
            for (int i = from; i < hits.Count; i++)
                if (hits[i].StartsWith(start))
                    return i;
            return -1;
        }
    }
}
