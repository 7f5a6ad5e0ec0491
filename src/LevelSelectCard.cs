/*
 * Drives one card in the scrolling level carousel: it maps its slot to a level index, fills in the
 * card art, name, lock sleeve and chicken-category badges from GameManager level data, and scales,
 * pushes back and tints itself by distance from the centre each frame. The manager moves the cards
 * and calls CheckIndex when a card wraps to the other side, which recomputes the index and redraws
 * only if it changed. Child objects are looked up in Start, so UpdateCard does nothing before
 * Start has run. Reveal plays the unlock flip and, two seconds later, hands control back to the
 * manager's UnlockNextCard to continue the chain.
 */
using UnityEngine;
using System.Collections;

using TMPro;

public class LevelSelectCard : MonoBehaviour {
	/// <summary>
	/// Level shown by this card; slots left of level 0 or past the last level give negative or
	/// too-large values, which UpdateCard and Update hide.
	/// </summary>
	private int _index = 0;
	private float maxWidth = 0.0f;
	private float maxRotation = 0.0f;
	private float cardDistance = 0.0f;
	private Vector3 originalScale;
	private GameObject _card = null;
	private GameObject _chickens = null;
	private GameObject _chickensBG = null;
	private GameObject _chickensCompletedBG = null;
	private GameObject _sleeve = null;
	private GameObject _unlocked = null;
	private GameObject _chickenCost = null;
	private GameObject _cardName = null;
	private GameObject _comingSoon = null;
	private GameObject _hidden = null;
	private GameObject _playButton = null;
	private GameObject _indexText = null;
	public GameObject _playAnim = null;
	private GameObject _rewardHighlight = null;
	private GameObject _goldMedal = null;
	public GameObject _hiddenTint = null;
	private GameObject _tint = null;

	/// <summary>
	/// Cached entry for _index, filled by UpdateCard and cleared by SetIndex; IsUnlocked reads it.
	/// </summary>
	private GameManager.LevelData _levelData = null;
	
	/// <summary>
	/// Set by Reveal while Update turns the card back from 180 degrees toward face-up.
	/// </summary>
	private bool _revealing = false;
	
	private LevelSelectManager manager = null;

	private Vector3 cameraPos;

	/// <summary>
	/// On first activation OnEnable runs before Start, while _card is still null, so this call does
	/// nothing then; on later re-enables it redraws from current level data.
	/// </summary>
	public void OnEnable()
	{
		UpdateCard();
	}

	void Start()
	{
		cameraPos = transform.parent.parent.position;

		manager = transform.parent.GetComponent<LevelSelectManager>();

		// The manager's Awake computes cardDistance before it creates these cards, so the copied
		// layout values are ready here.
		maxWidth = manager.maxWidth;
		maxRotation = manager.maxRotation;
		cardDistance = manager.cardDistance;

		// Every named child must exist: FindChild returns null for a missing one, and reading
		// .gameObject from that null throws.
		_card = transform.FindChild("Card").gameObject;
		_chickens = transform.FindChild("Chickens").gameObject;
		_sleeve = transform.FindChild("Sleeve").gameObject;
		_unlocked = transform.FindChild("Unlocked").gameObject;
		_cardName = transform.FindChild("Name").gameObject;
		_comingSoon = transform.FindChild("ComingSoon").gameObject;
		_chickensBG = transform.FindChild("ChickenBG").gameObject;
		_chickensCompletedBG = transform.FindChild("ChickenCompletedBG").gameObject;
		_hidden = transform.FindChild("Hidden").gameObject;
		_tint = transform.FindChild("Tint").gameObject;

		_playButton = transform.FindChild("PlayButton").gameObject;
		_playAnim = transform.FindChild("PlayAnimation").gameObject;

		_rewardHighlight = transform.FindChild("RewardHighlight").gameObject;

		_goldMedal = transform.FindChild("GoldMedal").gameObject;

		// Redrawn here because the OnEnable call ran before these references were set.
		UpdateCard();
		originalScale = transform.localScale;
	}

