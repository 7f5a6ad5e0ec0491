// The credits (UICredits).
using UnityEngine;

namespace Host
{
    public static class CreditsScreen
    {
        public static GameObject Build(GameManager game)
        {
            return Ui.Menu<UICredits>(game.rootMenu, game, "UICredits", false).gameObject;
        }
    }
}
