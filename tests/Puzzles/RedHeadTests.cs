// The red head (puzzle_theredhead): three ages counted up and down with the buttons, then submitted.
using System.Collections.Generic;
using Game.Tests.Support;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Each test builds the scene through Ages, then drives it only by tapping named objects and
    /// reading the number texts back as strings.
    /// </summary>
    public class RedHeadTests : GameTest
    {
        /// <summary>
        /// Lays out three columns at x = -2, 0 and 2: the number text at y 0, its Up button at y 1
        /// and its Down button at y -1, with one Submit button below them all.
        /// </summary>
        private static void Ages()
        {
            PuzzleScene.MainCamera();
            TheRedHeadPuzzle puzzle = new GameObject("puzzle").AddComponent<TheRedHeadPuzzle>();
            puzzle.firstSpeechBubble = PuzzleScene.Object("SpeechBubble", new Vector3(0f, 3f, 0f));
            puzzle._numbers = new List<TextMeshProUGUI>();
            // Column i gets _numbers[i], the text "Number"+i and the buttons "Up"+i and "Down"+i
            // carrying index i, so the list position, the names and the index all agree.
            for (int i = 0; i < 3; i++)
            {
                puzzle._numbers.Add(PuzzleScene.Object("Number" + i, new Vector3(-2f + 2f * i, 0f, 0f)).AddComponent<TextMeshProUGUI>());
                AgeButton("Up" + i, i, 1, 1f);
                AgeButton("Down" + i, i, -1, -1f);
            }
            // The submit button gets no index or amount; only its flag is set.
            PuzzleScene.Box("Submit", new Vector3(0f, -2.5f, 0f)).AddComponent<TheRedHeadPuzzleButton>().isSubmitButton = true;
        }

        private static void AgeButton(string name, int index, int amount, float y)
        {
            TheRedHeadPuzzleButton button = PuzzleScene.Box(name, new Vector3(-2f + 2f * index, y, 0f)).AddComponent<TheRedHeadPuzzleButton>();
            button.index = index;
            button.amount = amount;
        }

        /// <summary>
        /// Looks the button up by name on every tap; each name built in Ages is distinct, so the
        /// lookup finds the one button meant.
        /// </summary>
        private static void Press(string name, int times = 1)
        {
            for (int i = 0; i < times; i++)
                Tap(GameObject.Find(name));
        }

        private static string Number(int i)
        {
            return GameObject.Find("Number" + i).GetComponent<TextMeshProUGUI>().text;
        }

        [Fact]
        public void TwoTwoAndNineWinTheRedHead()
        {
            GameManager game = PlayLevel("puzzle_theredhead", Ages);
            // Starting from the shown 1, one Up gives 2 for each of the first two ages and eight
            // Ups give 9 for the third.
            Assert.Equal("1", Number(0));
            Press("Up0");
            Press("Up1");
            Press("Up2", 8);
            Assert.Equal(new[] { "2", "2", "9" }, new[] { Number(0), Number(1), Number(2) });
            Press("Submit");
            AssertWon(game, "puzzle_theredhead");
        }

        [Fact]
        public void TheAgesInAnotherOrderFail()
        {
            GameManager game = PlayLevel("puzzle_theredhead", Ages);
            // The same counts on other buttons give 9, 2, 2: the right ages in the wrong order,
            // which loses without logging an error.
            Press("Up0", 8);
            Press("Up1");
            Press("Up2");
            Press("Submit");
            AssertLost(game);
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void AnAgeStaysWithinOneToNinetyNine()
        {
            PlayLevel("puzzle_theredhead", Ages);
            // Down at 1 leaves 1, and 99 Ups from 2 would pass 100, yet the text stops at 99.
            Press("Down0");
            Assert.Equal("1", Number(0));
            Press("Up0");
            Assert.Equal("2", Number(0));
            Press("Up1", 99);
            Assert.Equal("99", Number(1));
        }
    }
}
