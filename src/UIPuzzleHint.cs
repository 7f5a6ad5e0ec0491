/*
 * Hint popup whose Show also enables the title named after this object and whose Hide restarts
 * _player.
 */
using UnityEngine;

public class UIPuzzleHint : UIPuzzlePopups {
	public PuzzlePlayer _player;
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Show () {
		base.Show();
		
		transform.FindChild("Root/#_#Title_" + this.name).gameObject.SetActive(true);
	}
	
	public void Hide () {
		base.Hide();
		
		if (_player) {
			_player.StartPlayback();
		}
	}
}
