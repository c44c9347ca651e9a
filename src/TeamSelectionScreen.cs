using UnityEngine;
using UnityEngine.UI;

public class TeamSelectionScreen : GuiScreen {

	public CountryStats CountryData;

	public override void Start ()
	{
		base.Start();
	}

	public void CountryStatsInitialized() {
	}

	/// <summary>
	/// This is the only place that clears the loading state that Show sets.
	/// </summary>
	public void CountryStatsUpdated() {
		IsLoading = false;
		HideLoading();
		ShowContent();
	}

	public override void Show()
	{
		base.Show();

		// We need to wait until the data has been initialized.
		IsLoading = true;
		ShowLoading();
		HideContent();

		// Refresh scores to be sure it's the latest update.
		CountryData.RefreshScores();
	}

}
