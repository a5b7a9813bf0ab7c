/*
 * Drives the menu scene's ad code through the test host: the network list fetched from the server,
 * the interstitial shown from the menu, the other-games icon ad with its link, the banner image
 * download and the rate prompt. Each test loads MainMenu and lets time pass with Engine.Wait. It
 * then checks the lines the host logs, PlayerPrefs and static fields. Statics of Interstitials and
 * Setting outlive a single test, so the constructor clears the former and tests that set Setting
 * fields put them back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AdJobs : Play
{
	public AdJobs()
	{
		// Runs before every test: string statics of Interstitials become empty and every other
		// non-public static becomes false, so a network list or ready flag from one test cannot
		// leak into the next.
		foreach (FieldInfo f in typeof(Interstitials).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
			f.SetValue(null, f.FieldType == typeof(string) ? (object)string.Empty : false);
	}

	/// <summary>
	/// Reads a non-public static of Interstitials by name, for checks such as primaryFailed and
	/// ready.
	/// </summary>
	static object Static(string name) { return typeof(Interstitials).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }

	[Fact]
	public void TheAdServersChartboostIsCachedAtOnceAndTheMenusShowChartboostPathShowsIt()
	{
		// The file holds the reply to the adnetworks query: a primary network and an empty
		// secondary.
		File.WriteAllText(Path.Combine(data, "adnetworks"), "{\"primary\":\"chartboost\",\"secondary\":\"\"}");
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);
		Assert.Contains("www: GET " + Settings.serverUrl + "?cmd=adnetworks", Engine.lines);
		// Exactly these two lines, in this order, name the network: it is reported ready and then
		// cached.
		Assert.Equal(new[] { "ad: chartboost ready", "chartboost cache" }, Engine.lines.Where(l => l.Contains("chartboost")));
		Assert.Equal(false, Static("primaryFailed"));

		// With this key set, the next menu load shows one interstitial and caches again
		// afterwards.
		PlayerPrefs.SetInt("showChartboost", 1);
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);
		Assert.Single(Engine.Scene(), g => g.name == "Interstitials");
		Assert.Single(Engine.lines, "ad: interstitial shown gameover");
		Assert.Equal("chartboost cache", Engine.lines.Last(l => l.Contains("chartboost")));
	}

	[Fact]
	public void WithNoReplyTheAdsAreReadyWithNoNetworkAndShowNothing()
	{
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);
		// Two sends with no server reply must still log no line starting with "ad:".
		Send("MenuController", "reklamciksin");
		Send("MenuController", "reklamciksin");

		Assert.Equal(true, Static("ready"));
		Assert.DoesNotContain(Engine.lines, l => l.StartsWith("ad:"));
	}

	[Fact]
	public void TheOtherGamesAdShowsOnOneLineComesBackOnTheNextMenuAndItsButtonOpensTheLink()
	{
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);
		// The message carries the icon, a two-line label and the link; the label is stored with
		// the newline turned into a space.
		Engine.Send(Find("OtherGames"), "activeAd", "icon", "More\ngames", "http://ad.example/game");
		Assert.True(Find("adButton").active);
		Assert.Equal("More games", Setting.iconAdvertiseLabel);

		// On the next menu the button is off at 0.4 seconds and the label is on by 0.6.
		Engine.Load("MainMenu");
		Engine.Wait(0.4f);
		Assert.False(Find("adButton").active);
		Engine.Wait(0.2f);
		Assert.True(Find("label").active);
		Assert.Equal("More games", Get<UILabel>("label").text);
		Assert.Equal("icon", Find("Banner").renderer.material.mainTexture.name);

		Send("OtherGames", "buttonClicked");
		Assert.Contains("url: http://ad.example/game", Engine.lines);
		Assert.Contains("www: POST http://gamecenter.solnozo.net/advertise/advertise.php", Engine.lines);
		// Setting statics outlive the test, so the shown flag is cleared here.
		Setting.iconAdshowed = false;
	}

	[Fact]
	public void RefreshAdShowsTheBannerOnlyOnceItsImageDownloads()
	{
		Engine.Load("MainMenu");
		// The image path points at a file not yet written, so the banner stays hidden until the
		// second refresh.
		Setting.iconAdvertiseIMG = new Uri(Path.Combine(data, "icon.png")).AbsoluteUri;
		Send("OtherGames", "refreshAd");
		Engine.Wait(0.1f);
		Assert.False(Find("Banner").renderer.enabled);

		File.WriteAllText(Path.Combine(data, "icon.png"), "png");
		Send("OtherGames", "refreshAd");
		Engine.Wait(0.1f);
		Setting.iconAdvertiseIMG = string.Empty;
		Assert.True(Find("Banner").renderer.enabled);
		Assert.Equal("icon.png", Find("Banner").renderer.material.mainTexture.name);
	}

	[Fact]
	public void TheRatePromptCancelsOrRatesAndOpensTheStore()
	{
		// Loading adds one to PlayCount, so 6 becomes 7 and the prompt opens.
		PlayerPrefs.SetInt("PlayCount", 6);
		Engine.Load("MainMenu");
		Engine.Wait(0.1f);
		Assert.True(Find("rateMenu").active);
		Send("MenuController", "BtnRateCancel");
		Assert.False(Find("rateMenu").active);
		Assert.False(PlayerPrefs.HasKey("AlreadyRated"));

		// Reopened by hand so that BtnRate can be tried on the same load.
		Find("rateMenu").SetActiveRecursively(true);
		Send("MenuController", "BtnRate");
		Assert.False(Find("rateMenu").active);
		Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
		Assert.Equal("url: market://details?id=net.solnozo.realtoss", Engine.lines.Last());
	}
}
