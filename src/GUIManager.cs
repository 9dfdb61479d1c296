/*
 * GUIManager is a partial MonoBehaviour that holds the skins, textures and screen state used to
 * draw the game's menus, and its Start method prepares everything before any drawing happens.
 * Start first restores saved values from PlayerPrefs: the player id, the name, age, play times,
 * audio settings, gender and water spawners. It then caches the gameController, LevelController,
 * LevelEditor and DatabaseManager components, loads the translation table for the saved language,
 * and calls getProgress, countStars, checkUnlockChapters, populateList, loadPlayedLevels and
 * submitData in that order. Finally it fixes both cameras to a 5:3 aspect, sizes and places the
 * grid, translates three default strings and initialises billing and Facebook.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public partial class GUIManager : MonoBehaviour {
    
    public GUISkin ButtonSkin;
    public GUISkin BackSkin;
    public GUISkin FBSkin;
    public GUISkin TWSkin;
    
    public GUISkin FXOffSkin;
    public GUISkin FXOnSkin;
    public GUISkin MusicOffSkin;
    public GUISkin MusicOnSkin;
    
    public GUISkin RetrySkin;
    public GUISkin TearDropSkin;
    public GUISkin MenuSkin;
    public GUISkin MenuWhiteSkin;
    
    public GUISkin XButtonSkin;
    public GUISkin GooglePlaySkin;
    public GUISkin BuyWaterSkin;
    public GUISkin BlankSkin;
    
    public GUISkin MaleSkin;
    public GUISkin MaleSkinDown;
    public GUISkin FemaleSkin;
    public GUISkin FemaleSkinDown;
    
    public GUISkin YoutubeSkin;
    
    //Lockout Texture
    public Texture LockOutTexture;
    public bool ValidLevel;
    
    public Texture GrayTexture;
    public bool isDownloading;
    public Texture clockwise;
    public Texture counterclockwise;
    
    public GUISkin VoteUpSkin;
    public GUISkin VoteUpSkinDown;
    
    public GUISkin VoteDownSkin;
    public GUISkin VoteDownSkinDown;
    
    public int InspectorTab = 0;
    public Texture Inspector_Tab1;
    public Texture Inspector_Tab2;
    public Texture ItemsWindow;
    public Texture OptionsWindow;
    public GUISkin ItemsButton;
    public GUISkin OptionsButton;
    
    
    public GUISkin OptionsFunctionButton;
    public GUISkin OptionsFunctionButtonPressed;
    
    public float OptionsSlide = 0.0f;
    public float ItemsSlide = 0.0f;
    
    public int ShowingChapterObjects = 1;
    public Texture Check_Box;
    public Texture Check_Box_Locked;
    public Texture Check_Box_X;
    
    public Texture Tile_Wall;
    public Texture Tile_BlockPit;
    public Texture Tile_BlueButton;
    public Texture Tile_BlueGate;
    public Texture Tile_Elevator;
    public Texture Tile_EndDrain;
    public Texture Tile_Fire;
    public Texture Tile_GreenButton;
    public Texture Tile_GreenGates;
    public Texture Tile_Gum;
    public Texture Tile_Ice;
    public Texture Tile_Pipe;
    public Texture Tile_Pit;
    public Texture Tile_Rotator2;
    public Texture Tile_Rotator4;
    public Texture Tile_Star;
    public Texture Tile_WaterDrop;
    public Texture Tile_BlueIceBlock;
    public Texture Tile_GreenIceBlock;
    public Texture Object_Tile;
    
    //Common Variables
    public string GameType = "";
    public string LocalLevelPlaying = "";
    
    public GUISkin OkaySkin;
    
    //Login/Create User Variables
    public string AgeString;
    public string text;
    public bool checkPurchase = false;
    public int id = 0;
    
    //Level Upload Variables
    public string Name = "";
    
    public string FocusedTab = "New";
    public int BrowsePage = 1;
    public int EditorHomePage = 1;
    
    public int SearchLableBump = 0;
    public string SearchTerms = "Enter Author or Level Name, Press Search";
    public int StarBump = 0;
    
    public int rowSeparation = 90;
    
    public Texture Tab1;
    public Texture Tab2;
    public Texture Tab3;
    public Texture Tab4;
    public Texture Tab22;
    
    public List<LevelClass> LevelList = new List<LevelClass>();
    public List<LevelClass> myCreatedLevelList = new List<LevelClass>();
    public List<LevelClass> myPlayedLevelList = new List<LevelClass>();
    public List<LevelClass> TemporaryLevelList = new List<LevelClass>();
    public LevelClass TempLevel;
    
    public List<ObjButtonClass> ObjectList = new List<ObjButtonClass>();
    
    public float SteamTime = 0.0f;
    public float SteamSetting = 0.0f;
    public float CondenseSetting = 0.0f;
    
    public bool InspectorLockout = false;
    
    public Texture WinterBack;
    public Texture SummerBack;
    public Texture WinterGround;
    
    public int SpriteIndex = 1;
    public int LastSpriteIndex = 1;
    public int WasIdle = 0;
    
    public Texture SpriteSheet;
    
    public float LastFrameTime;
    
    public int Age = -1;
    public string Gender = "M";
    
    public bool spawnWater = false;
    public float nextWaterTime;
    
    public bool OwnsGame = false;
    
    //Targets Page
    //Progression Skins
	public GUISkin Ice1Skin;
	public GUISkin Ice2Skin;
	public GUISkin Ice3Skin;
	public GUISkin Ice4Skin;
	public GUISkin Ice5Skin;
	
	public GUISkin IceChapter;
    
    public string GooglePlayString;
    public string WelcomeString = "Let us know how we can tailor this game for you!";
    public string BuyWaterString = "Unleash the Magic Faucet for some extra water on those tough levels!";
    
    //Vicotry Specials
    public bool Confettied;
    public float VictoryTime;
    
    //Browser Row Specials
    public GUISkin ScrollRightSkin;
    public GUISkin ScrollLeftSkin;
    
    //Stats Display Variables
	public int AgeSelector;
	public float TimePlayed = 0.0f;
    public float OnlineTimePlayed = 0.0f;
    public float EditorTimePlayed = 0.0f;
    public string LevelName = "TestLevelName";
    
    public Texture LockIcon;
    
    //Browser Sorting Variables
    public string View = "Home";
    
    public Texture Thermom_Sprite;
    public Texture BackgroundImage;
    public Texture VictoryImage;
    public Texture LevelSelectBackground;
    
    public Texture LoadingImage;
    public Texture Loading_A;
    public Texture Loading_B;
    public int LoadingProgress = 0;
    
    public Texture CreditsImage;
    public Texture FollowUs;
    
    public Texture PopUpTexture;
    
    //Pop up Locations
    public float BuyGamePopup = 0.0f;
    public float BuyWaterPopup = 0.0f;
    public float AskNamePopup = 0.0f;
    public float EditorPopup = 0.0f;
    public string EditorPopupString = "";
    public string EditorPopupState = "";
    
    public string TempLevelName = "";
    
    //Confetti
    public GameObject ConfettiCam;
    
    //Name boxes
    public int levelNameIsOkay = 0;
    
    //Language Stuff
    public string Language = "";
    /// <summary>
    /// Start sets this true only for the zh, ja, ko and ru language codes, and false for every
    /// other code.
    /// </summary>
    bool Symbolic;
    
    //Chapter 1 Level Stars
    int[] Chapter1Stars;
    int[] Chapter2Stars;
    int[] Chapter3Stars;
    int[] Chapter4Stars;
    int[] Chapter5Stars;
    int TotalChapter1Stars = 0;
    int TotalChapter2Stars = 0;
    int TotalChapter3Stars = 0;
    int TotalChapter4Stars = 0;
    int TotalChapter5Stars = 0;
    int TotalStars = 0;
    
    /// <summary>
    /// These are declared with chapter 1 at -1, but Start reassigns all five, so at runtime the
    /// values are 0, 40, 80, 120 and 160, one step of 40 per chapter.
    /// </summary>
    int Chapter1Unlock = -1;
    int Chapter2Unlock = 40;
    int Chapter3Unlock = 80;
    int Chapter4Unlock = 120;
    int Chapter5Unlock = 160;
    
    //Options variables
    public int MusicSetting = 1;
    /// <summary>
    /// Both settings use 1 for on. Start sets the "Song" AudioSource volume to 0.8 when
    /// MusicSetting is 1 and to 0 for any other value, and passes FXSetting unchanged to adjustFX.
    /// </summary>
    public int FXSetting = 1;
    
    gameController gameControllerInst;
    GameObject gameControllerObj;
    public LevelController levelControllerInst;
    LevelEditor levelEditorInst;
    GameObject Pie;
    
    bool AskInfo;
    public string NextPageState = "";
    public string BrowserToolTip = "";
    public int updateExists;
    
    public int newBirth;
    
    //Leabin Animation
    public int[] LeanAnim;
    public int[] Anim; //39
    
    //Temporary Managed by GUI Manager
    public Texture StarFull;
    public Texture StarEmpty;
    public Texture StarFull2;
    public Texture StarEmpty2;
    
    /// <summary>
    /// Start fills width and height with Screen.width and Screen.height once, so they are not
    /// updated if the screen size changes later.
    /// </summary>
    private int width = 0;
    private int height = 0;
    private float rx = 0.0f;
    private float ry = 0.0f;
    
    private float optimalHeight = 800;
    private float optimalWidth = 1280;
        
    private bool SwipeLock = false;

    private int viewingChapter = 1;
    
    private int scrollPosition = 0;
    private int CurrentX = 0;
    private int PreviousX = 0;
    private int endDelta = 0;
    
    //Back up
    string ActiveButton = "";
    bool touchHasEnded = false;
    
    //New Level Editor Variables
    public DatabaseManager databaseManagerInst;
    
    int selected = 1;
    
    int CurrentY = 0, PreviousY = 0;
    float timeTouchPhaseStart;
    
    int MagDelta = 0;
    Vector2 LastTouchPosition;
    Vector2 LastHit;
    Vector2 LastMidPoint;
    float lastRotation;
    float lastScale;
    public bool SecondTap = false;
    public float SecondTapStart = 0.0f;
    public float SecondTapEnd = 0.0f;
    Vector2 FirstTapLocEnd;
    public float FirstTapEnd = 0.0f;
    public float FirstTapStart = 0.0f;
    Vector2 FirstTapLocStart;
    
    int endDelta2 = 0;
    int totalDelta2 = 0;
    
    bool Instatiation = false;
    public GameObject emptyGameObject;
    
    public float gridScreenX;
    public float gridScreenY;
    public GameObject GridObj;
    
    
    //Language Dictionary
    public Dictionary<string, string> languageDictionary = new Dictionary<string, string>();
     
    //Restore Purchase boolean
    public string RestoreState = "";
    
    /// <summary>
    /// Unity calls this once before the first frame. Several steps depend on what runs before them:
    /// the language dictionary must be filled before the string lookups near the end, and the
    /// controller references must be cached before WaterSpawners is written.
    /// </summary>
    public void Start() {
        Destroy(GameObject.Find("structure"));
        RestoreState = "";
        // A stored id of 0 counts the same as a missing id, and both start the DatabaseManager's
        // getID coroutine. The coroutine runs over later frames, so id still holds 0 or the stored
        // value for the rest of Start.
        if(PlayerPrefs.HasKey("id")) {
            id = PlayerPrefs.GetInt("id");
            if(id == 0) StartCoroutine(gameObject.GetComponent<DatabaseManager>().getID());
        } else {
            StartCoroutine(gameObject.GetComponent<DatabaseManager>().getID());
        }
        
        // This is the same component that was used to start getID above; it is cached here for
        // later use.
        databaseManagerInst = (DatabaseManager)gameObject.GetComponent(typeof(DatabaseManager));
        
        if (PlayerPrefs.HasKey("Name")) Name = PlayerPrefs.GetString("Name");
        
        // This overrides the field initialiser of 90 and any value set in the Inspector.
        rowSeparation = 85;
        width = Screen.width;
        height = Screen.height;
        
        // The array holds 39 entries: three runs of 26 up to 30 and back down, with 30 repeated
        // three times in each run, separated by pairs of 0 and ended by 18, 25.
        Anim = new int[] {26,27,28,29,30,30,30,29,28,27,26,0,0,26,27,28,29,30,30,30,29,28,27,26,0,0,26,27,28,29,30,30,30,29,28,27,26,18,25};
        
        // The scene must contain an object named "gameController" carrying both gameController and
        // LevelController components, or these casts are applied to failed lookups and Start stops
        // here.
        gameControllerInst = (gameController) GameObject.Find("gameController").GetComponent(typeof(gameController));
        gameControllerObj = GameObject.Find("gameController");
        levelControllerInst = (LevelController) GameObject.Find("gameController").GetComponent(typeof(LevelController));
        levelEditorInst = (LevelEditor) gameObject.GetComponent(typeof(LevelEditor));
        
        Chapter1Unlock = 0;
        Chapter2Unlock = 40;
        Chapter3Unlock = 80;
        Chapter4Unlock = 120;
        Chapter5Unlock = 160;
        
        // Each value is read only when its key exists; otherwise the field keeps its default, for
        // example Age stays at -1.
        if (PlayerPrefs.HasKey("Age")) Age = PlayerPrefs.GetInt("Age");
        if (PlayerPrefs.HasKey("TimePlayed")) TimePlayed = PlayerPrefs.GetFloat("TimePlayed");
        if (PlayerPrefs.HasKey("OnlineTimePlayed")) OnlineTimePlayed = PlayerPrefs.GetFloat("OnlineTimePlayed");
        if (PlayerPrefs.HasKey("EditorTimePlayed")) EditorTimePlayed = PlayerPrefs.GetFloat("EditorTimePlayed");
        
        if (PlayerPrefs.HasKey("MusicSetting")) MusicSetting = PlayerPrefs.GetInt("MusicSetting");
        if (PlayerPrefs.HasKey("FXSetting")) FXSetting = PlayerPrefs.GetInt("FXSetting");
        
        // This needs a child named "Song" with an AudioSource under the gameController object.
        if(MusicSetting == 1) gameControllerObj.transform.FindChild("Song").GetComponent<AudioSource>().volume = 0.8f;
        else gameControllerObj.transform.FindChild("Song").GetComponent<AudioSource>().volume = 0.0f;
        
        adjustFX(FXSetting);
        
        if(PlayerPrefs.HasKey("Gender")) Gender = PlayerPrefs.GetString("Gender");
        // Only the exact value "M" selects the first sheet; any other saved gender, including an
        // empty string, loads the second sheet.
        if(Gender == "M") SpriteSheet = Resources.Load("Melty-Sprite-Sheet") as Texture;
        else SpriteSheet = Resources.Load("Meltet-Sprite-Sheet") as Texture;
        
        AskInfo = false;
        // A negative Age, which is the default when no age was saved, marks that the player's info
        // still has to be asked for.
        if(Age < 0) AskInfo = true;
        
        OwnsGame = false;
        
		// PlayerPrefs.GetInt returns 0 when the key is missing, so a first run starts with 0
		// spawners.
		gameControllerInst.WaterSpawners = PlayerPrefs.GetInt("WaterSpawners");
        
        // Progress is loaded before countStars and checkUnlockChapters run further down, which
        // keeps that order of calls.
        getProgress();
        
        string preferedLanguage;
        
        Symbolic = false;
        // The saved two-letter code picks the name of a Resources text asset; a missing key or an
        // unlisted code falls through to English.
        switch(PlayerPrefs.GetString("Language")) {
            case "zh":
                preferedLanguage = "Chinese";
                Symbolic = true;
                break;
            
            case "ja":
                preferedLanguage = "Japanese";
                Symbolic = true;
                break;
            
            case "ko":
                preferedLanguage = "Korean";
                Symbolic = true;
                break;
            
            case "de":
                preferedLanguage = "German";
                break;
                
            case "ru":
                preferedLanguage = "Russian";
                Symbolic = true;
                break;
                
            case "fr":
                preferedLanguage = "French";
                break;
                
            case "pt":
                preferedLanguage = "Portuguese";
                break;
                
            case "es":
                preferedLanguage = "Spanish";
                break;
            
            default:
                preferedLanguage = "English";
                break;
        }
        
        this.Language = preferedLanguage;
        
        // The asset must exist under Resources with exactly the language name, for example
        // "French"; if it is missing, LanguageAsset is null and reading .text throws.
        TextAsset LanguageAsset = (TextAsset)Resources.Load(preferedLanguage, typeof(TextAsset));
        string fileData = LanguageAsset.text;
        // The file is split on '\n' only, so each entry must sit on its own line.
        string[] LinesData = fileData.Split("\n"[0]);
        
        foreach(string Line in LinesData) {
            // All double quotes are removed and the line is split on '='. For the line
            // "Play"="Jouer" the key becomes Play and the value Jouer. Only the first two pieces
            // are kept, so text after a second '=' is dropped, lines without '=' are skipped, and
            // a repeated key keeps its last value.
            string CleanLine = Line.Replace("\"", "");
            string[] IndvLine = CleanLine.Split("="[0]);
            if (IndvLine.Length < 2)
                continue;
            languageDictionary[IndvLine[0]] = IndvLine[1];
        }
        
        // Mapping the empty key to itself means a lookup with an empty string returns an empty
        // string instead of throwing.
        languageDictionary[""] = "";
        
        // The stars are totalled first, and chapter unlocking is checked afterwards, using the
        // values from getProgress.
        countStars();
        checkUnlockChapters();
        
        ConfettiCam = GameObject.Find("ConfettiCamera");
        
        //Populate List
        populateList();
        
        loadPlayedLevels();
        
        submitData();
        
        Camera cameraCur = (Camera)transform.GetComponent(typeof(Camera));
        // Both cameras are forced to 1.6666666, which is 5:3, whatever the device's real aspect
        // is.
        cameraCur.aspect = 1.6666666f;
        ((Camera)GameObject.Find("ConfettiCamera").GetComponent(typeof(Camera))).aspect = 1.6666666f;
        
        // The two corners are screen pixels (0,0) and (pixelWidth,pixelHeight) projected at the
        // near clip plane, so the differences below give the world-space width and height that the
        // screen covers at that depth.
        Vector3 topLeft = cameraCur.ScreenToWorldPoint(new Vector3(0, 0, cameraCur.nearClipPlane));
        Vector3 bottomRight = cameraCur.ScreenToWorldPoint (new Vector3 (cameraCur.pixelWidth, cameraCur.pixelHeight, cameraCur.nearClipPlane));
        gridScreenX = bottomRight.x - topLeft.x;
        gridScreenY = bottomRight.y - topLeft.y;
        GridObj = GameObject.Find("Grid");
        
        // transform.position returns a Vector3 copy, so z is changed on the local copy and written
        // back; the grid then sits at z = 15.
        int ZValue = 15;
        
        Vector3 gridPosition = GridObj.transform.position;
        gridPosition.z = ZValue;
        GridObj.transform.position = gridPosition;
        
        // Each of these keys must appear in the loaded language file, or the dictionary lookup
        // throws KeyNotFoundException and the remaining lines of Start do not run.
        WelcomeString = languageDictionary["Let us know how we can tailor this game for you!"];
        BuyWaterString = languageDictionary["Unleash the Magic Faucet for some extra water on those tough levels!"];
        SearchTerms = languageDictionary["Enter Author or Level Name, Press Search"];
        
        // The billing key is chosen by OwnsGame, which Start set to false earlier and does not
        // change before this line.
        if(OwnsGame) IABAndroid.init("YOUR_FULL_VERSION_BILLING_PUBLIC_KEY");
		else IABAndroid.init("YOUR_FREE_VERSION_BILLING_PUBLIC_KEY");
        FacebookAndroid.init(true);
    }
}