	/// <summary>
	/// Toggling renderers instead of GameObjects keeps the card active, so Update keeps running and
	/// can show it again; GetComponentsInChildren skips inactive children, so objects switched off
	/// by UpdateCard stay off.
	/// </summary>
	private void Show()
	{
		Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();
		
		foreach (Renderer component in rendererComponents) {
			component.enabled = true;
		}
	}

	public void Reveal()
	{
		// Only a card that is still locked and flagged for reveal is flipped; later calls, such as
		// the manager invoking this on each idle frame while the card is centred, do nothing after
		// the first.
		if(!GameManager.instance.levelData[_index].cardUnlocked && GameManager.instance.levelData[_index].cardPendingReveal)
		{
			GameManager.instance.levelData[_index].cardRevealed = true;
			GameManager.instance.levelData[_index].cardUnlocked = true;
			GameManager.instance.levelData[_index].cardPendingReveal = false;
			
			// The unlock is persisted before any animation runs.
			GameManager.instance.saveGame ();
			
			// UpdateCard resets the rotation to identity, so the 180-degree flip below has to come
			// after it.
			UpdateCard();

			// Reveal animation
			transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
			_revealing = true;

			// After two seconds EndOfUnlockAnimation stops the effects and asks the manager for
			// the next queued card, which chains the reveals.
			Invoke ("EndOfUnlockAnimation", 2.0f);

			manager._UILevelSelect.PlayRevealEffects();
		}
	}

	public bool IsUnlocked()
	{
		// Returns false until UpdateCard has cached the level data, for example right after
		// SetIndex with updateArt false.
		if (_levelData != null) 
		{
			return _levelData.cardUnlocked;
		}

		return false;
	}

	public void Unlock()
	{
		UpdateCard();
	}

	private void EndOfUnlockAnimation()
	{
		manager._UILevelSelect.StopRevealEffects();

		manager.UnlockNextCard();
	}

	private ResourceRequest _textureLoad;

	/// <summary>
	/// Coroutine that loads a Texture2D from Resources by name and puts it on the card material
	/// once loaded; a load with no asset leaves the current texture.
	/// </summary>
	IEnumerator StreamTexture( string name )
	{
		_textureLoad = Resources.LoadAsync( name, typeof(Texture2D) );
		
		yield return _textureLoad;
		
		if (_textureLoad!=null && _textureLoad.asset!=null ) {
			_card.renderer.material.mainTexture = _textureLoad.asset as Texture2D;
		}
		
		_textureLoad = null;
	}

