/*
 * Downloads an XML ad and promotion config at startup and copies its values into this component's
 * fields, static fields and the AdIDs settings. It then either shows a full-screen menu ad or
 * moves on to the MenuPage scene. Start first reads the bundled EditorDetails settings, because
 * LoadXmlAllinone needs the URLs they hold. That coroutine fetches an index document, takes a
 * game-specific config URL from it and hands off to LoadXMLData, which replaces the shared static
 * xmlDoc and calls readDataToVariables. That method and ReadPopupData parse the document and start
 * the image downloads.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;
public class OBMENOReadXML : OBMENOMoreGames
{

    /// <summary>
    /// Static, so every instance shares one document. LoadXmlAllinone fills it with the index
    /// document, and LoadXMLData then replaces it with the game config that readDataToVariables and
    /// the later lookups read.
    /// </summary>
    static internal XmlDocument xmlDoc;
    static internal XmlDocument XmlDocAllinOne;

    [HideInInspector]
    public string AdmobXmlData = string.Empty;

    [HideInInspector]
    public string AppodealData = string.Empty;

    [HideInInspector]
    public bool CanShowAd = true;

    [HideInInspector]
    public string PublisherName = "Example+Publisher";

    [HideInInspector]
    public string PromoCode = "PROMO2015";

    /// <summary>
    /// Guard for showMenuAd. It is set only after the ad image has downloaded, so a failed download
    /// lets a later call try again.
    /// </summary>
    private bool isMenuAdShown = false;

    /// <summary>
    /// Set from the linkto attribute of the angryshark node in the index document, and used as the
    /// address of the game config.
    /// </summary>
    public string gamexmllink;

    [HideInInspector]
    public string CurrentIDInfo;

    [HideInInspector]
    public string CurrentIDPopupInfo;

    [HideInInspector]
    public string CurrentIDLeftPopupInfo;



    [HideInInspector]
    public string CurrentIDRightPopupInfo;

    [HideInInspector]
    public string MenuAdImageURL;

    [HideInInspector]
    public bool IsMenuAdOn;

    [HideInInspector]
    public bool IsChartboostOn;

    [HideInInspector]
    public bool IsNoAdsButton;

    [HideInInspector]
    public Texture2D MenuAdTexture;

    [HideInInspector]
    public Texture2D MoreGamesPopupTexture;
    public AdDetails MenuPopup;

    public AdDetails LevelFailPopup;

    public AdDetails LevelCompletePopup;

    [HideInInspector]
    public string MoreGamesPackageName;

    [HideInInspector]
    public bool NeedMoreGames;
	/// <summary>
	/// These twelve statics are overwritten at the start of each of the three save*Textures
	/// coroutines. ReadPopupData starts those coroutines in the order menu, level complete, level
	/// fail, so afterwards they hold the level fail popup's values.
	/// </summary>
	public static string Texture1url ;
	public static string link1url;
	public static string Texture2url ;
	public static string link2url;
	public static string Texture3url ;
	public static string link3url;
	public static string Texture4url ;
	public static string link4url;
	public static string Texture5url ;
	public static string link5url;
	public static string Texture6url ;
	public static string link6url;
	/// <summary>
	/// Stay "false" unless the config's promo element carries the matching attribute.
	/// </summary>
	public static string ratingpop="false";
	public static string startbutton="false";

    void Start()
    {
        // Must run first because LoadXmlAllinone reads AdIDs.XML_Url and Backup_XML_Url, and later
        // code reads Xml_ID and IsPortraitGame, all of which GetAdDetails sets.
        GetAdDetails();
        StartCoroutine(LoadXmlAllinone());
    }

	/// <summary>
    /// to load the xml from the particular path, retrying once .. if fail it will read from the local resources folder
    /// </summary>
    /// <param name="str">file url</param>
    /// <returns></returns>
    public IEnumerator LoadXMLData(string str)
    {
        // A zero wait still suspends the coroutine until the next frame, so the rest runs after
        // the caller has returned.
        yield return new WaitForSeconds(0);
        Debug.Log("yes connected");
        // Reachability only says a network route exists, so the request can still fail; the error
        // checks below handle that case.
        if (IsInternetAvailable())
        {
            WWW www = new WWW(str);
            yield return www;
            if (www.error == null)
            {
                Debug.Log("null");
                xmlDoc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities named in the
                // downloaded text.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(www.text);

            }
            else
            {
                // The retry uses the same URL once more. A second error falls back to the XML file
                // bundled in Resources.
                www = new WWW(str);
                yield return www;
                if (www.error == null)
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(www.text);
                }
                else
                {
                    LoadLocalXML();
                }
            }
        }
        else
        {
            LoadLocalXML();
        }
        // Runs on every path, including after the local fallback, so the document's required nodes
        // must be present whichever source supplied it.
        readDataToVariables();
    }

    /// <summary>
    /// Loads all in one file if its game instead of likego and mygo or like mygo and mygofree
    /// </summary>
    /// <returns></returns>
    public IEnumerator LoadXmlAllinone()
    {
        yield return new WaitForSeconds(0);
        Debug.Log("yes connected");
        // When offline this coroutine skips the config entirely and goes straight to MenuPage, so
        // every field keeps its default and no popup data is read.
        if (IsInternetAvailable())
        {
            WWW www = new WWW(AdIDs.XML_Url);
            yield return www;
            if (www.error == null)
            {
                Debug.Log("null");
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(www.text);

            }
            else
            {
                // Unlike LoadXMLData, the second attempt goes to the backup URL rather than
                // repeating the first.
                www = new WWW(AdIDs.Backup_XML_Url);
                yield return www;
                if (www.error == null)
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(www.text);
                }
                else
                {
                    LoadLocalXML();
                }
            }
        }
        else
        {
            Application.LoadLevel("MenuPage");
            yield break;
        }
        // If the online load failed and the local fallback also failed, xmlDoc may be empty or
        // null here, and this lookup throws.
        gamexmllink = xmlDoc.SelectNodes("gameconfigs/angryshark")[0].Attributes.GetNamedItem("linkto").Value;
        if (gamexmllink != null)
        {
            Debug.Log(gamexmllink);
            // LoadXMLData replaces xmlDoc with the game config, so the index document is no longer
            // available once that coroutine finishes loading.
            StartCoroutine(LoadXMLData(gamexmllink));
        }
        else
        {
            Application.LoadLevel("MenuPage");
        }
    }

    /// <summary>
    /// Reads the game config into fields, then chooses what happens next: either the menu ad or a
    /// timed move to MenuPage. Each lookup that indexes [0] and reads .Value needs both the element
    /// and the attribute, or it throws and the rest of the method, including the scene change, is
    /// skipped.
    /// </summary>
    private void readDataToVariables()
    {
        // The element name is built from the numeric ID, so Xml_ID 3 reads gameconfigs/g3.
        CurrentIDInfo = xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID)[0].Attributes.GetNamedItem("st").Value;
        CurrentIDPopupInfo = xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID)[0].Attributes.GetNamedItem("popupst").Value;
        CurrentIDLeftPopupInfo = xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID)[0].Attributes.GetNamedItem("popupstLeft").Value;
        CurrentIDRightPopupInfo = xmlDoc.SelectNodes("gameconfigs/g" + AdIDs.Xml_ID)[0].Attributes.GetNamedItem("popupstRight").Value;
        PublisherName = xmlDoc.SelectNodes("gameconfigs/publisher")[0].Attributes.GetNamedItem("name").Value;
        MoreGamesPackageName = xmlDoc.SelectNodes("gameconfigs/MoreGames")[0].Attributes.GetNamedItem("url").Value;
        // bool.Parse accepts "true" or "false" in any letter case and throws on anything else, for
        // example "1".
        NeedMoreGames = bool.Parse(xmlDoc.SelectNodes("gameconfigs/MoreGames")[0].Attributes.GetNamedItem("need").Value);

		// The lowercase promo element is required here, because [0] is read without a count check.
		// Only its two attributes are optional.
		if (xmlDoc.SelectNodes("gameconfigs/promo")[0].Attributes.GetNamedItem("ratingpop")==null)
		{
		}
		else
		ratingpop= xmlDoc.SelectNodes("gameconfigs/promo")[0].Attributes.GetNamedItem("ratingpop").Value;

		if (xmlDoc.SelectNodes("gameconfigs/promo")[0].Attributes.GetNamedItem("startbutton")==null)
		{
		}
		else
			startbutton=  xmlDoc.SelectNodes("gameconfigs/promo")[0].Attributes.GetNamedItem("startbutton").Value;
			
        // XPath names are case-sensitive, so this capitalised Promo is a separate, optional
        // element from the promo element read above.
        if (xmlDoc.SelectNodes("gameconfigs/Promo").Count > 0)
        {
            PromoCode = xmlDoc.SelectNodes("gameconfigs/Promo")[0].Attributes.GetNamedItem("code").Value;
        }

        Debug.Log("current id info : " + CurrentIDInfo + " :: " + PromoCode);
        // The st value must have at least four underscore-separated parts or the indexing below
        // throws. For example, "1_x_y_0" turns the menu ad on, sets AppodealData to "x" and
        // AdmobXmlData to "y", and leaves the no-ads button flag alone.
        string[] data = CurrentIDInfo.Split('_');
        // Only "1" sets the flag; any other value leaves IsMenuAdOn as it already was.
        if (data[0] == "1")
        {
            BribeviaDebug.Log("Menu Ad true");
            IsMenuAdOn = true;
        }
        AppodealData = data[1];
        AdmobXmlData = data[2];
        if (data[3] == "1")
        {
            IsNoAdsButton = true;
        }

        // Portrait games read the mg1 element and landscape games read mg2. These fields are
        // inherited from OBMENOMoreGames.
        if (AdIDs.IsPortraitGame)
        {
            MoreGamesURL = xmlDoc.SelectNodes("gameconfigs/mg1")[0].Attributes.GetNamedItem("linkto").Value;
            ExitPageURL = xmlDoc.SelectNodes("gameconfigs/mg1")[0].Attributes.GetNamedItem("exitlinkto").Value;
        }
        else
        {
            MoreGamesURL = xmlDoc.SelectNodes("gameconfigs/mg2")[0].Attributes.GetNamedItem("linkto").Value;
            ExitPageURL = xmlDoc.SelectNodes("gameconfigs/mg2")[0].Attributes.GetNamedItem("exitlinkto").Value;
        }
        
        // The delay is optional. It is written with a decimal point, whatever the device's culture.
        if (xmlDoc.SelectNodes("gameconfigs/AdDelay").Count > 0)
        {
            string timer = xmlDoc.SelectNodes("gameconfigs/AdDelay")[0].Attributes.GetNamedItem("seconds").Value;
            AdIDs.AdDelayTime = float.Parse(timer, System.Globalization.CultureInfo.InvariantCulture);
        }
        // Popup data is read before the branch below, so the icon downloads start whether or not
        // the menu ad is shown.
        ReadPopupData();
        // The menu ad is tried only when the config enables it and a network route exists;
        // otherwise the scene changes after AdIDs.NextLevelLoadTime seconds.
        if (IsMenuAdOn && IsInternetAvailable())
        {
            StartCoroutine(showMenuAd());
        }
        else
        {
            StartCoroutine(LoadNextLevel(AdIDs.NextLevelLoadTime));
        }
    }

    /// <summary>
    /// Read popup ad data
    /// </summary>
    public void ReadPopupData()
    {
        MenuPopup = new AdDetails();
        LevelCompletePopup = new AdDetails();
        LevelFailPopup = new AdDetails();
        MenuPopup.LeftIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("leftlinkto").Value;
        MenuPopup.RightIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("rightlinkto").Value;
        MenuPopup.LeftIcon1URL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("left1linkto").Value;
        MenuPopup.RightIcon1URL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("right1linkto").Value;
        MenuPopup.ThirdIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("thirdlinkto").Value;
        MenuPopup.ThirdIcon1URL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("third1linkto").Value;
        MenuPopup.LeftIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("lefticonlinkto").Value;
        MenuPopup.RightIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("righticonlinkto").Value;
        MenuPopup.LeftIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("lefticon1linkto").Value;
        MenuPopup.RightIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("righticon1linkto").Value;
        MenuPopup.thirdIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("thirdiconlinkto").Value;
        MenuPopup.thirdIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("thirdicon1linkto").Value;
        StartCoroutine(saveMenuTextures());
        // The level complete popup is filled from the same menupopup element as the menu popup, so
        // both hold the same URLs.
        LevelCompletePopup.LeftIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("leftlinkto").Value;
        LevelCompletePopup.RightIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("rightlinkto").Value;
        LevelCompletePopup.LeftIcon1URL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("left1linkto").Value;
        LevelCompletePopup.RightIcon1URL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("right1linkto").Value;
        LevelCompletePopup.ThirdIconURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("thirdlinkto").Value;
        LevelCompletePopup.ThirdIcon1URL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("third1linkto").Value;
        LevelCompletePopup.LeftIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("lefticonlinkto").Value;
        LevelCompletePopup.RightIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("righticonlinkto").Value;
        LevelCompletePopup.LeftIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("lefticon1linkto").Value;
        LevelCompletePopup.RightIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("righticon1linkto").Value;
        LevelCompletePopup.thirdIconTextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("thirdiconlinkto").Value;
        LevelCompletePopup.thirdIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/menupopup")[0].Attributes.GetNamedItem("thirdicon1linkto").Value;
        StartCoroutine(saveLevelCompleteTextures());
        LevelFailPopup.LeftIconURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("leftlinkto").Value;
        LevelFailPopup.RightIconURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("rightlinkto").Value;
        LevelFailPopup.LeftIcon1URL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("left1linkto").Value;
        LevelFailPopup.RightIcon1URL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("right1linkto").Value;
        LevelFailPopup.ThirdIconURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("thirdlinkto").Value;
        LevelFailPopup.ThirdIcon1URL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("third1linkto").Value;
        LevelFailPopup.LeftIconTextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("lefticonlinkto").Value;
        LevelFailPopup.RightIconTextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("righticonlinkto").Value;
        LevelFailPopup.LeftIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("lefticon1linkto").Value;
        LevelFailPopup.RightIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("righticon1linkto").Value;
        LevelFailPopup.thirdIconTextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("thirdiconlinkto").Value;
        LevelFailPopup.thirdIcon1TextureURL = xmlDoc.SelectNodes("gameconfigs/levelfailpopup")[0].Attributes.GetNamedItem("thirdicon1linkto").Value;
        StartCoroutine(saveLevelFailTextures());
    }

    /// <summary>
    /// Downloads the six menu popup icons one after another, each waiting for the previous one. A
    /// failed download leaves that texture field unset and does not stop the later downloads.
    /// </summary>
    public IEnumerator saveMenuTextures()
    {
		// These copies run synchronously inside StartCoroutine before the first yield, so they
		// finish before ReadPopupData moves on to the next popup.
		Texture1url = MenuPopup.LeftIconTextureURL;
		link1url = MenuPopup.LeftIconURL;
		Texture2url = MenuPopup.RightIconTextureURL;
		link2url = MenuPopup.RightIconURL;
		Texture3url = MenuPopup.LeftIcon1TextureURL;
		link3url = MenuPopup.LeftIcon1URL;
		Texture4url = MenuPopup.RightIcon1TextureURL;
		link4url = MenuPopup.RightIcon1URL;
		Texture5url = MenuPopup.thirdIconTextureURL;
		link5url = MenuPopup.ThirdIconURL;
		Texture6url = MenuPopup.thirdIcon1TextureURL;
		link6url = MenuPopup.ThirdIcon1URL;


        WWW www = new WWW(MenuPopup.LeftIconTextureURL);
        yield return www;
        if (www.error == null)
        {
            MenuPopup.LeftIconTexture = www.texture;
        }
        www = new WWW(MenuPopup.RightIconTextureURL);
        yield return www;
        if (www.error == null)
        {
            MenuPopup.RightIconTexture = www.texture;
        }
        www = new WWW(MenuPopup.thirdIconTextureURL);
        yield return www;
        if (www.error == null)
        {
            MenuPopup.ThirdIconTexture = www.texture;
        }
        www = new WWW(MenuPopup.LeftIcon1TextureURL);
        yield return www;
        if (www.error == null)
        {
            MenuPopup.LeftIcon1Texture = www.texture;
        }
        www = new WWW(MenuPopup.RightIcon1TextureURL);
        yield return www;
        if (www.error == null)
        {
            MenuPopup.RightIcon1Texture = www.texture;
        }
        www = new WWW(MenuPopup.thirdIcon1TextureURL);
        yield return www;
        if (www.error == null)
        {
            MenuPopup.ThirdIcon1Texture = www.texture;
        }
    }

    /// <summary>
    /// Same sequence as saveMenuTextures, for the level complete popup.
    /// </summary>
    public IEnumerator saveLevelCompleteTextures()
    {
		Texture1url = LevelCompletePopup.LeftIconTextureURL;
		link1url = LevelCompletePopup.LeftIconURL;
		Texture2url = LevelCompletePopup.RightIconTextureURL;
		link2url = LevelCompletePopup.RightIconURL;
		Texture3url = LevelCompletePopup.LeftIcon1TextureURL;
		link3url = LevelCompletePopup.LeftIcon1URL;
		Texture4url = LevelCompletePopup.RightIcon1TextureURL;
		link4url = LevelCompletePopup.RightIcon1URL;
		Texture5url = LevelCompletePopup.thirdIconTextureURL;
		link5url = LevelCompletePopup.ThirdIconURL;
		Texture6url = LevelCompletePopup.thirdIcon1TextureURL;
		link6url = LevelCompletePopup.ThirdIcon1URL;
        WWW www = new WWW(LevelCompletePopup.LeftIconTextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelCompletePopup.LeftIconTexture = www.texture;
        }
        www = new WWW(LevelCompletePopup.RightIconTextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelCompletePopup.RightIconTexture = www.texture;
        }
        www = new WWW(LevelCompletePopup.thirdIconTextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelCompletePopup.ThirdIconTexture = www.texture;
        }
        www = new WWW(LevelCompletePopup.LeftIcon1TextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelCompletePopup.LeftIcon1Texture = www.texture;
        }
        www = new WWW(LevelCompletePopup.RightIcon1TextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelCompletePopup.RightIcon1Texture = www.texture;
        }
        www = new WWW(LevelCompletePopup.thirdIcon1TextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelCompletePopup.ThirdIcon1Texture = www.texture;
        }
    }

    /// <summary>
    /// Copies the level fail popup's six URL pairs into the statics, then fetches its left and
    /// right icon textures.
    /// </summary>
    public IEnumerator saveLevelFailTextures()
    {
		Texture1url = LevelFailPopup.LeftIconTextureURL;
		link1url = LevelFailPopup.LeftIconURL;
		Texture2url = LevelFailPopup.RightIconTextureURL;
		link2url = LevelFailPopup.RightIconURL;
		Texture3url = LevelFailPopup.LeftIcon1TextureURL;
		link3url = LevelFailPopup.LeftIcon1URL;
		Texture4url = LevelFailPopup.RightIcon1TextureURL;
		link4url = LevelFailPopup.RightIcon1URL;
		Texture5url = LevelFailPopup.thirdIconTextureURL;
		link5url = LevelFailPopup.ThirdIconURL;
		Texture6url = LevelFailPopup.thirdIcon1TextureURL;
		link6url = LevelFailPopup.ThirdIcon1URL;
        WWW www = new WWW(LevelFailPopup.LeftIconTextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelFailPopup.LeftIconTexture = www.texture;
        }
        www = new WWW(LevelFailPopup.RightIconTextureURL);
        yield return www;
        if (www.error == null)
        {
            LevelFailPopup.RightIconTexture = www.texture;
        }
    }
    /// <summary>
    /// Always loads the MenuPage scene by name after the given delay, whichever caller started it.
    /// </summary>
    public IEnumerator LoadNextLevel(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Application.LoadLevel("MenuPage");
    }

    /// <summary>
    /// Shows a full-screen image ad once. It picks img1 for portrait or img2 for landscape from the
    /// mpad element, downloads it and builds the overlay. On success no scene change starts here;
    /// LoadMarketURL or CloseMenuAd start it. On failure the scene changes after the usual delay.
    /// </summary>
    IEnumerator showMenuAd()
    {
        if (isMenuAdShown)
        {
            yield break;
        }
        if (AdIDs.IsPortraitGame)
        {
            MenuAdImageURL = xmlDoc.SelectNodes("gameconfigs/mpad")[0].Attributes.GetNamedItem("img1").Value;
        }
        else
        {
            MenuAdImageURL = xmlDoc.SelectNodes("gameconfigs/mpad")[0].Attributes.GetNamedItem("img2").Value;
        }
        WWW www = new WWW(MenuAdImageURL);
        yield return www;
        if (www.error == null)
        {
            MenuAdTexture = www.texture;
            isMenuAdShown = true;
            createObj();
        }
        else
        {
            StartCoroutine(LoadNextLevel(AdIDs.NextLevelLoadTime));
        }
    }

    /// <summary>
    /// Opens the ad's linkto URL and leaves the ad. LoadNextLevel(0) suspends at its first yield,
    /// so OpenURL runs before the scene change.
    /// </summary>
    public void LoadMarketURL()
    {
        string url = xmlDoc.SelectNodes("gameconfigs/mpad")[0].Attributes.GetNamedItem("linkto").Value;
        StartCoroutine(LoadNextLevel(0));
        Application.OpenURL(url);
    }

    /// <summary>
    /// Closing the ad moves on to MenuPage after half a second.
    /// </summary>
    public void CloseMenuAd()
    {
        StartCoroutine(LoadNextLevel(0.5f));
    }



    /// <summary>
    /// Builds the full-screen ad overlay from the MenuAd prefab, unless a MenuAdButtonHandler is
    /// already in the scene, which keeps it from being built twice.
    /// </summary>
    private void createObj()
    {
        if (FindObjectOfType<MenuAdButtonHandler>())
        {
            return;
        }

        GameObject obj = Instantiate(Resources.Load("Prefabs/MenuAd")) as GameObject;
        // The prefab needs at least two renderers. The first shows the ad image and the second is
        // placed near the right edge; which one is first depends on the prefab's hierarchy order.
        Renderer[] r = obj.GetComponentsInChildren<Renderer>();
        // orthographicSize is half the visible height in world units. With size 5 and aspect 1.5
        // the view is 10 high and 15 wide.
        float height = Camera.main.orthographicSize * 2;
        float width = Camera.main.aspect * height;
        r[0].transform.localScale = new Vector3(width, height, 1);
        r[0].material.mainTexture = MenuAdTexture;
        // Sets x to half the width minus the object's own x scale. With width 15 and scale 1, x
        // becomes 6.5, just inside the right edge of a camera centred on x = 0.
        r[1].transform.position = new Vector3(width / 2 - r[1].transform.localScale.x, r[1].transform.position.y, r[1].transform.position.z);
    }


    /// <summary>
    /// Fallback that reads the config from the Resources folder. Any failure is only logged, which
    /// leaves xmlDoc as the new empty document.
    /// </summary>
    private void LoadLocalXML()
    {
        try
        {
            xmlDoc = new XmlDocument();
            // Resources.Load takes names without an extension, so "config.xml" becomes "config".
            // The stripped name is written back into AdIDs.
            if (AdIDs.Resources_XML_FileName.EndsWith(".xml"))
            {
                AdIDs.Resources_XML_FileName = AdIDs.Resources_XML_FileName.Substring(0, AdIDs.Resources_XML_FileName.Length - 4);
            }
            TextAsset textAsset = (TextAsset)Resources.Load(AdIDs.Resources_XML_FileName);
            xmlDoc.LoadXml(textAsset.text);
        }
        catch (XmlException e)
        {
            BribeviaDebug.LogError("Bribevia XML reading error please check resources xml file name with the name you have given " + e.Message);
        }
        catch (Exception)
        {
            Debug.Log("Exception ");
        }
    }

    #region editor
    /// <summary>
    /// Editor-side save: loads EditorDetails.xml from the project's Resources folder on disk,
    /// overwrites each matching element's text with the current AdIDs value, and saves the file in
    /// place. Elements that are missing are skipped without an error, because their node lists are
    /// empty.
    /// </summary>
    public static void SaveAdDetails()
    {
        string path = Application.dataPath + "/Resources/EditorDetails.xml";

        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.Load(path);

        XmlNodeList adnodes = xmlDocument.SelectNodes("//adsetup/AdmobID");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.Admob_ID;
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/AppodealKey");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.AppodealKey;
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/XmlUrl");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.XML_Url;
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/BackUpXmlUrl");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.Backup_XML_Url;
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/LocalXmlFileName");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.Resources_XML_FileName;
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/XmlID");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.Xml_ID.ToString();
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/IsPortraitGame");
        foreach (XmlNode xn in adnodes)
        {
            // bool.ToString writes "True" or "False", which bool.Parse in GetAdDetails reads back.
            xn.InnerText = AdIDs.IsPortraitGame.ToString();
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/NextLevel");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.NextLevel;
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/LevelLoadTime");
        foreach (XmlNode xn in adnodes)
        {
            // Written with the current culture's number format. GetAdDetails also parses with the
            // current culture, so the value only reads back reliably under the same decimal
            // separator.
            xn.InnerText = AdIDs.NextLevelLoadTime.ToString();
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/AdDelayTime");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.AdDelayTime.ToString();
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/ClientID");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.ClientID;
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/LeaderBoardID");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.LeaderBoardID;
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/MarketLink");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.GameUrl;
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/GameName");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.GameName;
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/GameCaption");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.GameCaption;
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/GameIconURL");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.IconURL;
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/GameDescription");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.Description;
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/GamePackageName");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.GamePackageName;
        }

        adnodes = xmlDocument.SelectNodes("//adsetup/GoogleIABKey");
        foreach (XmlNode xn in adnodes)
        {
            xn.InnerText = AdIDs.GoogleIABKey;
        }
        xmlDocument.Save(path);
    }

    /// <summary>
    /// Reads the EditorDetails asset built into Resources, not the file on disk that SaveAdDetails
    /// writes, and fills AdIDs. Every element is required, and the numeric and boolean values must
    /// parse, or it throws. AdIDs.AdDelayTime is not set here; readDataToVariables sets it from the
    /// downloaded config.
    /// </summary>
    public static void GetAdDetails()
    {
        XmlDocument xmlDocument = new XmlDocument();
        string content = ((TextAsset)Resources.Load("EditorDetails")).text;
        xmlDocument.LoadXml(content);

        // These paths are relative to the document root, so adsetup must be the root element;
        // SaveAdDetails's // form finds it anywhere.
        AdIDs.Admob_ID = xmlDocument.SelectNodes("adsetup/AdmobID")[0].InnerText;
        AdIDs.AppodealKey = xmlDocument.SelectNodes("adsetup/AppodealKey")[0].InnerText;
        AdIDs.XML_Url = xmlDocument.SelectNodes("adsetup/XmlUrl")[0].InnerText;
        AdIDs.Backup_XML_Url = xmlDocument.SelectNodes("adsetup/BackUpXmlUrl")[0].InnerText;
        AdIDs.Resources_XML_FileName = xmlDocument.SelectNodes("adsetup/LocalXmlFileName")[0].InnerText;
        AdIDs.Xml_ID = int.Parse(xmlDocument.SelectNodes("adsetup/XmlID")[0].InnerText);
        AdIDs.IsPortraitGame = bool.Parse(xmlDocument.SelectNodes("adsetup/IsPortraitGame")[0].InnerText);
        AdIDs.NextLevel = xmlDocument.SelectNodes("adsetup/NextLevel")[0].InnerText;
        AdIDs.NextLevelLoadTime = float.Parse(xmlDocument.SelectNodes("adsetup/LevelLoadTime")[0].InnerText);
        AdIDs.ClientID = xmlDocument.SelectNodes("adsetup/ClientID")[0].InnerText;
        AdIDs.LeaderBoardID = xmlDocument.SelectNodes("adsetup/LeaderBoardID")[0].InnerText;
        AdIDs.GameUrl = xmlDocument.SelectNodes("adsetup/MarketLink")[0].InnerText;
        AdIDs.GameName = xmlDocument.SelectNodes("adsetup/GameName")[0].InnerText;
        AdIDs.GameCaption = xmlDocument.SelectNodes("adsetup/GameCaption")[0].InnerText;
        AdIDs.IconURL = xmlDocument.SelectNodes("adsetup/GameIconURL")[0].InnerText;
        AdIDs.Description = xmlDocument.SelectNodes("adsetup/GameDescription")[0].InnerText;
        AdIDs.GamePackageName = xmlDocument.SelectNodes("adsetup/GamePackageName")[0].InnerText;
        AdIDs.GoogleIABKey = xmlDocument.SelectNodes("adsetup/GoogleIABKey")[0].InnerText;
    }
    #endregion

    #region internet connection
    /// <summary>
    /// True for mobile data or a local network connection, false only when Unity reports the
    /// network as unreachable. It does not check that any server answers.
    /// </summary>
    public static bool IsInternetAvailable()
    {
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            return true;
        }

        return false;
    }
    #endregion

    /// <summary>
    /// Builds the ad overlay again from whatever MenuAdTexture currently holds. Nothing happens if
    /// an overlay is already present.
    /// </summary>
    public void showMenuAddisplay() {
        createObj();
    }
}
