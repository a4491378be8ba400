/*
 * Opens one of three dialog objects on request, reached through the static ins set in Awake; the
 * free-coin dialog also adds coinFree, 100 by default, to the stored gold on each call.
 */
using UnityEngine;

/// <summary>
/// Shows the game's dialogs.
/// </summary>
public class DialogController : MonoBehaviour
{
    public static DialogController ins;
    public GameObject objFreeCoin, objThankyouRate, objSetNameSuccess;
    public int coinFree = 100;

    void Awake()
    {
        ins = this;
    }

    public void showDialogFreeCoin()
    {
        objFreeCoin.SetActive(true);
        GameSave.WritePlayerPrefebsInt("GOLD", GameSave.getGold() + coinFree);
    }

    public void showDialogThankyouRate()
    {
        objThankyouRate.SetActive(true);
    }

    public void showDialogSetNameSuccess()
    {
        objSetNameSuccess.SetActive(true);
    }
}
