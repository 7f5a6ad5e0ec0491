// Three cards (puzzle_threecards): a swipe up or down on a pile turns its card; the scene's submit
// button calls checkSolution.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class ThreeCardsTests : GameTest
    {
        /// <summary>
        /// Builds the scene that PlayLevel loads: a camera, the puzzle with a victory effect and
        /// eight blank 4 x 4 textures as its cards, and three boxes named Pile0 to Pile2 at x = -2,
        /// 0 and 2, which Swipe and Pile later find by name.
        /// </summary>
        private static void Piles()
        {
            PuzzleScene.MainCamera();
            ThreeCardsPuzzle puzzle = new GameObject("puzzle").AddComponent<ThreeCardsPuzzle>();
            puzzle.victoryEffect = new GameObject("VictoryEffect").AddComponent<ParticleSystem>();
            puzzle.cards = new List<Texture2D>();
            for (int i = 0; i < 8; i++)
                puzzle.cards.Add(new Texture2D(4, 4, TextureFormat.RGBA32, false));
            for (int i = 0; i < 3; i++)
                PuzzleScene.Box("Pile" + i, new Vector3(-2f + 2f * i, 0f, 0f)).AddComponent<ThreeCardsPile>();
        }

        // Presses on the pile and releases dy pixels higher (or lower, or at the same height).
        private static void Swipe(int pile, float dy, int times = 1)
        {
            // Each swipe is its own press, move and release, with a frame after each step so the
            // pile sees the three in turn; a dy of 0 releases at the point it pressed.
            for (int i = 0; i < times; i++)
            {
                Vector3 at = ScreenPoint(GameObject.Find("Pile" + pile));
                Player.PointerDown(at);
                Player.Frame();
                Player.PointerMove(at + new Vector3(0f, dy, 0f));
                Player.Frame();
                Player.PointerUp();
                Player.Frame();
            }
        }

        private static ThreeCardsPile Pile(int i)
        {
            return GameObject.Find("Pile" + i).GetComponent<ThreeCardsPile>();
        }

        private static void Submit()
        {
            // Calls the check directly, as the scene's submit button would.
            Object.FindObjectOfType<ThreeCardsPuzzle>().checkSolution();
        }

        [Fact]
        public void TheThreeRightCardsWin()
        {
            GameManager game = PlayLevel("puzzle_threecards", Piles);
            Swipe(0, 40f, 2);
            Swipe(1, 40f, 3);
            // Four down-swipes from card 0 are expected to land on 4, which is what stepping back
            // round the eight cards gives: 0, 7, 6, 5, 4.
            Swipe(2, -40f, 4);
            Assert.Equal(new[] { 2, 3, 4 }, new[] { Pile(0).cardIndex, Pile(1).cardIndex, Pile(2).cardIndex });
            // The pile's material must show the puzzle's texture at its cardIndex, here cards[4].
            Assert.Same(Object.FindObjectOfType<ThreeCardsPuzzle>().cards[4], Pile(2).GetComponent<Renderer>().material.mainTexture);
            Submit();
            AssertWon(game, "puzzle_threecards");
        }

        [Fact]
        public void OtherCardsFail()
        {
            GameManager game = PlayLevel("puzzle_threecards", Piles);
            Swipe(0, 40f, 2);
            Swipe(1, 40f, 3);
            // Pile 2 is never swiped and stays on card 0, so the submitted cards are 2, 3, 0.
            Submit();
            AssertLost(game);
            // The loss must come from the check itself, with nothing logged as an error.
            Assert.Empty(Player.Errors);
        }

        [Fact]
        public void ATapWithoutSwipeKeepsTheCard()
        {
            PlayLevel("puzzle_threecards", Piles);
            Swipe(0, 0f);
            Assert.Equal(0, Pile(0).cardIndex);
            // One down-swipe followed by two up-swipes is expected to give 1, so the down-swipe
            // from 0 must not stop at 0.
            Swipe(0, -40f);
            Swipe(0, 40f, 2);
            Assert.Equal(1, Pile(0).cardIndex);
        }
    }
}
