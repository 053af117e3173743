/*
 * Plays a scripted story sequence by setting Animator bools and legacy animation clip speeds.
 * ReachTarget1 freezes the camera and character clips for 16 seconds. InBoat starts MoveUp on this
 * object and the boat, then End stores a PlayerPrefs value and loads "loading_switch".
 */
using UnityEngine;
using System.Collections;

public class Story1Controller : MonoBehaviour {

	public Transform boat;
	void Start () { 
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ReachTarget1(){
		GetComponent<Animator> ().SetBool ("idle", true); 
		StartCoroutine ("Targ1");
	}
	/// <summary>
	/// A speed of 0 holds both clips at their current frame, and a speed of 1 resumes them from
	/// that point.
	/// </summary>
	IEnumerator Targ1(){
		Camera.main.animation["story1_cam"].speed = 0;
		animation["story1"].speed = 0;
		yield return new WaitForSeconds (16);
		Camera.main.animation["story1_cam"].speed = 1;
		animation["story1"].speed = 1;
	}
	public void Go(){
		GetComponent<Animator> ().SetBool ("idle", false); 
		GetComponent<Animator> ().SetBool ("jump", false); 
	}
	public void Jump(){
		GetComponent<Animator> ().SetBool ("jump", true); 
	}
	public void InBoat(){
		GetComponent<Animator> ().SetBool ("idle", true); 
		gameObject.AddComponent<MoveUp> ().enabled = true; 
		gameObject.GetComponent<MoveUp> ().speed = -3; 
		boat.gameObject.GetComponent<MoveUp> ().enabled = true; 
		StartCoroutine ("End");

	}
	IEnumerator End(){

		PlayerPrefs.SetString ("AppKeyStore", "protolevel1");
		yield return new WaitForSeconds (2);
		GameObject g = new GameObject ("12345");
		g.AddComponent<LoadScene> ();
		// The object survives Application.LoadLevel, so its LoadScene component still holds the
		// name "tutorial" after "loading_switch" loads.
		GameObject.DontDestroyOnLoad (g);
		g.GetComponent<LoadScene> ().Name = "tutorial";
		Application.LoadLevel ("loading_switch");
	}
}
