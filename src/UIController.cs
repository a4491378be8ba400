using UnityEngine;

/// <summary>
/// Switches between the menus, the loading screen and the match, and gives each screen the
/// current mode's sprites.
/// </summary>
public class UIController : MonoBehaviour
{
    public static UIController ins;
    public Sprite spBackgroundNormal, spBackgroundAdvance, spProjectNormal, spProjectAdvance;
    public GameObject objLoading, objMainPlay, objGUIInGame;

    void Awake()
    {
        ins = this;
    }

    public Sprite getSpritesBackground()
    {
        return GameSave.gameMode ? spBackgroundAdvance : spBackgroundNormal;
    }

    public Sprite getSpritesProject()
    {
        return GameSave.gameMode ? spProjectAdvance : spProjectNormal;
    }

    public void NavigateLoadingFake(bool isShow)
    {
        objLoading.SetActive(isShow);
    }

    public void openMainPlay()
    {
        objLoading.SetActive(false);
        objGUIInGame.SetActive(true);
        objMainPlay.SetActive(true);
    }

    public void doneTutSetName()
    {
        GameSave.WritePlayerPrefebsString("DONE_TUT_SETNAME", "YES");
    }
}
