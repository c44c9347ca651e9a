/*
 * Shows the arcade match score and the best score kept in PlayerPrefs under "ArcadeBestScore".
 * SetMatchScore shows the score, posts it to SocialService when one exists, then refreshes and
 * saves the best. Show also requests an AdMob interstitial and banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArcadeGameOverScreen : GuiScreen
{
	public Text		MatchScore;
	public Text		BestScore;
	
	private int 	matchScore;
	private int 	bestScore;

	void Start()
	{
		base.Start();

		SetMatchScore(0);
		SetBestScore();
	}	

	public void Save(int _score)
	{		
	}

	public void OnShowLeaderBoard()
	{
		SocialService.instance.ShowLiderBoard();
	}

	public void SetMatchScore(int s)
	{
		matchScore = s;		
		MatchScore.text = s + " PTS";

		if (SocialService.instance != null)
		SocialService.instance.PostScore(matchScore);
		SetBestScore();
		SaveBestScore();
	}

	public void SetBestScore()
	{
		// The best is the larger of the stored value and this match: stored 120 with match 90
		// gives 120, and match 150 gives 150.
		bestScore = PlayerPrefs.GetInt("ArcadeBestScore", 0) > matchScore 
					? PlayerPrefs.GetInt("ArcadeBestScore", 0) : matchScore;
		BestScore.text = bestScore + " PTS";
	}

	public void SaveBestScore()
	{	
		var score = (bestScore > matchScore) ? bestScore : matchScore;
		PlayerPrefs.SetInt("ArcadeBestScore", score);
	}

	public override void Show()
	{
		base.Show();
		if (AdmobManager.instance != null)
		AdmobManager.instance.ShowRequetedInterstita();

		if (AdmobManager.instance)
			AdmobManager.instance.Show(true);
	}
	
	public override void Hide()
	{
		base.Hide();
	}
}
