/*
 * Checks the menus, launch questions, options, sound, sign-in, links, sharing, billing and
 * quitting. Each test types button names through Play and reads the printed output, the screen and
 * the saved prefs file. Several tests launch twice on one prefs file to show that settings survive
 * a restart. Some record a purchase on the fresh copy's Unibiller before launching.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Theory]
	[InlineData(2, "RemoveAdsQuestion")]
	[InlineData(4, "TryOriginalQuestion")]
	[InlineData(9, "RateGameQuestion")]
	public void LaunchPromptsComeAtTheirCountsFadeInAndBlockTheMenusUntilBack(int opened, string question)
	{
		Fresh.Run(() =>
		{
			// Each question belongs to one stored open count: 2 brings RemoveAds, 4 brings
			// TryOriginal and 9 brings RateGame.
			Play play = new Play(Play.Prefs("First Time=1", "Times Opened=" + opened));
			Assert.True(play.Shows("QuestionBackground") && play.Shows(question));
			play.Type("wait 1");
			// One second in, the question's backdrop has faded to at least 0.85 alpha.
			Assert.True(play.game.gui.questionBackground.renderer.material.color.a >= 0.85f);
			// While the question is open, every menu button is ignored: no game screen, no options
			// and no Play Games output.
			play.Type("closeOtherLORSADEX", "PlayNow", "Options", "LeaderBoards", "QuitGame");
			Assert.True(play.Shows(question) && play.Shows("MainMenu"));
			Assert.False(play.Shows("GameGUI") || play.Shows("OptionsMenu") || play.Output.Contains("Play Games"));
			// Back closes the question, and PlayNow then works again.
			play.Type("Back", "PlayNow");
			Assert.False(play.Shows(question) || play.Shows("QuestionBackground"));
			Assert.True(play.Shows("GameGUI"));
		});
	}

	[Fact]
	public void LaunchPromptsSkipWhatIsDoneAlready()
	{
		// RatedAlready=1 skips the rating question that count 9 would otherwise show.
		Fresh.Run(() => Assert.False(new Play(Play.Prefs("First Time=1", "Times Opened=9", "RatedAlready=1")).Shows("QuestionBackground")));
		Fresh.Run(() =>
		{
			// A recorded ad-removal purchase skips the question that count 2 would show.
			Unibiller.RecordPurchase("removebannerads");
			Assert.False(new Play(Play.Prefs("First Time=1", "Times Opened=2")).Shows("QuestionBackground"));
		});
		Fresh.Run(() =>
		{
			Play play = new Play(Play.Prefs("First Time=1", "GplusEnabled=1"));
			Assert.False(play.Shows("GooglePlusQuestion"));
			// A saved sign-in replaces the Google+ question with an automatic sign-in.
			Assert.Contains("Play Games: signed in", play.Output);
		});
	}

	[Fact]
	public void ScreensSwitchAndOptionsShowTheSavedState()
	{
		Fresh.Run(() =>
		{
			Play play = Play.Menu("GplusEnabled=1", "AudioEnabled=0");
			play.Type("Options");
			// Options shows sprites that match the saved flags: Google+ on, audio off and ads not
			// removed.
			Assert.True(play.Shows("OptionsMenu") && play.Shows("GPlusToggle [GPlusOn]") && play.Shows("AudioEnabler [AudioOff]") && play.Shows("TurnOffAds [TurnOffAds]"));
			Assert.False(play.Shows("MainMenu") || play.Shows("TurnOffAds [AdsRemoved]"));
			play.Type("Back");
			// The menu shows one of its three backgrounds, while the game screen uses its own.
			Assert.True(play.Shows("MainMenu") && new[] { "Background1", "Background2", "Background3" }.Any(play.Shows));
			Assert.False(play.Shows("OptionsMenu") || play.Shows("GameBackground"));
			play.Type("PlayNow");
			Assert.True(play.Shows("GameGUI") && play.Shows("GameBackground") && play.Shows("GoButton"));
			Assert.False(play.Shows("MainMenu") || play.Shows("Background1") || play.Shows("Background2") || play.Shows("Background3"));
			play.Type("BackFromGame");
			Assert.True(play.Shows("MainMenu"));
			Assert.False(play.Shows("GameGUI"));
		});
	}

	[Fact]
	public void AudioEnablerStopsEveryPlayerOrRestartsTheMusicAndIsSaved()
	{
		// Shared by both launches, so the audio flag written by the first launch is read by the
		// second.
		string prefs = Play.Prefs("First Time=1", "Times Opened=5", "AudioEnabled=1");
		Fresh.Run(() =>
		{
			Play play = new Play(prefs);
			Assert.Contains("sound: MusicPlayer plays Music", play.Output);
			play.Type("closeOtherLORSADEX", "Options");
			string off = play.Type("AudioEnabler");
			Assert.Contains("sound: MusicPlayer stops", off);
			Assert.Contains("sound: ButtonPlayer stops", off);
			// Turning sound off is itself silent: only stops are printed, and nothing plays.
			Assert.DoesNotContain("plays", off);
			Assert.True(play.Shows("AudioEnabler [AudioOff]"));
		});
		Assert.Contains("AudioEnabled=0", File.ReadAllLines(prefs));
		Fresh.Run(() =>
		{
			Play play = new Play(prefs);
			// The second launch starts muted, and its clicks play nothing until the enabler is
			// pressed.
			Assert.DoesNotContain("plays", play.Output + play.Type("closeOtherLORSADEX", "Options"));
			Assert.Contains("sound: MusicPlayer plays Music", play.Type("AudioEnabler"));
			Assert.True(play.Shows("AudioEnabler [AudioOn]"));
		});
		Assert.Contains("AudioEnabled=1", File.ReadAllLines(prefs));
	}

	[Fact]
	public void ClicksAlternateAndShapeSoundsRotateOverThreePlayers()
	{
		Fresh.Run(() =>
		{
			Play play = Play.Menu();
			// Play.Output still holds the click that closed the other-games screen inside
			// Play.Menu, which is the first click.
			Assert.Contains("ButtonPlayer plays MenuClick1", play.Output);
			Assert.Contains("ButtonPlayer plays MenuClick2", play.Type("PlayNow"));
			play.StartRound();
			Assert.Matches("ShapeFallPlayer1 plays (Circle|Square|Triangle)Fall", play.Output);
			// Happy shapes cycle through fall players 1, 2, 3 and back to 1. The [^$]* pattern
			// spans the text printed between them.
			Assert.Matches("PlayerShapeFallPlayer1 plays CircleFall[^$]*PlayerShapeFallPlayer2 plays SquareFall[^$]*PlayerShapeFallPlayer3 plays TriangleFall[^$]*PlayerShapeFallPlayer1 plays CircleFall",
				play.Type("CircleButton", "SquareButton", "TriangleButton", "CircleButton"));
		});
	}

	[Fact]
	public void GooglePlusSignsInAndOutAndPlayGamesScreensNeedIt()
	{
		Fresh.Run(() =>
		{
			Play play = Play.Menu();
			// While signed out, the first press only signs in and saves the flag; the next press
			// shows the screen.
			Assert.Contains("Play Games: signed in", play.Type("LeaderBoards"));
			Assert.Contains("GplusEnabled=1", Play.Saved());
			Assert.Contains("Play Games: leaderboards shown", play.Type("LeaderBoards"));
			Assert.Contains("Play Games: achievements shown", play.Type("Achievements"));
			play.Type("Options");
			Assert.True(play.Shows("GPlusToggle [GPlusOn]"));
			Assert.Contains("Play Games: signed out", play.Type("GPlusToggle"));
			Assert.True(play.Shows("GPlusToggle [GPlusOff]"));
			Assert.Contains("GplusEnabled=0", Play.Saved());
			play.Type("Back");
			// After signing out, a Play Games button signs in again instead of showing its screen.
			Assert.Contains("Play Games: signed in", play.Type("Achievements"));
		});
	}

	[Fact]
	public void LinksOpenTheirPagesAndRatingIsSaved()
	{
		Fresh.Run(() =>
		{
			Play play = new Play(Play.Prefs("First Time=1", "Times Opened=4"));
			// Count 4 opens the try-original question. Its rate link opens the store page and
			// closes the question.
			Assert.Contains("open market://details?id=com.LORSADEX.rabbl\n", play.Type("RateThisApp2"));
			Assert.False(play.Shows("TryOriginalQuestion"));
		});
		Fresh.Run(() =>
		{
			Play play = Play.Menu();
			play.Type("Options");
			Assert.Contains("open market://details?id=com.LORSADEX.rabblBeginners", play.Type("RateThisApp"));
			// Rating from options is saved, which stops the rating question at later launches.
			Assert.Contains("RatedAlready=1", Play.Saved());
			Assert.Contains("open http://twitter.com/cysanex", play.Type("Twitter"));
			Assert.Contains("open http://play.google.com/store/apps/dev?id=DEVELOPER_ID", play.Type("Website"));
		});
	}

	[Fact]
	public void TweetScoreSharesTheBestScoreThroughAnAndroidChooser()
	{
		Fresh.Run(() =>
		{
			// The shared text carries the saved best score of 42, sent as a plain-text send intent
			// wrapped in a chooser.
			string shared = Play.Menu("Best Score=42").Type("TweetScore");
			Assert.Contains("Android: com.unity3d.player.UnityPlayer.currentActivity.startActivity android.content.Intent{createChooser(android.content.Intent{"
				+ "setAction(android.content.Intent.ACTION_SEND), setType(text/plain), putExtra(android.content.Intent.EXTRA_SUBJECT, rabbl Beginners on Android), "
				+ "putExtra(android.content.Intent.EXTRA_TEXT, I scored 42 in rabbl Beginners", shared);
			Assert.Contains("}, Share...)}", shared);
		});
	}

	[Fact]
	public void RemoveAdsIsNotPaidSoTheBannerStillShows()
	{
		Fresh.Run(() =>
		{
			Play play = Play.Menu();
			play.Type("Options");
			Assert.Contains("billing: purchase of removebannerads not paid", play.Type("TurnOffAds"));
			Assert.True(play.Shows("TurnOffAds [TurnOffAds]"));
			Assert.False(play.Shows("TurnOffAds [AdsRemoved]"));
			Assert.Contains("ad: banner shown", play.Type("Back", "PlayNow", "GoButton"));
		});
	}

	[Fact]
	public void BoughtAdRemovalRestoresAndKeepsTheBannerHidden()
	{
		Fresh.Run(() =>
		{
			// The purchase is recorded before launch on the fresh copy, so the launch finds ads
			// removed.
			Unibiller.RecordPurchase("removebannerads");
			Play play = Play.Menu();
			play.Type("Options");
			Assert.True(play.Shows("TurnOffAds [AdsRemoved]"));
			Assert.False(play.Shows("TurnOffAds [TurnOffAds]"));
			// With the purchase owned, the button restores instead of buying and finds nothing
			// new.
			Assert.Contains("billing: restore found nothing", play.Type("TurnOffAds"));
			Assert.DoesNotContain("ad: banner shown", play.Type("Back", "PlayNow", "GoButton", "wait 1"));
		});
	}

	[Fact]
	public void QuitSavesFadesThenSignsOutThenDestroysTheBanner()
	{
		Fresh.Run(() =>
		{
			Play play = Play.Menu("GplusEnabled=1");
			// Deleting the prefs file shows that quitting writes it anew.
			File.Delete(PlayerPrefs.path);
			play.Type("QuitGame");
			Assert.Contains("Times Opened=2", Play.Saved());
			Assert.True(play.Shows("QuestionBackground"));
			// Quitting runs in order: the backdrop fades, sign-out comes between 0.2 and 0.3 s,
			// then the banner is destroyed by 0.55 s.
			Assert.DoesNotContain("Play Games", play.Type("wait 0.2"));
			string signedOut = play.Type("wait 0.1");
			Assert.Contains("Play Games: signed out", signedOut);
			Assert.DoesNotContain("ad: banner destroyed", signedOut);
			Assert.Contains("ad: banner destroyed", play.Type("wait 0.25"));
			Assert.True(play.game.gui.questionBackground.renderer.material.color.a >= 0.95f);
		});
	}

	[Fact]
	public void EveryStatIsSavedAndReadBackAtTheNextLaunch()
	{
		// Eighteen stored stats, each of which must be written back unchanged after a launch,
		// while the open count goes from 5 to 6.
		string[] stats = { "Over 100=3", "Games Played=7", "Best Score=55", "RateThisApp=1", "RatedAlready=1", "version001=1", "AudioEnabled=1",
			"GplusEnabled=1", "AdsDisabled=1", "Total Enemy Circles=11", "Total Enemy Squares=12", "Total Enemy Triangles=13", "Total Player Circles=21",
			"Total Player Squares=22", "Total Player Triangles=23", "Total Grumpy Circles Destroyed=31", "Total Grumpy Squares Destroyed=32",
			"Total Grumpy Triangles Destroyed=33" };
		string prefs = Play.Prefs(stats.Concat(new[] { "First Time=1", "Times Opened=5" }).ToArray());
		Fresh.Run(() => new Play(prefs));
		string[] saved = File.ReadAllLines(prefs);
		Assert.All(stats, stat => Assert.Contains(stat, saved));
		Assert.Contains("Times Opened=6", saved);
	}

	[Fact]
	public void TheBannerIsShownForAGameAndHiddenBackAtTheMenu()
	{
		Fresh.Run(() =>
		{
			Play play = Play.Menu();
			play.Type("PlayNow");
			Assert.Contains("ad: banner shown", play.Type("GoButton"));
			play.LoseGame();
			// After the game is lost, Go reappears only later, so the test waits for it before
			// leaving the game.
			play.WaitFor(() => play.Shows("GoButton"));
			Assert.Contains("ad: banner hidden", play.Type("BackFromGame"));
			Assert.True(play.Shows("MainMenu"));
		});
	}
}
