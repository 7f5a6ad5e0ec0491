/*
 * A UI button that passes presses to the scene's TrianglePuzzle and shows its state by tinting its
 * Image green when selected or white on reset; isBent and isHypo mark which answer it counts as.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriangleButton : MonoBehaviour
{
    public bool isBent;
    public bool isHypo;
    private TrianglePuzzle _puzzle;

    private void Start()
    {
        _puzzle = FindObjectOfType(typeof(TrianglePuzzle)) as TrianglePuzzle;
    }

    private void Update()
    {
    }

    public void OnPress()
    {
        _puzzle.buttonPressed(this);
    }

    public void Reset()
    {
        Color color = GetComponent<Image>().color;
        color = Color.white;
        GetComponent<Image>().color = color;
    }

    public void Selected()
    {
        Color color = GetComponent<Image>().color;
        color = Color.green;
        GetComponent<Image>().color = color;
    }
}
