/*
 * Runs river-crossing puzzles. Touching a passenger moves them between a bank and the boat's
 * seats, and touching the boat starts a crossing when a pilot is aboard. Update either animates
 * the crossing or, while the boat is still, sorts passengers by bank and applies the selected
 * puzzle's fail and win rules. The _rowing flag blocks touches during a crossing, and _finished
 * blocks all input once a result is queued. Passengers on the boat count as being on whichever
 * bank the boat is moored at.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A boat seat. A passenger can only take a seat whose size equals their own, and checkBoatForSpace
/// subtracts the size of each occupied seat from the boat's capacity.
/// </summary>
public class BoatSeat : MonoBehaviour
{
	public BoatPassenger occupant;
	public int size;
}

public class BoatPuzzleSolver : PuzzleBase
{
	/// <summary>
	/// Selects which rule set Update applies once the boat is at rest.
	/// </summary>
	public enum PuzzleType
	{
		WolfGoatCabbage,
		CannibalsMissionaries,
		CentaursMinotaurs,
		JealousHusbands
	}

	public PuzzleType puzzleType;
	public ParticleSystem solutionEffect;
	public GUIText failText;
	public GUIText tripsText;

	private Boat _boat;
	private BoatPassenger[] _passengers;
	/// <summary>
	/// Set once a fail or a win is queued, so both touch handlers ignore any later moves.
	/// </summary>
	private bool _finished;
	/// <summary>
	/// True from a boat touch until SmoothDamp brings the boat within 0.015 of its target; until
	/// then Update skips the rule checks and touches are ignored.
	/// </summary>
	private bool _rowing;
	/// <summary>
	/// SmoothDamp's velocity, carried between frames so the crossing eases in and out.
	/// </summary>
	private Vector3 boatVelocity;
	/// <summary>
	/// Counts the crossings started; the JealousHusbands puzzle fails once it exceeds 11.
	/// </summary>
	private int _tripCount;

	// Called from touch event handler
	public void onPassengerTouched(BoatPassenger passenger)
	{
		if (_finished || _rowing)
			return;

		// Boarding is only allowed from the bank the boat is currently at, and a passenger leaving
		// the boat is dropped on that same bank.
		switch (passenger.state)
		{
			case BoatPassenger.State.AtStart:
				// Optionally board passenger onto boat
				if (!_boat.atDestination)
				{
					// Boarding needs free capacity and also an empty seat of exactly the
					// passenger's size; if only capacity allows, boardPassenger changes nothing.
					if (checkBoatForSpace(passenger.size))
						boardPassenger(passenger);
				}
				break;

			case BoatPassenger.State.OnBoat:
				// Exit passenger from boat & move to current destination
				foreach (BoatSeat seat in _boat.seats)
				{
					// Only the seat holding this passenger is cleared, and the loop stops right
					// after it.
					if (seat.occupant == passenger)
					{
						seat.occupant = null;

						if (_boat.atDestination)
						{
							passenger.state = BoatPassenger.State.AtDestination;

							// Unparent the passenger from boat to explicitly set position
							passenger.transform.parent = null;
							// The anchor's world position goes into localPosition, which equals
							// world space only because the parent was cleared on the line before.
							passenger.transform.localPosition = passenger.endPosition.position;
							passenger.transform.localScale = passenger.endPosition.localScale;
						}
						else
						{
							passenger.state = BoatPassenger.State.AtStart;

							passenger.transform.parent = null;
							passenger.transform.localPosition = passenger.startPosition.position;
							passenger.transform.localScale = passenger.startPosition.localScale;
						}

						// Play exit from boat sound
						if (passenger.boatExit)
							audio.PlayOneShot(passenger.boatExit);

						break;
					}
				}
				break;

			case BoatPassenger.State.AtDestination:
				// Optionally board passenger onto boat at destination
				if (!_boat.atDestination)
					return;

				// Same capacity and seat-size test as boarding from the start bank.
				if (checkBoatForSpace(passenger.size))
					boardPassenger(passenger);

				break;
		}
	}

	// Called from touch event handler
	public void onBoatTouched(Boat boat)
	{
		// Check if a passenger is a pilot & in boat
		if (_finished || _rowing)
			return;

		// The boat can leave if any one occupant has the pilot flag.
		bool hasPilot = false;
		foreach (BoatSeat seat in boat.seats)
		{
			if (seat.occupant && seat.occupant.pilot)
				hasPilot = true;
		}

		if (hasPilot)
		{
			// Row boat across the river
			_rowing = true;

			// Play rowing sound
			if (boat.rowClip)
			{
				// Prefers the GameManager's shared sfx source and falls back to this object's own
				// AudioSource.
				if (GameManager.instance)
					GameManager.instance.sfxSource.PlayOneShot(boat.rowClip);
				else if (audio)
					audio.PlayOneShot(boat.rowClip);
			}

			// The trip is counted at departure, so the count includes the crossing in progress.
			_tripCount++;

			// Set trip text
			if (tripsText)
				tripsText.text = "trips: " + _tripCount;
		}
		else
		{
			// Pulse current-side passengers
			foreach (BoatPassenger passenger in _passengers)
			{
				// With no pilot aboard, pulses the passengers who could board here: pilots on the
				// start bank while the boat is at the start, or everyone on the destination bank
				// while the boat is there.
				if ((passenger.pilot && passenger.state == BoatPassenger.State.AtStart && !boat.atDestination) ||
					(passenger.state == BoatPassenger.State.AtDestination && boat.atDestination))
					passenger.StartPulse();
			}
		}
	}

	/// <summary>
	/// Puts the boat at its start anchor and resets all state; the touch handlers and Update all
	/// rely on _boat and _passengers being set here.
	/// </summary>
	void Start()
	{
		// Disable success particle effect
		solutionEffect.enableEmission = false;

		// Disable failure gui text
		if (failText)
			failText.enabled = false;

		// Find objects
		_boat = FindObjectOfType(typeof(Boat)) as Boat;

		// Set boat starting position
		_boat.transform.position = _boat.startPosition.position;
		_boat.atDestination = false;

		// Every BoatPassenger in the scene takes part in the rule checks, whatever the puzzle
		// type.
		_passengers = FindObjectsOfType(typeof(BoatPassenger)) as BoatPassenger[];

		_finished = false;
		_rowing = false;
		_tripCount = 0;
	}

	void Update()
	{
		// While rowing, the boat eases toward the anchor on the side it is not on, with a 0.65
		// second smooth time.
		if (_rowing)
		{
			// Row towards destination
			if (_boat.atDestination)
			{
				_boat.transform.position = Vector3.SmoothDamp(_boat.transform.position, _boat.startPosition.position, ref boatVelocity, 0.65f);
				Vector3 delta = _boat.startPosition.position - _boat.transform.position;

				// Check arrival state
				if (delta.magnitude < 0.015f)
				{
					// We have arrived back at start
					_boat.atDestination = false;
					// Clearing _rowing re-enables touches, and the rule checks run again from the
					// next frame.
					_rowing = false;
				}
			}
			else
			{
				_boat.transform.position = Vector3.SmoothDamp(_boat.transform.position, _boat.endPosition.position, ref boatVelocity, 0.65f);
				Vector3 delta = _boat.endPosition.position - _boat.transform.position;

				// Check arrival state
				if (delta.magnitude < 0.015f)
				{
					// We have arrived at the destination
					_boat.atDestination = true;
					_rowing = false;
				}
			}

			// Returning here stops the rules from judging the banks while the boat is
			// mid-crossing.
			return;
		}

		// Collect passenger lists
		List<BoatPassenger> startList = new List<BoatPassenger>();
		List<BoatPassenger> destinationList = new List<BoatPassenger>();
		List<BoatPassenger> boatList = new List<BoatPassenger>();
		// Passengers on the boat go into boatList and also into the list for the bank the boat is
		// moored at, so they count toward that bank's checks; boatList is used only to require an
		// empty boat for victory.
		foreach (BoatPassenger passenger in _passengers)
		{
			switch (passenger.state)
			{
				case BoatPassenger.State.AtStart:
					startList.Add(passenger);
					break;
				case BoatPassenger.State.AtDestination:
					destinationList.Add(passenger);
					break;
				case BoatPassenger.State.OnBoat:
					boatList.Add(passenger);
					if (_boat.atDestination)
						destinationList.Add(passenger);
					else
						startList.Add(passenger);
					break;
			}
		}

		// Check for specific puzzle victory/failure conditions
		if (puzzleType == PuzzleType.WolfGoatCabbage)
		{
			// Pick group to check for failure conditions
			bool manAtStart = false;
			foreach (BoatPassenger passenger in startList)
			{
				if (passenger.type == BoatPassenger.PassengerType.Man)
				{
					manAtStart = true;
					break;
				}
			}

			// The man guards the bank he is on, so only the other bank is checked; with no man at
			// the start, the start bank is the one checked.
			List<BoatPassenger> checkList = (manAtStart ? destinationList : startList);

			// Check for fail conditions
			bool wolfFound = false, goatFound = false, cabbageFound = false;
			foreach (BoatPassenger passenger in checkList)
			{
				switch (passenger.type)
				{
					case BoatPassenger.PassengerType.Wolf:
						wolfFound = true;
						break;
					case BoatPassenger.PassengerType.Goat:
						goatFound = true;
						break;
					case BoatPassenger.PassengerType.Cabbage:
						cabbageFound = true;
						break;
				}
			}

			bool failed = false;
			// Wolf with goat, or goat with cabbage, on the unguarded bank fails; wolf with cabbage
			// is allowed.
			if (wolfFound && goatFound)
				failed = true;
			if (goatFound && cabbageFound)
				failed = true;
			
			if (failed)
			{
				// Puzzle has failed
				queueLevelFailed(2f, true);
				_finished = true;
				return;
			}

			// Check for victory conditions
			if (startList.Count == 0 && boatList.Count == 0)
			{
				// Puzzle has been solved
				_finished = true;
				// A win needs nobody left at the start and nobody aboard, so the last passenger
				// must step off at the destination.
				queueLevelComplete(2f);
			}
		}
		else if (puzzleType == PuzzleType.CannibalsMissionaries)
		{
			// Count cannibals and missionaries on each side
			int cannibalAtStartCount = 0;
			int missionaryAtStartCount = 0;
			foreach (BoatPassenger passenger in startList)
			{
				if (passenger.type == BoatPassenger.PassengerType.Cannibal)
					cannibalAtStartCount++;
				if (passenger.type == BoatPassenger.PassengerType.Missionary)
					missionaryAtStartCount++;
			}

			int cannibalAtDestinationCount = 0;
			int missionaryAtDestinationCount = 0;
			foreach (BoatPassenger passenger in destinationList)
			{
				if (passenger.type == BoatPassenger.PassengerType.Cannibal)
					cannibalAtDestinationCount++;
				if (passenger.type == BoatPassenger.PassengerType.Missionary)
					missionaryAtDestinationCount++;
			}

			// Check for failure conditions
			bool failed = false;
			// A bank fails when its cannibals outnumber its missionaries, but only if it has at
			// least one missionary; for example, 2 cannibals and 1 missionary fails, while 3
			// cannibals and 0 missionaries does not.
			if (missionaryAtStartCount > 0 && cannibalAtStartCount > missionaryAtStartCount)
				failed = true;
			if (missionaryAtDestinationCount > 0 && cannibalAtDestinationCount > missionaryAtDestinationCount)
				failed = true;

			if (failed)
			{
				// Puzzle has failed
				queueLevelFailed(2f, true);
				_finished = true;
				return;
			}

			// Check for victory conditions
			if (startList.Count == 0 && boatList.Count == 0)
			{
				// Puzzle has been solved
				_finished = true;
				queueLevelComplete(2f);
			}
		}
		else if (puzzleType == PuzzleType.CentaursMinotaurs)
		{
			// Check for victory conditions
			if (startList.Count == 0 && boatList.Count == 0)
			{
				// Puzzle has been solved
				_finished = true;
				// This type has no fail rule here; only the win state is checked.
				queueLevelComplete(2f);
			}
		}
		else if (puzzleType == PuzzleType.JealousHusbands)
		{
			// Separate lists per gender & side of bank
			List<BoatPassenger> manStartList = new List<BoatPassenger>();
			List<BoatPassenger> womanStartList = new List<BoatPassenger>();
			foreach (BoatPassenger passenger in startList)
			{
				// Man01 to Man05 count as men, and every other type on a bank is treated as a
				// woman.
				bool isMan = passenger.type == BoatPassenger.PassengerType.Man01 ||
							passenger.type == BoatPassenger.PassengerType.Man02 ||
							passenger.type == BoatPassenger.PassengerType.Man03 ||
							passenger.type == BoatPassenger.PassengerType.Man04 ||
							passenger.type == BoatPassenger.PassengerType.Man05;

				if (isMan)
					manStartList.Add(passenger);
				else
					womanStartList.Add(passenger);
			}

			List<BoatPassenger> manDestinationList = new List<BoatPassenger>();
			List<BoatPassenger> womanDestinationList = new List<BoatPassenger>();
			foreach (BoatPassenger passenger in destinationList)
			{
				bool isMan = passenger.type == BoatPassenger.PassengerType.Man01 ||
							passenger.type == BoatPassenger.PassengerType.Man02 ||
							passenger.type == BoatPassenger.PassengerType.Man03 ||
							passenger.type == BoatPassenger.PassengerType.Man04 ||
							passenger.type == BoatPassenger.PassengerType.Man05;

				if (isMan)
					manDestinationList.Add(passenger);
				else
					womanDestinationList.Add(passenger);
			}

			// Only check for unattended women while the men are split across both banks
			if (manStartList.Count != 5 && manDestinationList.Count != 5)
			{
				// Figure out who defends the women on each side of the river
				bool failed = false;
				// Pairs each woman type with her husband's type, so a woman is checked only
				// against her own husband and not against men in general.
				List<KeyValuePair<BoatPassenger.PassengerType, BoatPassenger.PassengerType>> womenToMenAssociation = new List<KeyValuePair<BoatPassenger.PassengerType, BoatPassenger.PassengerType>>();
				womenToMenAssociation.Add( new KeyValuePair<BoatPassenger.PassengerType, BoatPassenger.PassengerType>(BoatPassenger.PassengerType.Woman01, BoatPassenger.PassengerType.Man01) );
				womenToMenAssociation.Add( new KeyValuePair<BoatPassenger.PassengerType, BoatPassenger.PassengerType>(BoatPassenger.PassengerType.Woman02, BoatPassenger.PassengerType.Man02) );
				womenToMenAssociation.Add( new KeyValuePair<BoatPassenger.PassengerType, BoatPassenger.PassengerType>(BoatPassenger.PassengerType.Woman03, BoatPassenger.PassengerType.Man03) );
				womenToMenAssociation.Add( new KeyValuePair<BoatPassenger.PassengerType, BoatPassenger.PassengerType>(BoatPassenger.PassengerType.Woman04, BoatPassenger.PassengerType.Man04) );
				womenToMenAssociation.Add( new KeyValuePair<BoatPassenger.PassengerType, BoatPassenger.PassengerType>(BoatPassenger.PassengerType.Woman05, BoatPassenger.PassengerType.Man05) );

				// Check for unattended women on start side
				foreach (BoatPassenger woman in womanStartList)
				{
					// Looks up this woman's husband type, then fails if no passenger of that type
					// is among the men on the start bank.
					BoatPassenger.PassengerType manForWoman = womenToMenAssociation.Find((KeyValuePair<BoatPassenger.PassengerType, BoatPassenger.PassengerType> p) => { return p.Key == woman.type; }).Value;
					bool shouldFail = (manStartList.Find((BoatPassenger p) => { return p.type == manForWoman; }) == null);
					if (shouldFail)
						failed = true;
				}

				// Check for unattended women on destination side
				foreach (BoatPassenger woman in womanDestinationList)
				{
					// Same test for the destination bank; with men split 3 and 2, for example, any
					// woman whose husband is on the other bank fails.
					BoatPassenger.PassengerType manForWoman = womenToMenAssociation.Find((KeyValuePair<BoatPassenger.PassengerType, BoatPassenger.PassengerType> p) => { return p.Key == woman.type; }).Value;
					bool shouldFail = (manDestinationList.Find((BoatPassenger p) => { return p.type == manForWoman; }) == null);
					if (shouldFail)
						failed = true;
				}

				if (failed)
				{
					// Puzzle has failed
					queueLevelFailed(2f, true);
					_finished = true;
				}
			}

			// Optionally limit the number of river trips
			if (_tripCount > 11)
			{
				// _tripCount rises at departure, but this check only runs once the boat has
				// stopped, so the twelfth crossing fails when the boat arrives.
				queueLevelFailed(2f, true);
				_finished = true;
				return;
			}

			// Check for solution state
			if (startList.Count == 0 && boatList.Count == 0)
			{
				_finished = true;
				queueLevelComplete(2f);
			}
		}
	}

	/// <summary>
	/// Starts from the boat's total size, subtracts the size of each occupied seat, and compares
	/// what is left with the passenger's size; for example, size 2 with one occupied size-1 seat
	/// leaves 1, so a size-1 passenger fits and a size-2 passenger does not.
	/// </summary>
	bool checkBoatForSpace(int size)
	{
		int remainingSize = _boat.size;
		foreach (BoatSeat seat in _boat.seats)
		{
			if (seat.occupant != null)
				remainingSize -= seat.size;
		}

		return (remainingSize >= size);
	}

	/// <summary>
	/// Seats the passenger in the first empty seat of exactly their size, parents them to that seat
	/// at its origin and plays the boarding clip; if no seat matches, nothing changes.
	/// </summary>
	void boardPassenger(BoatPassenger passenger)
	{
		foreach (BoatSeat seat in _boat.seats)
		{
			if (seat.occupant == null && seat.size == passenger.size)
			{
				// Place passenger at this seat
				seat.occupant = passenger;
				passenger.state = BoatPassenger.State.OnBoat;

				passenger.transform.parent = seat.transform;
				passenger.transform.localPosition = Vector3.zero;
				passenger.transform.localScale = passenger.transform.localScale;

				// Play enter onto boat sound
				if (passenger.boatEnter)
					audio.PlayOneShot(passenger.boatEnter);

				break;
			}
		}
	}
}
