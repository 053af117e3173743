using UnityEngine;

/// <summary>
/// Moves the object along its own up axis while enabled.
/// </summary>
public class MoveUp : MonoBehaviour
{
	public float speed = 1.0f;

	void Update()
	{
		transform.Translate(Vector3.up * speed * Time.deltaTime);
	}
}
