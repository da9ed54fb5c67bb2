using System.Text;
using MyStalkerHost;
using UnityEngine;

namespace MyStalker.Tests
{
	/// <summary>
	/// Starts the game as the host does, on a fresh save folder (optionally set up with PlayerPrefs
	/// lines such as "level=3"), and keeps everything it prints.
	/// </summary>
	public sealed class TestGame : IDisposable
	{
		public readonly string DataFolder = Directory.CreateTempSubdirectory("mystalker").FullName;
		readonly StringBuilder log = new StringBuilder();

		public TestGame(params string[] prefs) : this(prefs, null) { }

		/// <summary>The same, with the remote servers' files read from the folder server.</summary>
		public TestGame(string[] prefs, string server)
		{
			if (prefs.Length > 0)
				File.WriteAllLines(Path.Combine(DataFolder, "PlayerPrefs.txt"), prefs);
			Environment.SetEnvironmentVariable("MYSTALKER_DATA", DataFolder);
			Environment.SetEnvironmentVariable("MYSTALKER_SERVER", server);
			Boot();
		}

		/// <summary>Starts the game again on the same save, as a player relaunching it.</summary>
		public void Boot()
		{
			Engine.Output = line => log.AppendLine(line);
			Game.Boot();
		}

		public string Log => log.ToString();

		/// <summary>Runs the commands and returns what they printed.</summary>
		public string Run(params string[] commands)
		{
			int mark = log.Length;
			foreach (string command in commands)
				Game.Run(command);
			return log.ToString(mark, log.Length - mark);
		}

		/// <summary>Taps through the talk screen until it closes, then lets the transition finish.</summary>
		public void TapThroughStory(int maxPages = 60)
		{
			for (int i = 0; i < maxPages && Find<TalkScreenController>().talkPanel.gameObject.activeInHierarchy; i++)
				Run("press TalkScreenController OnClickOnScreen", "wait 0.6");
			Run("wait 3");
		}

		/// <summary>Whether the talk screen is up on the first page of the level's story.</summary>
		public static bool ShowsFirstPageOf(int level)
		{
			var talk = Find<TalkScreenController>();
			string first = G.GM.GetStoryByLevel(level).Sequences[0].Text;
			return talk.talkPanel.gameObject.activeInHierarchy && talk.frameText.text == first.Replace(@"\n", Environment.NewLine).Trim();
		}

		/// <summary>The first live component of type T, as the scene holds it.</summary>
		public static T Find<T>() where T : Component =>
			Engine.LiveObjects().Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);

		public void Dispose()
		{
			Engine.Output = Console.WriteLine;
			Environment.SetEnvironmentVariable("MYSTALKER_DATA", null);
			Environment.SetEnvironmentVariable("MYSTALKER_SERVER", null);
			try { Directory.Delete(DataFolder, true); } catch (IOException) { }
		}
	}
}
