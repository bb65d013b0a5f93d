// Plain stand-in of the Unity engine for this project, not Unity's code.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using Inv = System.Globalization.CultureInfo;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class Debug
	{
		/// <summary>
		/// Messages are written to standard output with a "Warning: " or "Error: " prefix, not to
		/// Unity's console.
		/// </summary>
		public static void Log(object message) => System.Console.WriteLine(message);
		public static void LogWarning(object message) => System.Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => System.Console.WriteLine("Error: " + message);
	}

	public static class Resources
	{
		static Dictionary<string, Object> registry = new Dictionary<string, Object>();
		/// <summary>The object registered under path, else null.</summary>
		public static Object Load(string path) => registry.TryGetValue(path, out var o) && o ? o : null;
		public static T Load<T>(string path) where T : Object => Load(path) as T;
		/// <summary>Host side: a GameObject registered becomes a prefab.</summary>
		public static void Register(string path, Object obj)
		{
			if (obj is GameObject g) PlayerLoop.Prefab(g);
			registry[path] = obj;
		}
		internal static void Clear() => registry.Clear();
	}

	public static class Application
	{
		public static List<string> openedURLs = new List<string>();
		public static int loadedLevel { get; set; }
		/// <summary>
		/// This path can be set here, while Unity's is read-only; changing it makes PlayerPrefs
		/// reload from the file under the new path and drop unsaved values.
		/// </summary>
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "PlayerData");
		/// <summary>
		/// The URL is only printed and recorded in openedURLs, while Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			System.Console.WriteLine("OpenURL " + url);
			openedURLs.Add(url);
		}
	}

	/// <summary>Kept in PlayerPrefs.txt in Application.persistentDataPath: one "key typeValue" line each, URL-escaped.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> data;
		static string from;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, string> Data
		{
			get
			{
				if (from == Application.persistentDataPath) return data;
				from = Application.persistentDataPath;
				data = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						int i = line.IndexOf(' ');
						if (i > 0) data[System.Uri.UnescapeDataString(line[..i])] = System.Uri.UnescapeDataString(line[(i + 1)..]);
					}
				return data;
			}
		}

		static string Get(string key, char type) => Data.TryGetValue(key, out var v) && v.StartsWith(type) ? v[1..] : null;
		public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v, Inv.InvariantCulture) : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, 'f') is string v ? float.Parse(v, Inv.InvariantCulture) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
		public static void SetInt(string key, int value) => Data[key] = "i" + value.ToString(Inv.InvariantCulture);
		public static void SetFloat(string key, float value) => Data[key] = "f" + value.ToString("R", Inv.InvariantCulture);
		public static void SetString(string key, string value) => Data[key] = "s" + value;
		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static void DeleteAll() => Data.Clear();

		/// <summary>
		/// Unlike Unity's platform storage, values here reach disk only through this call, as one
		/// text file.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Data.Select(kv => System.Uri.EscapeDataString(kv.Key) + " " + System.Uri.EscapeDataString(kv.Value)));
		}
	}

	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new SocialPlatforms.GameCenter.GameCenterPlatform();
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, System.Action<bool> callback) => Active.ReportScore(score, board, callback);
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(System.Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, System.Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>The default platform. There is no Game Center here, so sign-in and reports answer false.</summary>
	public class GameCenterPlatform : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser => this;
		public bool authenticated => false;
		public string userName => "";
		public void Authenticate(System.Action<bool> callback) => callback(authenticated);
		public void ReportScore(long score, string board, System.Action<bool> callback) => callback(authenticated);
	}
}
