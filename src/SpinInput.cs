using UnityEngine;

/// <summary>
/// Walks the player round the island while the screen is held: the right half one way, the left
/// half the other.
/// </summary>
public class SpinInput : MonoBehaviour
{
	void Update()
	{
		if (Input.GetButton("Fire1"))
			GetComponent<CircleMoveController>().Rotate(Input.mousePosition.x < Screen.width / 2 ? -1.0f : 1.0f);
	}
}
