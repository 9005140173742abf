/*
 * Checks the running round: taps, goal triggers, hurdle hits, rainbow pickups, recycled cones,
 * revives, effects and music, each through a command script and its "show" snapshots. Play.Player
 * reads numbers such as speed, tilt and height from a snapshot's player line, so assertions can
 * compare values across snapshots. "hit" and "leave" name the touching object and the path of the
 * touched one, and "click" calls a named method on an object.
 */
using System.Linq;
using Xunit;

public class GamePlayTests
{
	[Fact]
	public void TapGivesTheSameHopBelowTheTopOnly ()
	{
		// Snapshots are taken after the first tap, after a second tap 0.5 s later, 0.3 s after
		// that, and after a third tap. The first two taps each set speed to 5. By snapshot 2 the
		// bird is tilted past 20 and at least 1.8 high, and a tap there must leave speed lower
		// than before, so a tap at the top gives no hop.
		string[] shows = Play.Shows (Play.Run (Play.StartRound, "tap", "show", "wait 0.5", "tap", "show", "wait 0.3", "show", "tap", "show"));
		Assert.Equal (5f, Play.Player (shows [0], "speed"));
		Assert.Contains ("object Player playing", shows [0]);
		Assert.Equal (5f, Play.Player (shows [1], "speed"));
		Assert.True (Play.Player (shows [2], "tilt") > 20f);
		Assert.True (Play.Player (shows [2], "height") >= 1.8f);
		Assert.True (Play.Player (shows [3], "speed") < Play.Player (shows [2], "speed"));
	}

	[Fact]
	public void EveryGoalScoresOnce ()
	{
		// A second hit on Goal1 without leaving adds nothing, and the score is 1; Goal2 then
		// brings it to 2.
		string[] shows = Play.Shows (Play.Run (Play.StartRound, "hit Player Goal1", "hit Player Goal1", "show", "leave Player Goal1", "hit Player Goal2", "leave Player Goal2", "show"));
		Assert.Contains ("object Score text 1 at", shows [0]);
		Assert.Contains ("object Score text 2 at", shows [1]);
	}

	[Fact]
	public void HurdleEndsTheRun ()
	{
		// A hurdle hit sets speed to -3 and stops the playing state. A tap afterwards gives no
		// hop, since speed is already below -3, and 1.1 s later the scene is GameOver.
		string[] shows = Play.Shows (Play.Run (Play.StartRound, "tap", "hit Player cone_top1/hurdle", "show", "tap", "show", "wait 1.1", "show"));
		Assert.Equal (-3f, Play.Player (shows [0], "speed"));
		Assert.DoesNotContain ("object Player playing", shows [0]);
		Assert.True (Play.Player (shows [1], "speed") < -3f);
		Assert.StartsWith ("GameOver", shows [2]);
	}

	[Fact]
	public void RainbowChangesCharacterAndScores ()
	{
		// Five goals come first, then recycling cone_top2 puts a rainbow on it. Touching the
		// rainbow adds the sixth point, moves away from character 1 and removes the rainbow.
		string output = Play.Run (Play.StartRound, Play.Goals (5), "hit ConeRecycler cone_top2/hurdle", "show", "hit Player rainbow_top2", "show");
		string[] shows = Play.Shows (output);
		Assert.Contains ("object Column2/cone_top2/rainbow_top2", shows [0]);
		Assert.DoesNotContain ("selectedPlayer=1", shows [1]);
		// Either other character is accepted, each checked with its own clip name and trail
		// colour.
		Assert.Matches ("selectedPlayer=2[^\\n]*\\n.*clip Player2 trail RGBA\\(1.000, 0.000, 0.596|selectedPlayer=3[^\\n]*\\n.*clip Player3 trail RGBA\\(0.420, 0.188, 0.082", shows [1]);
		Assert.Contains ("object Score text 6 at", shows [1]);
		Assert.DoesNotContain ("rainbow_top2", shows [1]);
	}

