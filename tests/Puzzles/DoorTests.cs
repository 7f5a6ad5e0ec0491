// The three and four doors: the first door opened decides; the right one wins, any other loses.
using Game.Tests.Support;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    /// <summary>
    /// Each test builds its doors in PlayLevel's scene callback, taps or drags on them, and then
    /// judges each door only by which of its renderers are enabled.
    /// </summary>
    public class DoorTests : GameTest
    {
        // Doors in a row, each with its open leaf, what lies behind it, a caption and a creak.
        private static void Doors(string correct, params string[] colours)
        {
            PuzzleScene.MainCamera();
            GameObject root = new GameObject("puzzle");
            root.AddComponent<DoorPuzzle>().victoryEffect = PuzzleScene.Object("victory", Vector3.zero, root).AddComponent<ParticleSystem>();
            for (int i = 0; i < colours.Length; i++)
            {
                // Doors stand 2.5 apart, centred on x = 0. Three doors sit at -2.5, 0 and 2.5;
                // four sit at -3.75, -1.25, 1.25 and 3.75.
                GameObject go = PuzzleScene.Box(colours[i], new Vector3(2.5f * i - 1.25f * (colours.Length - 1), 0f, 0f), root);
                go.transform.localScale = new Vector3(2f, 3f, 0.2f);
                go.AddComponent<AudioSource>();
                Door door = go.AddComponent<Door>();
                door.openDoor = PuzzleScene.Object(colours[i] + " open", go.transform.position, go);
                door.openDoor.AddComponent<MeshRenderer>();
                door.doorContents = PuzzleScene.Object(colours[i] + " behind", go.transform.position + new Vector3(0f, 0f, 1f), go);
                door.doorContents.AddComponent<MeshRenderer>();
                door.text = PuzzleScene.Object(colours[i] + " text", go.transform.position + new Vector3(0f, 2f, 0f), go).AddComponent<TextMeshPro>();
                // The colour is also the door's object name, and IsOpen and the tests look doors
                // up with GameObject.Find, so the colours passed in must all differ.
                door.correctDoor = colours[i] == correct;
            }
        }

        private static bool IsOpen(string colour)
        {
            Door door = GameObject.Find(colour).GetComponent<Door>();
            // A door counts as open only when its leaf and contents both show and its own closed
            // renderer is hidden.
            return door.openDoor.renderer.enabled && door.doorContents.renderer.enabled && !door.renderer.enabled;
        }

        [Fact]
        public void ThreeDoorsIsWonByTheRedDoor()
        {
            GameManager game = PlayLevel("puzzle68_threedoor", () => Doors("red", "green", "red", "blue"));
            Assert.False(IsOpen("red"));
            Tap(GameObject.Find("red"));
            Assert.True(IsOpen("red"));
            AssertWon(game, "puzzle68_threedoor");
        }

        [Fact]
        public void FourDoorsIsWonByTheWhiteDoor()
        {
            GameManager game = PlayLevel("puzzle69_fourdoor", () => Doors("white", "red", "black", "white", "blue"));
            Tap(GameObject.Find("white"));
            AssertWon(game, "puzzle69_fourdoor");
        }

        [Fact]
        public void WrongDoorLosesAndLocksTheOthers()
        {
            GameManager game = PlayLevel("puzzle68_threedoor", () => Doors("red", "green", "red", "blue"));
            Tap(GameObject.Find("blue"));
            Assert.True(IsOpen("blue"));
            // Tapping red after blue must leave red shut and the loss standing.
            Tap(GameObject.Find("red"));
            Assert.False(IsOpen("red"));
            AssertLost(game);
        }

        [Fact]
        public void PressThatSlipsOffTheDoorOpensNothing()
        {
            GameManager game = PlayLevel("puzzle68_threedoor", () => Doors("red", "green", "red", "blue"));
            Vector3 red = ScreenPoint(GameObject.Find("red"));
            // The press lands on the red door, drags up to y = 4 (above the door's top edge at
            // 1.5) and comes back to release on the same door, yet nothing opens.
            MouseMoves.Drag(red, MouseMoves.At(new Vector3(0f, 4f, 0f)), red);
            Assert.False(IsOpen("red"));
            // A second of play gives any victory time to queue, and none must.
            Player.Run(1f);
            Assert.False(game._queuedVictory);
        }
    }
}
