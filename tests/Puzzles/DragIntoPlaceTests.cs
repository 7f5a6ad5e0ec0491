// Puzzles where pieces are dragged into places: eight mice (puzzle17_mouse), prison (puzzle_prison)
// and seventeen horses (puzzle_17horses).
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;
using static Game.Tests.Puzzles.MousePuzzles;

namespace Game.Tests.Puzzles
{
    public class DragIntoPlaceTests : GameTest
    {
        // ---- Eight mice: an 8 x 8 floor of boxes on layer 16 ("box" + column + two-digit row), the cat
        // on box404, the board's frame (also layer 16) on the right, and eight mice on the left.
        private static readonly string[] MiceAnswer = { "box101", "box205", "box308", "box406", "box503", "box607", "box702", "box804" };

        private static void MiceScene()
        {
            Camera(new Vector3(0f, 0f, -10f), Vector3.zero, 5f);
            var solver = new GameObject("puzzle").AddComponent<MousePuzzleSolver>();
            solver._RedGlow = new GameObject("RedGlow");
            solver._RedGlow.SetActive(false);
            for (int c = 1; c <= 8; c++)
                for (int r = 1; r <= 8; r++)
                {
                    GameObject box = PuzzleScene.Box("box" + c + "0" + r, new Vector3(c - 4.5f, r - 4.5f, 0f));
                    box.layer = 16;
                    box.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 0.2f);
                    MouseGridBox grid = box.AddComponent<MouseGridBox>();
                    grid.isSolutionBox = System.Array.IndexOf(MiceAnswer, box.name) >= 0;
                    grid.isIllegalMove = box.name == "box404";
                }
            GameObject frame = PuzzleScene.Box("frame", new Vector3(5.5f, 0f, 0f));
            frame.layer = 16;
            frame.GetComponent<BoxCollider>().size = new Vector3(1f, 9f, 0.2f);
            for (int i = 0; i < 8; i++)
            {
                GameObject mouse = PuzzleScene.Box("mouse" + i, new Vector3(-6.2f, i - 3.5f, -1f));
                mouse.transform.localScale = Vector3.one * 0.6f;
                mouse.AddComponent<AudioSource>();
                mouse.AddComponent<Mouse>().clips = new List<AudioClip> { new AudioClip("squeak", 0.3f) };
            }
        }

        private static void DragMouse(int mouse, string box)
        {
            Drag(GameObject.Find("mouse" + mouse).transform.position, GameObject.Find(box).transform.position);
        }

        private static void AssertMouseOn(int mouse, string box)
        {
            Vector3 m = GameObject.Find("mouse" + mouse).transform.position, b = GameObject.Find(box).transform.position;
            Assert.Equal(new Vector2(b.x, b.y), new Vector2(m.x, m.y));
        }

        private static void AssertMouseHome(int mouse)
        {
            Assert.Equal(new Vector3(-6.2f, mouse - 3.5f, -1f), GameObject.Find("mouse" + mouse).transform.position);
        }

        [Fact]
        public void EightMice_OnePerRowColumnAndDiagonalWins()
        {
            GameManager game = PlayLevel("puzzle17_mouse", MiceScene);
            for (int i = 0; i < 8; i++)
            {
                DragMouse(i, MiceAnswer[i]);
                AssertMouseOn(i, MiceAnswer[i]);
            }
            AssertWon(game, "puzzle17_mouse");
        }

        [Fact]
        public void EightMice_MiceInLineOrOnTheCatGoBackAndALiftedMouseFreesItsBox()
        {
            GameManager game = PlayLevel("puzzle17_mouse", MiceScene);
            GameObject glow = GameObject.Find("puzzle").GetComponent<MousePuzzleSolver>()._RedGlow;
            DragMouse(0, "box101");
            AssertMouseOn(0, "box101");

            DragMouse(1, "box202");
            AssertMouseHome(1);
            Assert.True(glow.activeSelf);
            Player.Run(1f);
            Assert.False(glow.activeSelf);

            DragMouse(1, "box404");
            AssertMouseHome(1);

            // Lifted off box101, mouse 0 no longer blocks its own column.
            Drag(GameObject.Find("box101").transform.position, GameObject.Find("box108").transform.position);
            AssertMouseOn(0, "box108");
            DragMouse(1, "box101");
            AssertMouseHome(1);
            Assert.Empty(Player.Errors);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
        }

        [Fact]
        public void EightMice_AMouseDroppedOnTheFrameGoesBack()
        {
            PlayLevel("puzzle17_mouse", MiceScene);
            DragMouse(2, "frame");
            AssertMouseHome(2);
            Assert.Empty(Player.Errors);
        }
    }
}
