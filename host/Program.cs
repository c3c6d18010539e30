using System;
using System.IO;

/// <summary>
/// dotnet run --project host -- [--data DIR] [--seed N], then commands on standard input.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "tank-battles");
		int seed = Environment.TickCount;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data") data = args[i + 1];
			if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
		}
		GameHost host = new GameHost(data, seed, Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null && host.Command(line)) { }
	}
}
