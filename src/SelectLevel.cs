using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Level grid of 15 per page: page 1 shows levels 1–15, page 2 starts at 16. paging holds the first
/// level number on the page.
/// </summary>
[Serializable]
public class SelectLevel : MonoBehaviour
{
    public GUIStyle btnBack;

    public GUIStyle btnLeftArrow;

    public GUIStyle btnRightArrow;

    public GUIStyle btnLevelLock;

    public GUIStyle btnLevelUnlock;

    internal int paging;

    internal int pagingNew;

    internal int level;

    internal int putDown;

    public SelectLevel()
    {
        this.paging = 1;
        this.pagingNew = this.paging;
        this.putDown = 15;
    }

    public virtual void Start()
    {
        this.level = SettingsGame.GetGameLevelsUnlocked();
        this.btnLevelUnlock.fontSize = Screen.width / 26;
        this.btnLevelLock.fontSize = Screen.width / 26;
        // WhichScene 1 makes the loading scene open gameplay next; only 2 sends it to the main
        // menu.
        GameObject.Find("__GameSettings").SendMessage("SetWhichScene", (object)1);
    }

    public virtual void OnGUI()
    {
        bool ret0;
        if ((Application.platform == RuntimePlatform.Android) && Input.GetKeyUp(KeyCode.Escape))
        {
            ret0 = true;
        }
        else
        {
            ret0 = false;
        }
        if (ret0)
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            GameObject.Find("__GameSettings").SendMessage("SetWhichScene", (object)2);
            Application.LoadLevel("LoadingScene");
        }
        bool ret1;
        if (this.pagingNew != this.paging)
        {
            print((object)(RuntimeServices.op_Addition("Paging changed: ", (object)this.paging)));
            this.pagingNew = this.paging;
        }
        if (GUI.Button(new Rect((float)0, (float)(Screen.height - Screen.width / 18.8999996185303f), (float)(Screen.width / 18.8999996185303f), (float)(Screen.width / 18.8999996185303f)), string.Empty, this.btnBack))
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            Application.LoadLevel("MainMenuScene");
        }
        int buttonSide;
        buttonSide = (int)(Screen.width / 9.2f);
        float butX;
        // The grid starts left of center: with a 920 px wide screen, buttons are 100 px and the
        // first starts at 460-200-119.6=140.4.
        butX = Screen.width / 2 - buttonSide * 2 - Screen.width * 0.13f;
        float butY;
        butY = Screen.height / 2.02000021934509f - 1 * buttonSide - Screen.width * 0.001f;
        float tempX;
        tempX = butX;
        float tempY;
        tempY = butY;
        int temp_paging;
        temp_paging = 0;
        bool ret2;
        if (this.paging == 1)
        {
            temp_paging = this.paging;
            if (GUI.Button(new Rect((float)(Screen.width - (Screen.width / 13) - Screen.width / 30), (float)(Screen.height / 1.92999994754791f + this.putDown), (float)(Screen.width / 13), (float)(Screen.height / 6.69999980926514)), string.Empty, this.btnRightArrow))
            {
                ret1 = true;
            }
            else
            {
                ret1 = false;
            }
            if (ret1)
            {
                GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
                this.paging = 16;
            }
        }
        else
        {
            temp_paging = this.paging;
            if (GUI.Button(new Rect((float)(Screen.width / 30), (float)(Screen.height / 1.92999994754791f + this.putDown), (float)(Screen.width / 13), (float)(Screen.height / 6.69999980926514)), string.Empty, this.btnLeftArrow))
            {
                ret2 = true;
            }
            else
            {
                ret2 = false;
            }
            if (ret2)
            {
                GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
                this.paging = 1;
            }
        }
        int bx;
        int by;
        by = 0;
        bool ret3;
        for (; by < 3; by++)
        {
            bx = 0;
            for (; bx < 5; bx++)
            {
                // Levels up to the unlocked count can be clicked; higher ones show the locked
                // style and only log.
                if (temp_paging <= this.level)
                {
                    if (GUI.Button(new Rect(tempX, tempY + this.putDown, (float)buttonSide, (float)buttonSide), RuntimeServices.op_Addition(string.Empty, (object)temp_paging), this.btnLevelUnlock))
                    {
                        ret3 = true;
                    }
                    else
                    {
                        ret3 = false;
                    }
                    if (ret3)
                    {
                        print((object)(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Load Level Number: ", (object)temp_paging), "  ==== UnLocked")));
                        GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
                        // Stored as zero-based: clicking button 1 sets level 0.
                        GameObject.Find("__GameSettings").SendMessage("SetGameLevel", (object)(temp_paging - 1));
                        Application.LoadLevel("LoadingScene");
                    }
                }
                else
                {
                    if (GUI.Button(new Rect(tempX, tempY + this.putDown, (float)buttonSide, (float)buttonSide), RuntimeServices.op_Addition(string.Empty, (object)temp_paging), this.btnLevelLock))
                    {
                        print((object)(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Load Level Number: ", (object)temp_paging), "  ---- Locked")));
                    }
                }
                // Horizontal step is 15% of width; the vertical step below is 11.3% of width, so
                // row spacing also follows screen width.
                tempX += Screen.width * 0.15f;
                temp_paging++;
            }
            tempX = butX;
            tempY += Screen.width * 0.113f;
        }
    }

}
