using UnityEngine;

/// <summary>
/// The in-game HUD.
/// </summary>
public class GUIINGAME : MonoBehaviour
{
    public static GUIINGAME ins;
    public int countTotalEnemy;

    void Awake()
    {
        ins = this;
    }
}
