using UnityEngine;

public class FPSDisplayScript : MonoBehaviour {

	private float timeA;
	public int fps;
	public int lastFPS;
	
	public GUIStyle textStyle;
	

	// Use this for initialization
	void Start () {
		timeA = Time.timeSinceLevelLoad;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.timeSinceLevelLoad - timeA <= 1.0f) {
			fps++;
		} else {
			// Counting stops on the frame that crosses one second, so one is added for it; 59
			// counted frames shows 60.
			lastFPS = fps + 1;
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
		}
	}

	void OnGUI() {
		// Fixed pixel position, not adjusted for screen size.
		GUI.Label(new Rect(450, 5, 30, 30), "" + lastFPS, textStyle);
	}
}
