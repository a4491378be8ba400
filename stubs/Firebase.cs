// Stand-in for Firebase Analytics, which can't be had here: an event is printed, not sent.
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            UnityEngine.Debug.Log("Analytics event " + name);
        }
    }
}
