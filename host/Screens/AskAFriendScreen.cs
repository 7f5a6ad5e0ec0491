// The ask-a-friend screen (UIAskAFriend): hands the puzzle to the phone's share.
using UnityEngine;

namespace Host
{
    public static class AskAFriendScreen
    {
        public static GameObject Build(GameManager game)
        {
            var menu = Ui.Menu<UIAskAFriend>(game.rootMenu, game, "UIAskAFriend", true);
            // The share and back buttons hang under the menu's panel rather than the menu object,
            // so they move with the panel.
            GameObject root = menu._panel.gameObject;
            // Four share buttons sit on one row 200 apart, from -300 to 300; Back sits alone at
            // the lower left.
            Ui.Button(root, "FacebookButton", -300f, 0f, "onPressedButtonFacebook", menu);
            Ui.Button(root, "TwitterButton", -100f, 0f, "onPressedButtonTwitter", menu);
            Ui.Button(root, "EmailButton", 100f, 0f, "onPressedButtonEmail", menu);
            Ui.Button(root, "MessageButton", 300f, 0f, "onPressedButtonMessage", menu);
            Ui.Button(root, "BackButton", -400f, -300f, "startSlideOutBack", menu);
            return menu.gameObject;
        }
    }
}
