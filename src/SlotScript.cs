/*
 * A grid cell linked to its four neighbours, listing the blocks that count as correct here and the
 * block now occupying it. At Start it adds itself to its occupant's occupiedSlots, so a placement
 * set on the slot also shows on the block.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlotScript : MonoBehaviour {
    public SlotScript         connectingSlotUp;
    public SlotScript         connectingSlotRight;
    public SlotScript         connectingSlotDown;    
    public SlotScript         connectingSlotLeft;
    public List<SlidingBlock> correctBlocks;
    public SlidingBlock       blockCurrent;
    public bool isCurrentBlockCorrect() {
        // A slot with no correct blocks accepts anything, empty included.
        return correctBlocks.Count == 0 || correctBlocks.Find(s => s == blockCurrent) != null;
    }

    public bool hasSolutionBlock() {
        return correctBlocks.Count > 0;
    }

    public bool isSlotOccupied() {
        return blockCurrent != null;
    }

    public void occupySlot(SlidingBlock occupier) {
        blockCurrent = occupier;
    }

    void Start() {
        if (blockCurrent) {
            bool found = false;
            foreach (SlotScript s in blockCurrent.occupiedSlots) {
                if (s == this) {
                    found = true;
                    break;
                }
            }
            if (!found) {
                blockCurrent.occupiedSlots.Add(this);
            }
        }
    }
}
