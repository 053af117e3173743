/*
 * On entering a trigger tagged `wall_tag`, the ball spawns its pickup, messages `level_Manager`
 * with the pickup's particle start lifetime and destroys itself. A collider tagged `bullet_tag`
 * instead spawns the prefab loaded by `explosion_name` from Resources, and that collider's object
 * is destroyed.
 */
using UnityEngine;

public class MagicBall : MonoBehaviour
{
		public string wall_tag;
		public GameObject pick_up;
		public string bullet_tag = "Bullet";
		public string explosion_name = "Burst";
		public GameObject level_Manager;
		// Use this for initialization
		void  Start ()
		{
		
		}
	
		// Update is called once per frame
		void  Update ()
		{
				
		}

		void  OnTriggerEnter (Collider col)
		{
				if (col.tag == wall_tag) {
						Instantiate (pick_up, transform.position, pick_up.transform.rotation);
						level_Manager.SendMessage ("DestroyMagicBall", pick_up.particleSystem.startLifetime);
						Destroy (gameObject);
				}
				if (col.tag == bullet_tag) {
						Instantiate (Resources.Load (explosion_name), col.transform.position, col.transform.rotation);
						Destroy (col.gameObject);
				}
		}
}
