// The paradox triangle (puzzle_impossible_triangle): the scene's explanation buttons call
// TriangleButton.OnPress; the triangle pieces drag on the table and snap to their anchors.
using Game.Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Each test builds the scene with Triangle and drives the explanation buttons through Press.
    /// The pair flagged isBent and isHypo wins, while other pairs show the failed text for a while
    /// and clear the choice.
    /// </summary>
    public class ParadoxTriangleTests : GameTest
    {
        private static void Triangle()
        {
            // The camera looks straight down from y = 10, so the piece and anchor on the y = 0
            // plane land on distinct screen points for the drag.
            Camera cam = PuzzleScene.MainCamera();
            cam.transform.position = new Vector3(0f, 10f, 0f);
            cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            GameObject root = new GameObject("puzzle");
            root.AddComponent<AudioSource>();
            TrianglePuzzle puzzle = root.AddComponent<TrianglePuzzle>();
            puzzle.victoryEffect = new GameObject("VictoryEffect").AddComponent<ParticleSystem>();
            // It is a bare GameObject. Tests read its activeSelf, and GameObject.Find returning
            // null later means it was deactivated, because Find only sees active objects.
            puzzle._failedText = new GameObject("FailedText");
            Explanation("Bent").isBent = true;
            Explanation("Hypotenuse").isHypo = true;
            // Colours and Area carry neither flag, so any pair that includes one of them is a
            // wrong pair.
            Explanation("Colours");
            Explanation("Area");
            TrianglePiece piece = PuzzleScene.Box("Piece", new Vector3(-3f, 0f, 0f)).AddComponent<TrianglePiece>();
            GameObject anchor = PuzzleScene.Object("Anchor", new Vector3(2f, 0f, 1f));
            anchor.AddComponent<AudioSource>();
            anchor.AddComponent<TrianglePieceAnchor>()._piece = piece;
            // The test expects the outline child to be hidden once the piece snaps onto its
            // anchor.
            PuzzleScene.Object("Outline", anchor.transform.position, anchor).AddComponent<MeshRenderer>();
        }

        private static TriangleButton Explanation(string name)
        {
            GameObject button = new GameObject(name);
            // Tint reads this Image's colour: green for a chosen edge, white once it is unchosen
            // or the choice is cleared.
            button.AddComponent<Image>();
            return button.AddComponent<TriangleButton>();
        }

        private static void Press(string name)
        {
            // This calls the handler directly, as the scene's button would, then runs a frame so
            // its effects show.
            GameObject.Find(name).GetComponent<TriangleButton>().OnPress();
            Player.Frame();
        }

        private static Color Tint(string name)
        {
            return GameObject.Find(name).GetComponent<Image>().color;
        }

        [Fact]
        public void TheBentEdgeAndTheHypotenuseWin()
        {
            GameManager game = PlayLevel("puzzle_impossible_triangle", Triangle);
            GameObject piece = GameObject.Find("Piece");
            GameObject anchor = GameObject.Find("Anchor");
            Player.PointerDown(ScreenPoint(piece));
            Player.Frame();
            Vector3 from = ScreenPoint(piece), to = ScreenPoint(anchor);
            // These are ten pointer moves, one frame each, and at i = 10 the lerp reaches the
            // anchor's own screen point. The release there is expected to put the piece exactly on
            // the anchor and play the anchor's sound.
            for (int i = 1; i <= 10; i++)
            {
                Player.PointerMove(Vector3.Lerp(from, to, i / 10f));
                Player.Frame();
            }
            Player.PointerUp();
            Player.Frame();
            Assert.Equal(anchor.transform.position, piece.transform.position);
            Assert.False(anchor.transform.FindChild("Outline").GetComponent<Renderer>().enabled);
            Assert.True(anchor.GetComponent<AudioSource>().isPlaying);
            Press("Bent");
            Assert.Equal(Color.green, Tint("Bent"));
            Press("Hypotenuse");
            AssertWon(game, "puzzle_impossible_triangle");
        }

        [Fact]
        public void AnotherPairShowsTheFailedTextThenClears()
        {
            GameManager game = PlayLevel("puzzle_impossible_triangle", Triangle);
            Press("Bent");
            Press("Colours");
            Assert.True(GameObject.Find("FailedText").activeSelf);
            // Within 2.5 s the failed text goes away and the choice is cleared, with no failure
            // queued: a wrong pair doesn't lose the level.
            Player.Run(2.5f);
            Assert.Null(GameObject.Find("FailedText"));
            Assert.Equal(Color.white, Tint("Bent"));
            Assert.False(game._queuedFailure);
            // The right pair wins in either order.
            Press("Hypotenuse");
            Press("Bent");
            AssertWon(game, "puzzle_impossible_triangle");
        }

        [Fact]
        public void PressingAChosenEdgeAgainUnchoosesIt()
        {
            GameManager game = PlayLevel("puzzle_impossible_triangle", Triangle);
            Press("Hypotenuse");
            // A second press unchooses the edge, so Bent then stands alone and wins nothing;
            // pressing Area then completes a wrong pair.
            Press("Hypotenuse");
            Assert.Equal(Color.white, Tint("Hypotenuse"));
            Press("Bent");
            Player.Run(3f);
            Assert.False(game._queuedVictory);
            Press("Area");
            Assert.True(GameObject.Find("FailedText").activeSelf);
        }

        [Fact]
        public void APressDuringTheFailedTextStartsAFreshChoice()
        {
            GameManager game = PlayLevel("puzzle_impossible_triangle", Triangle);
            Press("Area");
            Press("Colours");
            // Bent is pressed while the Area and Colours failure shows. The text goes away, Area's
            // tint clears, and Bent starts a new pair that Hypotenuse then completes.
            Press("Bent");
            Assert.Null(GameObject.Find("FailedText"));
            Assert.Equal(Color.white, Tint("Area"));
            Press("Hypotenuse");
            AssertWon(game, "puzzle_impossible_triangle");
        }
    }
}
