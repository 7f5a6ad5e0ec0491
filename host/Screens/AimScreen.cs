// The aim screen (UIAim): the menu that briefs a puzzle; its popup (#_#Aim) lives in the puzzle scene.
using UnityEngine;

namespace Host
{
    public static class AimScreen
    {
        public static GameObject Build(GameManager game)
        {
            return Ui.Menu<UIAim>(game.rootMenu, game, "UIAim", false).gameObject;
        }
    }
}
