// The first-time tutorial (UIFirstTime): the fox's three intro lines in his speech bubble; a tap on
// the screen, the bubble or OK moves on.
using UnityEngine;

namespace Host
{
    public static class FirstTimeScreen
    {
        public static GameObject Build(GameManager game)
        {
            var menu = Ui.Menu<UIFirstTime>(game.rootMenu, game, "UIFirstTime", false);
            GameObject go = menu.gameObject;
            go.AddComponent<BoxCollider>().size = new Vector3(1024f, 768f, 1f);
            menu.baffles = Ui.Fox(go);
            menu._speechBubble = Ui.SpeechBubble(go, "SpeechBubblePro", 0f, 150f);
            menu._speechBubble.transform.localPosition = new Vector3(0f, 150f, -5f);
            menu.chickenCount = Ui.Text(go, "ChickenCount", 400f, 330f);
            menu._touchIcon = Ui.Child(go, "TouchIcon");
            menu._OKButton = Ui.Button(go, "OKButton", 0f, -300f, "onPressedButtonOKGame", menu).transform;
            menu._OKButton.localPosition = new Vector3(0f, -300f, -5f);
            Transform shop = Ui.Button(go, "ShopButton", 400f, 300f, "onPressedButtonShop", menu).transform;
            shop.localPosition = new Vector3(400f, 300f, -5f);
            return go;
        }
    }
}
