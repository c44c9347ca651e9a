/*
 * Loading screen that shows a loading bar while visible and, for championship matches, plays an
 * intro with both teams' flags and names. AnimateChampionship reads the team codes saved in
 * PlayerPrefs and fills both panels through SetPlayerTeam and SetOpponentTeam. It then turns on
 * the animation object and fires the Animator's "Loading" trigger.
 */
using System;
using UnityEngine;

public class LevelLoadingScreen : GuiScreen
{
	public GameObject PlayerTeamSelection;

	public GameObject OpponentTeamSelection;

	public CountryStats countriesStats;

	public GameObject ChampionshipAnimation;

	public GameObject loadingBar;

    public override void Start()
    {
        base.Start();
        this.ChampionshipAnimation.SetActive(false);
    }

	public override void Show ()
	{
		base.Show ();
		loadingBar.SetActive(true);
	}

	public override void Hide ()
	{
		// The bar goes off before the base hide runs, the reverse of Show, which turns it on
		// after.
		loadingBar.SetActive(false);
		base.Hide ();
	}

	public void AnimateChampionship(){
		string pt = PlayerPrefs.GetString("PlayerTeam", string.Empty);
		// A missing or empty key leaves that panel as it was.
		if (!string.IsNullOrEmpty(pt)) {
			this.SetPlayerTeam(pt);
		}
		string ot = PlayerPrefs.GetString("OpponentTeam", string.Empty);
		if (!string.IsNullOrEmpty(ot)) {
			this.SetOpponentTeam(ot);
		}
		ChampionshipAnimation.SetActive(true);
		loadingBar.SetActive(true);
		this.gameObject.GetComponent<Animator>().SetTrigger("Loading");
	}

    /// <summary>
    /// Scans every country for a code equal to s. No match changes nothing; if several match, the
    /// last one's flag and upper-cased name win.
    /// </summary>
    public void SetPlayerTeam(string s)
    {
        foreach (var country in this.countriesStats.Countries)
        {
            if (country.UefaCode == s)
            {
                this.PlayerTeamSelection.transform.Find("Image").GetComponent<UnityEngine.UI.Button>().image.sprite = country.Flag;

                var t = this.PlayerTeamSelection.transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
                if (t != null)
                {
                    t.text = country.Name.ToUpper();
                }
            }
        }
    }

    public void SetOpponentTeam(string s)
    {
        foreach (var country in this.countriesStats.Countries)
        {
            if (country.UefaCode == s)
            {
                this.OpponentTeamSelection.transform.Find("Image").GetComponent<UnityEngine.UI.Button>().image.sprite = country.Flag;

                var t = OpponentTeamSelection.transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
                if (t != null)
                {
                    t.text = country.Name.ToUpper();
                }
            }
        }
    }
}
