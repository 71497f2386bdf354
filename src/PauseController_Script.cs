/*
 * Draws a pause button during play and, while paused, a menu with resume, replay and main-menu
 * buttons. The static paused flag is shared with Timer_Script, which stops counting and hides its
 * text while it is true. Pausing disables player controls, turns off the minimap and back cameras
 * and stops the music. Time.timeScale is set to 0 on every OnGUI pass while paused. Replay and
 * main menu both lower the stored game level by one and load "LoadingScene"; main menu also sends
 * SetWhichScene 2 and changes the music.
 */
using UnityEngine;

[System.Serializable]
public class PauseController_Script : MonoBehaviour {

	[System.NonSerialized]
	public static bool paused;
	public bool resumed;
	public bool restarted;
	public bool called_mainMenu;
	public Texture bgPause;
    public GUIStyle btnPause;
    public GUIStyle btnResume;
    public GUIStyle btnReplay;
    public GUIStyle btnMenu;
    
    /// <summary>
    /// Vertical offset added to the pause button; it stays 0 within this class.
    /// </summary>
    private int iAdSpace=0;

    public PauseController_Script() {}

    public virtual void Start ()
	{
		paused                  = false;
	}
	
	public virtual void Update ()
	{

	if(Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
		{
			Time.timeScale            = 1;
			PlayerCar_Script.disableControls = false;
			PauseController_Script.paused   = false;
			GameObject.Find("__GameSound").SendMessage ("BtnClickSoundPlay");
			// Takes the same steps as the main-menu button, apart from the music change, and runs
			// whether or not the game is paused.
			GameObject.Find("__GameSettings").SendMessage("SetGameLevel", SettingsGame.GetGameLevel()-1, SendMessageOptions.RequireReceiver);
	  		GameObject.Find("__GameSettings").SendMessage("SetWhichScene", 2);
			Application.LoadLevel("LoadingScene");
		}
	}
	
	public virtual void OnGUI ()
	{
		// Nothing is drawn until GameStart_Script.startGame is true.
		if( GameStart_Script.startGame )
		{
			if ( paused )
			{
				// The freeze is reapplied on every GUI pass for as long as paused stays true.
				Time.timeScale                    = 0; 
				GUI.DrawTexture(new Rect(Screen.width/6 ,  (Screen.height )/6,Screen.width /1.5f , Screen.height /1.5f ), bgPause, ScaleMode.StretchToFill, true, 10f);		
					if ( GUI.Button (new Rect(Screen.width/3.1f, Screen.height/2.9f +(Screen.height/6.5f) * 0, Screen.width /2.9f , Screen.height /7.9f),"", btnResume)) {
							resumed           = true;
						}
					if ( GUI.Button (new Rect(Screen.width/3.1f, Screen.height/2.9f +(Screen.height/6.5f) * 1, Screen.width /2.9f , Screen.height /7.9f),"", btnReplay)) {
							restarted         = true;
						}
	
					if ( GUI.Button (new Rect(Screen.width/2.7f, Screen.height/2.9f +(Screen.height/6.5f) * 2, Screen.width /4f , Screen.height /9.1f), "", btnMenu)) {
							called_mainMenu   = true;
						}
	
				// The flags are handled in the same OnGUI pass as the click, after all three
				// buttons have been drawn.
				if ( resumed )
				{
					Time.timeScale            = 1; 
					PlayerCar_Script.disableControls = false;
					resumed                   = false;
					PauseController_Script.paused   = false;
					// The cameras are looked up by their exact object names, so renaming either
					// object changes what this finds.
					GameObject.Find("Minimap Camera").camera.enabled                       = true;
					GameObject.Find("Back Camera").camera.enabled                          = true;
					
					GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
					GameObject.Find("__GameMusic").SendMessage( "ChangeBgMusic", 2);				
				}
				
				if ( restarted )
				{
					Time.timeScale            = 1;
					PlayerCar_Script.disableControls = false;
					restarted                   = false;
					PauseController_Script.paused   = false;
					GameObject.Find("__GameSettings").SendMessage("SetGameLevel", SettingsGame.GetGameLevel()-1, SendMessageOptions.RequireReceiver);
					
					GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
					Application.LoadLevel("LoadingScene");
				}
				
				if ( called_mainMenu )
				{
					Time.timeScale            = 1;
					PlayerCar_Script.disableControls = false;
					called_mainMenu           = false;
					PauseController_Script.paused   = false;
					GameObject.Find("__GameSettings").SendMessage("SetGameLevel", SettingsGame.GetGameLevel()-1, SendMessageOptions.RequireReceiver);
					
					GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
					GameObject.Find("__GameMusic").SendMessage( "ChangeBgMusic", 1);
		  			GameObject.Find("__GameSettings").SendMessage("SetWhichScene", 2);
					Application.LoadLevel("LoadingScene");
				}
			}
			else
			{
				// The pause button is hidden whenever PlayerCar_Script.disableControls is true.
				if ( !PlayerCar_Script.disableControls ) 
				{
				
				// Screens with either side over 1600 pixels place the button at height/2.8 instead
				// of height/2.7; the two branches are otherwise the same.
				if(Screen.width> 1600 || Screen.height>1600)
				{	
					if ( GUI.Button (new Rect(Screen.width - Screen.width/8.5f , Screen.height/2.8f+iAdSpace , Screen.width/9.7f , Screen.width/9.3f),"", btnPause)) {
						paused                 = true;
						PlayerCar_Script.disableControls = true;
						GameObject.Find("Minimap Camera").camera.enabled                       = false;
						GameObject.Find("Back Camera").camera.enabled                          = false;
						
						GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
						GameObject.Find("__GameMusic").SendMessage( "StopBgMusic");
					}
				}
				else
				{
							if ( GUI.Button (new Rect(Screen.width - Screen.width/8.5f , Screen.height/2.7f+iAdSpace , Screen.width/9.7f , Screen.width/9.3f),"", btnPause)) {
						paused                 = true;
						PlayerCar_Script.disableControls = true;
						GameObject.Find("Minimap Camera").camera.enabled                       = false;
						GameObject.Find("Back Camera").camera.enabled                          = false;
						
						GameObject.Find("__GameSound").SendMessage("BtnClickSoundPlay");
						GameObject.Find("__GameMusic").SendMessage( "StopBgMusic");
					}
				}
					


				}
			}
		}
	}
}
