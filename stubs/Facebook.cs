// Stand-in for the Facebook SDK, a sign-in service that can't be had here: only the members that the
// game calls. It answers from its own player (name and id settable) and the scores posted to it; a
// test can make the next login fail with an error or be cancelled. Init completes a frame later and, as
// the SDK does, restores the session of an earlier login, kept in the prefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST
    }

    public interface IResult
    {
        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }

        string RawResult { get; }

        bool Cancelled { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IAppLinkResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    public interface IAppInviteResult : IResult
    {
    }

    internal class Result : IGraphResult, ILoginResult, IAppLinkResult, IAppRequestResult, IShareResult, IAppInviteResult
    {
        public string Error { get; set; }

        public IDictionary<string, object> ResultDictionary { get; set; }

        public string RawResult { get; set; } = "{}";

        public bool Cancelled { get; set; }

        public Texture2D Texture { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; internal set; }
    }

    public static class FB
    {
        public static string PlayerName = "Player One", PlayerId = "1001";
        public static string NextLoginError;
        public static bool NextLoginCancelled;
        private static Dictionary<string, (string name, int score)> scores = new Dictionary<string, (string name, int score)>();

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            Engine.Start(null, Complete(onInitComplete), null);
        }

        private static IEnumerator Complete(InitDelegate onInitComplete)
        {
            yield return null;
            IsInitialized = true;
            if (PlayerPrefs.GetString("FB_SESSION", "") != "")
            {
                AccessToken.CurrentAccessToken = new AccessToken { UserId = PlayerPrefs.GetString("FB_SESSION", "") };
            }
            onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // Unlike the SDK, which opens a login dialog and answers later, this succeeds at once
            // with PlayerId and calls back before returning, unless NextLoginError or
            // NextLoginCancelled was set; both reset after one use.
            Result result = new Result { Error = NextLoginError, Cancelled = NextLoginCancelled };
            if (result.Error == null && !result.Cancelled)
            {
                AccessToken.CurrentAccessToken = new AccessToken { UserId = PlayerId };
                PlayerPrefs.SetString("FB_SESSION", PlayerId);
            }
            NextLoginError = null;
            NextLoginCancelled = false;
            callback(result);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
        {
            Debug.Log("FB " + method + " " + query);
            Result result = new Result();
            if (!IsLoggedIn)
            {
                result.Error = "not logged in";
            }
            else if (query.StartsWith("/me?"))
            {
                result.ResultDictionary = new Dictionary<string, object> { ["id"] = PlayerId, ["name"] = PlayerName };
                result.RawResult = JsonSerializer.Serialize(result.ResultDictionary);
            }
            else if (query.StartsWith("/me/picture"))
            {
                // The picture is a blank 128 by 128 texture named after the player, not the
                // downloaded profile image.
                result.Texture = new Texture2D(128, 128) { name = "picture of " + PlayerName };
            }
            else if (query == "/me/scores" && method == HttpMethod.POST)
            {
                scores[PlayerId] = (PlayerName, int.Parse(formData["score"]));
            }
            else if (query.StartsWith("/app/scores"))
            {
                result.RawResult = JsonSerializer.Serialize(new { data = scores.Select(s => new { score = s.Value.score, user = new { name = s.Value.name, id = s.Key } }) });
            }
            else if (query.StartsWith("/me/likes/"))
            {
                result.RawResult = "{\"data\":[]}";
            }
            callback?.Invoke(result);
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            // Always an empty result, with no app link data.
            callback(new Result());
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("FB share link " + contentURL + " \"" + contentTitle + "\"");
            // Share, app request and invite only log and report an empty result; the SDK shows its
            // dialog first.
            callback?.Invoke(new Result());
        }

        public static void AppRequest(string message, IEnumerable<object> filters = null, FacebookDelegate<IAppRequestResult> callback = null)
        {
            Debug.Log("FB app request \"" + message + "\" to " + string.Join(",", filters));
            callback?.Invoke(new Result());
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                Debug.Log("FB app invite " + appLinkUrl);
                callback?.Invoke(new Result());
            }
        }
    }
}
