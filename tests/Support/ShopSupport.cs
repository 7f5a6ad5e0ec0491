// Shop set-up shared by the shop and analytics tests: the store's products as a test gives them to
// the billing stand-in, and the shop reached and pressed as a player does.
using System;
using TMPro;
using UnityEngine;

namespace Game.Tests.Support
{
    public static class ShopSupport
    {
        // The store lists every pack at 0.99 EUR; a test's own call lets the given packs' purchases succeed.
        public static void SellPacks(params string[] paidItemIds)
        {
            var items = InitInAppStoreItems.InitStoreItems();
            GoogleIAB.SetProducts(items.ConvertAll(i => new GoogleSkuInfo(i.ProductId, i.AnalyticsId, i.AnalyticsId, "€0.99", "EUR", 990000)).ToArray());
            foreach (string itemId in paidItemIds)
                GoogleIAB.SetPurchaseSucceeds(items.Find(i => i.ItemId == itemId).ProductId);
        }

        // Opens the shop from the current menu and waits for its panel to slide in.
        public static UIShop Open(GameManager game)
        {
            game.navCtlr.navigateTo(typeof(UIShop));
            Player.Run(1f);
            return game.navCtlr.GetCurrentMenu().GetComponent<UIShop>();
        }

        public static GameObject Pack(UIShop shop, string itemId)
        {
            return shop.transform.FindChild("Root/" + itemId + "/Button").gameObject;
        }

        public static string Price(UIShop shop, string itemId)
        {
            return shop.transform.FindChild("Root/" + itemId + "/Text").GetComponent<TextMeshPro>().text;
        }

        public static GameObject WatchAd(UIShop shop)
        {
            return shop.transform.FindChild("Root/WatchAd/Button").gameObject;
        }

        public static string WatchAdLabel(UIShop shop)
        {
            return shop.transform.FindChild("Root/WatchAd/chickenCost").GetComponent<TextMesh>().text;
        }

        public static bool Loading(UIShop shop)
        {
            return shop.transform.FindChild("LoadingScreen").gameObject.activeSelf;
        }
    }
}
