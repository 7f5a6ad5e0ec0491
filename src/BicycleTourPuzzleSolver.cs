/*
 * Keeps the tour as an ordered list of visited towns. A visit clears the highlights around the
 * previous town, shows the road to the new town, and highlights the new town's unvisited
 * neighbours; erase reverses the last step. Start makes the town named townPhilly clickable, and a
 * tour of 23 towns queues level completion.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class BicycleTourPuzzleSolver : PuzzleBase
{
    public ParticleSystem victoryFanfare;
    public TextMeshProUGUI _clickStartText;
    public AudioClip _erase;
    List<BicycleTourPuzzleTownButton> _currentTour;
          
    public void erase()
    {
        // Keeping at least one town also keeps the read of the new last town after the removal in
        // range.
        if (_currentTour.Count > 1)
        {  //we always have one there which is the starting town
            //find last town visited
            BicycleTourPuzzleTownButton lastTown = _currentTour[_currentTour.Count-1];
            foreach (BicycleTourPuzzleTownButton.BicyleTourConnection connection in lastTown.connections)
            {
                if(!connection.town.visited)
                    connection.town.makeUnvisitable();
            }
			lastTown.unvisit();
			BicycleTourPuzzleTownButton townRemoved = lastTown;
			_currentTour.RemoveAt(_currentTour.Count - 1);

            // The new last town's unvisited neighbours, which now include the removed town since
            // unvisit cleared its flag, become clickable again, and the road to the removed town
            // is hidden.
            lastTown = _currentTour[_currentTour.Count-1];      
            foreach (BicycleTourPuzzleTownButton.BicyleTourConnection connection in lastTown.connections)
            {
                if(!connection.town.visited)
                    connection.town.makeVisitable();

                if(connection.town == townRemoved)
                    connection.road.SetActive(false);
            }

			if(audio && _erase)
				audio.PlayOneShot(_erase);
        }     
    }

    public void visit(BicycleTourPuzzleTownButton town)
    {   
        // An empty tour means this is the first town, so only the start prompt needs hiding.
        if (_currentTour.Count > 0)
        {
			//remove highlight from the last town

			BicycleTourPuzzleTownButton lastTown = _currentTour[_currentTour.Count-1];
			
			// un highlight those attached to this town that can't be visited now
			foreach (BicycleTourPuzzleTownButton.BicyleTourConnection connection in lastTown.connections)
			{
					if( !connection.town.visited )
						connection.town.makeUnvisitable();
				
                // Roads belong to the connections of the town being left, so the one pointing at
                // the new town is switched on.
                if (connection.town == town)
                    connection.road.SetActive(true);
			}
            
        }
		else if (_clickStartText)
        {
           _clickStartText.gameObject.SetActive(false);
        }
        _currentTour.Add(town);
       
		
		//highlight the nodes connected to this guy
		foreach (BicycleTourPuzzleTownButton.BicyleTourConnection connection in town.connections)
		{
			if(!connection.town.visited)
				connection.town.makeVisitable();
		}
		
		// Erase removes entries, so this count covers only the current path.
		if(_currentTour.Count == 23)
			queueLevelComplete(2f);
    }

    public void Start()
    {
		_currentTour = new List<BicycleTourPuzzleTownButton>();
		BicycleTourPuzzleTownButton philly = GameObject.Find( "townPhilly" ).GetComponent<BicycleTourPuzzleTownButton>();
		philly.makeVisitable();
		
		if (_clickStartText)
        {
            _clickStartText.gameObject.SetActive(true);
        }
    }
}
