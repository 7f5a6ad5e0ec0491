/*
 * Makes an object clickable while isOn and shows that state in one of two ways: by tinting its own
 * renderer's material or, when it has no renderer, by enabling or disabling all its child
 * renderers. A click while on sends callbackFunction to callbackObj with this GameObject. If a
 * shark victim was set, it links the victim's SharkAnimations to the callback object's and sends
 * eatShark. Each click uses up the on state, and the private setters can be reached through
 * SendMessage.
 */
using UnityEngine;

public class HighlightSwitch : MonoBehaviour 
{
    public bool isOn;
    public Color highlightedColour;
    public GameObject callbackObj;
    public string callbackFunction;

    private Color originalColour;
    private Renderer[] _childRenderers = null;
    private GameObject _sharkVictim;

	// Use this for initialization
	void Start () 
    {
        if (renderer)
        {
            // The original colour is read once so Update can restore it when the switch turns off.
            originalColour = renderer.material.color;
        }
        else
        {
            // Child renderers are cached only when there is no own renderer, which matches the
            // branch Update takes.
            _childRenderers = GetComponentsInChildren<Renderer>();
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (isOn)
        {
            if (renderer)
            {
                renderer.material.color = highlightedColour;
            }
            else
            {
                foreach (Renderer childRenderer in _childRenderers)
                {
                    childRenderer.enabled = true;
                }
            }
        }
        else
        {
            if (renderer)
            {
                renderer.material.color = originalColour;
            }
            else
            {
                foreach (Renderer childRenderer in _childRenderers)
                {
                    childRenderer.enabled = false;
                }
            }
        }
	}
    
    void OnMouseDown()
    {
        if (isOn)
        {
            Debug.Log("ohai!");
            // The named callback runs before any shark handling and receives this switch's
            // GameObject.
            callbackObj.SendMessage(callbackFunction, gameObject);

            SharkAnimations sharkAnim;
            SharkAnimations victimAnim;

            if (_sharkVictim) // shark
            {
                // The victim's SharkAnimations is linked only when the callback object has one,
                // but eatShark is sent either way, and the victim is then cleared so it is used
                // once.
                sharkAnim = callbackObj.GetComponentInChildren<SharkAnimations>( );
                if ( sharkAnim )
                {
                    victimAnim = _sharkVictim.GetComponentInChildren<SharkAnimations>();
                    // shark gets the victim's SharkAnimations (which contains the animations)
                    sharkAnim.victim = victimAnim;
                }
                callbackObj.SendMessage( "eatShark", _sharkVictim );
                _sharkVictim = null;
            }
            isOn = false;
        }
    }

    void setCallbackObj(GameObject obj)
    {
        callbackObj = obj;
    }

    void setSharkVictim(GameObject obj)
    {
        _sharkVictim = obj;
    }

    void setOnState(bool bOn)
    {
        isOn = bOn;
    }
}
