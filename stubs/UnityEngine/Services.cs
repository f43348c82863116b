// Stand-in for the Unity engine (not rebuilt): saved settings, the social platform, downloads and
// the Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>Kept in a file, so the next start reads what this one saved.</summary>
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(path)
						? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	/// <summary>Hands each call to the active social platform.</summary>
	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievement, double progress, Action<bool> callback) { Active.ReportProgress(achievement, progress, callback); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}

	/// <summary>A real HTTP GET (the standard http_proxy setting applies), waited on by yield return.
	/// An error status keeps its body, as Unity's does, and sets error.</summary>
	public class WWW
	{
		readonly string url;
		readonly Task<byte[]> download;
		string status;

		public WWW(string url)
		{
			this.url = url;
			download = Get();
		}

		async Task<byte[]> Get()
		{
			HttpResponseMessage answer = await new HttpClient().GetAsync(url);
			if (!answer.IsSuccessStatusCode) { status = (int)answer.StatusCode + " " + answer.ReasonPhrase; }
			return await answer.Content.ReadAsByteArrayAsync();
		}

		public bool isDone { get { return download.IsCompleted; } }
		public string error { get { return download.IsFaulted ? download.Exception.InnerException.Message : status; } }
		public int bytesDownloaded { get { return download.IsCompletedSuccessfully ? download.Result.Length : 0; } }
		public Texture2D texture { get { return new Texture2D { name = url }; } }
	}

	/// <summary>Android's Java objects: each call is recorded, and the activity's startActivity prints the intent.</summary>
	public class AndroidJavaObject
	{
		readonly string className;
		readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string method, params object[] args)
		{
			if (method == "startActivity") { Console.WriteLine("Android: " + className + ".startActivity " + args[0]); }
			calls.Add(method + "(" + string.Join(", ", args) + ")");
		}

		/// <summary>The intent's setters return the intent itself.</summary>
		public T Call<T>(string method, params object[] args)
		{
			Call(method, args);
			return (T)(object)this;
		}

		public T GetStatic<T>(string field)
		{
			string name = className + "." + field;
			return typeof(T) == typeof(string) ? (T)(object)name : (T)(object)new AndroidJavaObject(name);
		}

		public T CallStatic<T>(string method, params object[] args)
		{
			AndroidJavaObject result = new AndroidJavaObject(className);
			result.Call(method, args);
			return (T)(object)result;
		}

		public override string ToString() { return className + "{" + string.Join(", ", calls) + "}"; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievement, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}
}
