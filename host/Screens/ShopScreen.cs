// The chicken shop (UIShop): packs to buy, the watch-an-ad button and the counter.
using UnityEngine;

namespace Host
{
    public static class ShopScreen
    {
        public static GameObject Build(GameManager game)
        {
            return Ui.Menu<UIShop>(game.rootMenu, game, "UIShop", true).gameObject;
        }
    }
}
