/*
 * Plays the "hit" animation and kick sound on every collision.
 */
using UnityEngine;

public class Defender : MonoBehaviour {

	public Animator animator;

	void OnCollisionEnter(Collision collision) {
		animator.Play("hit");

		SoundsController.instance.kick.Play();
	}
}
