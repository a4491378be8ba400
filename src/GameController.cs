/*
 * Builds a match from the level text file chosen by GameSave.levelSelect and gameMode. OnEnable
 * resets the per-match GameSave state, parses the file into parallel name and level lists, spawns
 * the hero, and starts coroutines that create every enemy hidden and then activate the first one
 * or two after 0.1 s. destroy and destroyNow remove the hero, the active enemies and the preloaded
 * objects, with or without a 0.15 s delay, and empty the name lists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;

public class GameController : MonoBehaviour
{
    public int numLevel = 0;
    public List<string> listEnemy = new List<string>();
    public List<int> listLevel = new List<int>();
    public List<GameObject> listEnemyPreLoad = new List<GameObject>();
    public string namePath = "SSJ/";
    public GameObject hero;
    public GameObject enemy;
    public GameObject enemy1;
    public GameObject pintInstanceEnemy;
    public static GameController instance = null;
    public static bool isStartGame;
    public Transform _cam;

    public void Awake()
    {
        instance = this;
    }
    void OnEnable()
    {
        GameSave.numSSJ = 0;

        GameSave.isFlag = false;
        GameSave.checkSSJRecall = true;

        GameSave.numClickSSJRecal = 0;

        GameSave.isWatchVideoOKPeace = true;
        GameSave.isWatchVideoOKArmor = true;

        GameSave.totalGoldEarn = 0;

        GameController.isStartGame = false;

        GameSave.pauseGame = false;
        GameSave.endGame = false;
        string levelPath;
        // gameMode false reads from "Level/" and true reads from "Level2/"; both use levelSelect
        // as the file name, so level 5 in the second mode loads "Level2/5".
        if(!GameSave.gameMode)
        {
            numLevel = GameSave.levelSelect;
            levelPath = "Level/" + numLevel.ToString();
        }
        else
        {
            numLevel = GameSave.levelSelect;
            levelPath = "Level2/" + numLevel.ToString();
        }
        
        TextAsset resourceData = Resources.Load(levelPath) as TextAsset;
        string stringData = resourceData.text;

        // The file holds "name:level" entries joined by '-'. For example, "A:3-B:5-" gives
        // listEnemy [A, B] and listLevel [3, 5], and the empty piece after the trailing '-' is
        // skipped. Entries are appended without clearing, and int.Parse throws if the part after
        // ':' is not a whole number.
        string[] parser = stringData.Split(new char[] { '-' });
        for (int i = 0; i < parser.Length; i++)
        {
            if (parser[i] != null && parser[i] != string.Empty)
            {
                string[] child = parser[i].Split(new char[] { ':' });
                listEnemy.Add(child[0]);
                listLevel.Add(int.Parse(child[1]));
                
            }
        }

        // The argument only reserves capacity; the list starts empty and loadEnemy appends to it.
        listEnemyPreLoad = new List<GameObject>(listEnemy.Count);
        StartCoroutine(loadAllGame());
        loadHero();
        StartCoroutine(delayStart());
    }
    private IEnumerator delayStart()
    {
        yield return new WaitForSeconds(.5f);
        // countTotalEnemy becomes the number of parsed entries, set half a second after enabling.
        GUIINGAME.ins.countTotalEnemy = listLevel.Count;
    }
    private IEnumerator loadAllGame()
    {
        yield return new WaitForSeconds(0f);
        for (int i = 0; i < listEnemy.Count; i++)
        {
            StartCoroutine(loadEnemy(i, listLevel[i], 0f));
        }

        // After this wait, index 0 must already be in listEnemyPreLoad, and index 1 too in the
        // second mode. So the level file needs at least one entry, or two when gameMode is set.
        yield return new WaitForSeconds(0.1f);
        listEnemyPreLoad[0].SetActive(true);
        listEnemyPreLoad[0].transform.position = new Vector2(4f, -2f);
        enemy = listEnemyPreLoad[0];

        if(GameSave.gameMode)
        {
            listEnemyPreLoad[1].SetActive(true);
            listEnemyPreLoad[1].transform.position = new Vector2(6f, 2f);
            enemy1 = listEnemyPreLoad[1];
        }
    }
    private void loadEnemy()
    {
    }
    /// <summary>
    /// Repeats the activation step of loadAllGame for the first one or two preloaded enemies, at
    /// the same spawn points.
    /// </summary>
    public void loadEnemyWithIndex()
    {
        listEnemyPreLoad[0].SetActive(true);
        listEnemyPreLoad[0].transform.position = new Vector2(4f, -2f);
        enemy = listEnemyPreLoad[0];

        if(GameSave.gameMode)
        {
            listEnemyPreLoad[1].SetActive(true);
            listEnemyPreLoad[1].transform.position = new Vector2(6f, 2f);
            enemy1 = listEnemyPreLoad[1];
        }
    }
    /// <summary>
    /// Loads the prefab at namePath + name, for example "SSJ/A", stores its level and list index on
    /// its Enemy component, and keeps it inactive until it is chosen.
    /// </summary>
    private IEnumerator loadEnemy(int index, int numLv, float times)
    {
        yield return new WaitForSeconds(times);
        string _nameObj = namePath + listEnemy[index];
        GameObject _obj = Instantiate(Resources.Load<GameObject>(_nameObj), pintInstanceEnemy.transform.position, Quaternion.identity);
        _obj.transform.position = pintInstanceEnemy.transform.position;
        _obj.name = listEnemy[index];
        _obj.GetComponent<Enemy>().level = numLv;
        _obj.GetComponent<Enemy>().index = index;
        _obj.SetActive(false);
        listEnemyPreLoad.Add(_obj);

        
    }
    public void loadHero()
    {
        string _nameObj = namePath + GameSave.getTypeHero();
        GameObject _obj = Instantiate(Resources.Load<GameObject>(_nameObj), pintInstanceEnemy.transform.position, Quaternion.identity);
        this.hero = _obj;
        _obj.transform.position = new Vector2(-7f, -0.5f);
        _obj.name = GameSave.getTypeHero();
    }
    /// <summary>
    /// Each Destroy here is deferred by 0.15 s; destroyNow performs the same teardown immediately.
    /// </summary>
    public void destroy()
    {
        reset();
        Destroy(hero, 0.15f);
        Destroy(enemy, 0.15f);
        if(GameSave.gameMode)
        {
            Destroy(enemy1, 0.15f);
        }
        foreach (GameObject _obj in listEnemyPreLoad)
        {
            Destroy(_obj, 0.15f);
        }
    }
    public void destroyNow()
    {
        reset();
        Destroy(hero);
        Destroy(enemy);
        if (GameSave.gameMode)
        {
            Destroy(enemy1);
        }
        foreach (GameObject _obj in listEnemyPreLoad)
        {
            Destroy(_obj);
        }
    }
    /// <summary>
    /// Clears only numLevel and the name and level lists; listEnemyPreLoad is replaced on the next
    /// OnEnable.
    /// </summary>
    public void reset()
    {
        numLevel = 0;
        listEnemy.Clear();
        listLevel.Clear();
    }
}
