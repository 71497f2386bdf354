using System;
using Boo.Lang.Runtime;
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
        this.soundValue = SettingsGame.GetIsSound();
    }

    public virtual void OnGUI()
    {
        bool soundOn = true;
        bool ret9;
        if ((Application.platform == RuntimePlatform.Android) && Input.GetKeyUp(KeyCode.Escape))
        {
            ret9 = true;
        }
        else
        {
            ret9 = false;
        }
        if (ret9)
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            Application.LoadLevel("MainMenuScene");
        }
        bool ret10;
        // Starts one pixel off screen on the left.
        if (GUI.Button(new Rect((float)(-1), (float)(Screen.height - (Screen.width / 8.69999980926514)), (float)(Screen.width / 7), (float)(Screen.width / 8.69999980926514)), string.Empty, this.btnBack))
        {
            ret10 = true;
        }
        else
        {
            ret10 = false;
        }
        if (ret10)
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            Application.LoadLevel("MainMenuScene");
        }
        bool newSoundValue = GUI.Toggle(new Rect((float)(Screen.width / 3), (float)(Screen.height / 1.79999995231628), (float)(Screen.width / 6), (float)(Screen.width / 7.90000009536743)), this.soundValue, string.Empty, this.btnSound);
        // Same change test as the main menu: the setting is saved only when the toggle flips.
        if (newSoundValue != this.soundValue)
        {
            print((object)(RuntimeServices.op_Addition("Sound: ", (object)!this.soundValue)));
            if (newSoundValue == soundOn)
            {
                GameObject.Find("__GameSettings").SendMessage("SetIsSound", (object)1);
                print((object)(RuntimeServices.op_Addition("MM_Sound Enabled: ", (object)SettingsGame.GetIsSound())));
                GameObject.Find("__GameMusic").SendMessage("PlayBgMusic");
                GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            }
            else
            {
                GameObject.Find("__GameSettings").SendMessage("SetIsSound", (object)0);
                print((object)(RuntimeServices.op_Addition("MM_Sound Disabled: ", (object)SettingsGame.GetIsSound())));
                GameObject.Find("__GameMusic").SendMessage("StopBgMusic");
                GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            }
            this.soundValue = newSoundValue;
        }
    }

}
