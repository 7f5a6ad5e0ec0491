/*
 * Runs the level-select carousel: it builds a fixed pool of cards, keeps a scroll offset in
 * _position, and turns drags, flicks, slider jumps and scripted moves into a per-frame moveDelta
 * that MoveCards applies to every card. Scripted moves are tweens from a start position over a
 * duration; Update samples the active ease each frame, converts it into a delta, re-aims slider
 * moves and snaps back past either end. On enable it queues levels pending reveal and walks
 * through them: scroll to the card, wait until the centre raycast finds it, invoke its Reveal,
 * whose callback calls UnlockNextCard for the next entry. Input is ignored while that sequence
 * runs or while the UI disables interaction.
 */
using UnityEngine;

using System.Collections.Generic;

using TMPro;

public class LevelSelectManager : MonoBehaviour {

	public int totalCards;
	public float maxWidth;
	public float maxRotation;
	public float maxDepth;
	/// <summary>
	/// Replaced in Awake by the level count times cardDistance.
	/// </summary>
	public float maxDistance;
	public GameObject levelCard;
	/// <summary>
	/// Replaced in Awake by a value derived from maxWidth and totalCards.
	/// </summary>
	public float cardDistance;
	public float maxSpeed = 5.0f;

	private float largestDelta;

	/// <summary>
	/// Scroll offset: 0 centres level 0, and -n * cardDistance centres level n. Tweens and
	/// SnapToEdge keep it within [-maxDistance, 0]; drags may overshoot either end by two cards.
	/// </summary>
	private float _position = 0;

	private Vector3 mouseDownPos;

	private Vector3 mousePreviousPos;

	private List<GameObject> cards;

	private float maxPosition = 0;
	private float moveDelta = 0;

	private int lowestIndex = 0;
	private int highestIndex = 0;

	/// <summary>
	/// Level indices waiting for the reveal animation, in ascending order; UnlockNextCard consumes
	/// them from the front.
	/// </summary>
	private List<int> unlockCardsQueue;
	/// <summary>
	/// Level being revealed, or -1 when no reveal is in progress.
	/// </summary>
	private int nextUnlockCardIndex = -1;

	/// <summary>
	/// True while the unlock sequence runs; it blocks input and slider jumps.
	/// </summary>
	private bool _animatingToNewCard = false;

	// UI
	private bool _dragging = false;
	private bool _dragged = false;
	private bool _animatingToSliderPosition = false;
	/// <summary>
	/// A slider or long-flick move aiming at _percentDestination, which holds a card-aligned scroll
	/// position, not a fraction.
	/// </summary>
	private bool _animatingToPercent = false;
	private float _percentDestination = 0;
	
	public UILevelSelect _UILevelSelect = null;

	public Camera _UICamera;

	public int _moveToLevelIndex = -1;

	public bool draggingSlider = false;

	public float resetTimer = 0;

	/// <summary>
	/// Seconds the unlock sequence has idled without centring its target; past 5 it gives up.
	/// </summary>
	private float _animateToCardTimer = 0;
	
	// Animation
	private float _animationStartPosition;
	private float _animationDuration = 2.0f;
	private float _animationDistanceDelta;
	private int _numOfXsamples = 10;
	
	private UITweens.AnimationEaseType _animationType = UITweens.AnimationEaseType.None;
	
	/// <summary>
	/// Time.time when the current tween started; its elapsed time is measured from here.
	/// </summary>
	private float _animationTimeStamp;

	void Awake()
	{
		cards = new List<GameObject>();
		unlockCardsQueue = new List<int>();

		// E.g. maxWidth 10 and totalCards 10 give cardDistance 2 and cards at x -10, -8, ..., 10,
		// eleven in all; with an odd total of 9, integer division gives slots -4 to 4.
		cardDistance = maxWidth / (totalCards / 2.0f);

		for (int n = -totalCards / 2; n <= totalCards / 2; n++)
		{
			Vector3 pos = new Vector3 (cardDistance * n, 0, 0);
			GameObject card = (GameObject)Instantiate (levelCard);
			card.transform.parent = transform;
			card.transform.localPosition = pos;

			// updateArt is false because the card's Start has not yet found its child objects.
			card.GetComponent<LevelSelectCard>().SetIndex(n, false);

			cards.Add(card);
		}

		lowestIndex = -totalCards / 2;
		highestIndex = totalCards / 2;

		// GetPositionPercent divides by this; e.g. 20 levels with cardDistance 2 give 40, so
		// position -10 reads as 0.25.
		maxDistance = GameManager.instance.levelData.Length * cardDistance;
	}

