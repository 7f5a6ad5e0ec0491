/*
 * Runs a puzzle of sorting inmates into the eight outer cells of a 3×3 grid around a tower. Start
 * builds the cells and puts every inmate not marked new into its nearest cell. Each frame, Update
 * lays out each cell's prisoners in rows and compares each cell's count with its target,
 * completing the level when all of them match.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrisonPuzzlePrison : PuzzleBase
{
	public Transform tower;
	public ParticleSystem victoryFanfare;
	public List<AudioClip> grunts;

	private List<PrisonCell> _cells;
	private float _prisonCellWidth;
	private float _prisonCellHeight;
	private int _lastGruntIndex;

	public void imprisonInmate(PrisonPuzzleInmate inmate)
	{
		Vector3 inmatePosition = inmate.transform.position;
		PrisonCell cellToEnter = null;

		// The nearest cell wins however far away it is, so a drop on the prison always lands in a
		// cell.
		float nearestCellDistance = Mathf.Infinity;

		foreach (PrisonCell cell in _cells)
		{
			float distance = (cell.position - inmatePosition).magnitude;
			if (distance < nearestCellDistance)
			{
				cellToEnter = cell;
				nearestCellDistance = distance;
			}
		}
		if (cellToEnter != null)
		{
			inmate.occupyCell(cellToEnter);
		}
	}

	public void Start()
	{
		_cells = new List<PrisonCell>();
		float innerSquareEffect = 0.95f;
		// Cells share 95% of the prison's scale in thirds; for example, a scale x of 300 gives
		// cells 95 wide.
		_prisonCellWidth = transform.localScale.x * innerSquareEffect / 3f;
		_prisonCellHeight = transform.localScale.y * innerSquareEffect / 3f;
		// Bottom-left corner of the inner square, which is centred on the tower.
		Vector3 origin = tower.position - transform.localScale * innerSquareEffect / 2f;
		for (int i = 0; i < 3; i++)
		{
			Vector3 rowPosition = new Vector3(0f, i * _prisonCellHeight + 0.5f * _prisonCellHeight, 0f);
			for (int j = 0; j < 3; j++)
			{
				bool isMidCell = i == 1 && j == 1;
				if (isMidCell) continue;
				Vector3 columnPosition = new Vector3(j * _prisonCellWidth + 0.5f * _prisonCellWidth, 0f, 0f);
				Vector3 cellPosition = origin + rowPosition + columnPosition;
				int cellNumber = i * 3 + j;
				// Cells are numbered 0 to 8 row by row, and the centre, 4, is skipped. Corners (0,
				// 2, 6, 8) need 1 prisoner and edge cells (1, 3, 5, 7) need 7.
				int prisonersToSolvePuzzle = (cellNumber % 2) == 0 ? 1 : 7;
				_cells.Add(new PrisonCell(cellPosition, prisonersToSolvePuzzle));
			}
		}

		PrisonPuzzleInmate[] inmateArray = (FindObjectsOfType(typeof(PrisonPuzzleInmate)) as PrisonPuzzleInmate[]);
		foreach (PrisonPuzzleInmate inmate in inmateArray)
		{
			if (!inmate.isNewInmate)
			{
				imprisonInmate(inmate);
			}
		}
	}

	public void Update()
	{
		bool solved = true;
		foreach (PrisonCell cell in _cells)
		{
			if (cell.prisoners.Count > 0)
			{
				int maxInmateStackInRow = 5;
				// Prisoners go in rows of up to 5; for example, 7 prisoners make 2 rows of 5 and
				// 2.
				int rowCount = 1 + (cell.prisoners.Count - 1) / maxInmateStackInRow;
				float rowHeight = _prisonCellHeight / maxInmateStackInRow;

				// Starting half the stack's height up centres the rows vertically; each row then
				// steps down one rowHeight.
				Vector3 rowPositionOffset = new Vector3(0f, ((float)rowCount - 1) * rowHeight * 0.5f, 0f);

				for (int i = 0; i < rowCount; i++)
				{
					int countInRow = cell.prisoners.Count - i * maxInmateStackInRow;
					countInRow = countInRow > maxInmateStackInRow ? maxInmateStackInRow : countInRow;
					float pixelSize = _prisonCellWidth / 7f;
					// Shifts left by half the row, truncated to a whole number, and even counts
					// add half a step. For example, pixelSize 10 with 4 prisoners gives offsets
					// -15, -5, 5 and 15.
					Vector3 rowPosition = cell.position + rowPositionOffset - new Vector3((int)(pixelSize * (countInRow / 2)), 0f, 0f);
					if (countInRow % 2 == 0)
					{
						rowPosition.x += pixelSize * 0.5f;
					}
					for (int j = 0; j < countInRow; j++)
					{
						Vector3 position = rowPosition + new Vector3(j * pixelSize, 0f, 0f);
						cell.prisoners[i * maxInmateStackInRow + j].transform.position = position;
					}
					
					rowPositionOffset.y -= rowHeight;
				}
			}
			// Every cell needs at least one prisoner, so all eight cells must match their targets
			// exactly.
			if (cell.prisoners.Count != cell.solutionPrisonerCount)
			{
				solved = false;
			}
		}
		if (solved)
		{
			queueLevelComplete(2);
		}
	}

	/// <summary>
	/// Rerolls until the grunt differs from the last one, when there is more than one clip.
	/// </summary>
	public void PlayGrunt()
	{
		if (audio && grunts.Count > 0)
		{
			audio.Stop();
			int gruntIndex;
			do
			{
				gruntIndex	= Random.Range(0, grunts.Count);
			}
			while (gruntIndex == _lastGruntIndex && grunts.Count > 1);
			audio.PlayOneShot(grunts[gruntIndex]);
			_lastGruntIndex = gruntIndex;
		}
	}

	/// <summary>
	/// One cell: its centre, its target count and the inmates now in it. Inmates edit prisoners
	/// directly.
	/// </summary>
	public class PrisonCell
	{
		public Vector3 position;
		public int solutionPrisonerCount;
		public List<PrisonPuzzleInmate> prisoners;

		public PrisonCell(Vector3 position, int solutionPrisonerCount)
		{
			this.position = position;
			this.solutionPrisonerCount = solutionPrisonerCount;
			prisoners = new List<PrisonPuzzleInmate>();
		}
	}
}
