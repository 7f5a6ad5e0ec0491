/*
 * Keeps indices into navMenus for the current and previous menu, and switches menus by
 * deactivating one GameObject and activating another, sending OnDeactivate before OnActivate.
 * Going to the level-select menu from any scene but GameInit first requests EmptyScene, and the
 * menu switch waits for OnLevelWasLoaded through _pendingClearLevel. It also stores the level
 * picked on the level-select screen for later lookup.
 */
using UnityEngine;

public class UINavigationController : MonoBehaviour
{
    public GameObject[] navMenus;
    const int NO_ID = -1;

    int currentIndex;
    /// <summary>
    /// Holds one step of history only; navigateToPrevious resets it to NO_ID.
    /// </summary>
    int previousMenuIndex = NO_ID;

    int levelSelectIndex = NO_ID;
    /// <summary>
    /// Stored by HandleTransition for onCurtainClosed to use.
    /// </summary>
    int transitionOldIndex = NO_ID;
    int transitionNewIndex = NO_ID;
    public string previousPuzzleSelected = string.Empty;

    int _levelIndex = -1;

    bool _pendingClearLevel = false;

    bool _levelSelectBriefingMode = false;
	
	string _levelToLoad;
    
	// Use this for initialization
	void Start ()
	{
        GameObject cam = GameObject.Find("UICamera");

        previousMenuIndex = NO_ID;

        currentIndex = 0;

		// 1. Grab the level select index
		for(int i = 0; i < navMenus.Length; i++)
		{
			// The first menu holding UILevelSelect becomes levelSelectIndex.
			if(navMenus[i].GetComponent(typeof(UILevelSelect)))
			{
				levelSelectIndex = i;
				break;
			}
		}
		
		// 2. Find which screen is active (Level Select in scene) and send messages to init properly.
		for(int i = 0; i < navMenus.Length; i++)
		{
			if(navMenus[i].activeInHierarchy)
			{
				currentIndex = i;
				// Only the first active menu gets OnActivate here. This SendMessage uses the
				// default options, which require a receiver, unlike doTransition.
				navMenus[currentIndex].SendMessage("OnActivate");
				break;
			}
		}

        _levelSelectBriefingMode = false;
	}
	
	void Update()
	{
	}
	
	public void levelWasSelected(string levelName, int index)
	{
		_levelSelectBriefingMode = true;
		_levelToLoad = levelName;
		_levelIndex = index;
	}
	
	public void levelWasComplete()
	{
        Debug.Log("levelWasComplete");
        navigateTo(typeof(UILevelComplete), false);
	}

	public void levelShowPopup()
	{
		navigateTo(typeof(UIPopup), false);
	}

	public void navigateHome()
	{
		navigateTo(typeof(UILevelSelect), false);
	}

	public void levelWasFailed()
	{
		navigateTo(typeof(UILevelFailed), false);
	}
	
	public bool levelSelectBriefing()
	{
		return _levelSelectBriefingMode;
	}

	public string selectedLevel()
	{
		return _levelToLoad;
	}

	public int selectedLevelIndex()
	{
		return _levelIndex;
	}

	/// <summary>
	/// Uses the first menu holding the component; nothing happens when none does. previousMenuIndex
	/// is updated before either path, and OnLevelWasLoaded later reads it.
	/// </summary>
	public void navigateTo(System.Type menu, bool closeCurtains = false)
	{
		for (int i=0; i < navMenus.Length; i++)
        {
			if( navMenus[i].GetComponent(menu) != null ) {
				
				previousMenuIndex = currentIndex;
				currentIndex = i;
				
				if(menu == typeof(UILevelSelect) && Application.loadedLevelName != "GameInit")
				{
					_pendingClearLevel = true;
					GameManager.instance.loadLevel("EmptyScene", true);
				}
				else
				{
                    doTransition(navMenus[previousMenuIndex], navMenus[currentIndex]);
                }
                return;
			}
		}
	}

	public void startUnloadingLevel()
	{
		_pendingClearLevel = true;
		GameManager.instance.loadLevel("EmptyScene", true);
	}

	/// <summary>
	/// With no curtain, a move to level select still goes through onCurtainClosed, which also
	/// starts any pending EmptyScene load.
	/// </summary>
	private void HandleTransition(bool curtain, int oldIndex, int newIndex)
	{
		transitionOldIndex = oldIndex;
		transitionNewIndex = newIndex;
		
        if (curtain || newIndex == levelSelectIndex)
			onCurtainClosed();
		else
			doTransition (navMenus[transitionOldIndex], navMenus[transitionNewIndex]);
	}

	public void navigateToPrevious(bool doCurtains = false)
	{
		if(previousMenuIndex != NO_ID)
		{
			// After one use the previous index becomes NO_ID, so a second call does nothing.
			int newPreviousIndex = currentIndex;
			currentIndex = previousMenuIndex;
			
			previousMenuIndex = NO_ID;
			
			if(doCurtains)
			{
				HandleTransition(false, newPreviousIndex, currentIndex);
			}
			else
				doTransition (navMenus[newPreviousIndex], navMenus[currentIndex]);
		}
	}

	public bool IsPrevious(System.Type menu)
	{
		if( previousMenuIndex != NO_ID && navMenus[previousMenuIndex].GetComponent(menu) != null )
		{
			return true;
		}
		return false;
	}
	
	public void gameWasPaused()
	{
		_levelSelectBriefingMode = false;
        navigateTo(typeof(UIOptions), false);
	}
	
	void OnLevelWasLoaded()
	{
		if(_pendingClearLevel)
		{
			// navigateTo sets previousMenuIndex before requesting the empty scene; startUnloadingLevel
			// may have none, and then the current menu stays as it is.
			if(previousMenuIndex != NO_ID)
				doTransition(navMenus[previousMenuIndex], navMenus[currentIndex]);
			// Clearing the flag makes later scene loads leave the menus untouched.
			_pendingClearLevel = false;
			Debug.Log("finished!");
		}
	}

	void beginTransitionAnimation( GameObject old, GameObject current )
	{

	}

	public void onCurtainClosed()
	{
		doTransition(navMenus [transitionOldIndex], navMenus [transitionNewIndex]);
		
		if(_pendingClearLevel)
		{
			_pendingClearLevel = false;
			GameManager.instance.loadLevel("EmptyScene", true);
		}
	}

	/// <summary>
	/// The old menu gets OnDeactivate while still active, and the new one gets OnActivate only
	/// after it is active.
	/// </summary>
	void doTransition(GameObject old, GameObject current)
	{
		beginTransitionAnimation(old, current);
		
		old.SendMessage("OnDeactivate", SendMessageOptions.DontRequireReceiver);
		old.SetActive(false);
		
		current.SetActive(true);
		current.SendMessage("OnActivate", SendMessageOptions.DontRequireReceiver);

		endTransitionAnimation();
	}

	void endTransitionAnimation()
	{

	}

    public GameObject GetCurrentMenu()
    {
        return navMenus[currentIndex];
    }
}
