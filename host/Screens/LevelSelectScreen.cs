// The level select screen (UILevelSelect) and its card carousel (LevelSelectManager under the level-select camera).
using UnityEngine;

namespace Host
{
    public static class LevelSelectScreen
    {
        public static GameObject Build(GameManager game)
        {
            return Ui.Menu<UILevelSelect>(game.rootMenu, game, "UILevelSelect", false).gameObject;
        }
    }
}
