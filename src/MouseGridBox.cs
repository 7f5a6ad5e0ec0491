/*
 * Links each grid box to its up to eight neighbours by finding boxes whose names encode column and
 * row. Start reads the last three characters of this box's name as a one-digit column and a
 * two-digit row, then builds each neighbour's name in the same form.
 */
using UnityEngine;

public class MouseGridBox : MonoBehaviour
{
	public bool isOccupied;
	public bool isSolutionBox;
	public bool isIllegalMove;

	public MouseGridBox[] _connections;

	public enum Connections
	{
		UP,
		UPRIGHT,
		RIGHT,
		DOWNRIGHT,
		DOWN,
		DOWNLEFT,
		LEFT,
		UPLEFT,
		COUNT
	}
	
	public void Start()
	{
		string name = base.name;
		string digits = name.Substring(name.Length - 3);
		int code = int.Parse(digits);
		int column = code / 100;
		int row = code % 100;
		// Offsets follow the Connections order. Example: a name ending 305 gives column 3, row 5,
		// so UP (column+1) is box405.
		int[] columns = { column + 1, column + 1, column, column - 1, column - 1, column - 1, column, column + 1 };
		int[] rows = { row, row + 1, row + 1, row + 1, row, row - 1, row - 1, row - 1 };

		_connections = new MouseGridBox[(int)Connections.COUNT];
		for (int i = 0; i < _connections.Length; i++)
		{
			int newColumn = columns[i];
			int newRow = rows[i];
			string boxName = "box" + newColumn + "" + (newRow / 10) + "" + (newRow % 10);

			GameObject obj = GameObject.Find(boxName);
			if (obj)
			{
				_connections[i] = obj.GetComponent<MouseGridBox>();
			}
			else
			{
				// When no object has the built name, that direction's slot is null.
				_connections[i] = null;
			}
		}
	}
}
