/*
 * Runs a grid-painting puzzle in which group -1 means unpainted, or the eraser. Selector buttons
 * set FarmState's current group. Blocks take that group's material when clicked, or in medieval
 * mode when dragged over along their row or column. Corner pieces fill in where two or more nearby
 * blocks are painted. Each frame FarmState checks for a solution: either every block matches its
 * solution group exactly, or each solution group shares one colour that no other group uses.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Button for one colour group; while its group is selected it turns off its collider and pulses
/// between its original scale and 1.25 times that scale.
/// </summary>
public class BlockGroupSelector : MonoBehaviour
{
	public int group;

	private FarmState _farmState;
	private bool isGrowing;
	private Vector3 velocity;
	private Vector3 _originalScale;
	private float _maxSize = 1.25f;

	public void OnMouseUpAsButton()
	{
		_farmState.setBlockGroup(group);
	}

	void Start()
	{
		// Find farm state manager
		_farmState = FindObjectOfType(typeof(FarmState)) as FarmState;

		// Store initial scale
		_originalScale = transform.localScale;
	}

	void Update()
	{
		float smoothTime = 0.45f;
		if (_farmState.currentBlockGroup() == group)
		{
			// Disable collider
			collider.enabled = false;

			// The 0.01 margins flip the direction slightly before each end is reached, because
			// SmoothDamp only approaches its target and without them the pulse would stall.
			if (transform.localScale.x <= _originalScale.x + 0.01f && !isGrowing)
				isGrowing = true;
			if (transform.localScale.x >= (_originalScale.x - 0.01f) * _maxSize && isGrowing)
				isGrowing = false;

			// Scale up
			if (isGrowing)
			{
				transform.localScale = Vector3.SmoothDamp(transform.localScale, _originalScale * _maxSize, ref velocity, smoothTime);
			}
			else
			{
				transform.localScale = Vector3.SmoothDamp(transform.localScale, _originalScale, ref velocity, smoothTime);
			}
		}
		else
		{
			// Enable collider
			collider.enabled = true;

			// Scale back to original
			isGrowing = false;
			// Vector3 inequality in Unity is approximate, so the easing stops once the scale is
			// close enough to the original.
			if (transform.localScale != _originalScale)
			{
				transform.localScale = Vector3.SmoothDamp(transform.localScale, _originalScale, ref velocity, smoothTime);
			}
		}
	}
}

public class FarmBlock : MonoBehaviour
{
	public bool hide = true;
	public int solutionGroup;
	/// <summary>
	/// Group currently painted, -1 when unpainted; it is set in Start and afterwards only by Paint.
	/// </summary>
	public int currentGroup;
	public bool isMedieval;
	public bool isColumn;
	public bool isRow;
	/// <summary>
	/// For medieval blocks, the neighbours found at Start one step to either side along the block's
	/// local x axis.
	/// </summary>
	public List<FarmBlock> _blocks;

	private FarmState _farmState;
	/// <summary>
	/// Last pointer position while the pointer is over this block; Vector3.zero means nothing is
	/// recorded yet, so the first frame over a block only records the position.
	/// </summary>
	private Vector3 _mousePrevious = Vector3.zero;

	public void OnMouseUpAsButton()
	{
		// Non-medieval blocks paint on click; medieval blocks paint only while the pointer is
		// dragged over them.
		if (!isMedieval)
			Paint();
	}

	public void OnMouseOver()
	{
		if (isMedieval && _mousePrevious != Vector3.zero)
		{
			// Check for mouse button being held
			if (!Input.GetMouseButton(0))
				return;

			// Adjacent holes ignore all this cruft, to allow single-click (medieval style) painting
			if (_blocks.Count == 0 || _farmState.currentBlockGroup() == -1)
			{
				Paint();
			}
			else
			{
				// Check for painting in the wrong direction
				bool wrongDirection = IsWrongDirection();
				// The position is updated before the direction test, so each frame's movement is
				// measured from the previous frame and not from where the pointer entered.
				_mousePrevious = AspectUtility.mousePosition;
				if (wrongDirection)
					return;

				// Check for adjacent different color hole
				foreach (FarmBlock block in _blocks)
				{
					// A drag will not paint next to a neighbour of another colour; unpainted
					// neighbours are allowed.
					if (block.currentGroup != -1 && block.currentGroup != _farmState.currentBlockGroup())
					{
						return;
					}
				}

				Paint();
			}
		}

		if (_mousePrevious == Vector3.zero)
			_mousePrevious = AspectUtility.mousePosition;
	}

	public void OnMouseExit()
	{
		_mousePrevious = Vector3.zero;
	}

	/// <summary>
	/// Takes the selected group. Erasing hides a hideable block and plays the erase sound only if
	/// the block was visible; otherwise the group's material is shown.
	/// </summary>
	void Paint()
	{
		currentGroup = _farmState.currentBlockGroup();
		if (hide && currentGroup == -1)
		{
			if (renderer.enabled)
				_farmState.PlayEraseSound();
			renderer.enabled = false;
		}
		else
		{
			renderer.material = _farmState.materialForGroup(currentGroup);
			renderer.enabled = true;
		}
	}

	/// <summary>
	/// Rejects moves of 0.5 units or less, horizontal-leaning moves on column blocks and
	/// vertical-leaning moves on row blocks; for example, a delta of (3, 1) is wrong on a column
	/// block but passes on a row block.
	/// </summary>
	bool IsWrongDirection()
	{
		Vector3 delta = AspectUtility.mousePosition - _mousePrevious;
		if (delta.magnitude <= 0.5f)
			return true;

		if (isColumn && Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
			return true;
		
		if (isRow && Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
			return true;

		return false;
	}

	void Start()
	{
		currentGroup = -1;

		// Find farm state manager
		_farmState = FindObjectOfType(typeof(FarmState)) as FarmState;

		if (hide)
			renderer.enabled = false;

		// Find neighbor blocks
		if (isMedieval)
		{
			_blocks = new List<FarmBlock>();

			Collider[] colliders;

			// Probes with a sphere of radius 0.35 at a local x offset of 31 times the block's
			// world x scale, then at the same offset on the opposite side.
			colliders = Physics.OverlapSphere(transform.TransformPoint((transform.lossyScale.x * 31.0f), 0.0f, 0.0f), 0.35f);
			foreach (Collider collider in colliders)
			{
				if (collider.GetComponent<FarmBlock>())
				{
					_blocks.Add(collider.GetComponent<FarmBlock>());
				}
			}

			colliders = Physics.OverlapSphere(transform.TransformPoint(-(transform.lossyScale.x * 31.0f), 0.0f, 0.0f), 0.35f);
			foreach (Collider collider in colliders)
			{
				if (collider.GetComponent<FarmBlock>())
				{
					_blocks.Add(collider.GetComponent<FarmBlock>());
				}
			}
		}
	}
}

/// <summary>
/// Corner overlay: shown in a group's colour when at least two of the blocks within 0.25 of it are
/// painted.
/// </summary>
public class FarmBlockCorner : MonoBehaviour
{
	public bool hide = true;
	public int solutionGroup;
	public int currentGroup;
	public List<FarmBlock> _blocks;

	private FarmState _farmState;

	void Start()
	{
		currentGroup = -1;

		// Find farm state manager
		_farmState = FindObjectOfType(typeof(FarmState)) as FarmState;

		if (hide)
			renderer.enabled = false;

		// Find nearby blocks to draw overlay
		_blocks = new List<FarmBlock>();
		_blocks.Clear();

		Collider[] colliders;
		colliders = Physics.OverlapSphere(transform.position, 0.25f);
		foreach (Collider collider in colliders)
		{
			if (collider.GetComponent<FarmBlock>())
			{
				_blocks.Add(collider.GetComponent<FarmBlock>());
			}
		}
	}

	void Update()
	{
		// Find color of adjacent squares which are not clear
		int foundGroup = -1;
		int foundCount = 0;
		foreach (FarmBlock block in _blocks)
		{
			int blockGroup = block.currentGroup;
			if (blockGroup != -1)
			{
				foundGroup = blockGroup;
				foundCount++;
			}
		}

		// With two or more painted neighbours, the material comes from the last painted block in
		// the list, even if the neighbours' groups differ.
		if (foundCount > 1)
		{
			// Draw corner overlay
			renderer.material = _farmState.materialForGroup(foundGroup);
			renderer.enabled = true;
		}
		else
		{
			// Hide this corner
			renderer.enabled = false;
		}
	}
}

public class FarmBlockOverlay : MonoBehaviour
{
	void Start()
	{
		// Force as top most queue (with object rendering in normal 3k to 4k render queue, which will be hidden by this overlay material)
		renderer.material.renderQueue = 4000;
	}
}


/// <summary>
/// Holds the selected group that selectors and blocks share, and judges the solution every frame.
/// </summary>
public class FarmState : PuzzleBase
{
	public Material emptyMaterial;
	public Material[] groupMaterials;
	public bool groupMustMatchSolution;	// Fancy or standard victory condition
	public ParticleSystem fanfare;
	public AudioClip eraseClip;

	/// <summary>
	/// Selected group; it is -1, the eraser, from Start until a selector sets it.
	/// </summary>
	private int _blockGroup;
	private FarmBlock[] _blocks;

	public void PlayEraseSound()
	{
		if (eraseClip && GameManager.instance && GameManager.instance.sfxSource)
			GameManager.instance.sfxSource.PlayOneShot(eraseClip);
	}

	public int currentBlockGroup()
	{
		return _blockGroup;
	}

	public void setBlockGroup(int group)
	{
		_blockGroup = group;
	}

	/// <summary>
	/// Group -1 maps to emptyMaterial, and any other value indexes groupMaterials directly, so
	/// valid groups run from 0 to the array length minus one.
	/// </summary>
	public Material materialForGroup(int group)
	{
		if (group == -1)
			return emptyMaterial;
		else
			return groupMaterials[group];
	}

	void Start()
	{
		_blockGroup = -1;

		_blocks = FindObjectsOfType(typeof(FarmBlock)) as FarmBlock[];

		fanfare.enableEmission = false;
	}

	void Update()
	{
		// In this mode the puzzle is solved when every block's current group equals its solution
		// group.
		if (groupMustMatchSolution)
		{
			// Check for victory state
			bool solved = true;
			foreach (FarmBlock block in _blocks)
			{
				if (block.currentGroup != block.solutionGroup)
				{
					solved = false;
					break;
				}
			}

			if (solved)
				queueLevelComplete(2f);
		}
		else
		{
			// Check for victory state
			// each solution group must share one current color, different from the other groups
			int colorCount = groupMaterials.Length;
			// One bucket per material index collects the painted groups of the blocks in that
			// solution group; blocks with solution group -1 are skipped.
			List<int>[] colorBuckets = new List<int>[colorCount];
			for (int j = 0; j < colorCount; j++)
			{
				colorBuckets[j] = new List<int>();
			}

			foreach (FarmBlock block in _blocks)
			{
				if (block.solutionGroup != -1)
				{
					colorBuckets[block.solutionGroup].Add(block.currentGroup);
				}
			}

			// Check for identical colors
			bool solved = true;
			List<int> foundColors = new List<int>();
			// Examples: buckets {0,0} and {1,1} solve; {0,0} and {0,0} fail because colour 0 is
			// already claimed; {0,-1} fails because a block is unpainted; {0,1} fails on a
			// mismatch. An empty bucket passes.
			foreach (List<int> list in colorBuckets)
			{
				bool match = true;
				int foundID = -1;

				foreach (int pick in list)
				{
					// An unpainted block (-1) never matches; a foundID of -1 means no colour seen yet.
					if (pick == -1)
						match = false;
					else if (foundID == -1)
					{
						bool foundDupe = false;
						foreach (int found in foundColors)
						{
							if (pick == found)
								foundDupe = true;
						}

						if (foundDupe)
						{
							match = false;
						}
						else
						{
							foundID = pick;
							foundColors.Add(pick);
						}
					}
					else
					{
						if (pick != foundID)
							match = false;
					}
				}

				if (!match)
				{
					solved = false;
					break;
				}
			}

			if (solved)
				queueLevelComplete(2f);
		}
	}
}
