// River crossings: passengers tapped on and off the boat, the boat tapped to row when a pilot is
// aboard; everyone across wins, a bank left in a forbidden state fails.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;
using Kind = BoatPassenger.PassengerType;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Builds river scenes from a puzzle type, seat sizes and passenger tuples, then plays each
    /// level by tapping passengers and the boat and checking states, positions and the win or loss.
    /// </summary>
    public class RiverCrossingTests : BoardPuzzleTest
    {
        /// <summary>
        /// boat and people are filled only when the action returned by River runs inside PlayLevel,
        /// so Cross and Tap work only after that.
        /// </summary>
        private Boat boat;
        private readonly Dictionary<string, BoatPassenger> people = new Dictionary<string, BoatPassenger>();

        // The banks at x = -5 (start) and 5, the boat between them at y = -3, each passenger on
        // its own line; a passenger takes a free seat of its size.
        private System.Action River(BoatPuzzleSolver.PuzzleType type, int[] seats, params (string name, Kind kind, int size, bool pilot)[] passengers)
        {
            return () =>
            {
                PuzzleScene.MainCamera();
                BoatPuzzleSolver solver = new GameObject("puzzle").AddComponent<BoatPuzzleSolver>();
                solver.puzzleType = type;
                solver.solutionEffect = new GameObject("effect").AddComponent<ParticleSystem>();
                // The boat starts on its start marker at x -1.5 and rows to the end marker at x
                // 1.5, both at y -3.
                boat = PuzzleScene.Box("boat", new Vector3(-1.5f, -3f, 0f)).AddComponent<Boat>();
                boat.transform.localScale = new Vector3(2f, 0.5f, 1f);
                boat.startPosition = PuzzleScene.Object("boatStart", new Vector3(-1.5f, -3f, 0f)).transform;
                boat.endPosition = PuzzleScene.Object("boatEnd", new Vector3(1.5f, -3f, 0f)).transform;
                boat.seats = new List<BoatSeat>();
                foreach (int size in seats)
                {
                    BoatSeat seat = PuzzleScene.Object("seat", boat.transform.position, boat.gameObject).AddComponent<BoatSeat>();
                    // Seats sit 0.4 apart in boat-local space: with sizes {1, 1, 2} they land at x
                    // -0.4, 0 and 0.4.
                    seat.transform.localPosition = new Vector3(0.4f * boat.seats.Count - 0.4f, 1.5f, -1f);
                    seat.size = size;
                    boat.seats.Add(seat);
                }
                // Set to 2 in every variant, whatever the number of seats.
                boat.size = 2;
                for (int i = 0; i < passengers.Length; i++)
                {
                    var p = passengers[i];
                    // Passenger i stands on line y = 3 - i at both banks, so in the wolf, goat and
                    // cabbage scene the goat, third in the list, is at y 1.
                    var y = 3f - i;
                    BoatPassenger passenger = PuzzleScene.Box(p.name, new Vector3(-5f, y, 0f)).AddComponent<BoatPassenger>();
                    passenger.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    passenger.type = p.kind;
                    passenger.size = p.size;
                    passenger.pilot = p.pilot;
                    passenger.startPosition = PuzzleScene.Object(p.name + "Start", new Vector3(-5f, y, 0f)).transform;
                    passenger.endPosition = PuzzleScene.Object(p.name + "End", new Vector3(5f, y, 0f)).transform;
                    passenger.startPosition.localScale = passenger.endPosition.localScale = passenger.transform.localScale;
                    // Keyed by name; a repeated name would overwrite the earlier entry.
                    people[p.name] = passenger;
                }
            };
        }

        // Taps the named passengers (on or off the boat), then rows across and waits for the arrival.
        private void Cross(params string[] board)
        {
            // The passengers are tapped first, while the boat is still at its bank, and only then
            // the boat, which is given 3 seconds to reach the other side.
            Tap(board);
            Tap(boat.gameObject);
            Player.Run(3f);
        }

        private void Tap(params string[] names)
        {
            foreach (string name in names)
                Tap(people[name].gameObject);
        }

        private System.Action WolfGoatCabbage()
        {
            // Two one-size seats and four one-size passengers, of whom only the man can pilot.
            return River(BoatPuzzleSolver.PuzzleType.WolfGoatCabbage, new[] { 1, 1 },
                ("man", Kind.Man, 1, true), ("wolf", Kind.Wolf, 1, false), ("goat", Kind.Goat, 1, false), ("cabbage", Kind.Cabbage, 1, false));
        }

        [Fact]
        public void WolfGoatAndCabbageAreFerriedAcross()
        {
            GameManager game = PlayLevel("puzzle75_wolfgoatcabbage", WolfGoatCabbage());
            // With only the goat aboard and no pilot, tapping the boat does not move it, as the
            // next two asserts check.
            Cross("goat");
            Assert.Equal(new Vector3(-1.5f, -3f, 0f), boat.transform.position);
            Assert.Equal(BoatPassenger.State.OnBoat, people["goat"].state);
            Cross("man");
            Assert.True(boat.atDestination);
            // Tapping an aboard passenger at the far bank puts it on its end marker: the goat,
            // third in the list, lands at (5, 1, 0).
            Tap("goat");
            Assert.Equal(BoatPassenger.State.AtDestination, people["goat"].state);
            Assert.Equal(new Vector3(5f, 1f, 0f), people["goat"].transform.position);
            // The man is never tapped off between crossings, so a Cross with no names rows him
            // back alone.
            Cross();
            Cross("wolf");
            Tap("wolf");
            Cross("goat");
            Tap("goat");
            Cross("cabbage");
            Tap("cabbage");
            Cross();
            Cross("goat");
            Tap("goat", "man");
            AssertWon(game, "puzzle75_wolfgoatcabbage");
        }

        [Fact]
        public void GoatLeftWithTheCabbageFails()
        {
            GameManager game = PlayLevel("puzzle75_wolfgoatcabbage", WolfGoatCabbage());
            // Man and wolf leave together, leaving goat and cabbage on the start bank, and the
            // level is lost.
            Cross("man", "wolf");
            AssertLost(game);
        }

        private System.Action Cannibals()
        {
            // Every passenger here can pilot, so any one aboard can row.
            return River(BoatPuzzleSolver.PuzzleType.CannibalsMissionaries, new[] { 1, 1 },
                ("m1", Kind.Missionary, 1, true), ("m2", Kind.Missionary, 1, true), ("m3", Kind.Missionary, 1, true),
                ("c1", Kind.Cannibal, 1, true), ("c2", Kind.Cannibal, 1, true), ("c3", Kind.Cannibal, 1, true));
        }

        [Fact]
        public void MissionariesAndCannibalsAreFerriedAcross()
        {
            GameManager game = PlayLevel("puzzle76_cannibals", Cannibals());
            // Passengers who are not tapped off stay aboard for the next crossing, so c1 rows back
            // after each of the first two trips.
            Cross("c1", "c2");
            Tap("c2");
            Cross();
            Cross("c3");
            Tap("c3");
            Cross();
            Tap("c1");
            Cross("m1", "m2");
            Tap("m1", "c2");
            Cross();
            Tap("c2");
            Cross("m3");
            Tap("m2", "m3");
            Cross("c3");
            Cross("c1");
            Tap("c1");
            Cross();
            Cross("c2");
            Tap("c2", "c3");
            AssertWon(game, "puzzle76_cannibals");
        }

        [Fact]
        public void MissionaryOutnumberedOnABankFails()
        {
            GameManager game = PlayLevel("puzzle76_cannibals", Cannibals());
            // Two missionaries cross, leaving one missionary with three cannibals at the start.
            Cross("m1", "m2");
            AssertLost(game);
        }

        [Fact]
        public void CentaursAndMinotaursCrossWithTheCentaurAlone()
        {
            // Centaurs have size 2 and the three seats sizes 1, 1 and 2; each centaur must cross
            // with no one else aboard.
            GameManager game = PlayLevel("puzzle77_centaurs", River(BoatPuzzleSolver.PuzzleType.CentaursMinotaurs, new[] { 1, 1, 2 },
                ("n1", Kind.Minotaur, 1, true), ("n2", Kind.Minotaur, 1, true),
                ("k1", Kind.Centaur, 2, true), ("k2", Kind.Centaur, 2, true), ("k3", Kind.Centaur, 2, true)));
            foreach (string centaur in new[] { "k1", "k2", "k3" })
            {
                // With n1 already aboard, the tapped centaur is expected to stay at the start.
                Tap("n1", centaur);
                Assert.Equal(BoatPassenger.State.AtStart, people[centaur].state);
                // Each round takes n2 over and n1 back, then the centaur alone, and brings n2
                // back, so both minotaurs end each round at the start with the boat.
                Cross("n2");
                Tap("n2");
                Cross();
                Tap("n1");
                Cross(centaur);
                Tap(centaur, "n2");
                Cross();
                Tap("n2");
            }
            // Both minotaurs cross last, together.
            Cross("n1", "n2");
            Tap("n1", "n2");
            AssertWon(game, "puzzle77_centaurs");
        }
    }
}
