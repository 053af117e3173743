/*
 * Waits 17 seconds, then restores the main menu and destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class Credits : MonoBehaviour
{
	IEnumerator Start()
	{
		yield return new WaitForSeconds(17.0f);
		MainMenu.instance.Restore();	
		Destroy(gameObject);
	}
}
