using UnityEngine;

/// <summary>
/// Moves the object down under gravity while no downward ray finds ground close enough, otherwise
/// shifts it along the slope between the side probes.
/// </summary>
public class Gravity : MonoBehaviour {

public float precision;



	// Use this for initialization
	void Start () 
	{
	
		
		
	}
	
	
	
	void FixedUpdate () 
	{
		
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
		// Vector from the higher of the two x-side probes down to the lower one, so its y is never
		// positive.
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
		// A distance of 0 means the ray hit nothing, so only real hits count as ground.
		if( h.distance <= collider.bounds.extents.y+precision && h.distance != 0)
		{
		airborne  = false;
		}
		}
		
		if( airborne )
		{
			// Translate uses local axes, so a rotated object falls along its own axes rather than
			// world down.
			transform.Translate(Physics.gravity*Time.deltaTime);
			
		
			
			
		}
		
		
		
		else
		{
			slope[0].Normalize();
			slope[1].Normalize();
			// A level pair of probes gives y of 0 and leaves the position unchanged on that axis.
			if(slope[0].y != 0)
			{
				// The step is a unit length each second, scaled by the physics tick.
				transform.position +=  new Vector3(slope[0].x,slope[0].y,0)*Time.deltaTime;
			}
			if(slope[1].y != 0)
			{
				transform.position += new Vector3(0,slope[1].y,slope[1].z)*Time.deltaTime;
			}
		}
		
		
	}
	
	
	
}
