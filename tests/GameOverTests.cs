/*
 * Checks the game-over screen by running command scripts through Play.Run and reading the "show"
 * snapshots from Play.Shows, which are indexed in the order the script's "show" commands appear.
 * Scripts are built from Play.StartRound, Play.Goals and Play.Crash, plus clicks on GameOver
 * handlers and waits that let timed moves finish. GameOvers repeats a crash-and-replay block so a
 * run reaches a set number of game overs. Counting tests split the whole output on the logged
 * "TELVOVIO count" line to look at each game over on its own.
 */
using System.Linq;
using Xunit;

public class GameOverTests
{
	/// <summary>
	/// Each block hits a hurdle, waits 1.5 s, clicks replay and waits 0.1 s; for a count of 3 the
	/// text holds three blocks joined by newlines, and Play.Run adds the final newline.
	/// </summary>
	static string GameOvers (int count)
	{
		return string.Join ("\n", Enumerable.Repeat ("hit Player cone_top1/hurdle\nwait 1.5\nclick GameOver OnReplayButtonClicked\nwait 0.1", count));
	}

	[Fact]
	public void ScreenShowsRunAndCreditsRevivedRoundAtOnce ()
	{
		// Snapshot 0 is taken right after a crash at score 2, snapshot 1 half a second later,
		// snapshot 2 after a video revive, one more goal and a second crash, and snapshot 3 after
		// the scoop click and its 2.1 s wait.
		string[] shows = Play.Shows (Play.Run (Play.StartRound, Play.Goals (2), Play.Crash, "show", "wait 0.5", "show",
			"click GameOver OnRewardedVideoButtonClicked", "wait 0.3", "hit Player Goal3", Play.Crash, "show", "click GameOver OnCollidersClick", "wait 2.1", "show"));
		Assert.Contains ("object Score text 2 at", shows [0]);
		Assert.Contains ("object BestScore text 0 at", shows [0]);
		Assert.Contains ("object Gold text 0 at", shows [0]);
		// The end screen starts at 1500.00 here and is expected at 0.00 by snapshot 2, so it
		// slides in rather than appearing at once.
		Assert.Contains ("object EndScreen at 1500.00", shows [0]);
		Assert.Contains ("object Scoop at", shows [0]);
		// The first Background1 line differs between snapshots 0 and 1, which shows the background
		// keeps moving behind the game-over screen.
		Assert.NotEqual (shows [0].Split ('\n').First (l => l.StartsWith ("object Background1")), shows [1].Split ('\n').First (l => l.StartsWith ("object Background1")));
		Assert.Contains ("object EndScreen at 0.00", shows [2]);
		Assert.DoesNotContain ("Scoop", shows [2]);
		// HighScore is already 3 before any scoop, while the Gold and BestScore texts only read 3
		// in snapshot 3, after the scoop.
		Assert.Contains ("HighScore=3", shows [2]);
		Assert.Contains ("object Gold text 3 at", shows [3]);
		Assert.Contains ("object BestScore text 3 at", shows [3]);
	}

	[Fact]
	public void ScoopCreditsScoreAsGoldOnce ()
	{
		// The scoop is clicked twice, yet after 2.1 s gold is 2, not 4, so the second click must
		// not credit again.
		string[] shows = Play.Shows (Play.Run (Play.StartRound, Play.Goals (2), Play.Crash, "click GameOver OnCollidersClick", "click GameOver OnCollidersClick", "show", "wait 2.1", "show"));
		Assert.Contains ("object Gold text 0 at", shows [0]);
		// Before the scoop's wait ends, HighScore already holds the run's 2 while the Gold text
		// still reads 0.
		Assert.Contains ("HighScore=2", shows [0]);
		Assert.Contains ("object Gold text 2 at", shows [1]);
		// The trailing space stops this from matching a longer number such as 25.
		Assert.Contains ("rewardedGold=2 ", shows [1]);
		Assert.Contains ("object Scoop at -1500.00", shows [1]);
		Assert.Contains ("object EndScreen at 0.00", shows [1]);
		Assert.DoesNotContain ("Colliders", shows [1]);
	}

	[Fact]
	public void ReviveCostsHundredGoldElseNoticeForTwoSeconds ()
	{
		// Four menu videos at 25 gold each give 100 gold, and the first revive is expected to
		// spend all of it, leaving rewardedGold=0.
		string videos = string.Join ("\n", Enumerable.Repeat ("click MainMenu OnClickRewardeVideoButton", 4));
		// The second revive click has no gold to spend, so the notice is shown instead of a
		// revive, and it is hidden again 2.1 s later.
		string[] shows = Play.Shows (Play.Run (videos, Play.StartRound, Play.Crash, "click GameOver OnReviveButtonClicked", "wait 0.1", "show",
			Play.Crash, "click GameOver OnReviveButtonClicked", "show", "wait 2.1", "show"));
		Assert.StartsWith ("GamePlay", shows [0]);
		Assert.Contains ("rewardedGold=0", shows [0]);
		Assert.Contains ("object EndScreen/NotReviveNotice", shows [1]);
		// "NotReviveNotice at" contains "ReviveNotice at", so it is removed first; otherwise the
		// check could never pass.
		Assert.DoesNotContain ("ReviveNotice at", shows [1].Replace ("NotReviveNotice at", ""));
		Assert.StartsWith ("GameOver", shows [2]);
		Assert.Contains ("object EndScreen/ReviveNotice", shows [2]);
		Assert.DoesNotContain ("NotReviveNotice", shows [2]);
	}

