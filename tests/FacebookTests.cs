/*
 * Checks the Facebook login, sharing, screenshot and score flows of the game. Most facts first
 * pick the login result by setting FB.NextLoginError or FB.NextLoginCancelled, then drive the
 * scene with Do steps. They then read which dialogs are on, menu texts and sprites, GameSave
 * fields, or the captured console output.
 */
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 11-14: Facebook login, sharing, the screenshot and scores.
/// </summary>
public class FacebookTests : SceneTest
{
    [Fact]
    public void LoginShowsThePlayerAndTheAskedDialog()
    {
        Do("FB setNameClick backup");
        Assert.True(FB.IsInitialized);
        Assert.True(On("LoggedOut"));
        Do("FB FBlogin", "wait 26");
        Assert.True(On("LoggedIn"));
        Assert.False(On("MenuLoggedOut"));
        Assert.Equal("Player One", Text("MenuUsername"));
        Assert.Equal("picture of Player One", Sprite("Avatar"));
        Assert.True(On("objLoginDialog"));
        // This is checked after the 26-second wait, past the 25-second try-again limit, so a
        // successful login must not leave that countdown running.
        Assert.False(On("tryAgainDialog"));
        Assert.True(GameSave.isLoginFacebook);
        Assert.Equal("1001", GameSave.facebookID);
        // The logged-in menu must be off right after Restart and must be on within 0.1 seconds.
        Restart();
        Assert.False(On("MenuLoggedIn"));
        Do("wait 0.1");
        Assert.True(On("MenuLoggedIn"));
        Assert.Equal("Player One", Text("Username"));
    }

    [Fact]
    public void ALoginErrorShowsTheFailedDialog()
    {
        // The error is set before the FBlogin step so that this login fails; the player must stay
        // logged out and no login dialog must open.
        FB.NextLoginError = "refused";
        Do("FB setNameClick restore", "FB FBlogin");
        Assert.True(On("loginFailedDialog"));
        Assert.True(On("LoggedOut"));
        Assert.False(On("objLoginDialog2"));
        Assert.False(GameSave.isLoginFacebook);
    }

    [Fact]
    public void NoLoginWithin25SecondsShowsTryAgainUnlessStopped()
    {
        FB.NextLoginCancelled = true;
        // When stopCouroutin follows the cancelled login, the try-again dialog must stay off even
        // after 26 seconds.
        Do("FB FBlogin", "FB stopCouroutin", "wait 26");
        Assert.False(On("tryAgainDialog"));
        FB.NextLoginCancelled = true;
        // The two waits total 25.1 seconds, so the try-again dialog must appear after 24.5 seconds
        // and by 25.1, and the login dialog opened here must close.
        Do("objLoginDialog SetActive true", "FB FBlogin", "wait 24.5");
        Assert.False(On("tryAgainDialog"));
        Do("wait 0.6");
        Assert.True(On("tryAgainDialog"));
        Assert.False(On("objLoginDialog"));
    }

    [Fact]
    public void SharingRequestsReachTheSdkAndCallBack()
    {
        Do("FB FBlogin", "FB Share", "FB ShareWithFriends", "FB Invite", "FB LiekPage");
        string log = output.ToString();
        Assert.Contains("FB share link https://play.google.com/store/apps/details?id=", log);
        Assert.Contains("FB app request \"Come on baby\" to app_users", log);
        Assert.Contains("Share success", log);
        Assert.Contains("FB app invite https://fb.me/YOUR_APP_LINK_ID", log);
        Assert.Contains("FB GET /me/likes/YOUR_PAGE_ID", log);
    }

    [Fact]
    public void TakeScreenWritesAPngOfTheFrame()
    {
        Do("FB TakeScreen");
        // The path comes from the line that the stub's Application.OpenURL logs; Substring(8)
        // skips the eight characters of "OpenURL ".
        string file = output.ToString().Split('\n').First(l => l.StartsWith("OpenURL ")).Substring(8);
        // 1280x720 is the fixed size of the stub's Screen.
        Assert.Matches(@"/screen_1280x720_[-_0-9]+\.png$", file);
        byte[] png = File.ReadAllBytes(file);
        File.Delete(file);
        // Only the first four bytes, the start of the PNG signature, are compared.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
    }

    [Fact]
    public void PostedScoresAreListedUnderFriendListAndInFBManager()
    {
        Do("FB FBlogin", "FB SetScore", "FB GetScore", "FBManager GetScore", "FBManager GetScore");
        // The score row is named by the player's id, 1001, the same id the login test expects in
        // GameSave.facebookID.
        Transform row = Scene.Find("FriendList").transform.Find("1001");
        Assert.Equal("Player One", row.GetComponent<UnityEngine.UI.Text>().text);
        Assert.InRange(FBManager.Instance.scoreListrReturn["Player One"], 1, 99);
    }
}
