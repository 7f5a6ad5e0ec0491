/*
 * Sets up one cell of the Klondike grid and forwards its clicks to the KlondikePuzzle found in the
 * scene. The puzzle reads _number, _riverTree and GetTree to decide which cells can be reached and
 * to swap their materials. Numbered cells show their number on a child text and get a generated
 * plane as their tree graphic when they have no child named Tree.
 */
using UnityEngine;

public class KlondikeTree : MonoBehaviour {
    public int _number;
    public bool _riverTree;
    private GameObject _tree;
    private TMPro.TextMeshPro _text;
    private KlondikePuzzle _puzzle;
	private float _size = 2.95f;	// Size of each cell in meters
	
	
	/// <summary>
	/// River cells only look up an existing Tree child, so GetTree can return null for them.
	/// </summary>
	private void Awake() {
		_puzzle = FindObjectOfType(typeof(KlondikePuzzle)) as KlondikePuzzle;
		
				
        if (_riverTree)
        {
            if (transform.Find("Tree"))
            {
                _tree = transform.Find("Tree").gameObject;
            }
        }
        else
        {
            // Get the text object
            if (transform.Find("Number"))
            {
                _text = transform.Find("Number").GetComponent<TMPro.TextMeshPro>();
            }
            if (transform.Find("Tree"))
            {
                _tree = transform.Find("Tree").gameObject;
            }
				
            if (_text == null)
            {
                Debug.Log("OH NOES");
            }
            else
            {
                _text.text = _number.ToString();
            }

            if (_tree == null)
            {
                GameObject ob = GameObject.CreatePrimitive(PrimitiveType.Plane);
                ob.transform.parent = transform;
                // Without its collider, the puzzle's downward raycasts hit the cell's own
                // collider, where a KlondikeTree component can be found, rather than the plane.
                Destroy(ob.GetComponent<MeshCollider>());
                Vector3 vec = ob.transform.localEulerAngles;
                vec.y = 180;
                ob.transform.localEulerAngles = vec;
                ob.transform.localScale = new Vector3(0.11f, 1, 0.095f);
                ob.transform.localPosition = Vector3.zero;
                // The plane starts with the puzzle's plain tree material, the same one the puzzle
                // restores when a cell stops being available.
                ob.renderer.material = _puzzle._treeMaterial;
                ob.name = "Tree";
                _tree = ob;
            }
        }
	}
	// Called when area clicked
	public void OnMouseDown() {
		_puzzle.onTreeMouseDown(this);
	}
	
	// Called when mouse released
	public void OnMouseUp() {
		_puzzle.onTreeMouseUp(this);
	}
	
	public int GetNumber() {
        if (GetComponentInChildren<TMPro.TextMeshPro>())
        {
            // int.Parse throws if the child text is not a whole number. A cell with no child text
            // reads as 0.
            return int.Parse(GetComponentInChildren<TMPro.TextMeshPro>().text);
        }

        return 0;
	}
	
	public void SetNumber(int number) {
        if (GetComponentInChildren<TMPro.TextMeshPro>())
        {
            GetComponentInChildren<TMPro.TextMeshPro>().text = number.ToString();
        }
	}


    public GameObject GetTree()
    {
        return _tree;
    }
	
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
