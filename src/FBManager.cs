/*
 * Wraps the Facebook SDK behind one persistent singleton that the UI scripts call for login state,
 * profile data, sharing, invites, app requests, scores and screenshots. Instance makes the object
 * on first use, and InitFB must run before the other SDK calls. When the player is already logged
 * in, the init callback fetches the profile. Requests return through SDK callbacks that fill
 * public properties or scoreListrReturn, which callers read later or poll for non-null values.
 */
using Facebook.Unity;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;

public class FBManager : MonoBehaviour
{
    /// <summary>
    /// Set only in Awake; the getter below relies on that.
    /// </summary>
    static FBManager _instance;
    List<object> scoreList;
    /// <summary>
    /// Maps player name to score and is filled by GetScoreCallback. A name that appears twice keeps
    /// its last score, and entries are never removed.
    /// </summary>
    public Dictionary<string, int> scoreListrReturn = new Dictionary<string, int>();
    /// <summary>
    /// Used as the Invite link and copied into AppLinkURL.
    /// </summary>
    public string url = "https://fb.me/YOUR_APP_LINK_ID";
    /// <summary>
    /// Captured once in Awake, so later screenshots keep that size even if the screen resolution
    /// changes.
    /// </summary>
    int resWidth;
    int resHeight;
    public static FBManager Instance
    {
        get
        {
            // AddComponent on an active object runs Awake at once, so _instance is already
            // assigned when the next return reads it.
            if (_instance == null)
            {
                GameObject go = new GameObject("FBManager");
                go.AddComponent<FBManager>();
            }
            return _instance;
        }
    }
    public bool isLoggin { get; set; }
    public string profileName { get; set; }
    public Sprite profileAvatar { get; set; }
    public string userID { get; set; }
    public string AppLinkURL { get; set; }
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        _instance = this;
        // Starts true until InitFB or SetInit replaces it with the SDK's login state.
        isLoggin = true;
        resWidth = Screen.width;
        resHeight = Screen.height;
    }
    #region Login_Login_Login
    public void InitFB(InitDelegate onInitDone)
    {
        // Init happens once per process; onInitDone runs after SetInit. Later calls only copy the
        // SDK's current login state.
        if (!FB.IsInitialized)
        {
            // OnHideUnity is passed so the game pauses while the SDK shows its own screens.
            FB.Init(() => { SetInit(); onInitDone(); }, this.OnHideUnity);
        }
        else
        {
            isLoggin = FB.IsLoggedIn;
        }
    }

    void SetInit()
    {
        if (FB.IsLoggedIn)
        {
            UnityEngine.Debug.Log("FB is Loggin In");
            GetProfile();
        }
        else
        {
            UnityEngine.Debug.Log("FB is NOT Loggin In");
        }
        isLoggin = FB.IsLoggedIn;
    }


    /// <summary>
    /// Three independent asynchronous requests. Name, avatar and link can arrive in any order, so
    /// readers check each property for null separately.
    /// </summary>
    public void GetProfile()
    {
        FB.API("/me?fields=id,name", HttpMethod.GET, DealWithUserName);
        FB.API("/me/picture?type=square&height=128&widtd=128", HttpMethod.GET, DealWithProfilePicture);
        FB.GetAppLink(this.DealWithAppLink);
    }
    private void DealWithUserName(IResult result)
    {
        if (result.Error == null)
        {
            // Reads the name and id keys requested in the fields query; id is also copied to
            // GameSave.facebookID.
            profileName = result.ResultDictionary["name"].ToString();
            userID = result.ResultDictionary["id"].ToString();
            GameSave.facebookID = userID;
        }
        else
        {
            UnityEngine.Debug.Log(result.Error);
        }
    }

    private void DealWithProfilePicture(IGraphResult result)
    {
        if (result.Texture != null)
        {
            // Takes a 128 by 128 rect from the texture's bottom-left corner, matching the
            // requested height of 128. The pivot (0,0) is the bottom-left corner.
            profileAvatar = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
        }
    }

    

    private void DealWithAppLink(IAppLinkResult result)
    {
        // The result object is not read; the link always comes from the url field.
        AppLinkURL = url;
    }


    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // A timeScale of 0 freezes time-scaled updates while the game is hidden, and 1
            // restores normal speed.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
    #endregion
    #region Share_Share_Share
    public void Share()
    {
        string url = "https://play.google.com/store/apps/details?id=com.example.bomberman.classic.legend";
        FB.ShareLink(new System.Uri(url), "Bomberman", "Welcome to play this game ",
            new System.Uri("http://ads.studio.example/images/iconbomberman.png"),
                    this.ShareCallBack);
    }


    private void ShareCallBack(IResult result)
    {
        if (result.Cancelled)
        {
            UnityEngine.Debug.Log("CANCEL");
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            UnityEngine.Debug.Log("Error onshare");
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
        }
    }
    #endregion
    #region Invite_Invite_Invite
    public void Invite()
    {
        FB.Mobile.AppInvite(
                        new System.Uri(url),
                        new System.Uri("http://logos.example/Images/Logo.png"),
                        this.InviteCallBack);

    }

    private void InviteCallBack(IResult result)
    {

    }
    #endregion
    #region ShareWithUsers_ShareWithUsers
    public void ShareWithUsers()
    {
        string message = "Come on baby";
        List<object> result = new List<object>();
        result.Add("app_users");
        // The "app_users" filter limits the request dialog to friends who already use the app.
        FB.AppRequest(message,
             filters: result,
            callback: this.ShareFriensCallback);
    }

    private void ShareFriensCallback(IAppRequestResult result)
    {
        if (result.Cancelled)
        {
            UnityEngine.Debug.Log("CANCEL");
        }
        else if (!string.IsNullOrEmpty(result.Error))
        {
            UnityEngine.Debug.Log("Error Share");
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            UnityEngine.Debug.Log("Share success");
        }
    }
    #endregion
    #region LikePage_LikePage
    public void LikePage()
    {
        FB.API("/me/likes/YOUR_PAGE_ID", HttpMethod.GET, LikePageCallBack);
    }

    private void LikePageCallBack(IResult result)
    {
    }
    #endregion
    #region Screenshots_Screenshots
    public void TakeScreenshot()
    {

        // Order matters: point the camera at rt, render, make rt active for ReadPixels, then clear
        // both so the camera draws to the screen again. The 24 is the depth-buffer bit count.
        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
        Camera.main.GetComponent<Camera>().targetTexture = rt;
        Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.ARGB32, false);
        Camera.main.GetComponent<Camera>().Render();
        RenderTexture.active = rt;
        // ReadPixels copies from whichever RenderTexture is active, which is why rt was made
        // active first.
        screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        Camera.main.GetComponent<Camera>().targetTexture = null;
        RenderTexture.active = null;
        GameObject.Destroy(rt);
        byte[] bytes = screenShot.EncodeToPNG();
        GameObject.Destroy(screenShot);
        string filename = ScreenShotName(resWidth, resHeight);
        File.WriteAllBytes(filename, bytes);
        UnityEngine.Debug.Log(string.Format("Took screenshot to: {0}", filename));
        // Opens the saved file by its local path.
        Application.OpenURL(filename);
    }

    public static string ScreenShotName(int width, int height)
    {
        // For example, 1280 and 720 give persistentDataPath/screen_1280x720_ followed by a
        // timestamp and .png. The timestamp only goes down to the second, so two shots in the same
        // second share one file name.
        return string.Format("{0}/screen_{1}x{2}_{3}.png",
                             Application.persistentDataPath,
                             width, height,
                             System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }
    #endregion
    #region Score_Score
    public void SetScore()
    {
        Dictionary<string, string> dct = new Dictionary<string, string>();
        // The int overload of Random.Range excludes its upper bound, so the posted score is 1 to
        // 99.
        dct["score"] = Random.Range(1, 100).ToString();
        FB.API("/me/scores", HttpMethod.POST, this.SetScoreCallback, dct);
    }

    void SetScoreCallback(IResult result)
    {
        UnityEngine.Debug.Log("push score xxxxxxxx: " + result.RawResult);
    }

    public void GetScore()
    {
        FB.API("/app/scores?fields=score,user.limit(30)", HttpMethod.GET, this.GetScoreCallback);
    }

    private void GetScoreCallback(IResult result)
    {
        // Each item is cast as a dictionary holding a score and a nested user dictionary with a
        // name.
        scoreList = Util.DeserializeScores(result.RawResult);
        foreach (var item in scoreList)
        {
            Dictionary<string, object> d = (Dictionary<string, object>)item;
            Dictionary<string, object> user = (Dictionary<string, object>)d["user"];
            // For example, entries (A, 40) and (B, 12) add {"A": 40, "B": 12}. Keys from earlier
            // calls stay, because the dictionary is never cleared.
            scoreListrReturn[user["name"].ToString()] = System.Convert.ToInt32(d["score"]);
        }
    }

    #endregion
}
