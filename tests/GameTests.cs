/*
 * Plays whole games through the Play helper and checks rounds, scoring, strikes, game over,
 * achievements and tutorial hints against what the game prints, shows and saves. Each test runs
 * inside Fresh.Run, so statics such as Gameplay.roundEnded and the SaveManager totals start as at
 * a new launch. Rounds are driven by Play.StartRound, WaitRound and Answer. Answer(true) adds
 * exactly the happy shapes each grumpy lacks, and Answer(false) adds one circle too many to force
 * a miss.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Counts grumpy shapes of all three tags. Happy shapes carry the "Player" prefix, so they are
	/// never included here.
	/// </summary>
	static int Grumpies() { return Play.Kinds.Sum(Play.Count); }

	/// <summary>
	/// Reads the private countdown by reflection. Inside Fresh.Run, typeof(Gameplay) is the freshly
	/// loaded copy, so this reads the running game and not a leftover one.
	/// </summary>
	static float Timer(Play play) { return (float)typeof(Gameplay).GetField("playerTimer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(play.game.gameplay); }

	[Fact]
	public void ARoundDropsGrumpiesCountsTheHappiesAndMatchingCountsEndItAtOnce()
	{
		Fresh.Run(() =>
		{
			Play play = Play.Menu();
			play.Type("PlayNow");
			play.game.gui.ButtonPressed("CircleButton");
			Assert.Equal(0, Play.Count("PlayerCircle"));
			play.StartRound();
			Assert.Equal(1, Grumpies());
			// The first round holds a single grumpy, so the first tagged object is it. The test
			// allows its spawn point x within ±1.5 and y from 4.15 to 6.15.
			Vector3 at = Play.Kinds.SelectMany(GameObject.FindGameObjectsWithTag).First().transform.position;
			Assert.InRange(at.x, -1.5f, 1.5f);
			Assert.InRange(at.y, 4.15f, 6.15f);
			Assert.True(play.Shows("CircleButton") && play.Shows("SquareButton") && play.Shows("TriangleButton"));
			Assert.False(play.Shows("GoButton"));
			play.Type("wait 1.5");
			Assert.InRange(float.Parse(play.game.gameplay.playerTimerText.text), 4f, 4.8f);
			// Presses the button of a kind that has no grumpy, so the round holds a happy shape
			// that matches nothing.
			string other = Play.Kinds.First(k => Play.Count(k) == 0);
			play.Type(other + "Button");
			Assert.True(play.Shows("Player" + other + "Counter \"1\""));
			Assert.Equal(1, Play.Count("Player" + other));
			// Even with that stray shape the round ends. Answer needs the next round fully spawned
			// first, hence WaitRound.
			play.WaitFor(() => Gameplay.roundEnded);
			play.WaitRound();
			play.Type("wait 1.1");
			play.Answer(true);
			Assert.True(Timer(play) > 4.5f);
		});
	}

	[Fact]
	public void AWinPopsTheShapesScoresAndMakesTheNextRoundHarder()
	{
		Fresh.Run(() =>
		{
			Play play = Play.FirstRound();
			// The first pop sound lands in Answer's output. The second plays only within the
			// following second, which is captured in popped.
			string won = play.Answer(true);
			Assert.Contains("ButtonPlayer plays WinRound", won);
			string popped = play.Type("wait 1");
			Assert.Contains("next round in", play.game.gameplay.winLoseNextText.text);
			Assert.Contains("PopPlayer1 plays Pop", won);
			Assert.Contains("PopPlayer2 plays Pop", popped);
			Assert.Equal(0, Grumpies() + Play.Count("PlayerCircle") + Play.Count("PlayerSquare") + Play.Count("PlayerTriangle"));
			// Both shapes are gone, but four BubblePop effects remain until the next round clears
			// them.
			Assert.Equal(4, Play.Count("BubblePop"));
			Assert.True(play.Shows("ScoreCounter2Text \"1\""));
			Assert.Equal(1, SaveManager.totalGrumpyCirclesDestroyed + SaveManager.totalGrumpySquaresDestroyed + SaveManager.totalGrumpyTrianglesDestroyed);
			// After one win the timer stands at 5.05. The next test expects 5.1 after a win and a
			// miss.
			Assert.Equal(5.05f, Timer(play), 3);
			// There is no Play Games output because Play.Menu's prefs lack GplusEnabled=1.
			Assert.DoesNotContain("Play Games", popped);
			play.WaitRound();
			Assert.Equal(2, Grumpies());
			Assert.Equal(0, Play.Count("BubblePop"));
			// Round two's grumpy scale is checked to four places against 0.9775.
			Assert.Equal(0.9775f, GameObject.FindGameObjectsWithTag(Play.Kinds.First(k => Play.Count(k) > 0))[0].transform.localScale.x, 4);
		});
	}

	[Fact]
	public void AMissCostsAStrikeClearsTheShapesAndReplaysTheRound()
	{
		Fresh.Run(() =>
		{
			Play play = Play.FirstRound();
			play.Answer(true);
			play.WaitRound();
			// The spare circle from Answer(false) makes this round a miss, which plays the Aww
			// sound instead of WinRound.
			Assert.Contains("ButtonPlayer plays Aww", play.Answer(false));
			play.Type("wait 0.5");
			Assert.True(play.Shows("LivesLeft \"2\""));
			Assert.StartsWith("try again in", play.game.gameplay.winLoseNextText.text);
			Assert.Equal(0, Grumpies() + Play.Count("PlayerCircle"));
			play.WaitRound();
			// The missed round is replayed with two grumpies rather than advancing to a larger
			// round.
			Assert.Equal(2, Grumpies());
			Assert.Equal(5.1f, Timer(play), 3);
			play.Answer(false);
			play.Type("wait 0.5");
			Assert.True(play.Shows("LivesLeft \"1\""));
			// After the second miss one life is left and the message changes wording.
			Assert.StartsWith("one more try", play.game.gameplay.winLoseNextText.text);
		});
	}

	[Fact]
	public void TheThirdMissEndsTheGameWithItsScoreboardANewBestAndTheLeaderboard()
	{
		Fresh.Run(() =>
		{
			Play play = Play.FirstRound("GplusEnabled=1");
			play.Answer(true);
			play.WaitRound();
			play.Answer(false);
			play.WaitRound();
			play.Answer(false);
			play.WaitRound();
			// Snapshot taken before the last answer, because shapes are cleared once a round ends.
			int[] grumpies = Play.Kinds.Select(Play.Count).ToArray();
			string over = play.Answer(false);
			Assert.Contains("ButtonPlayer plays Cheer", over);
			// A score of 1 beats the empty saved best, so the game cheers and, being signed in,
			// submits it to the leaderboard.
			Assert.Contains("Play Games: score 1 to LEADERBOARD_ID_BEST_SCORE", over);
			play.Type("wait 0.1");
			// Results name round 2 because the misses never passed it. The happy-circle count is
			// one above the grumpy circles because of Answer(false)'s spare circle.
			Assert.True(play.Shows("Results \"Round 2 Results:\"") && play.Shows("HappyCircles \" X " + (grumpies[0] + 1) + "\""));
			Assert.True(play.Shows("GrumpySquares \" X " + grumpies[1] + "\"") && play.Shows("NewBestScoreText \"1\""));
			Assert.Contains("Best Score=1", Play.Saved());
			Assert.Contains("Games Played=1", Play.Saved());
			Assert.False(play.Shows("GoButton"));
			// Go comes back only after a further 1.5 s.
			play.Type("wait 1.5");
			Assert.True(play.Shows("GoButton"));
		});
	}

	[Fact]
	public void AGameOverWithoutANewBestAwwsAndAsksItsQuestionAtTheCountClosedWithBack2()
	{
		Fresh.Run(() =>
		{
			// A score of 0 cannot beat Best Score=50, so there is no Cheer. Games Played=9 makes
			// this game end with the RemoveAdsInGame question.
			Play play = Play.Menu("Best Score=50", "Games Played=9");
			play.Type("PlayNow", "GoButton");
			string over = play.LoseGame();
			Assert.DoesNotContain("Cheer", over);
			play.Type("wait 1.6");
			Assert.True(play.Shows("ScoreCounter2") && play.Shows("BestScoreText \"50\"") && play.Shows("RemoveAdsInGame"));
			Assert.False(play.Shows("NewBestScoreCounter"));
			// While the question is open, Go does nothing even a second later.
			play.Type("GoButton", "wait 1");
			Assert.False(Gameplay.roundGo);
			play.Type("Back2");
			Assert.False(play.Shows("RemoveAdsInGame") || play.Shows("QuestionBackground"));
			play.StartRound();
		});
	}

	[Theory]
	[InlineData("Over 100=4", 0, false)]
	[InlineData("Over 100=3", 100, true)]
	public void TheTryTheOriginalQuestionAsksAtTheFourthGameScoring100(string saved, int score, bool asked)
	{
		Fresh.Run(() =>
		{
			Play play = Play.Menu(saved);
			play.Type("PlayNow", "GoButton");
			// Sets the private static score on the fresh copy before losing. With Over 100=3 and a
			// score of 100 this is the fourth game at 100, so the question shows; Over 100=4 with
			// a score of 0 shows nothing.
			typeof(Gameplay).GetField("score", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, score);
			play.LoseGame();
			Assert.Equal(asked, play.Shows("TryOriginalInGame"));
		});
	}

	[Fact]
	public void SignedInScoresUnlockAchievementsAndEachPopAddsAStep()
	{
		Fresh.Run(() =>
		{
			// Total Player Circles=4999 lets the happy shapes added in the first won round unlock
			// the player-shapes achievement.
			Play play = Play.FirstRound("GplusEnabled=1", "Total Player Circles=4999");
			string first = play.Answer(true) + play.Type("wait 1");
			Assert.Contains("Play Games: achievement ACHIEVEMENT_ID_PLAYER_SHAPES unlocked", first);
			Assert.Contains("Play Games: achievement ACHIEVEMENT_ID_GRUMPIES_DESTROYED at 1 steps", first);
			Assert.DoesNotContain("ACHIEVEMENT_ID_SCORE_6", first);
			string later = "";
			for (int round = 2; round <= 3; round++)
			{
				play.WaitRound();
				later += play.Answer(true) + play.Type("wait 1");
			}
			// Steps are a running total: 1 after round one and 6 after round three. SCORE_6
			// unlocks by then, but SCORE_21 does not.
			Assert.Contains("Play Games: achievement ACHIEVEMENT_ID_GRUMPIES_DESTROYED at 6 steps", later);
			Assert.Contains("Play Games: achievement ACHIEVEMENT_ID_SCORE_6 unlocked", later);
			Assert.DoesNotContain("ACHIEVEMENT_ID_SCORE_21", later);
		});
	}

	[Fact]
	public void TutorialHintsShowInTheFirstFiveRoundsWhileAKindHasMoreGrumpiesThanHappies()
	{
		Fresh.Run(() =>
		{
			Play play = Play.FirstRound();
			string kind = Play.Kinds.First(k => Play.Count(k) > 0);
			Assert.True(play.Shows(kind + "Tutorial"));
			// Exactly one kind has grumpies in round one, so exactly one hint shows.
			Assert.Single(Play.Kinds, k => play.Shows(k + "Tutorial"));
			play.Type(kind + "Button");
			// Adding one happy shape of that kind removes the excess, and its hint hides.
			Assert.False(play.Shows(kind + "Tutorial"));
			play.Answer(true);
			for (int round = 2; round <= 5; round++)
			{
				play.WaitRound();
				play.Answer(true);
			}
			play.WaitRound();
			// Round six is past the first five, so no hint shows even with unmatched grumpies.
			Assert.DoesNotContain(Play.Kinds, k => play.Shows(k + "Tutorial"));
		});
	}
}
