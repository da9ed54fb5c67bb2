using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using MyStalker;
using UnityEngine;

namespace MyStalkerHost
{
	/// <summary>
	/// Plays Unity's part: Boot starts the game as the phone would (the PreLaunch scene), Run carries out one typed
	/// command (see Help). The program and the tests drive the game through these two.
	/// </summary>
	public static class Game
	{
		public const string Help = "commands: wait S | tap NAME[*][#k] | press NAME[*][#k] METHOD | alert LABEL | alert cancel | link NAME URL | key escape | pause | resume | show [NAME] | quit";

		static bool paused;

		/// <summary>
		/// Forgets everything, registers the scenes and prefabs, loads PreLaunch and runs the frames of the launch: up to
		/// the first frame of the scene it leads to (Main, or Reconnect when the app settings can't be fetched).
		/// </summary>
		public static void Boot()
		{
			Engine.Reset();
			ForgetGameStatics();
			paused = false;
			Prefabs.RegisterAll();
			Scenes.RegisterAll();
			Engine.LoadScene("PreLaunch");
			for (int i = 0; i < 300 && Application.loadedLevelName == "PreLaunch" && !Engine.QuitRequested; i++)
				Engine.Frame();
			if (!Engine.QuitRequested) Engine.Frame();
		}

		/// <summary>The game's own static state a new boot must not inherit from an earlier one in the same process (tests).</summary>
		static void ForgetGameStatics()
		{
			foreach (FieldInfo f in typeof(G).GetFields(BindingFlags.Public | BindingFlags.Static)) f.SetValue(null, null);
			var queue = typeof(NativeAlert).GetField("alertQueue", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null) as IList;
			queue?.Clear();
			typeof(RandomMove).GetField("_paused", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, false);
		}

		/// <summary>Carries out one command line; false when the program should end (quit, or the game quit).</summary>
		public static bool Run(string commandLine)
		{
			string line = (commandLine ?? "").Trim();
			if (line.Length == 0) return !Engine.QuitRequested;
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			string command = words[0].ToLowerInvariant();
			string rest = line.Substring(words[0].Length).Trim();

			switch (command)
			{
				case "quit":
					return false;
				case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
					Wait(seconds);
					break;
				case "tap" when words.Length == 2:
					Tap(words[1]);
					break;
				case "press" when words.Length == 3:
					Press(words[1], words[2]);
					break;
				case "alert" when rest.Length > 0:
					if (!(rest == "cancel" ? EtceteraAndroid.CancelAlert() : EtceteraAndroid.PressAlertButton(rest)))
						Engine.Print(EtceteraAndroid.CurrentAlert == null ? "no alert on screen" : "no alert button '" + rest + "'");
					Frame();
					break;
				case "link" when words.Length == 3:
					Link(words[1], words[2]);
					break;
				case "key" when words.Length == 2 && words[1].ToLowerInvariant() == "escape":
					Engine.SetKey(KeyCode.Escape, true);
					Frame();
					Engine.SetKey(KeyCode.Escape, false);
					break;
				case "pause" when words.Length == 1:
					if (!paused) { paused = true; Engine.SetPaused(true); }
					break;
				case "resume" when words.Length == 1:
					if (paused) { paused = false; Engine.SetPaused(false); }
					break;
				case "show" when words.Length <= 2:
					Show(words.Length == 2 ? words[1] : null);
					break;
				default:
					Engine.Print(Help);
					break;
			}
			return !Engine.QuitRequested;
		}

		/// <summary>Game time in frames; while the app is in the background, real time passes instead (the game measures its time away with the clock).</summary>
		static void Wait(float seconds)
		{
			if (paused) Thread.Sleep(TimeSpan.FromSeconds(seconds));
			else Engine.RunFor(seconds);
		}

		/// <summary>A touch or button press happens within a frame: the game answers it in the frame that follows.</summary>
		static void Frame()
		{
			if (!paused && !Engine.QuitRequested) Engine.Frame();
		}

		static void Tap(string name)
		{
			GameObject go = Find(name);
			if (go == null) return;
			Vector3 p = go.transform.position;
			EasyTouch.Touch(new Vector2(p.x, p.y));
			Frame();
		}

