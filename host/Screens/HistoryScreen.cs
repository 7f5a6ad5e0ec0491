// The history screen (UIHistory); its popup (#_#History) lives in the puzzle scene.
using UnityEngine;

namespace Host
{
    public static class HistoryScreen
    {
        public static GameObject Build(GameManager game)
        {
            return Ui.Menu<UIHistory>(game.rootMenu, game, "UIHistory", false).gameObject;
        }
    }
}
