/*
 * Checks the country standings screens against rates fetched over HTTP. Each test gets its own
 * temp rates file, served by a local ScoresServer, and http_proxy points the game's requests at
 * that server. Dispose stops the server and clears the variable so that later runs are not
 * redirected. Tests edit the file or stop the server to see how new, empty and failed downloads
 * change the screens. They also cover keeping the team choice, the opponents pager, and the sort
 * order of Country and CountryGroup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StandingsTests : IDisposable
{
	readonly string rates = Path.GetTempFileName();
	readonly ScoresServer server;

	public StandingsTests()
	{
		File.WriteAllText(rates, "<rates><rate name=\"FRA\">7</rate><rate name=\"GER\">9</rate><rate name=\"POL\">6</rate><rate name=\"ENG\">4</rate><rate name=\"RUS\">4</rate><rate name=\"WAL\">5</rate></rates>");
		// The port given is 0, and the actual one is read back from server.Port after Start.
		server = new ScoresServer(0, rates);
		server.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
	}

	public void Dispose()
	{
		server.Stop();
		Environment.SetEnvironmentVariable("http_proxy", null);
	}

	/// <summary>
	/// Returns where part occurs in text, or fails showing the whole text, so order checks never
	/// compare against -1.
	/// </summary>
	static int At(string text, string part) { int i = text.IndexOf(part); Assert.True(i >= 0, part + " not in:\n" + text); return i; }

	[Fact]
	public void StandingsShowTheServersScoresWithThePlayersGroupFirst()
	{
		var run = new Run();
		// Choosing Germany and restarting makes its group the selected one on the next start.
		run.Do("click OK", "click Prepare", "click Teams", "toggle GER");
		run = run.Again();
		var groups = run.Do("click OK", "click CountryStats");
		// GROUP B leads GROUP A because of the player's choice, and Germany at 9 points comes
		// above Poland at 6.
		Assert.True(At(groups, "GROUP B") < At(groups, "GROUP A"));
		Assert.True(At(groups, "GERMANY") < At(groups, "POLAND"));
		Assert.True(At(groups, "Title: HOST NATION") < At(groups, "FRANCE"));
		Assert.Contains("Score: 9 PTS", groups);
		var overall = run.Do("click Overall", "show");
		Assert.True(At(overall, "GERMANY") < At(overall, "FRANCE") && At(overall, "FRANCE") < At(overall, "POLAND"));
		// England and Russia both have 4 points, so the name breaks the tie.
		Assert.True(At(overall, "ENGLAND") < At(overall, "RUSSIA"));
		Assert.Contains("GROUP A", run.Do("click Groups", "show"));
	}

	[Fact]
	public void NewsTextShowsTheServersText()
	{
		// The news text is the raw body of the served file.
		Assert.Contains("News: <rates><rate name=\"FRA\">7", new Run().Do("show"));
	}

	[Fact]
	public void TeamChoiceKeepsTeamsApartAndIsBackOnTheNextStart()
	{
		var run = new Run();
		var teams = run.Do("click OK", "click Prepare", "click Teams");
		Assert.Contains("toggle GER: off", teams);
		Assert.Contains("button Body/Play [play disabled] (disabled)", run.Do("toggle GER", "click back"));
		// Choosing the player's country as the opponent clears the player team, so one country
		// cannot be on both sides.
		var same = run.Do("click Opponents", "toggle GER", "click back");
		Assert.Contains("OpponentTeam/Text: GERMANY", same);
		Assert.Contains("button PlayerTeamChoice/Teams", same);
		Assert.DoesNotContain("PlayerTeam/Text", same);
		var both = run.Do("click Teams", "toggle FRA", "click back");
		Assert.Contains("PlayerTeam/Text: FRANCE", both);
		Assert.Contains("button Body/Play [play]\n", both);
		// Both choices are stored and come back on the next start, with Play enabled.
		var again = run.Again().Do("click OK", "click Prepare");
		Assert.Contains("PlayerTeam/Text: FRANCE", again);
		Assert.Contains("OpponentTeam/Text: GERMANY", again);
		Assert.Contains("button Body/Play [play]\n", again);
	}

	[Fact]
	public void OpponentsListGoesBackToTheFirstGroupAndThePagerMoves()
	{
		var run = new Run();
		run.Do("click OK", "click Prepare", "click Opponents");
		Assert.Contains("Active/Page2: active dot\n", run.Do("click Next", "show"));
		Assert.Contains("Active/Page1: active dot\n", run.Do("click Prev", "show"));
		var list = Run.Find<MaximizeRectTransform>("List").transform;
		// The list is moved by hand, and reopening the opponents screen must reset it to x 0.
		list.localPosition = new Vector3(-20, 0, 0);
		run.Do("click back", "click Opponents");
		Assert.Equal(0, list.localPosition.x);
	}

	[Fact]
	public void EmptyRateCountsAsZeroAndADownloadErrorKeepsTheOldScores()
	{
		var run = new Run();
		Assert.Contains("WALES", run.Do("click OK", "click CountryStats"));
		Assert.Contains("Score: 5 PTS", run.Do("show"));
		// An empty rate counts as zero, so Wales loses its 5 and Germany's 9 is the score left to
		// check.
		File.WriteAllText(rates, "<rates><rate name=\"WAL\"></rate></rates>");
		var empty = run.Do("click back", "click CountryStats");
		Assert.DoesNotContain("Score: 5 PTS", empty);
		Assert.Contains("Score: 9 PTS", empty);
		File.WriteAllText(rates, "<rates><rate name=\"GER\">1</rate></rates>");
		// The file would now give Germany 1, but the server is stopped, so the failed download
		// keeps the old scores and shows no loading text.
		server.Stop();
		var failed = run.Do("click back", "click CountryStats");
		Assert.Contains("Score: 9 PTS", failed);
		Assert.DoesNotContain("LOADING", failed);
	}

	[Fact]
	public void CountriesSortByPointsThenNameAndTheSelectedGroupComesFirst()
	{
		var countries = new List<Country> {
			new Country { Name = "Wales", Score = 4 }, new Country { Name = "England", Score = 4 }, new Country { Name = "Slovakia", Score = 6 } };
		// Scores sort descending, then names ascending: Slovakia at 6, then England and Wales on
		// 4.
		countries.Sort();
		Assert.Equal(new[] { "Slovakia", "England", "Wales" }, countries.ConvertAll(c => c.Name));
		var groups = new List<CountryGroup> {
			new CountryGroup { GroupName = CountryGroupName.Z }, new CountryGroup { GroupName = CountryGroupName.B, Selected = true }, new CountryGroup { GroupName = CountryGroupName.A } };
		// The selected group B comes first, then the rest by name, A before Z.
		groups.Sort();
		Assert.Equal(new[] { CountryGroupName.B, CountryGroupName.A, CountryGroupName.Z }, groups.ConvertAll(g => g.GroupName));
	}
}
