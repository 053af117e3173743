using UnityEngine;

/// <summary>
/// Plays the named effect resource where this object stands.
/// </summary>
public class EffectController : MonoBehaviour
{
	public static EffectController main;

	void Awake()
	{
		main = this;
	}

	public void PlayEffect(string name)
	{
		Instantiate(Resources.Load(name), transform.position, transform.rotation);
	}
}
