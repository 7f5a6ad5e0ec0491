// The ask-a-friend screen (UIAskAFriend): hands the puzzle to the phone's share.
using UnityEngine;

namespace Host
{
    public static class AskAFriendScreen
    {
        public static GameObject Build(GameManager game)
        {
            return Ui.Menu<UIAskAFriend>(game.rootMenu, game, "UIAskAFriend", true).gameObject;
        }
    }
}
