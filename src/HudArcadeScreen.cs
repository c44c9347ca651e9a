/*
 * Drives the in-game HUD for a three- or five-ball round: score and level counters, a row of ball
 * icons coloured per kick, wind arrows, and short pop-up overlays. Callers push state in through
 * public setters such as SetScore, AddScore, ScoreBall and ShowWindLeft. The class itself keeps
 * only the running score and the ball limit. Pop-ups scale in from zero with iTween, and
 * two-second coroutines hide them again, except the game-over banner, which stays up. Start sets
 * the initial state, and ShowAll later re-applies the in-play visible and hidden layout.
 */
using UnityEngine;
using System.Collections;

public class HudArcadeScreen : GuiScreen {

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
	/// Balls per round. Only 5 and 3 change which icons are hidden and how kicks map to icons; any
	/// other value does neither.
	/// </summary>
	protected int BallsLimit;

	protected int Level;

	protected int Score;

	public override void Start(){
		base.Start ();

		// The limit is set first, so LimitBalls hides the unused icons before the counters and
		// overlays are reset.
		SetBallsLimit(5);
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
	/// Shows the overlay, picks its sprite by type, then pops it in over half a second. Score and
	/// HotScore pick uniformly from their arrays, because the int form of Random.Range excludes its
	/// upper bound, so a length of 3 gives index 0, 1 or 2. Each array needs at least one sprite or
	/// the indexing throws. Any other type keeps the previous sprite.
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

		// A new flash restarts the two-second hide, so an earlier flash's timer can't hide it early.
		StopCoroutine ("HideAnnouncementDisplay");
		// The coroutine is started by name because the string overload of StopCoroutine only stops
		// coroutines that were started with the same string.
		StartCoroutine ("HideAnnouncementDisplay");

	}

	public void SetLevel(int level){

		LevelDisplay.transform.Find ("Text").GetComponent<UnityEngine.UI.Text> ().text = "" + level;
	}

	public void SetScore(int s){
		Score = s;
		ScoreDisplay.transform.Find ("Text").GetComponent<UnityEngine.UI.Text> ().text = "" + Score;
	}

	/// <summary>
	/// Adds to the stored total and redraws through SetScore. For example, Score 120 plus 30 shows
	/// "150", and a negative s lowers the total.
	/// </summary>
	public void AddScore(int s){
		Score += s;
		SetScore (Score);
	}

	#region WindDirection

	/// <summary>
	/// Hides the opposite arrow first so only one wind direction shows. It then activates this
	/// arrow, writes the force and scales it in over one second.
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
	/// The label reads "+" and the value, so 50 gives "+50". The panel hides two seconds later.
	/// </summary>
	public void FlashPoints(int points){
		ShowPoints ();
		PointsDisplay.transform.Find("Image").Find("Text").GetComponent<UnityEngine.UI.Text> ().text = "+"+points;

		iTween.ScaleFrom(PointsDisplay, new Vector3(0f, 0f, 0f), 1f);

		StartCoroutine (HidePointsDisplay ());
	}

	/// <summary>
	/// A positive level shows "LEVEL n" and hides after two seconds. Zero or below shows "GAME
	/// OVER", which has no hide timer and stays until HideLevel2 or ShowAll.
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
	/// Whitens all five icons, then LimitBalls re-hides the unused ones. The order matters:
	/// reversing it would make the hidden icons visible again.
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
	/// With a limit of 3, the outer icons Ball1 and Ball5 become fully transparent. That leaves
	/// Ball2 to Ball4 for the three kicks that KickToBall maps.
	/// </summary>
	public void LimitBalls(){

		if(BallsLimit == 3){
			Ball1.color = new Color (0f,0f,0f,0f);
			Ball5.color = new Color (0f,0f,0f,0f);
		}
	}

	/// <summary>
	/// Maps a zero-based kick to an image when the limit is 5 (kick 0 to Ball1, kick 4 to Ball5) or
	/// 3 (kick 0 to Ball2, kick 2 to Ball4). Any other limit or out-of-range kick falls back to Ball2.
	/// </summary>
	public UnityEngine.UI.Image KickToBall(int kickNo){

		UnityEngine.UI.Image BallToUpdate = Ball2;

		if(BallsLimit == 5){
			switch (kickNo) {
			case 0:
				BallToUpdate = Ball1;
				break;
			case 1:
				BallToUpdate = Ball2;
				break;
			case 2:
				BallToUpdate = Ball3;
				break;
			case 3:
				BallToUpdate = Ball4;
				break;
			case 4:
				BallToUpdate = Ball5;
				break;
			default:
				break;
			}
		}
		else if(BallsLimit == 3){
			switch (kickNo) {
			case 0:
				BallToUpdate = Ball2;
				break;
			case 1:
				BallToUpdate = Ball3;
				break;
			case 2:
				BallToUpdate = Ball4;
				break;
			}
		}

		return BallToUpdate;
	}

	/// <summary>
	/// Colours the kick's icon green. MissBall paints it red and UnMissBall back to white, and all
	/// three go through KickToBall.
	/// </summary>
	public void ScoreBall(int kickNo){

		UnityEngine.UI.Image BallToUpdate = KickToBall (kickNo);

		BallToUpdate.color = Color.green;
	}

	public void MissBall(int kickNo){

		UnityEngine.UI.Image BallToUpdate = KickToBall (kickNo);

		BallToUpdate.color = Color.red;
	}

	public void UnMissBall(int kickNo) {
		UnityEngine.UI.Image BallToUpdate = KickToBall (kickNo);

		BallToUpdate.color = Color.white;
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
	/// Restores the in-play layout: counters and ball row on, every transient overlay and the
	/// loading panel off, and the pause control on.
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
