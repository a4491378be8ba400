/*
 * Switches the mission screen between a daily tab (id 0) and a game tab (id 1), swapping button
 * sprites and panels. Each tab either restores saved progress or loads achievements, depending on
 * GameSave.isClickRestore. The error panel and refresh button are hidden when a connection is
 * reported; when offline, OnEnable leaves them as they were.
 */
using UnityEngine;
using UnityEngine.UI;
public class MissionController : MonoBehaviour
{
    public Image imgBtnDaily, imgBtnGame;
    public Sprite onClick, offClick;
    public GameObject objDaily, objGame;
    public Text txtDeadLine;

    //controller error
    public GameObject btnRefresh;
    public GameObject objError;
    public DailyMission dailyMission;
    public TrophyMissionController trophyMission;

    void OnEnable()
    {
        select(0);
        if(checkConnection())
        {
            onError(false);
        }
    }

    void onError(bool check)
    {
        btnRefresh.SetActive(check);
        objError.SetActive(check);
    }

    /// <summary>
    /// Only NetworkReachability.NotReachable counts as offline; carrier or local-network
    /// reachability returns true.
    /// </summary>
    private bool checkConnection()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Does nothing while offline; when online it hides the error objects, resets the missions and
    /// reloads the daily list.
    /// </summary>
    public void btnReset()
    {
        if (checkConnection())
        {
            onError(false);
            GameSave.resetNewMission();
            dailyMission.loadArchie();
        }
    }
    /// <summary>
    /// Ids other than 0 and 1 change nothing. The game tab hides the error objects without checking
    /// the connection.
    /// </summary>
    public void select(int id)
    {
        if(id == 0)
        {
            imgBtnDaily.sprite = onClick;
            imgBtnGame.sprite = offClick;
            objDaily.SetActive(true);
            objGame.SetActive(false);
            if (GameSave.isClickRestore)
            {
                dailyMission.restore();
                dailyMission.clearMission();
            }
            else
            {
                dailyMission.loadArchie();
            }
        }
        if(id == 1)
        {
            imgBtnDaily.sprite = offClick;
            imgBtnGame.sprite = onClick;
            objDaily.SetActive(false);
            objGame.SetActive(true);
            if (GameSave.isClickRestore)
            {
                trophyMission.getDataFromServer();
                trophyMission.checkClearMission();
            }
            else
            {
                trophyMission.loadArchie();
            }
            onError(false);
        }
    }
}
