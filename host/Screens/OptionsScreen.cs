// The pause menu (UIOptions): resume, restart, home, hints and ask a friend.
using UnityEngine;

namespace Host
{
    public static class OptionsScreen
    {
        public static GameObject Build(GameManager game)
        {
            return Ui.Menu<UIOptions>(game.rootMenu, game, "UIOptions", true).gameObject;
        }
    }
}
