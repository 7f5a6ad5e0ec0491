// Puzzles where things are arranged and then judged: party (puzzle11_party), round table
// (puzzle_roundtable) and monkey and coconuts (puzzle_monkeyandcoconuts).
using System.Collections.Generic;
using System.Linq;
using Game.Tests.Support;
using UnityEngine;
using Xunit;
using static Game.Tests.Puzzles.MousePuzzles;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Each test hands one of the scene builders below to PlayLevel, plays the puzzle with taps,
    /// drags and carried pointers, and ends on AssertWon, AssertLost or AssertStillPlaying. The
    /// helpers find objects by the names the builders give them, so renaming an object means
    /// renaming it in both places.
    /// </summary>
    public class ArrangementTests : GameTest
    {
        // ---- Party: the picture's short and long pieces (each snapping by the point at its middle) below
        // four anchors, seen from above, and three ladies of whom the middle one is the winning button.
        private static void PartyScene()
        {
            TopDown(5f);
            PartyPuzzle party = new GameObject("puzzle").AddComponent<PartyPuzzle>();
            party._anchor1 = Anchor("Anchor1", new Vector3(-2f, 0f, 2f));
            party._anchor2 = Anchor("Anchor2", new Vector3(2f, 0f, 2f));
            party._anchor3 = Anchor("Anchor3", new Vector3(-2f, 0f, -1f));
            party._anchor4 = Anchor("Anchor4", new Vector3(2f, 0f, -1f));
            // Both pieces share the same four anchors, so either piece can snap to any anchor;
            // only solutionSnapPoint marks the right one.
            GameObject[] anchors = { party._anchor1, party._anchor2, party._anchor3, party._anchor4 };
            // The short piece belongs on Anchor2 and the long one on Anchor1, and both start below
            // the anchors, away from all of them.
            party._shortPiece = PictureBit("Short", new Vector3(-4f, 0f, -4f), 1.5f, anchors, party._anchor2);
            party._longPiece = PictureBit("Long", new Vector3(3.5f, 0f, -4f), 3f, anchors, party._anchor1);
            party.fanfare = Particles("fanfare");
            party._topText = new GameObject("TopText").AddComponent<TMPro.TextMeshPro>();
            party.answerRoot = new GameObject("Answer");
            // The answer root starts hidden.
            party.answerRoot.SetActive(false);
            for (int i = 0; i < 3; i++)
            {
                // For i = 0, 1 and 2 the ladies stand at x = -4, 0 and 4, and only the middle one,
                // Lady1, gets winningPiece true.
                GameObject lady = PuzzleScene.Box("Lady" + i, new Vector3((i - 1) * 4f, 0.5f, 4.3f));
                lady.transform.localScale = Vector3.one * 0.8f;
                lady.AddComponent<AudioSource>();
                lady.AddComponent<PartyPuzzleWinButton>().winningPiece = i == 1;
            }
        }

        private static GameObject Anchor(string name, Vector3 position)
        {
            GameObject anchor = PuzzleScene.Object(name, position);
            anchor.transform.localScale = Vector3.one * 0.5f;
            return anchor;
        }

        private static SnappingPuzzlePiece PictureBit(string name, Vector3 position, float length, GameObject[] anchors, GameObject solution)
        {
            GameObject go = PuzzleScene.Box(name, position);
            go.GetComponent<BoxCollider>().size = new Vector3(length, 0.2f, 1f);
            SnappingPuzzlePiece piece = go.AddComponent<SnappingPuzzlePiece>();
            // The snap point is a child placed at the piece's own position, so it sits at the
            // piece's middle and moves with it when the piece is dragged.
            piece.snapPoint = PuzzleScene.Object(name + "Snap", position, go);
            piece.snapPoint.transform.localScale = Vector3.one * 0.5f;
            piece.snapPointAnchors = anchors;
            piece.solutionSnapPoint = solution;
            return piece;
        }

        // Drops the piece a little off the point, as a hand does (within an anchor's snap radius).
        private static void Place(string piece, Vector3 to)
        {
            // The drop lands 0.3 to the right and 0.2 back of the target, about 0.36 off, so a
            // placement only lands exactly if the anchor pulls the piece onto itself; the party
            // win test checks this on ShortSnap.
            Drag(GameObject.Find(piece).transform.position, to + new Vector3(0.3f, 0f, -0.2f));
        }

        private static GameObject AnchorOf(string piece)
        {
            // This is null while the piece rests on no anchor.
            return GameObject.Find(piece).GetComponent<SnappingPuzzlePiece>().GetCurrentAnchor();
        }

        [Fact]
        public void Party_PiecesOnTheirAnchorsAndTheRightLadyTappedWins()
        {
            GameManager game = PlayLevel("puzzle11_party", PartyScene);
            Place("Short", GameObject.Find("Anchor2").transform.position);
            Place("Long", GameObject.Find("Anchor1").transform.position);
            Assert.Equal(GameObject.Find("Anchor2").transform.position, GameObject.Find("ShortSnap").transform.position);
            Tap(GameObject.Find("Lady1"));
            AssertWon(game, "puzzle11_party");
        }

        [Fact]
        public void Party_OnlyAMatchingPairAndTheWinningLadyWin()
        {
            GameManager game = PlayLevel("puzzle11_party", PartyScene);
            // With no piece placed, tapping Lady1 only plays her sound, and the game is checked as
            // still playing at the end.
            Tap(GameObject.Find("Lady1"));
            Assert.True(GameObject.Find("Lady1").GetComponent<AudioSource>().isPlaying);
            // A drop near the origin lands about 1.9 from the nearest anchor (Anchor4), too far to
            // snap.
            Place("Short", Vector3.zero);
            Assert.Null(AnchorOf("Short"));
            // Both pieces now sit on anchors, but the short one is on the wrong one, so the next
            // tap on Lady1 must not win. After that the short piece is right, but Lady0 is tapped
            // instead.
            Place("Short", GameObject.Find("Anchor4").transform.position);
            Place("Long", GameObject.Find("Anchor1").transform.position);
            Assert.Equal("Anchor4", AnchorOf("Short").name);
            Tap(GameObject.Find("Lady1"));
            Place("Short", GameObject.Find("Anchor2").transform.position);
            Tap(GameObject.Find("Lady0"));
            // Three seconds give any queued win time to show before the check.
            Player.Run(3f);
            AssertStillPlaying(game);
        }

        // ---- Round table: eight seats round the table (list order clockwise from the top), a knight on
        // each whose index is its place counted from Tom (index 0, at S0), knights 1 and 2 swapped, the cup
        // in the middle.
        private static void RoundTableScene()
        {
            TopDown(5f);
            RoundTablePuzzle table = new GameObject("puzzle").AddComponent<RoundTablePuzzle>();
            table.victoryEffect = Particles("victory");
            table._seats = new List<GameObject>();
            for (int k = 0; k < 8; k++)
            {
                // Angles start at 90 degrees and fall by 45 per seat. That puts S0 at (0, 0, 3) at
                // the top, S2 at (3, 0, 0) on the right and S4 at the bottom, which runs clockwise
                // when seen from above.
                double a = (90 - 45 * k) * System.Math.PI / 180.0;
                table._seats.Add(PuzzleScene.Object("S" + k, new Vector3((float)System.Math.Cos(a) * 3f, 0f, (float)System.Math.Sin(a) * 3f)));
            }
            // Seat 1 holds knight 2 and seat 2 holds knight 1; every other seat holds the knight
            // with its own number.
            int[] knightAt = { 0, 2, 1, 3, 4, 5, 6, 7 };
            for (int k = 0; k < 8; k++)
            {
                GameObject seat = table._seats[k];
                RoundTablePiece knight = PuzzleScene.Box("Knight" + knightAt[k], seat.transform.position).AddComponent<RoundTablePiece>();
                knight.seat = seat;
                knight.index = knightAt[k];
            }
            // Tom is knight 0, found by the name the loop just gave it.
            table._tom = GameObject.Find("Knight0").GetComponent<RoundTablePiece>();
            GameObject cup = PuzzleScene.Box("Cup", Vector3.zero);
            cup.transform.localScale = Vector3.one * 0.6f;
            table._cup = cup.AddComponent<RoundTableCup>();
            // The cup gets the same seat list, so its seatIndex counts seats in the same order as
            // the table's.
            table._cup._seats = table._seats;
        }

        private static Vector3 Seat(int k)
        {
            return GameObject.Find("S" + k).transform.position;
        }

        private static void AssertSeated(int knight, int seat)
        {
            RoundTablePiece piece = GameObject.Find("Knight" + knight).GetComponent<RoundTablePiece>();
            Assert.Equal("S" + seat, piece.seat.name);
            // The test checks both the assigned seat and the knight's position, so a knight that
            // has been assigned but has not yet settled fails.
            Assert.True((piece.transform.position - Seat(seat)).magnitude < 0.05f);
        }

        // Holds the knight at one seat and carries it over the seats in turn (moving in so many frames,
        // then holding so many), lets go and lets the knights settle.
        private static void Carry(int from, params (int seat, int steps, int hold)[] legs)
        {
            Player.PointerDown(At(Seat(from)));
            // One frame with the pointer down lets the knight be picked up before it moves.
            Player.Frame();
            foreach ((int seat, int steps, int hold) in legs)
            {
                MoveTo(Seat(from), Seat(seat), steps, hold);
                // Each leg starts where the last one ended, so legs chain from seat to seat.
                from = seat;
            }
            Player.PointerUp();
            // Two seconds let knights moved by a swap get back to their seats before anything is
            // asserted.
            Player.Run(2f);
        }

        private static void Submit()
        {
            // The solution is checked directly rather than through a button.
            Object.FindObjectOfType<RoundTablePuzzle>().checkSolution();
        }

        [Fact]
        public void RoundTable_KnightsInOrderFromTomAndTheCupBeforeHimWins()
        {
            GameManager game = PlayLevel("puzzle_roundtable", RoundTableScene);
            // Carrying knight 1 from seat 2 over seat 1 swaps it with knight 2, which puts both in
            // order. The cup then goes from the middle to seat 0, in front of Tom.
            Carry(2, (1, 10, 15));
            Drag(Vector3.zero, Seat(0), 10, 15);
            AssertSeated(1, 1);
            AssertSeated(2, 2);
            Assert.Equal(0, Object.FindObjectOfType<RoundTableCup>().seatIndex);
            Submit();
            AssertWon(game, "puzzle_roundtable");
        }

        [Fact]
        public void RoundTable_AWrongSeatingFails()
        {
            GameManager game = PlayLevel("puzzle_roundtable", RoundTableScene);
            // Only the cup is moved, so knights 1 and 2 stay swapped and the check loses.
            Drag(Vector3.zero, Seat(0), 10, 15);
            Submit();
            AssertLost(game);
        }

        [Fact]
        public void RoundTable_ASwapPreviewIsUndoneWhenTheDragMovesOn()
        {
            GameManager game = PlayLevel("puzzle_roundtable", RoundTableScene);
            // Over seat 1 and back onto its own seat: no swap.
            Carry(2, (1, 10, 15), (2, 10, 15));
            AssertSeated(1, 2);
            AssertSeated(2, 1);
            // Back over seat 1 before its knight has got home from the preview: no swap.
            Carry(2, (1, 10, 10), (2, 5, 8), (1, 3, 8));
            AssertSeated(1, 2);
            AssertSeated(2, 1);
            // Over seat 1 on to seat 0: the swap is with Tom, and knight 2 stays.
            Carry(2, (1, 10, 15), (0, 10, 15));
            // Knight 1 ends on Tom's seat, and Tom takes seat 2, the seat knight 1 was carried
            // from.
            AssertSeated(1, 0);
            AssertSeated(0, 2);
            AssertSeated(2, 1);
            AssertStillPlaying(game);
        }

        // ---- Monkey and coconuts: the island (an ellipse of 300 x 200 round the origin, one pixel a unit)
        // in four sectors that must end with 8, 4, 2 and 1 coconuts (top right, bottom right, bottom left,
        // top left), the tree at its top, the Done button in the sea.
        private static void CoconutsScene()
        {
            Camera(new Vector3(0f, 0f, -100f), Vector3.zero, Screen.height / 2f);
            GameObject go = PuzzleScene.Box("puzzle", new Vector3(0f, 0f, 10f));
            // The backing box is 600 by 400, twice the island extents set below, and lies 10
            // further from the camera than the plane the coconuts are dragged in.
            go.transform.localScale = new Vector3(600f, 400f, 1f);
            MonkeyAndCoconutsPuzzle puzzle = go.AddComponent<MonkeyAndCoconutsPuzzle>();
            puzzle.victoryFanfare = Particles("fanfare");
            puzzle.islandExtents = PuzzleScene.Object("IslandExtents", new Vector3(300f, 200f, 0f));
            // Each mark is paired by index with a target count in counts, so reordering one array
            // without the other changes the winning share.
            Vector3[] marks = { new Vector3(0f, 150f, 0f), new Vector3(250f, 0f, 0f), new Vector3(0f, -150f, 0f), new Vector3(-250f, 0f, 0f) };
            int[] counts = { 8, 4, 2, 1 };
            puzzle.sectors = new MonkeyAndCoconutsSector[4];
            for (int i = 0; i < 4; i++)
            {
                puzzle.sectors[i] = PuzzleScene.Object("Sector" + i, marks[i]).AddComponent<MonkeyAndCoconutsSector>();
                puzzle.sectors[i].coconutsInSolution = counts[i];
            }
            GameObject coconut = PuzzleScene.Box("Coconut", new Vector3(0f, -600f, 0f));
            coconut.transform.localScale = new Vector3(40f, 40f, 1f);
            MonkeyAndCoconutsCoconut template = coconut.AddComponent<MonkeyAndCoconutsCoconut>();
            template.puzzle = puzzle;
            template.splitCoconutMaterial = new Material("half");
            // The template is inactive and parked at y = -600, below the island, and Coconuts()
            // does not count it; the Single() calls in the tests rely on that.
            coconut.SetActive(false);
            puzzle.coconutPrefab = coconut;
            GameObject tree = PuzzleScene.Box("Tree", new Vector3(0f, 150f, 0f));
            tree.transform.localScale = new Vector3(60f, 60f, 1f);
            tree.AddComponent<MonkeyAndCoconutsTree>();
            GameObject done = PuzzleScene.Box("Done", new Vector3(420f, -300f, 0f));
            done.transform.localScale = new Vector3(80f, 40f, 1f);
            done.AddComponent<MonkeyAndCoconutsDoneButton>();
        }

        private static MonkeyAndCoconutsCoconut[] Coconuts()
        {
            return (MonkeyAndCoconutsCoconut[])Object.FindObjectsOfType(typeof(MonkeyAndCoconutsCoconut));
        }

        // Taps the tree and drags the coconut that falls to the given spot.
        private void PickAndCarry(Vector3 spot)
        {
            MonkeyAndCoconutsCoconut[] before = Coconuts();
            Tap(GameObject.Find("Tree"));
            // Single() requires that each tap on the tree drops exactly one new coconut.
            MonkeyAndCoconutsCoconut fallen = Coconuts().Single(c => !before.Contains(c));
            Drag(fallen.transform.position, spot);
            // Only x and y are compared, so the coconut must end within 0.01 of the spot in the
            // drawing plane, whatever its depth.
            Assert.True((new Vector2(spot.x, spot.y) - new Vector2(fallen.transform.position.x, fallen.transform.position.y)).magnitude < 0.01f);
        }

        // Eight coconuts top right, four bottom right, two bottom left, one top left at (-200, 50).
        private void CarryTheWinningShare()
        {
            for (int k = 0; k < 8; k++)
                PickAndCarry(new Vector3(150f + 45f * (k % 3), 20f + 45f * (k / 3), 0f));
            for (int k = 0; k < 4; k++)
                PickAndCarry(new Vector3(150f + 45f * (k % 2), -40f - 45f * (k / 2), 0f));
            PickAndCarry(new Vector3(-150f, -40f, 0f));
            PickAndCarry(new Vector3(-195f, -40f, 0f));
            PickAndCarry(new Vector3(-200f, 50f, 0f));
        }

        [Fact]
        public void MonkeyAndCoconuts_EightFourTwoAndOneWins()
        {
            GameManager game = PlayLevel("puzzle_monkeyandcoconuts", CoconutsScene);
            CarryTheWinningShare();
            Tap(GameObject.Find("Done"));
            AssertWon(game, "puzzle_monkeyandcoconuts");
        }

        // Done again, after a coconut is moved in the two seconds before the win shows, fails nothing.
        [Fact]
        public void MonkeyAndCoconuts_AWinStaysWonWhenDoneIsPressedAgain()
        {
            GameManager game = PlayLevel("puzzle_monkeyandcoconuts", CoconutsScene);
            CarryTheWinningShare();
            Tap(GameObject.Find("Done"));
            // Moving the top-left coconut to (100, 100) leaves top left empty and puts nine in top
            // right, a wrong share, yet the win already earned still stands.
            Drag(new Vector3(-200f, 50f, 0f), new Vector3(100f, 100f, 0f));
            Tap(GameObject.Find("Done"));
            AssertWon(game, "puzzle_monkeyandcoconuts");
        }

        [Fact]
        public void MonkeyAndCoconuts_ATapOnTheIslandBesideACoconutLeavesItWhole()
        {
            GameManager game = PlayLevel("puzzle_monkeyandcoconuts", CoconutsScene);
            PickAndCarry(new Vector3(-200f, 50f, 0f));
            // The tap lands 40 to the right of the coconut's centre, beyond its half-width of 20.
            Player.Tap(At(new Vector3(-160f, 50f, 0f)));
            Assert.False(Coconuts().Single().isHalfcoconut);
            AssertStillPlaying(game);
        }

        [Fact]
        public void MonkeyAndCoconuts_ASwipeHalvesACoconutAndAWrongShareFails()
        {
            GameManager game = PlayLevel("puzzle_monkeyandcoconuts", CoconutsScene);
            PickAndCarry(new Vector3(-200f, 50f, 0f));
            // The swipe runs from 60 left of the coconut at (-200, 50) to 60 right of it, crossing
            // it completely at its own height.
            Drag(new Vector3(-260f, 50f, 0f), new Vector3(-140f, 50f, 0f));
            MonkeyAndCoconutsCoconut[] halves = Coconuts();
            Assert.Equal(2, halves.Length);
            // Both pieces must be halves, and a single halved coconut does not match the shares,
            // so Done loses.
            Assert.All(halves, c => Assert.True(c.isHalfcoconut));
            Tap(GameObject.Find("Done"));
            AssertLost(game);
        }
    }
}
