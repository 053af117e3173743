/*
 * Holds the level's ball counts behind the static `instance`. On each frame where `nrOfMagicBalls`
 * has reached `MaxMagicBalls`, it disables the player's scripts, stops the timer and calls
 * `HUD.instance.Win`.
 */
using UnityEngine;
using System.Collections;

public class LevelMainScript : MonoBehaviour
{
		public int nrOfMagicBalls;
		public int MaxMagicBalls;
		public GameObject player;
		public Timer timer;
		public static LevelMainScript instance;
		private float firstTime;
		public string next_level;

		// Use this for initialization
		void  Start ()
		{
				instance = this;
				// The starting timer value is kept so that `Reset` can restore it.
				firstTime = timer.time;
		}
		
		// Update is called once per frame
		void  Update ()
		{
				if (nrOfMagicBalls >= MaxMagicBalls) {
						foreach (var script in player.GetComponents<MonoBehaviour>()) {
								if (script.GetType () != typeof(Camera)) {
										script.enabled = false;
								}					
						}
						timer.Stop ();
						HUD.instance.Win ();
				}
		}

		public IEnumerator DestroyMagicBall (float t)
		{
				// The count rises only after the delay, such as the pickup's particle lifetime
				// that `MagicBall` sends.
				yield return new WaitForSeconds (t);
				nrOfMagicBalls++;
		}

		public void  Reset ()
		{
				timer.time = firstTime;
				timer.ReStart ();
				nrOfMagicBalls = 0;
		}
}
