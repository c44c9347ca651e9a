/*
 * Runs the championship mode. Each ball is placed at the current level's distance with random
 * wind, and a swipe launches it. FixedUpdate then applies wind, makes the goalkeeper react, and
 * judges a goal or miss when the ball passes the goal zone or stalls. Restart sets up the next
 * ball three seconds after each kick, and the third kick of a level moves to the next level. Goals
 * build a streak multiplier that scales points. Misses reset the multiplier and count toward
 * lifesAmountOnStart, which ends the game when reached.
 */
using UnityEngine;
using System.Collections;

public class Game : MonoBehaviour
{

    public GUICtrl ctrl;
    public LevelManager lm;

	public HudChampionshipScreen Hud;
	public ArcadeGameOverScreen GameOverScreen;
	public GuiScreen PauseScreen;
    private GameObject ball;
    public Transform shadow;
    public Transform wall;
    public Transform goalZone;
    public Transform missZone;
    public TextLabel windTF;
    public SpriteRenderer windIco;
    public Sprite windSprite;
    public Sprite windSpriteR;
    public Sprite noWindSprite;
    public Transform windTextPostion;
    public float xWindL;
    public float xWindR;
    public float startBallY = -0.3f;
    public float wind;
    public GameObject goal;
    public GameObject fail;
    public Transform goalLeftMax;
    public Transform goalRightMax;
    public GameObject ballPrefab;
    public GameObject ballFirePrefab;
    public TextLabel levelText;
    public TextLabel scoreText;
    /// <summary>
    /// The number of misses that ends the game, compared with missedTimes in Miss.
    /// </summary>
    public int lifesAmountOnStart = 4;
    public GUINotifications notifications;
    public GameObject blackPrefab;
    private GameObject black;
    public GameObject pauseMenu;
    public GameObject gameMenu;
    public ArcadeGameOverScreen gameOverMenu;
    public TextLabel xFactorTF;

    /// <summary>
    /// The point multiplier. It stays at 1 until the third goal in a row, then equals the streak
    /// minus one.
    /// </summary>
    private int scoreXFactor = 1;
    public SoundsController sounds;
    public SmoothLookAtChampionship cameraScript;
    private int kickCount;
    public GUIController guiMenusController;
    public SaveScore saveScore;
    public Animator footballPlayer;

    public GoalkeeperAI goalKeeper;
    public Transform defenders;

    private Vector3 startMousePos;
    private bool isMouseDown = false;
    private bool isBallKicked = false;
    public Transform ballStartPos;
    private float kickMaxHor = 150f;
    /// <summary>
    /// At each kick's setup the camera sits this far from the ball's spawn depth along z.
    /// </summary>
    private float distTocamera = -2f;
    private Vector3 cameraStartPos;
    /// <summary>
    /// Zero-based. The display shows curLevel + 1, and indexes past the array end reuse the last
    /// Level.
    /// </summary>
    public int curLevel = 0;
    public Level[] levels;
    private int score;
    /// <summary>
    /// Goals in a row. From 3 on, StartGame spawns the fire ball.
    /// </summary>
    private int withoutMissing;
    private int scoreInLevel = 0;
    private Black bl;
    public Camera ChampionshipCamera;

    public Croud croud;

    bool isGameOver = false;
    bool isCrossedGoalZone = false;
    private RaycastHit hit;
    private bool goalKeeperIsJumped = false;
    private bool isKickStarted = false;
    /// <summary>
    /// Total misses in the match. Nothing in this class lowers it, so lives do not come back
    /// between levels.
    /// </summary>
    private int missedTimes;
    /// <summary>
    /// Also set while the tutorial is shown. It stops input in Update and ball logic in
    /// FixedUpdate.
    /// </summary>
    private bool isPaused = false;
    void Start()
    {
        Time.timeScale = 1;
        cameraStartPos = GameObject.Find("ChampionshipCamera").camera.transform.position;
        StartGame();
		Hud.Show ();
		Hud.FlashLevel2(1);
        Hud.SetLevel(1);
        black = Instantiate(blackPrefab) as GameObject;
        bl = black.GetComponent<Black>();
        bl.SetAlpha(0f, 1f);
        scoreXFactor = 1;
        UpdateXfactor();
        if (AdmobManager.instance)
            AdmobManager.instance.Hide();


        // StartGame has already run above, so in the editor this flag only affects balls set up
        // later.
        if (Application.isEditor)
        {
            PlayerPrefs.SetInt("NeedShowTutorial", 1);
        }
    }

