// Scene pieces and pointer moves shared by the mouse-played puzzles of tests/Puzzles: a main camera
// set where the puzzle needs it, and drags from one world point to another as a player makes them.
using UnityEngine;

namespace Game.Tests.Puzzles
{
    public static class MousePuzzles
    {
        // An orthographic main camera at position, turned by euler, showing size world units up and down.
        public static Camera Camera(Vector3 position, Vector3 euler, float size)
        {
            var go = new GameObject("Main Camera");
            go.tag = "MainCamera";
            go.transform.position = position;
            go.transform.rotation = Quaternion.Euler(euler);
            go.AddComponent<AudioListener>();
            UnityEngine.Camera cam = go.AddComponent<UnityEngine.Camera>();
            cam.orthographic = true;
            cam.orthographicSize = size;
            return cam;
        }

        // A camera above the y = 0 plane looking down, screen up along +z.
        public static Camera TopDown(float size)
        {
            return Camera(new Vector3(0f, 20f, 0f), new Vector3(90f, 0f, 0f), size);
        }

        public static ParticleSystem Particles(string name)
        {
            return new GameObject(name).AddComponent<ParticleSystem>();
        }

        // Nothing threw and the level is still being played (neither won nor lost).
        public static void AssertStillPlaying(GameManager game)
        {
            Xunit.Assert.Empty(Player.Errors);
            Xunit.Assert.Equal(GameManager.GameState.GameState_Level, game.gameState);
        }

        public static Vector2 At(Vector3 world)
        {
            return UnityEngine.Camera.main.WorldToScreenPoint(world);
        }

        // Presses at from, moves there in steps (one frame each), holds a few frames and releases.
        public static void Drag(Vector3 from, Vector3 to, int steps = 10, int hold = 3)
        {
            Player.PointerDown(At(from));
            Player.Frame();
            MoveTo(from, to, steps, hold);
            Player.PointerUp();
            Player.Frame();
        }

        // Moves the held pointer from one point to another in steps, then holds it there.
        public static void MoveTo(Vector3 from, Vector3 to, int steps, int hold)
        {
            for (int i = 1; i <= steps; i++)
            {
                Player.PointerMove(At(Vector3.Lerp(from, to, i / (float)steps)));
                Player.Frame();
            }
            for (int i = 0; i < hold; i++)
                Player.Frame();
        }
    }
}
