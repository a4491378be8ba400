/*
 * Fills the profile panel from saved data: the hero sprite for the current SSJ form (form 0 is
 * shown as 1), stored counts for wins, losses, achievements and kills, gold, and the player's HP,
 * KI and damage. The level line reads "LEVEL MAX" at max level and the normal-mode level
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
public class ProfileController : MonoBehaviour {
    public Text txtSSJ, txtHP, txtKi, txtGold, txtWin, txtLose, txtArchie, txtKill, txtExp, txtDamage;
    public Text txtLevelPlay;
    public Image imgHero;

    private string namePath = "SSJ/";

    private void OnEnable()
    {
        int currentTypeHero = 0;
        if (GameSave.getCurrentSSJ() == 0)
        {
            currentTypeHero = 1;
        }
        else
        {
            currentTypeHero = GameSave.getCurrentSSJ();
        }
        string nameType = "SSJ_" + GameSave.getTypeHero();
        Sprite s = Resources.Load<Sprite>(nameType + "/SSJ" + currentTypeHero);
        imgHero.sprite = s;
        Player _p = GameSave.getPlayer();
        txtSSJ.text = "SSJ " + GameSave.getCurrentSSJ();
        txtGold.text = "Gold " + GameSave.getGold();
        txtWin.text = "Win " + GameSave.ReadPlayerPrefebsInt("WIN");
        txtLose.text = "Lose " + GameSave.ReadPlayerPrefebsInt("LOSE");
        txtArchie.text = "Archie " + GameSave.ReadPlayerPrefebsInt("ARCHIVEMENT");
        txtKill.text = "Kill " + GameSave.ReadPlayerPrefebsInt("KILL");
        txtExp.text = "Level Play " + GameSave.getLevelPlayNormal();
        txtHP.text = "HP " + _p.hp;
        txtKi.text = "KI " + _p.mana;
        // Shows damage times level divided by 3, rounded; damage 10 at level 4 gives 40 / 3, shown
        // as 13.
        txtDamage.text = "DAMAGE " + Mathf.RoundToInt(_p.damage * _p.level/3);

        if(GameSave.isMaxLevel())
        {
            txtLevelPlay.text = "LEVEL MAX";
        }
        else
        {
            txtLevelPlay.text = "LEVEL PLAY " + GameSave.getLevelPlayNormal();
        }
    }
}
