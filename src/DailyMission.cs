using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily missions tab. Progress counts from the counters as they stood when the day's
/// missions began (GameSave.resetNewMission).
/// </summary>
public class DailyMission : MonoBehaviour
{
    public List<Text> listTxt = new List<Text>();

    public void loadArchie()
    {
        showMissions("Mission/Daily", "DAILY_", listTxt);
    }

    public void restore()
    {
        // The restored counters are already in prefs; the rows are rebuilt from them.
        loadArchie();
    }

    public void clearMission()
    {
        GameSave.isClickRestore = false;
    }

    /// <summary>
    /// Shows each mission's progress against its goal on its own row and returns how many are
    /// reached. With a startKey, progress counts from the counter stored under startKey + KEY.
    /// </summary>
    public static int showMissions(string path, string startKey, List<Text> rows)
    {
        int reached = 0;
        string[] missions = GameSave.readMissions(path);
        for (int i = 0; i < missions.Length; i++)
        {
            string[] child = missions[i].Split(new char[] { ':' });
            int goal = int.Parse(child[1]);
            int count = GameSave.ReadPlayerPrefebsInt(child[0]);
            if (startKey != null)
            {
                count -= GameSave.ReadPlayerPrefebsInt(startKey + child[0]);
            }
            if (count >= goal)
            {
                reached++;
            }
            rows[i].text = child[0] + " " + System.Math.Min(count, goal) + "/" + goal;
        }
        return reached;
    }
}
