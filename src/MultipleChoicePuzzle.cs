using UnityEngine;

/// <summary>
/// Shows a question and up to four answers, then judges the index a button submits. Start writes
/// the answers in order into children named Button_1 to Button_4 and hides buttons left without an
/// answer. submitAnswer queues completion after four seconds when the index is correct, otherwise
/// failure after two.
/// </summary>
public class MultipleChoicePuzzle : PuzzleBase {

	public string question; 
	public string[] answers; 
	public int correctAnswerIndex; 

	public GameObject _answerButtons; 

	public TMPro.TextMeshPro _questionText;

	// Use this for initialization
	public void Start () 
	{
		if(_answerButtons == null) { _answerButtons = GameObject.Find ("#AnswerButtons");  }

		if(_questionText == null) { _questionText = GameObject.Find ("#QuestionText").GetComponent<TMPro.TextMeshPro>(); }

		if(_answerButtons)
		{
			// With three answers, for example, Button_1 to Button_3 get text and Button_4 is
			// deactivated; answers past the fourth get no button.
			for(int i = 0 ; i < 4; i++)
			{
				Transform button = _answerButtons.transform.FindChild("Button_"+(i+1)); 
				if(button)
				{
					if(i < answers.Length)
					{
						_answerButtons.transform.FindChild("Button_"+(i+1)+"/Text").GetComponent<TMPro.TextMeshPro>().text = answers[i]; 
					}
					else 
					{
						button.gameObject.SetActive(false);
					}
				}
			}
		}


		if(_questionText) { _questionText.text = question; }
	}
	
	public void submitAnswer(int answer)
	{
		Debug.Log (answer);
		if(GameManager.instance && GameManager.instance.gameState != GameManager.GameState.GameState_Level) return;

		// The submitted value comes straight from a button's answer field, so correctAnswerIndex
		// must use the same numbering as those fields.
		if(answer == correctAnswerIndex)
		{
            queueLevelComplete(4.0f); 
		}
		else 
		{
			queueLevelFailed(2.0f, false); 
		}
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
}
