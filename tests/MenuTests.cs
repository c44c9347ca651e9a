using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void ButtonsOpenScreensAndBackReturns()
	{
		var run = new Run();
		Assert.Contains("screen: Main", run.Do("show"));
		Assert.Contains("screen: Settings", run.Do("click Settings"));
		Assert.Contains("screen: Main", run.Do("click back"));
		// OK closes the welcome popup. With no team chosen, Prepare shows no player team text.
		run.Do("click OK");
		var prepare = run.Do("click Prepare");
		Assert.Contains("screen: Prepare", prepare);
		Assert.DoesNotContain("PlayerTeam/Text", prepare);
		Assert.Contains("screen: Teams", run.Do("click Teams"));
		Assert.Contains("screen: Prepare", run.Do("click back"));
		Assert.Contains("[quit]", run.Do("key escape"));
	}

	[Fact]
	public void ResumeCoversTheScreenWithLoadingForAMoment()
	{
		var run = new Run();
		// The app-level pause and resume, not the in-game button.
		run.Do("pause");
		Assert.Contains("screen: Level loading", run.Do("resume"));
		Assert.Contains("screen: Main", run.Do("wait 1"));
	}

	[Fact]
	public void TransitionToPrefPicksTheStartScreenOnce()
	{
		var prefs = Path.GetTempFileName();
		File.WriteAllText(prefs, "TransitionTo\tSettings\n");
		var run = new Run("MainMenu", prefs);
		Assert.Contains("screen: Settings", run.Do("show"));
		// The pref is removed once read, so the next start opens Main again.
		Assert.DoesNotContain("TransitionTo", File.ReadAllText(prefs));
		Assert.Contains("screen: Main", run.Again().Do("show"));
	}

	[Fact]
	public void PopupShowsUntilSwitchedOffAndItsLinksOpen()
	{
		var run = new Run();
		var shown = run.Do("show");
		Assert.Contains("Popup/Title: Welcome", shown);
		Assert.Contains("[open url] market://details?id=com.example.freekickgame", run.Do("click RateUs"));
		run.Do("click Settings");
		Assert.Contains("[open url] market://search", run.Do("click MoreGames"));
		// Switching ShowOnStart off keeps the popup away, also after a restart.
		run.Do("click back", "toggle ShowOnStart", "click OK");
		Assert.DoesNotContain("Popup/", run.Do("show"));
		Assert.DoesNotContain("Popup/", run.Again().Do("show"));
	}

	[Fact]
	public void PopupTitleFollowsTheSystemLanguage()
	{
		var lang = Environment.GetEnvironmentVariable("LANG");
		Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
		// LANG is restored in finally so later tests keep the default language.
		try { Assert.Contains("Title: Добро пожаловать", new Run().Do("show")); }
		finally { Environment.SetEnvironmentVariable("LANG", lang); }
	}

	[Fact]
	public void SoundVolumeIsSavedAndComesBack()
	{
		var run = new Run();
		run.Do("click Settings", "slide SoundVolume 0.8", "slide MusicVolume 0.3", "click back");
		// Clicks play at the sound volume, not at the music volume.
		Assert.Contains("[audio] Click plays (volume 0.8)", run.Do("click OK"));
		var again = run.Again().Do("click Settings");
		Assert.Contains("slider SoundVolume: 0.80", again);
		Assert.Contains("slider MusicVolume: 0.30", again);
	}
}
