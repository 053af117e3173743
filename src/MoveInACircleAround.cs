using UnityEngine;
/// <summary>
/// Places the object on a circle of the given radius around M, using the angle in degress as
/// radians.
/// </summary>
public class MoveInACircleAround : MonoBehaviour
{

		public float degress;
		public float radius;
		public Transform M_Transform;
		/// <summary>
		/// Each component chooses an axis: 1 uses cosine, 2 uses sine, 0 keeps the object's current
		/// offset from M on that axis; (1,0,2) circles in the x and z plane.
		/// </summary>
		public Vector3 direction = new Vector3 (1, 0, 2);
		public Vector3 M;
		public bool look_at;

		// Use this for initialization
		void  Start ()
		{
		
				// A set M_Transform replaces M with its position once at start; later moves of
				// that transform are not followed.
				if (M_Transform) {
						M = M_Transform.position;
				}
		}
	
		// Update is called once per frame
		void  Update ()
		{
				Vector3 temp = new Vector3 ();
				if (direction.x == 1) {
						temp.x = Mathf.Cos (degress) * radius;	
				}
				if (direction.x == 2) {
						temp.x = Mathf.Sin (degress) * radius;	
				}
				if (direction.x == 0) {
						temp.x = transform.position.x - M.x;
				}
				if (direction.y == 1) {
						temp.y = Mathf.Cos (degress) * radius;	
				}
				if (direction.y == 2) {
						temp.y = Mathf.Sin (degress) * radius;	
				}
				if (direction.y == 0) {
						temp.y = transform.position.y - M.y;
				}
				if (direction.z == 1) {
						temp.z = Mathf.Cos (degress) * radius;	
				}
				if (direction.z == 2) {
						temp.z = Mathf.Sin (degress) * radius;	
				}
				if (direction.z == 0) {
						temp.z = transform.position.z - M.z;
				}
		
		
				transform.position = M + temp;
				if (look_at) {
						transform.LookAt (M);
				}
		}

}
