// The help screen (UIHelp) opened from level select: the help page and its close button.
using UnityEngine;

namespace Host
{
    public static class HelpScreen
    {
        public static GameObject Build(GameManager game)
        {
            var menu = Ui.Menu<UIHelp>(game.rootMenu, game, "UIHelp", false);
            Ui.Button(menu.gameObject, "CloseButton", 400f, 300f, "onPressedButtonClose", menu);
            return menu.gameObject;
        }
    }
}
