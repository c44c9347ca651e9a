/*
 * Keeps a player team and an opponent team, identified by UEFA code, stored in PlayerPrefs and
 * shown as a flag-and-name panel each, and lets the play button be pressed only when both are
 * chosen. Choices come from the two selection screens through GuiToggleEvent, using the toggle's
 * name as the code, or on Start from previously saved prefs. Choosing a code that matches the
 * other side's saved code first resets that other side. The selected flags, the
 * "PlayerTeam"/"OpponentTeam" prefs and the button state are kept in step by the Set, Reset and
 * Enable/Disable methods.
 */
using UnityEngine;
using System.Linq;
using System;
using UnityEngine.UI;

class PrepareMatchScreen : GuiScreen {

	[Header("Rendering elements")]
	public GameObject PlayerTeamChoice;
	public GameObject OpponentTeamChoice;
	public GameObject PlayerTeamSelection;
	public GameObject OpponentTeamSelection;
	public TeamSelectionScreen teamSelectionScreen;
	public OpponentSelectionScreen opponentSelectionScreen;
	public CountryStats countriesStats;

	[Header("Play button")]
	public GameObject PlayButton;
	public Image PlayButtonImage;
	public Sprite PlayBtnEnabled;
	public Sprite PlayBtnDisabled;

	// Used to decide when we can enable the play button.
	protected bool IsReadyToPlay;
	/// <summary>
	/// IsReadyToPlay is set true only inside ReadyToPlay and set false only by the two Reset
	/// methods.
	/// </summary>
	protected bool IsPlayerTeamSelected;
	protected bool IsOpponentTeamSelected;

	private void Start() {

		base.Start();

		IsReadyToPlay = false;
		IsPlayerTeamSelected = false;
		IsOpponentTeamSelected = false;
		// The button starts disabled and is enabled only if both saved teams are restored below.
		DisablePlayButton();

		if(teamSelectionScreen != null) {
			// Both screens feed one handler, which tells them apart by sender type.
			teamSelectionScreen.GuiToggleEvent += OnGuiToggleEvent;
		}
		if(opponentSelectionScreen != null) {
			opponentSelectionScreen.GuiToggleEvent += OnGuiToggleEvent;
		}

		// Get any saved team from the PlayerPrefs
		GetTeamsFromPrefs();
	}

	public override void Show() {
		base.Show();
		AdmobManager.instance.Show(true);
	}

	public void OnStartChampionship() {
		ctrl.levelManager.Load("Championship");
	}

	public void GetTeamsFromPrefs() {
		// Reset writes an empty string, so a cleared key and a missing key both count as no team.
		string playerTeam = PlayerPrefs.GetString("PlayerTeam", string.Empty);
		if(!string.IsNullOrEmpty(playerTeam)) {
			IsPlayerTeamSelected = true;
			SetPlayerTeam(playerTeam);
		}

		string opponentTeam = PlayerPrefs.GetString("OpponentTeam", string.Empty);
		if(!string.IsNullOrEmpty(opponentTeam)) {
			IsOpponentTeamSelected = true;
			SetOpponentTeam(opponentTeam);
		}

		if(ReadyToPlay()) {
			EnablePlayButton();
		}

	}

	private void OnGuiToggleEvent(object o, GuiToggleArgs e) {

		// If the PlayerTeamSelection has the focus, store the name
		if(o.GetType() == typeof(TeamSelectionScreen)) {
			// The exact type is compared, so a subclass of either screen would match neither
			// branch.
			PlayerTeamSelected(e.toggle.name);
		}
		// Else, same with the OpponentTeamSelection
		else if(o.GetType() == typeof(OpponentSelectionScreen)) {
			OpponentTeamSelected(e.toggle.name);
		}

	}

	/// <summary>
	/// Once true, the flag stays true even if called again, until a Reset clears it.
	/// </summary>
	public bool ReadyToPlay() {
		if(IsPlayerTeamSelected && IsOpponentTeamSelected) {
			IsReadyToPlay = true;
		}
		return IsReadyToPlay;
	}

