// Tilt boards as their scenes hold them: a board lying in the x-z plane (its top at y = 0) on a
// kinematic body that AccelerometerRecogniser turns from the device's tilt, walled round, with its
// zones (triggers) on it; balls are spheres on their own bodies; countdowns use a SelectDifficulty.
using Game.Tests.Support;
using UnityEngine;

namespace Game.Tests.Puzzles
{
    public static class TiltScenes
    {
        // Holding the device tipped 45° to the right (+x end of the board down) or away (+z end down).
        public static readonly Vector3 Right = new Vector3(0.7f, 0f, -0.7f);
        public static readonly Vector3 Away = new Vector3(0f, 0.7f, -0.7f);
        public static readonly Vector3 Flat = new Vector3(0f, 0f, -1f);

        public static GameObject Board(float halfX, float halfZ)
        {
            PuzzleScene.MainCamera();
            GameObject board = PuzzleScene.Object("board", Vector3.zero);
            board.AddComponent<Rigidbody>().isKinematic = true;
            // Up to 20° at full tilt, turned toward at 20° a second.
            board.AddComponent<AccelerometerRecogniser>().maxTiltAngle = 20f;
            // Thick, so that a ball the turning board lifts into it leaves through the top.
            Solid(board, "floor", new Vector3(0f, -2f, 0f), new Vector3(2f * halfX, 4f, 2f * halfZ));
            Solid(board, "wallE", new Vector3(halfX + 0.5f, 0.5f, 0f), new Vector3(1f, 2f, 2f * halfZ + 2f));
            Solid(board, "wallW", new Vector3(-halfX - 0.5f, 0.5f, 0f), new Vector3(1f, 2f, 2f * halfZ + 2f));
            Solid(board, "wallN", new Vector3(0f, 0.5f, halfZ + 0.5f), new Vector3(2f * halfX, 2f, 1f));
            Solid(board, "wallS", new Vector3(0f, 0.5f, -halfZ - 0.5f), new Vector3(2f * halfX, 2f, 1f));
            return board;
        }

        public static GameObject Solid(GameObject board, string name, Vector3 position, Vector3 size)
        {
            GameObject go = PuzzleScene.Object(name, position, board);
            go.AddComponent<BoxCollider>().size = size;
            return go;
        }

        // A trigger on the board, centred at ball height.
        public static GameObject Zone(GameObject board, string name, float x, float z, Vector3 size)
        {
            GameObject go = Solid(board, name, new Vector3(x, 0.5f, z), size);
            go.GetComponent<BoxCollider>().isTrigger = true;
            return go;
        }

        // A ball resting on the board, held (kinematic) as the scene keeps it until the start.
        public static GameObject Ball(string name, float x, float z, bool held = true)
        {
            GameObject go = PuzzleScene.Object(name, new Vector3(x, 0.5f, z));
            go.AddComponent<SphereCollider>();
            go.AddComponent<Rigidbody>().isKinematic = held;
            return go;
        }

        public static Transform Spot(string name, GameObject ball)
        {
            return PuzzleScene.Object(name, ball.transform.position).transform;
        }

        // The LevelEvaluator that the scene's goal triggers report to (added with PegJumpScenes.Watch).
        public static LevelEvaluator Evaluator(string name, LevelEvaluator.EvalType type)
        {
            LevelEvaluator evaluator = new GameObject(name).AddComponent<LevelEvaluator>();
            evaluator.evalType = type;
            evaluator.triggers = new TriggerScript[0];
            return evaluator;
        }

        public static SelectDifficulty Selector()
        {
            SelectDifficulty selector = new GameObject("SelectDifficulty").AddComponent<SelectDifficulty>();
            selector._Canvas = new GameObject("Canvas");
            selector.timerBlip = new AudioClip("blip", 0.1f);
            return selector;
        }
    }
}
