// Drives one copy of the game the way the start program is driven: a process of the host, fed one
// command a line, with its own data folder (GAME_DATA_DIR) so each test starts from a clean save.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public sealed class GameProcess : IDisposable
	{
		readonly Process m_Process;
		public readonly string DataDir;
		public readonly StringBuilder All = new StringBuilder();

		public GameProcess(string dataDir = null, IDictionary<string, string> settings = null)
		{
			DataDir = dataDir ?? NewDataDir();
			string host = Path.Combine(AppContext.BaseDirectory, "Host.dll");
			ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + host + "\"")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				UseShellExecute = false,
			};
			info.Environment["GAME_DATA_DIR"] = DataDir;
			info.Environment["GAME_RANDOM_SEED"] = "1";
			if (settings != null)
			{
				foreach (KeyValuePair<string, string> setting in settings)
				{
					info.Environment[setting.Key] = setting.Value;
				}
			}
			m_Process = Process.Start(info);
			ReadToReady();
		}

		public static string NewDataDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>A data folder whose saved PlayerPrefs hold these whole numbers, as a player's earlier games left them.</summary>
		public static string SavedData(params (string Key, int Value)[] values)
		{
			string dir = NewDataDir();
			StringBuilder text = new StringBuilder();
			foreach ((string key, int value) in values)
			{
				text.Append("i\t" + key + "\t" + value + "\n");
			}
			File.WriteAllText(Path.Combine(dir, "playerprefs.txt"), text.ToString());
			return dir;
		}

		/// <summary>A saved game past its first launch (tutorial off) with these player stats and prefs.</summary>
		public static string SavedGame(params (string Key, int Value)[] values)
		{
			return SavedData(new[] { ("TimesLaunched", 1), ("ShowTutorial", 0), ("Music", 1), ("SFX", 1) }.Concat(values).ToArray());
		}

		/// <summary>The story's episode, as the content server serves it.</summary>
		public const string Episode = "sp/Android/1.4/SP_EP1.unity3d";

		/// <summary>Settings under which the content server serves a blank bundle at this address path.</summary>
		public static Dictionary<string, string> Serving(string path)
		{
			string content = NewDataDir();
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(content, path)));
			File.WriteAllBytes(Path.Combine(content, path), new byte[0]);
			return new Dictionary<string, string> { { "GAME_CONTENT_DIR", content } };
		}

		/// <summary>Runs the commands in order; returns what the last one printed.</summary>
		public string Do(params string[] commands)
		{
			string output = "";
			foreach (string command in commands)
			{
				m_Process.StandardInput.WriteLine(command);
				m_Process.StandardInput.Flush();
				output = ReadToReady();
			}
			return output;
		}

		/// <summary>From the start screen to the main menu, past the tutorial that a first launch shows.</summary>
		public string ToMainMenu()
		{
			if (Do("wait 1.2", "tap TouchToStart", "wait 1.5", "look").Contains("screen: Tutorial"))
			{
				Do("tap SKIPTOMENU", "wait 1.5");
			}
			return Do("look");
		}

		string ReadToReady()
		{
			StringBuilder output = new StringBuilder();
			string line;
			while ((line = m_Process.StandardOutput.ReadLine()) != null && line != "-- ready")
			{
				output.AppendLine(line);
			}
			All.Append(output);
			if (line == null)
			{
				throw new InvalidOperationException("the game ended:\n" + All);
			}
			return output.ToString();
		}

		/// <summary>The saved PlayerPrefs file's text.</summary>
		public string Saved()
		{
			StringBuilder text = new StringBuilder();
			foreach (string file in Directory.GetFiles(DataDir))
			{
				text.Append(File.ReadAllText(file));
			}
			return text.ToString();
		}

		public void Dispose()
		{
			try
			{
				m_Process.StandardInput.WriteLine("quit");
				m_Process.StandardInput.Close();
				if (!m_Process.WaitForExit(5000))
				{
					m_Process.Kill();
				}
			}
			catch (Exception e) when (e is InvalidOperationException || e is IOException)
			{
				// The game has already ended.
			}
			m_Process.Dispose();
		}
	}
}
