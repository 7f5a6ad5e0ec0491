/*
 * Acts as the persistent coordinator of a puzzle game. It holds per-level progress records, the
 * chicken-token and completed-puzzle totals and the tutorial flags, and it drives scene loading,
 * pausing, screen orientation, music, the curtain animation and analytics. Menus and puzzles reach
 * it through the static instance and call playLevel, loadLevel or restartLevel. The asynchronous
 * load finishes in OnLevelWasLoaded, which binds the level record, disables the scene camera and
 * captures a screenshot until StartLevel re-enables the camera. Puzzle outcomes come back through
 * completedLevel or failedLevel, which update the record, save, and after a delay broadcast the
 * result to child objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameManager : MonoBehaviour 
{
    public delegate void CurtainsClosedCallback();
    /// <summary>
    /// Holds at most one pending callback. CloseCurtains overwrites it with plain assignment, and
    /// AnimationEnd clears it after one call.
    /// </summary>
    public event CurtainsClosedCallback _CurtainsCallBack;

    public enum GameState
    {
        GameState_Splash,
        GameState_Menu,
        GameState_Level,
        GameState_LevelAim,
        GameState_LevelComplete,
        GameState_LevelFailed,
        GameState_Max
    };
    public enum PendingTutorialStateType
    {
        Tutorial_None,
        Tutorial_SeenTheShop,
        Tutorial_BafflesFirstIntro,
        Tutorial_BafflesSecondIntro,
        Tutorial_BafflesThirdIntro,
        Tutorial_PickNextPuzzle
    }

    public enum DifficultyLevel
    {
        DifficultyLevel_Easy,
        DifficultyLevel_Medium,
        DifficultyLevel_Hard,
        DifficultyLevel_Max
    }

    public enum TutorialHelpType
    {
        Tutorial_2minHelp,
        Tutorial_5minHelp,
        Tutorial_10minHelp,
        Tutorial_15minHelp,
        TutorialHelp_Count
    }

	[System.Serializable]
	public class LevelData 
	{
        /// <summary>
        /// Seeds one difficulty slot, so index 0 of currentChickens and levelChickens exists before
        /// FillOutArrays pads the lists. A fresh record rewards 1 token and has 0 earned.
        /// </summary>
        public LevelData()
        {
            currentLevelID = string.Empty;
            currentLevelName = "UNNAMED PUZZLE";
            currentChickens = new List<int>();
            levelChickens = new List<int>();
            levelChickens.Add(1);

            hintsCost = new List<int>();
            hintsSpent = new List<int>();

            currentChickens.Add(0);
            requiredChickens = 0;
            requiredPuzzlesCompleted = 0;
            puzzleBackColor = new Color(0,0,0,0.75f);
            cardUnlocked = false;
            cardRevealed = false;
            cardPendingReveal = false;
            lockOrientation = false;
            repeatable = true;
            history = string.Empty;

            levelNumber = 0;
            captureAskAFriendInGame = false;
            explaination = string.Empty;

            worldGreatestPuzzleText = string.Empty;
            worldGreatestPuzzleDescription = string.Empty;

            askAFriendAim = string.Empty;
        }

		public string 		currentLevelID;
		public string		currentLevelName;
        public int          levelNumber;
        public Texture2D    cardTexture;
		[HideInInspector]
		public List<int> 	currentChickens;
		public List<int> 	levelChickens;
        /// <summary>
        /// A value of -1 marks the size as not set; the text sizes are not read anywhere in this
        /// class.
        /// </summary>
        public int          failureTextSize = -1;
        public int          successTextSize = -1;
        public int          requiredChickens;
        public int          requiredPuzzlesCompleted;
        public bool         cardUnlocked;
        public bool         cardRevealed;
        public bool         cardPendingReveal;
        public bool         repeatable;
        public bool         captureAskAFriendInGame;
        public string       description;
        public string       descriptionCompleted;
        public string		aim;
        public string       history;
        public List<int>    hintsCost;
        public List<int>    hintsSpent;
        public bool         hintRestartPuzzle;
        public string       failure;
        public string       success;
        public string       explaination;
        public Color        puzzleBackColor;
        public bool         lockOrientation;
        public string       worldGreatestPuzzleText;
        public string       worldGreatestPuzzleDescription;
        public string       askAFriendAim;

        /// <summary>
        /// Sums the earned tokens across every difficulty slot. For example, currentChickens
        /// {1,0,2} gives 3.
        /// </summary>
        public int TotalChickens
        {
            get 
            {
                int count = 0;
                foreach(int i in currentChickens)
                {
                    count += i;
                }
                return count;
            }
        }

        /// <summary>
        /// Sums the tokens paid per hint. For example, hintsSpent {0,5,3} gives 8.
        /// </summary>
        public int ChickensSpent
        {
            get
            {
                int count = 0;
                foreach(int i in hintsSpent)
                {
                    count += i;
                }
                
                return count;
            }
        }

        /// <summary>
        /// Counts the hints with any payment, so hintsSpent {0,5,3} gives 2. A hint counts as
        /// unlocked once its spent entry is above zero.
        /// </summary>
        public int NumHintsUnlocked
        {
            get
            {
                int count = 0;
                foreach(int i in hintsSpent)
                {
                    if(i > 0)
                        count++;
                }

                return count;
            }
        }
	}

	public LevelData[]        levelData;
    /// <summary>
    /// Set to selectedLevelIndex()+1 by ShowCompletedLevel; -1 means no next puzzle is queued, and
    /// resetGame restores it.
    /// </summary>
    public int                _queuedNextPuzzleIndex = -1;
    public GameObject         rootMenu;
	public UINavigationController 	navCtlr;
	/// <summary>
	/// Starts in Menu, so Update does not advance LevelTimer until a level is entered.
	/// </summary>
	private GameState 		  eGameState = GameState.GameState_Menu;
    private Camera  gameCamera;
	private int				currentDifficulty;
	/// <summary>
	/// Bound by setCurrentLevelData. It stays null when no level record's ID matches the loaded
	/// scene name.
	/// </summary>
	private LevelData		currentLevelData = null;
	private bool			levelLoaded = false;
    private string          _pendingLevelName = string.Empty;
    private bool            _pendingRestart = false;
    private bool            _pendingPlay = false;
    private string          _pendingRestartHint = string.Empty;
    /// <summary>
    /// Non-null while a scene load started here is in flight. loadLevel and restartLevel use it to
    /// avoid starting a second load, and OnLevelWasLoaded clears it.
    /// </summary>
    private AsyncOperation  _loadingLevelAO = null;
    /// <summary>
    /// Holds the landscape orientation saved by StoreOrientation on pause, or AutoRotation when the
    /// screen was not locked to a fixed landscape orientation.
    /// </summary>
    private ScreenOrientation pausedOrientation = ScreenOrientation.LandscapeLeft;
    private int             _chickenTotal = 0;
    /// <summary>
    /// The token balance that resetGame and clearSaveGame restore.
    /// </summary>
    private int             _startingChickenAmount = 50;
    private int             _completedPuzzlesTotal = 0;
    public bool             _queuedPuzzleAlreadyCompleted = false;
    public bool             _queuedVictory = false;
    public bool             _queuedFailure = false;

    public Camera           levelSelectCamera;
    public Texture2D        ComingSoonTexture;
	public GoogleAnalyticsV3 googleAnalytics;
    public AdController     adController;
    public InAppStore       inAppStore;
    public GameObject       VictoryParticles;
    public Texture2D        LevelScreenshotTexture;
    private bool            capturingScreenshot = false;

    public AskAFriendSetup  AskAFriend;
    public bool             musicEnabled = true;
    public AudioSource      musicSource;
    /// <summary>
    /// Thresholds in seconds, indexed like TutorialHelpType: 120, 300, 600 and 900 line up with the
    /// 2, 5, 10 and 15 minute entries.
    /// </summary>
    private readonly float[] TutorialHelpTimers = { 120.0f,300.0f,600.0f, 900.0f };

    private float _levelTimer = 0.0f;
	public AudioSource		sfxSource;
    public AudioClip        failedPuzzleClip;

    public float LevelTimer
    {
        get { return _levelTimer; }
        // Reset by playLevel and advanced by Update only while gameState is Level. Pausing freezes
        // it.
        protected set { _levelTimer = value; }
    }

    public SmoothMoves.BoneAnimation    curtains;
    public GameObject                   curtainsLogo;

    /// <summary>
    /// Cached by the instance getter and cleared in OnApplicationQuit.
    /// </summary>
    private static GameManager s_instance = null;
    private SaveDataManager saveDataManager = null;

    public LevelData GetCurrentLevelData()
    {
        return currentLevelData;
    }

    /// <summary>
    /// Undoes the disabling done in OnLevelWasLoaded: the scene camera and its AudioListener stay
    /// off after a load until this runs. When restartMusic is set, the object tagged PuzzleMusic,
    /// if any, is restarted from the beginning.
    /// </summary>
    private void StartLevel(bool restartMusic = true)
    {
        if(gameCamera)
        {
            gameCamera.enabled = true;
            gameCamera.GetComponent<AudioListener>().enabled = true;
        }

        if(restartMusic)
        {
            GameObject go = GameObject.FindWithTag("PuzzleMusic");
            if(go)
            {
                go.audio.Play();
            }
        }
    }

    /// <summary>
    /// Reconciles playback with musicEnabled. If enabled but silent, playback starts at the current
    /// volume with no fade; if disabled but playing, the music fades out. Otherwise nothing
    /// changes.
    /// </summary>
    public void ResumeMusic()
    {
        if(musicEnabled && !musicSource.isPlaying)
        {
            musicSource.Play();
        }
        else if(!musicEnabled && musicSource.isPlaying)
        {
            StartCoroutine("fadeOut");
        }
    }

    /// <summary>
    /// Each fade stops the other by name first, which works only because they are started with the
    /// string overload of StartCoroutine. Volume tracks elapsed time, so it rises from 0 to 1 over
    /// about one second.
    /// </summary>
    private IEnumerator fadeIn()
    {
        StopCoroutine("fadeOut");
        musicSource.Stop();
        musicSource.Play();

        float time = 0.0f;
        while(time < 1)
        {
            time += Time.deltaTime;
            musicSource.volume = time;

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Ramps the volume from 1 down to 0 over about one second, then stops the source so it is not
    /// left playing silently.
    /// </summary>
    private IEnumerator fadeOut()
    {
        StopCoroutine("fadeIn");

        float time = 1.0f;
        while(time > 0)
        {
            time -= Time.deltaTime;
            musicSource.volume = time;

            yield return new WaitForEndOfFrame();
        }

        musicSource.Stop();
    }

    #region Tutorial Help

    public bool Tutorial_BafflesFirstIntro      = false;
    public bool Tutorial_BafflesSecondIntro     = false;
    public bool Tutorial_BafflesThirdIntro      = false;
    public bool Tutorial_RewardExplained        = false;
    public bool Tutorial_SeenTheShop            = false;
    public bool Tutorial_LeftOrBoughtTheShop    = false;
    /// <summary>
    /// Sized in Awake to TutorialHelp_Count, one flag per timed hint; true means that hint popup
    /// has been shown.
    /// </summary>
    public bool[] TutorialHelp;
    public PendingTutorialStateType Tutorial_PendingTutorialState = PendingTutorialStateType.Tutorial_None;
    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        // Allocated here, before Start, so loadGame and resetGame can index the flags.
        TutorialHelp = new bool[(int)TutorialHelpType.TutorialHelp_Count];

        saveDataManager = new SaveDataManager();
    }

	// Use this for initialization
	private void Start() 
	{ 
		// The instance getter finds a GameManager in the scene, so this runs whenever one exists.
		// Arrays are padded before loadGame, because resetGame, which loadGame calls on a failed
		// load, walks these lists.
		if(instance != null)
        {
            AnalyticsStartSession();

			FillOutArrays();

            // Keeps the manager alive across the LoadLevelAsync scene swaps it starts, so
            // pending-load state survives until OnLevelWasLoaded.
            DontDestroyOnLoad(instance);

            loadGame();

            if(curtains)
            {
                // The curtain animation's user triggers are routed to AnimationEnd, which runs the
                // close callback and reopens the curtains.
                curtains.RegisterUserTriggerDelegate(delegate(SmoothMoves.UserTriggerEvent triggerEvent)
                                                     {
                                                         AnimationEnd(triggerEvent);
                                                     });
            }

            // Ensure the game data has been previously downloaded, otherwise initiate download now.
            if(!AreAssetsPresent())
            {
                DownloadAssets();
            }
        }        
	}

    /// <summary>
    /// Determine whether the game assets are present and ready to use
    /// </summary>
    /// <returns>true if all assets are present, false otherwise.</returns>
    private bool AreAssetsPresent()
    {
        // 1. Ensure the external storage is available.
        string sExternalStorageOBBPath = GooglePlayDownloader.GetExpansionFilePath();
        // A null storage path returns true, so callers do not request a download in that case.
        // Only a missing main OBB path yields false.
        if (sExternalStorageOBBPath == null)
        {
            Debug.Log("External storage is not available!");
            return true;
        }

        // 2. Ensure the main OBB file is present.
        string sMainOBBPath = GooglePlayDownloader.GetMainOBBPath(sExternalStorageOBBPath);
        if (sMainOBBPath == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Triggers a download of game data files from Google Play.
    /// </summary>
    private void DownloadAssets()
    {
        GooglePlayDownloader.FetchOBB();
    }

    private void OnApplicationQuit()
    {
        // Saves progress and closes the analytics session, then drops the cached instance.
        saveGame();
        AnalyticsStopSession();

        s_instance = null;
        Debug.Log("GameManager::OnApplicationQuit() instance = " + s_instance);
    }

    /// <summary>
    /// Runs once from Start. It lets the text and data managers fill each record, then pads the
    /// progress lists to match the configured ones. For example, 3 levelChickens entries and 1
    /// currentChickens entry adds two zeros. When a progress list is already longer, missing is
    /// negative and the loop adds nothing.
    /// </summary>
    private void FillOutArrays()
    {
        foreach(LevelData data in levelData)
        {
            // Fill in the level's name, texts and unlock thresholds
            LevelData d = data;
            LevelTextManager.GetLevelData(ref d);
            LevelDataManager.GetLevelData(ref d);

            // Ensure there is a current chicken entry for each level chicken entry
            int missing = data.levelChickens.Count - data.currentChickens.Count;
            for(int i = 0; i < missing; i++)
            {
                data.currentChickens.Add(0);
            }

            // Ensure there is a spent entry for each hint cost entry
            missing = data.hintsCost.Count - data.hintsSpent.Count;
            for(int i = 0; i < missing; i++)
            {
                data.hintsSpent.Add(0);
            }
        }
    }

	/// <summary>
	/// Lazily located with FindObjectOfType on first access and cached in s_instance. Static
	/// helpers such as the analytics methods check it before use.
	/// </summary>
	public static GameManager instance 
	{
		get 
		{
			if(s_instance == null)
			{
				s_instance = FindObjectOfType(typeof(GameManager)) as GameManager;
			}
			
			return s_instance;
		}
	}

	public GameState gameState
	{
		get
		{
			return eGameState;
		}
		// Only Menu, LevelAim and Level have side effects. Menu shows rootMenu, LevelAim calls
		// StartLevel with music restart, and Level hides rootMenu. The other states are only
		// stored. Assigning the same state again repeats its side effect.
		set
		{
            eGameState = value;

            switch (eGameState)
            {
                case GameState.GameState_Menu:
                    {
                        rootMenu.SetActive(true);
                    }
                    break;
                case GameState.GameState_LevelAim:
                    {
                        StartLevel();
                    }
                    break;
                case GameState.GameState_Level:
                    {
                        rootMenu.SetActive(false);
                    }
                    break;
            }
		}
	}

	// Update is called once per frame
	private void Update() 
	{
        // Ensure the game data has been previously downloaded, otherwise initiate download now.
        if (!AreAssetsPresent())
        {
            DownloadAssets();
            return;
        }

        if(gameState == GameState.GameState_Level)
        {
            LevelTimer += Time.deltaTime;

            // If there is a queued victory or we are moving to next puzzle, ignore showing the triggers (such as tooltips)
            if(_queuedVictory == false && _queuedFailure == false)
            {
                // Check for a queued tooltip
                for(int i= (int)TutorialHelpType.Tutorial_2minHelp; i < (int)TutorialHelpType.TutorialHelp_Count; i++)
                {
                    // Check if the tutorial has not been shown for this time period
                    if(TutorialHelp[i] == false
                        && LevelTimer >= TutorialHelpTimers[i])
                    {
                        ShowPopupMessage((TutorialHelpType)i);
                        break;
                    }
                }
            }
        }
	}

    /// <summary>
    /// Returns false without changes while a victory or failure is queued, or when already in the
    /// menu. Otherwise it marks and saves the hint, pauses like pauseGame and returns true. Passing
    /// TutorialHelp_Count shows the popup without marking any hint as seen.
    /// </summary>
    public bool ShowPopupMessage(TutorialHelpType helpType)
    {
        if(_queuedVictory || _queuedFailure)
        {
            return false;
        }

        // Ignore the pause game request if the game is currently not in the puzzle screen
        if(gameState == GameState.GameState_Menu)
        {
            return false;
        }

        // Set the tutorial tip as viewed
        if(helpType != TutorialHelpType.TutorialHelp_Count)
        {
            TutorialHelp[(int)helpType] = true;
            saveGame();
        }

        // Pause the puzzle
        gameState = GameState.GameState_Menu;
        // BroadcastMessage reaches this object and its children, so the child menus receive
        // levelShowPopup. The puzzle is a separate root object found by name, and it is messaged
        // only when it has no parent.
        BroadcastMessage("levelShowPopup");
        GameObject _puzzle = GameObject.Find("puzzle");
        if (_puzzle)
        {
            if (_puzzle.transform.parent == null)
            {
                _puzzle.BroadcastMessage("gameWasPaused", SendMessageOptions.DontRequireReceiver);
            }
        }

        StoreOrientation();
        UnlockOrientation();
        return true;
    }

    /// <summary>
    /// Leaves the puzzle for the home menu. Unlike pauseGame, it saves no orientation and sends no
    /// message to the puzzle object.
    /// </summary>
    public void navigateHome()
    {
        if(_queuedVictory || _queuedFailure)
        {
            return;
        }

        // Ignore the pause game request if the game is currently not in the puzzle screen
        if (gameState == GameState.GameState_Menu)
            return;

        gameState = GameState.GameState_Menu;
        BroadcastMessage("navigateHome");

        UnlockOrientation();
    }

    /// <summary>
    /// Ignored while a result is queued or already in the menu. Setting Menu stops LevelTimer and
    /// the hint checks. The orientation is stored before unlocking so resumeGame can restore it.
    /// </summary>
    public void pauseGame()
    {
        if(_queuedVictory || _queuedFailure)
        {
            return;
        }

        // Ignore the pause game request if the game is currently not in the puzzle screen
        if(gameState == GameState.GameState_Menu)
            return;

        gameState = GameState.GameState_Menu;
        BroadcastMessage("gameWasPaused");
        GameObject _puzzle = GameObject.Find("puzzle");
        if(_puzzle)
        {
            if(_puzzle.transform.parent == null)
            {
                _puzzle.BroadcastMessage("gameWasPaused", SendMessageOptions.DontRequireReceiver);
            }
        }

        StoreOrientation();
        UnlockOrientation();
    }

    /// <summary>
    /// Re-enters the Level state without any guard, so calling it outside a pause also hides
    /// rootMenu.
    /// </summary>
    public void resumeGame()
    {
        gameState = GameState.GameState_Level;

        GameObject _puzzle = GameObject.Find("puzzle");
        if(_puzzle)
        {
            if (_puzzle.transform.parent == null)
            {
                _puzzle.BroadcastMessage("gameWasResumed", SendMessageOptions.DontRequireReceiver);
            }
        }

        // Test for a previously locked orientation
        if(pausedOrientation != ScreenOrientation.AutoRotation)
        {
            // Check if a valid orientation is in place
            if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight)
            {
                Screen.orientation = (ScreenOrientation)Input.deviceOrientation;
            }
            else
            {
                Screen.orientation = pausedOrientation;
            }
        }
        else
        {
            UnlockOrientation();
        }
    }
    #endregion
    #region Level Screen shot
    /// <summary>
    /// The capturingScreenshot flag drops repeat requests while one capture is running. The
    /// previous texture is destroyed first so each capture replaces it instead of accumulating
    /// textures.
    /// </summary>
    public void CaptureLevelScreenShot()
    {
        if(capturingScreenshot == false)
        {
            capturingScreenshot = true;

            // Destroy the initial level screen texture if it exists
            if(LevelScreenshotTexture != null)
            {
                Destroy(LevelScreenshotTexture);
                LevelScreenshotTexture = null;
            }

            StartCoroutine("CaptureLevelStart");
        }
    }

    /// <summary>
    /// Waits for the end of the frame, then renders the game camera explicitly into a screen-sized
    /// temporary target with a 24-bit depth buffer; the explicit render is needed because
    /// OnLevelWasLoaded has disabled that camera. Only AspectUtility.screenRect is read into a
    /// texture sized by AspectUtility, and then the camera target and the active render texture are
    /// reset.
    /// </summary>
    private IEnumerator CaptureLevelStart()
    {
        yield return new WaitForEndOfFrame();

        if(gameCamera != null)
        {
            RenderTexture temp = RenderTexture.GetTemporary(Screen.width, Screen.height, 24);
            gameCamera.targetTexture = temp;
            gameCamera.Render();

            RenderTexture.active = temp;
            
            LevelScreenshotTexture = new Texture2D(AspectUtility.screenWidth, AspectUtility.screenHeight, TextureFormat.ARGB32, false);
            LevelScreenshotTexture.ReadPixels(AspectUtility.screenRect, 0, 0);
            LevelScreenshotTexture.Apply();

            gameCamera.targetTexture = null;
            RenderTexture.active = null;
            RenderTexture.ReleaseTemporary(temp);
            
            Destroy(temp);

            capturingScreenshot = false;
        }
    }
    #endregion
    #region Orientation
    /// <summary>
    /// Locks to whichever landscape side the device reports, falling back to LandscapeLeft when the
    /// device is flat, in portrait or unknown. Only the two landscape device values are cast across
    /// to ScreenOrientation.
    /// </summary>
    public static void LockOrientation()
    {
        if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight)
        {
            Screen.orientation = (ScreenOrientation)Input.deviceOrientation;
        }
        else
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
    }

    /// <summary>
    /// Disables both portrait autorotation flags before enabling AutoRotation, so rotation stays
    /// within the orientations those flags still allow.
    /// </summary>
    public static void UnlockOrientation()
    {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;

        Screen.orientation = ScreenOrientation.AutoRotation;
    }
    #endregion

    public static string ScreenShotFilename
    {
        get { return "screenshot.png"; }
    }
    public static string ScreenShotFilePath
    {
        // For example, with a persistent data path of /data this yields /data/screenshot.png.
        get { return string.Format("{0}/{1}", Application.persistentDataPath, ScreenShotFilename); }
    }

    public static string AskAFriendUrl
    {
        get { return "www.puzzle-game.example"; }
    }

    #region Levels

    /// <summary>
    /// When the requested scene is already loaded here, it enters the Level state directly, locking
    /// orientation if the record asks for that. Otherwise it only starts a load without
    /// pendingPlay, and the Level state is then entered elsewhere. The timer is reset on both
    /// paths.
    /// </summary>
    public void playLevel(string levelName)
    {

        if (levelLoaded && levelName == Application.loadedLevelName)
        {
            AnalyticsLogScreen(levelName);

            if(currentLevelData.lockOrientation)
            {
                LockOrientation();
            }

            gameState = GameState.GameState_Level;
        }
        else
        {
            loadLevel(levelName);
        }

        LevelTimer = 0.0f;
    }

    /// <summary>
    /// Clears the binding first, then takes the first record whose ID compares equal to the scene
    /// name. An empty name or no match leaves currentLevelData null.
    /// </summary>
    void setCurrentLevelData(string levelName)
    {
        currentLevelData = null;
        if (levelName.Length > 0)
        {
            for (int i = 0; i < levelData.Length; ++i)
            {
                if (levelData[i].currentLevelID.CompareTo(levelName) == 0)
                {
                    currentLevelData = levelData[i];
                    break;
                }
            }
        }        
    }

    /// <summary>
    /// Ignored for an empty name and while a previous pendingPlay load is unresolved. If a load is
    /// already running, only _pendingLevelName is replaced. For example, loadLevel("A") followed by
    /// loadLevel("B") during the load makes OnLevelWasLoaded see A != B and chain a load of B.
    /// </summary>
    public void loadLevel(string levelName, bool pendingPlay = false)
    {
        if (levelName.Length == 0)
            return;

        if(_pendingPlay)
            return;

        Debug.Log("GameManager - loadLevel: " + levelName + " pendingPlay: " + pendingPlay);

        levelLoaded = false;
        _pendingLevelName = levelName;
        if (pendingPlay)
        {
            setCurrentLevelData(levelName);
            _pendingPlay = true;

        }
        if (_loadingLevelAO == null)
        {
            Debug.Log("Loading " + _pendingLevelName);
            _loadingLevelAO = Application.LoadLevelAsync(levelName);
        }
    }

    /// <summary>
    /// First chains any newer pending scene and returns early. On the matching scene it clears the
    /// pending state, binds the level record, disables the camera and listener until StartLevel,
    /// ensures AspectUtility exists for the screenshot size, and then handles a pending restart or
    /// pending play. EmptyScene only cancels pendingPlay and leaves levelLoaded false.
    /// </summary>
    void OnLevelWasLoaded()
    {
        Debug.Log("GameManager - OnLevelWasLoaded(): " + Application.loadedLevelName + " " + _pendingLevelName + " " + _pendingPlay +" pending Restart? " + _pendingRestartHint);
        if (Application.loadedLevelName != _pendingLevelName && _pendingLevelName.Length > 0)
        {
            Debug.Log("Loading " + _pendingLevelName);
            _loadingLevelAO = Application.LoadLevelAsync(_pendingLevelName);
            return;
        }

        _pendingLevelName = string.Empty;
        _loadingLevelAO = null;

        if (Application.loadedLevelName != "EmptyScene")
        {
            setCurrentLevelData(Application.loadedLevelName);
            gameCamera = Camera.main;
            if(gameCamera)
            {
                if(gameCamera.GetComponent<AudioListener>())
                {
                    gameCamera.GetComponent<AudioListener>().enabled = false;
                }

                // Ensure the game camera has the aspect utility script
                if(gameCamera.GetComponent<AspectUtility>() == null)
                {
                    gameCamera.gameObject.AddComponent<AspectUtility>();
                }

                gameCamera.enabled = false;

                // Capture the level screen shot before playing
                CaptureLevelScreenShot();
            }
            levelLoaded = true;

            if (_pendingRestart)
            {
                StartLevel();

                // With a hint name, the hint screen is shown and the Level state is not entered
                // here; without one, play resumes straight away.
                if(_pendingRestartHint != string.Empty)
                {
                    StartCoroutine("ShowRestartedHint");
                }
                else
                {
                    if(currentLevelData.lockOrientation)
                    {
                        LockOrientation();
                    }

                    gameState = GameState.GameState_Level;
                }

                _pendingRestart = false;
            }
            else if (_pendingPlay)
            {
                // A pending play opens the aim screen instead of entering the level directly.
                navCtlr.navigateTo(typeof(UIAim), false);
                _pendingPlay = false;
            }
        }
        else
        {
            _pendingPlay = false;
        }
    }

    /// <summary>
    /// Waits a frame so the freshly loaded scene settles before the hint menu opens. The component
    /// is read from the menu that navigateTo has just made current.
    /// </summary>
    private IEnumerator ShowRestartedHint()
    {
        yield return new WaitForEndOfFrame();

        navCtlr.navigateTo(typeof(UIHint), false);

        UIHint hintUI = navCtlr.GetCurrentMenu().GetComponent<UIHint>();
        hintUI.StartSlideIn();
    }

    /// <summary>
    /// Reloads the current scene. It does nothing in EmptyScene or while another load started here
    /// is in flight. OnLevelWasLoaded reads the pending restart and hint flags.
    /// </summary>
    public void restartLevel(string hintName = "")
    {
        if (Application.loadedLevelName != "EmptyScene" && _loadingLevelAO == null)
        {
            Debug.Log("restartLevel - " + hintName);
            _pendingLevelName = Application.loadedLevelName;
            _loadingLevelAO = Application.LoadLevelAsync(Application.loadedLevelName);
            _pendingRestart = true;
            _pendingRestartHint = hintName;
			instance.VictoryParticles.SetActive( false );
        }
    }

    /// <summary>
    /// Any fixed orientation other than the portrait ones is remembered as is. AutoRotation and
    /// portrait store AutoRotation, which tells resumeGame to unlock instead of locking.
    /// </summary>
    private void StoreOrientation()
    {
        if(Screen.orientation != ScreenOrientation.AutoRotation 
           && Screen.orientation != ScreenOrientation.Portrait 
           && Screen.orientation != ScreenOrientation.PortraitUpsideDown)
        {
            pausedOrientation = Screen.orientation;
        }
        else
        {
            pausedOrientation = ScreenOrientation.AutoRotation;
        }
    }

    /// <summary>
    /// Called by name through Invoke from completedLevel, so the method name must stay in step with
    /// that string. It acts only while _queuedVictory is set and clears the flag so the result
    /// broadcasts once.
    /// </summary>
    public void ShowCompletedLevel()
    {
        if(_queuedVictory)
        {
            gameState = GameState.GameState_Menu;

            BroadcastMessage("levelWasComplete");

            _queuedVictory = false;
            _queuedNextPuzzleIndex = navCtlr.selectedLevelIndex()+1;
        }
    }

    /// <summary>
    /// Awards tokens only the first time the current difficulty is finished. With
    /// levelChickens[d]=1 and currentChickens[d]=0, the slot becomes 1, the total gains 1 and the
    /// count of completed puzzles rises. A replay sees 1&lt;1 fail and sets
    /// _queuedPuzzleAlreadyCompleted. The difficulty must index both lists.
    /// </summary>
    public void completedLevel(float seconds = 3)
    {
		if( !instance.VictoryParticles.activeInHierarchy )
		{
			instance.VictoryParticles.SetActive( true );
		}

        instance._queuedPuzzleAlreadyCompleted = false;
        if (currentLevelData != null)
        {
            if (currentLevelData.currentChickens[currentDifficulty] < currentLevelData.levelChickens[currentDifficulty])
            {
                _queuedPuzzleAlreadyCompleted = false;

                currentLevelData.currentChickens[currentDifficulty] = currentLevelData.levelChickens[currentDifficulty];
                // Adds directly to the backing field, bypassing the ChickenTokens clamp.
                // CheckForNewRevealedCards then compares the new total against card thresholds.
                _chickenTotal += currentLevelData.levelChickens[currentDifficulty];
                CompletedPuzzlesTotal++;

                instance.saveGame();
                CheckForNewRevealedCards();

                AnalyticsLogEvent("Level", "Complete", currentLevelData.currentLevelID, currentLevelData.NumHintsUnlocked);
                // The timing is sent in milliseconds rounded up, so 12.3456 seconds becomes 12346.
                AnalyticsLogTiming("Level", Mathf.CeilToInt(LevelTimer * 1000.0f), "Complete", currentLevelData.currentLevelID);
            }
            else
            {
                _queuedPuzzleAlreadyCompleted = true;
            }
        }

        if(!instance.Tutorial_RewardExplained)
        {
            instance.Tutorial_RewardExplained = true;
            instance.saveGame();
        }

        Invoke("ShowCompletedLevel", seconds);
    }

    private void ShowFailedLevel()
    {
        gameState = GameState.GameState_Menu;
        BroadcastMessage("levelWasFailed");

        _queuedFailure = false;
    }

    /// <summary>
    /// For a non-repeatable level, the earned slot is filled to its reward without adding to the
    /// token total, which marks the level as done. The result screen follows after the delay
    /// through ShowFailedLevel.
    /// </summary>
    public void failedLevel(bool repeatable = false, float seconds = 2)
    {
        Debug.Log("failedLevel");

        if (currentLevelData != null && !repeatable && currentLevelData.currentChickens[currentDifficulty] < currentLevelData.levelChickens[currentDifficulty])
        {
            currentLevelData.currentChickens[currentDifficulty] = currentLevelData.levelChickens[currentDifficulty];            
            instance.saveGame();
        }
        Invoke("ShowFailedLevel", seconds);
    }
    #endregion

    /// <summary>
    /// Both setters save at once, so the pending tutorial step survives a restart.
    /// </summary>
    public void SetPendingTutorialState(PendingTutorialStateType state)
    {
        Tutorial_PendingTutorialState = state;
        saveGame();
    }
    public void ClearPendingTutorialState()
    {
        Tutorial_PendingTutorialState = PendingTutorialStateType.Tutorial_None;
        saveGame();
    }

    #region Save & Load
    public void saveGame()
    {
        saveDataManager.Save();
    }

    /// <summary>
    /// A failed load falls back to resetGame, which writes a fresh save with starting values.
    /// </summary>
    public void loadGame()
    {
        if(saveDataManager.Load() == false)
        {
            resetGame();
        }
    }
    #endregion
    
    #region Curtains
    public void OpenCurtains()
    {
        if(curtains)
        {
            curtains.Play("open");
        }
    }
    /// <summary>
    /// Without a curtains object nothing plays and the callback is dropped, never called.
    /// </summary>
    public void CloseCurtains(CurtainsClosedCallback callback = null)
    {
        if(curtains)
        {
            curtains.Play("close");

            _CurtainsCallBack = callback;
        }
    }

    /// <summary>
    /// Only the close animation's trigger matters. The callback is cleared after its one call so a
    /// later close without a callback cannot rerun it. The curtains then reopen automatically.
    /// </summary>
    public void AnimationEnd(SmoothMoves.UserTriggerEvent triggerEvent)
    {
        if(triggerEvent.animationName == "close")
        {
            if(_CurtainsCallBack != null)
            {
                _CurtainsCallBack();
                _CurtainsCallBack = null;
            }

            OpenCurtains();
        }
    }
    #endregion

    public int ChickenTokens
    {
        get { return _chickenTotal; }
        // Negative values clamp to zero; for example, setting -5 stores 0.
        set { _chickenTotal = Mathf.Max(0, value); /* set new total */ }
    }

    public int CompletedPuzzlesTotal
    {
        get { return _completedPuzzlesTotal; }
        set { _completedPuzzlesTotal = Mathf.Max(0, value); /* set new total */ }
    }

    public int ShopPurchaseCount
    {
        get; set;
    }

    /// <summary>
    /// Used unchecked as an index into currentChickens and levelChickens by completedLevel and
    /// failedLevel, so it must stay below those list counts for the current level.
    /// </summary>
    public int CurrentDifficultyLevel
    {
        get { return currentDifficulty; }
        set { currentDifficulty = value; }
    }

    /// <summary>
    /// Deletes the save file and resets only the two totals. Level records and tutorial flags stay
    /// in memory, and nothing new is saved.
    /// </summary>
    public void clearSaveGame()
    {
        if(saveDataManager != null)
        {
            saveDataManager.Delete();
        }

        _chickenTotal = _startingChickenAmount;
	    _completedPuzzlesTotal = 0;
    }  

    public int MaxAvailableCards = 76;   // maximum number of cards currently available (1 page of cards)
    
    /// <summary>
    /// Records 0 to 2 keep their unlock and reveal flags, while every later card is re-locked.
    /// Earned tokens, hint payments and pending reveals are cleared for all records. The final save
    /// writes this reset state after the delete.
    /// </summary>
    public void resetGame()
    {
        // Delete saved data file
        saveDataManager.Delete();
		
		// Reset current chicken tokens and total puzzles
		_chickenTotal = _startingChickenAmount;
        _completedPuzzlesTotal = 0;
        _queuedNextPuzzleIndex = -1;

        // Reset lockables
        for(int i =0; i < levelData.Length; i++)
        {
			// Reset the current chicken tokens for each puzzle
            for(int j=0; j< levelData[i].currentChickens.Count; j++)
            {
                levelData[i].currentChickens[j] = 0;  
            }

            // Reset the current chicken tokens used on each hint for each puzzle
            for(int j=0; j< levelData[i].hintsSpent.Count; j++)
            {
                levelData[i].hintsSpent[j] = 0;  
            }

            // Reset some of the puzzle cards
            if(i > 2)
            {
                levelData[i].cardUnlocked = false;    
                levelData[i].cardRevealed = false;       
            }
            
            // Reset pending reveal
            levelData[i].cardPendingReveal = false;
        }

        // Reset tutorial help
        Tutorial_PendingTutorialState = PendingTutorialStateType.Tutorial_None;
        Tutorial_BafflesFirstIntro = false;
        Tutorial_BafflesSecondIntro = false;
        Tutorial_BafflesThirdIntro = false;
        Tutorial_RewardExplained = false;
        Tutorial_SeenTheShop = false;
        Tutorial_LeftOrBoughtTheShop = false;
        for(int i= 0; i < TutorialHelp.Length; i++)
        {
            TutorialHelp[i] = false;
        }

        saveGame();

    }

    public void ShowLevelSelect()
    {
        levelSelectCamera.gameObject.SetActive(true);

        UnlockOrientation();
    }
    public void HideLevelSelect()
    {
        levelSelectCamera.gameObject.SetActive(false);
    }

    /// <summary>
    /// Flags each locked card without a pending reveal whose threshold the token total meets. For
    /// example, with 50 tokens a card needing 40 is flagged and one needing 60 is not. A record
    /// left at the default threshold of 0 is flagged on the first check. It saves only if something
    /// changed.
    /// </summary>
    public void CheckForNewRevealedCards()
    {
        // check through un-revealed cards
        // and see if there are sufficient chickens tokens earned to unlock them (and flag them as pending reveal)
        bool bNewCardsPending = false;
        for(int i=0; i < levelData.Length; i++)
        {
            if( levelData[i].cardUnlocked == false    // not unlocked
                && levelData[i].cardPendingReveal == false  // reveal card animations not complete
                && levelData[i].requiredChickens <= ChickenTokens ) // tokens earned meet required
            {
                levelData[i].cardPendingReveal = true;
                bNewCardsPending = true;
            }
        }

        // if we have new cards then save
        if(bNewCardsPending == true)
        {
            saveGame();
        }
    }
    #region Analytics

    public static bool AnalyticsEnabled { get { return true; } }

    public static string AnalyticsCurrentScreen { get; protected set; }
    public static string AnalyticsPrevScreen { get; protected set; }

    private void AnalyticsStartSession()
    {
        if(AnalyticsEnabled)
        {
            googleAnalytics.StartSession();
        }
    }
    private void AnalyticsStopSession()
    {
        if(AnalyticsEnabled)
        {
            googleAnalytics.StopSession();
        }
    }

    /// <summary>
    /// The previous and current screen names are tracked even when no instance exists to send them.
    /// </summary>
    public static void AnalyticsLogScreen(string screenName)
    {
        AnalyticsPrevScreen = AnalyticsCurrentScreen;
        AnalyticsCurrentScreen = screenName;

        if(instance && AnalyticsEnabled)
        {
            instance.googleAnalytics.LogScreen (screenName);
        }
    }
    public static void AnalyticsLogEvent(string category, string action, string label, long value)
    {
        if(instance && AnalyticsEnabled)
        {
            instance.googleAnalytics.LogEvent (category, action, label, value);
        }
    }
    public static void AnalyticsLogTiming(string category, long interval, string name, string label)
    {
        if(instance && AnalyticsEnabled)
        {
            instance.googleAnalytics.LogTiming (category, interval, name, label);
        }
    }

    /// <summary>
    /// Logs one transaction under "Shop" and one matching item under "Chickens" with quantity 1,
    /// and zero affiliation and tax, using the same ID so the two records pair up.
    /// </summary>
    public static void AnalyticsLogShopTransaction(string transactionId, string itemName, string itemId, double price, string currencyCode)
    {
        if(instance && AnalyticsEnabled)
        {
            double affiliation = 0.0f;
            double taxValue = 0.0f;
            int quantity = 1;
            instance.googleAnalytics.LogTransaction (transactionId, "Shop", price, affiliation, taxValue, currencyCode);
            instance.googleAnalytics.LogItem (transactionId, itemName, itemId, "Chickens", price, quantity, currencyCode);
        }
    }
	#endregion
}
