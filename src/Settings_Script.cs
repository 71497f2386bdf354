/*
 * Draws the settings screen: a back button and a sound toggle. The toggle starts from the stored
 * setting, and each change is saved through __GameSettings as 1 or 0 while the background music is
 * started or stopped. Both the Back button and the Android back key load MainMenuScene directly,
 * without the loading scene.
 */
using System;
using UnityEngine;

[Serializable]
public class Settings_Script : MonoBehaviour
{
    public GUIStyle btnBack;

    public GUIStyle btnSound;

    private bool soundValue;

    public Settings_Script()
    {
        this.soundValue = true;
    }

    public virtual void Start()
    {
        // Reading the stored setting keeps the toggle in step with the main menu.
        this.soundValue = SettingsGame.GetIsSound();
    }

    public virtual void OnGUI()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            Application.LoadLevel("MainMenuScene");
        }
        // The button sits at x −1, one pixel past the left edge, and rests on the bottom with a
        // height of width/8.7.
        if (GUI.Button(new Rect((float)(-1), (float)(Screen.height - (Screen.width / 8.69999980926514)), (float)(Screen.width / 7), (float)(Screen.width / 8.69999980926514)), string.Empty, this.btnBack))
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            Application.LoadLevel("MainMenuScene");
        }
        bool newSoundValue = GUI.Toggle(new Rect((float)(Screen.width / 3), (float)(Screen.height / 1.79999995231628), (float)(Screen.width / 6), (float)(Screen.width / 7.90000009536743)), this.soundValue, string.Empty, this.btnSound);
        // This runs only on the pass where the toggle was clicked.
        if (newSoundValue != this.soundValue)
        {
            print("Sound: " + !this.soundValue);
            if (newSoundValue)
            {
                GameObject.Find("__GameSettings").SendMessage("SetIsSound", 1);
                print("MM_Sound Enabled: " + SettingsGame.GetIsSound());
                GameObject.Find("__GameMusic").SendMessage("PlayBgMusic");
                GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            }
            else
            {
                GameObject.Find("__GameSettings").SendMessage("SetIsSound", 0);
                print("MM_Sound Disabled: " + SettingsGame.GetIsSound());
                GameObject.Find("__GameMusic").SendMessage("StopBgMusic");
                GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            }
            // Storing the new value stops the same change from being handled again on the next
            // pass.
            this.soundValue = newSoundValue;
        }
    }

}
