/*
 * Holds one pen square's state and its four neighbour objects, which Awake finds from a two-digit
 * name suffix, and passes clicks to the PigpenSolver.
 */
using UnityEngine;

public class PigpenSquare : MonoBehaviour
{
	public bool isFenced = false;
	public bool isSelectable = false;
	public bool isVisited = false;

	private PigpenSolver _solver;
	public GameObject up;
	public GameObject right;
	public GameObject down;
	public GameObject left;
	
	public void OnMouseUpAsButton()
	{
		_solver.onSquarePressed(this);
	}

	public void Awake()
	{
		_solver = FindObjectOfType(typeof(PigpenSolver)) as PigpenSolver;
		string name = base.name;
		string digits = name.Substring(name.Length - 2);
		int code = int.Parse(digits);
		// Example: penSquare48 gives column 4, row 8, so up is penSquare58, right penSquare49,
		// down penSquare38 and left penSquare47. A missing name leaves null.
		int column = code / 10;
		int row = code % 10;
		string upName = "penSquare" + (column + 1) + "" + row;
		string rightName = "penSquare" + column + "" + (row + 1);
		string downName = "penSquare" + (column - 1) + "" + row;
		string leftName = "penSquare" + column + "" + (row - 1);

		up = GameObject.Find(upName);
		right = GameObject.Find(rightName);
		down = GameObject.Find(downName);
		left = GameObject.Find(leftName);
	}

	public void Start()
	{
		// A fenced square cuts its down link in both directions, so neither square can reach the
		// other. This runs in Start, after every square's Awake has filled in its links.
		if (isFenced)
		{
			PigpenSquare downSquare = down.GetComponent<PigpenSquare>();
			downSquare.up = null;
			down = null;
		}
	}
}
