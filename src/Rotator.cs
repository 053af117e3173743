using UnityEngine;

/// <summary>
/// Pitches the object round its own x axis: -1 up, 1 down.
/// </summary>
public class Rotator : MonoBehaviour
{
	// Degrees a second.
	public float speed = 30.0f;

	public void Rotate(float direction)
	{
		transform.Rotate(Vector3.right * direction * speed * Time.deltaTime);
	}
}