		static void Press(string name, string method)
		{
			GameObject go = Find(name);
			if (go == null) return;
			go.SendMessage(method);
			Frame();
		}

		static void Link(string name, string url)
		{
			GameObject go = Find(name);
			if (go == null) return;
			UniWebView view = go.GetComponentInChildren<UniWebView>(true);
			if (view == null)
			{
				Engine.Print("no web view on " + name);
				return;
			}
			view.TapLink(url);
			Frame();
		}

		/// <summary>
		/// The active object named NAME (or NAME(Clone), as Instantiate names copies; NAME* matches names starting with
		/// NAME); NAME#k picks the k-th of several, in creation order. Only what is on screen can be touched or pressed.
		/// </summary>
		public static GameObject Find(string name)
		{
			int k = 1;
			int hash = name.LastIndexOf('#');
			if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int index) && index >= 1)
			{
				k = index;
				name = name.Substring(0, hash);
			}
			bool prefix = name.EndsWith("*");
			string stem = name.TrimEnd('*');
			List<GameObject> matches = Engine.LiveObjects()
				.Where(go => go.activeInHierarchy && (prefix ? go.name.StartsWith(stem) : go.name == name || go.name == name + "(Clone)"))
				.ToList();
			if (matches.Count >= k) return matches[k - 1];
			Engine.Print("no active object named " + name + (k > 1 ? " #" + k : ""));
			return null;
		}

		// ---------------------------------------------------------------- show

		/// <summary>Prints the active objects (under NAME), indented by depth, with what each shows.</summary>
		static void Show(string name)
		{
			IEnumerable<GameObject> roots;
			if (name == null)
				roots = Engine.LiveObjects().Where(go => go.transform.parent == null && go.activeSelf);
			else
			{
				GameObject go = Find(name);
				if (go == null) return;
				roots = new[] { go };
			}
			var lines = new List<string>();
			foreach (GameObject go in roots) Collect(go, 0, lines);
			foreach (string line in lines) Engine.Print(line);
		}

		/// <summary>Adds go and its active children, leaving out places that only mark a spot and sprites drawing nothing (unless something shows under them).</summary>
		static void Collect(GameObject go, int depth, List<string> lines)
		{
			int at = lines.Count;
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) Collect(child.gameObject, depth + 1, lines);
			if (lines.Count > at || !ShowsNothing(go) || depth == 0) lines.Insert(at, new string(' ', depth * 2) + Describe(go));
		}

		static bool ShowsNothing(GameObject go)
		{
			Component[] parts = go.GetComponents<Component>();
			if (Build.Markers.Contains(go.name)) return parts.All(c => c is Transform);
			return parts.Any(c => c is SpriteRenderer) && parts.All(c => c is Transform || c is SpriteRenderer sr && sr.sprite == null);
		}

		public static string Describe(GameObject go)
		{
			var sb = new StringBuilder(go.name);
			foreach (UILabel label in go.GetComponents<UILabel>())
				sb.Append(" \"").Append(label.text.Replace("\r\n", "\\n").Replace("\n", "\\n")).Append('"');
			foreach (UITexture tex in go.GetComponents<UITexture>())
				if (tex.mainTexture != null) sb.Append(" texture=").Append(tex.mainTexture.name);
			foreach (UI2DSprite sprite in go.GetComponents<UI2DSprite>())
				if (sprite.sprite2D != null) sb.Append(" sprite=").Append(sprite.sprite2D.name);
			foreach (SpriteRenderer sr in go.GetComponents<SpriteRenderer>())
				if (sr.sprite != null) sb.Append(" sprite=").Append(sr.sprite.name);
			foreach (Animator animator in go.GetComponents<Animator>())
				if (animator.CurrentState != null) sb.Append(" anim=").Append(animator.CurrentState);
			Vector3 p = go.transform.position;
			sb.Append(" (").Append(Math.Round(p.x).ToString(CultureInfo.InvariantCulture)).Append(", ")
				.Append(Math.Round(p.y).ToString(CultureInfo.InvariantCulture)).Append(')');
			return sb.ToString();
		}
	}
}
