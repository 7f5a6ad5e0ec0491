// Cover the red spot (no level ID): grey spots are dragged over the red spot; the release that leaves
// none of it showing wins.
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class RedSpotTests : GesturePuzzleTest
    {
        private const string Scene = "redspot";

        private GameObject left, right;

        // A red spot of radius 1 (a plane 10 across scaled by 0.2) at the origin, and two grey cards,
        // each too narrow to cover it alone, in front of it at either side.
        private void Build()
        {
            FrontCamera();
            GameObject red = PuzzleScene.Object("red", Vector3.zero);
            red.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            red.AddComponent<SphereCollider>().radius = 5f;
            red.AddComponent<Red_Spot>().victoryEffect = Particles();
            left = Grey("left", -3f);
            right = Grey("right", 3f);
        }

        private static GameObject Grey(string name, float x)
        {
            GameObject grey = PuzzleScene.Box(name, new Vector3(x, 0f, -1f));
            grey.GetComponent<BoxCollider>().size = new Vector3(1.3f, 2.4f, 0.1f);
            grey.AddComponent<Grey_Spot>();
            return grey;
        }

        [Fact]
        public void CoveringTheRedSpotWithTwoGreySpotsWins()
        {
            GameManager game = PlayLevel(Scene, Build);
            Drag(left, new Vector3(-0.5f, 0f, -1f));
            Assert.Equal(-0.5f, left.transform.position.x, 3);
            Assert.False(game._queuedVictory);
            Drag(right, new Vector3(0.5f, 0f, -1f));
            Assert.True(game._queuedVictory);
            Player.Run(4f);
            Assert.NotNull(CurrentMenu<UILevelComplete>(game));
            Assert.Empty(Player.Errors);
        }
    }
}
