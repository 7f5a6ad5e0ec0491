using UnityEngine;

public class TheRedheadUI : UIBase {

    /** Our puzzle string **/
    public string questionString;

    public MultipleChoicePuzzle puzzle;

    private int _oldestChildAge;
    private int _childTwoAge;
    private int _childThreeAge;
	
    /**
     * Start, called on enable
     **/
    private void Start() {
        //Start
        _oldestChildAge = 3;
        _childTwoAge = 2;
        _childThreeAge = 1;

        prepareUI();
    }
	
	/**
	 * Prepare UI
	 **/
	public override void prepareUI() {
		//setup initial screen, answers etc. so we can show the UI as soon as the level starts
    }
	
	/**
	 * Update
	 **/
	public void Update() {
        // The answer is submitted only when the ages are exactly 9, 2 and 2, checked every frame,
        // so it is submitted again each frame while they stay there.
        if (_oldestChildAge == 9 && _childTwoAge == 2 && _childThreeAge == 2) {
            puzzle.submitAnswer(0);
        }
	}
	
	private void adjustAndClampAge(ref int age, int adjustment) {
        age = age + adjustment;
        // Keeps every age within 1 to 36; with 35 and an adjustment of +5 the result is 36.
        age = Mathf.Clamp(age, 1, 36);
	}
}
