using UnityEngine;

public class ArcadeScoreZone : MonoBehaviour {

	public bool Hit;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hit stays true once any collider enters; nothing here clears it.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		Hit = true;
	}
}
