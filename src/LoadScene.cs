using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour
{

		//Variables
		public string Name;
		public bool isLoadingScreen;
		public float waitTime = 0.5f;

		// Use this for initialization
		IEnumerator Start ()
		{
				yield return new WaitForEndOfFrame ();
				yield return new WaitForSeconds (waitTime);
				//Do this is the object is part of the loading screen
				if (isLoadingScreen) {
						//Do this on android with a Stanza II and lower graphics cards
						if (Application.platform == RuntimePlatform.Android && SystemInfo.graphicsMemorySize <= 64) {
								//Check if Hi or low res
								if (Screen.width <= 960) {
										Screen.SetResolution (320, 480, true);
								} else {
										Screen.SetResolution (1024, 768, true);
								}
				
								//set the settings
								if (PlayerPrefs.HasKey ("Settings")) {
										// On low-memory Android devices the saved settings are
										// forced to the lowest quality, but only if settings were
										// saved before.
										Settings.quality = 0;
										Settings.more_effects = false;
										Settings.volume = 0.9f;
										Settings.SaveSettings ();
										Settings.apply ();
								}
						}
				}
				//load the new scine immediatly
				Application.LoadLevel (Name);
				// The object is marked DontDestroyOnLoad by the menu, so it has to remove itself
				// once its load has started.
				Destroy (this.gameObject);
		}
	
		// Update is called once per frame
		void  Update ()
		{
	
		}
}
