/*
 * Starts the object as a kinematic trigger with a box collider twice its size on
 * "IntelligentCollisionLayer". The first non-static collider entering or leaving switches it once
 * to a solid, non-kinematic body at its original size on the Default layer.
 */
using UnityEngine;

public class IntelligentPhysicsControl : MonoBehaviour {
	private bool physics_mode;
	private bool t;
	
	void Start () {
		gameObject.GetComponent<BoxCollider>().isTrigger = true;
		gameObject.GetComponent<BoxCollider>().size = gameObject.GetComponent<BoxCollider>().size*2;
		physics_mode = false;
		t = true;
		rigidbody.isKinematic = true;
		gameObject.layer = LayerMask.NameToLayer("IntelligentCollisionLayer");
	}
	
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider o) {
		// physics_mode makes the switch happen once; halving undoes Start's doubling, so a size of
		// 1 becomes 2, then 1 again.
		if(!o.gameObject.isStatic && t && (!physics_mode)) {
			collider.isTrigger = false;
			gameObject.GetComponent<BoxCollider>().size = gameObject.GetComponent<BoxCollider>().size/2;
			physics_mode = true;
			rigidbody.isKinematic = false;
			gameObject.layer = LayerMask.NameToLayer("Default");
		}
	}
	
	void OnTriggerExit (Collider o) {
		if(!o.gameObject.isStatic && t && (!physics_mode)) {
			collider.isTrigger = false;
			gameObject.GetComponent<BoxCollider>().size = gameObject.GetComponent<BoxCollider>().size/2;
			physics_mode = true;
			rigidbody.isKinematic = false;
			gameObject.layer = LayerMask.NameToLayer("Default");
		}
	}
}
