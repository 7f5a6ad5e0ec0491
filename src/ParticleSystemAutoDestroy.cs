/*
 * Removes its GameObject once the attached ParticleSystem is no longer alive; without one it does
 * nothing.
 */
using UnityEngine;

public class ParticleSystemAutoDestroy : MonoBehaviour {
	private ParticleSystem ps;
	
	public void Start() {
		
 	ps = GetComponent<ParticleSystem>();
}
	
	public void Update() {
			
		if(ps) {
			if(!ps.IsAlive()) {
				Destroy(gameObject);
			}
		}
	}
	
}
