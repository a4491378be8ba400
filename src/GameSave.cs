using UnityEngine;

/// <summary>
/// The game's state: per-match and per-session flags in static fields, and progress kept in
/// PlayerPrefs. An unset string reads "NO" and an unset int reads 0.
/// </summary>
public static class GameSave
{
    public static int numSSJ;
    public static bool isFlag;
    public static bool checkSSJRecall;
    public static int numClickSSJRecal;
    public static bool isWatchVideoOKPeace, isWatchVideoOKArmor;
    public static int totalGoldEarn;
    public static bool pauseGame, endGame;

    // false is the normal mode, true the advance mode.
    public static bool gameMode;
    public static int levelSelect;
    public static bool isSelectLevelOk;

    // "WIN" or "LOSE". It starts as "WIN", so a new player's first visit to the map opens level 1.
    public static string resultGame = "WIN";
    public static string facebookID;
    public static bool isLoginFacebook, isClickRestore;
    public static bool isMusicON = true, isSoundON = true, isVibrateON = true;

    public static string ReadPlayerPrefebsString(string key)
    {
        return PlayerPrefs.GetString(key, "NO");
    }

    public static void WritePlayerPrefebsString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static int ReadPlayerPrefebsInt(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public static void WritePlayerPrefebsInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static int getLevelPlayNormal()
    {
        return PlayerPrefs.GetInt("LEVEL_NORMAL", 1);
    }

    public static void setLevelPlayNormal(int level)
    {
        WritePlayerPrefebsInt("LEVEL_NORMAL", level);
    }

    public static int getLevelPlayAdvance()
    {
        return PlayerPrefs.GetInt("LEVEL_ADVANCE", 1);
    }

    public static void setLevelPlayAdvance(int level)
    {
        WritePlayerPrefebsInt("LEVEL_ADVANCE", level);
    }

    public static bool isMaxLevel()
    {
        return getLevelPlayNormal() >= DEFINE.LEVELMAX;
    }

    /// <summary>
    /// Names the hero's prefab SSJ/type and its sprites SSJ_type/SSJstage.
    /// </summary>
    public static string getTypeHero()
    {
        return PlayerPrefs.GetString("TYPE_HERO", "Kai");
    }

    public static int getCurrentSSJ()
    {
        return ReadPlayerPrefebsInt("SSJ");
    }

    public static Player getPlayer()
    {
        Player p = new Player();
        p.hp = PlayerPrefs.GetInt("HP", 100);
        p.mana = PlayerPrefs.GetInt("KI", 100);
        p.damage = PlayerPrefs.GetInt("DAMAGE", 10);
        p.level = PlayerPrefs.GetInt("LEVEL_HERO", 1);
        return p;
    }

    public static int getGold()
    {
        return ReadPlayerPrefebsInt("GOLD");
    }

    public static void addNumDoneRate(int num)
    {
        WritePlayerPrefebsInt("NUM_RATE", ReadPlayerPrefebsInt("NUM_RATE") + num);
    }

    public static void addPlayMatch(int num)
    {
        WritePlayerPrefebsInt("PLAY_MATCH", ReadPlayerPrefebsInt("PLAY_MATCH") + num);
    }

    /// <summary>
    /// Which play this is: 1 until the first match has been started.
    /// </summary>
    public static int returnPlay()
    {
        return ReadPlayerPrefebsInt("PLAY_MATCH") + 1;
    }

    public static void navigateURL()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fighter");
    }

    /// <summary>
    /// New daily missions count from each counter as it stands now.
    /// </summary>
    public static void resetNewMission()
    {
        foreach (string mission in readMissions("Mission/Daily"))
        {
            string key = mission.Split(new char[] { ':' })[0];
            WritePlayerPrefebsInt("DAILY_" + key, ReadPlayerPrefebsInt(key));
        }
    }

    /// <summary>
    /// The missions of a file in the form "KEY:goal-KEY:goal", one "KEY:goal" each.
    /// </summary>
    public static string[] readMissions(string path)
    {
        TextAsset resourceData = Resources.Load(path) as TextAsset;
        return resourceData.text.Trim().Split(new char[] { '-' });
    }
}
