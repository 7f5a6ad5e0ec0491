using UnityEngine;

public class ConfettiButton: MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}
    
    /// <summary>
    /// Shows the completed level at once, but only while a victory is queued.
    /// </summary>
    void OnMouseDown()
    {
        if (GameManager.instance && GameManager.instance._queuedVictory)
        {
            GameManager.instance.ShowCompletedLevel();
        }
    }
}