	// Each rainbow is one of the two characters the bird is not, whichever it is.
	[Fact]
	public void RainbowAlwaysGivesOneOfTheOtherTwo ()
	{
		// The first pass feeds five goals and each later pass four before cone_top1 is recycled
		// and its rainbow touched, giving twelve rainbow pickups in a row.
		string[] rounds = Enumerable.Range (0, 12).Select (i => Play.Goals (i == 0 ? 5 : 4) + "\nhit ConeRecycler cone_top1/hurdle\nhit Player rainbow_top1\nshow").ToArray ();
		string[] shows = Play.Shows (Play.Run ("click MainMenu SetCurrentPlayer 1", Play.StartRound, string.Join ("\n", rounds)));
		// Starts at 1 because the menu click picks character 1 before the round.
		int previous = 1;
		foreach (string show in shows) {
			int player = int.Parse (System.Text.RegularExpressions.Regex.Match (show, "selectedPlayer=(\\d)").Groups [1].Value);
			Assert.NotEqual (previous, player);
			Assert.InRange (player, 1, 3);
			Assert.Contains ("clip Player" + player, show);
			previous = player;
		}
		// Twelve snapshots confirm that every pass produced one.
		Assert.Equal (12, shows.Length);
	}

	[Fact]
	public void RecycledConeGetsRandomSpriteOrTheDueRainbowOnce ()
	{
		// Twenty recycles of cone_top3 before any goal must show more than one distinct sprite
		// name.
		string recycles = string.Join ("\n", Enumerable.Repeat ("hit ConeRecycler cone_top3/hurdle\nshow", 20));
		// After five goals the rainbow goes on cone_bottom4, the first cone recycled, and not on
		// cone_top1, which is recycled next. Recycling cone_bottom4 again removes it.
		string[] shows = Play.Shows (Play.Run (Play.StartRound, recycles, Play.Goals (5), "hit ConeRecycler cone_bottom4/hurdle", "hit ConeRecycler cone_top1/hurdle", "show",
			"hit ConeRecycler cone_bottom4/hurdle", "show"));
		Assert.True (shows.Take (20).Select (s => System.Text.RegularExpressions.Regex.Match (s, "cone_top3 sprite (\\S+)").Groups [1].Value).Distinct ().Count () > 1);
		Assert.Contains ("object Column4/cone_bottom4/rainbow_bottom4", shows [20]);
		Assert.DoesNotContain ("rainbow_top1", shows [20]);
		Assert.DoesNotContain ("rainbow_bottom4", shows [21]);
	}

	[Fact]
	public void RevivedRunContinuesFromTheEarlierScore ()
	{
		// The revive keeps score 2, the next goal makes it 3, and the following crash leaves it at
		// 3.
		string[] shows = Play.Shows (Play.Run (Play.StartRound, Play.Goals (2), Play.Crash, "click GameOver OnRewardedVideoButtonClicked", "wait 0.3", "show",
			"hit Player Goal3", "show", Play.Crash, "show"));
		Assert.StartsWith ("GamePlay", shows [0]);
		Assert.Contains ("object Score text 2 at", shows [0]);
		Assert.Contains ("object Score text 3 at", shows [1]);
		Assert.Contains ("object Score text 3 at", shows [2]);
	}

	[Fact]
	public void BirdSparklesFadeThenHideAndTailHides ()
	{
		// Sparkles and tail are present first; after "JD closing" is logged and CandyTailHide is
		// clicked, neither appears.
		string output = Play.Run (Play.StartRound, "click Player FadeInOutEffect 0.2", "show", "wait 0.5", "click Player CandyTailHide", "show");
		string[] shows = Play.Shows (output);
		Assert.Contains ("object Player/Picture/Sparkles", shows [0]);
		Assert.Contains ("object Player/CandyTail", shows [0]);
		Assert.Contains ("JD closing", output);
		Assert.DoesNotContain ("Sparkles", shows [1]);
		Assert.DoesNotContain ("CandyTail", shows [1]);
	}

	[Fact]
	public void GameplayMusicPlaysThroughGameOverAndStopsOnHomeOrReplay ()
	{
		// The gameplay music plays during the round and at game over. After a video revive and
		// after replay exactly one playing line appears, so no second player is added. After Home
		// it is gone and the menu SoundManager plays.
		string[] shows = Play.Shows (Play.Run (Play.StartRound, "show", Play.Crash, "show", "click GameOver OnRewardedVideoButtonClicked", "wait 0.3", "show",
			Play.Crash, "click GameOver OnReplayButtonClicked", "wait 0.1", "show", Play.Crash, "click GameOver OnHomeButtonClicked", "wait 0.1", "show"));
		Assert.Contains ("object GamePlaySoundManager playing", shows [0]);
		Assert.Contains ("object GamePlaySoundManager playing", shows [1]);
		Assert.Equal (1, Play.Count (shows [2], "object GamePlaySoundManager playing"));
		Assert.Equal (1, Play.Count (shows [3], "object GamePlaySoundManager playing"));
		Assert.DoesNotContain ("GamePlaySoundManager", shows [4]);
		Assert.Contains ("object SoundManager playing", shows [4]);
	}
}