	void Start()
	{
		// Shifts the parent camera's viewport right by 0.3125 of the screen width and down by 50
		// pixels scaled by the ratio of AspectUtility's screen height to the real screen height.
		Rect rect = transform.parent.camera.pixelRect;
		rect.x = 0.3125f * AspectUtility.screenWidth;
		rect.y = -50 * (AspectUtility.screenRect.height / Screen.height);
		transform.parent.camera.pixelRect = rect;
	}

	public int GetCurrentCardIndex()
	{
		LevelSelectCard card = GetCurrentCard ();
		if (card) {
			return card.GetIndex();
		}
		
		return -1;
	}

	public float GetPositionPercent()
	{
		return Mathf.Clamp01 (-_position/maxDistance);
	}

	public float GetPosition()
	{
		return _position;
	}

	void Update()
	{
		if (_dragging == false)
		{
			if (_animationType != UITweens.AnimationEaseType.None)
			{
				// An ordinary ease runs until its duration elapses; a percent move instead runs
				// until _position reaches its destination, being re-aimed each frame.
				if (((Time.time - _animationTimeStamp < _animationDuration && _animatingToPercent == false) ||
				    (_animatingToPercent && _position != _percentDestination)))
				{
					if (_animationType != UITweens.AnimationEaseType.ElasticEaseOut)
					{
						if (_animatingToPercent)
						{
							// Within a quarter card of the target it hands over to a short
							// QuadEaseOut onto the nearest card and leaves percent mode.
							if (Mathf.Abs(_percentDestination - _position) < cardDistance/4.0f)
							{
								AnimateToPosition(-GetClosestCardPosition(-_percentDestination) - _position, UITweens.AnimationEaseType.QuadEaseOut, 0.25f);
								
								// Backdating the start by one frame gives the new tween a non-zero
								// elapsed time, so it already moves this frame instead of sampling
								// its own start point.
								_animationTimeStamp -= Time.smoothDeltaTime;
								
								_animatingToPercent = false;
							}
							else
							{
								// Otherwise it restarts the SineEaseOut from the current position
								// toward the same destination, converted back to the fraction that
								// AnimateToPercent expects.
								AnimateToPercent (-_percentDestination/maxDistance);
								_animationTimeStamp -= Time.smoothDeltaTime;
							}
						}

						// A move that passes either end is replaced by an elastic return; elastic
						// tweens skip this block so that return is not restarted every frame.
						SnapToEdge();
					}

					UpdateAnimations();
				}
				else
				{
					_animatingToSliderPosition = false;
					_animatingToPercent = false;
					_animationType = UITweens.AnimationEaseType.None;
					moveDelta = 0.0f;

					// When the raycast finds the target centred, its Reveal is invoked after 0.25s
					// and Reveal's own callback resumes the chain. Otherwise the card is re-aimed
					// at, and after 5 idle seconds the sequence gives up.
					if (_animatingToNewCard)
					{
						_animateToCardTimer += Time.deltaTime;

						LevelSelectCard selectCard = GetCurrentCard();

						if (selectCard && selectCard.GetIndex() == nextUnlockCardIndex)
						{
							selectCard.Invoke("Reveal", 0.25f);

							_animateToCardTimer = 0;
						}
						else if (_animateToCardTimer > 5.0f)
						{
							_animatingToNewCard = false;
							_animateToCardTimer = 0;

							if (GameManager.instance._queuedNextPuzzleIndex != -1)
							{
								GoToNextPuzzle();
							}
							else if (_UILevelSelect)
							{
								_UILevelSelect.ShowDescriptionBubble();
							}
						}
						else
						{						
							AnimateToFirstNewCard(nextUnlockCardIndex);
						}
					}
				}
			}
		}

		if (moveDelta != 0)
		{
			// Keeping one frame's shift under 2 * maxWidth means MoveCards has to wrap each card
			// at most once.
			moveDelta = Mathf.Clamp(moveDelta, -(maxWidth * 1.9f), maxWidth * 1.9f);
			_position += moveDelta;
			MoveCards (moveDelta);
			
			if (_dragging)
			{
				// Moving the reference point after the move makes the next drag frame measure only
				// new mouse motion.
				mousePreviousPos = AspectUtility.getMousePosition(_UICamera);
			}
		}
	}

