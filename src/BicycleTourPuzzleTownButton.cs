/*
 * A town on the tour map, whose connections each pair a neighbouring town with the road between
 * them. The visitable flag makes clicks count and shows the highlight, and the visited flag shows
 * the visited material. Clicking a visitable town marks it visited and reports it to the solver,
 * which updates its neighbours.
 */
using UnityEngine;
using System.Collections.Generic;

public class BicycleTourPuzzleTownButton : MonoBehaviour {
	[System.Serializable]
	public class BicyleTourConnection
	{
		public BicycleTourPuzzleTownButton town;
		public GameObject road;
		public BicyleTourConnection()
		{
			town = null;
			road = null;
		}
	}
	
    public List<BicyleTourConnection> connections;
    BicycleTourPuzzleSolver _solver;
    Renderer _overlay;
    public Material visitableMaterial;
    public Material visitedMaterial;
	GameObject _visitableObj;
    
    bool _visitable;
    bool _visited;
    public bool visited { get { return _visited; } }
    
    public void makeUnvisitable()
    {
		_visitable = false;
		_overlay.enabled = false;
		if(_visitableObj)
			_visitableObj.SetActive(false);

    }
    public void makeVisitable()
    {
        _visitable = true;
        _overlay.enabled = true;
        _overlay.material = visitableMaterial;
		if(_visitableObj)
			_visitableObj.SetActive(true);
    }
    public void visit()
    {
		_visitable = false;
        _visited = true;
        // makeUnvisitable turns the overlay off, so it is switched back on with the visited
        // material.
        makeUnvisitable(); //get rid of highlighted nodes
		_overlay.enabled = true;
		_overlay.material = visitedMaterial;
        _solver.visit(this);
    }
    public void unvisit()
    {		
        makeUnvisitable(); //get rid of highlighted nodes, call makevisitables on this nodes connections after this
		_visited = false;
        _overlay.enabled = false;
    }
    
    public void OnMouseUpAsButton()
    {  
        if(_visitable)
            visit();
    }

    /// <summary>
    /// Setup runs in Awake so that _overlay exists before the solver's Start calls makeVisitable on
    /// the first town.
    /// </summary>
    public void Awake()
    {
        _solver = FindObjectOfType(typeof(BicycleTourPuzzleSolver)) as BicycleTourPuzzleSolver;
        _overlay = transform.FindChild( "overlay" ).renderer;
		// The visitable child is optional; without it only the overlay shows the highlight.
		_visitableObj = transform.FindChild( "visitable" ) ? transform.FindChild( "visitable" ).gameObject : null;

		if(_visitableObj)
			_visitableObj.SetActive(false);
		
		_visitable = false;
		_visited = false;
        _overlay.enabled = false;
    }
}
