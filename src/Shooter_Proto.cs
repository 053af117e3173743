using UnityEngine;

/// <summary>
/// Fires a copy of the bullet prefab from the object along its forward.
/// </summary>
public class Shooter_Proto : MonoBehaviour
{
	public GameObject bullet;
	public float speed = 30.0f;

	public void Shoot()
	{
		GameObject shot = (GameObject)Instantiate(bullet, transform.position, transform.rotation);
		shot.tag = "Bullet";
		shot.rigidbody.velocity = transform.forward * speed;
	}
}