	/// <summary>
	/// Each ease returns an absolute position for the elapsed time, from the start over the
	/// distance; subtracting _position turns it into this frame's step. None leaves moveDelta
	/// unchanged.
	/// </summary>
	private void UpdateAnimations()
	{
		switch (_animationType)
		{
			case UITweens.AnimationEaseType.ElasticEaseOut:
				moveDelta = UITweens.ElasticEaseOut (Time.time - _animationTimeStamp, 
				                                     _animationStartPosition, 
				                                     _animationDistanceDelta, 
				                                     _animationDuration) - 
				            _position;
				break;
			case UITweens.AnimationEaseType.QuadEaseOut:
				moveDelta = UITweens.QuadEaseOut (Time.time-_animationTimeStamp, 
				                                  _animationStartPosition, 
				                                  _animationDistanceDelta, _animationDuration) - _position;
				break;
			case UITweens.AnimationEaseType.ExpoEaseOut:
				moveDelta = UITweens.ExpoEaseOut (Time.time-_animationTimeStamp, 
				                                  _animationStartPosition, 
				                                  _animationDistanceDelta, _animationDuration) - _position;
				break;
			case UITweens.AnimationEaseType.SineEaseOut:
				moveDelta = UITweens.SineEaseOut (Time.time-_animationTimeStamp, 
				                                  _animationStartPosition, 
				                                  _animationDistanceDelta, _animationDuration) - _position;
				break;
			case UITweens.AnimationEaseType.BackEaseInOut:
				moveDelta = UITweens.BackEaseInOut (Time.time-_animationTimeStamp, 
				                                  _animationStartPosition, 
				                                  _animationDistanceDelta, _animationDuration) - _position;
				break;
			case UITweens.AnimationEaseType.BackEaseOut:
				moveDelta = UITweens.BackEaseOut (Time.time-_animationTimeStamp, 
				                                  _animationStartPosition, 
				                                  _animationDistanceDelta, _animationDuration) - _position;
				break;
			case UITweens.AnimationEaseType.QuadEaseInOut:
				moveDelta = UITweens.QuadEaseInOut (Time.time-_animationTimeStamp, 
				                                    _animationStartPosition, 
				                                    _animationDistanceDelta, _animationDuration) - _position;
				break;
			case UITweens.AnimationEaseType.SineEaseInOut:
				moveDelta = UITweens.SineEaseInOut (Time.time-_animationTimeStamp, 
				                                    _animationStartPosition, 
				                                    _animationDistanceDelta, _animationDuration) - _position;
				break;
		}
	}

	/// <summary>
	/// A card pushed past either edge wraps by 2 * maxWidth to the other side and recomputes its
	/// level through CheckIndex; lowestIndex and highestIndex shift with every wrap.
	/// </summary>
	private void MoveCards(float delta)
	{
		foreach (GameObject card in cards) 
		{
			Vector3 pos = card.transform.localPosition;

			pos.x += moveDelta;

			bool checkCard = false;

			if (pos.x < -maxWidth) 
			{
				pos.x += maxWidth * 2;
				highestIndex ++;
				lowestIndex ++;

				checkCard = true;
			}
			else if (pos.x > maxWidth)
			{
				pos.x -= maxWidth * 2;
				lowestIndex --;
				highestIndex --;

				checkCard = true;
			}

			card.transform.localPosition = pos;

			if (checkCard)
			{
				card.GetComponent<LevelSelectCard>().CheckIndex();
			}
		}
	}

	public void AnimateToSlider(float percent)
	{
		if (_animatingToNewCard) 
		{
			return;
		}

		if (_dragging) 
		{
			return;
		}

		_animationType = UITweens.AnimationEaseType.None;

		_animatingToSliderPosition = true;

		AnimateToPercent (percent);
	}

	/// <summary>
	/// Turns a 0 to 1 fraction into a card-aligned scroll position; e.g. 0.3 with maxDistance 40
	/// gives -12, the offset that centres level 6.
	/// </summary>
	private void AnimateToPercent(float percent)
	{
		_percentDestination = percent * - maxDistance;
		_percentDestination = GetClosestCardPosition (_percentDestination);

		_animatingToPercent = true;

		AnimateToPosition (_percentDestination - _position, UITweens.AnimationEaseType.SineEaseOut, 0.5f);
	}

