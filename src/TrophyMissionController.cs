using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The trophies tab: each counter against its goal. The number reached is stored as ARCHIVEMENT.
/// </summary>
public class TrophyMissionController : MonoBehaviour
{
    public List<Text> listTxt = new List<Text>();

    public void loadArchie()
    {
        GameSave.WritePlayerPrefebsInt("ARCHIVEMENT", DailyMission.showMissions("Mission/Trophy", null, listTxt));
    }

    public void getDataFromServer()
    {
        // The restored counters are already in prefs; the rows are rebuilt from them.
        loadArchie();
    }

    public void checkClearMission()
    {
        GameSave.isClickRestore = false;
    }
}
