// The pause menu (UIOptions): resume, restart, home, aim, history, shop and ask a friend; the hint
// and answer buttons with their prices; the fox who eats the chickens a hint costs.
using SmoothMoves;
using UnityEngine;

namespace Host
{
    public static class OptionsScreen
    {
        public static GameObject Build(GameManager game, UIHint hint, UIAim aim, UIHistory history)
        {
            var menu = Ui.Menu<UIOptions>(game.rootMenu, game, "UIOptions");
            // Buttons and labels go under the menu's panel, while the fox, chicken and bubbles sit
            // on the menu object itself.
            GameObject root = menu._panel.gameObject;
            // The hint, aim and history menus must exist before this one is built; GameInitScene
            // builds them first, out of list order, and passes them in.
            menu._hintUI = hint;
            menu._aimUI = aim;
            menu._historyUI = history;
            menu.baffles = Ui.Fox(menu.gameObject);
            menu.baffles_chicken = Ui.Bones(menu.gameObject, "baffles_chicken", "Fox_EatChicken");
            menu.chicken = Ui.Bones(menu.gameObject, "chicken", "appear", "idle");
            // The chicken's eaten clip runs 1.5 s and marks fright at 0.2 s, eaten at 0.8 s and
            // done at its end.
            menu.chicken.AddClip("eaten", 1.5f, false, (0.2f, "fright"), (0.8f, "eaten"), (1.5f, "done"));
            menu._speechBubble = Ui.SpeechBubble(menu.gameObject, "SpeechBubble", -200f, 200f);
            menu._speechBubbleQuestion = Ui.SpeechBubble(menu.gameObject, "SpeechBubbleQuestion", -200f, 200f);
            // Yes and No call the same menu method and differ only in the string they pass, yes or
            // no.
            menu._speechBubbleQuestion._yesButton = Ui.Button(menu._speechBubbleQuestion.gameObject, "Yes", -60f, -80f, "onQuestionBubbleButtonPressed", menu, "yes").transform;
            menu._speechBubbleQuestion._noButton = Ui.Button(menu._speechBubbleQuestion.gameObject, "No", 60f, -80f, "onQuestionBubbleButtonPressed", menu, "no").transform;

            GameObject name = Ui.Child(root, "#_#Puzzle_Name", 0f, 330f);
            name.AddComponent<TextMesh>();
            name.AddComponent<MeshRenderer>();
            Ui.Text(Ui.Child(root, "ChickenCounter", 400f, 330f), "TextMeshPro");
            // Resume, Restart, Home, Aim and History run along the bottom 150 apart, from -300 to
            // 300; Shop and Ask a friend stack on the right.
            Ui.Button(root, "ResumeButton", -300f, -300f, "onPressedButtonResume", menu);
            Ui.Button(root, "RestartButton", -150f, -300f, "onPressedButtonRestart", menu);
            Ui.Button(root, "HomeButton", 0f, -300f, "onPressedButtonHome", menu);
            Ui.Button(root, "AimButton", 150f, -300f, "startSlideOutAim", menu);
            Ui.Button(root, "HistoryButton", 300f, -300f, "startSlideOutHistory", menu);
            Ui.Button(root, "ShopButton", 400f, 200f, "onPressedButtonShop", menu);
            Ui.Button(root, "AskAFriendButton", 400f, 100f, "onPressedButtonAskAFriend", menu);
            // Hint1 to Hint3 get indexes 0 to 2 at y 200, 100 and 0; the answer takes index 3 at y
            // -100, so the four indexes line up with the four entries of a level's hintsCost list.
            for (int i = 1; i <= 3; i++)
                HintButton(menu, root, "Hint" + i, "#_#Hint" + i, i - 1, 300f - 100f * i);
            HintButton(menu, root, "AnswerButton", "#_#Answer", 3, -100f);
            return menu.gameObject;
        }

        // A hint button: Locked (its price, a press that asks to buy it, and Buy beside the press,
        // shown while the purchase is asked) and Unlocked (a press that shows it).
        private static void HintButton(UIOptions menu, GameObject root, string name, string hintName, int index, float y)
        {
            GameObject button = Ui.Child(root, name, 200f, y);
            GameObject locked = Ui.Child(button, "Locked");
            // Both states carry the same hint name and index; only the method differs, unlocking
            // while locked and sliding the hint out once unlocked.
            HintPress(menu, locked, "onPressedButtonUnlockHint", hintName, index);
            Ui.Text(locked, "chickenCost");
            Ui.Child(locked, "Text").AddComponent<MeshRenderer>();
            Ui.Child(locked, "Buy").SetActive(false);
            GameObject unlocked = Ui.Child(button, "Unlocked");
            HintPress(menu, unlocked, "startSlideOutHint", hintName, index);
            Ui.Child(unlocked, "Text").AddComponent<MeshRenderer>();
        }

        private static void HintPress(UIOptions menu, GameObject parent, string functionName, string hintName, int index)
        {
            GameObject bg = Ui.Child(parent, "BG");
            // The BG's 120 by 60 collider is what catches the press; the hint button script on it
            // holds the menu, method, hint name and index.
            bg.AddComponent<BoxCollider>().size = new Vector3(120f, 60f, 10f);
            bg.AddComponent<MeshRenderer>();
            var press = bg.AddComponent<UIPuzzleOptionsHintButton>();
            press.baseUI = menu;
            press.functionName = functionName;
            press.stringParam = hintName;
            press._hintIndex = index;
        }
    }
}
