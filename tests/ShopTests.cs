/*
 * Drives the game through scripted Run sessions and checks what comes back. Do takes a sequence of
 * commands such as click, drag, wait and show and returns the text they produced, which the tests
 * match alongside scene objects and the prefs file. The tests cover the country chooser, the
 * versus screen, purchase and restore, banner and interstitial pacing, and the leaderboard.
 * Run.Again starts a new session, which the tests use to check that state carries over to the next
 * start.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ShopTests
{
	[Fact]
	public void ChooserDragSettlesOnACountry()
	{
		var run = new Run();
		Assert.Contains("chooser Chooser: WAL at the centre", run.Do("click OK", "drag -300 0 Chooser", "show"));
		// Dragging 300 units left must leave the chooser snapped so that Wales sits at x 0, to
		// three decimal places.
		Assert.Equal(0, Run.Find<CountryBtn>("WAL").transform.position.x, 3);
	}

	[Fact]
	public void VsScreenShowsOnlyTheChosenTeamsThenLoadsTheMatch()
	{
		var prefs = Path.GetTempFileName();
		// Tab-separated prefs preset both teams, so the loading scene has a pairing without going
		// through the menu.
		File.WriteAllText(prefs, "PlayerTeam\tGER\nOpponentTeam\tFRA\n");
		var run = new Run("LoadingMatch", prefs);
		var vs = run.Do("wait 0.5", "show");
		Assert.Contains("sprite VS: VS", vs);
		Assert.Contains("text BottomTeam/GER: GERMANY", vs);
		Assert.Contains("text TopTeam/FRA: FRANCE", vs);
		// Only the chosen pair may appear, so the other countries' slots must stay hidden.
		Assert.DoesNotContain("BottomTeam/FRA", vs);
		Assert.DoesNotContain("TopTeam/ENG", vs);
		// After a further 2 seconds, the loading scene has moved on to the match scene.
		Assert.Contains("scene: Championship", run.Do("wait 2"));
	}

	[Fact]
	public void RestoreFindsNothingAndLeavesTheBuyButtonEnabled()
	{
		var run = new Run();
		run.Do("click OK", "click Settings");
		// Restoring on a fresh prefs file reports zero owned products, so nothing is unlocked.
		Assert.Contains("[billing] owned: 0", run.Do("click Restore", "wait 1.5"));
		// The trailing newline pins the end of the line, so the button must be listed without the
		// disabled marker.
		Assert.Contains("button Menu/NoAds\n", run.Do("click back"));
	}

	[Fact]
	public void UnpaidPurchaseFailsAndTheButtonComesBack()
	{
		var run = new Run();
		// The button is disabled while the purchase is pending, which blocks a second tap.
		Assert.Contains("button Menu/NoAds (disabled)", run.Do("click OK", "click NoAds", "show"));
		var after = run.Do("wait 1", "show");
		Assert.Contains("[billing] purchase remove_ads not paid", after);
		Assert.Contains("button Menu/NoAds\n", after);
		// A failed purchase must not write the no_ads flag into the prefs.
		Assert.DoesNotContain("no_ads", File.ReadAllText(run.Prefs));
	}

	[Fact]
	public void PaidPurchaseRemovesTheAdsAndRestoreFindsIt()
	{
		var run = new Run();
		// Marks the next purchase as paid; the test above runs without this call and gets a
		// not-paid result.
		GoogleIAB.ApproveNextPurchaseForTest();
		var paid = run.Do("click OK", "click NoAds", "wait 1", "show");
		Assert.Contains("[ads] banner hidden", paid);
		Assert.Contains("Thanks/Text: Thank you!", paid);
		Assert.DoesNotContain("button Menu/NoAds", paid);
		Assert.Contains("no_ads\ttrue", File.ReadAllText(run.Prefs));
		var restored = run.Do("click Settings", "click Restore", "wait 1.5", "show");
		Assert.Contains("[billing] owned: 1", restored);
		Assert.Contains("screen: Settings", restored);
		Assert.Contains("Thanks/Text: Thank you!", restored);
		// On a new start with no_ads saved, repeated Settings visits and a 3 second wait must
		// produce no ads output at all.
		var again = run.Again().Do("click OK", "click Settings", "click back", "click Settings", "click back", "click Settings", "click back", "click Settings", "wait 3", "show");
		Assert.DoesNotContain("[ads]", again);
		Assert.DoesNotContain("button Menu/NoAds", again);
	}

	[Fact]
	public void InterstitialShowsOnTheFourthRequestAndNotTooOften()
	{
		var run = new Run();
		Assert.Equal("TopCenter", AdMobAndroid.banner);
		// Lowers showNotOftenMin so that the short wait in the last step is enough to pass the
		// spacing check.
		AdmobManager.instance.showNotOftenMin = 0.1f;
		run.Do("click OK", "wait 5");
		// Three Settings openings count as requests but stay below the showing threshold.
		var three = run.Do("click Settings", "click back", "click Settings", "click back", "click Settings", "click back");
		Assert.DoesNotContain("interstitial shown", three);
		Assert.Contains("[ads] interstitial shown", run.Do("click Settings"));
		// Another four requests come too soon after the last interstitial, so none is shown.
		var soon = run.Do("click back", "click Settings", "click back", "click Settings", "click back", "click Settings", "click back", "click Settings");
		Assert.DoesNotContain("interstitial shown", soon);
		Assert.Contains("[ads] interstitial shown", run.Do("click back", "wait 3", "click Settings"));
	}

	[Fact]
	public void InterstitialNotLoadedYetShowsWhenItArrives()
	{
		var run = new Run();
		// Every request qualifies and there is no spacing, which leaves load timing as the only
		// gate.
		AdmobManager.instance.showEachRequest = 1;
		AdmobManager.instance.showNotOftenMin = 0;
		var first = run.Do("click Settings");
		Assert.DoesNotContain("interstitial shown", first);
		var arrived = run.Do("wait 2");
		// The request made before loading is kept, so the ad shows once it loads, and only after
		// the load message.
		Assert.True(arrived.IndexOf("[ads] interstitial loaded") < arrived.IndexOf("[ads] interstitial shown"), arrived);
	}

	[Fact]
	public void MatchHidesTheBannerAndItsTimerPauseAndResumeDriveTheAds()
	{
		var prefs = Path.GetTempFileName();
		File.WriteAllText(prefs, "PlayerTeam\tGER\nOpponentTeam\tFRA\n");
		var run = new Run("MainMenu", prefs);
		Assert.Contains("[ads] banner hidden", run.Do("click OK", "click Prepare", "click Play", "wait 3.5"));
		AdmobManager.instance.showEachRequest = 1;
		AdmobManager.instance.showNotOftenMin = 0;
		// With no menu input, an interstitial appears during 45 seconds of play, so the running
		// match makes the request.
		Assert.Contains("[ads] interstitial shown", run.Do("wait 45"));
		// Pausing brings the banner back and shows an interstitial, and resuming hides the banner
		// again.
		var paused = run.Do("wait 3", "click Pause");
		Assert.Contains("[ads] banner shown at TopCenter", paused);
		Assert.Contains("[ads] interstitial shown", paused);
		Assert.Contains("[ads] banner hidden", run.Do("click Resume"));
	}

	[Fact]
	public void LeaderboardShowsTheScoresBestFirst()
	{
		var run = new Run();
		Assert.Contains("[leaderboard] no scores", run.Do("click OK", "click Leaderboard"));
		// Scores are posted straight to the service, and the list must show the highest first.
		SocialService.instance.PostScore(3);
		SocialService.instance.PostScore(12);
		Assert.Contains("[leaderboard] 12, 3", run.Do("click Leaderboard"));
	}
}
