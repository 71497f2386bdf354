/*
 * Lets the player pick a level from two pages of 15 numbered buttons, covering 1–15 and 16–30.
 * Levels up to the stored unlocked count can be clicked, and the rest only log. Start sets the
 * scene flag to 1 so the loading scene opens gameplay after a pick. The Back button opens the main
 * menu directly, while the Android back key goes through LoadingScene with flag 2.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectLevel : MonoBehaviour
{
    public GUIStyle btnBack;

    public GUIStyle btnLeftArrow;

    public GUIStyle btnRightArrow;

    public GUIStyle btnLevelLock;

    public GUIStyle btnLevelUnlock;

    /// <summary>
    /// The first level number on the shown page, either 1 or 16.
    /// </summary>
    internal int paging;

    /// <summary>
    /// The last page value seen, used only to log a page change once.
    /// </summary>
    internal int pagingNew;

    internal int level;

    /// <summary>
    /// A vertical offset in pixels added to the arrows and level buttons.
    /// </summary>
    internal int putDown;

    public SelectLevel()
    {
        this.paging = 1;
        this.pagingNew = this.paging;
        this.putDown = 15;
    }

    public virtual void Start()
    {
        // This is the highest unlocked level number, and buttons numbered up to it are clickable.
        this.level = SettingsGame.GetGameLevelsUnlocked();
        this.btnLevelUnlock.fontSize = Screen.width / 26;
        this.btnLevelLock.fontSize = Screen.width / 26;
        // The loading scene treats any flag other than 2 as gameplay.
        GameObject.Find("__GameSettings").SendMessage("SetWhichScene", 1);
    }

    public virtual void OnGUI()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            GameObject.Find("__GameSettings").SendMessage("SetWhichScene", 2);
            Application.LoadLevel("LoadingScene");
        }
        if (this.pagingNew != this.paging)
        {
            print("Paging changed: " + this.paging);
            this.pagingNew = this.paging;
        }
        if (GUI.Button(new Rect((float)0, (float)(Screen.height - Screen.width / 18.8999996185303f), (float)(Screen.width / 18.8999996185303f), (float)(Screen.width / 18.8999996185303f)), string.Empty, this.btnBack))
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            Application.LoadLevel("MainMenuScene");
        }
        // Grid origin example for a 1280-pixel-wide screen: the side is 139 and butX = 640 − 278 −
        // 166.4 = 195.6. Columns then step 192 px and rows 144.64 px.
        int buttonSide = (int)(Screen.width / 9.2f);
        float butX = Screen.width / 2 - buttonSide * 2 - Screen.width * 0.13f;
        float butY = Screen.height / 2.02000021934509f - 1 * buttonSide - Screen.width * 0.001f;
        float tempX = butX;
        float tempY = butY;
        int levelNumber = 0;
        // Page 1 shows a right arrow that jumps to 16, and any other page shows a left arrow back
        // to 1. Numbering starts at the page value either way.
        if (this.paging == 1)
        {
            levelNumber = this.paging;
            if (GUI.Button(new Rect((float)(Screen.width - (Screen.width / 13) - Screen.width / 30), (float)(Screen.height / 1.92999994754791f + this.putDown), (float)(Screen.width / 13), (float)(Screen.height / 6.69999980926514)), string.Empty, this.btnRightArrow))
            {
                GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
                this.paging = 16;
            }
        }
        else
        {
            levelNumber = this.paging;
            if (GUI.Button(new Rect((float)(Screen.width / 30), (float)(Screen.height / 1.92999994754791f + this.putDown), (float)(Screen.width / 13), (float)(Screen.height / 6.69999980926514)), string.Empty, this.btnLeftArrow))
            {
                GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
                this.paging = 1;
            }
        }
        // Three rows of five give 15 buttons, numbered left to right and top to bottom, so page 16
        // shows 16 to 30.
        for (int by = 0; by < 3; by++)
        {
            for (int bx = 0; bx < 5; bx++)
            {
                if (levelNumber <= this.level)
                {
                    if (GUI.Button(new Rect(tempX, tempY + this.putDown, (float)buttonSide, (float)buttonSide), levelNumber.ToString(), this.btnLevelUnlock))
                    {
                        print("Load Level Number: " + levelNumber + "  ==== UnLocked");
                        GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
                        // The stored level is the button number minus one, so picking level 7
                        // stores 6.
                        GameObject.Find("__GameSettings").SendMessage("SetGameLevel", levelNumber - 1);
                        Application.LoadLevel("LoadingScene");
                    }
                }
                else
                {
                    if (GUI.Button(new Rect(tempX, tempY + this.putDown, (float)buttonSide, (float)buttonSide), levelNumber.ToString(), this.btnLevelLock))
                    {
                        print("Load Level Number: " + levelNumber + "  ---- Locked");
                    }
                }
                tempX += Screen.width * 0.15f;
                levelNumber++;
            }
            // X returns to the left column at the end of each row.
            tempX = butX;
            tempY += Screen.width * 0.113f;
        }
    }

}
