/*
 * Counts the level's time limit down while the game has started and is not paused, shows the
 * remaining time in a GUIText, and sets GameFinish_Script.gameFinished once it is 0 or less.
 * timeLimit is static, and GameFinish_Script reads it to choose the outcome and the score.
 */
using UnityEngine;

[System.Serializable]
public class Timer_Script : MonoBehaviour {
	
	public Font textFont;
	public Color timeFontColor;
	
	private int displayMinutes, displaySeconds, displayFractionSeconds;
	private string timeLimitText;
	public GUIText timeText;
	[System.NonSerialized]
	public static float timeLimit;
	private int iAdSpace=0;
	
	public Timer_Script() {}

	public virtual void Start ()
	{
		// The starting time is read from GameConstants.timeArr at the current level index.
		timeLimit               = GameConstants.timeArr[SettingsGame.GetGameLevel()];
		print("Time for this level: "+timeLimit);
		Time.timeScale          = 1;
		timeText.fontSize       = Screen.width/22;
	}
	
	public virtual void Update ()
	{
		// While paused, the text is blanked and the rest of Update is skipped.
		if( GameStart_Script.startGame && PauseController_Script.paused == false )
			timeLimit          -= Time.deltaTime;
		else if( PauseController_Script.paused == true )
		{
			timeText.text       = "";
			return;
		}
		
		if( GameStart_Script.startGame ){
			if( timeLimit > 0 )
			{
			// Example: 75.456 s gives 1 minute, 15 seconds and 45 hundredths, shown as "01:15:45".
			displayMinutes      = (int)(timeLimit / 60); 			
			displaySeconds      = (int)(timeLimit % 60);
			displayFractionSeconds = (int)(timeLimit*100 % 100);
			timeLimitText       = string.Format("{0:00}:{1:00}:{2:00}" , displayMinutes, displaySeconds, displayFractionSeconds);
			timeText.text       = timeLimitText;
			
			}
			
			else
			{
				print("Timer: "+timeLimit);	
				// This runs on each frame once the game has started and no time is left.
				GameFinish_Script.gameFinished = true;
			}
		}
	}
		
	
}
