/*
 * Checks the main menu: character cycling at launch, picking a character and starting a round,
 * rewarded videos for gold with their fallback and notices, leaderboard buttons and the repeating
 * sparkle fade. Each test feeds its own script to a fresh launch through Play.Run and reads either
 * snapshots or logged lines from the output.
 */
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void FirstLaunchOpensMenuAndCyclesCharacters ()
	{
		// Snapshots are taken at 0, 0.35, 0.65 and 0.95 s. Each 0.3 s step moves to the next
		// character, 1, 2, 3 and back to 1, and selectedPlayer follows the shown sprite.
		string[] shows = Play.Shows (Play.Run ("show", "wait 0.35", "show", "wait 0.3", "show", "wait 0.3", "show"));
		Assert.StartsWith ("MainMenu", shows [0]);
		Assert.Contains ("object Gold text 0 at", shows [0]);
		Assert.Contains ("object SoundManager playing", shows [0]);
		Assert.Contains ("object Player sprite Player1", shows [0]);
		Assert.Contains ("object Background1 at 0.00", shows [0]);
		Assert.DoesNotContain ("object Background1 at 0.00", shows [1]);
		Assert.Contains ("object Player sprite Player2", shows [1]);
		Assert.Contains ("selectedPlayer=2", shows [1]);
		Assert.Contains ("object Player sprite Player3", shows [2]);
		Assert.Contains ("object Player sprite Player1", shows [3]);
		Assert.Contains ("selectedPlayer=1", shows [3]);
	}

	[Fact]
	public void PickedCharacterIsStoredForTheRun ()
	{
		// Picking 3 before Play shows LoadingCandyAnim3, and selectedPlayer=3 is kept once
		// GamePlay has loaded 1.2 s later.
		string[] shows = Play.Shows (Play.Run ("click MainMenu SetCurrentPlayer 3", "click MainMenu OnClickPlayButton", "show", "wait 1.2", "show"));
		Assert.Contains ("object LoadingCandyAnim3", shows [0]);
		Assert.StartsWith ("GamePlay", shows [1]);
		Assert.Contains ("selectedPlayer=3", shows [1]);
	}

	[Fact]
	public void PlayStopsCyclingSlidesMenuOutAndLoadsFreshRound ()
	{
		// Play is clicked at 0.35 s, while character 2 shows. At 0.5 s cycling has stopped, the
		// logo sits at 750 and the loading text shows. After a further 0.7 s, 1.2 s in all as in
		// StartRound, a reset GamePlay keeps character 2.
		string output = Play.Run ("wait 0.35", "click MainMenu OnClickPlayButton", "wait 0.5", "show", "wait 0.7", "show");
		string[] shows = Play.Shows (output);
		Assert.Contains ("object LoadingText text Loading...", shows [0]);
		Assert.Contains ("object LoadingCandyAnim2", shows [0]);
		Assert.DoesNotContain ("object Player sprite", shows [0]);
		Assert.Contains ("object Logo at 750.00", shows [0]);
		Assert.Contains ("selectedPlayer=2", shows [0]);
		// This line is checked on the whole output because it is printed outside any snapshot.
		Assert.Contains ("Press a key to start", output);
		Assert.StartsWith ("GamePlay", shows [1]);
		Assert.Contains ("isGameReset=1", shows [1]);
		Assert.Contains ("selectedPlayer=2", shows [1]);
	}

	[Fact]
	public void CompletedVideoGivesTwentyFiveGold ()
	{
		string output = Play.Run ("click MainMenu OnClickRewardeVideoButton", "show");
		Assert.Contains ("Chartboost: rewarded video shown", output);
		Assert.Contains ("object Gold text 25 at", output);
		Assert.Contains ("rewardedGold=25", output);
	}

	// Chartboost is used up first, then AdMob, then neither has an ad: the notice shows for 2 s
	// and a new AdMob video is asked for.
	[Fact]
	public void VideoFallsBackToAdmobThenShowsNotice ()
	{
		// With "nofill", the first click uses Chartboost and the second AdMob, for 50 gold. The
		// third click finds no video, shows NotRewardedNotice, and after 2.1 s RewardedNotice is
		// back with gold still 50.
		string output = Play.Run ("nofill", "click MainMenu OnClickRewardeVideoButton", "click MainMenu OnClickRewardeVideoButton", "show",
			"click MainMenu OnClickRewardeVideoButton", "show", "wait 2.1", "show");
		string[] shows = Play.Shows (output);
		Assert.Contains ("AdMob: rewarded video shown", output);
		Assert.Contains ("object Gold text 50 at", shows [0]);
		Assert.Contains ("object NotRewardedNotice", shows [1]);
		Assert.DoesNotContain ("object RewardedNotice", shows [1]);
		Assert.Equal (2, Play.Count (output, "rewarded video sample-rewarded-video failed to load"));
		Assert.Contains ("object RewardedNotice", shows [2]);
		Assert.DoesNotContain ("object NotRewardedNotice", shows [2]);
		Assert.Contains ("rewardedGold=50", shows [2]);
	}

	[Fact]
	public void LeaderboardButtonsShowConfiguredBoard ()
	{
		// The menu and game-over leaderboard buttons must each show the board once.
		string output = Play.Run ("click MainMenu OnLeaderboardButtonClicked", Play.StartRound, Play.Crash, "click GameOver OnLeaderboardButtonClicked");
		Assert.Equal (2, Play.Count (output, "Play Games: leaderboard sample-leaderboard shown"));
	}

	[Fact]
	public void MenuSparklesFadeAgainAndAgain ()
	{
		// With 0.5 passed to the effect, 4.5 s of waiting must log three fades and two closings.
		string output = Play.Run ("click MainMenu FadeInOutEffect 0.5", "wait 4.5");
		Assert.Equal (3, Play.Count (output, "TELVOVIO: fadding"));
		Assert.Equal (2, Play.Count (output, "TELVOVIO closing"));
	}
}