	private void AnimateToPosition(float delta, UITweens.AnimationEaseType type, float duration)
	{
		_animationStartPosition = _position;
		_animationDistanceDelta = delta;

		_animationType = type;

		_animationDuration = duration;

		_animationTimeStamp = Time.time;
	}

	/// <summary>
	/// Snaps to the nearest multiple of cardDistance by testing the truncated index and its two
	/// neighbours: with cardDistance 2, -5.2 truncates to -2, and candidates -6, -4 and -2 lie 0.8,
	/// 1.2 and 3.2 away, so -6 is returned.
	/// </summary>
	private float GetClosestCardPosition(float position)
	{
		float closestPos = position;
		float closestDist = float.PositiveInfinity;

		int positionToIndex = (int)((position)/cardDistance);

		float newDist;

		for (int i = positionToIndex-1; i <= positionToIndex+1; i++)
		{
			newDist = Mathf.Abs (position - i * cardDistance);
			if (newDist < closestDist)
			{
				closestPos = i * cardDistance;
				closestDist = newDist;
			}
		}

		return closestPos;
	}

	/// <summary>
	/// Casts from 20 units in front of the carousel centre along +z and returns the first hit that
	/// carries a LevelSelectCard, or null. RaycastAll results are not sorted by distance, and cards
	/// need colliders to be found.
	/// </summary>
	public LevelSelectCard GetCurrentCard()
	{
		foreach (RaycastHit hit in Physics.RaycastAll(transform.position + new Vector3(0f, 0f, -20f), new Vector3(0f, 0f, 1f), 100f))
		{
			LevelSelectCard selectCard = hit.transform.gameObject.GetComponent<LevelSelectCard>();

			if (selectCard)
			{
				return selectCard;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Compares the centred card's chicken requirement with the player's tokens; no card or an
	/// index outside the level data counts as not locked.
	/// </summary>
	private bool IsCardLocked()
	{
		LevelSelectCard selectCard = GetCurrentCard();

		if (selectCard && 
		    selectCard.GetIndex() >= 0 && 
		    selectCard.GetIndex() < GameManager.instance.levelData.Length)
		{
			if (GameManager.instance.levelData[selectCard.GetIndex()].requiredChickens > GameManager.instance.ChickenTokens)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// A percent move within 1.5 units of its target no longer counts as animating.
	/// </summary>
	public bool IsAnimatingOrDragging()
	{
		return _dragged || 
			(_animatingToPercent && 
			 Mathf.Abs(_position - _percentDestination) > 1.5f) ||
		(_animationType != UITweens.AnimationEaseType.None);
	}

	public bool IsAnimatingToSliderPosition()
	{
		return _animatingToSliderPosition;
	}

	public bool IsAnimatingToNewCard()
	{
		return _animatingToNewCard;
	}

	/// <summary>
	/// Runs on every frame of a non-elastic tween and on release; outside [-maxDistance, 0] it
	/// starts a 0.75s elastic return and cancels percent mode.
	/// </summary>
	private void SnapToEdge()
	{
		if (_position > 0) 
		{
			AnimateToPosition (-_position, UITweens.AnimationEaseType.ElasticEaseOut, 0.75f);
			_animatingToPercent = false;
		}
		else if (_position < -maxDistance)
		{
			AnimateToPosition (-maxDistance - _position, UITweens.AnimationEaseType.ElasticEaseOut, 0.75f);
			_animatingToPercent = false;
		}
	}

	public void AnimateToNextNewCard(int index)
	{
		Debug.Log ("ANimate to next new card!");

		_animatingToNewCard = true;
		
		// A fixed 0.4s move between successive new cards.
		AnimateToPosition (GetClosestCardPosition (-index * cardDistance) - _position, UITweens.AnimationEaseType.SineEaseOut, 0.4f);
	}

	public void AnimateToFirstNewCard(int index)
	{
		_animatingToNewCard = true;
		
		float delta = GetClosestCardPosition (-index * cardDistance) - _position;
		// The duration grows with distance: with maxDistance 40, a 10-unit move takes 0.75s, a
		// 2-unit move is raised to 0.55s, and long moves are capped at 1.5s.
		AnimateToPosition (delta, UITweens.AnimationEaseType.SineEaseOut, Mathf.Clamp (Mathf.Abs (delta) / maxDistance * 3.0f, 0.55f, 1.5f));
	}

	/// <summary>
	/// Only records the press point; a drag is not counted until OnMouseDrag sees motion over 2
	/// units.
	/// </summary>
	void OnMouseDown()
	{
		if (_UILevelSelect.gameObject.activeInHierarchy == true)
		{
			if (_UILevelSelect.gameObject.activeInHierarchy == true)
			{
				if (_animatingToNewCard)
				{
					Debug.Log ("skip?");
					return;
				}
				
				if (_UILevelSelect.DisableInteraction == true)
				{
					return;
				}
				
				if (draggingSlider)
				{
					return;
				}
				
				Vector3 mousePos = AspectUtility.getMousePosition(_UICamera);
				mouseDownPos = mousePos;
				mousePreviousPos = mousePos;
				
				_dragging = false;
				_dragged = false;
			}
			
		}
	}
	
	void OnMouseUp()
	{
		if (_UILevelSelect.gameObject.activeInHierarchy == true)
		{

			if (_animatingToPercent)
			{
				return;
			}
			
			if (_animatingToNewCard)
			{
				return;
			}
			
			if (_UILevelSelect.DisableInteraction == true)
			{
				return;
			}

			if (_dragged)
			{
				// The last frame's mouse motion times 10 is the projected flick travel. Under half
				// a card it settles on the nearest card with BackEaseOut; farther, a percent move
				// goes to the card nearest the projected point. E.g. cardDistance 2 and a last
				// motion of 0.05 project 0.5, under 1, so it settles.
				float lastDelta = (AspectUtility.getMousePosition(_UICamera) - mousePreviousPos).x;
				SnapToEdge();

				// Skipped when SnapToEdge has already started an elastic return.
				if (_animationType == UITweens.AnimationEaseType.None)
				{
					lastDelta *= 10;
					if (Mathf.Abs(lastDelta) < cardDistance/2.0f)
					{
						AnimateToPosition (GetClosestCardPosition(_position + lastDelta) - _position, UITweens.AnimationEaseType.BackEaseOut, 0.5f);
					}
					else
					{
						AnimateToPercent(-GetClosestCardPosition (_position + lastDelta) / maxDistance);
					}
				}
				
				_dragged = false;
			}
			else
			{
				// A tap on a locked card shows how many more tokens it needs (required minus
				// held), or the coming-soon bubble past MaxAvailableCards.
				LevelSelectCard selectCard = GetCurrentCard();

				if (selectCard && selectCard.IsUnlocked() == false)
				{
					if( selectCard.GetIndex() < GameManager.instance.MaxAvailableCards)
					{
						_UILevelSelect.ShowNeedMoreChickensBubble(GameManager.instance.levelData[selectCard.GetIndex()].requiredChickens - GameManager.instance.ChickenTokens);
					}
					else
					{
						_UILevelSelect.ShowComingSoonBubble ();
					}
				}
			}
			
			moveDelta = 0.0f;
			_dragging = false;
		}
	}

	void OnMouseDrag()
	{

		if (_UILevelSelect.gameObject.activeInHierarchy == true)
		{
			if (_animatingToNewCard)
			{
				return;
			}
			
			if (_UILevelSelect.DisableInteraction == true)
			{
				return;
			}
			
			// Horizontal mouse motion since the last frame, which Update applies to the carousel;
			// the offset is clamped to overshoot each end by at most two cards until SnapToEdge on
			// release pulls it back.
			moveDelta = (AspectUtility.getMousePosition(_UICamera) - mousePreviousPos).x;
			
			if ( _position + moveDelta < -(maxDistance + cardDistance*2))
			{
				moveDelta = -(maxDistance + cardDistance*2) - _position;
			}
			
			if (_position + moveDelta > cardDistance*2)
			{
				moveDelta = cardDistance*2 - _position;
			}
			
			
			mousePreviousPos = AspectUtility.getMousePosition(_UICamera);
			
			// Motion of 2 units or less is not a drag, so small jitter still counts as a tap; the
			// first real drag frame cancels any running tween.
			if (Mathf.Abs(moveDelta) > 2)
			{
				if (_dragging == false)
				{
					_animatingToPercent = false;
					_animatingToSliderPosition = false;
					_animationType = UITweens.AnimationEaseType.None;
					_dragging = true;
					resetTimer = 0;
				}
				
				if (_dragged == false)
				{
					_dragged = true;
				}
			}
		}
	}

	/// <summary>
	/// Takes the next queued level and scrolls to it, with a distance-scaled move for the first and
	/// a short fixed move for later ones; with the queue empty it ends the sequence and goes to any
	/// queued puzzle.
	/// </summary>
	public void UnlockNextCard()
	{
		if (unlockCardsQueue.Count > 0) 
		{
			nextUnlockCardIndex = unlockCardsQueue[0];
			unlockCardsQueue.RemoveAt(0);

			_animateToCardTimer = 0;

			if (_animatingToNewCard == false)
			{
				AnimateToFirstNewCard(nextUnlockCardIndex);
			}
			else
			{
				AnimateToNextNewCard(nextUnlockCardIndex);
			}
		}
		else if (unlockCardsQueue.Count == 0)
		{
			_animatingToNewCard = false;
			nextUnlockCardIndex = -1;

			if (GameManager.instance._queuedNextPuzzleIndex != -1)
			{
				GoToNextPuzzle();
			}
		}
	}

	/// <summary>
	/// Marks every queued level revealed and unlocked in level data without animating them.
	/// </summary>
	public void UnlockAllQueuedCards()
	{
		for (int i = 0; i < unlockCardsQueue.Count; i++)
		{
			GameManager.instance.levelData[unlockCardsQueue[i]].cardRevealed = true;
			GameManager.instance.levelData[unlockCardsQueue[i]].cardUnlocked = true;
			GameManager.instance.levelData[unlockCardsQueue[i]].cardPendingReveal = false;
		}
	}
	
	public void CheckForNewUnlockedCards()
	{
		_animatingToNewCard = false;
		unlockCardsQueue.Clear ();

		for (int i = 0; i < GameManager.instance.levelData.Length; i++)
		{
			if (GameManager.instance.levelData[i].cardPendingReveal)
			{
				Debug.Log ("New Card at:"+i);
				unlockCardsQueue.Add(i);
			}
		}

		// More than five new cards are unlocked at once instead of being revealed one by one.
		if (unlockCardsQueue.Count > 5)
		{
			UnlockAllQueuedCards();
		}
		else
		{
			if (unlockCardsQueue.Count > 0 &&
			    GameManager.instance._queuedNextPuzzleIndex == -1)
			{
				// With no puzzle already queued, the first new card becomes the destination once
				// the reveals end.
				GameManager.instance._queuedNextPuzzleIndex = unlockCardsQueue[0];
			}

			UnlockNextCard();
		}
	}

	void OnEnable()
	{
		GameManager.instance.ResumeMusic ();

		_animatingToPercent = false;
		_animatingToNewCard = false;
		_animatingToSliderPosition = false;
		_dragging = false;

		CheckForNewUnlockedCards ();

		// With nothing to reveal it scrolls straight to a queued puzzle, or else shows the
		// description bubble.
		if (unlockCardsQueue.Count == 0 && _animatingToNewCard == false)
		{
			if (GameManager.instance._queuedNextPuzzleIndex != -1)
			{
				GoToNextPuzzle();
			}
			else if (_UILevelSelect)
			{
				_UILevelSelect.ShowDescriptionBubble();
			}
		}
	}

	/// <summary>
	/// While the slider is dragged, OnMouseDown ignores presses on the carousel.
	/// </summary>
	public void sliderStartDrag()
	{
		draggingSlider = true;
	}

	public void sliderStopDrag()
	{
		draggingSlider = false;
	}

	/// <summary>
	/// Scrolls to the queued puzzle's card and resets the marker to -1, the value the other callers
	/// treat as no puzzle queued.
	/// </summary>
	public void GoToNextPuzzle()
	{
		AnimateToPosition (GetClosestCardPosition (-GameManager.instance._queuedNextPuzzleIndex * cardDistance) - _position,
		                   UITweens.AnimationEaseType.SineEaseOut, 
		                   0.75f);
		GameManager.instance._queuedNextPuzzleIndex = -1;
	}
}
