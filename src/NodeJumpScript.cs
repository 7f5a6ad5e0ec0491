/*
 * Lets a clicked piece jump to an empty node at an allowed distance along a quadratic Bezier arc.
 * OnMouseDown gathers candidates from emptyNodes. With one candidate it jumps at once; with
 * several it highlights them by message and the chosen node comes back through JumpToNodeCallback.
 * jumpToNode starts the arc, and Update advances it each frame, bending the control point by
 * animal type and snapping the landing to whole x and y. The target node is moved to where the
 * piece stood, so piece and empty node swap places.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NodeJumpScript : MonoBehaviour {
	
	
	public List<GameObject> emptyNodes;
	public bool lockJumpDirection = false;
	public Vector3 lockedJumpDirection = new Vector3();
	public float jumpSpeed = 1.0f;
	public bool rotateOnJump = true;
	public int minimumJumpDistance = 2;
	public int maximumJumpDistance = 2;
	
	public bool isShark = false;
	public bool isKangaroo = false;
	public bool isGoat = false;
	private string jumpTrigger = "jump";
	
	
	public List<GameObject> sharks;
	public LevelEvaluator evaluator;
	
	public ParticleSystem JumpParticle;
	public ParticleSystem LandParticle;
	
	
	// Use this for initialization
	ArrayList possibleJumps;
	void Start () {
		possibleJumps = new ArrayList();
		bJumpPending = false;
		bIsJumping = false;
	}
	
	/// <summary>
	/// (1-t)^2*Start + 2t(1-t)*Control + t^2*End; at t = 0.5 with Start (0,0,0), Control (1,1,0)
	/// and End (2,0,0) this gives (1, 0.5, 0).
	/// </summary>
	Vector3 Bezier2(Vector3 Start, Vector3 Control, Vector3 End, float t) { return (((1f-t)*(1f-t))*Start) + ((2f*t*(1f-t)) * Control) + (t*t*End);}
	
	/// <summary>
	/// Static, so every NodeJumpScript instance shares one pending-choice flag.
	/// </summary>
	static bool bJumpPending;
	private bool bIsJumping;
	private float t = 0.0f;
	float jumpdelay = 0.0f;
	Vector3 jumpTo,jumpFrom;
	
	// Update is called once per frame
	void Update () {
		if(bIsJumping)
		{
			// The control point starts halfway along the jump and is then pushed off the straight
			// line to shape the arc.
			Vector3 midpoint = jumpFrom+((jumpTo-jumpFrom)*0.5f);
			if(isKangaroo || isGoat || isShark) {
				if(isKangaroo) {
					Vector3 dist = (jumpTo-jumpFrom);
					float m = dist.magnitude;
					// Kangaroo arcs grow with distance: a jump of length 3 lifts the control point
					// by (3-1)*0.5+1 = 2 in both x and y.
					midpoint.y += ((m-1f)*0.5f) + 1f;
					midpoint.x += ((m-1f)*0.5f) + 1f;
				}
				if(isGoat) {
					midpoint.x += 1.0f;
					midpoint.y += 1.0f;
					midpoint.z -= 0.5f;
				}
			// Shark arcs bend according to the trigger that jumpToNode picked from this jump's
			// direction.
			if(isShark) {
				if(jumpTrigger == "east") {
					midpoint.x += 1;
				}
				else
				if(jumpTrigger == "west") {
					midpoint.y += 1;
				}
				else
				if(jumpTrigger == "northeast") {
					midpoint.x += 0.5f;
					midpoint.y += 0.5f;
				}
				else
				if(jumpTrigger == "northwest") {
					midpoint.x += 0.5f;
					midpoint.y += 0.5f;
				}
				else
				if(jumpTrigger == "southeast") {
					midpoint.x += 0.5f;
					midpoint.y -= 0.5f;
				}
				else
				if(jumpTrigger == "southwest") { 
					midpoint.x -= 0.5f;
					midpoint.y += 0.5f;
				}
				midpoint.z -= 0.25f;
			}
				
			} else {
				// Pieces with no animal flag arc with the control point 2 units toward negative z.
				midpoint.z -= 2.0f;
			}
			
			// Kangaroos and goats get a 0.15 s delay in jumpToNode, which is counted down here
			// before the piece leaves.
			if(jumpdelay > 0)
			{
				jumpdelay-=Time.deltaTime;	
			}
			else {
				jumpdelay = 0;
				
				
				// t can overshoot 1 by one frame's step, so it is clamped before the curve is
				// evaluated.
				Vector3 currPosition = Bezier2(jumpFrom,midpoint,jumpTo,Mathf.Clamp(t,0f,1f));
			
				if(t >= 1)
				{
					bIsJumping = false;
					t = 0;
					// On landing the position snaps to whole x and y and z = 0, so curve rounding
					// does not build up over several jumps.
					currPosition.x = Mathf.RoundToInt(jumpTo.x);
					currPosition.y = Mathf.RoundToInt(jumpTo.y);
					currPosition.z = 0.0f;
					if (LandParticle != null) {
						Instantiate(LandParticle, transform.position + new Vector3(0,0,5f), Quaternion.identity);
					}
					Debug.Log("finalpos = "+currPosition);
				}
					
				transform.position = currPosition;
				// At jumpSpeed 1 the arc takes about one second; at 2 it takes about half a
				// second.
				t += Time.deltaTime * jumpSpeed;
			}
		}
	}
	
	void OnMouseDown () {
		// Clicks are ignored while this piece is in the air.
		if(bIsJumping) {
			return;
		}
		Debug.Log("pressed");
		// Another piece's candidates may still be highlighted, so every instance clears its
		// selection before this piece builds its own list.
		if(bJumpPending) {
			NodeJumpScript[] allOfEm = (NodeJumpScript[]) FindSceneObjectsOfType(typeof(NodeJumpScript));
			foreach(NodeJumpScript njs in allOfEm) {
				njs.clearSelection();
			}
			bJumpPending = false;
		}
		possibleJumps.Clear();
		ArrayList sharkTargets = new ArrayList();
		
		foreach(GameObject node in emptyNodes) {
			Vector3 toNode = node.transform.position - transform.position;
			float distance = toNode.magnitude;
			// With the default limits of 2, only nodes exactly 2 units away qualify, e.g. an
			// offset of (2,0,0) but not the diagonal (2,2,0) of length about 2.83.
			if( (distance >= minimumJumpDistance) && (distance <= maximumJumpDistance)) {
				
				Vector3 checkDirection = toNode.normalized;
				// When the direction is locked, a target passes only if its direction's dot
				// product with lockedJumpDirection is at least 0.9, about 26 degrees off when that
				// vector has length 1.
				if(lockJumpDirection && (Vector3.Dot(checkDirection,lockedJumpDirection) < 0.9f)) {
					continue;
				}
				// The halfway offset is floored to whole units, e.g. (2,0,0) gives (1,0,0), the
				// square being jumped over.
				Vector3 midpoint = toNode * 0.5f;
				midpoint.x = Mathf.FloorToInt(midpoint.x);
				midpoint.y = Mathf.FloorToInt(midpoint.y);
				midpoint.z = 0.0f;
				bool useema = true;
				// If another empty node sits on that square, the jump is refused, so a piece
				// cannot jump across an empty node.
				foreach(GameObject otherNode in emptyNodes) {
					if(otherNode == node) {
						continue;
					}
					if(otherNode.transform.position.x == transform.position.x + midpoint.x) {
						if(otherNode.transform.position.y == transform.position.y + midpoint.y) {
							useema = false;
							break;
						}
					}
				}
				if(isShark) {
					// A shark's direction is taken into camera space, and moves that are almost
					// vertical on screen (camera x under 0.1) are refused.
					Vector3 cc = Camera.main.worldToCameraMatrix.MultiplyVector(checkDirection);
					
					if(Mathf.Abs(cc.x) < 0.1f) {
						useema = false;
					 }
					if(useema) {
						GameObject normshark = null;
						// A shark jump also needs a listed shark whose collider contains the
						// jump's midpoint. That shark becomes the victim; with none found the jump
						// is refused.
						foreach(GameObject shark in sharks) {
							bool found = shark.collider.bounds.Contains(transform.position + toNode*0.5f);
							if(found) {
								normshark = shark;
								break;
							}
						}
						if(normshark) {
							sharkTargets.Add(normshark);
						}
						else {
							useema = false;
						}
					}
				}
				if(useema) {
					possibleJumps.Add(node);
				}
				
			}
		}
		
		if(possibleJumps.Count > 0)
		{
			if(possibleJumps.Count > 1) {
				// With several candidates nothing moves yet. Each one gets a callback object and
				// is switched on, so the player's choice returns through JumpToNodeCallback.
				bJumpPending = true;
				for(int ct = 0; ct < possibleJumps.Count; ct++)
				{
					 GameObject gg = ((GameObject)possibleJumps[ct]);
					gg.SendMessage("setCallbackObj",gameObject);
					gg.SendMessage("setOnState",true);
					if(isShark) {
						// sharkTargets is filled in step with possibleJumps, so entry ct is the
						// victim for candidate ct.
						gg.SendMessage("setSharkVictim",sharkTargets[ct]);
					}
				}
				
			}
			else {
				// A single candidate is taken at once. For a shark, its victim goes straight to
				// the shark animation and to eatShark.
				jumpToNode((GameObject)possibleJumps[0]);
				if(isShark) {
					SharkAnimations sa = GetComponentInChildren<SharkAnimations>();
					if(sa) {
						sa.victim = ((GameObject)sharkTargets[0]).GetComponentInChildren<SharkAnimations>();
					}
					eatShark((GameObject)sharkTargets[0]);
				}
			}
		}
	}
	
	
	void jumpToNode(GameObject node) {
		if(bIsJumping) {
			return;
		}
		
		if(JumpParticle != null) {
			Instantiate(JumpParticle, transform.position + new Vector3(0,0,5f), Quaternion.identity);
		}
		
		possibleJumps.Clear();
		bJumpPending = false;
		bIsJumping = true;
		t = 0;
		
		Animator animator = GetComponentInChildren<Animator>();
		
		if(isKangaroo) {
			jumpdelay = 0.15f;
		}
		
		if(isGoat) {
			jumpdelay = 0.15f;
			
			Vector3 ls = transform.localScale;
			// Goats face their move by the sign of the x scale: a target to the right (x grows) or
			// below (y shrinks) makes it negative, otherwise it is positive.
			if((node.transform.localPosition.x - transform.localPosition.x > 0) || (node.transform.localPosition.y - transform.localPosition.y < 0))
			{
				if(ls.x > 0) {
					ls.x *= -1f;
				}
				
			}
			else {
				if(ls.x < 0) {
					ls.x *= -1f;
				}
			}
			transform.localScale = ls;
		}
		
		if(isShark) {
			if(animator) {
			float dx = node.transform.localPosition.x - transform.localPosition.x;
			float dy = node.transform.localPosition.y - transform.localPosition.y;
			// The trigger comes from the offset. A move along y gives northwest or southeast, a
			// move along x gives northeast or southwest, and the (+x,-y) and (-x,+y) diagonals
			// give east and west. Other diagonals keep the previous trigger.
			if(dx == 0)
			{
				if(dy > 0) {
					jumpTrigger = "northwest";
				}
				else jumpTrigger = "southeast";
			}
			else if (dy == 0)
			{
				if(dx > 0) {
					jumpTrigger = "northeast";
				}
				else jumpTrigger = "southwest";
			}
			else if(dx > 0 && dy < 0) {
				jumpTrigger = "east";
			}
			else if(dx < 0 && dy > 0) {
				jumpTrigger = "west";	
			}
			}
			
		}
		
		
		if(animator) {
			// Pieces that are not sharks keep the trigger "jump".
			animator.SetTrigger(jumpTrigger);
		}
		jumpFrom = transform.position;
		jumpTo = node.transform.position;
		if(rotateOnJump) {
			// Points the forward axis along the jump, with world +z as the up hint.
			transform.rotation = Quaternion.LookRotation((jumpTo-jumpFrom).normalized,Vector3.forward);
		}
		if(audio) {
			audio.Play();
		}
		// The target node takes the piece's old spot, so the same node objects in emptyNodes now
		// mark the vacated square.
		node.transform.position = jumpFrom;
	}
	
	public void JumpToNodeCallback(GameObject jumpNode) {
		if(bIsJumping) {
			return;
		}
		// Acts only while a choice is open, and switches off every highlighted candidate before
		// jumping.
		if(bJumpPending) {
			if(jumpNode) {
				foreach(GameObject node in possibleJumps) {
					node.SendMessage("setOnState",false);
				}
				jumpToNode(jumpNode);
			}
		}
	}
											
	public void cleanupShark() {
		Destroy(gameObject);
	}
	
	public void eatShark(GameObject shark) {
		Debug.Log("eatShark!");
		evaluator.destroyShark(shark);
	}
	
	/// <summary>
	/// Called on every instance from OnMouseDown to drop any open highlights.
	/// </summary>
	void clearSelection() {
		foreach(GameObject node in possibleJumps) {
					node.SendMessage("setOnState",false);
				
		}
		possibleJumps.Clear();
		bJumpPending = false;
	}	
}
