/*
 * Clicking this object checks every FourPubsSlot in the scene. If each slot holds its solution id,
 * the level completes; any mismatch, including an empty slot (-1), fails it.
 */
using UnityEngine;

public class FourPubsPuzzle : PuzzleBase
{
    public ParticleSystem victoryFanfare;

    public void OnMouseUp()
    {
        bool victory = true;
        FourPubsSlot[] slots = FindObjectsOfType(typeof(FourPubsSlot)) as FourPubsSlot[];
        foreach (FourPubsSlot s in slots)
        {
            if (s.currentPubId != s.solutionPubId)
            {
                victory = false;
            }
        }

        if (victory)
        {
            queueLevelComplete(3);
        }
        else
        {
            queueLevelFailed(1, false);
        }
    }
}
