/*
 * Helpers shared by every test class. Run launches Example.dll with dotnet from the test output
 * folder, writes all commands as lines to its standard input, closes it and returns everything
 * printed, failing on any "Exception". The assembly attribute turns off parallel tests, so one
 * game process runs at a time. Shows, Count and Player pick snapshots, counts and player values
 * out of that text.
 */
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Runs the start (example/) as a player would: a fresh launch fed typed commands.
public static class Play
{
	public const string StartRound = "click MainMenu OnClickPlayButton\nwait 1.2";
	public const string Crash = "hit Player cone_top1/hurdle\nwait 1.1";

	public static string Run (params string[] commands)
	{
		ProcessStartInfo start = new ProcessStartInfo ("dotnet", "Example.dll") { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = System.AppContext.BaseDirectory };
		using (Process process = Process.Start (start)) {
			process.StandardInput.Write (string.Join ("\n", commands) + "\n");
			// Closing input marks the end of the commands, so the game can finish before ReadToEnd
			// returns.
			process.StandardInput.Close ();
			string output = process.StandardOutput.ReadToEnd ();
			process.WaitForExit ();
			Assert.DoesNotContain ("Exception", output);
			return output;
		}
	}

	// What each "show" printed, in order.
	public static string[] Shows (string output)
	{
		// Skip(1) drops the text printed before the first snapshot.
		return output.Split ("\nscene ").Skip (1).ToArray ();
	}

	// Passes through goals 1 to 4 in turn.
	public static string Goals (int count)
	{
		return string.Join ("\n", Enumerable.Range (0, count).Select (i => "hit Player Goal" + (i % 4 + 1) + "\nleave Player Goal" + (i % 4 + 1)));
	}

	public static int Count (string text, string part)
	{
		return Regex.Matches (text, Regex.Escape (part)).Count;
	}

	public static float Player (string show, string value)
	{
		// Takes the first token after the named value on a "player" line, parsed with "." as the
		// decimal mark.
		return float.Parse (Regex.Match (show, "player .*" + value + " (\\S+)").Groups [1].Value, System.Globalization.CultureInfo.InvariantCulture);
	}
}
