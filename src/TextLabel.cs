using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A label in the match scene; SetText puts the text on the Text beside it.
/// </summary>
public class TextLabel : MonoBehaviour {

	public void SetText(string text) {
		GetComponent<Text>().text = text;
	}
}
