// Peg-jump boards as their scenes hold them: pieces (collider, kinematic body, NodeJumpScript) on
// whole-unit cells of the z = 0 plane, empty nodes with a HighlightSwitch, goal triggers whose
// TriggerScript reports to the root "puzzle" LevelEvaluator.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;

namespace Game.Tests.Puzzles
{
    public static class PegJumpScenes
    {
        public static LevelEvaluator Evaluator(LevelEvaluator.EvalType type, int solutionCount = -1)
        {
            PuzzleScene.MainCamera();
            LevelEvaluator evaluator = new GameObject("puzzle").AddComponent<LevelEvaluator>();
            evaluator.evalType = type;
            evaluator.solutionTriggerCount = solutionCount;
            evaluator.triggers = new TriggerScript[0];
            return evaluator;
        }

        public static NodeJumpScript Piece(string name, float x, float y, List<GameObject> emptyNodes, int min = 2, int max = 2)
        {
            GameObject go = PuzzleScene.Box(name, new Vector3(x, y, 0f));
            go.AddComponent<Rigidbody>().isKinematic = true;
            NodeJumpScript piece = go.AddComponent<NodeJumpScript>();
            piece.emptyNodes = emptyNodes;
            piece.sharks = new List<GameObject>();
            piece.minimumJumpDistance = min;
            piece.maximumJumpDistance = max;
            return piece;
        }

        public static GameObject Node(string name, float x, float y, List<GameObject> emptyNodes = null)
        {
            GameObject go = PuzzleScene.Box(name, new Vector3(x, y, 0f));
            HighlightSwitch light = go.AddComponent<HighlightSwitch>();
            light.callbackFunction = "JumpToNodeCallback";
            light.highlightedColour = Color.yellow;
            if (emptyNodes != null)
                emptyNodes.Add(go);
            return go;
        }

        // A thin trigger on a cell (thinner than the node, so a tap hits the node in front of it).
        public static TriggerScript Goal(LevelEvaluator evaluator, float x, float y, string tag = "Untagged")
        {
            GameObject go = PuzzleScene.Object("goal", new Vector3(x, y, 0f));
            go.tag = tag;
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(0.5f, 0.5f, 0.2f);
            return Watch(go, evaluator);
        }

        // Makes a trigger report its comings and goings to the evaluator, as one of its triggers.
        public static TriggerScript Watch(GameObject go, LevelEvaluator evaluator)
        {
            TriggerScript trigger = go.AddComponent<TriggerScript>();
            trigger.observerList = new[] { evaluator.gameObject };
            trigger.callbackEnter = "TriggerEnterCallback";
            trigger.callbackExit = "TriggerExitCallback";
            var all = new List<TriggerScript>(evaluator.triggers) { trigger };
            evaluator.triggers = all.ToArray();
            return trigger;
        }

        // Sharks in a row along x, each with its own lists (as the inspector keeps them) of the empty
        // nodes and of all the sharks; eaten ones become copies of an empty peg kept off the board.
        // Each shark's model holds the clips' animation events: a jump eats the victim halfway and
        // dives at its end; the victim's die clip ends by clearing it away.
        public static List<GameObject> Sharks(LevelEvaluator evaluator, List<GameObject> emptyNodes, params float[] xs)
        {
            evaluator.emptyPegPrototype = Node("emptyPeg", 0f, -50f);
            var sharks = new List<GameObject>();
            foreach (float x in xs)
            {
                NodeJumpScript shark = Piece("shark" + x, x, 0f, new List<GameObject>(emptyNodes));
                shark.isShark = true;
                shark.evaluator = evaluator;
                sharks.Add(shark.gameObject);
                GameObject model = PuzzleScene.Object("model", shark.transform.position, shark.gameObject);
                model.AddComponent<SharkAnimations>();
                Animator animator = model.AddComponent<Animator>();
                foreach (string jump in new[] { "east", "west", "northeast", "northwest", "southeast", "southwest" })
                    animator.AddClip(jump, 1f, (0.5f, "EatShark"), (0.9f, "StartDive"));
                animator.AddClip("die", 0.5f, (0.5f, "CleanUp"));
            }
            foreach (GameObject shark in sharks)
                shark.GetComponent<NodeJumpScript>().sharks = new List<GameObject>(sharks);
            return sharks;
        }
    }
}
