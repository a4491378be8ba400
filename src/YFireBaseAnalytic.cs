using Firebase.Analytics;
using UnityEngine;

/// <summary>
/// Sends the game's analytics events to Firebase.
/// </summary>
public class YFireBaseAnalytic : MonoBehaviour
{
    public static YFireBaseAnalytic THIS;

    void Awake()
    {
        THIS = this;
    }

    public void AnalyticClickrateDialog()
    {
        FirebaseAnalytics.LogEvent("click_rate_dialog");
    }
}
