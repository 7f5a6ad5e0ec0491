/*
 * Shows a question and a sub-question in two TextMeshPro labels and judges a typed answer against
 * a list of accepted fragments. Start fills the labels, and submitAnswer ignores empty input or
 * calls outside the level state, then queues level complete on a match or level failed otherwise,
 * both after four seconds.
 */
using UnityEngine;

public class LateralThinkingPuzzle : PuzzleBase {

	public string question; 
	public string subQuestion;
	public System.Collections.Generic.List<string> answers; 
	
	public TMPro.TextMeshPro _question; 
	public TMPro.TextMeshPro _subQuestion; 
	public TMPro.TextMeshPro _answer; 

	// Use this for initialization
	public void Start () 
	{
		// A label assigned in the inspector is kept; only a missing one is looked up by its scene
		// object name.
		if(_question == null) { _question = GameObject.Find ("#QuestionText").GetComponent<TMPro.TextMeshPro>(); }
		if(_question) { _question.text = question; }
		if(_subQuestion == null) { _subQuestion = GameObject.Find ("#SubQuestionText").GetComponent<TMPro.TextMeshPro>(); }
		if(_subQuestion) { _subQuestion.text = subQuestion;}
	}

	
	public void submitAnswer(string answer)
	{
		Debug.Log (answer);
		if(answer.Length == 0) return; 
		// With no GameManager the state check is skipped, so answers are still judged.
		if(GameManager.instance && GameManager.instance.gameState != GameManager.GameState.GameState_Level) return;

		// The match is a case-insensitive substring test, so "The Shadow" is accepted when the
		// list holds "shadow", because "the shadow" contains "shadow".
		if(answers.Find(s => answer.ToLower().Contains(s.ToLower())) != null)
		{
			queueLevelComplete(4.0f); 
		}
		else 
		{
			queueLevelFailed(4.0f, true); 
		}
	}
	
	public void gameWasResumed()
	{
	}
	
	public void hidePuzzle()
	{
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
}
