// The start: does the Unity player's part. It builds the scenes (Scenes.cs), runs the frames and
// feeds typed input; it never calls the game's logic itself.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public partial class Player
{
	/// <summary>
	/// Thirty frames run after each command. At the sixty frames a second that wait assumes, that
	/// is half a second.
	/// </summary>
	const int FramesPerCommand = 30;
	readonly TextWriter output;

	public Player(TextWriter output)
	{
		this.output = output;
	}

	/// <summary>
	/// The first argument picks the start scene, with "MainMenu" as the default. Each stdin line is
	/// then one command until quit. If input ends first, a final "quit" goes through
	/// Application.Quit.
	/// </summary>
	public static void Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		var player = new Player(Console.Out);
		player.Start(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while (!player.Quit && (line = Console.ReadLine()) != null)
			player.Command(line);
		if (!player.Quit) player.Command("quit");
	}

	/// <summary>
	/// Quit reads the engine's flag, so it turns true only after something calls Application.Quit.
	/// </summary>
	public bool Quit { get { return Engine.QuitRequested; } }

	/// <summary>A new run: the engine reset, the scenes registered, the first scene built and started.</summary>
	public void Start(string scene)
	{
		// The output writer is handed to the engine before the reset and the first scene are
		// built.
		Engine.Out = output;
		Engine.Reset();
		// The scene table is cleared and refilled, so a second Start re-registers the four
		// builders. The keys are the names LoadScene accepts.
		Engine.Scenes.Clear();
		Engine.Scenes["MainMenu"] = MainMenu;
		Engine.Scenes["Championship"] = Championship;
		Engine.Scenes["Arcade"] = Arcade;
		Engine.Scenes["LoadingMatch"] = LoadingMatch;
		Engine.LoadScene(scene);
		Frames(FramesPerCommand);
	}

	void Frames(int n)
	{
		// Stops early once quit is requested, so no frames run after quitting.
		for (int i = 0; i < n && !Quit; i++) Engine.Frame();
	}

	public void Command(string line)
	{
		// Splits on spaces and drops empty entries, so "click   OK" gives ["click", "OK"]. A blank
		// line, or any line after quitting, returns without an echo.
		var w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || Quit) return;
		output.WriteLine("> " + line.Trim());
		// The shown screen is taken before and after the command. Show is printed only if it
		// changed, compared with object != and so by reference.
		var before = Shown();
		switch (w[0])
		{
			case "click":
				// A button that is found but not interactable is reported and not clicked.
				var b = Find<Button>(Arg(w, 1));
				if (b == null) output.WriteLine("no button " + Arg(w, 1));
				else if (!b.interactable) output.WriteLine("button " + b.name + " is disabled");
				else b.onClick.Invoke();
				break;
			case "toggle":
				var t = Find<Toggle>(Arg(w, 1));
				if (t == null) output.WriteLine("no toggle " + Arg(w, 1));
				else t.isOn = !t.isOn;
				break;
			case "slide":
				var s = Find<Slider>(Arg(w, 1));
				if (s == null) output.WriteLine("no slider " + Arg(w, 1));
				else s.value = Number(Arg(w, 2));
				break;
			case "drag":
				Drag(Number(Arg(w, 1)), Number(Arg(w, 2)), w.Length > 3 ? w[3] : null);
				break;
			case "key":
				// Escape is set true only for "key escape"; any other word clears it.
				Input.escape = Arg(w, 1) == "escape";
				break;
			case "pause":
				Engine.ApplicationPause(true);
				break;
			case "resume":
				Engine.ApplicationPause(false);
				break;
			case "wait":
				// Seconds are turned into frames at 60 a second, minus the 30 still run after the
				// switch. "wait 2" gives 90 + 30 = 120 frames. Under half a second the count is
				// negative, Frames runs none, and only the 30 remain.
				Frames((int)(Number(Arg(w, 1)) * 60) - FramesPerCommand);
				break;
			case "show":
				Show();
				// show prints and returns at once, with no frames run.
				return;
			case "quit":
				Application.Quit();
				break;
			// An unknown word prints the usage and runs no frames.
			default:
				output.WriteLine("commands: click NAME, toggle NAME, slide NAME VALUE, drag DX DY [NAME], key escape, pause, resume, wait SECONDS, show, quit");
				return;
		}
		Frames(FramesPerCommand);
		if (Quit) output.WriteLine("[quit]");
		else if (Shown() != before) Show();
	}

	/// <summary>The shown screen, or the scene when it has none.</summary>
	static object Shown()
	{
		// The GUICtrl's current screen is used if its object is active. Otherwise it is the first
		// GuiScreen in Engine.Objects with an active Body, and otherwise the scene name.
		if (GUICtrl.instance != null && GUICtrl.instance.current != null && GUICtrl.instance.current.gameObject.activeInHierarchy)
			return GUICtrl.instance.current;
		foreach (var go in Engine.Objects)
		{
			var screen = go.GetComponent<GuiScreen>();
			if (screen != null && screen.Body != null && screen.Body.activeInHierarchy) return screen;
		}
		return Engine.SceneName;
	}

	/// <summary>
	/// A missing word gives "", which Number turns into 0.
	/// </summary>
	static string Arg(string[] w, int i) { return i < w.Length ? w[i] : ""; }

	static float Number(string s)
	{
		float v;
		// Invariant culture, so "0.5" parses the same in any locale; anything unparsable gives 0.
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
	}

	/// <summary>A finger drag from the screen centre over six frames; NAME is the object under the finger.</summary>
	void Drag(float dx, float dy, string name)
	{
		// The press starts at the screen centre, one frame passes, then six frames each move 1/6
		// further. "drag 60 0" moves 10 pixels per frame to the centre plus (60, 0). The release
		// is set last and is seen in the 30 frames Command runs next.
		var centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		Input.mousePosition = centre;
		Input.mouseDown = true;
		if (name != null)
		{
			// OnMouseDown is sent to the named object before the first frame, so the object gets
			// the press before any movement.
			var target = FindObject<Transform>(name);
			if (target == null) output.WriteLine("no object " + name);
			else target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		}
		Engine.Frame();
		for (int i = 1; i <= 6; i++)
		{
			Input.mousePosition = centre + new Vector3(dx, dy, 0) * (i / 6f);
			Engine.Frame();
		}
		Input.mouseUp = true;
	}

	/// <summary>The shown screen: its name and the active texts, images, toggles, buttons and sliders under it, then those outside every screen, then the labels drawn.</summary>
	void Show()
	{
		output.WriteLine("scene: " + Engine.SceneName);
		var current = Shown() as GuiScreen;
		if (current != null)
		{
			output.WriteLine("screen: " + current.name);
			// GetComponentsInChildren includes the screen's own object, so the screen itself is
			// described first, then its descendants.
			foreach (var go in current.GetComponentsInChildren<Transform>()) Describe(go.gameObject);
		}
		foreach (var go in Engine.Objects)
			if (go.activeInHierarchy && go.GetComponentInParent<GuiScreen>() == null) Describe(go);
		foreach (var label in GUI.labels.Values) output.WriteLine("  label: " + label);
	}

	void Describe(GameObject go)
	{
		// Only one parent level is shown, as in "Body/Settings".
		string name = go.transform.parent != null ? go.transform.parent.name + "/" + go.name : go.name;
		var text = go.GetComponent<Text>();
		if (text != null) output.WriteLine("  text " + name + ": " + text.text);
		var image = go.GetComponent<Image>();
		// Images on buttons are skipped here and printed in the button's line instead. The colour
		// is added only when it does not print as "white".
		if (image != null && image.sprite != null && go.GetComponent<Button>() == null) output.WriteLine("  image " + name + ": " + image.sprite.name + (image.color.ToString() == "white" ? "" : " (" + image.color + ")"));
		var sprite = go.GetComponent<SpriteRenderer>();
		if (sprite != null && sprite.enabled && sprite.sprite != null) output.WriteLine("  sprite " + name + ": " + sprite.sprite.name);
		var toggle = go.GetComponent<Toggle>();
		// Toggles and sliders are named by their own name alone, without the parent.
		if (toggle != null) output.WriteLine("  toggle " + go.name + ": " + (toggle.isOn ? "on" : "off"));
		var button = go.GetComponent<Button>();
		if (button != null) output.WriteLine("  button " + name + (button.image != null && button.image.sprite != null ? " [" + button.image.sprite.name + "]" : "") + (button.interactable ? "" : " (disabled)"));
		var slider = go.GetComponent<Slider>();
		if (slider != null) output.WriteLine("  slider " + go.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
		var chooser = go.GetComponent<CountryChooser>();
		if (chooser != null)
		{
			CountryBtn centre = null;
			// Reports the chooser button nearest world x = 0. On a tie the first one found is
			// kept.
			foreach (var c in go.GetComponentsInChildren<CountryBtn>())
				if (centre == null || Math.Abs(c.transform.position.x) < Math.Abs(centre.transform.position.x)) centre = c;
			if (centre != null) output.WriteLine("  chooser " + go.name + ": " + centre.country + " at the centre");
		}
	}

	/// <summary>An active object by name (or by the end of its path, as in Parent/Name) with a T, under the shown screen first.</summary>
	GameObject FindObject<T>(string name) where T : Component
	{
		GameObject found = null;
		foreach (var go in Engine.Objects)
		{
			// Path starts with "/", so EndsWith("/" + name) matches whole segments only. "OK"
			// matches ".../Popup/OK" but not ".../ThanksOK", and "Popup/OK" also works.
			if (!go.activeInHierarchy || !Path(go).EndsWith("/" + name) || go.GetComponent<T>() == null) continue;
			var screen = go.GetComponentInParent<GuiScreen>();
			// A match under the shown screen, or under no screen, returns at once. Otherwise the
			// first match is kept as a fallback.
			if (screen == null || (object)screen == Shown()) return go;
			if (found == null) found = go;
		}
		return found;
	}

	T Find<T>(string name) where T : Component
	{
		var go = FindObject<T>(name);
		return go != null ? go.GetComponent<T>() : null;
	}

	static string Path(GameObject go)
	{
		// Builds the path from the root with a leading slash, as in "/Main/Body/Menu/Arcade".
		return (go.transform.parent != null ? Path(go.transform.parent.gameObject) : "") + "/" + go.name;
	}
}
