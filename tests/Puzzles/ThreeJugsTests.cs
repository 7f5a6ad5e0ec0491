// The three jugs: buttons pour one jug into another as far as it fits; measuring out 4 wins.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class ThreeJugsTests : GameTest
    {
        /// <summary>
        /// Jugs keyed by capacity (8, 5, 3) and buttons keyed by "from&gt;to", both filled by Jugs.
        /// </summary>
        private readonly Dictionary<int, ThreeJugsPuzzleContainer> jugs = new Dictionary<int, ThreeJugsPuzzleContainer>();
        private readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();

        // Jugs of 8 (full), 5 and 3 side by side, each with its liquid; under each jug a button per
        // other jug pours into it.
        private void Jugs()
        {
            PuzzleScene.MainCamera();
            new GameObject("puzzle").AddComponent<ThreeJugsPuzzleSolver>();
            int[] sizes = { 8, 5, 3 };
            for (int i = 0; i < 3; i++)
            {
                // The jugs stand at x = -4, 0 and 4.
                GameObject jug = PuzzleScene.Object("jug" + sizes[i], new Vector3(4f * i - 4f, 1f, 0f));
                jug.AddComponent<AudioSource>();
                ThreeJugsPuzzleContainer c = jug.AddComponent<ThreeJugsPuzzleContainer>();
                c.capacity = sizes[i];
                c.level = i == 0 ? 8 : 0;
                c._liquid = PuzzleScene.Object("liquid", jug.transform.position, jug).transform;
                // A y scale of 2 is the liquid's full height; the tests expect it to settle at 2 ×
                // level / capacity.
                c._liquid.localScale = new Vector3(1f, 2f, 1f);
                jugs[sizes[i]] = c;
            }
            for (int i = 0; i < 3; i++)
                for (int j = 0, k = 0; j < 3; j++)
                    if (i != j)
                    {
                        string name = sizes[i] + ">" + sizes[j];
                        // The button under jug i pours from that jug into jug j. k counts 0 and 1
                        // across its two buttons, so under the 8 jug "8>5" sits at x = -4.6 and
                        // "8>3" at -3.4.
                        GameObject b = PuzzleScene.Box(name, new Vector3(4f * i - 4.6f + 1.2f * k++, -2f, 0f));
                        ThreeJugsPuzzleButton button = b.AddComponent<ThreeJugsPuzzleButton>();
                        button.from = jugs[sizes[i]];
                        button.to = jugs[sizes[j]];
                        buttons[name] = b;
                    }
        }

        private void Pour(string move)
        {
            Tap(buttons[move]);
        }

        private int[] Levels()
        {
            return new[] { jugs[8].level, jugs[5].level, jugs[3].level };
        }

        [Fact]
        public void ThreeJugsIsWonByMeasuringFour()
        {
            GameManager game = PlayLevel("puzzle_threejugs", Jugs);
            // The levels of the 8, 5 and 3 jugs go 8,0,0 → 3,5,0 → 3,2,3 → 6,2,0 → 6,0,2 → 1,5,2.
            foreach (string move in new[] { "8>5", "5>3", "3>8", "5>3", "8>5" })
                Pour(move);
            Assert.Equal(new[] { 1, 5, 2 }, Levels());
            Assert.False(game._queuedVictory);
            // The 3 jug holds 2 and takes only 1 more, which leaves 4 in the 5 jug and wins.
            Pour("5>3");
            Assert.Equal(new[] { 1, 4, 3 }, Levels());
            AssertWon(game, "puzzle_threejugs");
        }

        [Fact]
        public void PourStopsWhenTheOtherJugIsFullAndTheLiquidFollows()
        {
            GameManager game = PlayLevel("puzzle_threejugs", Jugs);
            Pour("8>3");
            // The 3 jug is already full, so this second pour changes nothing.
            Pour("8>3");
            Assert.Equal(new[] { 5, 0, 3 }, Levels());
            Pour("3>5");
            // The 5 jug holds 3 and has room for only 2, so the 8 jug drops from 5 to 3.
            Pour("8>5");
            Assert.Equal(new[] { 3, 5, 0 }, Levels());
            // Six seconds let each liquid reach its new height: 2 × 3 / 8 = 0.75 for the 8 jug,
            // the full 2 for the 5 jug and 0 for the empty 3 jug.
            Player.Run(6f);
            Assert.Equal(2f * 3f / 8f, jugs[8]._liquid.localScale.y, 2);
            Assert.Equal(2f, jugs[5]._liquid.localScale.y, 2);
            Assert.Equal(0f, jugs[3]._liquid.localScale.y, 2);
            Assert.False(game._queuedVictory);
            Assert.Empty(Player.Errors);
        }
    }
}
