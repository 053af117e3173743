using UnityEngine;

/// <summary>
/// The final level's player: a tap fires the cannon, since the HUD's buttons are hidden there.
/// </summary>
public class theFinalPlayer : MonoBehaviour
{
	public static theFinalPlayer instance;
	public Shooter_Proto shooter;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if (Input.GetButtonDown("Fire1"))
			shooter.Shoot();
	}
}
