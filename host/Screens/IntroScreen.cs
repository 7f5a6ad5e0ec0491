// The title screen (UIIntro): the title and its buttons' clips, Play and Credits.
using UnityEngine;

namespace Host
{
    public static class IntroScreen
    {
        public static GameObject Build(GameManager game)
        {
            var intro = Ui.Menu<UIIntro>(game.rootMenu, game, "UIIntro", false);
            GameObject go = intro.gameObject;
            intro.title = Ui.Bones(go, "Title");
            // The title and its buttons each get a two-second in clip that fires an event named in
            // at its 2 s end, then a four-second looping clip.
            intro.title.AddClip("in", 2f, false, (2f, "in"));
            intro.title.AddClip("loop", 4f, true);
            intro.title_buttons = Ui.Bones(go, "TitleButtons");
            intro.title_buttons.AddClip("in", 2f, false, (2f, "in"));
            intro.title_buttons.AddClip("loop", 4f, true);
            // Play sits centred low and Credits lower right; the menu keeps their GameObjects
            // rather than the button components.
            intro.playButton = Ui.Button(go, "PlayButton", 0f, -200f, "onPressedButtonPlayGame", intro).gameObject;
            intro.creditsButton = Ui.Button(go, "CreditsButton", 300f, -300f, "onPressedButtonCredits", intro).gameObject;
            return go;
        }
    }
}
