using System;
using System.Globalization;
using System.IO;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test is a new start of the program: the example's scenes on the stand-in's frame loop, in a data folder of its own.</summary>
public abstract class SceneTest : IDisposable
{
	protected readonly string dataPath = Directory.CreateTempSubdirectory("quiz-test").FullName;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected SceneTest()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.SetOut(output);
		Engine.Reset();
		Application.persistentDataPath = dataPath;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Screen.width = 1920;
		Screen.height = 1080;
		Time.deltaTime = 1f / 60f;
		LocalizationManager.CurrentLanguage = "English";
	}

	/// <summary>Loads the menu, as the program starts, and runs its first frame.</summary>
	protected void Start(GAME_VERSIONS edition = GAME_VERSIONS.WORLD, string appVersionName = null, string platformName = null)
	{
		Scenes.Start(edition, appVersionName, platformName);
		Engine.Frame();
	}

	/// <summary>Ends the program and starts it again on the same data folder.</summary>
	protected void Restart(GAME_VERSIONS edition = GAME_VERSIONS.WORLD, string appVersionName = null, string platformName = null)
	{
		Engine.Shutdown();
		Engine.Reset();
		Start(edition, appVersionName, platformName);
	}

	/// <summary>Starts the program and loads a map scene, as LevelManager does.</summary>
	protected void Map(string name, GAME_VERSIONS edition = GAME_VERSIONS.WORLD)
	{
		Start(edition);
		Engine.LoadScene(name);
		Engine.Frame();
	}

	/// <summary>Lines of the player's input, each followed by one frame.</summary>
	protected void Input(params string[] lines)
	{
		foreach (string line in lines)
		{
			Host.Execute(line);
			Engine.Frame();
		}
	}

	/// <summary>What the devices reported since the last call.</summary>
	protected string Output()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>An active object by its name, then a path below it ("Players Panel/Ann/Name").</summary>
	protected static GameObject At(string path)
	{
		string[] parts = path.Split('/', 2);
		GameObject found = GameObject.Find(parts[0]);
		return parts.Length == 1 || found == null ? found : found.transform.Find(parts[1])?.gameObject;
	}

	protected static T At<T>(string path) => At(path).GetComponent<T>();
	protected static string TextAt(string path) => At<Text>(path).text;
	protected static bool IsOn(string path) => At<Toggle>(path).isOn;
	protected static T Find<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	protected static int Count(string name) => Engine.Objects(true).Count(o => o.name == name);

	protected static void Near(float expected, float actual, float tolerance = 0.01f) =>
		Assert.True(Math.Abs(expected - actual) <= tolerance, $"expected {expected}, got {actual}");

	public void Dispose()
	{
		var exceptions = Engine.exceptions.ToList();
		Engine.Reset();
		Console.SetOut(console);
		Directory.Delete(dataPath, true);
		Assert.Empty(exceptions);
	}
}