	private void UpdateCard(bool updateSleeve = true)
	{
		if (_card) 
		{
			// Indices with no level fall through to Hide.
			if (_index >= 0 && _index < GameManager.instance.levelData.Length)
			{
				_levelData = GameManager.instance.levelData[_index];

				transform.rotation = Quaternion.identity;
				_goldMedal.SetActive(false);
				_playAnim.SetActive(false);

				// Levels at or past MaxAvailableCards show a coming-soon face and skip the rest of
				// the redraw.
				if (_index < GameManager.instance.MaxAvailableCards) 
				{
					_card.renderer.material.mainTexture = _levelData.cardTexture;

					_comingSoon.SetActive(false);
					_card.SetActive(true);
					_hidden.SetActive(false);
					_playButton.SetActive(true);
					_hidden.SetActive(false);
				}
				else 
				{
					_comingSoon.SetActive(true);

					Show ();

					_card.SetActive(false);
					_sleeve.SetActive(false);
					_unlocked.SetActive(false);
					_chickens.SetActive(false);
					_cardName.SetActive(false);
					_chickensBG.SetActive(false);
					_chickensCompletedBG.SetActive(false);
					_hidden.SetActive(false);
					_playButton.SetActive(false);

					return;
				}

				
				Show ();

				bool isLocked = !_levelData.cardUnlocked;
				string cardName = _levelData.currentLevelName;

				_cardName.SetActive (true);
				
				_cardName.GetComponent<TextMeshPro>().text = cardName;

				// With updateSleeve false the sleeve and unlocked badge keep their state, and the
				// categories are drawn even on a locked card.
				if (updateSleeve) 
				{
					_sleeve.SetActive(isLocked);
					_unlocked.SetActive(!isLocked);

					if(isLocked)
					{
						_playButton.SetActive(false);
						Transform cardHiddenChickens = _sleeve.transform.FindChild("ChickenCount");

						if (cardHiddenChickens)
						{
							cardHiddenChickens.gameObject.GetComponent<TextMeshPro>().text = _levelData.requiredChickens.ToString();
						}

						// The medal was switched off above, so it is only shown on locked cards
						// whose text is non-empty.
						if (_levelData.worldGreatestPuzzleText.Length > 0)
						{
							_goldMedal.transform.FindChild("Text").gameObject.GetComponent<TextMeshPro>().text = _levelData.worldGreatestPuzzleText;
							_goldMedal.SetActive(true);
						}
					}
				}

				if (_chickens) 
				{
					// _chickens holds one child per possible category count, named "1", "2" and so
					// on; only the one named after levelChickens.Count is shown, and its children
					// "1" to Count each show one category. E.g. levelChickens [3,5] with
					// currentChickens [3]: child "2" is shown, category 1 is complete (3 >= 3),
					// and category 2 is not because currentChickens has no second entry, so
					// completedChickenLevels ends at 1.
					int completedChickenLevels = 0;
					_chickens.SetActive(true);

					// Total number of chicken categories in this level
					int chickenCountIndex = _levelData.levelChickens.Count; 
					GameObject chickenCounts = _chickens.transform.FindChild(chickenCountIndex.ToString()).gameObject;
					
					// Loop through all the available chicken level categories
					for (int j = 0; j < _chickens.transform.childCount; j++) 
					{
						GameObject chickenLevel = _chickens.transform.GetChild(j).gameObject;

						if ( isLocked && updateSleeve )
						{
							chickenLevel.SetActive(false);
						}
						else
						{
							// If the name is the same as the total number of clickable things in this level
							if (chickenLevel.name.CompareTo( chickenCountIndex.ToString() ) == 0)
							{
								chickenLevel.SetActive(true);

								GameObject currentChickens = null;

								// Loop through all the possible sub categories
								for (int k = 1; k <= chickenCountIndex; k++)
								{
									currentChickens = chickenCounts.transform.FindChild(k.ToString()).gameObject;

									if (currentChickens)
									{
										LevelSelectChicken selectChicken = currentChickens.GetComponent<LevelSelectChicken>();

										selectChicken.SetNumOfChickens(_levelData.levelChickens[k-1]);

										bool completed = false;

										if (_levelData.currentChickens.Count >= k 
										    && _levelData.currentChickens[k-1] >= _levelData.levelChickens[k-1])
										{
											completed = true;
											completedChickenLevels++;
										}

										selectChicken.SetCompleted(completed);

									}
								}                

							}
							else
							{
								chickenLevel.SetActive(false);
							}
						}
					}

					// The completed background needs every category done; 1 of 2 keeps the normal
					// one.
					if (isLocked)
					{
						_chickensBG.SetActive(false);
						_chickensCompletedBG.SetActive(false);
					}
					else if (completedChickenLevels < chickenCountIndex)
					{
						_chickensBG.SetActive(true);
						_chickensCompletedBG.SetActive(false);
					}
					else
					{ 
						_chickensBG.SetActive(false);
						_chickensCompletedBG.SetActive(true);
					}
				}
			}
			else
			{
				Hide();
			}
		}
	}

	public int GetIndex()
	{
		return _index;
	}

	/// <summary>
	/// Clearing _levelData makes IsUnlocked false until the next UpdateCard; the manager passes
	/// updateArt false while building the pool, before Start has found the children.
	/// </summary>
	public void SetIndex(int newIndex, bool updateArt = true)
	{
		_index = newIndex;
		_levelData = null;

		if (updateArt) 
		{
			UpdateCard();
		}
	}

	private void Hide()
	{
		Renderer[] rendererComponents = GetComponentsInChildren<Renderer>();
		
		foreach (Renderer component in rendererComponents) {
			component.enabled = false;
		}
	}

