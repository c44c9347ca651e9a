/*
 * Main menu screen that can show a start-up popup in place of the menu, opens a store page and the
 * leaderboard, and shows the banner ad when opened.
 */
using UnityEngine;

public class MainMenuScreen : GuiScreen
{
	public GameObject menuContent;
	public GameObject popup;

	public UnityEngine.UI.Toggle showOnStartToggle;

	static bool isWasShowed = false;
	void Awake ()
	{
		// The static flag limits the popup to once per run. The saved key, written by ShowContent
		// when the toggle is off, stops it in later runs.
		if (!isWasShowed && !PlayerPrefs.HasKey ("ShowPopupStart")) {
			isWasShowed = true;
			menuContent.SetActive (false);
			popup.SetActive (true);
		} else {
			menuContent.SetActive (true);
			popup.SetActive (false);
		}
	}

	void OnRateUs(){
		Application.OpenURL ("market://details?id=com.example.freekickgame");
	}

	public void ShowContent(){
		if (!showOnStartToggle.isOn) {
			PlayerPrefs.SetString ("ShowPopupStart", "False");
		}
		print ("MAin menu ShowContent");
		SoundsController.instance.click.Play ();
		menuContent.SetActive (true);
		popup.SetActive (false);
	}

	public override void Show ()
	{
		base.Show ();
		AdmobManager.instance.Show (true);
	}

	public void OnShowLeaderBoard(){
		SocialService.instance.ShowLiderBoard ();
	}
}
