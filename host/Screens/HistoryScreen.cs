// The history screen (UIHistory); its popup (#_#History) lives in the puzzle scene. The aim and history
// screens know each other, so each can slide the other's popup in.
using UnityEngine;

namespace Host
{
    public static class HistoryScreen
    {
        public static GameObject Build(GameManager game)
        {
            var menu = Ui.Menu<UIHistory>(game.rootMenu, game, "UIHistory", false);
            menu._aimUI = game.rootMenu.GetComponentsInChildren<UIAim>(true)[0];
            menu._aimUI._historyUI = menu;
            return menu.gameObject;
        }
    }
}