	/// <summary>
	/// Derives the level from this card's local x plus the manager's scroll offset. With
	/// cardDistance 2 and position -6, a card at x 4 gets FloorToInt(2) + CeilToInt(3) = 5 and one
	/// at x 0 gets 3, matching -3 * 2 = -6 as the position that centres level 3.
	/// </summary>
	public void CheckIndex()
	{
		int newIndex = 0;

		Vector3 pos = transform.localPosition;

		if (pos.x < -maxWidth ||
		    pos.x > maxWidth) 
		{
			// Undefined behaviour!
			newIndex = -1;
		}
		else
		{
			newIndex = Mathf.FloorToInt(pos.x / cardDistance);
			newIndex += Mathf.CeilToInt(-manager.GetPosition() / cardDistance);
		}

		// Redraws only when the level changes, because UpdateCard does child lookups and text
		// updates.
		if (_index != newIndex) 
        {
			_index = newIndex;
			UpdateCard();
		}

		if(_indexText)
		{
			_indexText.gameObject.GetComponent<TextMeshPro>().text = _index.ToString();
		}
	}

	/// <summary>
	/// Visibility is rechecked every frame because both the index and the x position change while
	/// scrolling.
	/// </summary>
	void Update()
	{
		// Hide/show depending on whether the card is in range
		if (_index < 0 || 
		    _index >= GameManager.instance.levelData.Length ||
		    transform.localPosition.x < -maxWidth ||
		    transform.localPosition.x > maxWidth)
		{
			Hide();
		}
		else
		{
			Show();
		}

		// Depth
		Vector3 normalisedPos = transform.localPosition;
		// Depth grows linearly with distance from the centre and reaches maxDepth at x =
		// ±maxWidth; scale is 1 at the centre and falls with the square of that distance, so x at
		// half of maxWidth gives 0.75 and x at maxWidth gives 0.
		normalisedPos.z = Mathf.Pow(Mathf.Abs(normalisedPos.x / maxWidth), 1) * manager.maxDepth;
		transform.localPosition = normalisedPos;

		// Scale
		transform.localScale = Vector3.one * (1 - Mathf.Pow( Mathf.Abs( transform.localPosition.x ) / maxWidth, 2));

		if (_revealing) 
		{
			// Slerping by 12 * deltaTime each frame eases the flip toward face-up; the flag clears
			// once the y angle is within 0.15 degrees of zero.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.identity, Time.deltaTime * 12.0f);

			if(Mathf.Abs (transform.eulerAngles.y) <= 0.15f)
			{
				_revealing = false;
			}
		}

		if (_tint) 
		{
			Color col = _tint.renderer.material.GetColor("_TintColor");
			// Tint alpha is the complement of scale, so a card at half width gets 0.25 and the
			// centred card none; the material must have a _TintColor property.
			col.a = 1.0f - transform.localScale.x;
			_tint.renderer.material.SetColor("_TintColor", col);
		}

		if (_hiddenTint) 
		{
			Color col = _hiddenTint.renderer.material.GetColor("_TintColor");
			col.a = 1.0f - transform.localScale.x;
			_hiddenTint.renderer.material.SetColor("_TintColor", col);
		}
	}

	public void ShowHighlight()
	{
		if (_rewardHighlight) 
		{
			_rewardHighlight.SetActive (true);
		}
	}

	public void HideHighlight()
	{
		if (_rewardHighlight) 
		{
			_rewardHighlight.SetActive (false);
		}
	}

	/// <summary>
	/// Activates the play animation child and starts its "loop" clip; UpdateCard switches it off
	/// again on every redraw.
	/// </summary>
	public void StartPlayAnimation()
	{
		if (_playAnim) 
		{
			_playAnim.SetActive (true);
			_playAnim.GetComponent<SmoothMoves.BoneAnimation>().Play("loop");
		}
	}

	public void StopPlayAnimation()
	{
		if (_playAnim) 
		{
			_playAnim.SetActive (false);
		}
	}
}
