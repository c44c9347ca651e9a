/*
 * Plays SoundsController.instance.shtanga each time this object begins a collision.
 */
using UnityEngine;

public class ColliderEnterSound : MonoBehaviour {

	public ColliderEnterSound()
	{
	}

	void OnCollisionEnter( Collision collision ) {
		SoundsController.instance.shtanga.Play();
	}
}
