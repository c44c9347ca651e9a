/*
 * Opponent picker that shows a loading state while CountryData refreshes scores, then reveals its
 * content when CountryStatsUpdated is called.
 */
using UnityEngine;


internal class OpponentSelectionScreen : GuiScreen
{
	public CountryStats CountryData;

	public override void Start()
	{
		base.Start();
	}

	public void CountryStatsInitialized()
	{
	}

	public void CountryStatsUpdated()
	{
		this.IsLoading = false;
		this.HideLoading();
		this.ShowContent();
		// Returns the first group to its start position and snaps the scroll view to item 0.
		transform.GetComponent<CountryStatsRenderer>().GroupsView.transform.GetChild(0).GetComponent<MaximizeRectTransform>().ResetPosition();
		transform.GetComponent<CountryStatsRenderer>().GroupsView.GetComponent<ScrollRectSnap>().SetSnapItem(0);
	}

	public override void Show()
	{
		base.Show();
		this.Body.SetActive(true);
		// Depth 100 draws this camera above others; Hide drops it to -1.
		camera.depth = 100f;
		this.IsLoading = true;
		this.ShowLoading();
		this.HideContent();
		this.CountryData.RefreshScores();
	}

	public override void Hide()
	{
		this.Body.SetActive(false);
		camera.depth = -1f;
	}
}