    /// <summary>
    /// After a 3-second wait, shows ads when an ad manager exists, then activates the game-over
    /// screen with the final score, switches GUICtrl to it and hides the HUD.
    /// </summary>
    IEnumerator GameOver()
    {
		Hud.FlashLevel2(-1);
        yield return new WaitForSeconds(3f);
        if (AdmobManager.instance)
        {
            AdmobManager.instance.Show(true);
            AdmobManager.instance.ShowRequetedInterstita();
        }
		GameOverScreen.gameObject.SetActive (true);
		GameOverScreen.SetMatchScore(score);
		ctrl.Transition (GameOverScreen);
		Hud.gameObject.SetActive(false);
    }
    void OnGameOver()
    {
        // Unpauses first so timeScale is 1 again; WaitForSeconds in GameOver uses scaled time and
        // would not finish at timeScale 0.
        if (isPaused)
            OnPause();

        isGameOver = true;
        // Drops the pending next-ball Restart so no new ball is set up after game over.
        CancelInvoke("Restart");
        SoundsController.instance.mainBg.Stop();
        SoundsController.instance.menuMusicBg.Play();
        StartCoroutine(GameOver());


    }
    void NextLevel()
    {
        curLevel++;

        Hud.ResetWind();
        Hud.SetLevel(curLevel + 1);
        Hud.FlashLevel2(curLevel + 1);

        print("NextLevel: " + curLevel);
        kickCount = 0;
        scoreInLevel = 0;
        StartGame();
    }

