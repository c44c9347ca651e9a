using UnityEngine;

/// <summary>
/// Snaps a horizontal list: SetSnapItem moves the content so that child n is in view.
/// </summary>
public class ScrollRectSnap : MonoBehaviour {

	public Transform content;

	public void SetSnapItem (int n) {
		Vector3 p = content.localPosition;
		p.x = -content.GetChild(n).localPosition.x;
		content.localPosition = p;
	}
}
