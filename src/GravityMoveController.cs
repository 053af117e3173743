using UnityEngine;

/// <summary>
/// Drives a pushed object; while active it takes over from Gravity and is handed back when it
/// stops.
/// </summary>
public class GravityMoveController : MoveController
{
public 	float force;
public 	Vector3 force_vector;
	GreenpowerRigidbody info;
	public float speed_of_calculation = 3;
	
	// Use this for initialization
	void Start () 
	{
		 UpdateData();
		 info = GetComponent<GreenpowerRigidbody>();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if(activ)
		{
			// Gravity is turned off here so the two scripts never move the object in the same
			// frame.
			GetComponent<Gravity>().enabled = false;
			//Generate 5 Vectors
		RaycastHit[] hit = new RaycastHit[5];
		
		
		
		//N
		Physics.Raycast(transform.position , Physics.gravity, out hit[0]);
		//E
		Physics.Raycast(transform.position + new Vector3 (collider.bounds.extents.x,0,0)  , Physics.gravity, out hit[1]);
		//W
		Physics.Raycast(transform.position - new Vector3 (collider.bounds.extents.x,0,0) , Physics.gravity, out hit[2]);
		//S
		Physics.Raycast(transform.position  + new Vector3 (0,0,collider.bounds.extents.z) , Physics.gravity, out hit[3]);
		//S
		Physics.Raycast(transform.position - new Vector3 (0,0,collider.bounds.extents.z)  , Physics.gravity, out hit[4]);
		
		Vector3[] slope = new Vector3[2];
		
		//hängt von hit[1] nach links ab
		if(hit[1].point.y >= hit[2].point.y)
		{
		slope[0] = hit[2].point - hit[1].point;
			
		}
		else
		{
		slope[0] = hit[1].point - hit[2].point;
		}
		
		//hängt von hit[1] nach vorne ab
		if(hit[4].point.y >= hit[3].point.y)
		{
		slope[1] = hit[3].point - hit[4].point;
			
		}
		else
		{
		slope[1] = hit[4].point - hit[3].point;
		}
		
		
		bool airborne  = true;
		
		foreach(RaycastHit h in hit)
		{
		if( h.distance <= collider.bounds.extents.y + 0.01f && h.distance != 0)
		{
		airborne  = false;
		}
		}
			
			if( airborne  )
			{
				// Gravity keeps adding to the push while airborne, so the heading bends downward
				// over time.
				force_vector += Physics.gravity*Time.deltaTime*speed_of_calculation;
				// Setting forward to a zero vector leaves the heading unchanged, which matters
				// once the push has decayed.
				transform.forward = force_vector;
				
			Vector3 vector = force_vector; 
			vector.Normalize();
			Vector3 scaled_vector = vector;
			scaled_vector.Scale(collider.bounds.extents);
			// The ray length is the move direction scaled by the collider extents, e.g. direction
			// (1,0,0) with extents (0.5,1,0.5) gives 0.5.
			if(!Physics.Raycast(transform.position,vector,scaled_vector.magnitude) )
			{
				transform.Translate(Vector3.forward*Time.deltaTime*speed_of_calculation);
			}
			}
			else
			{
				// On ground the vertical part is dropped so sliding stays level.
				force_vector.y = 0;
				// Friction brings x and z towards zero, whichever their sign.
				force_vector.x = Mathf.MoveTowards(force_vector.x, 0, info.friction*Time.deltaTime);
				force_vector.z = Mathf.MoveTowards(force_vector.z, 0, Time.deltaTime*info.friction);
				transform.forward = force_vector;
			Vector3 vector = force_vector; 
			vector.Normalize();
			Vector3 scaled_vector = vector;
			scaled_vector.Scale(collider.bounds.extents);
			RaycastHit h;
			if(Physics.Raycast(transform.position,vector,out h, scaled_vector.magnitude) )
			{
				// Only a hit with a rigidbody lets the move continue; static geometry blocks it.
				if(h.rigidbody)
				{
					transform.Translate(Vector3.forward*Time.deltaTime* speed_of_calculation);
				}
			}
			else
			{
			transform.Translate(Vector3.forward*Time.deltaTime*speed_of_calculation);
			}
			
				// With y cleared above, the slide ends when friction has brought x and z to zero, and
				// the push is reloaded for the next activation.
				if(force_vector.x == 0 && force_vector.y == 0 && force_vector.z == 0)
				{
				activ = false;
				UpdateData();
				}
				
			}
			
		
		}
		else
		{
			GetComponent<Gravity>().enabled = true;
		}
	}
	
	
	public void UpdateData()
	{
		force_vector = direction * force;
	}
}
