/*
 * Drives the HUD for a four-ball round: score and level counters, ball icons coloured per kick,
 * wind arrows and timed pop-up overlays. Callers push state in through the public setters, and the
 * class keeps only the running score and the ball limit. Pop-ups scale in from zero with iTween
 * and are hidden by two-second coroutines, except the game-over banner. Start fixes the limit at
 * four and hides the overlays, and ShowAll later re-applies the in-play layout.
 */
using UnityEngine;
using System.Collections;

public class HudChampionshipScreen : GuiScreen {

	public GameObject ScoreDisplay;

	public GameObject LevelDisplay;

	public GameObject BallsDisplay;

	public GameObject WindLeftDisplay;

	public GameObject WindRightDisplay;

	public GameObject PointsDisplay;

	public GameObject Level2Display;

	public GameObject AnnouncementDisplay;

	public GameObject LoadingDisplay;

	public GameObject PauseDisplay;

	public GameObject Tutirial;

	[Header("Balls")]

	public UnityEngine.UI.Image Ball1;

	public UnityEngine.UI.Image Ball2;

	public UnityEngine.UI.Image Ball3;

	public UnityEngine.UI.Image Ball4;

	public UnityEngine.UI.Image Ball5;

	[Header("Announcements")]

	public Sprite MissedAnnouncement;

	public Sprite[] ScoreAnnouncements;

	public Sprite[] HotScoreAnnouncements;


	/// <summary>
	/// Set to 4 in Start. KickToBall and LimitBalls act only when it holds that value.
	/// </summary>
	protected int BallsLimit;

	protected int Level;

	protected int Score;

	public override void Start(){
		base.Start ();

		// Four balls, so LimitBalls turns the fifth icon off before the counters and overlays are
		// reset.
		SetBallsLimit(4);
		SetScore(0);
		SetLevel(1);
		HidePoints();
		HideWindLeft();
		HideWindRight();
		HideAnnouncement ();
		HideTutorial ();
	}


	public void ShowTutorial(){
		Tutirial.SetActive (true);
	}

	public void HideTutorial(){
		Tutirial.SetActive (false);
	}


	/// <summary>
	/// Sets the sprite by type and pops the overlay in over half a second. Score and HotScore pick
	/// a random index from 0 up to length minus one, so each array needs at least one sprite. Any
	/// other type keeps the last sprite.
	/// </summary>
	public void AnnouncementFlash(AnnouncementType t){
		ShowAnnouncement ();

		switch (t) {
		case AnnouncementType.Missed:

			AnnouncementDisplay.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = MissedAnnouncement;

			break;

		case AnnouncementType.Score:

			AnnouncementDisplay.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite =
				 ScoreAnnouncements[UnityEngine.Random.Range(0,ScoreAnnouncements.Length)];

			break;

		case AnnouncementType.HotScore:

			AnnouncementDisplay.transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite =
				HotScoreAnnouncements[UnityEngine.Random.Range(0,HotScoreAnnouncements.Length)];

			break;

		default:
			break;
		}

		iTween.ScaleFrom(AnnouncementDisplay, new Vector3(0f, 0f, 0f), 0.5f);

		// Each call starts its own two-second timer, which then hides the announcement panel.
		StartCoroutine (HideAnnouncementDisplay ());

	}

	public void SetLevel(int level){

		LevelDisplay.transform.Find ("Text").GetComponent<UnityEngine.UI.Text> ().text = "" + level;
	}

	public void SetScore(int s){
		Score = s;
		ScoreDisplay.transform.Find ("Text").GetComponent<UnityEngine.UI.Text> ().text = "" + Score;
	}

	/// <summary>
	/// Adds to the stored total and redraws through SetScore. For example, 200 plus 50 shows "250".
	/// </summary>
	public void AddScore(int s){
		Score += s;
		SetScore (Score);
	}

	#region WindDirection

	/// <summary>
	/// Hides the opposite arrow so only one direction shows, then writes the force and scales the
	/// arrow in over one second.
	/// </summary>
	public void ShowWindLeft(int force){
		HideWindRight ();
		ShowWindLeft ();
		WindLeftDisplay.transform.Find ("Text").GetComponent<UnityEngine.UI.Text> ().text = "" + force;

		iTween.ScaleFrom(WindLeftDisplay, new Vector3(0f, 0f, 0f), 1f);

	}

	public void ShowWindRight(int force){
		HideWindLeft ();
		ShowWindRight ();
		WindRightDisplay.transform.Find ("Text").GetComponent<UnityEngine.UI.Text> ().text = "" + force;

		iTween.ScaleFrom(WindRightDisplay, new Vector3(0f, 0f, 0f), 1f);
	}
	#endregion

	#region Points


	/// <summary>
	/// The label reads "+" and the value, so 25 gives "+25". It hides after two seconds.
	/// </summary>
	public void FlashPoints(int points){
		ShowPoints ();
		PointsDisplay.transform.Find("Image").Find("Text").GetComponent<UnityEngine.UI.Text> ().text = "+"+points;

		iTween.ScaleFrom(PointsDisplay, new Vector3(0f, 0f, 0f), 1f);

		StartCoroutine (HidePointsDisplay ());
	}

