/*
 * Drives the puzzle popups. On Awake it fills in the puzzle name and background colour from the
 * current level data. On Start it caches the Root and Camera children, which Show and Hide then
 * switch on and off together. The static helpers let any caller push a string into a TextMesh, a
 * TextMeshPro or a speech-bubble child, or tint every background piece below a transform. Show and
 * Hide do nothing until Start has run, because the cached objects are null before then.
 */
using UnityEngine;

public abstract class UIPuzzlePopups : MonoBehaviour
{
    protected GameObject _root;
    protected GameObject _camera;
	

    void Awake()
    {
        Init();
    }

    // Use this for initialization
    void Start()
    {
        UpdateRoot();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Both children must exist directly under this object: FindChild returns null for a missing
    /// name, and reading .gameObject on that null throws.
    /// </summary>
    public void UpdateRoot()
    {
        _root = transform.FindChild("Root").gameObject;
        _camera = transform.FindChild("Camera").gameObject;
    }

    /// <summary>
    /// Runs from Awake, before Start caches _root and _camera, so overrides must not rely on those
    /// fields. Does nothing when there is no GameManager or no current level data.
    /// </summary>
    public virtual void Init()
    {
		if (GameManager.instance && GameManager.instance.GetCurrentLevelData () != null) 
		{
			UpdatePuzzleName (transform.FindChild ("Root/#_#Puzzle_Name"), GameManager.instance.GetCurrentLevelData ().currentLevelName);
			UpdateAllChildBG(transform, GameManager.instance.GetCurrentLevelData().puzzleBackColor);
		}
	}

	public static void UpdatePuzzleName(Transform puzzle, string name)
	{
		// The name is first set at this base size and then measured. If its height is over the
		// screen height less 40, the size shrinks in proportion.
		float baseFontSize = 70.0f;
		if (puzzle && puzzle.gameObject.GetComponent<TextMesh>())
		{
			TextMesh text = puzzle.gameObject.GetComponent<TextMesh>();
			if (text)
			{
				text.fontSize = (int)baseFontSize;
				text.text = name;
			}
			
			float textsize = text.renderer.bounds.size.y;
			float maxSize = Screen.height - 40;
			
			// Example: a text height of 1200 on a screen 1000 high gives a limit of 960, so the
			// size becomes (int)(70 * 960 / 1200) = 56.
			if (textsize > maxSize) 
			{
				text.fontSize = (int)( baseFontSize * (maxSize / textsize) );
				Debug.Log("UpdatePuzzleName: " + text.fontSize);
			}
		}
    }

	public static void UpdateGenericTextMesh(Transform textMeshTransform, string text)
	{
		if (textMeshTransform)
		{
			TextMesh textMesh = textMeshTransform.gameObject.GetComponent<TextMesh>();
			if (textMesh)
			{
				textMesh.text = text;
			}			
		}
	}

	public static void UpdateGenericTextMeshPro(Transform textMeshTransform, string text)
	{
		if (textMeshTransform)
		{
			TMPro.TextMeshPro textMesh = textMeshTransform.gameObject.GetComponent<TMPro.TextMeshPro>();
			if (textMesh)
			{
				textMesh.text = text;
			}			
		}
	}

    /// <summary>
    /// Walks the whole subtree depth first and recurses below a matching node too, so every
    /// descendant named exactly #_#BG gets the colour.
    /// </summary>
    public static void UpdateAllChildBG(Transform parent, Color bgColor)
    {
        foreach (Transform child in parent)
        {
            if (child.name.CompareTo("#_#BG") == 0)
            {
                child.renderer.material.color = bgColor;
            }
            UpdateAllChildBG(child, bgColor);
        }
    }

    /// <summary>
    /// A textSize of zero or less, such as the default -1, keeps the bubble's current font size.
    /// </summary>
    public static void UpdateSpeechBubbleText(Transform parent, string text, int textSize = -1)
    {
        Transform speechBubble = parent.FindChild("SpeechBubble");
        if (speechBubble && speechBubble.GetComponent<UIPuzzleSpeechBubble>())
        {
            if (textSize > 0)
            {
                speechBubble.GetComponent<UIPuzzleSpeechBubble>().SetFontSize(textSize);
            }
            speechBubble.GetComponent<UIPuzzleSpeechBubble>().SetText(text);
        }
    }

    public static void UpdateSpeechBubbleTextPro(Transform parent, string text, int textSize = -1)
    {
        Transform speechBubble = parent.FindChild("SpeechBubblePro");
        if (speechBubble && speechBubble.GetComponent<UIPuzzleSpeechBubblePro>())
        {
            if (textSize > 0)
            {
                speechBubble.GetComponent<UIPuzzleSpeechBubblePro>().SetFontSize(textSize);
            }
            speechBubble.GetComponent<UIPuzzleSpeechBubblePro>().SetText(text);
        }
    }

    public static void UpdateSpeechBubbleTextProUGUI(Transform parent, string text, int textSize = -1)
    {
        // Looks for the same child name as UpdateSpeechBubbleTextPro but expects the UGUI bubble
        // component, so only one of the two helpers acts on a given child.
        Transform speechBubble = parent.FindChild("SpeechBubblePro");
        if (speechBubble && speechBubble.GetComponent<UIPuzzleSpeechBubbleProUGUI>())
        {
            if (textSize > 0)
            {
                speechBubble.GetComponent<UIPuzzleSpeechBubbleProUGUI>().SetFontSize(textSize);
            }
            speechBubble.GetComponent<UIPuzzleSpeechBubbleProUGUI>().SetText(text);
        }
    }

    public virtual void Show()
    {
        if (_root)
        {
            _root.SetActive(true);
        }
        if (_camera)
        {
            _camera.SetActive(true);
        }
    }

    public virtual void Hide()
    {
        if (_root)
        {
            _root.SetActive(false);
        }
        if (_camera)
        {
            _camera.SetActive(false);
        }
    }
}
