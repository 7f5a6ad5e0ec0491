// The spy phone (puzzle_spyphone): six different keys adding to 21 open it. This keypad has no 6, so
// the 9 must be read as a 6, with the phone turned over while the screen stays in landscape (level
// select leaves it auto-rotating among the landscape sides only).
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class SpyPhoneTests : GameTest
    {
        /// <summary>
        /// There is no 6 among the keys. Key i is placed at x = -3.5 + i, so the eight keys run
        /// from -3.5 to 3.5 one unit apart; for example, the 9 is index 7 at x 3.5.
        /// </summary>
        private static readonly int[] Keys = { 1, 2, 3, 4, 5, 7, 8, 9 };

        private static void Phone()
        {
            PuzzleScene.MainCamera();
            SpyPhonePuzzle puzzle = new GameObject("puzzle").AddComponent<SpyPhonePuzzle>();
            puzzle.victoryEffect = new GameObject("VictoryEffect").AddComponent<ParticleSystem>();
            puzzle._onMaterial = new Material("");
            puzzle._offMaterial = new Material("");
            // The lamps sit at y 3 and 4, above the keys at y -1. Lit reads each lamp's
            // MeshRenderer, and each lamp also gets the AudioSource the puzzle uses.
            puzzle._denied = Lamp("Denied", 3f);
            puzzle._granted = Lamp("Granted", 4f);
            puzzle._totalText = new GameObject("Total").AddComponent<TextMesh>();
            // Each key is named "Key" plus its amount, so Press can find it, and its
            // SpyPhoneButton adds that amount to the total.
            for (int i = 0; i < Keys.Length; i++)
                PuzzleScene.Box("Key" + Keys[i], new Vector3(-3.5f + i, -1f, 0f)).AddComponent<SpyPhoneButton>()._amount = Keys[i];
        }

        private static GameObject Lamp(string name, float y)
        {
            GameObject lamp = PuzzleScene.Object(name, new Vector3(0f, y, 0f));
            lamp.AddComponent<MeshRenderer>();
            lamp.AddComponent<AudioSource>();
            return lamp;
        }

        private static void Press(params int[] keys)
        {
            // Keys are tapped in the given order, and a repeated number is tapped again each time.
            foreach (int key in keys)
                Tap(GameObject.Find("Key" + key));
        }

        private static string Total()
        {
            return GameObject.Find("Total").GetComponent<TextMesh>().text;
        }

        private static bool Lit(string lamp)
        {
            return GameObject.Find(lamp).GetComponent<Renderer>().enabled;
        }

        // Held in landscape, then turned upside down: gravity along +y of the device.
        private static void TurnOver(float y)
        {
            // The device reports upside-down portrait, while the gravity vector's y sign decides
            // the turn; InLandscapeRightTheTurnReadsTheOtherWay shows that +0.9 only counts when
            // the screen is LandscapeLeft.
            Player.TurnDevice(DeviceOrientation.PortraitUpsideDown);
            Player.Tilt(new Vector3(0.1f, y, -0.3f));
        }

        // From the title to level select, the spy phone's card (opened in this game's data)
        // brought to the centre, then its PLAY and the aim screen's.
        private GameManager PlayFromLevelSelect()
        {
            // This path goes through level select, so the scene also needs the aim and history
            // popups, besides the phone.
            Player.AddScene("puzzle_spyphone", () =>
            {
                Phone();
                LevelSelectScene.AimPopup();
                LevelSelectScene.HistoryPopup();
            });
            GameManager game = Boot();
            int index = System.Array.FindIndex(game.levelData, d => d.currentLevelID == "puzzle_spyphone");
            // The card is marked both unlocked and revealed before the title screen runs, so level
            // select offers it with a PLAY button.
            game.levelData[index].cardUnlocked = game.levelData[index].cardRevealed = true;
            game.Tutorial_BafflesThirdIntro = true;
            Player.Run(2.5f);
            Tap(GameObject.Find("GameManager/RootMenu/UIIntro/PlayButton"));
            Player.Run(2f);
            UILevelSelect select = CurrentMenu<UILevelSelect>(game);
            // The slider takes the card's fraction of the list; for example, index 3 of 20 levels
            // gives 0.15. The card index check below proves the slider landed on the spy phone.
            select.onSliderChanged((float)index / game.levelData.Length);
            Player.Run(3f);
            LevelSelectCard card = select._levelSelectManager.GetCurrentCard();
            Assert.Equal(index, card.GetIndex());
            Tap(card.transform.FindChild("PlayButton").gameObject);
            Player.Run(0.5f);
            Tap(GameObject.Find("#_#Aim/Root/PlayButton"));
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
            return game;
        }

        [Fact]
        public void TheNineReadAsSixOpensThePhone()
        {
            GameManager game = PlayFromLevelSelect();
            Press(1, 2, 3, 4, 5);
            // 1+2+3+4+5 = 15; after the turn-over the 9 is read as 6, giving 21.
            Assert.Equal("15", Total());
            TurnOver(0.9f);
            Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
            Press(9);
            Assert.Equal("21", Total());
            Assert.True(Lit("Granted"));
            AssertWon(game, "puzzle_spyphone");
        }

        [Fact]
        public void AWrongTotalIsDeniedAndTheKeypadResets()
        {
            GameManager game = PlayLevel("puzzle_spyphone", Phone);
            // Without the turn the 9 counts as 9: 15 + 9 = 24, which is denied.
            Press(1, 2, 3, 4, 5, 9);
            Assert.Equal("24", Total());
            Assert.True(Lit("Denied"));
            // A key pressed while denied is ignored. After two seconds the lamp goes out, the
            // total returns to 0 and every key shows the off material, with no failure queued.
            Press(7);
            Assert.Equal("24", Total());
            Player.Run(2f);
            Assert.False(Lit("Denied"));
            Assert.Equal("0", Total());
            Assert.Same(Object.FindObjectOfType<SpyPhonePuzzle>()._offMaterial, GameObject.Find("Key1").GetComponent<Renderer>().material);
            Assert.False(game._queuedFailure);
            Press(1, 2, 3, 4, 5);
            TurnOver(0.9f);
            Press(9);
            AssertWon(game, "puzzle_spyphone");
        }

        [Fact]
        public void AKeyCountsOncePerAttempt()
        {
            PlayLevel("puzzle_spyphone", Phone);
            // Pressing the same key three times adds 5 once, not 15.
            Press(5, 5, 5);
            Assert.Equal("5", Total());
        }

        [Fact]
        public void InLandscapeRightTheTurnReadsTheOtherWay()
        {
            Player.TurnDevice(DeviceOrientation.LandscapeRight);
            GameManager game = PlayLevel("puzzle_spyphone", Phone);
            Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
            Press(1, 2, 3, 4, 5);
            // In LandscapeRight a +0.9 tilt does not turn the 9 (the total becomes 24); the
            // opposite tilt, -0.9, does.
            Player.Tilt(new Vector3(0.1f, 0.9f, -0.3f));
            Press(9);
            Assert.Equal("24", Total());
            Player.Run(2f);
            Press(1, 2, 3, 4, 5);
            Player.Tilt(new Vector3(0.1f, -0.9f, -0.3f));
            Press(9);
            AssertWon(game, "puzzle_spyphone");
        }
    }
}