    public void HideTutorial()
    {
        isPaused = false;
        Hud.HideTutorial();
    }
    /// <summary>
    /// Sets up one kick: replaces the ball, rolls the wind, resets the kick flags, returns the
    /// camera and goalkeeper, and places the defenders on a random side.
    /// </summary>
    void StartGame()
    {
		Hud.ResetWind();
        if (ball != null)
        {
            if (ball.tag == "Fire ball") { 
				ParticleEmitter[] fire = ball.GetComponentsInChildren<ParticleEmitter>();
				foreach (var f in fire)
				{
					f.emit = false;
				}
			}
            Destroy(ball);
        }
        // Three goals in a row swap in the fire ball. The level index is clamped, so with 5 levels
        // curLevel 7 still uses levels[4].
        ball = Instantiate(withoutMissing < 3 ? ballPrefab : ballFirePrefab, new Vector3(0, startBallY, levels[Mathf.Min(curLevel, levels.Length - 1)].distance.position.z), new Quaternion(0, 0, 0, 0)) as GameObject;
        // minWind and maxWind are ints, so this uses the integer overload with the max excluded,
        // then flips the sign at random. For example, minWind 2 and maxWind 5 give ±2, ±3 or ±4,
        // and min = max = 0 gives no wind.
        wind = Random.Range(levels[Mathf.Min(curLevel, levels.Length - 1)].minWind, levels[Mathf.Min(curLevel, levels.Length - 1)].maxWind) * (Random.Range(-1f, 1f) > 0f ? -1 : 1);
        // The first windy ball while the tutorial flag is set forces wind to -4 (leftward) and
        // pauses until HideTutorial. The flag is cleared so the tutorial does not repeat.
        if (wind != 0 && PlayerPrefs.GetInt("NeedShowTutorial", 1) == 1)
        {
            wind = -4;
            Hud.ShowTutorial();
            PlayerPrefs.SetInt("NeedShowTutorial", 0);
            isPaused = true;
        }
        if (wind == 0)
        {
            windIco.sprite = null;
            windIco.transform.localScale = new Vector3(1,1,1);
            windTF.SetText(string.Empty);
            
        }
        else
        {
            windIco.sprite = wind > 0 ? windSprite : windSpriteR;
            windTF.SetText(Mathf.Abs(wind).ToString());
            Vector3 tmp = windTextPostion.localPosition;
            // Positive wind pushes the ball toward +x, and the wind text moves to xWindR.
            if (wind > 0)
            {
                tmp.x = xWindR;
				Hud.ShowWindRight((int)wind);
            }
            else
            {
                tmp.x = xWindL;
				Hud.ShowWindLeft(Mathf.Abs((int)wind));
            }
            windTextPostion.localPosition = tmp;
            Debug.Log(tmp.x + " " + xWindR + windTextPostion.localPosition);
        }
        print("wind " + Mathf.Abs(wind));


        levelText.SetText((curLevel + 1).ToString());
        goal.SetActive(false);
        fail.SetActive(false);
        isCrossedGoalZone = false;
        isBallKicked = false;
        isKickStarted = false;
        // The camera glides back in 1 s and stays locked for that same second until UnlockCam
        // runs.
        iTween.MoveTo(ChampionshipCamera.gameObject, new Vector3(0, -0.052f, levels[Mathf.Min(curLevel, levels.Length - 1)].distance.position.z + distTocamera), 1f);
        shadow.position = new Vector3(ball.transform.position.x, shadow.position.y, ball.transform.position.z);
        iTween.RotateTo(ChampionshipCamera.gameObject, new Vector3(10f, 0, 0), 1f);
        cameraScript.isLocked = true;
        Invoke("UnlockCam", 1f);

        goalKeeperIsJumped = false;
        goalKeeper.Waiting();

        bool left = Random.Range(-1f, 1f) > 0f;
        print("left " + left + " " + Random.Range(-1f, 1f));
        // Defenders move to x = -2 or x = +2 at random.
        defenders.position = new Vector3(2 * (left ? -1 : 1), defenders.position.y, defenders.position.z);

    }
    void UnlockCam()
    {
        cameraScript.isLocked = false;
    }
    void FixedUpdate()
    {
        if (ball == null || isPaused || isGameOver) return;

        if (isMouseDown && !isBallKicked)
        {
            // The distance is measured since the previous physics step, because startMousePos is
            // refreshed below on every step while the button is held.
            if (Vector3.Distance(Input.mousePosition, startMousePos) / Screen.height > 0.03f)
            {
                // Only the swipe direction counts: normalized x is in [-1, 1], giving at most
                // ±18.75 sideways speed. For example, a straight-up swipe adds 0 and a 45° swipe
                // adds about 13.3.
                float hor = (Input.mousePosition - startMousePos).normalized.x / 8f * kickMaxHor;
                ball.rigidbody.velocity = levels[Mathf.Min(curLevel, levels.Length - 1)].velocity + Vector3.right * hor;
                if (ball.tag == "Fire ball")
                {
                    sounds.firekick.Play();
                }
                else {
                    sounds.kick.Play();
                }
                isBallKicked = true;

                // The next ball is set up 3 s after the kick, whatever happens to it.
                Invoke("Restart", 3f);
                // Over 3 s the camera rises by 1 and moves forward to 10 short of the gap between
                // the spawn point and the goal zone.
                iTween.MoveBy(ChampionshipCamera.gameObject, iTween.Hash("y", 1, "z", Vector3.Distance(levels[Mathf.Min(curLevel, levels.Length - 1)].distance.position, goalZone.position) - 10, "time", 3, "easetype", iTween.EaseType.easeInOutCubic));
            }
            startMousePos = Input.mousePosition;
        }
        if (isBallKicked)
        {

            // Wind only acts while the ball moves toward the goal and before it has been judged.
            if (ball.rigidbody.velocity.z > 0 && !isCrossedGoalZone)
            {
                ball.rigidbody.AddForce(Vector3.right * wind * 20f);

            }
            // The keeper reacts once, when the ball comes within 15 units in z. A ball more than
            // 0.5 to either side sends it diving that way; otherwise it jumps up.
            if (ball.transform.position.z > goalKeeper.transform.position.z - 15 && !goalKeeperIsJumped)
            {
                print("goalKeeperIsJumped" + (goalKeeper.transform.position.x - ball.transform.position.x));
                goalKeeperIsJumped = true;
                if (goalKeeper.transform.position.x - ball.transform.position.x < -0.5f)
                {
                    goalKeeper.JumpRight(ball.transform.position.x * (wind != 0 ? 1 : wind));
                }
                else if (goalKeeper.transform.position.x - ball.transform.position.x > 0.5f)
                {
                    goalKeeper.JumpLeft(ball.transform.position.x * (wind != 0 ? 1 : wind));
                }
                else
                {
                    goalKeeper.JumpUp();
                }

            }
            if (!isCrossedGoalZone && ball.transform.position.z > goalZone.transform.position.z)
            {
                isCrossedGoalZone = true;
                // A goal needs x strictly between the two post markers and a height under 2.
                if (ball.transform.position.x > goalLeftMax.transform.position.x &&
                    ball.transform.position.x < goalRightMax.transform.position.x &&
                    ball.transform.position.y < 2f)
                {
                    Goal();
                    // Keeps only 1% of forward speed after a goal.
                    ball.rigidbody.velocity = new Vector3(ball.rigidbody.velocity.x, ball.rigidbody.velocity.y, ball.rigidbody.velocity.z * 0.01f);
                }
                else
                {
                    Miss();
                }
            }
            // A ball whose forward speed drops below 2 before the zone counts as a miss, and the
            // zone flag stops it being judged twice.
            if (!isCrossedGoalZone && ball.rigidbody.velocity.z < 2f && ball.transform.position.z < goalZone.transform.position.z)
            {
                Miss();
                isCrossedGoalZone = true;
            }
        }

        // The shadow trails left of the ball by 0.3 plus 0.2 per unit of height, so at y = 1 it
        // sits 0.5 to the left.
        shadow.position = new Vector3(ball.transform.position.x - (0.3f + ball.transform.position.y * 0.2f), shadow.position.y, ball.transform.position.z);
    }

