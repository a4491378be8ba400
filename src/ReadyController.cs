/*
 * Shows the ready screen for the level in GameSave.levelSelect. It plays the run animation and the
 * ready music, reads the enemy names from the same level file GameController parses, and shows the
 * one of four icon layouts that matches the enemy count. After 1 s it may open a play-tutorial
 * step. play counts a match, clears the names and, after a short fake loading screen, opens the
 * main play view through UIController.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class ReadyController : MonoBehaviour
{
    public int numLevel = 0;
    public List<string> listEnemy = new List<string>();
    public string namePath = "Level_Icon/Level_Icon_";
    public Image imgEnemy;
    public GameObject objLoading;
    public RectTransform recTrans;
    public BGMController bgmConroller;
    public Animator animatorPlay;
    public List<Image> list1 = new List<Image>();
    public List<Image> list2 = new List<Image>();
    public List<Image> list3 = new List<Image>();
    public List<Image> list4 = new List<Image>();
    public List<GameObject> listGO = new List<GameObject>();
    public GameObject objTutTrans, objStep3;
    public Image imgBackground, imgBackgroundLoading;
    public Image imgProject;

    private string path = "Level/";

    private void OnEnable()
    {
        imgBackground.sprite = UIController.ins.getSpritesBackground();
        imgBackgroundLoading.sprite = UIController.ins.getSpritesBackground();
        imgProject.sprite = UIController.ins.getSpritesProject();


        animatorPlay.Play("run");
        bgmConroller.runAudioReady();
        Invoke("navigate", 1f);
        numLevel = GameSave.levelSelect;
        TextAsset resourceData;
        if(!GameSave.gameMode)
        { 
            resourceData = Resources.Load(path + numLevel) as TextAsset;
        }
        else
        {
            resourceData = Resources.Load("Level2/" + numLevel) as TextAsset;
        }
        string stringData = resourceData.text;
        // Keeps only the name before ':'; entries are separated by '-' and empty pieces are
        // skipped. Names are appended, so back or play must clear listEnemy before the next
        // OnEnable.
        string[] parser = stringData.Split(new char[] { '-' });
        for (int i = 0; i < parser.Length; i++)
        {
            if (parser[i] != null && parser[i] != string.Empty)
            {
                string[] child = parser[i].Split(new char[] { ':' });
                listEnemy.Add(child[0]);
                
            }
        }



        for(int i = 0; i < listGO.Count; i++)
        {
            // Only the layout at index count - 1 stays active; three enemies, for example, show
            // listGO[2] and fill list3. A count above four fills no layout.
            listGO[i].SetActive(i.Equals(listEnemy.Count-1));

            switch (listEnemy.Count)
            {
                case 1:
                    loadSprites(list1);
                    break;
                case 2:
                    loadSprites(list2);
                    break;
                case 3:
                    loadSprites(list3);
                    break;
                case 4:
                    loadSprites(list4);
                    break;
            }
        }
    }
    private void navigate()
    {
        // The tutorial step is shown only when returnPlay() is 1 and DONE_TUT_PLAY is still "NO".
        if(GameSave.returnPlay() == 1)
        {
            string isUTPlay = GameSave.ReadPlayerPrefebsString("DONE_TUT_PLAY");
            if(isUTPlay.Equals("NO"))
            {
                objTutTrans.SetActive(true);
                objStep3.SetActive(true);
            }
        }
    }
    public void doneStepPlay()
    {
        GameSave.WritePlayerPrefebsString("DONE_TUT_PLAY", "YES");
    }
    public void back()
    {
        listEnemy.Clear();
    }
    private void loadSprites(List<Image> listImg)
    {
        // Icons are matched to enemies by sprite name, so an enemy "A" takes the sprite named "A".
        // A name with no matching sprite leaves that image unchanged. The list must hold at least
        // as many images as there are enemies.
        Sprite[] sprites = Resources.LoadAll<Sprite>(namePath);
        for (int i = 0; i < listEnemy.Count; i++)
        {
            Sprite _s = Array.Find(sprites, item => item.name == listEnemy[i]);
            if (_s)
            {
                listImg[i].sprite = _s;
            }
        }
    }
    public void play()
    {
        GameSave.addPlayMatch(1);
        listEnemy.Clear();
        this.gameObject.SetActive(false);
        UIController.ins.NavigateLoadingFake(true);
        // Opens the main play view 0.25 s after the fake loading screen is shown.
        Invoke("delayLoadMain", .25f);
    }
    private void delayLoadMain()
    {
        UIController.ins.openMainPlay();
    }
}
