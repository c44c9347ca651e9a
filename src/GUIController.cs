/*
 * Switches the screen between menu panels by turning one panel GameObject on and others off, and
 * on start pushes two side anchors out to the left and right edges of the camera view. Each Open
 * method sets the active state of a fixed group of panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIController : MonoBehaviour {
	public GameObject pauseMenu;
	public GameObject gameOverMenu;
	public GameObject actionGameOverMenu;
	public GameObject rateListMenu;
	public GameObject gameMenu;
	// Move items
	public Transform leftSide;
	public Transform rightSide;
	// Variables
	public Camera cam;

	// Use this for initialization
	void Start () {
		// Move the current GUI to manage iPhone X (etc)
		leftSide.localPosition	= Vector3.left * cam.orthographicSize / Screen.height * Screen.width;
		// orthographicSize is half the view height in world units, so scaling it by width/height
		// gives half the view width; for example, size 5 on a 1920x1080 screen puts each side
		// about 8.89 units from the centre.
		rightSide.localPosition	= Vector3.right * cam.orthographicSize / Screen.height * Screen.width;
	}

	public void OpenPauseMenu()
	{
		pauseMenu.SetActive(true);
		gameOverMenu.SetActive(false);
		rateListMenu.SetActive(false);
		gameMenu.SetActive(false);
	}

	public void OpenGameMenu()
	{
		pauseMenu.SetActive(false);
		gameOverMenu.SetActive(false);
		rateListMenu.SetActive(false);
		gameMenu.SetActive(true);
	}

	public void OpenGameOverMenu()
	{
		pauseMenu.SetActive(false);
		gameOverMenu.SetActive(true);
		rateListMenu.SetActive(false);
		gameMenu.SetActive(false);
	}

	public void OpenRateListMenu()
	{
		pauseMenu.SetActive(false);
		gameOverMenu.SetActive(false);
		rateListMenu.SetActive(true);
		gameMenu.SetActive(false);
	}

	public void OpenActionGameOverMenu()
	{
		pauseMenu.SetActive(false);
		actionGameOverMenu.SetActive(true);
		rateListMenu.SetActive(false);
		gameMenu.SetActive(false);
	}
}
