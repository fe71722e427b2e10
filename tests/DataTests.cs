using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DataTests : SceneTest
{
	/// <summary>
	/// Each case gives the edition, the prefix of its data files, its map count and the number of
	/// children under Options Panel; for WORLD, the files are geoexpert-world-scores.dat and
	/// geoexpert-world-users.dat, with 20 maps and 7 groups.
	/// </summary>
	[Theory]
	[InlineData(GAME_VERSIONS.WORLD, "geoexpert-world", 20, 7)]
	[InlineData(GAME_VERSIONS.SPAIN, "geoexpert-spain", 6, 3)]
	[InlineData(GAME_VERSIONS.SWEDEN, "geoexpert-sweden", 4, 4)]
	[InlineData(GAME_VERSIONS.RUSSIA, "geoexpert-russia", 3, 2)]
	[InlineData(GAME_VERSIONS.FRANCE, "geoexpert-france", 4, 3)]
	[InlineData(GAME_VERSIONS.USA, "geoexpert-USA", 3, 2)]
	[InlineData(GAME_VERSIONS.CANADA, "geoexpert-Canada", 3, 2)]
	[InlineData(GAME_VERSIONS.CHINA, "geoexpert-China", 3, 2)]
	[InlineData(GAME_VERSIONS.ITALY, "geoexpert-Italy", 3, 3)]
	[InlineData(GAME_VERSIONS.MEXICO, "geoexpert-Mexico", 2, 2)]
	public void GameData_EachEditionHasItsFilesMapsGroupsAndStore(GAME_VERSIONS edition, string files, int maps, int groups)
	{
		Start(edition);
		GameData data = GameData.instance;
		Assert.Equal(files + "-scores.dat", data.scoreFileName);
		Assert.Equal(files + "-users.dat", data.usersFileName);
		Assert.Equal(maps, data.mapsList.Length);
		Assert.All(data.mapDataDict.Values, map => Assert.NotEmpty(map.playMode1));
		Assert.Equal(groups, At("Options Panel").transform.childCount);
		Assert.All(data.scoreGroupDataDict.Values, group => Assert.NotEmpty(group.playModes));
		Input("GameData GameData.GoReviewApp");
		// The expected link is read by reflection from the ConstantsGE field named URL_GE_ plus
		// the edition, for example URL_GE_SPAIN, followed by the newline that ends the printed
		// line.
		Assert.Equal("open: " + typeof(ConstantsGE).GetField("URL_GE_" + edition).GetValue(null) + "\n", Output());
	}

	[Fact]
	public void GameData_TheLiteEditionReviewsItselfAndSellsTheFullVersion()
	{
		// The version name ending in " - World Lite" makes the review call open the lite link,
		// while the buy call opens the full World link.
		Start(GAME_VERSIONS.WORLD, MV_Runtime.GetAppVersionName() + " - World Lite", "Windows");
		Input("GameData GameData.GoReviewApp", "GameData GameData.GoBuyFullVersion");
		Assert.Equal("open: " + ConstantsGE.URL_GE_WORLD_LITE + "\nopen: " + ConstantsGE.URL_GE_WORLD + "\n", Output());
	}

	/// <summary>
	/// On iOS, the iPad and iPhone links are told apart by the device model; the Android case is
	/// matched without a .json ending.
	/// </summary>
	[Theory]
	[InlineData(RuntimePlatform.IPhonePlayer, "iPad7,3", "MoreApps_iPad.json")]
	[InlineData(RuntimePlatform.IPhonePlayer, "iPhone12,1", "MoreApps_iPhone.json")]
	[InlineData(RuntimePlatform.Android, "Pixel", "MoreApps_A")]
	[InlineData(RuntimePlatform.OSXPlayer, "Mac", "MoreApps_Mac.json")]
	[InlineData(RuntimePlatform.LinuxPlayer, "PC", "MoreApps_Win.json")]
	public void GameData_MoreAppsLinkFollowsThePlatform(RuntimePlatform platform, string device, string link)
	{
		// The machine's model is saved and put back in the finally block, so later tests don't see
		// the fake device.
		string machine = SystemInfo.deviceModel;
		Application.platform = platform;
		SystemInfo.deviceModel = device;
		try
		{
			Start();
			Assert.Contains("/JSON_Unity/" + link, GameData.instance.moreAppsLink);
		}
		finally { SystemInfo.deviceModel = machine; }
	}

	[Fact]
	public void GameData_AnswersScoreGroupPlayModeMapVersionAndFlagPerMap()
	{
		Start();
		GameData world = GameData.instance;
		// Each tuple checks several answers at once; on Europe, the flags (false, true, false)
		// give Capitals and (false, false, true) give Flags.
		Assert.Equal(("Europe", "Capitals", MAP_VERSIONS.POLITICAL, true), (world.GetScoreGroup("Europe"), world.GetPlayMode("Europe", false, true, false), world.MapVersion("Europe"), world.HasFlagMap("Europe")));
		Assert.Equal(("Flags", "States"), (world.GetPlayMode("Europe", false, false, true), world.GetPlayMode("USA", true, true, true)));
		Assert.Equal(("Asia", "Rivers", MAP_VERSIONS.RIVERS, false), (world.GetScoreGroup("Asia_Rivers"), world.GetPlayMode("Asia_Rivers", true, false, false), world.MapVersion("Asia_Rivers"), world.HasFlagMap("Asia_Rivers")));
		Assert.Equal(("Peaks", MAP_VERSIONS.MOUNTAINS), (world.GetPlayMode("Africa_Mountains", false, true, false), world.MapVersion("Africa_Mountains")));
		Assert.Null(world.GetScoreGroup("Atlantis"));
		Assert.Contains(world.GetPlayMode("USA_Rivers", true, false, false), world.scoreGroupDataDict[world.GetScoreGroup("USA_Rivers")].playModes);
		// After a restart as the USA edition, the same map USA_Rivers falls in the Physical score
		// group.
		Restart(GAME_VERSIONS.USA);
		Assert.Equal("Physical", GameData.instance.GetScoreGroup("USA_Rivers"));
		Restart(GAME_VERSIONS.SPAIN);
		GameData spain = GameData.instance;
		Assert.Equal(("Physical", MAP_VERSIONS.MOUNTAINS_SYSTEMS, MAP_VERSIONS.COASTS), (spain.GetScoreGroup("Spain_Coasts"), spain.MapVersion("Spain_MountainSystems"), spain.MapVersion("Spain_Coasts")));
		Restart(GAME_VERSIONS.CHINA);
		// China_Provinces has no flag mode, so asking for flags gives an empty string, and
		// HasFlagMap is false.
		Assert.Equal(("", false), (GameData.instance.GetPlayMode("China_Provinces", false, false, true), GameData.instance.HasFlagMap("China_Provinces")));
	}

	[Fact]
	public void ConstantsGE_LevelNames()
	{
		// Level 0 is named Expert, like level 3.
		Assert.Equal(new[] { "Easy", "Medium", "Expert", "Expert" }, new[] { 1, 2, 3, 0 }.Select(ConstantsGE.LevelName));
	}

	/// <summary>The example run as its users run it, in a process of its own, since the store URLs are fixed when the program starts.</summary>
	static string RunExample(string input, params string[] args)
	{
		// All three streams are redirected; standard error is read asynchronously so that a full
		// error pipe can't stall the child while standard output is read to its end.
		var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		start.ArgumentList.Add(typeof(Scenes).Assembly.Location);
		foreach (string arg in args) start.ArgumentList.Add(arg);
		// A fresh temporary folder serves as XDG_DATA_HOME, which .NET uses for
		// LocalApplicationData on Linux, so the child's persistentDataPath and prefs land there;
		// the folder is deleted afterwards.
		string data = Directory.CreateTempSubdirectory("quiz-example").FullName;
		start.Environment["XDG_DATA_HOME"] = data;
		using Process process = Process.Start(start);
		Task<string> errors = process.StandardError.ReadToEndAsync();
		process.StandardInput.Write(input);
		// Closing the input gives the child end-of-input after the given commands.
		process.StandardInput.Close();
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		Directory.Delete(data, true);
		return output;
	}

	[Fact]
	public void ConstantsGE_StoreUrlsFollowThePlatformName()
	{
		Assert.StartsWith("open: market://details?id=", RunExample("GameData GameData.GoReviewApp\n", "WORLD", "World", "Android"));
		Assert.Matches(@"^open: amzn://apps/android\?p=\S+USA\.underground\n$", RunExample("GameData GameData.GoReviewApp\n", "USA", "USA", "Amazon Underground"));
	}

	/// <summary>Serves the catalogue and an icon on 127.0.0.1, and points the menu's more-apps link at it before the panel starts.</summary>
	void StartWithCatalogue(string catalogue)
	{
		var listener = new HttpListener();
		// Random.Next excludes its upper bound, so the port lies between 20000 and 59999.
		int port = new Random().Next(20000, 60000);
		listener.Prefixes.Add($"http://127.0.0.1:{port}/");
		listener.Start();
		string host = $"http://127.0.0.1:{port}/";
		Task.Run(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				// Once listener.Stop runs, GetContext throws HttpListenerException, which ends the
				// serving task.
				try { context = listener.GetContext(); } catch (HttpListenerException) { return; }
				// Only /icon.png gets this fixed byte body; any other path, missing.png included,
				// is answered with the catalogue text, which is no image.
				byte[] body = context.Request.Url.AbsolutePath == "/icon.png"
					? new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 3, 0, 0, 0, 2 }
					: Encoding.UTF8.GetBytes(catalogue.Replace("HOST/", host));
				context.Response.OutputStream.Write(body);
				context.Response.Close();
			}
		});
		try
		{
			Scenes.Start(GAME_VERSIONS.WORLD);
			// The link is replaced after the scene starts but before any frame runs, so the panel
			// reads the catalogue from the local server within the 2/60 s given to Engine.Run.
			GameData.instance.moreAppsLink = host + "catalogue.json";
			Engine.Run(2f / 60f);
		}
		finally { listener.Stop(); }
	}

	/// <summary>
	/// HOST/ is replaced by the server's address; Quiz Two's image points at a path that the server
	/// answers with the catalogue text instead of an image.
	/// </summary>
	const string Catalogue = @"[{""title"": ""Geography"", ""products"": [
		{""name"": ""Quiz One"", ""details"": ""Every country of the world, with capitals and flags"", ""appStoreLink"": ""https://store.example/one"", ""imageURLString"": ""HOST/icon.png""},
		{""name"": ""Quiz Two"", ""details"": ""Rivers, mountains and the regions of each edition"", ""appStoreLink"": ""https://store.example/two"", ""imageURLString"": ""HOST/missing.png""}]}]";

	[Fact]
	public void MoreAppsPanel_ListsTheWebCatalogueWithIcons()
	{
		StartWithCatalogue(Catalogue);
		Assert.Equal("Geography", TextAt("Apps Panel/Geography/Title"));
		Assert.Equal(new[] { "Quiz One", "Quiz Two" }, At("Apps Panel/Geography/Apps").transform.Cast<Transform>().Select(t => t.name));
		Assert.Equal("Every country of the world, with capitals and flags", TextAt("Apps/Quiz One/App Info"));
		Assert.Equal("https://store.example/two", At<AppStore>("Apps/Quiz Two").linkURL);
		Texture2D icon = At<Image>("Apps/Quiz One/Icon").sprite.texture;
		// Icon size 3 by 2 is what the test expects from the bytes served for /icon.png.
		Assert.Equal((3, 2), (icon.width, icon.height));
	}

	[Fact]
	public void AppStore_OpensItsLink()
	{
		StartWithCatalogue(Catalogue);
		Input("Quiz Two AppStore.Open");
		Assert.Equal("open: https://store.example/two\n", Output());
	}

	[Fact]
	public void MoreAppsPanel_ReadsTheCatalogueFromResources()
	{
		Scenes.Start(GAME_VERSIONS.WORLD);
		// The source is switched to RESOURCES, and the catalogue is registered under the
		// moreAppsLink path, before the first frame, so the panel reads it from Resources instead
		// of over HTTP.
		Find<MoreAppsPanel>().source = MORE_APPS_SOURCE.RESOURCES;
		Resources.Register(GameData.instance.moreAppsLink, new TextAsset(Catalogue.Replace("HOST/", "http://127.0.0.1:9/")));
		Engine.Frame();
		Assert.Equal("Rivers, mountains and the regions of each edition", TextAt("Apps/Quiz Two/App Info"));
	}

	/// <summary>
	/// The first catalogue has a single product with an empty image URL; the second is cut off
	/// inside its second product. In either case, Apps Panel is expected to have no children.
	/// </summary>
	[Theory]
	[InlineData(@"[{""title"": ""Geography"", ""products"": [{""name"": ""Quiz One"", ""details"": ""Every country of the world, with its capital, its flag, its rivers, its mountains and its regions, in three levels, from easy to expert, for all 7 continents."", ""appStoreLink"": ""https://store.example/one"", ""imageURLString"": """"}]}]")]
	[InlineData(@"[{""title"": ""Geography"", ""products"": [{""name"": ""Quiz One"", ""details"": ""Every country of the world, with capitals and flags"", ""appStoreLink"": ""https://store.example/one"", ""imageURLString"": ""HOST/icon.png""}, {""name"": ""Quiz Two"", ""details"": ""Rivers and mountains"", ""appStoreLink"": ""https://store.example/two"",")]
	public void MoreAppsPanel_AShortOrBrokenCatalogueListsNothing(string catalogue)
	{
		StartWithCatalogue(catalogue);
		Assert.Equal(0, At("Apps Panel").transform.childCount);
	}
}
