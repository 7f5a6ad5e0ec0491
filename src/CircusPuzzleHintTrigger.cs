/*
 * Mirrors its own enabled state onto every child of blocks, calling onHintShow on enable and
 * onHintHide on disable, so each child needs a SlidingBlock component.
 */
using UnityEngine;

public class CircusPuzzleHintTrigger : MonoBehaviour
{
	public Transform blocks;
    
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnEnable()
    {
        for (int i =0; i < blocks.childCount; ++i)
        {
            blocks.GetChild(i).GetComponent<SlidingBlock>().onHintShow();
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < blocks.childCount; ++i)
        {
            blocks.GetChild(i).GetComponent<SlidingBlock>().onHintHide();
        }
    }
}
