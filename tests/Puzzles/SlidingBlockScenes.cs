// Scenes of the sliding-block levels: slots on the XY plane seen by an orthographic main camera,
// blocks that hold them, the handler, and a hint popup whose closing starts a replay.
using System.Collections.Generic;
using Game.Tests.Support;
using UnityEngine;

namespace Game.Tests.Puzzles
{
    internal sealed class SlidingBoard
    {
        public SlidingBlockInputHandler Handler;
        public GameObject Root;
        public readonly Dictionary<string, SlotScript> Slots = new Dictionary<string, SlotScript>();
        private float unit = 1f;

        // A board whose camera shows `size` world units above and below its centre; with
        // size = Screen.height / 2 a world unit is a pixel.
        public static SlidingBoard Create(float size = 5f, float unit = 1f)
        {
            Camera cam = PuzzleScene.MainCamera();
            cam.orthographic = true;
            cam.orthographicSize = size;
            var board = new SlidingBoard { unit = unit };
            board.Root = new GameObject("board");
            board.Handler = new GameObject("puzzle").AddComponent<SlidingBlockInputHandler>();
            return board;
        }

        // rows x cols slots "slot<r><c>" at (c, -r), linked by their SlotConnectors.
        public static SlidingBoard Grid(int rows, int cols)
        {
            SlidingBoard board = Create();
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    board.Slot("slot" + r + c, new Vector3(c, -r, 0f)).gameObject.AddComponent<SlotConnector>();
            board.Backdrop(Vector3.zero);
            return board;
        }

        // A wide collider behind the board, so a drag always hits something.
        public GameObject Backdrop(Vector3 centre)
        {
            GameObject back = PuzzleScene.Box("backdrop", centre + new Vector3(0f, 0f, unit), Root);
            back.transform.localScale = new Vector3(100f, 100f, 0.1f) * unit;
            return back;
        }

        public SlotScript Slot(string name, Vector3 position)
        {
            SlotScript slot = PuzzleScene.Object(name, position, Root).AddComponent<SlotScript>();
            slot.correctBlocks = new List<SlidingBlock>();
            Slots[name] = slot;
            return slot;
        }

        // A block covering the given slots, slightly smaller than they are.
        public SlidingBlock Block(string name, params string[] slots)
        {
            var held = new List<SlotScript>();
            Vector3 centre = Vector3.zero, first = Slots[slots[0]].transform.position, size = Vector3.zero;
            foreach (string s in slots)
            {
                Vector3 p = Slots[s].transform.position;
                held.Add(Slots[s]);
                centre += p / slots.Length;
                size = new Vector3(System.Math.Max(size.x, Mathf.Abs(p.x - first.x)), System.Math.Max(size.y, Mathf.Abs(p.y - first.y)), 0f);
            }
            GameObject go = PuzzleScene.Box(name, centre, Root);
            go.transform.localScale = new Vector3(size.x + 0.9f * unit, size.y + 0.9f * unit, 0.1f * unit);
            SlidingBlock block = go.AddComponent<SlidingBlock>();
            block.inputHandler = Handler;
            block.occupiedSlots = held;
            return block;
        }

        public void Target(string slot, SlidingBlock block)
        {
            Slots[slot].correctBlocks.Add(block);
        }

        public bool Holds(string slot, SlidingBlock block)
        {
            return Slots[slot].blockCurrent == block;
        }

        // Drags a block by the given world offset with the pointer, a few frames on the way.
        public static void Drag(Component block, Vector3 by, int steps = 8)
        {
            Vector3 from = Camera.main.WorldToScreenPoint(block.transform.position);
            DragScreen(from, Camera.main.WorldToScreenPoint(block.transform.position + by), steps);
        }

        public static void DragScreen(Vector3 from, Vector3 to, int steps = 8)
        {
            Player.PointerDown(from);
            Player.Frame();
            for (int i = 1; i <= steps; i++)
            {
                Player.PointerMove(Vector3.Lerp(from, to, (float)i / steps));
                Player.Frame();
            }
            Player.PointerUp();
            Player.Frame();
        }

        // The hint popup: Root (hidden) with its title, and Camera; closing it replays `player`.
        public static UIPuzzleHint Hint(PuzzlePlayer player, GameObject insideRoot = null)
        {
            var go = new GameObject("Hint");
            GameObject root = PuzzleScene.Object("Root", Vector3.zero, go);
            PuzzleScene.Object("#_#Title_Hint", Vector3.zero, root);
            PuzzleScene.Object("Camera", Vector3.zero, go);
            if (insideRoot != null)
                insideRoot.transform.parent = root.transform;
            root.SetActive(false);
            UIPuzzleHint hint = go.AddComponent<UIPuzzleHint>();
            hint._player = player;
            return hint;
        }
    }
}
