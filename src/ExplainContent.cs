using UnityEngine;

/// <summary>
/// Holds only X and Y position values; Start and Update do nothing.
/// </summary>
public class ExplainContent : MonoBehaviour 
{
    public float YPosition;
    public float XPosition = 0.0f;
	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
