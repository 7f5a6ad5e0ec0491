// Multiple choice (ten levels): the question and answers shown on #QuestionText and #AnswerButtons,
// a tap on an answer button submits its answer value.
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
        }

        private static GameObject Button(int n)
        {
            return GameObject.Find("#AnswerButtons").transform.FindChild("Button_" + n).gameObject;
        }

        [Fact]
        public void TappingTheRightAnswerWinsTheIronRing()
        {
            GameManager game = PlayLevel("puzzle_ironring", () => Quiz(0));
            Assert.Equal("Does the ring get larger, smaller or stay the same?", GameObject.Find("#QuestionText").GetComponent<TextMeshPro>().text);
            Assert.Equal("THE SAME", Button(3).transform.FindChild("Text").GetComponent<TextMeshPro>().text);
            Assert.False(Button(4).activeSelf);
            Tap(Button(1));
            AssertWon(game, "puzzle_ironring");
        }

        [Fact]
        public void AWrongAnswerFailsAndTheLevelPaysNothingLater()
        {
            GameManager game = PlayLevel("puzzle_icecube", () => Quiz(2));
            Tap(Button(1));
            AssertLost(game);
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
