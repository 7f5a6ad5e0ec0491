// Farm painting: a colour picked with a selector, squares painted by tapping them (medieval: by
// dragging across them while held); the fields the rule asks for win.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Each test builds its board inside PlayLevel, then picks a colour and paints through Paint or
    /// Stroke, which tap or drag at the screen points of objects kept in squares and selectors.
    /// </summary>
    public class FarmTests : BoardPuzzleTest
    {
        private FarmState farm;
        /// <summary>
        /// Squares by name, filled by Square; a repeated name replaces the earlier entry.
        /// </summary>
        private readonly Dictionary<string, FarmBlock> squares = new Dictionary<string, FarmBlock>();
        /// <summary>
        /// Selectors by group, including -1, the group that clears a square.
        /// </summary>
        private readonly Dictionary<int, GameObject> selectors = new Dictionary<int, GameObject>();
        /// <summary>
        /// A selector's group is its index here, so group 0 paints with the first material and
        /// group 1 with the second.
        /// </summary>
        private readonly Material[] colours = { new Material("red"), new Material("blue") };

        private void Farm(bool mustMatch)
        {
            PuzzleScene.MainCamera();
            farm = new GameObject("puzzle").AddComponent<FarmState>();
            farm.groupMaterials = colours;
            farm.groupMustMatchSolution = mustMatch;
            farm.fanfare = new GameObject("fanfare").AddComponent<ParticleSystem>();
            // Starting at -1 adds the clearing selector above the colour ones: group -1 sits at y
            // 3.5, group 0 at 2 and group 1 at 0.5, all at x -5, clear of the squares.
            for (int group = -1; group < colours.Length; group++)
            {
                GameObject selector = PuzzleScene.Box("selector" + group, new Vector3(-5f, 2f - 1.5f * group, 0f));
                selector.AddComponent<BlockGroupSelector>().group = group;
                selectors[group] = selector;
            }
        }

        private FarmBlock Square(string name, int field, float x, float y, float size = 1f)
        {
            FarmBlock square = PuzzleScene.Box(name, new Vector3(x, y, 0f)).AddComponent<FarmBlock>();
            square.transform.localScale = new Vector3(size, size, size);
            // A field of -1 marks a square outside every field, as the oak is.
            square.solutionGroup = field;
            squares[name] = square;
            return square;
        }

        // A on the left and B on the right make field 0, C and D below them field 1; a corner
        // between A and B shows when both are painted.
        private GameObject corner;

        private void DividedFarm()
        {
            Farm(false);
            Square("A", 0, 0f, 1f);
            Square("B", 0, 1.2f, 1f);
            Square("C", 1, 0f, -0.5f);
            Square("D", 1, 1.2f, -0.5f);
            // The corner sits at x 0.6, midway between A at 0 and B at 1.2, on their row.
            corner = PuzzleScene.Box("corner", new Vector3(0.6f, 1f, 0f));
            corner.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            corner.AddComponent<FarmBlockCorner>();
            corner.AddComponent<FarmBlockOverlay>();
        }

        private void Paint(int colour, params string[] names)
        {
            // Tapping the selector first sets the colour; with no names Paint only picks it.
            Tap(selectors[colour]);
            foreach (string name in names)
                Tap(squares[name].gameObject);
        }

        [Fact]
        public void DividedFarmIsWonWithEachFieldInItsOwnColour()
        {
            GameManager game = PlayLevel("puzzle80_dividedfarm", DividedFarm);
            // Squares start hidden and are shown once painted.
            Assert.False(squares["A"].renderer.enabled);
            Paint(0, "A");
            Assert.False(corner.renderer.enabled);
            Paint(0, "B");
            Assert.True(squares["B"].renderer.enabled);
            // The painted square holds the very material kept for group 0.
            Assert.Same(colours[0], squares["B"].renderer.material);
            Assert.True(corner.renderer.enabled);
            Paint(1, "C", "D");
            AssertWon(game, "puzzle80_dividedfarm");
        }

        [Fact]
        public void FieldWithAnUnpaintedSquareIsNotFinished()
        {
            GameManager game = PlayLevel("puzzle80_dividedfarm", DividedFarm);
            Paint(0, "A", "B");
            // Field 1 still has C unpainted, so the board is not yet finished.
            Paint(1, "D");
            NotWon(game);
            Paint(1, "C");
            AssertWon(game, "puzzle80_dividedfarm");
        }

        [Fact]
        public void FourOaksNeedsTwoFieldsOfDifferentColoursAndLeavesTheOaksOut()
        {
            GameManager game = PlayLevel("puzzle84_fouroaks", () =>
            {
                Farm(false);
                Square("A", 0, 0f, 0f);
                Square("B", 1, 1.2f, 0f);
                // The oak is never painted, yet the win below still comes.
                Square("oak", -1, 2.4f, 0f);
            });
            // Both fields in colour 0 is not a win; repainting B in colour 1 gives the two fields
            // different colours and wins.
            Paint(0, "A", "B");
            NotWon(game);
            Paint(1, "B");
            AssertWon(game, "puzzle84_fouroaks");
        }

        [Fact]
        public void JapanesePrincessIsWonWhenTheEraserPutsAWrongSquareRight()
        {
            GameManager game = PlayLevel("puzzle97_japaneseprincess", () =>
            {
                Farm(true);
                Square("A", 0, 0f, 0f);
                Square("B", 1, 1.2f, 0f);
            });
            // B belongs to field 1 but is painted colour 0, so the board is not won.
            Paint(0, "A", "B");
            NotWon(game);
            // Group -1 resets B to currentGroup -1 and hides it.
            Paint(-1, "B");
            Assert.Equal(-1, squares["B"].currentGroup);
            Assert.False(squares["B"].renderer.enabled);
            Paint(1, "B");
            AssertWon(game, "puzzle97_japaneseprincess");
        }

        // Two rows of three touching squares (field 0 above, 1 below), each a fifth of its
        // collider's size, as the neighbour search measures by scale squared.
        private void Medieval()
        {
            Farm(true);
            for (int i = 0; i < 3; i++)
            {
                foreach (var (row, field, y) in new[] { ("top", 0, 1f), ("low", 1, -1f) })
                {
                    // Scale 0.2 times collider 6.2 makes each square 1.24 wide, equal to the x
                    // spacing, so squares in a row touch; the rows at y 1 and -1 leave a gap of
                    // 0.76.
                    FarmBlock square = Square(row + i, field, 1.24f * i, y, 0.2f);
                    square.isMedieval = square.isRow = true;
                    square.GetComponent<BoxCollider>().size = new Vector3(6.2f, 6.2f, 1f);
                }
            }
        }

        private void Stroke(int colour, string from, string to)
        {
            Tap(selectors[colour]);
            // Drags between the two squares' screen points in 24 steps while the chosen colour is
            // held.
            SlidingBoard.DragScreen(ScreenPoint(squares[from].gameObject), ScreenPoint(squares[to].gameObject), 24);
        }

        [Fact]
        public void MedievalLinesArePaintedByDraggingAlongTheRows()
        {
            GameManager game = PlayLevel("puzzle98_medieval", Medieval);
            // After setup the middle top square's neighbour list holds two squares.
            Assert.Equal(2, squares["top1"]._blocks.Count);
            Stroke(0, "top0", "top2");
            Assert.All(new[] { "top0", "top1", "top2" }, n => Assert.Equal(0, squares[n].currentGroup));
            Stroke(1, "low0", "low2");
            AssertWon(game, "puzzle98_medieval");
        }

        [Fact]
        public void MedievalSquareNextToAnotherColourIsNotPainted()
        {
            GameManager game = PlayLevel("puzzle98_medieval", Medieval);
            Tap(selectors[0]);
            Vector3 top0 = ScreenPoint(squares["top0"].gameObject);
            // A 10-pixel drag in 2 steps that stays on top0 leaves it in colour 0.
            SlidingBoard.DragScreen(top0, top0 + new Vector3(10f, 0f, 0f), 2);
            Assert.Equal(0, squares["top0"].currentGroup);
            // Dragging colour 1 from top2 back towards top0: top2 takes colour 1, but top1,
            // touching top0 already in colour 0, stays at -1.
            Stroke(1, "top2", "top0");
            Assert.Equal(1, squares["top2"].currentGroup);
            Assert.Equal(-1, squares["top1"].currentGroup);
            NotWon(game);
        }
    }
}
