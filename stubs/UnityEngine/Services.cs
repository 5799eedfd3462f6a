// Stand-in for the Unity engine's services: time, input, camera, physics, logging, the application,
// PlayerPrefs (kept in a file), resources, scene management and WWW (a real HTTP request, through
// the standard proxy setting).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }

		internal static void Advance(float step)
		{
			deltaTime = step;
			time += step;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Runtime.Print(message?.ToString()); }
		public static void LogWarning(object message) { Runtime.Print("[warning] " + message); }
		public static void LogError(object message) { Runtime.Error("[error] " + message); }
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
	}

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	/// <summary>One pointer, fed by the player: a press, moves, a release.</summary>
	public static class Input
	{
		internal static bool down, held, touching;
		internal static GameObject pressed;
		static TouchPhase phase;

		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static int touchCount { get { return touching ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			if (index != 0 || !touching) throw new ArgumentException("Index out of bounds.");
			return new Touch { position = new Vector2(mousePosition.x, mousePosition.y), phase = phase };
		}

		public static void Press(Vector3 screen)
		{
			mousePosition = screen;
			down = held = touching = true;
			phase = TouchPhase.Began;
		}

		public static void Move(Vector3 screen)
		{
			mousePosition = screen;
			phase = TouchPhase.Moved;
		}

		public static void Lift()
		{
			held = false;
			phase = TouchPhase.Ended;
		}

		internal static void EndFrame()
		{
			down = false;
			if (phase == TouchPhase.Ended) Release();
			else if (touching) phase = TouchPhase.Stationary;
		}

		internal static void Release()
		{
			down = held = touching = false;
			pressed = null;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 640 by 1136 pixels, where Unity reports the real display or window
		/// size.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	/// <summary>An orthographic camera: 100 pixels a world unit, the screen's centre on the camera.</summary>
	public class Camera : Behaviour
	{
		const float PixelsPerUnit = 100f;

		public static Camera main
		{
			get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 cam = transform.position;
			// One world unit is always 100 pixels, and the camera's orthographicSize and rotation
			// are ignored; Unity scales by orthographicSize. With the camera at the origin, screen
			// (0, 0) maps to (-3.2, -5.68), that is 640 / 2 / 100 and 1136 / 2 / 100.
			return new Vector3(cam.x + (position.x - Screen.width / 2f) / PixelsPerUnit,
				cam.y + (position.y - Screen.height / 2f) / PixelsPerUnit, cam.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 cam = transform.position;
			return new Vector3((position.x - cam.x) * PixelsPerUnit + Screen.width / 2f,
				(position.y - cam.y) * PixelsPerUnit + Screen.height / 2f, position.z - cam.z);
		}

		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 p = ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
			// The ray always points along +z from the touched point, whatever the camera faces.
			// Unity follows the camera's direction.
			return new Ray(p, new Vector3(0, 0, 1));
		}
	}

	public static class Physics
	{
		/// <summary>The nearest enabled BoxCollider of an active object along the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = float.PositiveInfinity;
			foreach (GameObject go in Runtime.Live())
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !box.enabled || !go.activeInHierarchy) continue;
				Vector3 c = go.transform.position + box.center;
				// Only BoxColliders are hit. Each is tested as an unrotated, unscaled box that
				// must contain the ray origin's x and y. Unity tests every collider type along any
				// ray direction.
				if (Math.Abs(ray.origin.x - c.x) > box.size.x / 2 || Math.Abs(ray.origin.y - c.y) > box.size.y / 2) continue;
				float distance = c.z - box.size.z / 2 - ray.origin.z;
				if (distance < 0 || distance > maxDistance || distance >= nearest) continue;
				nearest = distance;
				hitInfo.collider = box;
			}
			return hitInfo.collider != null;
		}

		internal static Collider HitAt(Vector3 screen)
		{
			Camera cam = Camera.main;
			if (cam == null || !Raycast(cam.ScreenPointToRay(screen), out RaycastHit hit, Mathf.Infinity)) return null;
			return hit.collider;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Runtime.SceneName; } }

		/// <summary>The game's data folder: GAME_DATA_PATH, or a folder under the system's temp.</summary>
		public static string dataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "escape-game-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

		/// <summary>
		/// Nothing is opened: the URL is only printed, where Unity hands it to the system.
		/// </summary>
		public static void OpenURL(string url) { Runtime.Print("[url] " + url); }

		/// <summary>Nothing is drawn here, so the screenshot is a blank 1x1 PNG.</summary>
		public static void CaptureScreenshot(string filename)
		{
			// The file is written at once, whereas Unity writes the capture after the frame has
			// been rendered.
			File.WriteAllBytes(filename, Convert.FromBase64String(
				"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
			Runtime.Print("[screenshot] " + filename);
		}
	}

	/// <summary>Kept in the JSON file that PLAYERPREFS names (else in the data folder).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? Path.Combine(Application.dataPath, "playerprefs.json"); }
		}

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
						: new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = JsonSerializer.SerializeToElement(value); }

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			return Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
		public static void SetString(string key, string value) { Values[key] = JsonSerializer.SerializeToElement(value); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		/// <summary>Every key and value, for the player's prefs command.</summary>
		public static IEnumerable<KeyValuePair<string, string>> All()
		{
			return Values.OrderBy(kv => kv.Key).Select(kv => new KeyValuePair<string, string>(kv.Key, kv.Value.ToString()));
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		public static void DeleteAll() { values = new Dictionary<string, JsonElement>(); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

		/// <summary>A blank placeholder prefab: a sprite renderer and a particle system.</summary>
		public static Object Load(string path)
		{
			// Any path gives a placeholder, made on the first call and returned again afterwards.
			// Unity returns null when no asset is at the path.
			if (!loaded.TryGetValue(path, out GameObject prefab))
			{
				prefab = new GameObject(path, true);
				prefab.AddComponent<SpriteRenderer>();
				prefab.AddComponent<ParticleSystem>();
				loaded[path] = prefab;
			}
			return prefab;
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, int i) { fields.Add(new KeyValuePair<string, string>(fieldName, i.ToString())); }
	}

	/// <summary>
	/// Posts the form at once (simulated time does not wait for the network), through the proxy that
	/// http_proxy names, if any.
	/// </summary>
	public class WWW
	{
		public WWW(string url, WWWForm form)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			HttpClientHandler handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) };
			try
			{
				using HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
				// The request blocks until it is answered or the 10 s timeout passes. Unity's WWW
				// runs in the background and is polled or yielded on.
				HttpResponseMessage response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
				text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
				text = "";
			}
		}

		public string text { get; }
		public string error { get; }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Loads at the end of the frame, as Unity does.</summary>
		public static void LoadScene(string sceneName) { Runtime.RequestScene(sceneName); }

		public static Scene GetActiveScene() { return new Scene { name = Runtime.SceneName }; }
	}
}