    void Goal()
    {

        croud.Goal();
        SoundsController.instance.goal.Play();
        goal.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y, goal.transform.position.z);
        goal.SetActive(true);
        withoutMissing++;
        // From the third goal in a row the multiplier is the streak minus one: goals 1-2 score x1,
        // goal 3 x2, goal 4 x3. Points are (curLevel+1) × multiplier, so level 2 at x3 gives 6.
        if (withoutMissing > 2)
        {
            scoreXFactor = withoutMissing - 1;
            UpdateXfactor();
            print("scoreXFactor " + scoreXFactor);
            Hud.FlashPoints ((curLevel + 1) * scoreXFactor);
            Hud.AnnouncementFlash(AnnouncementType.HotScore);

        }
        else
        {
			Hud.FlashPoints ((curLevel + 1) * scoreXFactor);
			Hud.AnnouncementFlash(AnnouncementType.Score);
			
        }
        score += (curLevel + 1) * scoreXFactor;
        scoreText.SetText(score.ToString());
        Hud.AddScore((curLevel + 1) * scoreXFactor);

        scoreInLevel++;

    }

    void UpdateXfactor()
    {


        // Above x1 the label pops from double size with a bounce; otherwise it shrinks to zero
        // over 0.7 s.
        if (scoreXFactor > 1)
        {
            xFactorTF.SetText("x" + scoreXFactor);
            xFactorTF.transform.localScale = new Vector3(2, 2, 2);
            iTween.ScaleTo(xFactorTF.gameObject, iTween.Hash("x", 1, "y", 1, "time", 1.0f, "isLocal", true, "easetype", iTween.EaseType.easeOutBounce));
        }
        else
        {
            iTween.ScaleTo(xFactorTF.gameObject, iTween.Hash("x", 0, "y", 0, "time", .7f, "isLocal", true));

        }
    }

    void Miss()
    {
        missedTimes++;
        croud.Missed();
		Hud.AnnouncementFlash(AnnouncementType.Missed);
        withoutMissing = 0;
        scoreXFactor = 1;
        UpdateXfactor();
        fail.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y, fail.transform.position.z);
        fail.SetActive(true);
        Hud.MissBall(missedTimes);
        // With 4 lives, the fourth miss of the match calls OnGameOver.
        if (missedTimes >= lifesAmountOnStart)
        {
            OnGameOver();
        }
    }

    public void OnMainMenu()
    {
        kickCount = 0;
        Hud.ResetBalls();
        Hud.ResetLevel();
        Hud.ResetScore();
        Hud.ResetWind();
        scoreInLevel = 0;
        score = 0;
        Time.timeScale = 1;
        // GUICtrl in the menu scene reads this key to pick the first screen.
        PlayerPrefs.SetString("TransitionTo", "Main");
        lm.Load("MainMenu");
    }
    public void OnNewMatch()
    {
        kickCount = 0;
        Hud.ResetBalls();
        Hud.ResetLevel();
        Hud.ResetScore();
        Hud.ResetWind();
        scoreInLevel = 0;
        score = 0;
        Time.timeScale = 1;
        // Same reset as OnMainMenu, but the menu opens on the Prepare screen.
        PlayerPrefs.SetString("TransitionTo", "Prepare");
        AdmobManager.instance.Show(true);
        lm.Load("MainMenu");

    }
    /// <summary>
    /// Input is read every frame and used in FixedUpdate. isMouseDown stays true until release, so
    /// a held press keeps checking for a kick.
    /// </summary>
    void Update()
    {
        if (isPaused)
            return;
        if (Input.GetMouseButtonDown(0))
        {
            isMouseDown = true;
            startMousePos = Input.mousePosition;

        }
        if (Input.GetMouseButtonUp(0))
        {
            isMouseDown = false;
        }
    }

    public void OnRestartGame()
    {
        Time.timeScale = 1;
        Application.LoadLevel("Championship");
    }

    /// <summary>
    /// kickCount counts finished kicks in the level. The third one calls NextLevel, which sets it
    /// back to 0.
    /// </summary>
    void Restart()
    {
        kickCount++;
        if (kickCount < 3)
            StartGame();
        else
        {
            NextLevel();
        }
        
    }

    void OnGameOverMenu()
    {
        guiMenusController.OpenGameOverMenu();
    }

    /// <summary>
    /// Only freezes time. Unlike OnPause, it leaves isPaused unchanged.
    /// </summary>
    public void PauseGame()
    {
        AdmobManager.instance.ShowRequetedInterstita();
        AdmobManager.instance.Show(true);
        
        Time.timeScale = 0;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        if(AdmobManager.instance != null)
        {
                 AdmobManager.instance.Hide();
        }
       
    }

    /// <summary>
    /// A toggle. OnGameOver also calls it to unpause, which opens the game menu.
    /// </summary>
    public void OnPause()
    {
        isPaused = !isPaused;
        Time.timeScale = isPaused ? 0 : 1;

        if (isPaused) guiMenusController.OpenPauseMenu();
        else guiMenusController.OpenGameMenu();

    }
}

/// <summary>
/// Per-level settings. The z of distance sets the ball spawn and camera depth, velocity is the
/// launch speed before the sideways swipe part, and minWind and maxWind are the integer wind range
/// with the max excluded.
/// </summary>
[System.Serializable]
public class Level
{
    public Transform distance;
    public Vector3 velocity;
    public int minWind;
    public int maxWind;
    public int Score1;
    public int Score2;
    public int Score3;
}
