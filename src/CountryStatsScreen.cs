/*
 * Screen that works with a CountryStatsRenderer on the same object. Showing it or switching mode
 * turns loading on and hides the content, then asks for a refresh or a new render. The renderer's
 * "CountryStatsUpdated" message clears loading and shows the content again. OnModeChange switches
 * only to a mode that is not already active and swaps the button sprites.
 */
using UnityEngine;
using UnityEngine.UI;

class CountryStatsScreen : GuiScreen
{
	public CountryStats 	CountryData;
	public CountryStatsMode Mode;
	
	public Image 			GroupsBtn;
	public Image 			OverallBtn;
	
	public Sprite			GroupsOn;
	public Sprite			GroupsOff;
	public Sprite			OverallOn;
	public Sprite			OverallOff;

	public override void Start()
	{
		base.Start();
	}

	public void CountryStatsInitialized()
	{
	}

	public void CountryStatsUpdated() 
	{
		Debug.Log("CountryStatsUpdated recieved");
		IsLoading = false;

		HideLoading();		
		ShowContent();
	}

	public override void Show()
	{
		base.Show();
		AdmobManager.instance.Show(true);
		CountryData.RefreshScores();
		IsLoading = true;
		
		ShowLoading();
		HideContent();
	}

	void SwitchToGroups()
	{
		IsLoading = true;
		ShowLoading();
		HideContent();
		gameObject.GetComponent<CountryStatsRenderer>().RenderGroups();
		OverallBtn.sprite = OverallOff;
		GroupsBtn.sprite = GroupsOn;
	}

	void SwitchToOverall()
	{
		IsLoading = true;
		ShowLoading();
		HideContent();
		gameObject.GetComponent<CountryStatsRenderer>().RenderOverall();
		OverallBtn.sprite = OverallOn;
		GroupsBtn.sprite = GroupsOff;
	}

	public void OnModeChange(string mode)
	{
		// Any other string, or the mode already active, does nothing.
		if (	mode == "Groups" 
			 && Mode != CountryStatsMode.Groups) 
		{
			Mode = CountryStatsMode.Groups;
			SwitchToGroups();
		}
		else if (	mode == "Overall" 
			 &&	Mode != CountryStatsMode.Overall
		) 
		{
			Mode = CountryStatsMode.Overall;
			SwitchToOverall();
		}
	}
}
