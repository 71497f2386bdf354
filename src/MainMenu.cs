/*
 * Draws the main menu: a title, a Play button that opens level selection, an Android-only quit
 * button and a sound toggle. Start copies the stored sound setting into the toggle and sizes and
 * places the volume bar to match the screen. A toggle change is saved through __GameSettings as 1
 * or 0, and the background music is started or stopped. Update quits the app on the Android back
 * key.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenu : MonoBehaviour
{
    public GUIStyle gameTitle;

    public GUIStyle btnPlay;

    public GUIStyle btnSettings;

    public GUIStyle btnMoreGames;

    public GUIStyle btnQuit;

    public GUIStyle btnSound;

    private bool soundValue;

    public GameObject volumeBar;

    /// <summary>
    /// Defaults to 0. It is added to every vertical position so the whole layout can be shifted as
    /// one.
    /// </summary>
    internal int putDown;

    public MainMenu()
    {
        // This default is replaced in Start by the stored setting.
        this.soundValue = true;
    }

    public virtual void Start()
    {
        this.soundValue = SettingsGame.GetIsSound();
        // On a 445 by 334 pixel screen the scale is about 1 on both axes, and it grows in
        // proportion from there.
        this.volumeBar.transform.localScale = new Vector3(Screen.width / 445.21737670898438f, Screen.height / 333.91306f, 0);
        float newX;
        Vector3 position;
        // The bar's offset grows with its scale, for example x = -204 at scale 2. The position is
        // copied, edited and written back, because localPosition returns a struct copy whose
        // fields can't be set in place.
        newX = this.volumeBar.transform.localScale.x * -102f;
        position = this.volumeBar.transform.localPosition;
        position.x = newX;
        this.volumeBar.transform.localPosition = position;
        float newY;
        Vector3 position2;
        newY = this.volumeBar.transform.localScale.y * -154f;
        position2 = this.volumeBar.transform.localPosition;
        position2.y = newY;
        this.volumeBar.transform.localPosition = position2;
    }

    public virtual void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            Application.Quit();
        }
    }

    public virtual void OnGUI()
    {
        // The title is drawn as a button with an empty handler, so clicking it does nothing.
        if (GUI.Button(new Rect((float)(Screen.width / 3.20000004768372), (float)(this.putDown + Screen.height / 24.9200000762939), (float)(Screen.width / 1.5), (float)(Screen.height / 2.5)), string.Empty, this.gameTitle))
        {
        }
        // Counter selects a row spaced height/7 apart. At 0, Play sits at height/2.82 +
        // height/11.5, which is about 477 px on a 1080-tall screen.
        int Counter;
        Counter = 0;
        if (GUI.Button(new Rect((float)0, (float)(this.putDown + ((float)Screen.height / 2.82000017166138f) + Screen.height / 11.5f + ((float)Screen.height / 7f) * (float)Counter), (float)(Screen.width / 3.0999999046325684), (float)(Screen.height / 9.5)), string.Empty, this.btnPlay))
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            Application.LoadLevel("SelectLevelScene");
        }
        // Off Android, the && skips the quit button and the toggle is always drawn. On Android,
        // the toggle is skipped in the pass where quit is clicked.
        if (Application.platform == RuntimePlatform.Android && GUI.Button(new Rect((float)(Screen.width - (Screen.width / 18.8999996185303f)), (float)(Screen.height - Screen.width / 19.2f), (float)(Screen.width / 18.8999996185303f), (float)(Screen.width / 18.8999996185303f)), string.Empty, this.btnQuit))
        {
            GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
            Application.Quit();
        }
        else
        {
            // GUI.Toggle returns the possibly changed state, and comparing it with the stored
            // value detects a click.
            bool newSoundValue = GUI.Toggle(new Rect((float)0, (float)(Screen.height - Screen.width / 19.2f), (float)(Screen.width / 18.8999996185303f), (float)(Screen.width / 18.8999996185303f)), this.soundValue, string.Empty, this.btnSound);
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
                // Storing the new value keeps the next OnGUI pass from handling the same change
                // again.
                this.soundValue = newSoundValue;
            }
        }
    }

}
