/*
 * Drives the StartUp scene's config loader end to end against config files on disk, checking the
 * values it fills, the scenes it loads and the menu ad it shows. Each test starts from the
 * settings file in the build output's Resources folder, which is read when the instance is built
 * and written back by Dispose, and from a temporary folder that Dispose deletes. Serve writes a
 * changed copy of the local config into that folder and points the settings at its file URL
 * through SaveAdDetails. Start then loads the scene and steps frames until the test's condition
 * holds.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

// The start-up ad config loader and its settings.
public class ConfigTests : SceneTest
{
	static readonly string resources = Path.Combine(Application.dataPath, "Resources");
	static readonly string settings = Path.Combine(resources, "EditorDetails.xml");
	/// <summary>
	/// xUnit builds one instance per test, so this is read fresh each time and Dispose can write
	/// back whatever SaveAdDetails or a direct write changed.
	/// </summary>
	readonly string original = File.ReadAllText(settings);
	/// <summary>
	/// A fresh temporary folder for served configs and images; Dispose deletes it with everything
	/// in it.
	/// </summary>
	readonly string dir = Directory.CreateTempSubdirectory().FullName;
	OBMENOReadXML reader;

	public override void Dispose()
	{
		File.WriteAllText(settings, original);
		Directory.Delete(dir, true);
		base.Dispose();
	}

	// Starts the loader's scene with a network route and steps frames until the condition holds.
	void Start(Func<bool> until)
	{
		// Set before the scene loads, because with NotReachable the loader goes straight to the
		// menu, as the first test shows.
		EngineHost.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		EngineHost.LoadScene("StartUp");
		reader = UnityEngine.Object.FindObjectOfType<OBMENOReadXML>();
		// Stops as soon as the condition holds, or after 3000 frames. The 1 ms sleep lets real
		// time pass between frames for work that finishes off the frame loop, such as a WWW
		// download running on a task.
		for (int i = 0; i < 3000 && !until(); i++)
		{
			EngineHost.Frame();
			System.Threading.Thread.Sleep(1);
		}
	}

	// The local copy, changed by the test and saved as a file on this machine, which the settings point at.
	static XmlDocument LocalCopy() { XmlDocument doc = new XmlDocument(); doc.Load(Path.Combine(resources, "LocalAdConfig.xml")); return doc; }
	/// <summary>
	/// Finds the named child of the gameconfigs root, or appends a new empty element of that name,
	/// then sets or overwrites the attribute. The XPath match is case-sensitive, so "Promo" and
	/// "promo" are separate nodes.
	/// </summary>
	static void Attr(XmlDocument doc, string node, string name, string value)
	{
		XmlElement e = (XmlElement)doc.SelectSingleNode("gameconfigs/" + node) ?? (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement(node));
		e.SetAttribute(name, value);
	}
	string Serve(XmlDocument doc)
	{
		string file = Path.Combine(dir, "config.xml");
		Attr(doc, "angryshark", "linkto", new Uri(file).AbsoluteUri);
		File.WriteAllText(file, doc.OuterXml);
		// Reads the saved settings first, so SaveAdDetails writes them back with only XML_Url
		// changed to the served file.
		OBMENOReadXML.GetAdDetails();
		AdIDs.XML_Url = new Uri(file).AbsoluteUri;
		OBMENOReadXML.SaveAdDetails();
		return file;
	}

	[Fact]
	public void WithoutARouteTheMenuIsAskedForAtOnce()
	{
		EngineHost.Reachability = NetworkReachability.NotReachable;
		EngineHost.LoadScene("StartUp");
		EngineHost.Frame();
		EngineHost.Frame();
		Assert.Equal("MenuPage", Application.loadedLevelName);
	}

	[Fact]
	public void WithTheConfigUrlsDownTheLocalCopyFillsTheValuesThenTheMenuLoads()
	{
		// These are static and outlive a test instance, so they are reset before the run rather
		// than carrying a value from an earlier test.
		OBMENOReadXML.ratingpop = OBMENOReadXML.startbutton = "false";
		Start(() => reader.MenuPopup != null);
		// With the config URLs down, as the test's name says, every value checked below comes from
		// the local copy.
		Assert.Equal("http://localhost:8089/adconfig.xml", AdIDs.XML_Url);
		Assert.Equal("http://localhost:8089/gameconfig.xml", reader.gamexmllink);
		Assert.Equal(new[] { "appodeal", "admob", "Publisher", "moregames", "false", "false", "PROMO2015" },
			new[] { reader.AppodealData, reader.AdmobXmlData, reader.PublisherName, reader.MoreGamesPackageName, OBMENOReadXML.ratingpop, OBMENOReadXML.startbutton, reader.PromoCode });
		Assert.False(reader.IsMenuAdOn || reader.IsNoAdsButton || reader.NeedMoreGames);
		Assert.Equal("http://localhost:8089/moregames", reader.MoreGamesURL);
		Assert.Equal("http://localhost:8089/exit", reader.ExitPageURL);
		Assert.Equal("http://localhost:8089/left", reader.MenuPopup.LeftIconURL);
		Assert.Equal("http://localhost:8089/third1.png", reader.LevelFailPopup.thirdIcon1TextureURL);
		Assert.Equal("http://localhost:8089/right1", reader.LevelCompletePopup.RightIcon1URL);
		Assert.Equal("StartUp", Application.loadedLevelName);
		// The scene is still StartUp right after loading; 2.1 seconds of game time later the menu
		// has been loaded.
		Run(2.1f);
		Assert.Equal("MenuPage", Application.loadedLevelName);
	}

	[Fact]
	public void AConfigAtAFileUrlIsReadAndItsMenuAdOpensTheMarketOrCloses()
	{
		XmlDocument doc = LocalCopy();
		string image = Path.Combine(dir, "ad.png");
		File.WriteAllBytes(image, new byte[] { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 4, 0, 0, 0, 2 });
		Attr(doc, "g1", "st", "1_fileappodeal_fileadmob_1");
		Attr(doc, "promo", "ratingpop", "true");
		Attr(doc, "Promo", "code", "SPRING");
		Attr(doc, "AdDelay", "seconds", "2.5");
		Attr(doc, "levelfailpopup", "third1linkto", "http://localhost:8089/failthird1");
		Attr(doc, "mpad", "img2", new Uri(image).AbsoluteUri);
		Attr(doc, "mpad", "linkto", "http://localhost:8089/market");
		Serve(doc);
		// A device with a decimal comma reads the same config.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		// Restored in finally, so a failure under de-DE does not leave that culture on the thread
		// for later tests.
		try { Start(() => Find("MenuAd(Clone)")); }
		finally { CultureInfo.CurrentCulture = culture; }
		Assert.Equal(new[] { "fileappodeal", "fileadmob", "true", "SPRING" }, new[] { reader.AppodealData, reader.AdmobXmlData, OBMENOReadXML.ratingpop, reader.PromoCode });
		Assert.True(reader.IsMenuAdOn && reader.IsNoAdsButton);
		// float.Parse under de-DE reads "2.5" as 25, because '.' is its group separator. An exact
		// 2.5 therefore shows that the seconds are read without the current culture.
		Assert.Equal(2.5f, AdIDs.AdDelayTime);
		Assert.Equal("http://localhost:8089/failthird1", OBMENOReadXML.link6url);
		Transform backdrop = Find("Backdrop").transform;
		Assert.Equal(new Vector3(16, 10, 1), backdrop.localScale);
		Assert.Equal(4, backdrop.GetComponent<Renderer>().material.mainTexture.width);
		Assert.Equal(7, Find("CloseButton").transform.position.x, 3);
		// Counting all Untagged objects around a second showMenuAddisplay call checks that showing
		// the ad again adds no objects.
		int objects = GameObject.FindGameObjectsWithTag("Untagged").Length;
		reader.showMenuAddisplay();
		Assert.Equal(objects, GameObject.FindGameObjectsWithTag("Untagged").Length);
		// The centre of the default 1280 by 800 screen; this click opens the market link and the
		// menu follows.
		Scenes.Click(new Vector2(640, 400));
		Assert.Equal(new[] { "http://localhost:8089/market" }, EngineHost.OpenedUrls);
		Assert.Equal("MenuPage", Application.loadedLevelName);

		Start(() => Find("MenuAd(Clone)"));
		// A click near the right edge. The menu comes between 0.4 and 0.6 seconds later, and
		// Assert.Single shows that this click opened no URL beyond the first one.
		Scenes.Click(new Vector2(1200, 400));
		Run(.4f);
		Assert.Equal("StartUp", Application.loadedLevelName);
		Run(.2f);
		Assert.Equal("MenuPage", Application.loadedLevelName);
		Assert.Single(EngineHost.OpenedUrls);

		// Without the ad image, the scene still moves on to MenuPage and no menu ad is created.
		File.Delete(image);
		Start(() => Application.loadedLevelName == "MenuPage");
		Assert.Equal("MenuPage", Application.loadedLevelName);
		Assert.Null(Find("MenuAd(Clone)"));
	}

	[Fact]
	public void AConfigWithoutARequiredNodeThrowsAndTheSceneStays()
	{
		XmlDocument doc = LocalCopy();
		doc.DocumentElement.RemoveChild(doc.SelectSingleNode("gameconfigs/publisher"));
		Serve(doc);
		Start(() => EngineHost.Errors.Count > 0);
		Assert.StartsWith("NullReferenceException", EngineHost.Errors[0]);
		Run(3);
		Assert.Equal("StartUp", Application.loadedLevelName);
		// EngineHost.Errors is shared, so it is emptied once the expected error has been checked.
		EngineHost.Errors.Clear();
	}

	[Fact]
	public void SaveAdDetailsWritesEverySettingAndGetAdDetailsReadsThemBack()
	{
		OBMENOReadXML.GetAdDetails();
		// Each setting gets its own value, so a setting saved or read under the wrong element
		// would show up as a mismatch.
		AdIDs.Admob_ID = "admob-id"; AdIDs.AppodealKey = "appodeal-key"; AdIDs.XML_Url = "file:///config.xml";
		AdIDs.Backup_XML_Url = "file:///backup.xml"; AdIDs.Resources_XML_FileName = "Other.xml"; AdIDs.Xml_ID = 7;
		AdIDs.IsPortraitGame = true; AdIDs.NextLevel = "Next"; AdIDs.NextLevelLoadTime = 1.5f; AdIDs.AdDelayTime = 4;
		AdIDs.ClientID = "client"; AdIDs.LeaderBoardID = "board"; AdIDs.GameUrl = "http://localhost/game"; AdIDs.GameName = "Name";
		AdIDs.GameCaption = "Caption"; AdIDs.IconURL = "http://localhost/icon.png"; AdIDs.Description = "Text";
		AdIDs.GamePackageName = "package"; AdIDs.GoogleIABKey = "iab";
		OBMENOReadXML.SaveAdDetails();
		string[] saved = Values();
		Assert.Contains("<GameName>Name</GameName>", File.ReadAllText(settings));
		Assert.Contains("<AdDelayTime>4</AdDelayTime>", File.ReadAllText(settings));
		// Sets each public field of AdIDs to its type's default (0, false or null), so the values
		// compared next can only come from the file.
		foreach (System.Reflection.FieldInfo f in typeof(AdIDs).GetFields())
			f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		OBMENOReadXML.GetAdDetails();
		Assert.Equal(saved, Values());

		// Dropping the empty GameName element makes GetAdDetails throw; Dispose writes the
		// original file back afterwards.
		File.WriteAllText(settings, original.Replace("<GameName></GameName>", ""));
		Assert.Throws<NullReferenceException>(OBMENOReadXML.GetAdDetails);
	}

	/// <summary>
	/// Takes the settings as strings in a fixed order, so two snapshots compare in one
	/// Assert.Equal; the numbers use the current culture's ToString both times.
	/// </summary>
	static string[] Values()
	{
		return new[] { AdIDs.Admob_ID, AdIDs.AppodealKey, AdIDs.XML_Url, AdIDs.Backup_XML_Url, AdIDs.Resources_XML_FileName, AdIDs.Xml_ID.ToString(),
			AdIDs.IsPortraitGame.ToString(), AdIDs.NextLevel, AdIDs.NextLevelLoadTime.ToString(), AdIDs.ClientID, AdIDs.LeaderBoardID, AdIDs.GameUrl,
			AdIDs.GameName, AdIDs.GameCaption, AdIDs.IconURL, AdIDs.Description, AdIDs.GamePackageName, AdIDs.GoogleIABKey };
	}
}
