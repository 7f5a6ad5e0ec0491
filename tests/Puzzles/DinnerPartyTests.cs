// The dinner party: the glass dragged across the table to the diner who starts the count, then
// SUBMIT; seat 4 wins and any other seat loses.
using System.Collections.Generic;
using System.Linq;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class DinnerPartyTests : GameTest
    {
        private DinnerPartyPuzzle puzzle;
        private DinnerPartyCup cup;

        // A camera looking down on a round table: ten seats on a circle of radius 4 round the glass.
        private void Table()
        {
            Camera cam = PuzzleScene.MainCamera();
            cam.transform.position = new Vector3(0f, 10f, 0f);
            cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            GameObject root = new GameObject("puzzle");
            puzzle = root.AddComponent<DinnerPartyPuzzle>();
            puzzle.victoryEffect = PuzzleScene.Object("victory", Vector3.zero, root).AddComponent<ParticleSystem>();
            var seats = new List<GameObject>();
            for (int i = 0; i < 10; i++)
            {
                double a = (90.0 - 36.0 * i) * System.Math.PI / 180.0;
                seats.Add(PuzzleScene.Object("seat" + i, new Vector3(4f * (float)System.Math.Cos(a), 0f, 4f * (float)System.Math.Sin(a)), root));
            }
            puzzle._seats = seats;
            cup = PuzzleScene.Box("glass", Vector3.zero, root).AddComponent<DinnerPartyCup>();
            cup._seats = seats;
            puzzle._cup = cup;
        }

        // Drags the glass from where it stands to a table point, holding there a few frames.
        private void MoveGlass(Vector3 to)
        {
            Vector3 from = cup.transform.position;
            var path = new List<Vector3> { MouseMoves.At(from) };
            for (int i = 1; i <= 4; i++)
                path.Add(MouseMoves.At(Vector3.Lerp(from, to, i / 4f)));
            path.AddRange(Enumerable.Repeat(MouseMoves.At(to), 20));
            MouseMoves.Drag(path.ToArray());
        }

        [Fact]
        public void DinnerPartyIsWonWithTheGlassBeforeTheStarter()
        {
            GameManager game = PlayLevel("puzzle_dinnerparty", Table);
            MoveGlass(puzzle._seats[4].transform.position);
            Assert.Equal(4, cup.seatIndex);
            Assert.Equal(puzzle._seats[4].transform.position, cup.transform.position);
            puzzle.checkSolution();
            AssertWon(game, "puzzle_dinnerparty");
        }

        [Fact]
        public void DinnerPartyIsLostWithTheGlassAtAnotherSeat()
        {
            GameManager game = PlayLevel("puzzle_dinnerparty", Table);
            MoveGlass(puzzle._seats[7].transform.position);
            Assert.Equal(7, cup.seatIndex);
            puzzle.checkSolution();
            AssertLost(game);
        }

        [Fact]
        public void GlassDroppedAwayFromEverySeatGoesBack()
        {
            GameManager game = PlayLevel("puzzle_dinnerparty", Table);
            MoveGlass(new Vector3(1.5f, 0f, 0.5f));
            Assert.Equal(-1, cup.seatIndex);
            Assert.Equal(Vector3.zero, cup.transform.position);
            Assert.Empty(Player.Errors);
        }
    }
}
