/*
 * Stores the pub id a slot expects and the one it holds, where -1 means empty.
 */
using UnityEngine;

public class FourPubsSlot : MonoBehaviour
{
    public int solutionPubId;
    public int currentPubId = -1;
}
