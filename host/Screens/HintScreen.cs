// The hint screen (UIHint); the hint popups themselves (#_#Hint1..3, #_#Answer) live in the puzzle
// scene, with the fox who reads them.
using UnityEngine;

namespace Host
{
    public static class HintScreen
    {
        public static GameObject Build(GameManager game)
        {
            return Ui.Menu<UIHint>(game.rootMenu, game, "UIHint", false).gameObject;
        }
    }
}
