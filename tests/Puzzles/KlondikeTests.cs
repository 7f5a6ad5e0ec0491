// Klondike (puzzle_klondike): from the current tree the player taps a tree its number of steps away
// (0.65 across, 0.6 up) in one of eight directions; reaching a river tree wins. The main camera's
// pan gesture scrolls the map and its scale gesture zooms it.
using TMPro;
using TouchScript.Gestures;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class KlondikeTests : GesturePuzzleTest
    {
        private const string Level = "puzzle_klondike";

        private KlondikePuzzle puzzle;

        // Start tree A (2) at the origin; B (1) two steps right with C (1) between them; river R one
        // step up from B; river R2 two steps up from A behind river R1.
        private void Scene()
        {
            Camera cam = TopCamera();
            cam.gameObject.AddComponent<PanGesture>();
            cam.gameObject.AddComponent<ScaleGesture>();
            puzzle = new GameObject("puzzle").AddComponent<KlondikePuzzle>();
            puzzle.victoryEffect = Particles();
            puzzle._currentTree = Tree("A", 0f, 0f, 2, false);
            Tree("C", 0.65f, 0f, 1, false);
            Tree("B", 1.3f, 0f, 1, false);
            Tree("R", 1.3f, 0.6f, 0, true);
            Tree("R1", 0f, 0.6f, 0, true);
            Tree("R2", 0f, 1.2f, 0, true);
        }

        private static KlondikeTree Tree(string name, float x, float z, int number, bool river)
        {
            GameObject go = Game.Tests.Support.PuzzleScene.Box(name, new Vector3(x, 0f, z));
            go.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
            KlondikeTree tree = go.AddComponent<KlondikeTree>();
            tree._number = number;
            tree._riverTree = river;
            GameObject art = Game.Tests.Support.PuzzleScene.Object("Tree", go.transform.position, go);
            art.AddComponent<MeshRenderer>();
            if (!river)
                Game.Tests.Support.PuzzleScene.Object("Number", go.transform.position, go).AddComponent<TextMeshPro>();
            return tree;
        }

        private static GameObject Find(string name) { return GameObject.Find(name); }

        [Fact]
        public void WalkingToTheRiverWinsKlondike()
        {
            GameManager game = PlayLevel(Level, Scene);
            Tap(Find("B"));
            Tap(Find("R"));
            Assert.Equal("R", puzzle._currentTree.name);
            AssertWon(game, Level);
        }

        [Fact]
        public void OnlyTreesTheNumberAwayAreReachedAndRiverTreesBlockRiverTrees()
        {
            GameManager game = PlayLevel(Level, Scene);
            Tap(Find("C"));
            Tap(Find("R2"));
            Tap(Find("R1"));
            Assert.Equal("A", puzzle._currentTree.name);
            Tap(Find("B"));
            Assert.Equal("B", puzzle._currentTree.name);
            Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
            Assert.False(game._queuedVictory);
        }

        [Fact]
        public void PinchZoomsAndPanScrollsTheMapAndSwallowsTheTap()
        {
            GameManager game = PlayLevel(Level, Scene);
            Camera cam = Camera.main;
            TwoFingers(new Vector2(800f, 600f), 100f, 0f, 0f, 200f);
            Assert.Equal(2.5f, cam.orthographicSize, 3);
            Vector3 before = cam.transform.position;
            Vector3 b = Find("B").transform.position;
            Drag(OnScreen(b), OnScreen(b + new Vector3(0.5f, 0f, 0.25f)));
            Assert.Equal(before.x - 0.5f, cam.transform.position.x, 3);
            Assert.Equal(before.z - 0.25f, cam.transform.position.z, 3);
            Assert.Equal("A", puzzle._currentTree.name);
            Tap(Find("B"));
            Assert.Equal("B", puzzle._currentTree.name);
            Assert.Empty(Player.Errors);
        }
    }
}
