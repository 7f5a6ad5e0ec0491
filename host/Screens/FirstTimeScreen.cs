// The first-time tutorial (UIFirstTime): the fox's three intro lines.
using UnityEngine;

namespace Host
{
    public static class FirstTimeScreen
    {
        public static GameObject Build(GameManager game)
        {
            return Ui.Menu<UIFirstTime>(game.rootMenu, game, "UIFirstTime", false).gameObject;
        }
    }
}
