/*
 * Fetches text from a fixed web address when the object starts and shows it in a UI Text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class LoadText : MonoBehaviour {

    string url = "http://game-server.example/server/UEFA2016/display.php";

    public Text tf;

	// Use this for initialization
	IEnumerator Start () {

        WWW www = new WWW(url);
        // Start runs as a coroutine, so yielding the request suspends it until the download
        // finishes without blocking frames.
        yield return www;

        tf.text = www.text;
        // Releases the request once its text has been copied into the label.
        www.Dispose();
	}
}
