// The start: the match scenes (Championship, Arcade, LoadingMatch), built from the game's own
// classes and wired as the Inspector would, with made-up levels and blank sprites.
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class Player
{
	/// <summary>The HUD that the championship and the arcade share: score, level, five balls, wind, pop-ups, tutorial.</summary>
	static GuiScreen Hud<T>(GUICtrl ctrl, Action hideTutorial) where T : GuiScreen
	{
		// NewScreen gives the screen its own Camera and an empty Body child. Every HUD element
		// below is parented to that Body.
		var hud = NewScreen<T>("HUD", ctrl);
		// The fields are set through dynamic so that one builder serves both HUD types. Each
		// assignment binds at run time to a member of that exact name on T, so a T that lacks one
		// throws when that line runs, not at compile time.
		dynamic h = hud;
		// Each display is an empty holder with one Text child named "Text". The screen field gets
		// the holder, not the Text.
		Func<string, string, GameObject> display = (name, text) => { var d = Obj(name, hud.Body); Label(d, "Text", text); return d; };
		h.ScoreDisplay = display("Score", "0");
		h.LevelDisplay = display("Level", "1");
		var balls = Obj("Balls", hud.Body);
		h.BallsDisplay = balls;
		// Five ball icons, Ball1 to Ball5, all children of the BallsDisplay holder in that order,
		// each with a blank sprite named "ball".
		h.Ball1 = Img(balls, "Ball1", Blank("ball")); h.Ball2 = Img(balls, "Ball2", Blank("ball")); h.Ball3 = Img(balls, "Ball3", Blank("ball"));
		h.Ball4 = Img(balls, "Ball4", Blank("ball")); h.Ball5 = Img(balls, "Ball5", Blank("ball"));
		// Both wind displays start with empty text.
		h.WindLeftDisplay = display("WindLeft", "");
		h.WindRightDisplay = display("WindRight", "");
		var points = Obj("Points", hud.Body);
		// The points pop-up is an Image with a blank "points" sprite and an empty Text under it,
		// so the label's path runs Points/Image/Text.
		Label(Img(points, "Image", Blank("points")).gameObject, "Text");
		h.PointsDisplay = points;
		h.Level2Display = display("Level2", "");
		var announcement = Obj("Announcement", hud.Body);
		// The announcement image starts with no sprite. The sprites handed to the screen are the
		// MissedAnnouncement, ScoreAnnouncements and HotScoreAnnouncements fields set below.
		Img(announcement, "Image");
		h.AnnouncementDisplay = announcement;
		h.LoadingDisplay = Obj("LoadingDisplay", hud.Body);
		h.PauseDisplay = Obj("PauseDisplay", hud.Body);
		var tutorial = Obj("Tutorial", hud.Body);
		Label(tutorial, "Text", "Wind blows the ball: aim against it.");
		// The OK button calls the passed action rather than a fixed method. The championship
		// routes it to Game.HideTutorial, the arcade to the arcade screen's own HideTutorial.
		Btn(tutorial, "OK", b => hideTutorial());
		// Tutirial is the member name as the screen types spell it; the dynamic binding needs that
		// exact spelling.
		h.Tutirial = tutorial;
		h.MissedAnnouncement = Blank("missed");
		// Two sprites for a normal goal and two for a hot goal. Blank gives each only a name,
		// which is what Show prints for them.
		h.ScoreAnnouncements = new[] { Blank("goal"), Blank("nice goal") };
		h.HotScoreAnnouncements = new[] { Blank("hot goal"), Blank("super goal") };
		return hud;
	}

	/// <summary>
	/// The game is passed as a getter so these buttons can be built before the Game component
	/// exists; each click reads it at that moment. With null, as in the arcade, the NewMatch,
	/// MainMenu and Restart buttons are left out and only Leaderboard remains.
	/// </summary>
	static ArcadeGameOverScreen GameOver(GUICtrl ctrl, Func<Game> game)
	{
		var s = NewScreen<ArcadeGameOverScreen>("GameOver", ctrl);
		Label(s.Body, "Title", "GAME OVER");
		s.MatchScore = Label(s.Body, "MatchScore");
		s.BestScore = Label(s.Body, "BestScore");
		Btn(s.Body, "Leaderboard", b => s.OnShowLeaderBoard());
		if (game != null)
		{
			Btn(s.Body, "NewMatch", b => game().OnNewMatch());
			Btn(s.Body, "MainMenu", b => game().OnMainMenu());
			Btn(s.Body, "Restart", b => game().OnRestartGame());
		}
		return s;
	}

	/// <summary>
	/// Adds a BoxCollider of the given size, centred on the object. It is returned so a caller can
	/// change it further, as the arcade does with isTrigger.
	/// </summary>
	static BoxCollider Box(GameObject go, float sx, float sy, float sz)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(sx, sy, sz);
		return box;
	}

	/// <summary>
	/// Builds a ball to be turned into a template by Engine.Prefab. The tag tells the plain ball
	/// ("Untagged") from the fire ball ("Fire ball"), and the Rigidbody gets mass 10.
	/// </summary>
	static GameObject BallPrefab(string name, string tag)
	{
		var ball = Obj(name);
		ball.tag = tag;
		ball.AddComponent<Ball>();
		ball.AddComponent<Rigidbody>().mass = 10;
		return ball;
	}

	/// <summary>
	/// A TextLabel object at (x, y, 0) with no parent, given a Text before the TextLabel, the same
	/// pair the notifications' score uses.
	/// </summary>
	static TextLabel TextLabel(string name, float x, float y)
	{
		var go = Obj(name, null, x, y);
		go.AddComponent<Text>();
		return go.AddComponent<TextLabel>();
	}

	void Championship()
	{
		// The camera stands at z = -20, two units behind the ball start at z = -18 and twenty in
		// front of the goal line at z = 0.
		var cam = Obj("ChampionshipCamera", null, 0, -0.052f, -20);
		cam.tag = "MainCamera";
		var camera = cam.AddComponent<Camera>();
		var look = cam.AddComponent<SmoothLookAtChampionship>();

		// game is declared before anything is built so the HUD, game-over and pause-menu lambdas
		// can capture the variable. It is assigned only near the end of this method, so those
		// callbacks work once the scene is complete.
		Game game = null;
		var ctrl = Obj("GUICtrl").AddComponent<GUICtrl>();
		// StartScreen names the HUD by the object name "HUD" that Hud gives it below.
		ctrl.StartScreen = "HUD";
		var levels = Obj("LevelManager").AddComponent<LevelManager>();
		// The GUICtrl and the LevelManager are linked both ways, and the manager uses this scene's
		// camera.
		levels.ctrl = ctrl;
		levels.mainMenuCamera = camera;
		ctrl.levelManager = levels;
		var sounds = Sounds();
		// Kept from the menu when there is one; started here, it shows no banner during the match.
		Obj("AdmobManager").AddComponent<AdmobManager>().showSmartBunnerOnStart = false;
		// Hud returns GuiScreen. The cast holds because T is HudChampionshipScreen here; the
		// tutorial's OK reaches the Game through the captured variable.
		var hud = (HudChampionshipScreen)Hud<HudChampionshipScreen>(ctrl, () => game.HideTutorial());
		var over = GameOver(ctrl, () => game);
		// No country stats are given, so this loading screen has no CountryStats in this scene.
		var loading = LevelLoading(ctrl, null);
		levels.loading = loading;
		ctrl.main = hud;
		ctrl.LoadingScreen = loading;
		// LoadingScreenBody is the same Body that NewScreen created for the loading screen.
		ctrl.LoadingScreenBody = loading.Body;

		var menus = Obj("Menus").AddComponent<GUIController>();
		menus.cam = camera;
		menus.leftSide = Obj("Left", menus.gameObject).transform;
		menus.rightSide = Obj("Right", menus.gameObject).transform;
		menus.gameMenu = Obj("GameMenu", menus.gameObject);
		// Pause and Resume both call game.OnPause first, then PauseGame or ResumeGame
		// respectively.
		Btn(menus.gameMenu, "Pause", b => { game.OnPause(); game.PauseGame(); });
		// The pause menu and the three game-over menus start inactive through Hidden; only
		// gameMenu, with its Pause button, is active at start.
		menus.pauseMenu = Hidden(Obj("PauseMenu", menus.gameObject));
		Label(menus.pauseMenu, "Text", "PAUSED");
		Btn(menus.pauseMenu, "Resume", b => { game.OnPause(); game.ResumeGame(); });
		Btn(menus.pauseMenu, "Restart", b => game.OnRestartGame());
		Btn(menus.pauseMenu, "MainMenu", b => game.OnMainMenu());
		Btn(menus.pauseMenu, "NewMatch", b => game.OnNewMatch());
		menus.gameOverMenu = Hidden(Obj("GameOverMenu", menus.gameObject));
		menus.rateListMenu = Hidden(Obj("RateListMenu", menus.gameObject));
		menus.actionGameOverMenu = Hidden(Obj("ActionGameOverMenu", menus.gameObject));

		// The pitch: goal line at z = 0, posts 7.32 apart, the wall 9.15 m out, the keeper on his line.
		var keeper = Obj("Goalkeeper", null, 0, 0.5f, -0.4f);
		// The keeper stands at z = -0.4, just in front of the goal line, with a 1 × 1.8 × 0.4
		// collider.
		var keeperAI = keeper.AddComponent<GoalkeeperAI>();
		keeperAI.animator = keeper.AddComponent<Animator>();
		Box(keeper, 1f, 1.8f, 0.4f);
		// The wall object sits at x = 2, z = -9.15. Its defenders get local x = 0.5 × (i − 1),
		// that is -0.5, 0 and 0.5, so they stand at world x 1.5, 2 and 2.5.
		var wall = Obj("Wall", null, 2, 0.5f, -9.15f);
		for (int i = 0; i < 3; i++)
		{
			var d = Obj("Defender" + (i + 1), wall, 0.5f * (i - 1));
			d.AddComponent<Defender>().animator = d.AddComponent<Animator>();
			Box(d, 0.5f, 1.8f, 0.3f);
		}
		// The posts stand at x = ±3.72 and are 0.12 thick, so their inner faces are at ±3.66, 7.32
		// apart, matching goalLeftMax and goalRightMax below.
		foreach (var post in new[] { Obj("PostLeft", null, -3.72f, 0.9f), Obj("PostRight", null, 3.72f, 0.9f), Obj("Crossbar", null, 0, 2.1f) })
		{
			post.AddComponent<ColliderEnterSound>();
			// The size is chosen by name. The crossbar is 7.56 wide, from the outer face of one
			// post to the other (2 × 3.72 + 0.12), and 0.12 high; each post is 0.12 × 2.5.
			Box(post, post.name == "Crossbar" ? 7.56f : 0.12f, post.name == "Crossbar" ? 0.12f : 2.5f, 0.12f);
		}
		// The ground is centred at y = -1.35 and is 2 thick, so its top is at y = -0.35, just
		// under the ball start at y = -0.3 and the shadow at y = -0.34.
		Box(Obj("Ground", null, 0, -1.35f, -10), 100, 2, 100);

		// The crowd gets two tribunes of three Renderer rows each, all parented to the crowd
		// object, plus four lights at local (0, 12, 5).
		var crowd = Obj("Crowd").AddComponent<Croud>();
		crowd.tribunes = new CroudTribune[2];
		for (int t = 0; t < 2; t++)
		{
			crowd.tribunes[t] = new CroudTribune { rows = new Renderer[3] };
			for (int r = 0; r < 3; r++) crowd.tribunes[t].rows[r] = Obj("Row" + (r + 1), crowd.gameObject).AddComponent<Renderer>();
		}
		crowd.lights = new GameObject[4];
		for (int i = 0; i < 4; i++) crowd.lights[i] = Obj("Light" + (i + 1), crowd.gameObject, 0, 12, 5);

		// The notification object at y = 1 carries its own SpriteRenderer, a Points child with
		// another SpriteRenderer and a Score child with a TextLabel.
		var notes = Obj("Notifications", null, 0, 1);
		var notifications = notes.AddComponent<GUINotifications>();
		notifications.sprite = notes.AddComponent<SpriteRenderer>();
		notifications.points = Obj("Points", notes).AddComponent<SpriteRenderer>();
		var noteText = Obj("Score", notes);
		noteText.AddComponent<Text>();
		notifications.scoreTF = noteText.AddComponent<TextLabel>();
		notifications.goals = new[] { Blank("goal") };
		notifications.hotGoals = new[] { Blank("hot goal") };
		notifications.miss = new[] { Blank("miss") };
		// Three level sprites, the same count as the entries in game.levels below.
		notifications.levels = new[] { Blank("level 1"), Blank("level 2"), Blank("level 3") };
		notifications.gameover = Blank("game over");
		notifications.pointsSprite = Blank("points");
		notifications.pointSprite = Blank("point");

		var black = Obj("Black");
		black.AddComponent<GUITexture>();
		black.AddComponent<Black>();
		black.AddComponent<GUIResizer>();
		Obj("FPS").AddComponent<FPSDisplayScript>();
		Obj("AdsTimer").AddComponent<AdsTimer>();

		// The Game is created only after every object it is given exists. From here on, the
		// captured game variable that the earlier buttons read is set.
		game = Obj("Game").AddComponent<Game>();
		game.ctrl = ctrl;
		game.lm = levels;
		game.Hud = hud;
		game.GameOverScreen = over;
		// The same ArcadeGameOverScreen is given as both GameOverScreen and gameOverMenu.
		game.gameOverMenu = over;
		game.guiMenusController = menus;
		game.pauseMenu = menus.pauseMenu;
		game.gameMenu = menus.gameMenu;
		game.sounds = sounds;
		game.cameraScript = look;
		game.ChampionshipCamera = camera;
		game.saveScore = Obj("SaveScore").AddComponent<SaveScore>();
		game.footballPlayer = Obj("Kicker").AddComponent<Animator>();
		game.goalKeeper = keeperAI;
		// defenders and wall are the same transform, the parent of the three Defender objects.
		game.defenders = wall.transform;
		game.wall = wall.transform;
		game.croud = crowd;
		game.notifications = notifications;
		// Engine.Prefab turns the built objects into templates for the Game: the black fade, the
		// plain ball and, below, the fire ball.
		game.blackPrefab = Engine.Prefab(black);
		game.ballPrefab = Engine.Prefab(BallPrefab("Ball", "Untagged"));
		// The fire ball differs from the plain ball only by its tag and a child with a
		// ParticleEmitter.
		var fireBall = BallPrefab("FireBall", "Fire ball");
		Obj("Fire", fireBall).AddComponent<ParticleEmitter>();
		game.ballFirePrefab = Engine.Prefab(fireBall);
		game.shadow = Obj("Shadow", null, 0, -0.34f).transform;
		game.goalZone = Obj("GoalLine").transform;
		// The miss zone lies one unit behind the goal line, at z = 1.
		game.missZone = Obj("MissZone", null, 0, 0, 1).transform;
		// ±3.66 are the inner faces of the posts (3.72 minus half of 0.12).
		game.goalLeftMax = Obj("GoalLeftMax", null, -3.66f).transform;
		game.goalRightMax = Obj("GoalRightMax", null, 3.66f).transform;
		var goal = Obj("GoalFlash", null, 0, 1);
		goal.AddComponent<SpriteRenderer>().sprite = Blank("GOAL!");
		game.goal = goal;
		var fail = Obj("MissFlash", null, 0, 1);
		fail.AddComponent<SpriteRenderer>().sprite = Blank("MISSED");
		game.fail = fail;
		game.windTF = TextLabel("Wind", 1, 3);
		game.windTextPostion = game.windTF.transform;
		// The wind text's two x positions, one unit to each side.
		game.xWindL = -1;
		game.xWindR = 1;
		game.windIco = Obj("WindIcon", null, 0, 3).AddComponent<SpriteRenderer>();
		game.windSprite = Blank("wind to the right");
		game.windSpriteR = Blank("wind to the left");
		game.noWindSprite = Blank("no wind");
		game.levelText = TextLabel("LevelLabel", -3, 3);
		game.scoreText = TextLabel("ScoreLabel", 3, 3);
		game.xFactorTF = TextLabel("Multiplier", 3, 2.5f);
		// The ball starts at z = -18, level with Spot1, at y = -0.3.
		game.ballStartPos = Obj("BallStart", null, 0, -0.3f, -18).transform;
		// Each level moves the spot three units further back (z = -18, -21, -24), raises the kick
		// velocity (y from 4 to 5, z from 26 to 30) and raises the wind range (0–1, 1–3, 2–4).
		game.levels = new[]
		{
			new Level { distance = Obj("Spot1", null, 0, 0, -18).transform, velocity = new Vector3(0, 4, 26), minWind = 0, maxWind = 1 },
			new Level { distance = Obj("Spot2", null, 0, 0, -21).transform, velocity = new Vector3(0, 4.5f, 28), minWind = 1, maxWind = 3 },
			new Level { distance = Obj("Spot3", null, 0, 0, -24).transform, velocity = new Vector3(0, 5, 30), minWind = 2, maxWind = 4 },
		};
	}

	void Arcade()
	{
		// The arcade scene builds only a camera, GUICtrl, sounds, the HUD, a game-over screen and
		// the score zones, with no LevelManager or Game.
		var cam = Obj("ArcadeCamera", null, 0, 0, -20);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		var ctrl = Obj("GUICtrl").AddComponent<GUICtrl>();
		ctrl.StartScreen = "HUD";
		Sounds();
		// hud is declared before it is assigned so the lambda can capture the variable; by the
		// time the tutorial's OK is clicked it holds the HudArcadeScreen.
		GuiScreen hud = null;
		hud = Hud<HudArcadeScreen>(ctrl, () => ((HudArcadeScreen)hud).HideTutorial());
		// With a null game, this game-over screen gets only the Leaderboard button. The returned
		// screen is not kept in a variable.
		GameOver(ctrl, null);
		ctrl.main = hud;
		for (int i = 0; i < 3; i++)
		{
			// Three score zones on the goal line at x = -2.5, 0 and 2.5, y = 1, each a 1.5 × 1.5 ×
			// 0.5 trigger.
			var zone = Obj("ScoreZone" + (i + 1), null, 2.5f * (i - 1), 1, 0);
			zone.AddComponent<ArcadeScoreZone>();
			Box(zone, 1.5f, 1.5f, 0.5f).isTrigger = true;
		}
	}

	void LoadingMatch()
	{
		var cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		var screen = Obj("LoadingMatch").AddComponent<LoadingMatchScreen>();
		screen.vs = Obj("VS");
		screen.vs.AddComponent<SpriteRenderer>().sprite = Blank("VS");
		screen.bottomTeam = Obj("BottomTeam");
		screen.topTeam = Obj("TopTeam");
		screen.loading = Obj("Loading");
		screen.loading.AddComponent<Text>().text = "LOADING...";
		// Both arrays have one slot per CountryData row, nine in all. Each country appears once
		// under BottomTeam as a user team and once under TopTeam as an enemy team, at the same
		// index.
		screen.userTeams = new CountryBtn[CountryData.Length];
		screen.enemyTeams = new CountryBtn[CountryData.Length];
		for (int i = 0; i < CountryData.Length; i++)
		{
			screen.userTeams[i] = Team(screen.bottomTeam, CountryData[i]);
			screen.enemyTeams[i] = Team(screen.topTeam, CountryData[i]);
		}
	}

	/// <summary>
	/// country is one CountryData row: [0] is the group, [1] the code, [2] the name. The object and
	/// the CountryBtn use the code, and the Text shows the name in upper case, so "Northern
	/// Ireland" becomes "NORTHERN IRELAND".
	/// </summary>
	static CountryBtn Team(GameObject parent, string[] country)
	{
		var go = Obj(country[1], parent);
		go.AddComponent<SpriteRenderer>().sprite = Blank("flag " + country[1]);
		go.AddComponent<Text>().text = country[2].ToUpper();
		var b = go.AddComponent<CountryBtn>();
		b.country = country[1];
		return b;
	}
}
