using UnityEngine;

/// <summary>
/// Names the object that this one belongs to.
/// </summary>
public class DependsTo : MonoBehaviour
{
	public GameObject o;
}
