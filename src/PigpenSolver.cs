/*
 * Runs a path puzzle where the pig steps from square to square, each step going to a square next
 * to the last one visited. Visited squares are kept on a stack so the newest can be undone. visit
 * and unvisit set materials and which neighbours are selectable. PigpenSquare passes clicks to
 * onSquarePressed, and the level completes when the path ends on the exit square after 64 squares.
 */
using UnityEngine;
using System.Collections.Generic;

public class PigpenSolver : PuzzleBase
{
	public Material penSquare;
	public Material penSquareSelectable;
	public Material penSquareVisited;
	public ParticleSystem victoryFanfare;

	private PigpenSquare _entrySquare;
	private PigpenSquare _exitSquare;
	private GameObject _pig;
	private Vector3 _pigStartPosition;
	private Stack<GameObject> _visitedSquares;
	
	public void onSquarePressed(PigpenSquare square)
	{
		if (square.isVisited)
		{
			// Only the top of the stack can be undone; pressing an older visited square does
			// nothing.
			if (_visitedSquares.Peek() == square.gameObject)
			{
				unvisit(square);
				_visitedSquares.Pop();
				if (_visitedSquares.Count > 0)
				{
					GameObject previousGameObject = _visitedSquares.Peek();
					// Visiting the new top again makes its neighbours selectable, because unvisit
					// has just cleared them.
					visit(previousGameObject.GetComponent<PigpenSquare>());
					_pig.transform.position = previousGameObject.transform.position;
				}
				else
				{
					_pig.transform.position = _pigStartPosition;
					// With the path empty, the entry square is the one square offered again.
					makeSelectable(_entrySquare.gameObject);
				}
			}
		}
		else if (square.isSelectable)
		{
			if (_visitedSquares.Count > 0)
			{
				PigpenSquare previousPen = _visitedSquares.Peek().GetComponent<PigpenSquare>();
				// Clears the previous square's offered neighbours, so only the neighbours of the
				// square being entered become selectable.
				disableSelectable(previousPen.up);
				disableSelectable(previousPen.right);
				disableSelectable(previousPen.down);
				disableSelectable(previousPen.left);
			}
			visit(square);
			_visitedSquares.Push(square.gameObject);
			_pig.transform.position = square.transform.position;
			// Both conditions are needed; reaching the exit with fewer than 64 squares visited
			// does not finish the level.
			if (square == _exitSquare && _visitedSquares.Count == 64)
			{
				queueLevelComplete(2);
			}
		}
	}

	public void Start() 
	{
		_entrySquare = GameObject.Find("penSquare48").GetComponent<PigpenSquare>();
		_exitSquare = GameObject.Find("penSquare38").GetComponent<PigpenSquare>();
		_pig = GameObject.Find("pig");
		_pigStartPosition = _pig.transform.position;
		_visitedSquares = new Stack<GameObject>();
		makeSelectable(_entrySquare.gameObject);

		victoryFanfare.enableEmission = false;

	}

	private void visit(PigpenSquare square)
	{
		square.renderer.material = penSquareVisited;
		square.isVisited = true;
		square.isSelectable = false;
		makeSelectable(square.up);
		makeSelectable(square.right);
		makeSelectable(square.down);
		makeSelectable(square.left);
	}
	
	private void unvisit(PigpenSquare square)
	{
		square.renderer.material = penSquare;
		square.isVisited = false;
		disableSelectable(square.up);
		disableSelectable(square.right);
		disableSelectable(square.down);
		disableSelectable(square.left);
	}

	private void makeSelectable(GameObject squareObject)
	{
		// A null neighbour, at an edge or across a fence, is ignored.
		if (squareObject)
		{
			PigpenSquare square = squareObject.GetComponent<PigpenSquare>();

			// Visited squares keep their visited state and material; only unvisited ones change.
			if (!square.isVisited)
			{
				square.isSelectable = true;
				square.renderer.material = penSquareSelectable;
			}
		}
	}

	private void disableSelectable(GameObject squareObject)
	{
		if (squareObject)
		{
			PigpenSquare square = squareObject.GetComponent<PigpenSquare>();

			if (!square.isVisited)
			{
				square.isSelectable = false;
				square.renderer.material = penSquare;
			}
		}
	}
}
