/*
 * A puzzle piece that pulls its target position back whenever its rotate anchor passes fixed z and
 * x limits, applied after the base update each frame. setFinishing picks the listed finishing
 * rotation nearest the current yaw and reuses that index for the finishing position. When no index
 * is chosen, finishingPosition falls back to the negated local position of the piece object and
 * finishingRotation falls back to identity.
 */
using UnityEngine;
using System.Collections.Generic;


public class TrickDonkeyPiece : PuzzlePiece
{
	public List<float> finishingRotations;
	public List<Vector3> finishingPositions;
	
	public Transform centerOfScreen;
	
	
	int rotationIndex = -1, positionIndex = -1;
	
	// Update is called once per frame
	void Update () 
	{
		base.Update();
		
		Vector3 tempTargetPosition = _targetPosition;
		
		float xWidth = 2.8f;
		float yWidth = 1.5f;
		
		float width = 4f;
		
		if (rotateAnchor.transform.position.z > xWidth)
		{
			tempTargetPosition.z -= rotateAnchor.transform.position.z - xWidth * 0.9f;
		}
		if (rotateAnchor.transform.position.z < -xWidth)
		{
			tempTargetPosition.z -= rotateAnchor.transform.position.z + xWidth * 0.9f;
		}
		
		if (rotateAnchor.transform.position.x + yWidth > width)
		{
			tempTargetPosition.x -= rotateAnchor.transform.position.x + yWidth - width * 0.9f;
		}
		if (rotateAnchor.transform.position.x + yWidth < -width)
		{
			tempTargetPosition.x-= rotateAnchor.transform.position.x + yWidth + width*0.9f;
		}
		
		_targetPosition = tempTargetPosition;
		
		
	}
	
	public override void setFinishing()
	{
		for(int i = 0; i < finishingRotations.Count ; i++)
		{
			// Once an index is set, including by an earlier call, an entry replaces it only when
			// strictly closer in yaw, so ties keep the current choice.
			if(rotationIndex != -1 )
			{
				if( Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y,finishingRotations[i])) < Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y,finishingRotations[rotationIndex])) ) 
				{
					rotationIndex = i;
					continue;
				}
				else
				{
					continue;
				}
			}
			
			
			rotationIndex = i;
		}
		
		if(rotationIndex >= 0)
			positionIndex = rotationIndex;
	}
	
	public override Vector3 finishingPosition ()
	{
			
		if( positionIndex >=0 )
		{
			return finishingPositions[positionIndex];
		}
		return -pieceObject.transform.localPosition;
	}

	public override Quaternion finishingRotation()
	{
		if(rotationIndex >= 0)
			return Quaternion.Euler(0,finishingRotations[rotationIndex],0);
		
		
		return Quaternion.identity;
	}
}
