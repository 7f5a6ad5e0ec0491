// Lateral thinking (seven levels): the question on #QuestionText/#SubQuestionText; the answer typed
// into the scene's input field arrives at submitAnswer(text).
using System.Collections.Generic;
using Game.Tests.Support;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Each test plays a level ID through PlayLevel with Riddle building the scene, so the same
    /// riddle and accepted words serve every level; answers go in only through Type.
    /// </summary>
    public class LateralThinkingTests : GameTest
    {
        /// <summary>
        /// The question and sub-question objects start with empty TextMeshPro components, and the
        /// first test's asserts show the puzzle fills them in from its question and subQuestion
        /// fields.
        /// </summary>
        private static void Riddle()
        {
            PuzzleScene.MainCamera();
            LateralThinkingPuzzle puzzle = new GameObject("puzzle").AddComponent<LateralThinkingPuzzle>();
            puzzle.question = "A man pushes his car to a hotel and is bankrupt.";
            puzzle.subQuestion = "Type in your answer";
            puzzle.answers = new List<string> { "Monopoly", "board game" };
            PuzzleScene.Object("#QuestionText", new Vector3(0f, 3f, 0f)).AddComponent<TextMeshPro>();
            PuzzleScene.Object("#SubQuestionText", new Vector3(0f, 2f, 0f)).AddComponent<TextMeshPro>();
        }

        // The input field's end-edit handler, as the scene wires it.
        private static void Type(string text)
        {
            Object.FindObjectOfType<LateralThinkingPuzzle>().submitAnswer(text);
        }

        [Fact]
        public void AnAnswerHoldingAnAcceptedWordWinsTheHotel()
        {
            GameManager game = PlayLevel("puzzle_thehotel", Riddle);
            Assert.Equal("A man pushes his car to a hotel and is bankrupt.", GameObject.Find("#QuestionText").GetComponent<TextMeshPro>().text);
            Assert.Equal("Type in your answer", GameObject.Find("#SubQuestionText").GetComponent<TextMeshPro>().text);
            // The test expects a win because the answer contains the accepted "board game" when
            // case is ignored, although the whole answer is not equal to it.
            Type("he was playing a BOARD GAME");
            AssertWon(game, "puzzle_thehotel");
        }

        [Fact]
        public void AnotherAnswerFailsAndTheLevelStillPays()
        {
            GameManager game = PlayLevel("puzzle_rockstar", Riddle);
            // The answer contains neither accepted word, so the level is lost. The asserts after
            // it expect no logged errors and, once the game restarts from its saved state, 0 in
            // the level's currentChickens[0].
            Type("he ran out of petrol");
            AssertLost(game);
            Assert.Empty(Player.Errors);
            game = Reboot();
            Assert.Equal(0, System.Array.Find(game.levelData, d => d.currentLevelID == "puzzle_rockstar").currentChickens[0]);
        }

        [Fact]
        public void AnEmptyAnswerIsIgnored()
        {
            GameManager game = PlayLevel("puzzle_vertigo", Riddle);
            // An empty answer must change nothing: after five seconds no failure is queued and the
            // level is still in play, and the later lowercase answer still wins.
            Type("");
            Player.Run(5f);
            Assert.False(game._queuedFailure);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
            Type("monopoly");
            AssertWon(game, "puzzle_vertigo");
        }
    }
}
