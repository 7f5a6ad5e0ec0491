/*
 * Captures the first collider to enter its trigger, makes that body kinematic and pins it to this
 * object's position on every physics step; later entries are ignored.
 */
using UnityEngine;

public class SpiralTarget : MonoBehaviour {
    void Start() {
    
    }

    GameObject enteredObj;

    void FixedUpdate() {
        if(enteredObj) {
            enteredObj.transform.position = transform.position;
        }
    }

    void OnTriggerEnter(Collider otherObj) {
        if(enteredObj != null || otherObj == null)
            return;
    
        Debug.Log("REACHED THE END!");
        enteredObj = otherObj.gameObject;
        enteredObj.rigidbody.isKinematic = true;
        enteredObj.transform.position = transform.position;
    }
}
