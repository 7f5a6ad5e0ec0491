// Level select as a player meets it: the card carousel, the fox's bubble, help and music, and playing
// a level from its card through the aim and history screens; then the rules the cards rest on.
using System.Linq;
using Game.Tests.Support;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelSelectTests : GameTest
    {
        // From the title: a player who has seen the intro goes through the curtains to level select.
        private GameManager ToLevelSelect(GameManager game = null)
        {
            // Reuses a game passed in, such as one just loaded by Reboot, and otherwise boots a
            // new one.
            game = game ?? Boot();
            game.Tutorial_BafflesThirdIntro = true;
            Player.Run(2.5f);
            Tap(Ui("UIIntro/PlayButton"));
            Player.Run(2f);
            Assert.NotNull(CurrentMenu<UILevelSelect>(game));
            return game;
        }

        private static GameObject Ui(string path) { return GameObject.Find("GameManager/RootMenu/" + path); }
        private static UILevelSelect Menu(GameManager game) { return CurrentMenu<UILevelSelect>(game); }
        /// <summary>
        /// This can be null, which the reveal test allows for while cards are moving.
        /// </summary>
        private static LevelSelectCard Centre(GameManager game) { return Menu(game)._levelSelectManager.GetCurrentCard(); }
        private static string Bubble(GameManager game) { return Menu(game)._speechBubble._text.text; }

        private static string Text(Component card, string path)
        {
            return card.transform.FindChild(path).GetComponent<TextMeshPro>().text;
        }

        /// <summary>
        /// Presses, then moves in eight equal steps with a frame after each; for dx = -384 each
        /// step is -48 pixels. The 1.5 seconds after release let the carousel settle on a card.
        /// </summary>
        private static void Drag(Vector3 from, float dx)
        {
            Player.PointerDown(from);
            Player.Frame();
            for (int i = 1; i <= 8; i++)
            {
                Player.PointerMove(from + new Vector3(dx * i / 8f, 0f, 0f));
                Player.Frame();
            }
            Player.PointerUp();
            Player.Run(1.5f);
        }

        /// <summary>
        /// Each button sits under the settings button's Root, so the settings button is tapped
        /// first and given half a second to open.
        /// </summary>
        private static void Press(string button)
        {
            Tap(Ui("UILevelSelect/SettingsButton"));
            Player.Run(0.5f);
            Tap(Ui("UILevelSelect/SettingsButton/Root/" + button));
        }

        [Fact]
        public void LevelSelectShowsTheCardsAndBrowsesThem()
        {
            GameManager game = ToLevelSelect();
            // Three more seconds let the centre card and the bubble settle before they are read.
            Player.Run(3f);
            LevelSelectCard card = Centre(game);
            // The first card has index 0 while the level number shows "1", so the shown number is
            // one-based.
            Assert.Equal(0, card.GetIndex());
            Assert.Equal("ELEPHANT", Text(card, "Name"));
            Assert.Equal("30", Text(card, "Chickens/1/1/number"));
            Assert.Equal(game.levelData[0].description, Bubble(game));
            Assert.Equal("1", Menu(game).levelNumberText.text);
            // 50 is the new game's chicken balance.
            Assert.Equal("50", Menu(game).chickenCount.text);

            // Dragging three cards' width left brings the kangaroo, still locked, to the centre.
            Drag(ScreenPoint(card.gameObject), -3 * 128f);
            card = Centre(game);
            Assert.Equal(3, card.GetIndex());
            Assert.Equal("KANGAROO", Text(card, "Name"));
            Assert.True(card.transform.FindChild("Sleeve").gameObject.activeSelf);
            // The sleeve shows the 110 chickens the kangaroo needs.
            Assert.Equal("110", Text(card, "Sleeve/ChickenCount"));
            Assert.False(card.transform.FindChild("Chickens").GetChild(0).gameObject.activeSelf);

            Tap(card.gameObject);
            Player.Run(4f);
            // With 50 chickens, 110 - 50 = 60 more are needed, which the bubble reports when the
            // locked card is tapped.
            Assert.StartsWith("You need 60 more chickens to unlock this puzzle!", Bubble(game));

            // The slider brings the eleventh card to the centre.
            Menu(game).onSliderChanged(10f / game.levelData.Length);
            // A value of 10 / levelData.Length selects index 10; the two seconds let the carousel
            // turn there.
            Player.Run(2f);
            Assert.Equal(10, Centre(game).GetIndex());
            Assert.Equal(game.levelData[10].currentLevelName, Text(Centre(game), "Name"));
            // The slider's own value matches what was set, to three decimals.
            Assert.Equal(10f / game.levelData.Length, Menu(game).hSlider.value, 3);

            // Help opens over level select and closes back to it.
            Press("HelpButton");
            Player.Run(0.5f);
            Assert.NotNull(CurrentMenu<UIHelp>(game));
            // Help hides the level select camera, and closing help shows it again.
            Assert.False(game.levelSelectCamera.gameObject.activeSelf);
            Tap(Ui("UIHelp/CloseButton"));
            Player.Run(0.5f);
            Assert.NotNull(Menu(game));
            Assert.True(game.levelSelectCamera.gameObject.activeSelf);

            // The music button fades the music out and the choice outlives the game.
            Assert.True(game.musicSource.isPlaying);
            Press("MusicButton");
            Player.Run(0.5f);
            Assert.False(game.musicEnabled);
            // Half a second after the press the volume is still part way down, between 0.3 and
            // 0.7; a second later the source has stopped.
            Assert.InRange(game.musicSource.volume, 0.3f, 0.7f);
            Player.Run(1f);
            Assert.False(game.musicSource.isPlaying);
            Assert.Empty(Player.Errors);

            // The choice must survive the restart: on reaching level select the music is still off
            // and silent.
            game = ToLevelSelect(Reboot());
            Assert.False(game.musicEnabled);
            Assert.False(game.musicSource.isPlaying);
            Press("MusicButton");
            Player.Run(0.5f);
            Assert.True(game.musicSource.isPlaying);
            Assert.InRange(game.musicSource.volume, 0.3f, 0.7f);
            Player.Run(1f);
            // Turning music back on fades it up, to at least 0.99 after the extra second.
            Assert.True(game.musicSource.volume >= 0.99f);
            // This further reboot checks that turning the music on was saved too.
            Assert.True(Reboot().musicEnabled);
            Assert.Empty(Player.Errors);
        }

        // Job: the shop from level select. A tap on the chicken counter opens it over the cards, and Back
        // returns to them.
        [Fact]
        public void TheChickenCounterOpensTheShop()
        {
            GameManager game = ToLevelSelect();
            Player.Run(1f);
            Tap(Ui("UILevelSelect/ChickenShopButton"));
            Player.Run(1f);
            Assert.NotNull(CurrentMenu<UIShop>(game));
            // Unlike help, the shop leaves the level select camera on, so the cards stay behind
            // it.
            Assert.True(game.levelSelectCamera.gameObject.activeSelf);

            Tap(Ui("UIShop/Root/BackButton"));
            Player.Run(1f);
            Assert.NotNull(Menu(game));
            // Back returns to level select with the balance still at 50, as nothing was bought.
            Assert.Equal("50", Menu(game).chickenCount.text);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void PlayOnAnUnlockedCardBriefsAndStartsItsLevel()
        {
            // LevelSelectScene.Level builds the scene registered as puzzle79_submarine, which is
            // the level that card 1 loads.
            Player.AddScene("puzzle79_submarine", LevelSelectScene.Level);
            GameManager game = ToLevelSelect();
            // A drag of one card's width to the left moves the carousel from card 0 to card 1.
            Drag(ScreenPoint(Centre(game).gameObject), -128f);
            LevelSelectCard card = Centre(game);
            Assert.Equal(1, card.GetIndex());

            Tap(card.transform.FindChild("PlayButton").gameObject);
            // Within half a second the level is loaded and the aim screen shows, with the level
            // select camera off and the state at LevelAim.
            Player.Run(0.5f);
            Assert.Equal("puzzle79_submarine", Application.loadedLevelName);
            Assert.NotNull(GameObject.Find("puzzle"));
            Assert.NotNull(CurrentMenu<UIAim>(game));
            Assert.Equal(GameManager.GameState.GameState_LevelAim, game.gameState);
            Assert.False(game.levelSelectCamera.gameObject.activeSelf);
            Assert.Equal("SUBMARINE", GameObject.Find("#_#Aim/Root/#_#Puzzle_Name").GetComponent<TextMesh>().text);
            // Three seconds let the aim bubble finish typing, after which its text equals the
            // level's aim.
            Player.Run(3f);
            Assert.Equal(game.levelData[1].aim, GameObject.Find("#_#Aim/Root/SpeechBubbleProUGUI/Text").GetComponent<TextMeshProUGUI>().text);

            // The History tab slides the history in (a tap on the bubble ends its typing); its Aim tab slides the aim back.
            Tap(GameObject.Find("#_#Aim/Root/BubbleBack/History_Tab"));
            Player.Run(1.5f);
            Assert.NotNull(CurrentMenu<UIHistory>(game));
            // GameObject.Find skips inactive objects, and the object's bool conversion is false
            // for null, so this checks that the aim's Root is hidden.
            Assert.False(GameObject.Find("#_#Aim/Root"));
            GameObject bubble = GameObject.Find("#_#History/Root/SpeechBubblePro");
            // Tapping the bubble completes its typing at once, so the full history and a scrollbar
            // at 1 can be read without waiting.
            Tap(bubble);
            Assert.Equal(game.levelData[1].history, bubble.transform.FindChild("Text").GetComponent<TextMeshProUGUI>().text);
            Assert.Equal(1f, bubble.GetComponent<UIPuzzleSpeechBubbleProUGUI>()._scrollBar.GetComponent<UnityEngine.UI.Scrollbar>().value);
            // _Contents is not found, so it is inactive or absent while the history shows.
            Assert.False(GameObject.Find("#_#History/Root/_Contents"));
            Tap(GameObject.Find("#_#History/Root/AimTab"));
            Player.Run(1.5f);
            Assert.NotNull(CurrentMenu<UIAim>(game));

            Tap(GameObject.Find("#_#Aim/Root/PlayButton"));
            // The aim's PlayButton starts play in the same frame: the state is Level, and the root
            // menu and aim are hidden before any frame runs.
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
            Assert.False(game.rootMenu.activeSelf);
            Assert.False(GameObject.Find("#_#Aim/Root"));
            Assert.Empty(Player.Errors);
        }

        // The aim bubble's typing restarts as the bubble shows (the typewriter's default): it ends on the aim.
        [Fact]
        public void TheAimBubbleTypingAsItShowsEndsOnTheAim()
        {
            // The registered level builder turns playOnEnable on, so the typing restarts each time
            // the bubble is shown.
            Player.AddScene("puzzle08_elephant", () =>
            {
                LevelSelectScene.Level();
                GameObject.Find("#_#Aim").transform.FindChild("Root/SpeechBubbleProUGUI/Text")
                    .GetComponent<UIPuzzleTypewriterTextProUGUI>().playOnEnable = true;
            });
            GameManager game = ToLevelSelect();
            Tap(Centre(game).transform.FindChild("PlayButton").gameObject);
            // Three seconds are enough for the restarted typing to end on the full aim text.
            Player.Run(3f);
            Assert.Equal(game.levelData[0].aim, GameObject.Find("#_#Aim/Root/SpeechBubbleProUGUI/Text").GetComponent<TextMeshProUGUI>().text);
            Assert.Empty(Player.Errors);
        }

        // An aim popup with only the plain bubble, whose typing is never started: the aim shows it with its text.
        [Fact]
        public void ThePlainAimBubbleKeepsItsText()
        {
            Player.AddScene("puzzle08_elephant", () =>
            {
                PuzzleScene.MainCamera();
                new GameObject("puzzle");
                // Builds a plain bubble with top, middle and bottom parts and a TextMesh text,
                // whose typewriter is off, so its text is never retyped.
                GameObject bubble = Host.Ui.Child(PuzzleScene.AimPopup().transform.FindChild("Root").gameObject, "SpeechBubble");
                var frame = bubble.AddComponent<UIPuzzleSpeechBubble>();
                frame._top = Host.Ui.Child(bubble, "Top").transform;
                frame._middle = Host.Ui.Child(bubble, "Middle").transform;
                frame._bottom = Host.Ui.Child(bubble, "Bottom").transform;
                GameObject text = Host.Ui.Child(bubble, "Text");
                text.AddComponent<MeshRenderer>();
                text.AddComponent<TextMesh>().text = "Put the rings in order.";
                text.AddComponent<UIPuzzleTypewriterText>().playOnEnable = false;
            });
            GameManager game = ToLevelSelect();
            Tap(Centre(game).transform.FindChild("PlayButton").gameObject);
            Player.Run(1f);
            // The object's bool conversion makes this pass only if the plain bubble is found
            // active after a second.
            Assert.True(GameObject.Find("#_#Aim/Root/SpeechBubble"));
            Assert.Equal("Put the rings in order.", GameObject.Find("#_#Aim/Root/SpeechBubble/Text").GetComponent<TextMesh>().text);
            Assert.Empty(Player.Errors);
        }

        // Job: the device's back key during play, after a pause and Resume, goes home to level select.
        [Fact]
        public void TheBackKeyAfterAPauseAndResumeGoesHomeToLevelSelect()
        {
            Player.AddScene("puzzle08_elephant", LevelSelectScene.Level);
            GameManager game = ToLevelSelect();
            Tap(Centre(game).transform.FindChild("PlayButton").gameObject);
            // Each wait gives the aim, the pause menu and the resume time to settle before the
            // next tap, so Escape comes after play has resumed.
            Player.Run(0.5f);
            Tap(GameObject.Find("#_#Aim/Root/PlayButton"));
            Tap(GameObject.Find("GameManager/PauseButton"));
            Player.Run(1f);
            Tap(CurrentMenu<UIOptions>(game).transform.FindChild("Root/ResumeButton").gameObject);
            Player.Run(1.5f);

            // The device's back key arrives as Escape.
            Player.PressKey(KeyCode.Escape);
            Player.Run(1f);
            Assert.NotNull(Menu(game));
            Assert.Equal(GameManager.GameState.GameState_Menu, game.gameState);
            Assert.True(game.rootMenu.activeSelf);
            // activeInHierarchy checks that the carousel and its centre card are shown, not only
            // active on their own.
            Assert.True(Menu(game)._levelSelectManager.gameObject.activeInHierarchy);
            Assert.True(Centre(game).gameObject.activeInHierarchy);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void HomeAfterAWinComesBackToTheNextCard()
        {
            Player.AddScene("puzzle08_elephant", () =>
            {
                LevelSelectScene.Level();
                // A PuzzleBase on the puzzle object gives the test queueLevelComplete to end the
                // level.
                GameObject.Find("puzzle").AddComponent<PuzzleBase>();
            });
            GameManager game = ToLevelSelect();
            // 80 chickens is short of card 3's 110 before the win.
            game.ChickenTokens = 80;
            Tap(Centre(game).transform.FindChild("PlayButton").gameObject);
            Player.Run(0.5f);
            Tap(GameObject.Find("#_#Aim/Root/PlayButton"));
            // Completion is queued one second ahead; the two seconds run cover that delay and the
            // arrival of the complete screen.
            Object.FindObjectOfType<PuzzleBase>().queueLevelComplete(1f);
            Player.Run(2f);
            Assert.NotNull(CurrentMenu<UILevelComplete>(game));
            // The played puzzle is index 0, so the one queued next is 1.
            Assert.Equal(1, game._queuedNextPuzzleIndex);

            // Back in level select, the cards the win made affordable are revealed first, then the
            // carousel turns to the puzzle after the one just played.
            Tap(Ui("UILevelComplete/Root/HomeButton"));
            // Ten seconds cover the reveal of the newly opened cards and the turn to card 1.
            Player.Run(10f);
            Assert.NotNull(Menu(game));
            // Card 3, at 110, is opened after the win even though 80 were set before it, while
            // card 40 stays locked.
            Assert.True(game.levelData[3].cardUnlocked);
            Assert.False(game.levelData[40].cardUnlocked);
            Assert.Equal(1, Centre(game).GetIndex());
            // The victory particles from the win are off again in level select.
            Assert.False(game.VictoryParticles.activeSelf);
            Assert.Empty(Player.Errors);
        }

        // Reveal and unlock: the cards the balance now reaches are flown to, flipped and saved open, once.
        [Fact]
        public void CardsTheBalanceReachesAreRevealedOnceAndSaved()
        {
            GameManager game = Boot();
            game.ChickenTokens = 110;
            // CheckForNewRevealedCards runs with no level select shown, and the cards it finds are
            // not opened yet, so reached lists them as still locked.
            game.CheckForNewRevealedCards();
            int[] reached = Enumerable.Range(0, game.levelData.Length)
                .Where(i => !game.levelData[i].cardUnlocked && game.levelData[i].requiredChickens <= 110).ToArray();
            // Card 3 needs exactly 110, and the filter uses <=, so it counts.
            Assert.Contains(3, reached);
            // The exact number is left loose, between 2 and 5 cards.
            Assert.InRange(reached.Length, 2, 5);

            // The reveal happens only after a restart, so the cards found must have been kept in
            // the save.
            game = ToLevelSelect(Reboot());
            bool flipped = false;
            // Steps simulated time at 60 frames a second, for at most 25 seconds, until every
            // reached card is open.
            for (float t = 0f; t < 25f && !reached.All(i => game.levelData[i].cardUnlocked); t += 1f / 60f)
            {
                Player.Frame();
                // DeltaAngle measures the y angle's distance from 180 across the wrap, so 179.5 or
                // 180.5 both give 0.5 and count as a flipped card; a null centre card while cards
                // move is skipped.
                flipped |= Centre(game) != null && Mathf.Abs(Mathf.DeltaAngle(Centre(game).transform.eulerAngles.y, 180f)) < 1f;
            }
            Assert.True(flipped);
            // Four more seconds let the last flight end before the carousel is checked idle.
            Player.Run(4f);
            Assert.False(Menu(game)._levelSelectManager.IsAnimatingToNewCard());
            Assert.Empty(Player.Errors);

            game = Reboot();
            foreach (int i in reached)
                Assert.True(game.levelData[i].cardUnlocked && game.levelData[i].cardRevealed && !game.levelData[i].cardPendingReveal);
            // Besides the reached cards exactly 3 are open, as on a new game, so no other card was
            // opened.
            Assert.Equal(3 + reached.Length, game.levelData.Count(d => d.cardUnlocked));
            game = ToLevelSelect(game);
            // Once revealed and saved, the cards are not flown to again, and the carousel starts
            // at card 0.
            Assert.False(Menu(game)._levelSelectManager.IsAnimatingToNewCard());
            Assert.Equal(0, Centre(game).GetIndex());
        }

        // The slider's end rests past the last level: that card shows nothing.
        [Fact]
        public void TheCardPastTheLastLevelIsHidden()
        {
            GameManager game = ToLevelSelect();
            // A slider value of 1 selects index levelData.Length, one past the last level.
            Menu(game).onSliderChanged(1f);
            Player.Run(3f);
            LevelSelectCard card = Centre(game);
            Assert.Equal(game.levelData.Length, card.GetIndex());
            Assert.All(card.GetComponentsInChildren<Renderer>(), r => Assert.False(r.enabled));
            Assert.Empty(Player.Errors);
        }
    }
}
