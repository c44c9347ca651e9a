/*
 * Fills fixed UI slots with country standings from CountryStats, either per group or as one
 * overall list chosen by Mode. Start subscribes once to the data's update event, OnEnable renders
 * at once, and each update renders again in the current Mode. Both render paths sort the data,
 * write name, score and flag into the slots, name each row's toggle after the country's UefaCode,
 * and send "CountryStatsUpdated" so a screen on the same object can end its loading state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class CountryStatsRenderer : MonoBehaviour 
{
	public CountryGroupRenderElement[] 		GroupElements;
	public CountryOverallRenderElement[] 	OverallElements;
	public GameObject 						GroupsView;
	public GameObject 						OverallView;
	public CountryStats 					CountryData;
	public CountryStatsMode 				Mode;

	/// <summary>
	/// Guards against adding the update handler more than once.
	/// </summary>
	private bool 							SusbcribedStatsUpdated;
	/// <summary>
	/// When true, the group named in PlayerPrefs "SelectedTeamGroup" is marked Selected before the
	/// groups are sorted.
	/// </summary>
	public bool								SelectedTeamFirst;

	void Start () 
	{
		if (GroupsView) GroupsView.SetActive(true);
		if (OverallView != null) OverallView.SetActive(false);
		
		if(!SusbcribedStatsUpdated) 
		{
			CountryData.CountryStatsUpdatedEvent += CountryData_CountryStatsUpdatedEvent;
			SusbcribedStatsUpdated = true;
		}
	}

	void OnEnable()
	{		
		// Renders each time the object becomes active, so the view shows current data without
		// waiting for an update event.
		OnCountryStatsInitialized(CountryData.Groups);
	}

	void CountryData_CountryStatsUpdatedEvent(object o, CountryStatsEventArgs e)
	{
		OnCountryStatsUpdated(e.Groups);
	}

	void Update () 
	{
	}

	void OnCountryStatsInitialized(CountryGroup[] groups)
	{
		RenderCountries();

		// Reaches this object and all its children, such as a screen's CountryStatsInitialized
		// method.
		gameObject.BroadcastMessage("CountryStatsInitialized");
	}

	void OnCountryStatsUpdated(CountryGroup[] groups)
	{
		RenderCountries();

		gameObject.BroadcastMessage("CountryStatsUpdated", SendMessageOptions.DontRequireReceiver);
	}

	void RenderCountries()
	{
		// Any other Mode value renders nothing.
		switch(Mode)
		{
			case CountryStatsMode.Groups:
				RenderGroups();
				break;		
			case CountryStatsMode.Overall:
				RenderOverall();
				break;
		}
	}

	public void RenderGroups()
	{
		Mode = CountryStatsMode.Groups;
		if (GroupsView != null)	GroupsView.SetActive(true);
		if (OverallView != null) OverallView.SetActive(false);

		List<CountryGroup> sortedGroups = new List<CountryGroup>();

		// The empty default means no group is marked Selected when nothing is stored.
		string selectedTeamGroup = PlayerPrefs.GetString("SelectedTeamGroup", String.Empty);

		foreach(CountryGroup cg in CountryData.Groups)
		{
			cg.Selected = false;

			// Compares the enum's name with the stored text, so a stored "B" matches group B.
			if (!String.IsNullOrEmpty(selectedTeamGroup) && cg.GroupName.ToString() == selectedTeamGroup
				&& SelectedTeamFirst) 
			{
				cg.Selected = true;
			}

			sortedGroups.Add(cg);
		}

		// The i-th group after sorting fills GroupElements[i], so GroupElements needs at least one
		// entry per group.
		sortedGroups.Sort();
		
		var groupIndex = 0;
		foreach(var group in sortedGroups)
		{			

			var countries = new List<Country>();

			foreach(Country country in group.Countries)
			{
				countries.Add(country);
			}

			countries.Sort();

			// Finds the header by hierarchy: up two parents from the first country's Name, then
			// the first child of the first child, so the prefab must keep that layout. Group Z is
			// labelled "HOST NATION" and every other group "GROUP " plus its name.
			GroupElements[groupIndex].Countries[0].Name
				.transform.parent.parent
				.GetChild(0).GetChild(0)
				.GetComponent<Text>().text = (group.GroupName != CountryGroupName.Z ? "GROUP " + group.GroupName.ToString() : "HOST NATION");


			// The host group shows only its first row; the rest of its rows are hidden whole.
			if (group.GroupName == CountryGroupName.Z)
			{
				for (int i = 1; i < GroupElements[groupIndex].Countries.Length; i++)
				{
					GroupElements[groupIndex].Countries[i].Name.transform.parent.gameObject.SetActive(false);
				}
			}

			for (int i = 0; i < countries.Count; i++)
			{
				// Regular groups turn each filled row back on, undoing any earlier hiding of that
				// row.
				if (group.GroupName != CountryGroupName.Z)
				{
					GroupElements[groupIndex].Countries[i].Name.transform.parent.gameObject.SetActive(true);
				}

				GroupElements[groupIndex].Countries[i].Name.SetActive(true);
				GroupElements[groupIndex].Countries[i].Score.SetActive(true);
				GroupElements[groupIndex].Countries[i].Flag.SetActive(true);

				GroupElements[groupIndex].Countries[i].Name.GetComponent<Text>().text = countries[i].Name.ToUpper();
				GroupElements[groupIndex].Countries[i].Score.GetComponent<Text>().text = countries[i].Score + " PTS";
				GroupElements[groupIndex].Countries[i].Flag.GetComponent<UnityEngine.UI.Image>().sprite = countries[i].Flag;

				// The row's toggle must be its third child (index 2); its object name is set to
				// the country code.
				Toggle tg = GroupElements[groupIndex].Countries[i].Name.transform.parent.GetChild(2).GetComponent<Toggle>();
				
				if (tg != null)
				{
						tg.gameObject.SetActive(true);
						tg.gameObject.name = countries[i].UefaCode;
				}
			}

			// Unused slots hide name, score and flag but leave the row and its toggle as they
			// were; with 3 countries and 4 slots, slot 3 is cleared.
			for (int i = countries.Count; i < GroupElements[groupIndex].Countries.Length; i++)
			{
				GroupElements[groupIndex].Countries[i].Name.SetActive(false);
				GroupElements[groupIndex].Countries[i].Score.SetActive(false);
				GroupElements[groupIndex].Countries[i].Flag.SetActive(false);
			}

			groupIndex++;
		}

		// Goes to this object only, not to its children.
		gameObject.SendMessage("CountryStatsUpdated", SendMessageOptions.DontRequireReceiver);
	}

	public void RenderOverall()
	{
		Mode = CountryStatsMode.Overall;

		var countries = new List<Country>();

		foreach(var country in CountryData.Countries)
		{
			countries.Add(country);
		}

		// OverallElements needs at least as many entries as there are countries.
		countries.Sort();

		if (GroupsView != null)	GroupsView.SetActive(false);
		if (OverallView != null) OverallView.SetActive(true);

		var countryIndex = 0;
		foreach(var country in countries)
		{
			OverallElements[countryIndex].Country.Name.GetComponent<Text>().text = country.Name.ToUpper();
			OverallElements[countryIndex].Country.Score.GetComponent<Text>().text = country.Score + " PTS";
			OverallElements[countryIndex].Country.Flag.GetComponent<UnityEngine.UI.Image>().sprite = country.Flag;

			// Takes the first Toggle found under the row.
			var tg = OverallElements[countryIndex].Country.Name.transform.parent.GetComponentInChildren<Toggle>();

			if (tg != null)
				tg.gameObject.name = country.UefaCode;
			
			countryIndex++;
		}

		gameObject.SendMessage("CountryStatsUpdated");
	}
	
}

[Serializable]
public class CountryGroupRenderElement
{	
	public CountryGroupName			GroupName;
	public CountryRenderElement[] 	Countries;	
}

[Serializable]
public class CountryOverallRenderElement
{	
	public CountryRenderElement 	Country;		
}

/// <summary>
/// One row's objects: Name and Score supply Text, Flag supplies an Image, and Name's parent is used
/// as the row itself.
/// </summary>
[Serializable]
public class CountryRenderElement
{
	public GameObject				Flag;
	public GameObject				Name;
	public GameObject				Score;
}
