/*
 * Collects a typed answer with immediate-mode GUI and hands it to the puzzle. pressedAnswer opens
 * the input by setting _answering and clearing _answer. While _answering is set, OnGUI draws a
 * text field and a done button on every GUI pass, and pressing done submits the text and closes
 * the input. pressedSurrender submits a fixed phrase, and pressedTail pauses the game.
 */
using UnityEngine;

public class LateralThinkingPuzzleUI : UIBase
{

    public LateralThinkingPuzzle puzzle;
    public UIToolkit puzzleAssets;
    private UITextInstance _answerText;
    private bool _answering;
    private string _answer;
    public float fontSize = 0.5f; 

    public void Start()
    {
        _answering = false;
        _answer = null;
        prepareUI();
    }

    public override void prepareUI()
    {
    }

    public void OnGUI()
    {
        if (_answering)
        {
            // GUI.TextField returns the edited string on each pass, so it must be stored back into
            // _answer or keystrokes are lost.
            _answer = GUI.TextField(new Rect(0, 0, 200, 100), _answer);
            if (GUI.Button(new Rect(0, 100, 200, 50), "done"))
            {
                // _answerText is never assigned here, so it shows the answer only once set elsewhere.
                if (_answerText != null) _answerText.text = _answer;
                puzzle.submitAnswer(_answer);
                _answering = false;

            }
        }
    }
    private void Update()
    {
    }

    private UISprite addPuzzleSprite(string filename)
    {
        return puzzleAssets.addSprite(filename, 0, 0);
    }

    private void pressedAnswer(UIButton button)
    {

        _answering = true;
        // The field starts blank, and pressing done without typing submits an empty string, which
        // submitAnswer ignores.
        _answer = string.Empty;
    }

    private void pressedSurrender(UIButton button)
    {
        // The phrase is judged like any other answer, so it fails unless it contains an accepted
        // fragment.
        puzzle.submitAnswer("I GIVE UP");
    }

    private void pressedTail(UIButton button)
    {
        GameManager.instance.pauseGame();
    }

}
