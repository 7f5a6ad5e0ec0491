/*
 * Mesh button that, on mouse down, sends functionName to a UIBase through SendMessage, with
 * stringParam when one is set. Materials show the normal, hover, disabled or toggle state. A
 * disabled button ignores presses, and non-toggle presses are dropped while the target's sliding
 * panel is moving. When no target is set, the current menu from the navigation controller becomes
 * the target on the first press.
 */
using UnityEngine;

public class UIPuzzlePopupButton : MonoBehaviour {
	public UIBase		baseUI;			// Set in the UnityEditor	
	public string		functionName;	// Set in the UnityEditor
	public string		stringParam;	// Set in the UnityEditor
    public bool         toggleButton = false;
    public Material     toggleOffMaterial;
    public Material     toggleOnMaterial;
    public Material     normalMaterial;
    public Material     hoverMaterial;
    public Material     disabledMaterial;
    public bool         _toggled = false;
	
	private bool _enabled = true;
	
	// Use this for initialization
	void Start () {
        if(normalMaterial == null && renderer != null) {
            normalMaterial = renderer.material;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Swaps to the disabled material; while disabled, OnMouseDown returns at once.
	/// </summary>
	public void SetEnable(bool enable) {
		_enabled = enable;
		if (_enabled) {
			renderer.material = normalMaterial;
		} else {
			renderer.material = disabledMaterial;
		}
	}

    public void OnMouseExit() {
        if(toggleButton) {
            if(_toggled) {
                renderer.material = toggleOnMaterial;
            } else {
                renderer.material = toggleOffMaterial;
            }
        }
        else if(_enabled && normalMaterial &&
                renderer) {
            renderer.material = normalMaterial;
        }
    }
	
	void OnMouseUp()
	{
        OnMouseExit();
    }
	
	void OnMouseDown()
	{
		if (!_enabled) {
			return;
		}
		OnMouseDrag();
			
		// With an empty functionName nothing is sent, and only the material changes.
		if(functionName != string.Empty) {
			if(baseUI == null && GameManager.instance) {
				baseUI = GameManager.instance.navCtlr.GetCurrentMenu()
									.GetComponent<UIBase>();
			}
			
			// sanity check
			if(baseUI) {
                if(toggleButton) {
                    _toggled = !_toggled;
                    if(_toggled) {
                        renderer.material = toggleOnMaterial;
                    } else {
                        renderer.material = toggleOffMaterial;
                    }
                    
                    // Toggles send their new bool value and skip both the panel-idle check and the
                    // click sound.
                    baseUI.SendMessage(functionName, _toggled);
                }
				else if (baseUI._panel == null || baseUI._panel.GetState() == UISlidingPanel.SlidingAnimationState.Idle) {
					if (audio && GameManager.instance) {
						GameManager.instance.audio.PlayOneShot(audio.clip);
					}
					handleMessageSending();
				}
            }
		}
		
        OnMouseExit();
    }
	
	void OnMouseDrag()
	{
		if(hoverMaterial && _enabled) {
			renderer.material = hoverMaterial;
		}
	}

	/// <summary>
	/// Virtual so subclasses can choose the argument; UIPuzzleOptionsHintButton sends itself so the
	/// handler can read its _hintIndex.
	/// </summary>
	public virtual void handleMessageSending() {
		if(stringParam != string.Empty) {
			baseUI.SendMessage(functionName, stringParam);
		} else {
			baseUI.SendMessage(functionName);
		}
	}
}
