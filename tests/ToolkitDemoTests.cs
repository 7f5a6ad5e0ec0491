// The 2-D UI toolkit's demo scene (UIScene): its buttons answer taps inside them, and the toggle
// hides and shows Play.
using System;
using System.IO;
using Game.Tests.Support;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ToolkitDemoTests : GameTest
    {
        // Screen points (origin bottom-left) of the 64-pixel buttons the demo places a tenth of the
        // screen in from its corners.
        private static readonly Vector2 Play = new Vector2(134f, 659f);
        private static readonly Vector2 Scores = new Vector2(890f, 659f);
        private static readonly Vector2 Toggle = new Vector2(134f, 109f);

        private static string LogOf(Action act)
        {
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try { act(); } finally { Console.SetOut(console); }
            return log.ToString();
        }

        [Fact]
        public void ButtonsAnswerTapsAndTheToggleHidesAndShowsPlay()
        {
            Player.AddScene("UIScene", () =>
            {
                var scene = new GameObject("UIScene").AddComponent<UIScene>();
                scene.buttonToolkit = new GameObject("buttonToolkit").AddComponent<UIToolkit>();
                scene.fontToolkit = new GameObject("fontToolkit").AddComponent<UIToolkit>();
            });
            Player.LoadScene("UIScene");
            Player.Frame();

            Assert.Contains("touched!", LogOf(() => Player.Tap(Play)));
            Assert.Contains("onTouchUpInsideScoresButton!", LogOf(() => { Player.Tap(Scores); Player.Run(0.5f); }));
            Assert.DoesNotContain("touched!", LogOf(() => Player.Tap(new Vector2(500f, 400f))));

            Player.Tap(Toggle);
            Assert.DoesNotContain("touched!", LogOf(() => Player.Tap(Play)));
            Player.Tap(Toggle);
            Assert.Contains("touched!", LogOf(() => Player.Tap(Play)));
            Assert.Empty(Player.Errors);
        }
    }
}
