// The help tip shown during play (UIPopup): the fox's bubble about asking a friend, and the Back,
// Ask a friend and Shop buttons.
using UnityEngine;

namespace Host
{
    public static class PopupScreen
    {
        public static GameObject Build(GameManager game)
        {
            var menu = Ui.Menu<UIPopup>(game.rootMenu, game, "UIPopup");
            GameObject root = menu._panel.gameObject;
            menu.baffles = Ui.Fox(menu.gameObject);
            menu._speechBubble = Ui.CanvasSpeechBubble(menu.gameObject, "SpeechBubble", -200f, 200f);
            Ui.Text(Ui.Child(root, "ChickenCounter", 400f, 330f), "TextMeshPro");
            Ui.Button(root, "BackButton", -200f, -300f, "startSlideOutBack", menu);
            Ui.Button(root, "AskAFriendButton", 0f, -300f, "onPressedButtonAskAFriend", menu);
            Ui.Button(root, "ShopButton", 200f, -300f, "onPressedButtonShop", menu);
            return menu.gameObject;
        }
    }
}
