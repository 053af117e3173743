using UnityEngine;

public class StoryChar1 : MonoBehaviour {

	void Start () {
		// Puts the character in the idle state before its first frame.
		GetComponent<Animator>().SetBool("idle", true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
