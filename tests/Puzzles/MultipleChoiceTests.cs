// Multiple choice (ten levels): the question and answers shown on #QuestionText and #AnswerButtons,
// a tap on an answer button submits its answer value; either result screen then offers the level's
// explanation.
using Game.Tests.Support;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class MultipleChoiceTests : GameTest
    {
        // The quiz with three answers on four buttons (the fourth hides), the right one given.
        private static void Quiz(int correct)
        {
            PuzzleScene.MainCamera();
            MultipleChoicePuzzle puzzle = new GameObject("puzzle").AddComponent<MultipleChoicePuzzle>();
            puzzle.question = "Does the ring get larger, smaller or stay the same?";
            puzzle.answers = new[] { "LARGER", "SMALLER", "THE SAME" };
            puzzle.correctAnswerIndex = correct;
            PuzzleScene.Object("#QuestionText", new Vector3(0f, 3f, 0f)).AddComponent<TextMeshPro>();
            GameObject buttons = PuzzleScene.Object("#AnswerButtons", Vector3.zero);
            for (int i = 0; i < 4; i++)
            {
                GameObject button = PuzzleScene.Box("Button_" + (i + 1), new Vector3(-3f + 2f * i, -1f, 0f), buttons);
                button.GetComponent<Renderer>().enabled = false;
                button.AddComponent<MultipleChoiceAnswerButton>().answer = i;
                PuzzleScene.Object("Text", button.transform.position, button).AddComponent<TextMeshPro>();
            }
            PuzzleScene.Object("#_#ExplainContent", new Vector3(0f, -3f, 0f)).AddComponent<ExplainContent>().YPosition = 40f;
        }

        private static GameObject Button(int n)
        {
            return GameObject.Find("#AnswerButtons").transform.FindChild("Button_" + n).gameObject;
        }

        // Explain on the result screen: the puzzle's explanation content joins the screen and the fox types
        // the level's explanation in place of the result bubble (a tap on it finishes the typing).
        private static string Explained(GameManager game)
        {
            Transform root = game.navCtlr.GetCurrentMenu().transform.FindChild("Root");
            Tap(root.FindChild("ExplainButton").gameObject);
            Player.Run(0.5f);
            Assert.False(root.FindChild("SpeechBubblePro").gameObject.activeSelf);
            Assert.Equal(root.FindChild("ContentRoot"), GameObject.Find("#_#ExplainContent").transform.parent);
            var bubble = root.FindChild("SpeechBubble_Explain").GetComponent<UIPuzzleSpeechBubbleProUGUI>();
            Tap(bubble.gameObject);
            Assert.True(root.FindChild("baffles").GetComponent<SmoothMoves.BoneAnimation>().IsPlaying("Fox_Idle"));
            return bubble.GetText();
        }

        [Fact]
        public void TappingTheRightAnswerWinsTheIronRing()
        {
            GameManager game = PlayLevel("puzzle_ironring", () => Quiz(0));
            Assert.Equal("Does the ring get larger, smaller or stay the same?", GameObject.Find("#QuestionText").GetComponent<TextMeshPro>().text);
            Assert.Equal("THE SAME", Button(3).transform.FindChild("Text").GetComponent<TextMeshPro>().text);
            Assert.False(Button(4).activeSelf);
            Tap(Button(1));
            Player.Run(6f);
            Assert.StartsWith("The correct answer was 'LARGER'!", Explained(game));
            AssertWon(game, "puzzle_ironring");
        }

        // A wrong answer ends the level: the failed screen shows its failure text and, the level not being
        // repeatable, explains it.
        [Fact]
        public void AWrongAnswerFailsAndTheLevelPaysNothingLater()
        {
            GameManager game = PlayLevel("puzzle_icecube", () => Quiz(2));
            Tap(Button(1));
            AssertLost(game);
            Transform result = CurrentMenu<UILevelFailed>(game).transform.FindChild("Root/SpeechBubblePro");
            Tap(result.gameObject);
            Assert.StartsWith("Oh no, you got it wrong - I'm so disappointed!", result.GetComponent<UIPuzzleSpeechBubblePro>().GetText());
            Assert.Equal(game.GetCurrentLevelData().explaination, Explained(game));
            Assert.Empty(Player.Errors);
            game = Reboot();
            Assert.Equal(30, System.Array.Find(game.levelData, d => d.currentLevelID == "puzzle_icecube").currentChickens[0]);
        }

        [Fact]
        public void APressDraggedOffTheButtonSubmitsNothing()
        {
            GameManager game = PlayLevel("puzzle_thebee", () => Quiz(0));
            GameObject right = Button(1);
            Player.PointerDown(ScreenPoint(right));
            Player.Frame();
            Assert.True(right.GetComponent<Renderer>().enabled);
            Player.PointerMove(new Vector2(5f, 5f));
            Player.Frame();
            Assert.False(right.GetComponent<Renderer>().enabled);
            Player.PointerUp();
            Player.Run(3f);
            Assert.False(game._queuedVictory);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
        }

        [Fact]
        public void AnswersAreIgnoredWhileTheGameIsPaused()
        {
            GameManager game = PlayLevel("puzzle_bus", () => Quiz(0));
            game.pauseGame();
            Tap(Button(1));
            Player.Run(5f);
            Assert.False(game._queuedVictory);
            Assert.Equal(50, game.ChickenTokens);
        }
    }
}
