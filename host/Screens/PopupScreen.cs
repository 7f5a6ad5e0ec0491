// The help tip shown during play (UIPopup).
using UnityEngine;

namespace Host
{
    public static class PopupScreen
    {
        public static GameObject Build(GameManager game)
        {
            return Ui.Menu<UIPopup>(game.rootMenu, game, "UIPopup", true).gameObject;
        }
    }
}
