/*
 * Shows a localized loading screen on Android while a named scene loads in the background. Start
 * scales a fixed 800x1280 layout to the real screen, picks a text resource from the device
 * language for the label, and starts DisplayScene. That coroutine waits a frame, sets VideoStarted
 * and begins the asynchronous load, after which OnGUI narrows the LoadingB bar by op.progress.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class Loading2 : MonoBehaviour
{
    public float timer = 10f;
    public string levelToLoad = "ByteRider";
    public string Dots = string.Empty;
    public int NumberofDots;
    public int height;
    /// <summary>
    /// Design height that every GUI rectangle is laid out in; Start divides the real height by it
    /// to get ry.
    /// </summary>
    public float optimalHeight = 1280f;
    public int width;
    public float optimalWidth = 800f;
    public Texture LoadingScreen;
    public bool VideoStarted = false;
    public float rx;
    public float ry;
    public GUISkin LoadingSkin;
    public Texture LoadingB;
    public Texture LoadingA;
    public float BreathWidth;
    public bool BreathDir;
    public float xOffset;
    public AsyncOperation op;
    public string LoadingText;
    public string fileName;
    public TextAsset tempAsset;
    public string fileContents;
    public string[] textLines;
    protected string text = " ";
    protected System.IO.FileInfo theSourceFile;
    protected System.IO.StreamReader reader;

    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = -1;
        width = Screen.width;
        height = Screen.height;
        // Example: a 1080x1920 screen gives rx = 1.35 and ry = 1.5, so the design corner
        // (800,1280) lands on the screen corner.
        rx = width / optimalWidth;
        ry = height / optimalHeight;
        StartCoroutine("DisplayScene");
        AndroidJavaObject javaLocale = new AndroidJavaClass("java/util/Locale").CallStatic<AndroidJavaObject>("getDefault");
        string languageCode = javaLocale.Call<string>("getLanguage");

        // The raw code is stored even when it falls through to the English default.
        PlayerPrefs.SetString("Language", languageCode);

        switch (languageCode)
        {
            case "zh":
                fileName = "Chinese";
                break;
            case "ja":
                fileName = "Japanese";
                break;
            case "ko":
                fileName = "Korean";
                break;
            case "de":
                fileName = "German";
                break;
            case "ru":
                fileName = "Russian";
                break;
            case "fr":
                fileName = "French";
                break;
            case "pt":
                fileName = "Portuguese";
                break;
            case "es":
                fileName = "Spanish";
                break;
            default:
                fileName = "English";
                break;
        }

        tempAsset = Resources.Load(fileName) as TextAsset;
        fileContents = tempAsset.text;
        textLines = fileContents.Split('\n');
        // Only the first line is used: for a line like key="abc" the piece after the first '=' has
        // every quote stripped, giving abc; the line must contain '=' or temp[1] is out of range.
        string[] temp = textLines[0].Split('=');
        LoadingText = temp[1].Replace("\"", null);
    }

    void OnGUI()
    {

        if (VideoStarted == true)
        {
            GUI.skin = LoadingSkin;
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(rx, ry, 1));

            GUI.DrawTexture(new Rect(140, 1140, 550, 113), LoadingA);
            // At progress 0 this matches the idle bar (x 150, width 590); at 0.5 it is x 399.5,
            // width 320; at 1 it is x 649, width 50.
            GUI.DrawTexture(new Rect(150 + (op.progress * 499), 1140, ((1 - op.progress) * 540) + 50, 103), LoadingB);
            GUI.DrawTexture(new Rect(0, 0, optimalWidth, optimalHeight), LoadingScreen);
            GUI.Label(new Rect(0, 0, optimalWidth, optimalHeight), LoadingText);
            
        }
        
        if (VideoStarted == false)
        {
            GUI.skin = LoadingSkin;
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(rx, ry, 1));

            GUI.DrawTexture(new Rect(140, 1140, 550, 113), LoadingA);
            GUI.DrawTexture(new Rect(150, 1140, 590, 103), LoadingB);
            GUI.DrawTexture(new Rect(0, 0, optimalWidth, optimalHeight), LoadingScreen);
            GUI.Label(new Rect(0, 0, optimalWidth, optimalHeight), LoadingText);
            
        }
    }

    IEnumerator DisplayScene()
    {
        // op has not been assigned yet, so this only waits one frame before the load starts.
        yield return op;
        // Set in the same step as op with no yield between, so OnGUI never reads op.progress while
        // op is unset.
        VideoStarted = true;
        op = Application.LoadLevelAsync(levelToLoad);
    }
}
