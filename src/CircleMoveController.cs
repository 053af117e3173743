using UnityEngine;

/// <summary>
/// Walks the object round its circle by turning the MoveInACircleAround beside it.
/// </summary>
public class CircleMoveController : MonoBehaviour
{
	// Radians a second.
	public float speed = 1.0f;

	public void Rotate(float direction)
	{
		GetComponent<MoveInACircleAround>().degress += direction * speed * Time.deltaTime;
	}
}
