using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
	// With the default seed: a kick 20 px to the left scores, then one 40 px to the left and one
	// 20 px to the left again; 300 px to the side goes wide; the first kick 70 px to the left hits
	// the wall.
	static string Kick(Run run, int dx) { return run.Do("drag " + dx + " 300", "wait 3"); }

	/// <summary>Three misses after a first kick (the tutorial closed on the way): the next miss ends the match.</summary>
	static Run OneMissLeft(Run run, int first)
	{
		// The third kick brings level 2, whose tutorial must be closed with OK before another kick
		// counts.
		Kick(run, first); Kick(run, 300); Kick(run, 300);
		run.Do("click OK");
		Kick(run, 300);
		return run;
	}

	static Run GameOverWithOneGoal(Run run)
	{
		// The first kick, 20 px to the left, scores, so the match ends on 1 point.
		Kick(OneMissLeft(run, -20), 300);
		return run;
	}

	[Fact]
	public void KickThatScoresAddsPoints()
	{
		// Waiting 1 rather than 3 keeps the goal flash and audio lines on screen for "show".
		var shown = new Run("Championship").Do("drag -20 300", "wait 1", "show");
		Assert.Contains("[audio] Kick plays", shown);
		Assert.Contains("[audio] Goal plays", shown);
		Assert.Contains("Score/Text: 1", shown);
		Assert.Contains("sprite GoalFlash: GOAL!", shown);
		Assert.Contains("label: 61", shown);
	}

	[Fact]
	public void MissMarksABall()
	{
		var shown = new Run("Championship").Do("drag 300 300", "wait 1", "show");
		Assert.Contains("image Balls/Ball1: ball (red)", shown);
		// The trailing newline checks that Ball2 has no "(red)" or other mark.
		Assert.Contains("image Balls/Ball2: ball\n", shown);
		Assert.Contains("sprite MissFlash: MISSED", shown);
		Assert.Contains("Score/Text: 0", shown);
	}

	[Fact]
	public void BallStoppedByTheWallIsAMiss()
	{
		var shown = new Run("Championship").Do("drag -70 300", "wait 1", "show");
		Assert.Contains("[animator] Defender3 plays hit", shown);
		Assert.Contains("image Balls/Ball1: ball (red)", shown);
	}

	[Fact]
	public void GoalsInARowRaiseTheMultiplierAndBringTheFireBall()
	{
		var run = new Run("Championship");
		// Goals one and two score 1 each. The third is worth +2 at x2, so the total is 1 + 1 + 2 =
		// 4.
		Kick(run, -20); Kick(run, -40);
		var third = run.Do("drag -20 300", "wait 1", "show");
		Assert.Contains("Score/Text: 4", third);
		Assert.Contains("Image/Text: +2", third);
		Assert.Contains("Multiplier: x2", third);
		// The wait lets the level change finish and OK closes the tutorial. Only then is the next
		// kick the fire ball.
		Assert.Contains("[audio] FireKick plays", run.Do("wait 2", "click OK", "drag -20 300", "wait 3"));
		// Each kick replaces the ball before it.
		Assert.Single(Engine.Objects, go => go.GetComponent<Ball>() != null);
		Kick(run, 300); Kick(run, 300);
		// The wait of 4 lets the game over screen come up with the match total.
		Assert.Contains("MatchScore: 4 PTS", run.Do("drag 300 300", "wait 4"));
	}

	[Fact]
	public void ThreeKicksMakeALevelAndTheTutorialHoldsTheFirstWindyKick()
	{
		var run = new Run("Championship");
		Kick(run, 300); Kick(run, 300);
		var level = run.Do("drag 300 300", "wait 3.5", "show");
		Assert.Contains("Level2/Text: LEVEL 2", level);
		Assert.Contains("LevelLabel: 2", level);
		Assert.Contains("WindLeft/Text: 4", level);
		Assert.Contains("Tutorial/OK", level);
		// While the tutorial is open a drag kicks nothing.
		Assert.DoesNotContain("Kick plays", run.Do("drag 0 300"));
		run.Do("click OK");
		Assert.Contains("Kick plays", run.Do("drag 0 300"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeStartsIt()
	{
		var run = new Run("Championship");
		var paused = run.Do("click Pause", "show");
		Assert.Contains("PauseMenu/Text: PAUSED", paused);
		Assert.Equal(0, Time.timeScale);
		// With timeScale at 0 even a 2 second wait lets no kick through.
		Assert.DoesNotContain("Kick plays", run.Do("drag 0 300", "wait 2"));
		run.Do("click Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Kick plays", run.Do("drag 0 300"));
		run.Do("click Pause");
		// Leaving from the pause menu must set timeScale back to 1, or the menu would stay frozen.
		Assert.Contains("screen: Main\n", run.Do("click MainMenu", "wait 3"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GameOverShowsTheMatchAndBestScoresAndPostsThem()
	{
		var run = OneMissLeft(new Run("Championship"), -20);
		// After 1 second the "GAME OVER" banner shows. The GameOver screen follows only after
		// another 3.
		var over = run.Do("drag 300 300", "wait 1", "show");
		Assert.Contains("Level2/Text: GAME OVER", over);
		var screen = run.Do("wait 3");
		Assert.Contains("screen: GameOver", screen);
		Assert.Contains("MatchScore: 1 PTS", screen);
		Assert.Contains("BestScore: 1 PTS", screen);
		Assert.Contains("[leaderboard] posted 1", screen);
		// The best score is written to the prefs file under this key, even from a Championship
		// match.
		Assert.Contains("ArcadeBestScore\t1", File.ReadAllText(run.Prefs));
		Assert.Contains("[leaderboard] 1, 0", run.Do("click Leaderboard"));
		run.Do("click Restart");
		// A worse second match keeps the best score at 1.
		var second = OneMissLeft(run, 300).Do("drag 300 300", "wait 4");
		Assert.Contains("MatchScore: 0 PTS", second);
		Assert.Contains("BestScore: 1 PTS", second);
	}

	[Fact]
	public void LeavingTheMatchGoesBackToTheMenu()
	{
		var run = GameOverWithOneGoal(new Run("Championship"));
		Assert.Contains("screen: Prepare", run.Do("wait 3", "click NewMatch", "wait 3"));
		run = GameOverWithOneGoal(run.Again("Championship"));
		Assert.Contains("screen: Main", run.Do("wait 3", "click MainMenu", "wait 3"));
		run = GameOverWithOneGoal(run.Again("Championship"));
		var restarted = run.Do("wait 3", "click Restart", "show");
		Assert.Contains("scene: Championship", restarted);
		Assert.Contains("Score/Text: 0", restarted);
	}

	[Fact]
	public void ArcadeOpensThroughTheLoadingScreenWithFiveBalls()
	{
		var run = new Run();
		// OK closes the welcome popup first.
		Assert.Contains("screen: Level loading", run.Do("click OK", "click Arcade"));
		var arcade = run.Do("wait 3");
		Assert.Contains("scene: Arcade", arcade);
		Assert.Contains("Balls/Ball5: ball", arcade);
		Assert.Contains("Score/Text: 0", arcade);
		Assert.Contains("Level/Text: 1", arcade);
	}

	[Fact]
	public void BallMarksCountFromOneInTheChampionshipAndFromZeroInTheArcade()
	{
		new Run("Championship");
		var champ = Run.Find<HudChampionshipScreen>("HUD");
		// In the Championship, MissBall(1) marks Ball1 and ScoreBall(4) marks Ball4. Ball5 stays
		// inactive.
		champ.MissBall(1);
		champ.ScoreBall(4);
		Assert.Equal(Color.red, champ.Ball1.color);
		Assert.Equal(Color.green, champ.Ball4.color);
		Assert.False(champ.Ball5.gameObject.activeSelf);

		new Run("Arcade");
		var arcade = Run.Find<HudArcadeScreen>("HUD");
		// In the Arcade the index starts at 0, so 0 marks Ball1 and 4 marks Ball5.
		arcade.MissBall(0);
		arcade.ScoreBall(4);
		Assert.Equal(Color.red, arcade.Ball1.color);
		Assert.Equal(Color.green, arcade.Ball5.color);
		arcade.ResetBalls();
		// With a limit of 3, Ball1 and Ball5 go transparent and indexes 0..2 map to Ball2..Ball4.
		arcade.SetBallsLimit(3);
		Assert.Equal(0, arcade.Ball1.color.a);
		Assert.Equal(0, arcade.Ball5.color.a);
		arcade.MissBall(0);
		arcade.ScoreBall(2);
		Assert.Equal(Color.red, arcade.Ball2.color);
		Assert.Equal(Color.green, arcade.Ball4.color);
	}

	[Fact]
	public void KeeperJumpsThreeTimesTheOffsetToEitherSide()
	{
		var run = new Run("Championship");
		var keeper = Run.Find<GoalkeeperAI>("Goalkeeper");
		run.Do("wait 1");
		float from = keeper.transform.position.x;
		// Target 0.5 to the left gives a jump of 3 × 0.5 = 1.5. The right jump then aims 0.5 right
		// of from - 1.5, so it lands back on from.
		keeper.JumpLeft(from - 0.5f);
		run.Do("wait 1");
		Assert.Equal(from - 1.5f, keeper.transform.position.x, 2);
		keeper.JumpRight(from - 1f);
		run.Do("wait 1");
		Assert.Equal(from, keeper.transform.position.x, 2);
	}

	[Fact]
	public void NotificationBannersPopAndClear()
	{
		var run = new Run("Championship");
		var notes = Run.Find<GUINotifications>("Notifications");
		notes.ShowGoal(1);
		Assert.Equal("point", notes.points.sprite.name);
		Assert.Equal("+1", notes.scoreTF.GetComponent<Text>().text);
		notes.ShowHotGoal(4);
		Assert.Equal("points", notes.points.sprite.name);
		Assert.Equal("hot goal", notes.sprite.sprite.name);
		Assert.True(notes.sprite.enabled);
		// After 2.5 seconds both the banner and the score text are cleared.
		run.Do("wait 2.5");
		Assert.False(notes.sprite.enabled);
		Assert.Equal("", notes.scoreTF.GetComponent<Text>().text);
		notes.ShowLevel(3);
		Assert.Equal("level 3", notes.sprite.sprite.name);
	}
}
