// The bicycle tour: from Philadelphia, each tap on a highlighted town next to the last one rides
// there; 23 towns win, and the eraser undoes the last ride.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Taps towns and the eraser on a generated map and checks visited flags, overlay materials and
    /// road objects.
    /// </summary>
    public class BicycleTourTests : GameTest
    {
        /// <summary>
        /// chain[0] is "townPhilly" and chain[i] for i &gt; 0 is named "t" + (i + 1), so chain[1]
        /// is t2.
        /// </summary>
        private readonly List<BicycleTourPuzzleTownButton> chain = new List<BicycleTourPuzzleTownButton>();
        private BicycleTourPuzzleTownButton side;
        private GameObject eraser;
        /// <summary>
        /// Tests compare overlay materials to these two instances by reference, not by name.
        /// </summary>
        private Material visitable, visited;

        // Towns townPhilly, t2 … t23 in a chain over a 6 x 4 grid, a dead end "side" off t2, and the
        // eraser below the map.
        private void Map()
        {
            PuzzleScene.MainCamera();
            new GameObject("puzzle").AddComponent<BicycleTourPuzzleSolver>();
            visitable = new Material("visitable");
            visited = new Material("visited");
            for (int i = 0; i < 23; i++)
            {
                // Rows run back and forth so consecutive towns always sit next to each other: i =
                // 5 is row 0, column 5 and i = 6 is row 1, column 5 - 0 = 5, directly below it;
                // the last town, i = 22, is row 3, column 5 - 4 = 1.
                int row = i / 6, col = row % 2 == 0 ? i % 6 : 5 - i % 6;
                chain.Add(Town(i == 0 ? "townPhilly" : "t" + (i + 1), -3.75f + 1.5f * col, 2.25f - 1.5f * row));
                // Each town after the first gets one road to the town before it, making a single
                // chain from Philadelphia to t23.
                if (i > 0)
                    Road(chain[i - 1], chain[i]);
            }
            // The side town sits 1.5 above t2 (at x -2.25, y 2.25) and is joined only to t2, so
            // reaching it ends the ride there.
            side = Town("side", -2.25f, 3.75f);
            Road(chain[1], side);
            // At y -4.5 the eraser lies below the lowest row of towns (y -2.25).
            eraser = PuzzleScene.Box("eraser", new Vector3(4f, -4.5f, 0f));
            eraser.AddComponent<BicycleTourPuzzleEraseButton>();
        }

        private BicycleTourPuzzleTownButton Town(string name, float x, float y)
        {
            // Each town carries an "overlay" child with a renderer, read by Overlay, and an empty
            // "visitable" child.
            GameObject town = PuzzleScene.Box(name, new Vector3(x, y, 0f));
            PuzzleScene.Object("overlay", town.transform.position, town).AddComponent<MeshRenderer>();
            PuzzleScene.Object("visitable", town.transform.position, town);
            BicycleTourPuzzleTownButton button = town.AddComponent<BicycleTourPuzzleTownButton>();
            button.connections = new List<BicycleTourPuzzleTownButton.BicyleTourConnection>();
            button.visitableMaterial = visitable;
            button.visitedMaterial = visited;
            return button;
        }

        // One road between two towns, listed on both.
        private static void Road(BicycleTourPuzzleTownButton a, BicycleTourPuzzleTownButton b)
        {
            // The road object starts inactive at the midpoint between the two towns; a ride along
            // it is expected to switch it on.
            GameObject road = PuzzleScene.Object("road " + a.name + "-" + b.name, (a.transform.position + b.transform.position) * 0.5f);
            road.SetActive(false);
            // The same road object is stored on both towns, so whichever end is read, the same
            // road is seen.
            a.connections.Add(new BicycleTourPuzzleTownButton.BicyleTourConnection { town = b, road = road });
            b.connections.Add(new BicycleTourPuzzleTownButton.BicyleTourConnection { town = a, road = road });
        }

        private static Renderer Overlay(BicycleTourPuzzleTownButton town)
        {
            return town.transform.FindChild("overlay").renderer;
        }

        [Fact]
        public void BicycleTourIsWonAfterTwentyThreeTowns()
        {
            GameManager game = PlayLevel("puzzle_bicycletour", Map);
            // The detour to the dead end and the eraser tap in between must leave t3 reachable
            // from t2, so the chain can then be finished.
            Tap(chain[0].gameObject);
            Tap(chain[1].gameObject);
            Tap(side.gameObject);
            Tap(eraser);
            for (int i = 2; i < 23; i++)
            {
                Assert.False(game._queuedVictory);
                Tap(chain[i].gameObject);
                Assert.True(chain[i].visited);
            }
            Assert.False(side.visited);
            AssertWon(game, "puzzle_bicycletour");
        }

        [Fact]
        public void OnlyTheLastTownsUnvisitedNeighboursCanBeReached()
        {
            GameManager game = PlayLevel("puzzle_bicycletour", Map);
            // Before Philadelphia is visited, tapping t2 does nothing; afterwards t3, not a
            // neighbour of Philadelphia, and Philadelphia itself, already visited, are ignored.
            Tap(chain[1].gameObject);
            Assert.False(chain[1].visited);
            Tap(chain[0].gameObject);
            Tap(chain[2].gameObject);
            Tap(chain[0].gameObject);
            Assert.False(chain[2].visited);
            Tap(chain[1].gameObject);
            // With t2 the last town, its unvisited neighbour "side" shows the visitable material
            // while t4, not linked to t2, shows no overlay.
            Assert.True(Overlay(side).enabled);
            Assert.Same(visitable, Overlay(side).material);
            Tap(chain[0].gameObject);
            Assert.Same(visited, Overlay(chain[0]).material);
            Assert.False(Overlay(chain[3]).enabled);
        }

        [Fact]
        public void EraserUndoesOneRideButNeverLeavesPhiladelphia()
        {
            GameManager game = PlayLevel("puzzle_bicycletour", Map);
            Tap(chain[0].gameObject);
            Tap(chain[1].gameObject);
            // Philadelphia's only road is the one to t2, so connections[0] is the road that ride
            // switched on.
            GameObject road = chain[0].connections[0].road;
            Assert.True(road.activeSelf);
            Tap(eraser);
            Assert.False(chain[1].visited);
            Assert.False(road.activeSelf);
            Assert.Same(visitable, Overlay(chain[1]).material);
            Assert.True(Overlay(chain[1]).enabled);
            // With only Philadelphia left, another eraser tap keeps it visited, and riding to t2
            // works again without errors.
            Tap(eraser);
            Assert.True(chain[0].visited);
            Tap(chain[1].gameObject);
            Assert.True(chain[1].visited);
            Assert.Empty(Player.Errors);
        }
    }
}
