using UnityEngine;

/// <summary>
/// On the match camera: while not locked it turns the camera smoothly toward the ball.
/// </summary>
public class SmoothLookAtChampionship : MonoBehaviour {

	public bool isLocked = true;
	public float damping = 6f;

	void LateUpdate () {
		if (isLocked || Ball.instance == null)
			return;

		Vector3 dir = Ball.instance.transform.position - transform.position;
		float flat = Mathf.Sqrt(dir.x * dir.x + dir.z * dir.z);
		// Positive x turns the camera down, as in the 10 degrees the match sets at each kick.
		Vector3 look = new Vector3(Mathf.Atan2(-dir.y, flat), Mathf.Atan2(dir.x, dir.z), 0) * Mathf.Rad2Deg;
		Vector3 cur = transform.eulerAngles;
		float t = Time.deltaTime * damping;
		transform.eulerAngles = new Vector3(Mathf.LerpAngle(cur.x, look.x, t), Mathf.LerpAngle(cur.y, look.y, t), cur.z);
	}
}
