// Scene parts and finger moves shared by the gesture and drag puzzles: a camera looking down on a
// board, particle effects, and drags, twists and pinches made of Player pointer input.
using Game.Tests.Support;
using TouchScript.Gestures;
using UnityEngine;

namespace Game.Tests.Puzzles
{
    public abstract class GesturePuzzleTest : GameTest
    {
        // An orthographic main camera 10 above the origin looking down, screen up along +z.
        protected static Camera TopCamera()
        {
            Camera cam = PuzzleScene.MainCamera();
            cam.orthographic = true;
            cam.transform.position = new Vector3(0f, 10f, 0f);
            cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            return cam;
        }

        // An orthographic main camera at z = -10 looking along +z.
        protected static Camera FrontCamera()
        {
            Camera cam = PuzzleScene.MainCamera();
            cam.orthographic = true;
            return cam;
        }

        protected static ParticleSystem Particles()
        {
            return new GameObject("effect").AddComponent<ParticleSystem>();
        }

        // A board piece with a box collider and the pan and rotate gestures it is moved by.
        protected static GameObject GesturePiece(string name, Vector3 position, float yaw, Vector3 size)
        {
            GameObject piece = PuzzleScene.Box(name, position);
            piece.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
            piece.GetComponent<BoxCollider>().size = size;
            piece.AddComponent<PanGesture>();
            piece.AddComponent<RotateGesture>();
            return piece;
        }

        protected static Vector2 OnScreen(Vector3 world)
        {
            return Camera.main.WorldToScreenPoint(world);
        }

        // One finger pressed at from, moved to to in steps (a frame each) and lifted.
        protected static void Drag(Vector2 from, Vector2 to, int steps = 10)
        {
            Player.PointerDown(from);
            Player.Frame();
            for (int i = 1; i <= steps; i++)
            {
                Player.PointerMove(Vector3.Lerp(from, to, i / (float)steps));
                Player.Frame();
            }
            Player.PointerUp();
            Player.Frame();
        }

        protected static void Drag(GameObject from, Vector3 toWorld, int steps = 10)
        {
            Drag(OnScreen(from.transform.position), OnScreen(toWorld), steps);
        }

        // Two fingers gap pixels apart about centre, the line between them first at startAngle,
        // turned by degrees (counter-clockwise on screen positive) and spread to endGap.
        protected static void TwoFingers(Vector2 centre, float gap, float startAngle, float degrees, float endGap, int steps = 9)
        {
            Place(centre, gap, startAngle, true);
            Player.Frame();
            for (int i = 1; i <= steps; i++)
            {
                float t = i / (float)steps;
                Place(centre, Mathf.Lerp(gap, endGap, t), startAngle + degrees * t, false);
                Player.Frame();
            }
            Player.PointerUp(0);
            Player.PointerUp(1);
            Player.Frame();
        }

        protected static void Twist(GameObject piece, float gap, float startAngle, float degrees)
        {
            TwoFingers(OnScreen(piece.transform.position), gap, startAngle, degrees, gap);
        }

        private static void Place(Vector2 centre, float gap, float angle, bool press)
        {
            double a = angle * System.Math.PI / 180.0;
            Vector2 half = new Vector2((float)System.Math.Cos(a), (float)System.Math.Sin(a)) * (gap * 0.5f);
            if (press)
            {
                Player.PointerDown(centre - half, 0);
                Player.PointerDown(centre + half, 1);
            }
            else
            {
                Player.PointerMove(centre - half, 0);
                Player.PointerMove(centre + half, 1);
            }
        }
    }
}
