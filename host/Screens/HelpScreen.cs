// The help screen (UIHelp) opened from level select.
using UnityEngine;

namespace Host
{
    public static class HelpScreen
    {
        public static GameObject Build(GameManager game)
        {
            return Ui.Menu<UIHelp>(game.rootMenu, game, "UIHelp", false).gameObject;
        }
    }
}
