using UnityEngine;

public class MoveController : MonoBehaviour
{
		public bool activ = false;
		public Vector3 direction;
		
		// Use this for initialization
		void  Start ()
		{
		
		}
	
		// Update is called once per frame
		void  Update ()
		{
				// The object always faces direction and moves one unit per second along it.
				transform.forward = direction;
				transform.Translate (Vector3.forward * Time.deltaTime);
		}
}
