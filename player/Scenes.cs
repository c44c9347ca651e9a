// The start: the scenes, built from the game's own classes and wired as the Inspector would,
// with made-up data and blank sprites.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class Player
{
	/// <summary>
	/// Each row holds a group letter, a code and a name. The letter is parsed into
	/// CountryGroupName: four countries in A, four in B and one in Z.
	/// </summary>
	static readonly string[][] CountryData =
	{
		new[] { "A", "ENG", "England" }, new[] { "A", "RUS", "Russia" }, new[] { "A", "WAL", "Wales" }, new[] { "A", "SVK", "Slovakia" },
		new[] { "B", "GER", "Germany" }, new[] { "B", "POL", "Poland" }, new[] { "B", "UKR", "Ukraine" }, new[] { "B", "NIR", "Northern Ireland" },
		new[] { "Z", "FRA", "France" },
	};
	/// <summary>
	/// Every group view gets four rows, whatever the number of countries in the group; group Z has
	/// one.
	/// </summary>
	const int RowsPerGroup = 4;

	// ---- building blocks ----

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// The parent is set before the position, so x, y and z are relative to the parent.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Returns the same object so it can wrap a call, as in Hidden(Obj(...)).
	/// </summary>
	static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

	/// <summary>
	/// The sprite carries only a name, which Show prints.
	/// </summary>
	static Sprite Blank(string name) { return new Sprite { name = name }; }

	static Text Label(GameObject parent, string name, string text = "")
	{
		var t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Img(GameObject parent, string name, Sprite sprite = null)
	{
		var i = Obj(name, parent).AddComponent<Image>();
		i.sprite = sprite;
		return i;
	}

	/// <summary>
	/// The Image is added before the Button. The callback receives the button itself, so handlers
	/// such as NoAds can reach components on it.
	/// </summary>
	static Button Btn(GameObject parent, string name, Action<Button> onClick, Sprite sprite = null)
	{
		var go = Obj(name, parent);
		go.AddComponent<Image>().sprite = sprite;
		var b = go.AddComponent<Button>();
		b.onClick.AddListener(() => onClick(b));
		return b;
	}

	static AudioSource Sound(GameObject parent, string name) { return Obj(name, parent).AddComponent<AudioSource>(); }

	/// <summary>
	/// Every screen gets its own Camera, its ctrl and a Body child through Fill.
	/// </summary>
	static T NewScreen<T>(string name, GUICtrl ctrl) where T : GuiScreen
	{
		var go = Obj(name);
		go.AddComponent<Camera>();
		return Fill(go.AddComponent<T>(), ctrl);
	}

	static T Fill<T>(T s, GUICtrl ctrl) where T : GuiScreen
	{
		s.ctrl = ctrl;
		s.Body = Obj("Body", s.gameObject);
		return s;
	}

	/// <summary>
	/// The button is named after its target, such as "Settings" or "back", and passes itself to the
	/// screen's OnBtnClick.
	/// </summary>
	static Button Nav(GuiScreen screen, GameObject parent, string target) { return Btn(parent, target, b => screen.OnBtnClick(b)); }

	/// <summary>
	/// Builds a Loading holder with its text and an empty Content area under the Body, and returns
	/// Content for the views built into it.
	/// </summary>
	static GameObject Overlay(GuiScreen s)
	{
		s.LoadingOverlay = Obj("Loading", s.Body);
		Label(s.LoadingOverlay, "Text", "LOADING...");
		s.ContentArea = Obj("Content", s.Body);
		return s.ContentArea;
	}

	/// <summary>
	/// One AudioSource child per sound field. Each scene that calls this gets its own Sounds
	/// object.
	/// </summary>
	static SoundsController Sounds()
	{
		var go = Obj("Sounds");
		var s = go.AddComponent<SoundsController>();
		s.goal = Sound(go, "Goal"); s.kick = Sound(go, "Kick"); s.firekick = Sound(go, "FireKick");
		s.shtanga = Sound(go, "Post"); s.click = Sound(go, "Click");
		s.mainBg = Sound(go, "MatchMusic"); s.menuMusicBg = Sound(go, "MenuMusic");
		return s;
	}

	static Country[] Countries()
	{
		var list = new List<Country>();
		foreach (var c in CountryData)
			list.Add(new Country { GroupName = (CountryGroupName)Enum.Parse(typeof(CountryGroupName), c[0]), UefaCode = c[1], Name = c[2], Flag = Blank("flag " + c[1]) });
		return list.ToArray();
	}

	static CountryStats Stats()
	{
		var s = Obj("CountryStats").AddComponent<CountryStats>();
		s.Countries = Countries();
		// Groups A, B and Z, each with only its GroupName set.
		s.Groups = new[] { CountryGroupName.A, CountryGroupName.B, CountryGroupName.Z }.Select(g => new CountryGroup { GroupName = g }).ToArray();
		return s;
	}

	/// <summary>
	/// A team panel is a button named Image with no callback of its own here, plus an empty Text.
	/// </summary>
	static GameObject TeamPanel(GameObject parent, string name, Action<Button> onClick)
	{
		var panel = Obj(name, parent);
		Btn(panel, "Image", onClick);
		Label(panel, "Text");
		return panel;
	}

	/// <summary>The standings views: groups of rows (flag, name, toggle, score) and, if asked, the overall table.</summary>
	static CountryStatsRenderer Standings(GuiScreen screen, CountryStats data, GameObject content, bool toggles, bool overall)
	{
		// The renderer and one ToggleGroup go on the screen's own object. That group is shared by
		// every row toggle in this view.
		var r = screen.gameObject.AddComponent<CountryStatsRenderer>();
		r.CountryData = data;
		var group = screen.gameObject.AddComponent<ToggleGroup>();
		r.GroupsView = Obj("Groups", content);
		var list = Obj("List", r.GroupsView);
		r.GroupElements = new CountryGroupRenderElement[data.Groups.Length];
		for (int g = 0; g < data.Groups.Length; g++)
		{
			// Group boxes are laid out 10 apart in x: 0, 10 and 20 for the three groups.
			var box = Obj("Group" + (g + 1), list, 10 * g);
			Label(Obj("Header", box), "Title");
			r.GroupElements[g] = new CountryGroupRenderElement { Countries = new CountryRenderElement[RowsPerGroup] };
			for (int i = 0; i < RowsPerGroup; i++)
				r.GroupElements[g].Countries[i] = Row(box, "Row" + (i + 1), toggles ? screen : null, group);
		}
		if (overall)
		{
			r.OverallView = Obj("Overall", content);
			r.OverallElements = new CountryOverallRenderElement[data.Countries.Length];
			for (int i = 0; i < data.Countries.Length; i++)
				r.OverallElements[i] = new CountryOverallRenderElement { Country = Row(r.OverallView, "Row" + (i + 1), null, null) };
		}
		return r;
	}

	static CountryRenderElement Row(GameObject parent, string name, GuiScreen screen, ToggleGroup group)
	{
		var row = Obj(name, parent);
		var e = new CountryRenderElement { Flag = Img(row, "Flag").gameObject, Name = Label(row, "Name").gameObject };
		var toggle = Obj(screen != null ? "Toggle" : "NoToggle", row);
		if (screen != null)
		{
			var t = toggle.AddComponent<Toggle>();
			t.group = group;
			// The listener fires on every change, on or off, and passes the toggle to the screen.
			t.onValueChanged.AddListener(on => screen.OnToggle(t));
		}
		e.Score = Label(row, "Score").gameObject;
		return e;
	}

	// ---- MainMenu ----

	void MainMenu()
	{
		var camera = Obj("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 5;

		var ctrl = Obj("GUICtrl").AddComponent<GUICtrl>();
		var levels = Obj("LevelManager").AddComponent<LevelManager>();
		levels.ctrl = ctrl;
		levels.mainMenuCamera = camera.camera;
		ctrl.levelManager = levels;
		var sounds = Sounds();
		Obj("AdmobManager").AddComponent<AdmobManager>();
		Obj("InAppController").AddComponent<InAppController>();
		// One CountryStats object is shared by the Prepare, Teams, Opponents and CountryStats
		// screens and by the loading screen.
		var data = Stats();

		// Main
		var main = NewScreen<MainMenuScreen>("Main", ctrl);
		main.menuContent = Obj("Menu", main.Body);
		// Settings sits directly on the Body. Prepare and CountryStats sit in menuContent, while
		// Arcade and Training call the ctrl directly.
		Nav(main, main.Body, "Settings");
		foreach (var s in new[] { "Prepare", "CountryStats" }) Nav(main, main.menuContent, s);
		Btn(main.menuContent, "Arcade", b => ctrl.OnPlayArcade());
		Btn(main.menuContent, "Training", b => ctrl.OnPlayTraining());
		Btn(main.menuContent, "Leaderboard", b => main.OnShowLeaderBoard());
		Btn(main.menuContent, "RateUs", b => main.gameObject.SendMessage("OnRateUs"));
		// The InAppButton is added after the button is built. The lambda looks it up only on
		// click, so this order works.
		var noAds = Btn(main.menuContent, "NoAds", b => b.GetComponent<InAppButton>().BuyNoAds());
		noAds.gameObject.AddComponent<InAppButton>();
		var chooser = Obj("Chooser", main.menuContent);
		chooser.AddComponent<CountryChooser>().mainMenuController = main;
		var buttons = chooser.AddComponent<CountriesList>();
		buttons.list = new CountryBtn[CountryData.Length];
		for (int i = 0; i < CountryData.Length; i++)
		{
			// Chooser buttons are laid out 2 apart: ENG at x = 0, RUS at 2, up to FRA at 16. Show
			// reports the one nearest world x = 0.
			var b = Obj(CountryData[i][1], chooser, 2 * i);
			(buttons.list[i] = b.AddComponent<CountryBtn>()).country = CountryData[i][1];
		}

		main.popup = Obj("Popup", main.Body);
		var title = Label(main.popup, "Title");
		title.gameObject.AddComponent<LangTextUI>().langs = new[]
		{
			new LangTextUIPrefs { lang = SystemLanguage.English, text = "Welcome to the free-kick championship!" },
			new LangTextUIPrefs { lang = SystemLanguage.Russian, text = "Добро пожаловать на чемпионат по штрафным!" },
		};
		var news = Label(main.popup, "News");
		news.gameObject.AddComponent<LoadText>().tf = news;
		var slides = Obj("Slides", main.popup).AddComponent<SlideController>();
		slides.pagesConteiner = Obj("Pages", slides.gameObject).transform;
		// Page2 sits at local x = 720, one page width to the right of Page1.
		slides.pages = new[] { Obj("Page1", slides.pagesConteiner.gameObject), Obj("Page2", slides.pagesConteiner.gameObject, 720) };
		Label(slides.pages[0], "Text", "Drag the ball to kick it.");
		Label(slides.pages[1], "Text", "Score in a row for the fire ball.");
		var showOnStart = Obj("ShowOnStart", main.popup).AddComponent<Toggle>();
		showOnStart.isOn = true;
		main.showOnStartToggle = showOnStart;
		Btn(main.popup, "RateUs", b => main.gameObject.SendMessage("OnRateUs"));
		Btn(main.popup, "OK", b => main.ShowContent());
		// Each screen that needs one gets its own hidden Thanks popup, closed by ThanksOK.
		main.thanksPopup = ThanksPopup(main);

		// Settings
		var settings = NewScreen<OptionsScreen>("Settings", ctrl);
		settings.soundVolume = Obj("SoundVolume", settings.Body).AddComponent<Slider>();
		// Slider changes go straight to the SoundsController built above.
		settings.soundVolume.onValueChanged.AddListener(v => sounds.SoundVolumeChange(v));
		settings.musicVolume = Obj("MusicVolume", settings.Body).AddComponent<Slider>();
		settings.musicVolume.onValueChanged.AddListener(v => sounds.MusicVolumeChange(v));
		Btn(settings.Body, "Restore", b => settings.OnRestorePurcheses());
		Btn(settings.Body, "MoreGames", b => settings.gameObject.SendMessage("OnMoreGames"));
		Btn(settings.Body, "Close", b => settings.OnDismissEvent());
		Nav(settings, settings.Body, "back");
		settings.thanksPopup = ThanksPopup(settings);

		// Prepare, Teams, Opponents
		var prepare = NewScreen<PrepareMatchScreen>("Prepare", ctrl);
		var teams = NewScreen<TeamSelectionScreen>("Teams", ctrl);
		var opponents = NewScreen<OpponentSelectionScreen>("Opponents", ctrl);
		prepare.countriesStats = data;
		prepare.teamSelectionScreen = teams;
		prepare.opponentSelectionScreen = opponents;
		// Each choice holder carries a Nav button. The two selection panels start hidden and open
		// their screen through OnLoadScreen.
		prepare.PlayerTeamChoice = Obj("PlayerTeamChoice", prepare.Body);
		Nav(prepare, prepare.PlayerTeamChoice, "Teams");
		prepare.OpponentTeamChoice = Obj("OpponentTeamChoice", prepare.Body);
		Nav(prepare, prepare.OpponentTeamChoice, "Opponents");
		prepare.PlayerTeamSelection = Hidden(TeamPanel(prepare.Body, "PlayerTeam", b => prepare.OnLoadScreen(teams)));
		prepare.OpponentTeamSelection = Hidden(TeamPanel(prepare.Body, "OpponentTeam", b => prepare.OnLoadScreen(opponents)));
		var play = Btn(prepare.Body, "Play", b => prepare.OnStartChampionship());
		prepare.PlayButton = play.gameObject;
		// The Play button's image and the two sprites are handed to the screen, which swaps
		// between "play" and "play disabled".
		prepare.PlayButtonImage = play.image;
		prepare.PlayBtnEnabled = Blank("play");
		prepare.PlayBtnDisabled = Blank("play disabled");
		Nav(prepare, prepare.Body, "back");
		ctrl.prepare = prepare;
		ctrl.team = teams;

		teams.CountryData = data;
		// The team screen shows groups with toggles and no overall table.
		Standings(teams, data, Overlay(teams), true, false);
		Nav(teams, teams.Body, "back");
		opponents.CountryData = data;
		var oppRenderer = Standings(opponents, data, Overlay(opponents), true, false);
		// GroupsView's first child is List. MaximizeRectTransform on it remembers List's start,
		// and ScrollRectSnap moves List. SetSnapItem(2) reads group 3's x of 20 and moves List to
		// x = -20.
		oppRenderer.GroupsView.transform.GetChild(0).gameObject.AddComponent<MaximizeRectTransform>();
		oppRenderer.GroupsView.AddComponent<ScrollRectSnap>().content = oppRenderer.GroupsView.transform.GetChild(0);
		var pager = Obj("Pager", opponents.ContentArea).AddComponent<GraphicPager>();
		pager.ScrollSnap = oppRenderer.GroupsView;
		pager.normal = Obj("Dots", pager.gameObject);
		pager.active = Obj("Active", pager.gameObject);
		// One dot and one active dot per group, three of each.
		for (int i = 0; i < data.Groups.Length; i++)
		{
			Img(pager.normal, "Dot" + (i + 1), Blank("dot"));
			Img(pager.active, "Page" + (i + 1), Blank("active dot"));
		}
		Btn(opponents.ContentArea, "Prev", b => pager.PrevPage());
		Btn(opponents.ContentArea, "Next", b => pager.NextPage());
		Nav(opponents, opponents.Body, "back");

		// CountryStats
		var stats = NewScreen<CountryStatsScreen>("CountryStats", ctrl);
		stats.CountryData = data;
		// The stats screen has no toggles but has the overall table, and sets SelectedTeamFirst on
		// its renderer.
		Standings(stats, data, Overlay(stats), false, true).SelectedTeamFirst = true;
		stats.GroupsOn = Blank("groups on"); stats.GroupsOff = Blank("groups off");
		stats.OverallOn = Blank("overall on"); stats.OverallOff = Blank("overall off");
		// Groups starts with its "on" sprite and Overall with its "off" sprite.
		stats.GroupsBtn = Btn(stats.Body, "Groups", b => stats.OnModeChange("Groups"), stats.GroupsOn).image;
		stats.OverallBtn = Btn(stats.Body, "Overall", b => stats.OnModeChange("Overall"), stats.OverallOff).image;
		Nav(stats, stats.Body, "back");

		// This loading screen, unlike the championship's, gets the shared country stats.
		var loading = LevelLoading(ctrl, data);
		levels.loading = loading;
		ctrl.main = main;
		ctrl.LoadingScreen = loading;
		ctrl.LoadingScreenBody = loading.Body;
	}

	static GameObject ThanksPopup(GuiScreen screen)
	{
		var popup = Hidden(Obj("Thanks", screen.Body));
		Label(popup, "Text", "Thank you! Ads are off.");
		Btn(popup, "ThanksOK", b => popup.SetActive(false));
		return popup;
	}

	static LevelLoadingScreen LevelLoading(GUICtrl ctrl, CountryStats data)
	{
		var loading = NewScreen<LevelLoadingScreen>("Level loading", ctrl);
		loading.gameObject.AddComponent<Animator>();
		loading.countriesStats = data;
		loading.ChampionshipAnimation = Obj("ChampionshipAnimation", loading.Body);
		loading.PlayerTeamSelection = TeamPanel(loading.ChampionshipAnimation, "PlayerTeam", b => { });
		Label(loading.ChampionshipAnimation, "VS", "VS");
		loading.OpponentTeamSelection = TeamPanel(loading.ChampionshipAnimation, "OpponentTeam", b => { });
		loading.loadingBar = Obj("LoadingBar", loading.Body);
		Label(loading.loadingBar, "Text", "LOADING...");
		return loading;
	}
}
