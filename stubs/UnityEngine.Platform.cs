/*
 * Stand-in for the Unity engine's platform services (not Unity itself): application, settings,
 * resources, input, web requests and the Android bridge. Devices only report what they did as
 * one line on standard output; logs go to standard error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		static string dataPath;

		/// <summary>A folder of the user's, created when missing; the host or a test may point it elsewhere.</summary>
		public static string persistentDataPath
		{
			get => dataPath ?? (persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "geography-quiz"));
			set
			{
				dataPath = value;
				Directory.CreateDirectory(value);
			}
		}

		public static RuntimePlatform platform { get; set; } =
			RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer :
			RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo culture = CultureInfo.CurrentUICulture;
				while (!culture.IsNeutralCulture && !Equals(culture, CultureInfo.InvariantCulture)) culture = culture.Parent;
				return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
			}
		}

		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url) => Console.WriteLine("open: " + url);

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel { get; set; } = RuntimeInformation.OSArchitecture + " " + Environment.MachineName;
		public static string operatingSystem { get; set; } = RuntimeInformation.OSDescription;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	/// <summary>Integer settings kept in a file in persistentDataPath; Save writes them, and so does Engine.Shutdown.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static string loadedFrom;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = File.Exists(FilePath)
						? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1], CultureInfo.InvariantCulture))
						: new Dictionary<string, int>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
		internal static void Forget() => values = null;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>What a build would hold under that path; the host registers it.</summary>
		public static void Register(string path, Object asset) => assets[path] = asset;
		public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static Vector2[] touches = new Vector2[0];

		public static bool touchSupported { get; set; }
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => new Touch { position = touches[index] };
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		/// <summary>The key is down in the next frame.</summary>
		public static void PressKey(KeyCode key) => pressed.Add(key);
		/// <summary>These screen points are touched from the next frame on; none lifts every finger.</summary>
		public static void SetTouches(params Vector2[] points) => touches = points;

		internal static void BeginFrame()
		{
			down.UnionWith(pressed);
			pressed.Clear();
		}

		internal static void EndFrame() => down.Clear();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("error: " + message);

		public static void LogException(Exception exception)
		{
			Engine.exceptions.Add(exception);
			Console.Error.WriteLine("exception: " + exception);
		}
	}

	/// <summary>A real HTTP GET, done when it is made.</summary>
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly byte[] bytes = new byte[0];

		public string error { get; }
		public bool isDone => true;
		public string text => Encoding.UTF8.GetString(bytes);

		public Texture2D texture
		{
			get
			{
				var texture = new Texture2D(2, 2);
				texture.LoadImage(bytes);
				return texture;
			}
		}

		public WWW(string url)
		{
			try
			{
				HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
				bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}

	public class AndroidJavaObject
	{
		readonly string name;
		public AndroidJavaObject(string className) => name = className;

		/// <summary>
		/// No Java is called; the call is printed and the default of T is returned, unlike Unity,
		/// which calls the Java method on the device.
		/// </summary>
		public T Call<T>(string methodName, params object[] args)
		{
			Console.WriteLine($"android: {name}.{methodName}({string.Join(", ", args)})");
			return default;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaClass(string className) : base(className) => this.className = className;

		public T GetStatic<T>(string fieldName)
		{
			Console.WriteLine($"android: {className}.{fieldName}");
			return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}
	}
}
