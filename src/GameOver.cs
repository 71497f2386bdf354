/*
 * Shows the result screen after a level, keyed on the stored game-over state: 1 is packages
 * dropped, 2 is time over and 3 is completed. Start unlocks the next level on completion and
 * prepares the time and score text. OnGUI draws the result and routes the Menu, Replay, Next and
 * Android back actions through LoadingScene. Before each load, it sends messages to __GameSettings
 * that set the scene flag, level or state.
 */
using System;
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
        GameObject.Find("__GameMusic").SendMessage("ChangeBgMusic", 1);
        Time.timeScale = 1f;
        // The next level is unlocked only when the level was completed, it is not already
        // unlocked, and the level is below 30. For example, finishing level 5 with 5 unlocked
        // raises the count to 6.
        if (SettingsGame.GetGameOverState() == 3 && SettingsGame.GetGameLevelsUnlocked() < (SettingsGame.GetGameLevel() + 1) && SettingsGame.GetGameLevel() < 30)
        {
            GameObject.Find("__GameSettings").SendMessage("SetGameLevelsUnlocked", SettingsGame.GetGameLevel() + 1);
            // The unlocked count is read back after the message, which Unity delivers
            // synchronously.
            ReadWriteFile.NewlyUnlockedLineNumber(SettingsGame.GetGameLevelsUnlocked());
        }
        // The font scales with screen width, for example 40 on a 1040-pixel-wide screen.
        this.gameOverText.fontSize = Screen.width / 26;
        this.levelPerformance = SettingsGame.GetThisLevelPerformance();
        this.timeLimit = SettingsGame.GetThisLevelTimeRemaining();
        // For a loss, both the score and the time are shown as zero.
        if (SettingsGame.GetGameOverState() != 3)
        {
            this.levelPerformance = 0;
            this.timeLimit = 0;
        }
        print("Performance: " + this.levelPerformance + "  Time: " + this.timeLimit);
        // The remaining seconds are split for display, so 125 becomes 2 minutes and 5 seconds,
        // shown as 02:05:00.
        this.displayMinutes = this.timeLimit / 60;
        this.displaySeconds = this.timeLimit % 60;
        this.displayFractionSeconds = (this.timeLimit * 100) % 100;
    }

    public virtual void OnGUI()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            // Like the Menu button, a loss steps the stored level back by one.
            if (SettingsGame.GetGameOverState() != 3)
            {
                GameObject.Find("__GameSettings").SendMessage("SetGameLevel", SettingsGame.GetGameLevel() - 1);
            }
            GameObject.Find("__GameSettings").SendMessage("SetWhichScene", 2);
            Application.LoadLevel("LoadingScene");
        }
        // A state other than 1, 2 or 3 draws no headline, but the time, score and buttons still
        // appear.
        if (SettingsGame.GetGameOverState() == 1)
        {
            GUI.Label(new Rect((float)(Screen.width / 10.65), (float)(Screen.height / 5.76999998092651), (float)(Screen.width / 1.39999997615814), (float)(Screen.height / 4)), "Packages Dropped", this.gameOverText);
        }
        else if (SettingsGame.GetGameOverState() == 2)
        {
            GUI.Label(new Rect((float)(Screen.width / 10.65), (float)(Screen.height / 5.76999998092651), (float)(Screen.width / 1.39999997615814), (float)(Screen.height / 4)), "Time Over", this.gameOverText);
        }
        else if (SettingsGame.GetGameOverState() == 3)
        {
            GUI.Label(new Rect((float)(Screen.width / 10.65), (float)(Screen.height / 5.76999998092651), (float)(Screen.width / 1.39999997615814), (float)(Screen.height / 4)), "Completed", this.gameOverText);
        }
        // Each part is zero-padded to two digits.
        this.timeLimitText = string.Format("{0:00}:{1:00}:{2:00}", this.displayMinutes, this.displaySeconds, this.displayFractionSeconds);
        GUI.Label(new Rect((float)(Screen.width / 5.94999980926514), (float)(Screen.height / 4.30000019073486), (float)(Screen.width / 3), (float)(Screen.height / 2)), this.timeLimitText, this.gameOverText);
        GUI.Label(new Rect((float)(Screen.width / 5.94999980926514), (float)(Screen.height / 2.4000000953674316), (float)(Screen.width / 3), (float)(Screen.height / 2)), this.levelPerformance + " / 100", this.gameOverText);
        // Scene flag 2 makes the loading scene open the main menu instead of gameplay.
        if (GUI.Button(new Rect((float)5, (float)(Screen.height / 1.12000000476837), (float)(Screen.width / 5.5), (float)(Screen.height / 10.5)), string.Empty, this.btnMenu))
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            if (SettingsGame.GetGameOverState() != 3)
            {
                GameObject.Find("__GameSettings").SendMessage("SetGameLevel", SettingsGame.GetGameLevel() - 1);
            }
            GameObject.Find("__GameSettings").SendMessage("SetWhichScene", 2);
            Application.LoadLevel("LoadingScene");
        }
        // Replay always lowers the stored level by one and clears the game-over state. It leaves
        // the scene flag alone, so the loading scene goes to gameplay unless the flag holds 2.
        if (GUI.Button(new Rect((float)(Screen.width / 2.59999990463257), (float)(Screen.height / 1.12999999523163), (float)(Screen.width / 4), (float)(Screen.height / 9.5)), string.Empty, this.btnReplay))
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            GameObject.Find("__GameSettings").SendMessage("SetGameLevel", SettingsGame.GetGameLevel() - 1);
            GameObject.Find("__GameSettings").SendMessage("SetGameOverState", 0);
            Application.LoadLevel("LoadingScene");
        }
        if (SettingsGame.GetGameOverState() == 3)
        {
            // Next is offered only after completion. It clears the state but keeps the stored
            // level unchanged, unlike Replay and Menu.
            if (GUI.Button(new Rect((float)(Screen.width - (Screen.width / 5.19999980926514)), (float)(Screen.height / 1.12999999523163), (float)(Screen.width / 5.80000019073486), (float)(Screen.height / 9.80000019073486)), string.Empty, this.btnNext))
            {
                GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
                GameObject.Find("__GameSettings").SendMessage("SetGameOverState", 0);
                Application.LoadLevel("LoadingScene");
            }
        }
    }

}
