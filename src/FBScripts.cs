/*
 * Drives the Facebook UI on two screens, in game and in the menu, by mirroring the login state
 * onto paired objects and filling in name, avatar and score rows. Awake starts SDK init through
 * FBManager and draws the menus at once, and SetInit redraws them after init. FBlogin asks for
 * public_profile and arms a 25-second timeout that success cancels through loginDone. Profile
 * fields that have not arrived yet are polled every frame, and the menus are redrawn once
 * FBManager fills them. The other buttons forward to FBManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;


public class FBScripts : MonoBehaviour
{

    /// <summary>
    /// Every widget has an in-game and a menu copy, and DealWithFBMenus toggles each pair together.
    /// </summary>
    public GameObject UIFBisLoggedIn; //in game
    public GameObject UIFBisLoggedIn_2; //menu
    public GameObject UIFBisLoggedOut; //in game
    public GameObject UIFBisLoggedOut_2;//menu
    public GameObject UIFBUsername; //in game
    public GameObject UIFBUsername_2;//menu
    public GameObject UIFBAvatar; //in game
    public GameObject UIFBAvatar_2;//menu

    /// <summary>
    /// Set through setNameClick before login; AuthCallback compares it with "backup" and "restore"
    /// to pick which dialog opens.
    /// </summary>
    public string nameClick;
    [SerializeField]
    public GameObject child;

    [SerializeField]
    public GameObject loading;
    [SerializeField]
    GameObject loginSuccessDialog;
    [SerializeField]
    GameObject loginFailedDialog;
    [SerializeField]
    GameObject objLoginDialog;
    [SerializeField]
    GameObject objLoginDialog2;
    [SerializeField]
    GameObject tryAgainDialog;
    [SerializeField]
    GameObject obj2;
    /// <summary>
    /// Written by AuthCallback and delayLogin, and read by checkTimeOut after its wait.
    /// </summary>
    bool loginDone;

    public void setNameClick(string _name)
    {
        nameClick = _name;
    }

    void Awake()
    {
        FBManager.Instance.InitFB(SetInit);
        // If Init is still pending, FB.IsLoggedIn is false here, so the menus start in the
        // logged-out state until SetInit refreshes them.
        DealWithFBMenus(FB.IsLoggedIn);
    }

    IEnumerator checkTimeOut()
    {
        yield return new WaitForSeconds(25f);
        // The retry dialog appears only if no successful login has been recorded within 25
        // seconds.
        if (!loginDone)
        {
            StopCoroutine(delayLogin());
            objLoginDialog.SetActive(false);
            tryAgainDialog.SetActive(true);
        }
    }

    public void stopCouroutin()
    {
        // This works only because FBlogin starts checkTimeOut by its string name. A coroutine
        // started from an IEnumerator cannot be stopped by name.
        StopCoroutine("checkTimeOut");
    }

    IEnumerator delayLogin()
    {
        Debug.Log("Start delay");
        // A zero-second wait still yields, so the check runs on a later frame, after
        // LogInWithReadPermissions has returned.
        yield return new WaitForSeconds(0f);
        loginDone = FB.IsLoggedIn;

    }
    private void SetInit()
    {
        Debug.Log("FB init done !");
        if (FB.IsLoggedIn)
        {
            Debug.Log("FB is Loggin In");
        }
        else
        {
        }
        DealWithFBMenus(FB.IsLoggedIn);
    }

    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    #region Login_Login
    public void FBlogin()
    {
        List<string> permissions = new List<string>();
        permissions.Add("public_profile");
        // AuthCallback runs when the SDK login flow finishes.
        FB.LogInWithReadPermissions(permissions, AuthCallback);
        StartCoroutine(delayLogin());
        // Started by name so that stopCouroutin can stop it.
        StartCoroutine("checkTimeOut");
    }



    private void AuthCallback(IResult result)
    {
        // Only a non-null Error counts as failure. A login that ends without an error but not
        // logged in goes to the else branch below.
        if (result.Error != null)
        {
            Debug.Log(result.Error);
            loginFailedDialog.SetActive(true);
        }
        else
        {
            if (FB.IsLoggedIn)
            {
                loginFailedDialog.SetActive(false);
                tryAgainDialog.SetActive(false);
                loginDone = true;
                // The WaitProfile coroutines read this flag when they redraw the menus.
                FBManager.Instance.isLoggin = true;
                // These requests are asynchronous, so DealWithFBMenus below usually finds the name
                // and avatar null and starts polling for them.
                FBManager.Instance.GetProfile();
                GameSave.isLoginFacebook = true;

                StartCoroutine(getUserID());


                // nameClick must be non-null here, since Equals is called on it. Any other value
                // leaves both dialogs untouched.
                if (nameClick.Equals("backup"))
                {
                    objLoginDialog.SetActive(true);
                }
                if (nameClick.Equals("restore"))
                {
                    objLoginDialog2.SetActive(true);
                }
            }
            else
            {
                GameSave.isLoginFacebook = false;
                Debug.Log("FB Login failed");
            }
            // Runs on both branches of the no-error case, but not after an error.
            DealWithFBMenus(FB.IsLoggedIn);
        }

    }

    IEnumerator getUserID()
    {

        yield return new WaitForSeconds(0f);
        if (FB.IsLoggedIn)
        {
            // Reads the user id from the SDK's current access token one yield after login.
            Debug.Log("idddddddddd: " + AccessToken.CurrentAccessToken.UserId);
        }
    }
    #endregion
    #region Login_methods
    private void DealWithFBMenus(bool isLoggedIn)
    {
        if (isLoggedIn)
        {
            UIFBisLoggedIn.SetActive(true);
            UIFBisLoggedIn_2.SetActive(true);
            UIFBisLoggedOut.SetActive(false);
            UIFBisLoggedOut_2.SetActive(false);
            // The name and avatar are checked separately, so either one can appear first while the
            // other is still polled.
            if (FBManager.Instance.profileName != null)
            {
                //get Name from FBManager
                Text UserName = UIFBUsername.GetComponent<Text>();
                Text UserName_2 = UIFBUsername_2.GetComponent<Text>();

                UserName.text = "Hi " + FBManager.Instance.profileName;
                UserName_2.text = "Hi " + FBManager.Instance.profileName;

                // These lines overwrite the "Hi " texts set just above, so the shown text is the
                // bare name.
                UIFBUsername.GetComponent<Text>().text = FBManager.Instance.profileName;
                UIFBUsername_2.GetComponent<Text>().text = FBManager.Instance.profileName;
            }
            else
            {
                // Every call that finds the name null starts another polling coroutine.
                StartCoroutine(WaitProfileName());
            }

            if (FBManager.Instance.profileAvatar != null)
            {
                //get Avatar here
                Image Avatar = UIFBAvatar.GetComponent<Image>();
                Image Avatar_2 = UIFBAvatar_2.GetComponent<Image>();

                Avatar.sprite = FBManager.Instance.profileAvatar;
                Avatar_2.sprite = FBManager.Instance.profileAvatar;
            }
            else
            {
                StartCoroutine(WaitProfileAvatar());
            }
        }
        else
        {
            UIFBisLoggedIn.SetActive(false);
            UIFBisLoggedOut.SetActive(true);
            UIFBisLoggedIn_2.SetActive(false);
            UIFBisLoggedOut_2.SetActive(true);
        }
    }

    private void DealWithUserName(IResult result)
    {
        // Updates only the in-game name widget, not the menu copy.
        Text UserName = UIFBUsername.GetComponent<Text>();
        if (result.Error == null)
        {
            UserName.text = result.ResultDictionary["name"].ToString();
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
            // Updates only the in-game avatar and uses the same 128 by 128 bottom-left crop as
            // FBManager.
            Image UserAvatar = UIFBAvatar.GetComponent<Image>();
            UserAvatar.sprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2());
        }
    }

    IEnumerator WaitProfileName()
    {
        // Polls once per frame. If the profile request fails, the loop keeps running until this
        // object is disabled or destroyed.
        while (FBManager.Instance.profileName == null)
        {
            yield return null;
        }
        // Redraws using FBManager's isLoggin flag, not FB.IsLoggedIn.
        DealWithFBMenus(FBManager.Instance.isLoggin);
    }

    IEnumerator WaitProfileAvatar()
    {
        while (FBManager.Instance.profileAvatar == null)
        {
            yield return null;
        }
        DealWithFBMenus(FBManager.Instance.isLoggin);
    }
    #endregion
    public void Share()
    {
        FBManager.Instance.Share();
    }


    public void LiekPage()
    {
        FBManager.Instance.LikePage();

    }

    public void Invite()
    {
        FBManager.Instance.Invite();
    }

    public void ShareWithFriends()
    {
        FBManager.Instance.ShareWithUsers();
    }

    #region GetScore_Social
    public void GetScore()
    {
        // Expects a child named FriendList under the in-game logged-in object.
        Transform FriendList = UIFBisLoggedIn.transform.Find("FriendList");
        foreach (Transform child in FriendList)
        {
            // Destroy takes effect at the end of the frame, and new rows are added only when the
            // asynchronous callback arrives.
            GameObject.Destroy(child.gameObject);
        }
        FB.API("/app/scores?fields=score,user.limit(30)", HttpMethod.GET, this.GetScoreCallback);
    }

    private void GetScoreCallback(IResult result)
    {
        // Each entry is cast as a dictionary whose user dictionary supplies the name and id for
        // one row.
        foreach (object item in Util.DeserializeScores(result.RawResult))
        {
            Dictionary<string, object> user = (Dictionary<string, object>)((Dictionary<string, object>)item)["user"];
            CreateFriend(user["name"].ToString(), user["id"].ToString());
        }
    }
    #endregion
    public void SetScore()
    {
        FBManager.Instance.SetScore();
    }

    #region Screenshot_Screenshot
    public void TakeScreen()
    {
        FBManager.Instance.TakeScreenshot();
    }

    void FriendCallBack(IGraphResult result)
    {
        IDictionary<string, object> friends = result.ResultDictionary;
        // Expects a "data" list whose entries each hold a name and an id.
        List<object> listfriend = (List<object>)friends["data"];

        foreach (object fr in listfriend)
        {

            Dictionary<string, object> friend = (Dictionary<string, object>)fr;
            CreateFriend(friend["name"].ToString(), friend["id"].ToString());
        }
    }

    void CreateFriend(string name, string id)
    {
        // Each row is named by the user id, shows the name as its text, and is placed under
        // FriendList.
        GameObject row = new GameObject(id);
        row.transform.parent = UIFBisLoggedIn.transform.Find("FriendList");
        row.AddComponent<Text>().text = name;
    }
    #endregion
}
