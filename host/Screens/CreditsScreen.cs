// The credits (UICredits): a scrolling list and a Close button back to the title.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class CreditsScreen
    {
        public static GameObject Build(GameManager game)
        {
            var menu = Ui.Menu<UICredits>(game.rootMenu, game, "UICredits", false);
            menu.scrollBar = Ui.Child(menu.gameObject, "Scrollbar").AddComponent<Scrollbar>();
            Ui.Button(menu.gameObject, "CloseButton", 400f, 300f, "onPressedButtonClose", menu);
            return menu.gameObject;
        }
    }
}
