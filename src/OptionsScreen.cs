/*
 * Settings screen that loads saved volumes into its sliders (0.5 if unsaved), forwards purchase
 * restores, and shows ads when opened.
 */
using UnityEngine;

public class OptionsScreen : GuiScreen
{

	public UnityEngine.UI.Slider soundVolume;
	public UnityEngine.UI.Slider musicVolume;

	// Use this for initialization
	public override void Start ()
	{
		base.Start ();
		soundVolume.value = PlayerPrefs.GetFloat("SoundVolume", 0.5f);
		musicVolume.value = PlayerPrefs.GetFloat("MusicVolume", 0.5f);
	}

	public void OnRestorePurcheses(){
		InAppController.instance.OnRestorePurcheses();
	}

	void OnMoreGames(){
		Application.OpenURL ("market://search?q=pub:\"Sample+Publisher\"");
	}

	public override void Show ()
	{
		base.Show ();
		// Both Show and Hide force normal time, so time runs at full speed whichever way this
		// screen is used.
		Time.timeScale = 1f;

		AdmobManager.instance.ShowRequetedInterstita ();
		AdmobManager.instance.Show(true);
	}

	public override void Hide ()
	{
		Time.timeScale = 1f;

		base.Hide ();
	}
}
