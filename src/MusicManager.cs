using UnityEngine;

public class MusicManager : MonoBehaviour {
	public AudioClip[] pieces;
	public Vector4[] info;
	public bool property1,property2,property3,property4;
	AudioClip clip;
	// Use this for initialization
	void Start () {
	
		// info must have at least as many entries as pieces; a piece whose x is 1 is picked when
		// property1 is set, y with property2, z with property3 and w with property4, and each later
		// match replaces it with chance one half.
		for(int i =0;i<pieces.Length;i++) {
			float r = Random.value;
			if(info[i].x == 1 && property1) {
				if(!clip || r>0.5f)
				clip = pieces[i];
			}
			if(info[i].y == 1 && property2) {
				if(!clip || r>0.5f)
				clip = pieces[i];
			}
			if(info[i].z == 1 && property3) {
				if(!clip || r>0.5f)
				clip = pieces[i];
			}
			if(info[i].w == 1 && property4) {
				if(!clip || r>0.5f)
				clip = pieces[i];
			}
		}
		// Nothing plays when no piece matched.
		if(clip) {
			audio.clip = clip;
			audio.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
