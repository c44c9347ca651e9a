using UnityEngine;

/// <summary>
/// country is set in the Inspector; clicks do nothing.
/// </summary>
public class CountryBtn : MonoBehaviour {

	public string country;	

	public CountryBtn()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}

	void OnMouseDown() {
		
	}
}
