using UnityEngine;

/// <summary>
/// Counts time down while active.
/// </summary>
public class Timer : MonoBehaviour
{
	public float time = 120.0f;
	public bool active = true;

	void Update()
	{
		if (active)
			time -= Time.deltaTime;
	}

	public void Stop()
	{
		active = false;
	}

	public void ReStart()
	{
		active = true;
	}
}
