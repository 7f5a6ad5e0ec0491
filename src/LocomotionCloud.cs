/*
 * Drifts an object sideways inside a box of local coordinates. Start picks a random speed and a
 * random position inside the box. Update moves it along x each frame, and once x leaves [minX,
 * maxX] it respawns at one edge, facing its new direction.
 */
using UnityEngine;

public class LocomotionCloud : MonoBehaviour {
			public float minX;
			public float maxX;
			public float minY;
			public float maxY;
			public float minZ;
			public float maxZ;
			private float speed;
			public int direction  = 1 ;
			public float minSpeed  = 1 ;
			
			public float maxSpeed  = 1 ;
			// Use this for initialization
			void  Start (){
				speed = Random.Range (minSpeed, maxSpeed);
				Vector3 pos  = transform.localPosition ;
				pos.x = Random.Range (minX, maxX);
				pos.y = Random.Range (minY, maxY);
				pos.z = Random.Range (minZ, maxZ);
				transform.localPosition = pos;
				
				Vector3 scale  = transform.localScale ;
				// The sign of the x scale follows direction, so the object is mirrored when
				// direction is -1.
				scale.x = Mathf.Abs (scale.x) * direction;
				transform.localScale = scale;
			}
			
			// Update is called once per frame
			void  Update (){
				Vector3 pos  = transform.localPosition ;
				pos.x += direction * Time.deltaTime * speed;
				transform.localPosition = pos;
				
				if (pos.x > maxX || pos.x < minX) {
					RandomiseFromEdge ();
				}
			}
			
			void  RandomiseFromEdge (){
				Vector3 pos  = transform.localPosition ;
				// A coin flip: about half the time direction is negated, otherwise it is kept.
				direction *= (Random.Range (0f, 1f) > 0.5f)?-1:1;
				// A leftward mover restarts at maxX and a rightward one at minX, so it crosses the
				// whole box again.
				if (direction < 0) {	// left
					pos.x = maxX;
					pos.y = Random.Range (minY, maxY);
					pos.z = Random.Range (minZ, maxZ);
				}
				else {			//right
					pos.x = minX;
					pos.y = Random.Range (minY, maxY);
					pos.z = Random.Range (minZ, maxZ);
				}
				transform.localPosition = pos;
				Vector3 scale  = transform.localScale ;
				scale.x = Mathf.Abs (scale.x) * direction;
				transform.localScale = scale;
			}
		}
