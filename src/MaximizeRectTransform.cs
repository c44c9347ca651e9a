using UnityEngine;

/// <summary>
/// Remembers where its object started; ResetPosition puts it back there.
/// </summary>
public class MaximizeRectTransform : MonoBehaviour {

	private Vector3 startPosition;

	void Awake () {
		startPosition = transform.localPosition;
	}

	public void ResetPosition () {
		transform.localPosition = startPosition;
	}
}
