// Stand-in for the Unity player: loads a scene by name, runs the frames and feeds taps, drags and
// button events, one typed command at a time. Tests drive the game through the same calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Player
{
	public class GamePlayer
	{
		/// <summary>How long a command's frames may run while something still waits.</summary>
		const float MaxSeconds = 8f;

		static readonly List<string> printed = new List<string>();

		static GamePlayer()
		{
			Runtime.BuildScene = Scenes.Build;
			Runtime.Printed += line => printed.Add(line);
		}

		/// <summary>Starts afresh at the scene: nothing of an earlier scene is left.</summary>
		public GamePlayer(string scene = "Sys.Title")
		{
			Runtime.Reset();
			Runtime.LoadScene(scene);
			RunFrames(MaxSeconds, true);
		}

		public bool Quit { get; private set; }

		/// <summary>Runs one command, then frames until nothing waits; gives back what was printed.</summary>
		public List<string> Do(string command)
		{
			printed.Clear();
			List<string> words = Split(command);
			if (words.Count == 0) return new List<string>();
			switch (words[0])
			{
				case "tap": Tap(Object(words[1])); break;
				case "drag": Drag(Object(words[1]), Number(words[2]), Number(words[3])); break;
				case "send": Send(Object(words[1]), words[2], words.Count > 3 ? words[3] : null); break;
				case "new": New(words[1], words.Skip(2)); break;
				case "pause": Runtime.Pause(true); break;
				case "resume": Runtime.Pause(false); break;
				case "wait": RunFrames(Number(words[1]), false); return new List<string>(printed);
				case "show": Runtime.Print(words.Count > 1 ? Show(words[1]) : Texts()); break;
				case "prefs": foreach (var kv in PlayerPrefs.All()) Runtime.Print(kv.Key + " = " + kv.Value); break;
				case "load": Runtime.LoadScene(words[1]); break;
				case "quit": PlayerPrefs.Save(); Quit = true; return new List<string>(printed);
				default: Runtime.Print("[player] unknown command '" + words[0] + "'"); break;
			}
			RunFrames(MaxSeconds, true);
			return new List<string>(printed);
		}

		/// <summary>An object of the scene by name; one the scene does not hold is made as a placeholder.</summary>
		public GameObject Object(string name)
		{
			GameObject go = Scenes.Find(name);
			if (go == null) Runtime.Build(() => go = Scenes.Placeholder(name));
			return go;
		}

		/// <summary>Runs frames for the given simulated seconds, or until nothing waits.</summary>
		static void RunFrames(float seconds, bool untilIdle)
		{
			float end = Time.time + seconds;
			do
			{
				Runtime.Frame();
			}
			while (Time.time < end && (!untilIdle || Runtime.Waiting));
		}

		void Tap(GameObject go)
		{
			Input.Press(Camera.main.WorldToScreenPoint(go.transform.position));
			Runtime.Frame();
			Input.Lift();
		}

		/// <summary>Presses on the object, moves the pointer by DX, DY pixels over ten frames, lifts.</summary>
		void Drag(GameObject go, float dx, float dy)
		{
			Vector3 start = Camera.main.WorldToScreenPoint(go.transform.position);
			Input.Press(start);
			Runtime.Frame();
			for (int i = 1; i <= 10; i++)
			{
				Input.Move(start + new Vector3(dx * i / 10, dy * i / 10, 0));
				Runtime.Frame();
			}
			Input.Lift();
		}

		/// <summary>What a button's event does: calls METHOD on the object's scripts with ARG (typed for the first that a word can give).</summary>
		void Send(GameObject go, string method, string arg)
		{
			object value = arg == null ? null : go.GetComponents<Component>().Select(c => Method(c.GetType(), method)?.GetParameters().FirstOrDefault()?.ParameterType)
				.Where(t => t != null).Select(t => Value(arg, t)).FirstOrDefault(v => v != null) ?? arg;
			go.SendMessage(method, value);
		}

		/// <summary>ARG as a parameter of that type takes it (an object of the scene, a number, text); null if it cannot.</summary>
		object Value(string arg, Type t)
		{
			if (t == typeof(GameObject)) return Object(arg);
			if (t == typeof(string)) return arg;
			try { return Convert.ChangeType(arg, t, CultureInfo.InvariantCulture); }
			catch (Exception e) when (e is FormatException || e is InvalidCastException) { return null; }
		}

		static MethodInfo Method(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				if (m != null) return m;
			}
			return null;
		}

		/// <summary>An object the scene would hold, carrying the named scripts, its fields filled.</summary>
		void New(string name, IEnumerable<string> scripts)
		{
			Runtime.Build(() =>
			{
				GameObject go = Scenes.Placeholder(name);
				foreach (string script in scripts)
				{
					Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).FirstOrDefault(t => t != null);
					if (type == null)
					{
						Runtime.Print("[player] no script '" + script + "'");
						continue;
					}
					Component c = go.GetComponent(type) ?? go.AddComponent(type);
					Scenes.Fill(c, Runtime.SceneName);
					if (Scenes.artSizes.TryGetValue(type, out float size)) go.GetComponent<BoxCollider>().size = new Vector3(size, size, 1);
				}
			});
		}

		/// <summary>The texts of the labels that show now.</summary>
		static string Texts()
		{
			IEnumerable<string> texts = Runtime.Objects.Where(go => go.activeInHierarchy)
				.Select(go => go.GetComponent<UILabel>()).Where(l => l != null && l.enabled && l.text != "")
				.Select(l => l.name + ": " + l.text);
			return string.Join("\n", texts.DefaultIfEmpty("(no text)"));
		}

		/// <summary>One object's state: active, place, and what its components hold.</summary>
		public static string Show(string name)
		{
			GameObject go = Scenes.Find(name);
			if (go == null) return name + ": not in the scene";
			StringBuilder sb = new StringBuilder();
			sb.Append(go.name).Append(" active=").Append(go.activeInHierarchy).Append(" position=").Append(go.transform.position);
			foreach (Component c in go.GetComponents<Component>())
			{
				switch (c)
				{
					case BoxCollider box: sb.Append(" collider=").Append(box.enabled); break;
					case SpriteRenderer r: sb.Append(" sprite=").Append(r.sprite?.name).Append(" visible=").Append(r.enabled).Append(" alpha=").Append(r.color.a); break;
					case UISprite s: if (s.spriteName != null) sb.Append(" spriteName=").Append(s.spriteName).Append(" shown=").Append(s.enabled); break;
					case UILabel l: if (l.text != "") sb.Append(" text=").Append(l.text); break;
					case UITweener t: if (t.enabled) sb.Append(" ").Append(t.GetType().Name).Append("=playing"); break;
				}
			}
			return sb.ToString();
		}

		static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

		/// <summary>Words split at spaces; "double quotes" keep a name with spaces whole.</summary>
		static List<string> Split(string command)
		{
			List<string> words = new List<string>();
			StringBuilder word = null;
			bool quoted = false;
			foreach (char ch in command.Trim())
			{
				if (ch == '"') { quoted = !quoted; word = word ?? new StringBuilder(); continue; }
				if (ch == ' ' && !quoted)
				{
					if (word != null) words.Add(word.ToString());
					word = null;
					continue;
				}
				(word = word ?? new StringBuilder()).Append(ch);
			}
			if (word != null) words.Add(word.ToString());
			return words;
		}
	}
}
