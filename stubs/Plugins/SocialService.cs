// Stand-in for the leaderboard (sign-in) service: it keeps the posted scores and prints them
// best first.
using System.Collections.Generic;
using UnityEngine;

public class SocialService
{
	static SocialService service;
	List<int> scores = new List<int>();

	public static SocialService instance { get { return service ?? (service = new SocialService()); } }

	public void PostScore(int score)
	{
		scores.Add(score);
		Engine.Out.WriteLine("[leaderboard] posted " + score);
	}

	public void ShowLiderBoard()
	{
		var best = new List<int>(scores);
		best.Sort((a, b) => b.CompareTo(a));
		Engine.Out.WriteLine("[leaderboard] " + (best.Count == 0 ? "no scores" : string.Join(", ", best)));
	}
}
