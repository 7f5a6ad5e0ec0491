// Crack the safe: dials dragged round the centre turn in 60-degree steps; every column adding up to
// 100 opens the safe.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests.Puzzles
{
    public class CrackTheSafeTests : GameTest
    {
        private CrackTheSafeSolver safe;
        private CrackTheSafeDial inner, outer;

        // Two dials at the origin under a holder tilted so their local up faces the camera: the inner
        // one (a 2 x 2 face, in front) shows 100 once, the outer one (5 x 5) shows 100 five times, so
        // every column makes 100 when both rest at the same step.
        private void Safe()
        {
            PuzzleScene.MainCamera();
            GameObject root = new GameObject("puzzle");
            safe = root.AddComponent<CrackTheSafeSolver>();
            safe.victoryEffect = PuzzleScene.Object("victory", Vector3.zero, root).AddComponent<ParticleSystem>();
            safe.openedSafe = PuzzleScene.Object("opened", new Vector3(0f, 0f, 1f), root);
            safe.openedSafe.AddComponent<MeshRenderer>();
            safe._totals = new List<TextMesh>();
            for (int i = 0; i < 6; i++)
                safe._totals.Add(PuzzleScene.Object("total" + i, new Vector3(-4f + 1.6f * i, 4f, 0f), root).AddComponent<TextMesh>());
            GameObject holder = PuzzleScene.Object("dials", Vector3.zero);
            holder.transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
            inner = Dial(holder, "inner", -0.5f, 2f, new List<int> { 100, 0, 0, 0, 0, 0 });
            outer = Dial(holder, "outer", 0f, 5f, new List<int> { 0, 100, 100, 100, 100, 100 });
        }

        private static CrackTheSafeDial Dial(GameObject holder, string name, float z, float size, List<int> numbers)
        {
            GameObject go = PuzzleScene.Object(name, new Vector3(0f, 0f, z), holder);
            go.transform.localRotation = Quaternion.identity;
            go.AddComponent<BoxCollider>().size = new Vector3(size, 0.05f, size);
            go.AddComponent<AudioSource>();
            CrackTheSafeDial dial = go.AddComponent<CrackTheSafeDial>();
            dial._numbers = numbers;
            return dial;
        }

        private static int Step(CrackTheSafeDial dial)
        {
            return (int)System.Math.Round(dial.transform.localEulerAngles.y / 60f) % 6;
        }

        // Drags the outer dial counter-clockwise round the centre by `degrees`, then lets it settle.
        private static void TurnOuter(float degrees)
        {
            MouseMoves.Drag(MouseMoves.Arc(2f, 30f, 30f + degrees, 10f));
            Player.Run(1.5f);
        }

        [Fact]
        public void SafeOpensWithEveryColumnMakingAHundred()
        {
            GameManager game = PlayLevel("puzzle_crackthesafe", Safe);
            int a = Step(inner), b = Step(outer);
            Assert.NotEqual(a, b);
            TurnOuter(((b - a + 6) % 6) * 60f);
            Assert.Equal(Step(inner), Step(outer));
            Assert.All(safe._totals, t => Assert.Equal("100", t.text));
            Assert.True(safe.openedSafe.renderer.enabled);
            AssertWon(game, "puzzle_crackthesafe");
        }

        [Fact]
        public void DialRestsOnTheNearestStep()
        {
            GameManager game = PlayLevel("puzzle_crackthesafe", Safe);
            int b = Step(outer);
            TurnOuter(25f);
            Assert.Equal(b, Step(outer));
            TurnOuter(-95f);
            Assert.Equal((b + 2) % 6, Step(outer));
            Assert.Equal(0f, Mathf.DeltaAngle(outer.transform.localEulerAngles.y, Step(outer) * 60f), 3);
            Assert.Empty(Player.Errors);
        }
    }
}
