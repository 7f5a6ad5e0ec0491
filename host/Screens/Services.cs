// The game's service objects under GameManager: the store (InAppStore), the ad controller
// (AdController) and the ask-a-friend card (AskAFriendSetup).
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Services
    {
        public static void Build(GameManager game)
        {
            GameObject root = game.gameObject;
            game.inAppStore = Ui.Child(root, "InAppStore").AddComponent<InAppStore>();
            game.adController = Ui.Child(root, "AdController").AddComponent<AdController>();

            // The share card: its own camera (off; the card renders only when captured) sees the
            // level's screenshot, name and aim.
            GameObject card = Ui.Child(root, "AskAFriend", 0f, 5000f);
            Camera camera = card.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = Screen.height / 2f;
            camera.enabled = false;
            AskAFriendSetup setup = card.AddComponent<AskAFriendSetup>();
            setup.LevelScreenShot = Ui.Child(card, "LevelScreenShot").AddComponent<Image>();
            setup.PuzzleName = Ui.Text(card, "PuzzleName", 0f, 300f);
            setup.PuzzleAim = Ui.Text(card, "PuzzleAim", 0f, -300f);
            game.AskAFriend = setup;
        }
    }
}