	/// <summary>
	/// A positive level shows "LEVEL n" for two seconds. Zero or below shows "GAME OVER" with no
	/// hide timer.
	/// </summary>
	public void FlashLevel2(int level){
		ShowLevel2 ();
		if (level > 0) {

			Level2Display.transform.Find ("Text").GetComponent<UnityEngine.UI.Text> ().text = "LEVEL " + level;

			iTween.ScaleFrom(Level2Display, new Vector3(0f, 0f, 0f), 1f);



			StartCoroutine (HideLevel2Flash ());
		}
		else {

			Level2Display.transform.Find ("Text").GetComponent<UnityEngine.UI.Text> ().text = "GAME OVER";

			iTween.ScaleFrom(Level2Display, new Vector3(0f, 0f, 0f), 1f);
		}
	}


	#endregion


	IEnumerator HideAnnouncementDisplay(){
		yield return new WaitForSeconds (2f);
		HideAnnouncement ();
	}

	IEnumerator HidePointsDisplay(){
		yield return new WaitForSeconds (2f);

		HidePoints ();
	}

	IEnumerator HideLevel2Flash(){
		yield return new WaitForSeconds (2f);
		HideLevel2 ();
	}



	public void ResetLevel(){
		SetLevel (1);
	}

	public void ResetScore(){
		Score = 0;
		SetScore (0);
	}

	/// <summary>
	/// Resets all five icons to opaque white. Ball5's GameObject stays inactive after LimitBalls,
	/// so it remains unseen.
	/// </summary>
	public void ResetBalls(){

		Ball1.color = new Color (1f,1f,1f,1f);
		Ball2.color = new Color (1f,1f,1f,1f);
		Ball3.color = new Color (1f,1f,1f,1f);
		Ball4.color = new Color (1f,1f,1f,1f);
		Ball5.color = new Color (1f,1f,1f,1f);

		LimitBalls ();
	}

	public void ResetWind(){
		HideWindLeft ();
		HideWindRight ();
	}

	public void SetBallsLimit(int n){

		BallsLimit = n;

		LimitBalls ();

	}

	/// <summary>
	/// Deactivates the fifth icon's GameObject rather than recolouring it, so later colour resets
	/// leave it hidden.
	/// </summary>
	public void LimitBalls(){

		if(BallsLimit == 4){
			Ball5.gameObject.SetActive (false);
		}
	}


	/// <summary>
	/// Kick numbers here start at 1: kick 1 maps to Ball1 and kick 4 to Ball4. Kick 0, any kick
	/// above 4, or any limit other than 4 returns the initial Ball2.
	/// </summary>
	public UnityEngine.UI.Image KickToBall(int kickNo){

		UnityEngine.UI.Image BallToUpdate = Ball2;

		if(BallsLimit == 4){
			switch (kickNo) {
			case 1:
				BallToUpdate = Ball1;
				break;
			case 2:
				BallToUpdate = Ball2;
				break;
			case 3:
				BallToUpdate = Ball3;
				break;
			case 4:
				BallToUpdate = Ball4;
				break;
			default:
				break;
			}
		}

		return BallToUpdate;
	}

	/// <summary>
	/// Colours the kick's icon green, and MissBall paints it red. Both go through KickToBall, so
	/// kick 0 marks Ball2.
	/// </summary>
	public void ScoreBall(int kickNo){

		UnityEngine.UI.Image BallToUpdate = KickToBall (kickNo);

		BallToUpdate.color = Color.green;
	}

	public void MissBall(int kickNo){

		UnityEngine.UI.Image BallToUpdate = KickToBall (kickNo);

		BallToUpdate.color = Color.red;
	}


	#region DisplaysControl

	public void ShowScore(){
		ScoreDisplay.SetActive (true);
	}

	public void HideScore(){
		ScoreDisplay.SetActive (false);
	}


	public void ShowLevel(){
		LevelDisplay.SetActive (true);
	}

	public void HideLevel(){
		LevelDisplay.SetActive (false);
	}


	public void ShowBalls(){
		BallsDisplay.SetActive (true);
	}

	public void HideBalls(){
		BallsDisplay.SetActive (false);
	}

	public void ShowWindLeft(){
		WindLeftDisplay.SetActive (true);
	}

	public void HideWindLeft(){
		WindLeftDisplay.SetActive (false);
	}

	public void ShowWindRight(){
		WindRightDisplay.SetActive (true);
	}

	public void HideWindRight(){
		WindRightDisplay.SetActive (false);
	}

	public void ShowPoints(){
		PointsDisplay.SetActive (true);
	}

	public void HidePoints(){
		PointsDisplay.SetActive (false);
	}

	public void ShowLevel2(){
		Level2Display.SetActive (true);
	}

	public void HideLevel2(){
		Level2Display.SetActive (false);
	}

	public void ShowAnnouncement(){
		AnnouncementDisplay.SetActive (true);
	}

	public void HideAnnouncement(){
		AnnouncementDisplay.SetActive (false);
	}

	public void ShowLoading(){
		LoadingDisplay.SetActive (true);
	}

	public void HideLoading(){
		LoadingDisplay.SetActive (false);
	}

	public void ShowPause(){
		PauseDisplay.SetActive (true);
	}

	public void HidePause(){
		PauseDisplay.SetActive (false);
	}

	/// <summary>
	/// Counters and ball row on, transient overlays and the loading panel off, pause control on.
	/// </summary>
	public void ShowAll(){
		ShowScore ();
		ShowLevel ();
		ShowBalls ();

		HidePoints ();
		HideWindLeft ();
		HideWindRight ();
		HideLevel2 ();
		HideAnnouncement ();
		HideLoading ();

		ShowPause ();
	}
	#endregion



}
