/*
 * Lets an inmate be dragged with the mouse and dropped on the prison, which puts it in the nearest
 * cell. A press vacates its cell and plays a grunt, and Update keeps the inmate under the cursor.
 * On release, a ray through the cursor looks for the prison; a miss leaves the inmate free.
 * occupyCell and vacateCell keep a cell's prisoner list in step with _cell.
 */
using UnityEngine;

public class PrisonPuzzleInmate : MonoBehaviour
{
	public bool isNewInmate;

	private bool _beingDragged;
	private Vector3 _dragOffset;
	private PrisonPuzzlePrison.PrisonCell _cell;
	private PrisonPuzzlePrison _prisonPuzzle;
	


	public void OnMouseDown()
	{
		_beingDragged = true;
		// The offset keeps the grab point under the cursor instead of moving the pivot onto it.
		_dragOffset = transform.position - mousePositionToWorldPosition();
		vacateCell();
		
		_prisonPuzzle.PlayGrunt();
	}

	public void OnMouseUp()
	{
		_beingDragged = false;

		Vector3 near = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.nearClipPlane));
		Vector3 far = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.farClipPlane));

		Ray ray = new Ray(near, (far - near).normalized);

		// Every hit along the ray is checked, so other colliders in front do not stop the drop.
		RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity, ~0);

		PrisonPuzzlePrison prison = null;
		foreach (RaycastHit hit in hits)
		{
			prison = hit.collider.GetComponent<PrisonPuzzlePrison>();
			if (prison)
			{
				prison.imprisonInmate(this);
				break;
			}
		}
		if (prison == null)
		{
			vacateCell();
		}
	}

	public void Awake()
	{
		_cell = null;
	}

	public void Start()
	{
		_beingDragged = false;
		_dragOffset = Vector3.zero;
		_prisonPuzzle = FindObjectOfType(typeof(PrisonPuzzlePrison)) as PrisonPuzzlePrison;
		renderer.material.renderQueue = 3001;
	}

	public void Update()
	{
		if (_beingDragged)
		{
			transform.position = mousePositionToWorldPosition() + _dragOffset;
		}
	}

	public void LateUpdate()
	{
		// Lower screen y gives a higher render queue, which is drawn later, so lower inmates
		// overlap higher ones. For example, y 100 on a 600-pixel screen gives 3001 - 100 + 300 =
		// 3201.
		renderer.material.renderQueue = 3001 - (int)transform.position.y + Screen.height / 2;
	}

	public void occupyCell(PrisonPuzzlePrison.PrisonCell cell)
	{
		// If the cell is the same one, nothing happens, so an inmate is never listed twice.
		if (_cell != cell)
		{
			if (_cell != null)
			{
				_cell.prisoners.Remove(this);
			}
			_cell = cell;
			_cell.prisoners.Add(this);
		}
	}

	public void vacateCell()
	{
		if (_cell != null)
		{
			_cell.prisoners.Remove(this);
			_cell = null;
		}
	}

	private Vector3 mousePositionToWorldPosition()
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z));
	}
}
