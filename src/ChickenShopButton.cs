/*
 * Alternates a button between a random promotional caption and the chicken-count display on a
 * timer. Update counts the timer down, and once it goes below zero it shows a new caption for 2.5
 * seconds and then switches back to the count for 6.5 seconds. UpdateMessageShowing shows the text
 * only while the count and the "your chickens" objects are hidden, and the reverse. OnEnable
 * restarts the cycle with the count shown for _initialDelay seconds.
 */
using UnityEngine;
using TMPro;

public class ChickenShopButton : MonoBehaviour
{
    public TextMeshPro _text;
    public TextMeshPro _chickenCount;
    public GameObject _yourChickens;
    private bool showingMessage;

    public float _initialDelay = 7.5f;

    private float timer;

    readonly string[] textStrings =
    {
        "TAP FOR CHICKENS!",
        "CHICKENS HERE!",
        "GET MORE CHICKENS!"
    };

    private int lastIndex = -1;

    public void ShowText()
    {
        // A timer just below zero is not counted down, so the next Update shows a caption at once.
        timer = -Time.deltaTime;
        showingMessage = false;
    }

    void Start()
    {
        OnEnable();
    }

    void OnEnable()
    {
        showingMessage = false;
        UpdateMessageShowing();
        timer = _initialDelay;
    }

    void SetRandomString()
    {
        if (_text)
        {
            int rnd = 0;
            // With three captions, the loop keeps drawing until the index differs from the last
            // one, and because lastIndex starts at -1 the first draw is always accepted.
            do
            {
                rnd = Random.Range(0, textStrings.Length);
            } while(rnd == lastIndex); // avoid showing the same text twice in a row
            _text.text = textStrings[rnd];
            lastIndex = rnd;
            showingMessage = true;
        }
    } 
    
    public void ResetChickenCount()
    {
        // Only clears the flag, and the caller's UpdateMessageShowing then reveals the count
        // again.
        if (_chickenCount && GameManager.instance != null)
        {
            showingMessage = false;
        }
    }

    public void UpdateMessageShowing()
    {
        if (_text)
        {
            _text.gameObject.SetActive(showingMessage);
        }
        if (_chickenCount)
        {
            _chickenCount.gameObject.SetActive(!showingMessage);
        }
        if (_yourChickens)
        {
            _yourChickens.gameObject.SetActive(!showingMessage);
        }
    }

    void Update()
    {
        if (timer > 0.0f)
        {
            timer -= Time.deltaTime;
        }

        // This check is separate from the countdown, so the switch happens on the same frame that
        // the timer crosses below zero.
        if (timer < 0.0f)
        {
            if (!showingMessage)
            {
                SetRandomString();
                UpdateMessageShowing();
                timer = 2.5f;
            }
            else
            {
                ResetChickenCount();   
                UpdateMessageShowing();
                timer = 6.5f;
            }
        }
    }
}