	public void PlayerTeamSelected(string s) {

		if(!string.IsNullOrEmpty(s)) {

			// Handle the case if the opponent team has already been selected
			// and is the same as the current player team.
			if(IsOpponentTeamSelected) {
				// Example: saved opponent "FRA", player picks "FRA": the opponent is reset and the
				// button disabled, then the player is set, and ReadyToPlay stays false because no
				// opponent is selected.
				string opponentTeam = PlayerPrefs.GetString("OpponentTeam", string.Empty);
				if(!string.IsNullOrEmpty(opponentTeam) && opponentTeam == s) {
					ResetOpponentTeam();
				}
			}

			SetPlayerTeam(s);
			IsPlayerTeamSelected = true;

			if(ReadyToPlay()) {
				EnablePlayButton();
			}

		}

	}

	public void OpponentTeamSelected(string s) {

		if(!string.IsNullOrEmpty(s)) {

			// Handle the case if the player team has already been selected
			// and is the same as the current opponent team.
			if(IsPlayerTeamSelected) {
				string playerTeam = PlayerPrefs.GetString("PlayerTeam", string.Empty);
				if(!string.IsNullOrEmpty(playerTeam) && playerTeam == s) {
					ResetPlayerTeam();
				}
			}

			SetOpponentTeam(s);
			IsOpponentTeamSelected = true;

			if(ReadyToPlay()) {
				EnablePlayButton();
			}

		}

	}

	public void ResetPlayerTeam() {
		PlayerTeamChoice.SetActive(true);
		PlayerTeamSelection.SetActive(false);
		// Writes empty rather than deleting, which GetTeamsFromPrefs reads as unset.
		PlayerPrefs.SetString("PlayerTeam", string.Empty);
		IsPlayerTeamSelected = false;
		IsReadyToPlay = false;
		DisablePlayButton();
	}

	public void ResetOpponentTeam() {
		OpponentTeamChoice.SetActive(true);
		OpponentTeamSelection.SetActive(false);
		PlayerPrefs.SetString("OpponentTeam", string.Empty);
		IsOpponentTeamSelected = false;
		IsReadyToPlay = false;
		DisablePlayButton();
	}

	public void SetPlayerTeam(string s) {
		PlayerTeamChoice.SetActive(false);
		PlayerTeamSelection.SetActive(true);
		// If no country matches the code, the selection panel is still shown but the pref, flag
		// and name are left unchanged.
		foreach (Country c in countriesStats.Countries) {
			if(c.UefaCode == s) {
				// Only the player side also stores the country's group name, under
				// "SelectedTeamGroup".
				PlayerPrefs.SetString("PlayerTeam", s);
				PlayerTeamSelection.transform.Find("Image").GetComponent<Button>().image.sprite = c.Flag;
				Text t = PlayerTeamSelection.transform.Find("Text").GetComponent<Text>();
				if(t != null) {
					t.text = c.Name.ToUpper();
				}
				// store the groupname
				PlayerPrefs.SetString("SelectedTeamGroup", c.GroupName.ToString());
			}
		}
	}

	public void SetOpponentTeam(string s) {
		OpponentTeamChoice.SetActive(false);
		OpponentTeamSelection.SetActive(true);
		foreach (Country c in countriesStats.Countries) {
			if(c.UefaCode == s) {
				PlayerPrefs.SetString("OpponentTeam", s);
				OpponentTeamSelection.transform.Find("Image").GetComponent<Button>().image.sprite = c.Flag;
				Text t = OpponentTeamSelection.transform.Find("Text").GetComponent<Text>();
				if(t != null) {
					t.text = c.Name.ToUpper();
				}
			}
		}
	}

	public void EnablePlayButton() {
		// PlayButtonImage is not checked and must be assigned whenever PlayButton is.
		if(PlayButton != null && PlayBtnEnabled != null) {
			PlayButtonImage.sprite = PlayBtnEnabled;
			PlayButton.GetComponent<Button>().interactable = true;
		}
	}

	public void DisablePlayButton() {
		if(PlayButton != null && PlayBtnDisabled != null) {
			PlayButtonImage.sprite = PlayBtnDisabled;
			PlayButton.GetComponent<Button>().interactable = false;
		}
	}

}
