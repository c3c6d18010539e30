using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A player's session on the host: a fresh engine and save folder, commands as typed, and what
/// the game printed since the last look.
/// </summary>
public class Session
{
	public readonly string Data;
	readonly StringWriter output = new StringWriter();
	int read;
	public GameHost Host;

	public Session(string data = null, int seed = 1)
	{
		Data = data ?? Path.Combine(Path.GetTempPath(), "tanks-test-" + Guid.NewGuid().ToString("N"));
		Host = new GameHost(Data, seed, output);
	}

	/// <summary>Starts the game again on the same save folder (the next launch).</summary>
	public Session Relaunch() { return new Session(Data); }

	/// <summary>Runs the commands, one a line, and returns what they printed.</summary>
	public string Run(params string[] commands)
	{
		foreach (string command in commands) Host.Command(command);
		return Printed();
	}

	public string Printed()
	{
		string all = output.ToString();
		string recent = all.Substring(read);
		read = all.Length;
		Assert.DoesNotContain("error: ", recent);
		return recent;
	}
}
