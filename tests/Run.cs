// Test helper: one run of the player in this process, as a user starts it, with its own prefs
// file; what it prints is kept.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Run
{
	public readonly StringWriter Out = new StringWriter();
	public readonly string Prefs;

	public Run(string scene = "MainMenu", string prefs = null)
	{
		Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
		Environment.SetEnvironmentVariable("PREFS_FILE", Prefs);
		// A new run of the app: the game's and the plug-ins' statics start empty again.
		foreach (var asm in new[] { typeof(GUICtrl).Assembly, typeof(iTween).Assembly })
			foreach (var type in asm.GetTypes())
				foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly && !type.ContainsGenericParameters) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		Debug.Writer = Out;
		Player = new Player(Out);
		Player.Start(scene);
	}

	public readonly Player Player;

	/// <summary>Plays the commands and returns what they printed.</summary>
	public string Do(params string[] commands)
	{
		int from = Out.GetStringBuilder().Length;
		foreach (var c in commands) Player.Command(c);
		return Out.ToString().Substring(from);
	}

	/// <summary>A new start of the app with the same prefs.</summary>
	public Run Again(string scene = "MainMenu") { return new Run(scene, Prefs); }

	public static T Find<T>(string name) where T : Component
	{
		foreach (var go in Engine.Objects)
			if (go.name == name && go.GetComponent<T>() != null) return go.GetComponent<T>();
		return null;
	}
}
