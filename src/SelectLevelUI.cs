using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry of the level-select map.
/// </summary>
public class SelectLevelUI : MonoBehaviour
{
    public int id;
    public Text txtLevel;

    /// <summary>
    /// Levels below lv are passed, lv is the current one and the levels above it are locked.
    /// </summary>
    public void readData(int lv)
    {
        if (id < lv)
        {
            txtLevel.text = "LEVEL " + id + " PASSED";
        }
        else if (id == lv)
        {
            txtLevel.text = "LEVEL " + id + " CURRENT";
        }
        else
        {
            txtLevel.text = "LEVEL " + id + " LOCKED";
        }
    }
}
