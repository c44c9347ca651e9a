using UnityEngine;

public class Ball : MonoBehaviour {

	public static Ball instance;

	// Use this for initialization
	void Awake () {
		// The last Ball to wake overwrites the static reference.
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
