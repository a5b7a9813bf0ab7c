/*
 * Feeds text commands to Program.Event, the host's line interpreter: a recorded session read from
 * play.txt, and single commands, one with a trailing # comment and one naming an unknown object.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class HostJobs : Play
{
	[Fact]
	public void TheSampleSessionScoresOneTwoZeroWithBestTwoAndReturnsToTheMenu()
	{
		Engine.Load("MainMenu");
		foreach (string line in File.ReadLines(Path.Combine(AppContext.BaseDirectory, "play.txt"))) Program.Event(line);

		// Label lines carry their text between the first pair of quotes, so Split('"')[1] reads
		// it.
		Assert.Equal(new[] { "1", "2", "0" }, Engine.lines.Where(l => l.StartsWith("ScoreLabel:")).Select(l => l.Split('"')[1]));
		Assert.Equal(new[] { "2", "2" }, Engine.lines.Where(l => l.StartsWith("BestScoreLabel:")).Select(l => l.Split('"')[1]));
		Assert.Equal("scene: MainMenu", Engine.lines.Last(l => l.StartsWith("scene:")));
		// A run where every object is found logs no host line.
		Assert.DoesNotContain(Engine.lines, l => l.StartsWith("host:"));
	}

	[Fact]
	public void EventsReachTheScriptsAndAMissingObjectIsReported()
	{
		Engine.Load("MainMenu");
		Program.Event("wait 1   # the menu starts");
		Program.Event("send MenuController sesButton");
		// No object is named nothing, so the host logs a report instead of a hit.
		Program.Event("hit nothing Base");

		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal("host: no object named nothing", Engine.lines.Last());
	}
}
