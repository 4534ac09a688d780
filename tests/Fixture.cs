using System;
using System.IO;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Runs the host from the repository's root, where Mods/ lies, with PlayerPrefs in a folder of the test's own.</summary>
	public static class Play
	{
		static Play()
		{
			string dir = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "Game.sln"))) dir = Path.GetDirectoryName(dir);
			Directory.SetCurrentDirectory(dir);
		}

		public static string NewPrefs()
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return Path.Combine(dir, "PlayerPrefs.txt");
		}

		/// <summary>Starts the scene, types the lines, and returns what the host printed.</summary>
		public static string Run(string scene, string prefs, params string[] lines)
		{
			StringWriter output = new StringWriter();
			GameHost.Run(scene, new StringReader(string.Join("\n", lines)), output, prefs);
			return output.ToString();
		}
	}
}
