/*
 * Holds a list of scene names set in the inspector and has no behaviour of its own.
 */
using UnityEngine;


public class ReadSceneNames : MonoBehaviour
{
	public string[] scenes;
}
