/*
 * Runs the level-select screen shown before a match. OnEnable picks the normal or advanced scroll
 * list, unlocks entries up to the saved level, and places the list so Update can animate it toward
 * the level about to be played. When the animation ends, load stores the chosen level and hands
 * over to the ready panel. A 3 s coroutine forces the same hand-over if nothing else did, except
 * at max level, where the player scrolls freely, picks through saveNumLevel and confirms with a
 * double tap on pauseMove.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class PlayController : MonoBehaviour {
    public List<string> listEnemy = new List<string>();
    public GameObject objBack;
    public string namePath = "Level_Icon/Level_Icon_";
    public Image imgEnemy;
    public GameObject objLoading;
    public UIPanel panel;
    public int levelSave;
    public ReadyController objReady;
    public List<SelectLevelUI> listSelectNormal = new List<SelectLevelUI>();
    public List<SelectLevelUI> listSelectAdvance = new List<SelectLevelUI>();
    public RectTransform rectTrans;
    public ScrollRect scrollRect;

    public RectTransform rectNormal;
    public RectTransform rectAdvance;

    public ScrollRect scrollNormal;
    public ScrollRect scrollAdvance;

    /// <summary>
    /// lv is the saved level for the current mode; lvSave is the level that controlLevel writes
    /// back.
    /// </summary>
    private int lv;
    private int lvSave;
    private bool isRunInscrease = false;
    private bool isRunDecrease = false;
    /// <summary>
    /// yStart is the animated list position and yEnd is its target. Level n sits at y = 240 + (n -
    /// 1) * 400, so level 3 is at 1040.
    /// </summary>
    private float yStart = 0f;
    private float yEnd = 0f;
    /// <summary>
    /// Set once an animation has scheduled load, so Update schedules it only once; load and
    /// checkPassSelectLevel clear it.
    /// </summary>
    private bool isRun = false;
    /// <summary>
    /// While this is true, load does nothing; back sets it, and so does each tap in max-level mode.
    /// </summary>
    private bool isPause = false;
    private float yLimid = 0f;
    private float yLimid2 = 240f;
    private bool isClick = false;
    private string nameClick = string.Empty;
    public float lastClickTime = 0f;
    /// <summary>
    /// Two pauseMove calls closer together than this many seconds count as a double tap.
    /// </summary>
    private float catchTime = 0.25f;

    public string path = string.Empty;
    public Image imgHero, imgHeroReady;
    public void OnEnable()
    {
        GameSave.isSelectLevelOk = false;
        StartCoroutine(checkPassSelectLevel(3f));
        isPause = false;
        // The back button shows only after ReadyController.doneStepPlay has stored "YES" for the
        // play tutorial.
        objBack.SetActive(GameSave.ReadPlayerPrefebsString("DONE_TUT_PLAY").Equals("YES"));
        int currentTypeHero = 0;
        // A stored SSJ value of 0 is shown with the sprite for 1, as in "SSJ_<type>/SSJ1".
        if (GameSave.getCurrentSSJ() == 0)
        {
            currentTypeHero = 1;
        }
        else
        {
            currentTypeHero = GameSave.getCurrentSSJ();
        }
        string nameType = "SSJ_" + GameSave.getTypeHero();
        Sprite s = Resources.Load<Sprite>(nameType + "/SSJ"+currentTypeHero);
        imgHero.sprite = s;
        imgHeroReady.sprite = s;

        isClick = false;

        imgBackgroundMode.sprite = UIController.ins.getSpritesBackground();
        imgProject.sprite = UIController.ins.getSpritesProject();

        if(!GameSave.gameMode)
        {
            lv = GameSave.getLevelPlayNormal();
            scrollNormal.gameObject.SetActive(true);
            scrollAdvance.gameObject.SetActive(false);

            scrollRect = scrollNormal;
            rectTrans = rectNormal;
            for (int i = 0; i < listSelectNormal.Count; i++)
            {
                // Entries with an id up to lv are shown. None are hidden here, and every entry
                // receives lv through readData.
                if (listSelectNormal[i].id <= lv)
                {
                    listSelectNormal[i].gameObject.SetActive(true);
                }
                listSelectNormal[i].readData(lv);

            }
        }
        else
        {
            lv = GameSave.getLevelPlayAdvance();
            scrollNormal.gameObject.SetActive(false);
            scrollAdvance.gameObject.SetActive(true);

            scrollRect = scrollAdvance;
            rectTrans = rectAdvance;
            for (int i = 0; i < listSelectAdvance.Count; i++)
            {
                if (listSelectAdvance[i].id <= lv)
                {
                    listSelectAdvance[i].gameObject.SetActive(true);
                }
                listSelectAdvance[i].readData(lv);

            }
        }



        if (GameSave.isMaxLevel())
        {
            lv = DEFINE.LEVELMAX;
            int currenLevel = GameSave.ReadPlayerPrefebsInt("LV_SELECT_MAXLV");
            // Restores the list to the level last chosen at max level, using the same 240 + (n -
            // 1) * 400 spacing. yEnd equals yStart, so no animation runs.
            rectTrans.localPosition = new Vector2(0f, 240 + ((currenLevel - 1) * 400));
            yStart = rectTrans.localPosition.y;
            yEnd = yStart;
            scrollRect.vertical = true;
        }
        else
        {
            string status = GameSave.resultGame;
            if (status.Equals("WIN"))
            {
                if (lv == 1)
                {
                    rectTrans.localPosition = new Vector2(rectTrans.localPosition.x, 240f);
                    lvSave = 1;
                    yStart = 240f;
                    yEnd = 240f;
                    Invoke("load", 1f);
                }
                else if (lv > 1)
                {
                    // A win at level 4 starts at 1040 (level 3) and scrolls up 400 units at 300
                    // per second to 1440, about 1.3 s. load then runs 1 s later.
                    rectTrans.localPosition = new Vector2(0f, 240 + ((lv - 2) * 400));
                    yStart = rectTrans.localPosition.y;
                    yEnd = 240 + ((lv - 1) * 400);
                    lvSave = lv;
                    Invoke("delayRun", 1f);
                }
            }
            if (status.Equals("LOSE"))
            {
                if (lv == 0)
                {
                    rectTrans.transform.localPosition = new Vector2(rectTrans.transform.localPosition.x, 240f);
                    yStart = 240f;
                    lvSave = 1;
                    yEnd = 240f;
                    Invoke("load", 1f);
                }
                if (lv == 1)
                {
                    // A loss at level 1 starts at 640 and scrolls down to 240.
                    rectTrans.transform.localPosition = new Vector2(rectTrans.transform.localPosition.x, 240 + ((lv) * 400));
                    yStart = 640f;
                    lvSave = 1;
                    yEnd = 240;
                    Invoke("delayRun2", 1f);
                }
                if (lv > 1)
                {
                    // A loss at level 3 starts at 1440, one step above level 3. With NOTDOWNLEVEL
                    // set to 1 it stays there; otherwise it scrolls down at 200 per second to
                    // 1040.
                    rectTrans.localPosition = new Vector2(0f, 240 + ((lv) * 400));
                    yStart = rectTrans.localPosition.y;
                    int notDown = GameSave.ReadPlayerPrefebsInt("NOTDOWNLEVEL");
                    if(notDown == 1)
                    {
                        yEnd = yStart;
                        lvSave = lv;
                        Invoke("load", 1f);
                    }
                    else
                    {
                        yEnd = 240 + ((lv - 1) * 400);
                        lvSave = lv;
                        Invoke("delayRun2", 1f);
                    }
                }
            }
        }        
    }
    public void pauseMove()
    {
        // Outside max level a tap does nothing. Each tap stops any animation and blocks load. A
        // tap within catchTime of the previous one unblocks load and schedules it 1 s later. The
        // first tap also turns on clamping in Update.
        if (GameSave.isMaxLevel())
        {
            isRunDecrease = false;
            isRunInscrease = false;
            isPause = true;
            if (isClick == false)
            {
                isClick = true;
            }

            if (Time.time - lastClickTime < catchTime)
            {
                isPause = false;
                Invoke("load", 1f);
            }
            lastClickTime = Time.time;
        }
    }
    private IEnumerator returnClick()
    {
        yield return new WaitForSeconds(.25f);
        isClick = false;
    }
    private void delayRun()
    {
        isRunInscrease = true;
    }
    private void delayRun2()
    {
        isRunDecrease = true;
    }
    private float _y = 0f;
    void Update()
    {
        // Once clamping is on, the list cannot be dragged above the highest unlocked level or
        // below level 1 at 240. For example, with lv 3, positions stay within 240 to 1040.
        if(isClick)
        {
            if (!GameSave.isMaxLevel())
            {
                yLimid = 240 + (lv - 1) * 400;
            }
            else
            {
                yLimid = 240 + (DEFINE.LEVELMAX - 1) * 400;
            }

            _y = rectTrans.transform.localPosition.y;
            _y = _y > yLimid ? yLimid : _y;
            _y = _y < 240f ? 240f : _y;
            rectTrans.transform.localPosition = new Vector2(rectTrans.transform.localPosition.x, _y);
        }


        if (isRunInscrease)
        {
            
            if (yStart < yEnd)
            {
                yStart += Time.deltaTime * 300;
                rectTrans.localPosition = new Vector2(0f, yStart);
            }
            else
            {
                isRunInscrease = false;
                if(!isRun)
                {
                    isRun = true;
                    Invoke("load", 1f);
                }
            }
        }
        if (isRunDecrease)
        {
            if (yStart > yEnd)
            {
                yStart -= Time.deltaTime * 200;
                rectTrans.localPosition = new Vector2(0f, yStart);
            }
            else
            {
                isRunDecrease = false;
                if (!isRun)
                {
                    isRun = true;
                    Invoke("load", 1f);
                }
            }
        }
    }
    void controlLevel()
    {
        // In normal mode the chosen lvSave becomes levelSelect; in advanced mode levelSelect is
        // read back from the stored advanced level.
        if (!GameSave.gameMode)
        {
            GameSave.levelSelect = lvSave;
        }
        else
        {
            GameSave.levelSelect = GameSave.getLevelPlayAdvance();
        }
        // At max level the played-level values are left unchanged; only the last chosen level is
        // kept for the next OnEnable.
        if (!GameSave.isMaxLevel())
        {
            if (!GameSave.gameMode)
            {
                GameSave.setLevelPlayNormal(lvSave);
            }
            else
            {
                GameSave.setLevelPlayAdvance(lvSave);
            }   
        }
        else
        {
            GameSave.WritePlayerPrefebsInt("LV_SELECT_MAXLV", lvSave);
        }
    }
    public Image imgProject, imgBackgroundMode;
    private IEnumerator checkPassSelectLevel(float times)
    {
        yield return new WaitForSeconds(times);
        
        // Fires 3 s after enabling unless a level was already selected. Unlike load, it ignores
        // isPause.
        if (!GameSave.isSelectLevelOk && !GameSave.isMaxLevel())
        {
            GameSave.isSelectLevelOk = true;
            isRun = false;
            controlLevel();
            GameSave.isSelectLevelOk = true;
            objReady.gameObject.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }
    public void saveNumLevel(int id)
    {
        if (GameSave.isMaxLevel())
        {
            lvSave = id;
        }
    }
    /// <summary>
    /// Called through Invoke after an animation, a double tap or OnEnable. It is skipped while
    /// paused, and it enables the ready panel before disabling this object.
    /// </summary>
    private void load()
    {
        if(!isPause)
        {
            isRun = false;
            controlLevel();
            GameSave.isSelectLevelOk = true;
            objReady.gameObject.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }

    public void play()
    {
        panel.alpha = 0f;
        this.gameObject.SetActive(false);
        objLoading.SetActive(true);
    }
    public void back()
    {
        isPause = true;
    }
    public void resetRun()
    {
        isPause = false;
    }
}
