/*
 * Runs a counting puzzle in which the player adds or removes guest figures with on-screen buttons
 * and then submits the count. OnGUI draws the controls only while _showGUI is set, and Update
 * keeps that flag false while the game manager is in its menu state. Each added guest is a new
 * plane parented to this object and pushed onto _guests, so RemoveGuest can destroy the newest
 * one. checkSolution accepts only a count of exactly 23: it starts the victory particles and
 * queues level completion after two seconds, and otherwise shows the failure text.
 */
using UnityEngine;

public class BirthdayPuzzle : PuzzleBase
{
	public Texture2D atticBtn;
	public Texture2D dialBackground;
	
	public ParticleSystem victoryEffect;
	
	public Material _guyMaterial;
	public Material _girlMaterial;
	
	public GUIText _failedText;
	public GUIStyle _counterStyle;
	
	float _lastX = 0;
	
	private bool _solved = false;
	private bool _showGUI = false;
	
	private System.Collections.Generic.List<GameObject> _guests;
	private int _numberOfGuests=0;
	
	private void OnGUI()
	{
		float h = Screen.height;
		
		if(_showGUI)
		{
			// Each rect is measured up from the bottom of the screen, so the controls stay
			// anchored there at any screen height.
			if(GUI.Button (new Rect(580,h-138,420,105), atticBtn,""))
			{
				checkSolution();
			}
		
			// These two buttons draw no texture and lie inside the dial background's rect. They
			// are called before that button, so they take clicks on their areas first.
			if(GUI.Button (new Rect(480,h-128,75,85), (Texture)null,""))
			{
				AddGuest();
			}
		
			if(GUI.Button (new Rect(405,h-128,70,85), (Texture)null,""))
			{
				RemoveGuest();
			}
		
			// The result is ignored; this call only draws the dial image behind the counter.
			GUI.Button (new Rect(140,h-138,420,105), dialBackground,"");	
		
			GUI.TextArea (new Rect(325, h-128, 50,105), ""+_numberOfGuests, _counterStyle);				
		}
	}
	
	void Start()
	{
		_guests = new System.Collections.Generic.List<GameObject>();
		_failedText.enabled = false;
		victoryEffect.enableEmission = false;
		_showGUI = true;
	}
	
	void Update()
	{
		if(GameManager.instance.gameState == GameManager.GameState.GameState_Menu)
		{
			_showGUI = false;
		}
		else
			_showGUI = true;
	}

	float GetRandomX()
	{
		// An x of exactly 0 is treated the same as having no previous guest, so the guest after
		// one placed at 0 is unconstrained.
		if(_lastX != 0)
		{
			float newX;
			
			do
			{
				// This is the integer overload, so newX is a whole number from -8 to 7. The loop
				// repeats until newX is at least 2.5 from the last guest; for example, a last x of
				// 3 rejects 1 through 5.
				newX = Random.Range(-8,8);
			}while(Mathf.Abs(_lastX - newX) < 2.5f);
			return newX;
		}
		else
		   return Random.Range (-8, 8);
	}
	
	private void AddGuest()
	{
		if(_numberOfGuests < 999)
		{		
			GameObject tex = GameObject.CreatePrimitive(PrimitiveType.Plane);
			
			tex.transform.parent = transform;
			// Removing the collider keeps the guest planes out of raycasts and physics.
			Destroy(tex.GetComponent<MeshCollider>());

			Vector3 rot = tex.transform.localEulerAngles;
			Vector3 pos = tex.transform.localPosition;
			rot.y = 180;
			// Each guest sits slightly higher than the one before it: guest 10 gets y 0.02, and
			// guest 998 gets 1.996.
			pos.y = (_numberOfGuests*2)/1000f;
			
			tex.transform.localEulerAngles = rot;
			
			pos.x = GetRandomX ();
			_lastX = pos.x;
			
			tex.transform.localPosition = Vector3.zero;
			
			// Guests alternate: even counts become guy planes at z 0, and odd counts become girl
			// planes at z -0.55.
			if( _numberOfGuests % 2 == 0)
			{
				pos.z = 0f;
				tex.transform.localPosition = pos;
				
				//decide if we want to render the back texture
				tex.renderer.material = _guyMaterial;
				// Range(0,2) returns 0 or 1, and a negative x scale mirrors the plane, so each
				// guest faces either way at random.
				if(Random.Range(0,2) == 1)
				{
					tex.transform.localScale = new Vector3(
						0.3972f,1,1.198682f);
				}
				else
				{
					tex.transform.localScale = new Vector3(
						-0.3972f,1,1.198682f);
				}
			}
			else 
			{
				tex.renderer.material = _girlMaterial;
				
				pos.z = -0.55f;
				tex.transform.localPosition = pos;
				//decide if we want to render the back texture
				if(Random.Range(0,2) == 1)
				{
					tex.transform.localScale = new Vector3(
						0.3086966f,1,1.086757f);
				}
				else
				{
					tex.transform.localScale = new Vector3(
						-0.3086966f,1,1.086757f);
				}
			}
			tex.name = "Guest"+_numberOfGuests;
			
			_guests.Add(tex);
			++_numberOfGuests;
		}
	}
	
	private void RemoveGuest()
	{
		// The count and the list always change together, so when the count is above zero the last
		// list entry exists.
		if(_numberOfGuests > 0)
		{		
			Destroy(_guests[_guests.Count-1]);
			_guests.RemoveAt(_guests.Count-1);
			--_numberOfGuests;
		}
	}
	
	private void checkSolution()
	{
		// Only an exact 23 passes; 22 or 24 fail. A failing check also turns off particles left on
		// by an earlier success.
		_solved = _numberOfGuests == 23;
		
		if(_solved)
		{
		    victoryEffect.enableEmission = true;
		    queueLevelComplete(2.0f);
		}
		else
		{
			victoryEffect.enableEmission = false;
		}
		
		_failedText.enabled = !_solved;
	}
	
	public void OnEnable()
	{
		_showGUI = true;
	}
	
	public void OnDisabled()
	{
		_showGUI = false;
	}
	
	public bool IsSolved()
	{
		return _solved;
	}
}
