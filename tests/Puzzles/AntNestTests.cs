// The ant nest: tapping an ant walks it into the first empty chamber linked to its own; every ant in
// its own chamber wins.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class AntNestTests : GameTest
    {
        private AntNestPuzzleAnt x, y;

        // Chambers L - M - R in a row and T above M, linked M -> T -> R; ant x sits in L and y in R,
        // and each belongs in the other's chamber.
        private void Nest()
        {
            PuzzleScene.MainCamera();
            new GameObject("puzzle").AddComponent<AntNestPuzzleSolver>();
            AntNestPuzzleSlot l = Chamber("L", -3f, 0f), m = Chamber("M", 0f, 0f), r = Chamber("R", 3f, 0f), t = Chamber("T", 0f, 3f);
            l.connections = new[] { m };
            m.connections = new[] { t, l, r };
            t.connections = new[] { r, m };
            r.connections = new[] { m };
            x = Ant("x", l);
            y = Ant("y", r);
            l.correctAnt = y;
            r.correctAnt = x;
        }

        private static AntNestPuzzleSlot Chamber(string name, float px, float py)
        {
            return PuzzleScene.Object(name, new Vector3(px, py, 0f)).AddComponent<AntNestPuzzleSlot>();
        }

        private static AntNestPuzzleAnt Ant(string name, AntNestPuzzleSlot home)
        {
            AntNestPuzzleAnt ant = PuzzleScene.Box(name, home.transform.position).AddComponent<AntNestPuzzleAnt>();
            ant.gameObject.AddComponent<AudioSource>();
            ant.currentSlot = home;
            home.currentAnt = ant;
            return ant;
        }

        [Fact]
        public void AntNestIsWonWithEveryAntInItsChamber()
        {
            GameManager game = PlayLevel("puzzle_antnest", Nest);
            foreach (AntNestPuzzleAnt ant in new[] { x, x, y, y, x })
                Tap(ant.gameObject);
            Assert.Equal("R", x.currentSlot.name);
            Assert.Equal("L", y.currentSlot.name);
            Assert.Equal(x.transform.position, x.currentSlot.transform.position);
            AssertWon(game, "puzzle_antnest");
        }

        [Fact]
        public void AntWithEveryLinkedChamberFullStaysPut()
        {
            GameManager game = PlayLevel("puzzle_antnest", Nest);
            Tap(x.gameObject);
            Tap(y.gameObject);
            Assert.Equal("M", x.currentSlot.name);
            Assert.Equal("R", y.currentSlot.name);
            Assert.Same(y, y.currentSlot.currentAnt);
            Player.Run(1f);
            Assert.False(game._queuedVictory);
        }
    }
}
