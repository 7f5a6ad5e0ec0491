using UnityEngine;

/// <summary>
/// Moves a bee on a wandering path in the XY plane. Start picks a base speed between 45 and 65 and
/// a random heading. When 0.25 s pass without a turn or a hit, FixedUpdate changes the direction,
/// re-aims the sprite and picks a new speed up to 20 above the base. OnTriggerEnter bounces the bee
/// off colliders placed beyond ±100 on x or ±80 on y and restarts the 0.25 s wait.
/// </summary>
public class TheBee : MonoBehaviour {
	
	public Vector3 _flightDirection;
	public float _speed;
	private float _originalSpeed;
	float collisonTime;

	
	// Use this for initialization
	private void Start () 
	{
		_originalSpeed = UnityEngine.Random.Range (45.0f, 65.0f);
		transform.rotation = Quaternion.Euler(0, 0 ,UnityEngine.Random.Range(0.0f, 360.0f));
		_flightDirection = transform.TransformDirection(0.0f, 1.0f, 0.0f).normalized;
	}
	
	private void FixedUpdate()
	{
		if(Time.time - collisonTime > 0.25f)
		{
			// Three times in four the heading is nudged by up to 0.75 on each axis; otherwise each
			// axis is scaled by a factor from -1.25 to 1.25, which can reverse it or shrink it
			// before normalising.
			if(UnityEngine.Random.Range(0.0f, 1.0f) <= 0.75f)
			{
				_flightDirection.x += UnityEngine.Random.Range(-0.75f, 0.75f); 
				_flightDirection.y += UnityEngine.Random.Range (-0.75f, 0.75f); 	
			}
			else 
			{
				_flightDirection.x *= UnityEngine.Random.Range(-1.25f, 1.25f); 
				_flightDirection.y *= UnityEngine.Random.Range(-1.25f, 1.25f); 	
			}
			collisonTime = Time.time; 
			_flightDirection.Normalize();
			UpdateRotation ();
			
			_speed = UnityEngine.Random.Range (_originalSpeed, _originalSpeed + 20.0f);
			collisonTime = Time.time; 
		}
		transform.position += _flightDirection * Time.deltaTime * _speed;
	}

	private void UpdateRotation()
	{
		// Vector3.Angle gives an unsigned 0 to 180, and negating it for rightward headings makes a
		// signed z rotation: heading (1,0) gives -90, which turns the sprite's up axis to point
		// right.
		float dif = Vector3.Angle (Vector3.up, _flightDirection.normalized); 
		
		if(_flightDirection.x > 0)
		{
			dif = dif * -1; 
		}
		transform.rotation = Quaternion.Euler(0,0 ,dif);
	}

	private void OnTriggerEnter(Collider other)
	{
		if(other.transform.localPosition.x < -100 || other.transform.localPosition.x > 100)
		{
			// Both bounds are negative, so the factor always reverses that axis.
			_flightDirection.x *= UnityEngine.Random.Range(-0.25f, -1.25f); 
		}
		if(other.transform.localPosition.y > 80 || other.transform.localPosition.y < -80)
		{
			_flightDirection.y *= UnityEngine.Random.Range(-0.25f, -1.25f); 
		}
		_flightDirection.Normalize();
		UpdateRotation ();
		collisonTime = Time.time; 
		
	}
	
}
