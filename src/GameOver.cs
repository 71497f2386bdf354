using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GameOver : MonoBehaviour
{
    public GUIStyle gameOverText;

    public GUIStyle btnMenu;

    public GUIStyle btnReplay;

    public GUIStyle btnNext;

    private string timeLimitText;

    public int levelPerformance;

    public int timeLimit;

    public int displayMinutes;

    public int displaySeconds;

    public int displayFractionSeconds;

    public virtual void Start()
    {
        // Track 1 is the result-screen music; timeScale goes back to 1 in case gameplay had paused
        // time.
        GameObject.Find("__GameMusic").SendMessage("ChangeBgMusic", (object)1);
        Time.timeScale = 1f;
        bool ret0;
        // Game over state 3 means completed. Only a completed level that raises the unlocked
        // count, below level 30, unlocks the next one. Levels stored here look zero-based, so a
        // stored 4 unlocks 5.
        if (SettingsGame.GetGameOverState() == 3 && SettingsGame.GetGameLevelsUnlocked() < (SettingsGame.GetGameLevel() + 1) && SettingsGame.GetGameLevel() < 30)
        {
            ret0 = true;
        }
        else
        {
            ret0 = false;
        }
        if (ret0)
        {
            GameObject.Find("__GameSettings").SendMessage("SetGameLevelsUnlocked", (object)(SettingsGame.GetGameLevel() + 1));
            ReadWriteFile.NewlyUnlockedLineNumber(SettingsGame.GetGameLevelsUnlocked());
        }
        // The font scales with screen width: 1040 px wide gives size 40.
        this.gameOverText.fontSize = Screen.width / 26;
        this.levelPerformance = SettingsGame.GetThisLevelPerformance();
        this.timeLimit = SettingsGame.GetThisLevelTimeRemaining();
        bool ret1;
        // On a loss (1 dropped, 2 time over) score and time show as 0.
        if (SettingsGame.GetGameOverState() != 3)
        {
            ret1 = true;
        }
        else
        {
            ret1 = false;
        }
        if (ret1)
        {
            this.levelPerformance = 0;
            this.timeLimit = 0;
        }
        print((object)(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Performance: ", (object)this.levelPerformance), "  Time: "), (object)this.timeLimit)));
        // timeLimit is a whole number of seconds: 125 gives 02:05. The fraction part is always 0
        // because an int times 100 has no remainder when divided by 100.
        this.displayMinutes = this.timeLimit / 60;
        this.displaySeconds = this.timeLimit % 60;
        this.displayFractionSeconds = (this.timeLimit * 100) % 100;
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
            // Like the Menu button, a loss steps the stored level back by one.
            if (SettingsGame.GetGameOverState() != 3)
            {
                GameObject.Find("__GameSettings").SendMessage("SetGameLevel", (object)(SettingsGame.GetGameLevel() - 1));
            }
            GameObject.Find("__GameSettings").SendMessage("SetWhichScene", (object)2);
            Application.LoadLevel("LoadingScene");
        }
        bool ret1;
        if (SettingsGame.GetGameOverState() == 1)
        {
            ret1 = true;
        }
        else
        {
            ret1 = false;
        }
        if (ret1)
        {
            // All sizes are fractions of the screen size, so the layout follows the resolution
            // instead of using fixed pixels.
            GUI.Label(new Rect((float)(Screen.width / 10.65), (float)(Screen.height / 5.76999998092651), (float)(Screen.width / 1.39999997615814), (float)(Screen.height / 4)), "Packages Dropped", this.gameOverText);
        }
        else
        {
            bool ret2;
            if (SettingsGame.GetGameOverState() == 2)
            {
                ret2 = true;
            }
            else
            {
                ret2 = false;
            }
            if (ret2)
            {
                GUI.Label(new Rect((float)(Screen.width / 10.65), (float)(Screen.height / 5.76999998092651), (float)(Screen.width / 1.39999997615814), (float)(Screen.height / 4)), "Time Over", this.gameOverText);
            }
            else
            {
                bool ret3;
                if (SettingsGame.GetGameOverState() == 3)
                {
                    ret3 = true;
                }
                else
                {
                    ret3 = false;
                }
                if (ret3)
                {
                    GUI.Label(new Rect((float)(Screen.width / 10.65), (float)(Screen.height / 5.76999998092651), (float)(Screen.width / 1.39999997615814), (float)(Screen.height / 4)), "Completed", this.gameOverText);
                }
            }
        }
        this.timeLimitText = string.Format("{0:00}:{1:00}:{2:00}", (object)this.displayMinutes, (object)this.displaySeconds, (object)this.displayFractionSeconds);
        GUI.Label(new Rect((float)(Screen.width / 5.94999980926514), (float)(Screen.height / 4.30000019073486), (float)(Screen.width / 3), (float)(Screen.height / 2)), this.timeLimitText, this.gameOverText);
        GUI.Label(new Rect((float)(Screen.width / 5.94999980926514), (float)(Screen.height / 2.4000000953674316), (float)(Screen.width / 3), (float)(Screen.height / 2)), RuntimeServices.op_Addition((object)this.levelPerformance, " / 100"), this.gameOverText);
        if (GUI.Button(new Rect((float)5, (float)(Screen.height / 1.12000000476837), (float)(Screen.width / 5.5), (float)(Screen.height / 10.5)), string.Empty, this.btnMenu))
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            bool ret5;
            if (SettingsGame.GetGameOverState() != 3)
            {
                ret5 = true;
            }
            else
            {
                ret5 = false;
            }
            if (ret5)
            {
                // The stored level appears to point at the next level already, so a loss steps it
                // back by one. After a completed level it stays, and the menu opens on the next
                // level.
                GameObject.Find("__GameSettings").SendMessage("SetGameLevel", (object)(SettingsGame.GetGameLevel() - 1));
            }
            GameObject.Find("__GameSettings").SendMessage("SetWhichScene", (object)2);
            Application.LoadLevel("LoadingScene");
        }
        if (GUI.Button(new Rect((float)(Screen.width / 2.59999990463257), (float)(Screen.height / 1.12999999523163), (float)(Screen.width / 4), (float)(Screen.height / 9.5)), string.Empty, this.btnReplay))
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            // Replay always steps back one, so loading plays the same level again.
            GameObject.Find("__GameSettings").SendMessage("SetGameLevel", (object)(SettingsGame.GetGameLevel() - 1));
            GameObject.Find("__GameSettings").SendMessage("SetGameOverState", (object)0);
            Application.LoadLevel("LoadingScene");
        }
        bool ret6;
        if (SettingsGame.GetGameOverState() == 3)
        {
            ret6 = true;
        }
        else
        {
            ret6 = false;
        }
        // The Next button appears only after a completed level; the level already points at the
        // next one, so loading starts it.
        if (ret6)
        {
            bool ret7;
            if (GUI.Button(new Rect((float)(Screen.width - (Screen.width / 5.19999980926514)), (float)(Screen.height / 1.12999999523163), (float)(Screen.width / 5.80000019073486), (float)(Screen.height / 9.80000019073486)), string.Empty, this.btnNext))
            {
                ret7 = true;
            }
            else
            {
                ret7 = false;
            }
            if (ret7)
            {
                GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
                GameObject.Find("__GameSettings").SendMessage("SetGameOverState", (object)0);
                Application.LoadLevel("LoadingScene");
            }
        }
    }

}
