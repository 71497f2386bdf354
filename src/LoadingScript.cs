using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LoadingScript : MonoBehaviour
{
    public virtual IEnumerator Start()
    {
        GameObject.Find("__GameMusic").SendMessage("StopBgMusic");
        // Scene 2 means go to the main menu; any other value loads gameplay. The flag is reset to
        // 0 before loading, since this object goes with the loading scene when the load is done.
        bool loadMainMenu = SettingsGame.GetWhichScene() == 2;
        GameObject.Find("__GameSettings").SendMessage("SetWhichScene", 0);
        if (loadMainMenu)
        {
            AsyncOperation asyncM = Application.LoadLevelAsync("MainMenuScene");
            yield return asyncM;
        }
        else
        {
            AsyncOperation asyncG = Application.LoadLevelAsync("GameplayScene");
            yield return asyncG;
        }
        Debug.Log("Loading complete");
    }

}
