using UnityEngine;

public class LoadSceneOnTouch : MonoBehaviour
{
		public string scene;

		// Use this for initialization
		void  Start ()
		{
		
		}
	
		// Update is called once per frame
		void  Update ()
		{
				// Loads the scene on the first press of Fire1 in any frame.
				if (Input.GetButtonDown ("Fire1")) {
						Application.LoadLevel (scene);
				}
		}
}
