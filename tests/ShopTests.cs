// The chicken shop as a player meets it: buying packs through the store and watching ads for chickens.
using Game.Tests.Support;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : GameTest
    {
        // Job: buy chickens. The store lists the packs at its price; a purchase the test lets succeed adds the
        // pack's worth once, counts it, reveals the cards now affordable and saves.
        [Fact]
        public void BuyChickens()
        {
            // Every pack is listed, but only ChickenPack1's purchase succeeds.
            ShopSupport.SellPacks("ChickenPack1");
            GameManager game = Boot();
            UIShop shop = ShopSupport.Open(game);
            Assert.Equal("€0.99", ShopSupport.Price(shop, "ChickenPack1"));
            // The card at index 3 is not yet pending reveal at the starting balance of 50.
            Assert.False(game.levelData[3].cardPendingReveal);

            Tap(ShopSupport.Pack(shop, "ChickenPack1"));
            Player.Run(3f);

            // A balance of 150 is the starting 50 plus the pack's 100, so the pack paid exactly
            // once. That balance is now enough to reveal card 3.
            Assert.Equal(150, game.ChickenTokens);
            Assert.Equal(1, game.ShopPurchaseCount);
            Assert.True(game.levelData[3].cardPendingReveal);
            Assert.False(ShopSupport.Loading(shop));
            Assert.Empty(Player.Errors);
            // Reboot resets the engine and boots from the same data folder, so these values come
            // back from the save, not from memory.
            game = Reboot();
            Assert.Equal(150, game.ChickenTokens);
            Assert.Equal(1, game.ShopPurchaseCount);
            Assert.True(game.levelData[3].cardPendingReveal);
        }

        // Job: watch an ad for chickens. A finished Unity ad pays its reward when it closes, and the music
        // that faded out for it comes back.
        [Fact]
        public void WatchAdForChickens()
        {
            GameManager game = Boot();
            UIShop shop = ShopSupport.Open(game);
            Assert.True(game.musicSource.isPlaying);
            // A ready ad is registered that will report Finished, and one frame lets the shop's
            // label switch to "Watch Ad".
            Advertisement.SetReady(ShowResult.Finished);
            Player.Frame();
            Assert.Equal("Watch Ad", ShopSupport.WatchAdLabel(shop));

            Tap(ShopSupport.WatchAd(shop));
            Player.Run(3f);

            // The reward is read from the ad controller rather than fixed here, so the check holds
            // whatever the reward is.
            int reward = game.adController.UNITY_ADS_REWARD;
            Assert.Equal(50 + reward, game.ChickenTokens);
            // Nothing is left waiting in AwardedCredits once the reward has reached the balance.
            Assert.Equal(0, game.adController.AwardedCredits);
            AssertMusicPlays(game);
            Assert.Empty(Player.Errors);
            // Quitting before the reboot lets the reboot read back whatever quitting saved.
            Player.Quit();
            Assert.Equal(50 + reward, Reboot().ChickenTokens);
        }

        [Fact]
        public void UnpaidPurchaseAddsNothingAndLeavesTheSave()
        {
            // With no arguments the packs are listed, but no purchase is allowed to succeed.
            ShopSupport.SellPacks();
            GameManager game = Boot();
            UIShop shop = ShopSupport.Open(game);
            // The press is held for a frame so the loading screen can be seen while the purchase
            // is still waiting. PointerUp then completes the tap.
            Player.PointerDown(ScreenPoint(ShopSupport.Pack(shop, "ChickenPack3")));
            Player.Frame();
            Assert.True(ShopSupport.Loading(shop));
            Player.PointerUp();
            Player.Run(3f);

            // Once the purchase fails the loading screen goes away, no chickens or purchase count
            // are added, and the reboot shows that the save was not changed.
            Assert.False(ShopSupport.Loading(shop));
            Assert.Equal(50, game.ChickenTokens);
            Assert.Equal(0, game.ShopPurchaseCount);
            game = Reboot();
            Assert.Equal(50, game.ChickenTokens);
            Assert.Equal(0, game.ShopPurchaseCount);
            Assert.False(game.levelData[3].cardPendingReveal);
        }

        [Fact]
        public void WithNoProductsThePacksShowNoPriceAndBuyNothing()
        {
            GameManager game = Boot();
            UIShop shop = ShopSupport.Open(game);
            Assert.Equal("--", ShopSupport.Price(shop, "ChickenPack1"));

            Tap(ShopSupport.Pack(shop, "ChickenPack1"));
            Player.Run(3f);

            Assert.False(ShopSupport.Loading(shop));
            Assert.Equal(50, game.ChickenTokens);
            Assert.Equal(50, Reboot().ChickenTokens);
        }

        [Fact]
        public void WithNoAdReadyNothingIsShownAndNoChickensCome()
        {
            GameManager game = Boot();
            UIShop shop = ShopSupport.Open(game);
            // No ad has been made ready, so the button reads "No Ads".
            Assert.Equal("No Ads", ShopSupport.WatchAdLabel(shop));

            Tap(ShopSupport.WatchAd(shop));
            Player.Run(3f);

            // No ad starts, and the music keeps playing because nothing faded it out.
            Assert.False(game.adController.IsAdShowing);
            Assert.Equal(50, game.ChickenTokens);
            Assert.True(game.musicSource.isPlaying);
        }

        [Fact]
        public void ASkippedAdPaysNothingButTheMusicComesBack()
        {
            GameManager game = Boot();
            UIShop shop = ShopSupport.Open(game);
            // The ad reports Skipped, so no reward comes, yet the music that faded out for it must
            // still return.
            Advertisement.SetReady(ShowResult.Skipped);
            Player.Frame();

            Tap(ShopSupport.WatchAd(shop));
            Player.Run(3f);

            Assert.Equal(50, game.ChickenTokens);
            AssertMusicPlays(game);
        }

        [Fact]
        public void ASupersonicVideoPaysItsOwnCredits()
        {
            GameManager game = Boot();
            UIShop shop = ShopSupport.Open(game);
            // This video is worth 7 credits, which the balance below reflects as 50 + 7 = 57.
            // After it is used the label falls back to "No Ads".
            Supersonic.SetReady(7);
            Player.Frame();
            Assert.Equal("Watch Ad", ShopSupport.WatchAdLabel(shop));

            Tap(ShopSupport.WatchAd(shop));
            Player.Run(3f);

            Assert.Equal(57, game.ChickenTokens);
            Assert.Equal("No Ads", ShopSupport.WatchAdLabel(shop));
            AssertMusicPlays(game);
        }

        // The music plays at full volume (the fade-in ends at or just past 1).
        private static void AssertMusicPlays(GameManager game)
        {
            Assert.True(game.musicSource.isPlaying);
            Assert.True(game.musicSource.volume >= 1f);
        }
    }
}