	// Chartboost's cached video revives first, then AdMob's; with neither the notice shows for 2 s
	// and a new AdMob video is asked for.
	[Fact]
	public void VideoRevivesByChartboostThenAdmobElseNotice ()
	{
		// "nofill" is sent before any video. The first click uses Chartboost, the second AdMob and
		// the third finds neither, which leaves the scene on GameOver.
		string output = Play.Run (Play.StartRound, Play.Crash, "nofill", "click GameOver OnRewardedVideoButtonClicked", "wait 0.3", "show",
			Play.Crash, "click GameOver OnRewardedVideoButtonClicked", "wait 0.3", "show", Play.Crash, "click GameOver OnRewardedVideoButtonClicked", "show", "wait 2.1", "show");
		string[] shows = Play.Shows (output);
		Assert.StartsWith ("GamePlay", shows [0]);
		Assert.Contains ("Chartboost: rewarded video shown", output);
		Assert.StartsWith ("GamePlay", shows [1]);
		Assert.Contains ("AdMob: rewarded video shown", output);
		Assert.StartsWith ("GameOver", shows [2]);
		Assert.Contains ("object EndScreen/NotRewardedNotice", shows [2]);
		// Exactly two failed AdMob video loads must appear in the whole output.
		Assert.Equal (2, Play.Count (output, "rewarded video sample-rewarded-video failed to load"));
		Assert.Contains ("object EndScreen/RewardedNotice", shows [3]);
		Assert.DoesNotContain ("NotRewardedNotice", shows [3]);
	}

	[Fact]
	public void HomeAndReplayClearTheScore ()
	{
		// Replay after the scoop gives a reset GamePlay where one goal shows score 1; Home then
		// gives a menu with 2 + 1 = 3 gold, and the next round starts at score 0.
		string[] shows = Play.Shows (Play.Run (Play.StartRound, Play.Goals (2), Play.Crash, "click GameOver OnCollidersClick", "wait 2.1", "click GameOver OnReplayButtonClicked", "wait 0.1", "show",
			Play.Goals (1), Play.Crash, "show", "click GameOver OnCollidersClick", "click GameOver OnHomeButtonClicked", "wait 0.1", "show", Play.StartRound, Play.Crash, "show"));
		Assert.StartsWith ("GamePlay", shows [0]);
		Assert.Contains ("isGameReset=1", shows [0]);
		Assert.Contains ("object Score text 1 at", shows [1]);
		Assert.StartsWith ("MainMenu", shows [2]);
		Assert.Contains ("object Gold text 3 at", shows [2]);
		Assert.Contains ("object Score text 0 at", shows [3]);
	}

	// Game overs are split by the count each one logs; the interstitial of game over n comes
	// before its count.
	[Fact]
	public void InterstitialShowsOnPrimeGameOversAboveThree ()
	{
		string[] gameOvers = Play.Run (Play.StartRound, GameOvers (13)).Split ("TELVOVIO count");
		// Game overs are numbered from 1, so game over n is element n - 1. Thirteen game overs are
		// enough to show that 5, 7, 11 and 13 get an interstitial while 2 and 3 do not.
		int[] shown = Enumerable.Range (1, 13).Where (n => gameOvers [n - 1].Contains ("AdMob: interstitial sample-interstitial shown")).ToArray ();
		Assert.Equal (new[] { 5, 7, 11, 13 }, shown);
	}

	[Fact]
	public void EverySixthGameOverTriesRewardedVideo ()
	{
		// Five game overs pass with ads filling, then "nofill" comes before seven more. After the
		// split, element 6 is the text between the sixth and seventh counts, and element 12 is
		// everything after the twelfth.
		string output = Play.Run (Play.StartRound, GameOvers (5), "nofill", GameOvers (7), "show");
		string[] gameOvers = output.Split ("TELVOVIO count");
		Assert.Contains ("Chartboost: rewarded video shown", gameOvers [6]);
		Assert.Contains ("AdMob: rewarded video shown", gameOvers [12]);
		// Twelve game overs give exactly two video attempts, one for each sixth game over.
		Assert.Equal (2, Play.Count (output, "TELVOVIO called ad"));
	}

	[Fact]
	public void TextFadesInAfterAFifthOfASecond ()
	{
		// Snapshot 0 comes after the crash's own 1.1 s wait, snapshot 1 0.4 s later and snapshot 2
		// a further 1.5 s on. Alpha must be 0.00, then strictly between 0.00 and 1.00, then 1.00.
		string[] shows = Play.Shows (Play.Run (Play.StartRound, Play.Crash, "show", "wait 0.4", "show", "wait 1.5", "show"));
		Assert.Contains ("object GameOverText alpha 0.00", shows [0]);
		Assert.DoesNotContain ("object GameOverText alpha 0.00", shows [1]);
		Assert.DoesNotContain ("object GameOverText alpha 1.00", shows [1]);
		Assert.Contains ("object GameOverText alpha 1.00", shows [2]);
	}
}
