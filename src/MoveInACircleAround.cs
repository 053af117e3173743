/*
 * Each frame, the object is placed at `M` plus an offset whose axes are chosen by `direction`. 1
 * gives cos(degress) * radius, 2 gives sin(degress) * radius, 0 keeps the current distance from
 * `M`, and any other value puts the object at `M` on that axis. The default (1, 0, 2) traces a
 * horizontal circle as `degress`, read as radians, changes; `Update` itself never changes
 * `degress`.
 */
using UnityEngine;
public class MoveInACircleAround : MonoBehaviour
{

		public float degress;
		public float radius;
		public Transform M_Transform;
		public Vector3 direction = new Vector3 (1, 0, 2);
		public Vector3 M;
		public bool look_at;

		// Use this for initialization
		void  Start ()
		{
		
				// `M_Transform`'s position is copied only once, so later movement of that
				// transform is not followed.
				if (M_Transform) {
						M = M_Transform.position;
				}
		}
	
		// Update is called once per frame
		void  Update ()
		{
				Vector3 offset = new Vector3 ();
				if (direction.x == 1) {
						offset.x = Mathf.Cos (degress) * radius;	
				}
				if (direction.x == 2) {
						offset.x = Mathf.Sin (degress) * radius;	
				}
				if (direction.x == 0) {
						offset.x = transform.position.x - M.x;
				}
				if (direction.y == 1) {
						offset.y = Mathf.Cos (degress) * radius;	
				}
				if (direction.y == 2) {
						offset.y = Mathf.Sin (degress) * radius;	
				}
				if (direction.y == 0) {
						offset.y = transform.position.y - M.y;
				}
				if (direction.z == 1) {
						offset.z = Mathf.Cos (degress) * radius;	
				}
				if (direction.z == 2) {
						offset.z = Mathf.Sin (degress) * radius;	
				}
				if (direction.z == 0) {
						offset.z = transform.position.z - M.z;
				}
		
		
				transform.position = M + offset;
				if (look_at) {
						transform.LookAt (M);
				}
		}

}
