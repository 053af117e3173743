using UnityEngine;

public class GreenpowerRigidbody : MonoBehaviour 
{
public float mass;
public float friction;

	
	
	
	 Vector3 lastValidPosition;

	void Start(){
		lastValidPosition = transform.position;
	}
	
	void Update() 
	{
		// Only checks while the object is still: Gravity off and the move controller inactive.
		if (!GetComponent<Gravity>().enabled)
		{
			
			if(!GetComponent<GravityMoveController>().activ)
			{
			//checking, if there would be an intersection; if so:
			Vector3 scaled_forward = transform.forward;
			scaled_forward.Scale(collider.bounds.extents);
	        // A blocked forward ray restores the last position that had a clear ray.
	        if (Physics.Raycast(transform.position,transform.forward,scaled_forward.magnitude)) {
	            //cancel the last movement, since it made an intersection
	            transform.position = lastValidPosition;
	        } else {
	            lastValidPosition = transform.position;
	        }
			}
		}
	}
}
