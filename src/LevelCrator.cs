/*
 * Scatters randomly chosen objects and hinges on a circle of `radius` around this transform, and
 * each kept placement spawns a `MagicBall` and raises `LevelMainScript.instance.MaxMagicBalls`.
 * `Update` builds the layout once after 1.1 seconds, or whenever `redo` has set `redoing`,
 * reseeding `Random` from `seed` so the same seed gives the same sequence of choices. After
 * placing, it deactivates overlapping objects, moves balls out of objects and drops balls whose
 * linked object is inactive. Between 2 and 2.2 seconds it sets rigidbody velocities to gravity and
 * sets `pushed`, which stops `OnGUI` drawing the full-screen loading texture.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelCrator : MonoBehaviour
{
		public float radius;
		public GameObject[] objects;
		public GameObject hinge;
		public MagicBall magicballproto;
		public int maxObjCount;
		public float HingesDampen = 3;
		private  List<GameObject> magicBalls = new List<GameObject>();
		public List<GameObject> objs;
		private bool pushed;
		public Texture loading_Texture;
		// Use this for initialization
		void  Start ()
		{
				// A seed of 0 counts as unset, so the current `Random.seed` is stored and every
				// later build reuses it.
				if (seed == 0) {
						seed = Random.seed;
				}
		}
		
		// Update is called once per frame
		private bool redoing = false;
		public int seed;
		private bool built;
		void  Update ()
		{
				// Runs once after 1.1 seconds, when built becomes true, or again on any frame while
				// redoing is set.
				if (Time.timeSinceLevelLoad > 1.1f && !built || redoing) {
						Random.seed = seed;
						LevelMainScript.instance.MaxMagicBalls = 0;
						objs = new List<GameObject> ();
						// For example, maxObjCount 10 gives a half of 5 plus (int)(Random.value *
						// 5), so 5 to 10 placements.
						int objCount = maxObjCount / 2;
						objCount = (int)(Random.value * objCount) + objCount;
						// `objs[i]` is the object added in this pass. This holds because each pass
						// adds one entry, and the paired case adds two and steps `i` past the
						// second.
						for(int i = 0; i < objCount; i++) {
								// The index is Random.value scaled to Length - 1 and rounded, so
								// the end entries are half as likely. With 3 objects, a value
								// below 0.25 picks 0, 0.25 to 0.75 picks 1, and anything above
								// picks 2.
								GameObject go = objects [Mathf.RoundToInt (Random.value * (objects.Length - 1))];
								// `w` is 0 to 3: 0 places one object with a ball, 1 places a
								// rotated pair sharing a ball, and 2 or 3 place a hinge, so about
								// half the placements are hinges.
								int w = (int)(Random.value * 4);
								if (w < 2) {
										bool free = false;
										// The cosine and sine share one random angle, so the point
										// lies on the circle.
										float angle = Random.value * Mathf.PI * 2;
										objs.Add ((GameObject)Instantiate (go, transform.position + new Vector3 (radius * Mathf.Cos (angle), go.collider.bounds.size.y / 2, radius * Mathf.Sin (angle)), Quaternion.Euler (0, Random.value * 360, 0)));
										// Forward is the horizontal direction from the centre to
										// the object, so the object faces outward and -forward
										// points back toward the centre.
										objs [i].transform.forward = new Vector3 ((objs [i].transform.position - transform.position).x, 0, (objs [i].transform.position - transform.position).z);
										print (go.collider.bounds.size.y);
										// An overlap with an earlier object ends the check with free
										// false; otherwise the new object itself, last in the list,
										// leaves free true.
										foreach (GameObject x in objs) {
												if (x.collider.bounds.Intersects (objs [i].collider.bounds) && x != objs [i]) {
														free = false;
														objs [i].SetActive (false);
														break;
												} else {
														free = true;
												}
										}
										if (free) {
												objs [i].transform.parent = transform;
												if (w == 0) {
														// The ball starts half the object's height behind
														// it, toward the centre. Its height is then replaced
														// by this transform's y plus 5 plus the sphere
														// radius.
														MagicBall mb = (MagicBall)Instantiate (magicballproto, objs [i].transform.position + objs [i].transform.forward * -(objs [i].collider.bounds.size.y / 2), magicballproto.transform.rotation);
														mb.transform.position = new Vector3 (mb.transform.position.x, transform.position.y + 5, mb.transform.position.z);
														mb.level_Manager = LevelMainScript.instance.gameObject;
														mb.transform.parent = transform;
														mb.transform.position += new Vector3 (0, magicballproto.GetComponent<SphereCollider>().radius, 0);
														// `DependsTo` links the ball to its object so the
														// final pass can drop the ball if that object gets
														// deactivated.
														mb.gameObject.AddComponent<DependsTo>().o = objs [i];
														magicBalls.Add (mb.gameObject);
														objs [i].collider.enabled = true;
														LevelMainScript.instance.MaxMagicBalls++;
												} else {
														objs [i].transform.Rotate (Vector3.up * 90);
														// The copy goes one collider height ahead along the
														// rotated forward, and the ball sits halfway between
														// the pair; it is raised by two sphere radii here
														// but by one in the single case.
														objs.Add ((GameObject)Instantiate (go, objs [i].transform.position + objs [i].transform.forward * objs [i].GetComponent<Collider>().bounds.size.y, objs [i].transform.rotation));
														objs [i].collider.enabled = true;
														objs [i + 1].collider.enabled = true;
														objs [i + 1].transform.parent = transform;
														MagicBall mb = (MagicBall)Instantiate (magicballproto, objs [i].transform.position + objs [i].transform.forward * objs [i].GetComponent<Collider>().bounds.size.y / 2, objs [i].transform.rotation);
														mb.transform.position = new Vector3 (mb.transform.position.x, transform.position.y + 5, mb.transform.position.z);
														mb.level_Manager = LevelMainScript.instance.gameObject;
														mb.transform.parent = transform;
														mb.transform.position += new Vector3 (0, magicballproto.GetComponent<SphereCollider>().radius, 0);
														mb.transform.position += new Vector3 (0, magicballproto.GetComponent<SphereCollider>().radius, 0);
														mb.gameObject.AddComponent<DependsTo>().o = objs [i];
														magicBalls.Add (mb.gameObject);
														LevelMainScript.instance.MaxMagicBalls++;		
														// `objCount++` together with `i++` leaves the number
														// of random placements unchanged while the copy
														// takes index i + 1.
														objCount++;		
														i++;
												}
										}
								} else {
										bool free = false;
										float angle = Random.value * Mathf.PI * 2;
										// The height is half the hinge collider's y size times its
										// local y scale, minus `HingesDampen`.
										objs.Add ((GameObject)Instantiate (hinge, transform.position + new Vector3 (radius * Mathf.Cos (angle), hinge.collider.bounds.size.y / 2 * hinge.transform.localScale.y - HingesDampen, radius * Mathf.Sin (angle)), Quaternion.Euler (0, Random.value * 360, 0)));
										foreach (GameObject x in objs) {
												if (x.collider.bounds.Intersects (objs [i].collider.bounds) && x != objs [i]) {
														free = false;
														objs [i].SetActive (false);
														break;
												} else {
														free = true;
												}
										}
										if (free) {
					
												objs [i].transform.parent = transform;
												MagicBall mb = (MagicBall)Instantiate (magicballproto, objs [i].transform.position, magicballproto.transform.rotation);
												mb.transform.position = new Vector3 (mb.transform.position.x, transform.position.y + 5, mb.transform.position.z);
												mb.level_Manager = LevelMainScript.instance.gameObject;
												mb.transform.parent = transform;
												mb.transform.position += new Vector3 (0, magicballproto.GetComponent<SphereCollider>().radius, 0);
												mb.transform.position += new Vector3 (0, magicballproto.GetComponent<SphereCollider>().radius, 0);
												mb.gameObject.AddComponent<DependsTo>().o = objs [i];
												magicBalls.Add (mb.gameObject);
												LevelMainScript.instance.MaxMagicBalls++;
										}
								}
						}
						redoing = false;
						// Each still-active object that overlaps `go` is deactivated, so the
						// earlier entry in `objs` survives an overlap; `go` is tested even if it
						// is itself inactive.
						foreach (GameObject go in objs) {
								foreach (GameObject go1 in objs) {
										if (go1.activeInHierarchy && go != go1) {
												if (go.collider.bounds.Intersects (go1.collider.bounds)) {
														go1.SetActive (false);
												}	
										}
								}
								// `Instantiate` names clones with a (Clone) suffix, which is
								// stripped here to recognise hinges. Their colliders are switched
								// off only after that object's own overlap check.
								if (go.name.Replace ("(Clone)", string.Empty) == hinge.name) {
										go.collider.enabled = false;
								}
						}
						// `built` stays true, so the time condition does not fire again; only
						// `redo` starts another build.
						built = true;
						foreach (GameObject go in magicBalls) {
								foreach (GameObject go1 in objs) {
										if (go.collider.bounds.Intersects (go1.collider.bounds)) {
												// A ball that overlaps an object is moved to that
												// object's position, offset by 1.5 times its x and z
												// extents, and it takes the object's height.
												go.transform.position = go1.transform.position + new Vector3 (go1.collider.bounds.extents.x * 1.5f, 0, go1.collider.bounds.extents.z * 1.5f);
										}
								}
								// Balls whose object was deactivated are hidden and taken off the
								// count, so the win threshold matches the balls left. Kept balls
								// lose their `DependsTo`.
								if (!go.GetComponent<DependsTo>().o.activeInHierarchy) {
										go.SetActive (false);
										LevelMainScript.instance.MaxMagicBalls--;
								} else {
										Destroy (go.GetComponent<DependsTo>());
								}
						}
				}
				// This runs on every frame inside the 0.2-second window. `Physics.gravity` is
				// assigned as the velocity, not added to it.
				if ((Time.timeSinceLevelLoad < 2.2f && Time.timeSinceLevelLoad > 2f) || redoing) {
						foreach (GameObject go in objs) {
								if (go.rigidbody && go.rigidbody.velocity != Physics.gravity) {
										go.rigidbody.velocity = Physics.gravity;			
								}				
						}	
						pushed = true;
				}
		}

		void  OnGUI ()
		{
				// The loading texture covers the whole screen until the push window has run, and
				// again while a rebuild is pending.
				if (!pushed || redoing) {
						GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), loading_Texture);
				}
		}

		/// <summary>
		/// Returns the largest component; for example, (1, 5, 3) gives 5.
		/// </summary>
		float Highest (Vector3 z)
		{
				float t = z.x;
				if (z.y > t)
						t = z.y;
				if (z.z > t)
						t = z.z;
				return t;
		}

		/// <summary>
		/// Sets the flag that makes the next `Update` rebuild with the stored seed and shows the
		/// loading texture, starting again from empty lists.
		/// </summary>
		public void redo ()
		{
				redoing = true;
				magicBalls = new List<GameObject> ();
				objs = new List<GameObject> ();
		}
}
