using UnityEngine;

/// <summary>
/// Scales sizes and positions laid out for a reference screen to the real screen.
/// </summary>
public static class GUISizer
{
	public static float createX(float x, float refWidth)
	{
		return x * Screen.width / refWidth;
	}

	public static float createY(float y, float refHeight)
	{
		return y * Screen.height / refHeight;
	}

	public static Vector2 createSize(float x, float y, float refWidth, float refHeight)
	{
		return new Vector2(createX(x, refWidth), createY(y, refHeight));
	}
}
