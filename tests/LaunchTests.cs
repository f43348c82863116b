/*
 * Launches twice on one prefs file. The first launch, from an empty file, shows the other-games
 * screen and the Google+ question; the second reads the saved open count back and does not ask
 * again.
 */
using System.IO;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void FirstLaunchShowsTheOtherGamesScreenAndTheGooglePlusQuestionAndTheNextCountsAgain()
	{
		// The file is made outside Fresh.Run, so both fresh launches share it.
		string prefs = Play.Prefs();
		Fresh.Run(() =>
		{
			Play play = new Play(prefs);
			Assert.Contains("ad: banner created", play.Output);
			Assert.Contains("ad: banner hidden", play.Output);
			Assert.Contains("billing: ready", play.Output);
			Assert.True(play.Shows("OtherLORSADEX") && play.Shows("GooglePlusQuestion"));
			Assert.False(play.Shows("MainMenu") || play.Shows("OptionsMenu") || play.Shows("GameGUI"));
			Assert.True(play.Shows("Background1") ^ play.Shows("Background2"));
			Assert.False(play.Shows("Background3") || play.Shows("GameBackground"));
			Assert.DoesNotContain("Play Games", play.Output);
			play.Type("Back", "closeOtherLORSADEX");
			Assert.False(play.Shows("OtherLORSADEX") || play.Shows("GooglePlusQuestion"));
			Assert.True(play.Shows("MainMenu"));
		});
		// Read between the runs, so this checks what the first launch wrote.
		Assert.Contains("Times Opened=1", File.ReadAllLines(prefs));
		Fresh.Run(() =>
		{
			Play play = new Play(prefs);
			Assert.Equal(2, SaveManager.timesOpened);
			Assert.False(play.Shows("GooglePlusQuestion"));
		});
	}
}
