/*
 * Shows a scrollable list of games, each with an icon, a heading, detail text and a Download
 * button that opens that entry's link. A back button, or Escape on Android, loads the main menu
 * scene. Update handles single-touch dragging and, after a flick, a scroll velocity that fades to
 * zero over inertiaDuration. OnGUI rebuilds the window and list rectangles every frame and draws
 * only the rows that overlap the visible range. IconGame, textHeading, textDetail and textlink are
 * read with the same index, and the row count comes from IconGame, so the other arrays need at
 * least that many entries.
 */
using UnityEngine;
[System.Serializable]
 
public class MoreGames_Script : MonoBehaviour
{
public string mainMenuSceneName;
public GUIStyle backButtonStyle;
/// <summary>
/// Row under a fresh touch-down, or -1 when there is none. A drag resets it, which lets the release
/// start inertia scrolling.
/// </summary>
private int selected = -1;
private float scrollVelocity = 0f;
/// <summary>
/// Time of the last flick release; the inertia fade is measured from it.
/// </summary>
private float timeTouchPhaseEnded=0f;
private float previousDelta=0f;
public Texture2D title;
public Vector2 scrollPosition=Vector2.zero;
public float inertiaDuration = 0.75f;
public int numRows = 0;
public Vector2 rowSize = new Vector2(0,0);
public Vector2 windowMargin = new Vector2(0,0);
public Vector2 listMargin = new Vector2(0,0);
private Rect windowRect;
private Vector2 listSize;


	internal int icon_size = 100;
	
	public Font fontHeading;
	public Font fontdetail;
	
public Texture2D[] IconGame;
public string[] textHeading;
public string[] textDetail;
public string[] textlink;


public virtual void  Start (){
		// The icon is a tenth of the larger screen side, for example 192 on 1920x1080. That makes
		// each row 197 pixels tall and 1870 wide.
		icon_size = ( Screen.width <= Screen.height ) ? Screen.height/10 :  Screen.width/10;
		rowSize.x = Screen.width - 50;
		rowSize.y = icon_size+5;
		numRows = IconGame.GetLength (0);
}


public virtual void  Update (){
	if(Input.touchCount != 1)
	{
		selected = -1;
		
		if(scrollVelocity != 0)
		{
			// Example: with inertiaDuration 0.75, 0.375 s after release t is 0.5 and the velocity
			// is halved. Lerp clamps t, so from 0.75 s on the velocity is 0 and it is cleared.
			float t = (Time.time - timeTouchPhaseEnded)/inertiaDuration;
			float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
			scrollPosition.y += frameVelocity * Time.deltaTime;
			if(t >= 1)
			{
				scrollVelocity = 0f;
			}
			
		}
		 
		return;
	}
	
	Touch touch = Input.touches[0];

	// Uses windowRect and listSize from the most recent OnGUI; before the first OnGUI call both
	// are zero.
	bool positionInList = IsTouchInsideList(touch.position);
	
	if(touch.phase == TouchPhase.Began && positionInList) // touched down
	{
		selected = TouchToRowIndex(touch.position);
		
		previousDelta = 0f;
		scrollVelocity = 0f;
		return;
	}
	
	// A touch that leaves the list drops the selection without starting inertia.
	if(touch.phase == TouchPhase.Canceled || !positionInList)
	{
		selected = -1;
		
		previousDelta = 0f;
		return;
	}
	
	if(touch.phase == TouchPhase.Moved && positionInList)
	{
		selected = -1;
		
		previousDelta = touch.deltaPosition.y;
		// Finger movement in pixels is added straight to the scroll offset.
		scrollPosition.y += touch.deltaPosition.y;
		return;
	}
	
	if(touch.phase == TouchPhase.Ended)
	{
		if(positionInList)
		{
		// A tap with no movement keeps its row and only logs it; a release after a drag sets a
		// fling velocity instead.
		if(selected > -1)
			Debug.Log("Player selected row "+selected);
		else
		{
		// Pixels per second from the last frame's movement. Example: 20 pixels over 0.02 s gives
		// 1000.
		scrollVelocity = touch.deltaPosition.y / touch.deltaTime;
		
		timeTouchPhaseEnded = Time.time;
		}
		}
		return;
	}
}

 
public virtual void  OnGUI (){

windowRect = new Rect(windowMargin.x, windowMargin.y, (Screen.width - (2*windowMargin.x)), (Screen.height - (2*windowMargin.y)));



listSize = new Vector2((windowRect.width - (2*listMargin.x)), (windowRect.height - (2*listMargin.y)));

GUI.Window(0,windowRect,DoWindow,"");

if(Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
		{
			GameObject.Find("__GameSound").SendMessage ("BtnClickSoundPlay");
			Application.LoadLevel(mainMenuSceneName);
		}

}

public virtual void  DoWindow (int windowID){



// Screens shorter than 768 pixels get a taller back button relative to their height.
if(Screen.height<768)
{
	if( GUI.Button(new Rect(6,2,Screen.width*0.11f,Screen.height*0.15f),"" , backButtonStyle) ){
		GameObject.Find("__GameSound").SendMessage ("BtnClickSoundPlay");
		Application.LoadLevel(mainMenuSceneName);
	}
}
else
{
	if( GUI.Button(new Rect(6,2,Screen.width*0.11f,Screen.height*0.11f),"" , backButtonStyle) ){
	GameObject.Find("__GameSound").SendMessage ("BtnClickSoundPlay");
		Application.LoadLevel(mainMenuSceneName);
	}
}




Rect listArea = new Rect(listMargin.x, listMargin.y, listSize.x+6, listSize.y);

// The list is shifted down and shortened by an amount that depends on the screen-height band,
// leaving room for the title and back button.
if(Screen.height<768)
listArea= new Rect(listMargin.x-8, listMargin.y+70, listSize.x+6, listSize.y-60);
else if(Screen.height>1000)
listArea= new Rect(listMargin.x+8, listMargin.y+150, listSize.x+6, listSize.y-130);
else
listArea= new Rect(listMargin.x-5, listMargin.y+80, listSize.x+6, listSize.y-80);

GUI.DrawTexture(new Rect(Screen.width/6.5f, 5f, Screen.width*0.65f , Screen.width*0.09f),title,ScaleMode.ScaleToFit,true,0);

// Content height is every row stacked, so the scroll range grows with numRows.
Rect viewRect = new Rect(0, 0, rowSize.x, numRows * rowSize.y);

scrollPosition = GUI.BeginScrollView(listArea, scrollPosition, viewRect, false, false);

Rect rowRect = new Rect(0, 0, rowSize.x, rowSize.y);


GUI.skin.button.fontSize = (int)(icon_size/4.8f);

for (var i = 0; i < numRows; i++)
{
    /* BEGIN OPTIMIZATION
     * This check implies the row will be visible, so we draw it. */
    if ( !(rowRect.yMax < scrollPosition.y ||
           rowRect.yMin > scrollPosition.y + listArea.height) )
    {
		GUI.DrawTexture(new Rect(icon_size/4,rowRect.y+icon_size/8, icon_size, icon_size),IconGame[i],ScaleMode.ScaleToFit,true,0);
		
		GUI.skin.label.fontSize = icon_size/4;
		GUI.skin.label.font= fontHeading;
		
		GUI.Label( new Rect(icon_size + icon_size/4, (rowRect.y+(icon_size/8)), Screen.width-(4*icon_size) - 2*listMargin.x, icon_size/2),textHeading[i]);
		GUI.skin.label.fontSize = icon_size/5;
		GUI.skin.label.font = fontdetail;
		GUI.Label(new Rect(icon_size +icon_size /3, (rowRect.y+(icon_size/2.5f)),Screen.width-(3*icon_size) - 2*listMargin.x,icon_size/1.5f),textDetail[i]);
		
		if(GUI.Button(new Rect(Screen.width-icon_size*1.73f - 2*listMargin.x,rowRect.y+icon_size/1.9f, icon_size*1.2f,icon_size/2),"Download"))
		Application.OpenURL(textlink[i]);
    }
    
    // The row position advances for every row, drawn or not, so each row keeps a fixed place in
    // the content.
    rowRect.y += rowSize.y;
    /* END OPTIMIZATION */
}

GUI.EndScrollView();
}
 
 
public virtual int TouchToRowIndex(Vector2 touchPos)
{
	int selectedIndex = -1;

	// This local copy uses the same formula as the listSize field computed in OnGUI.
	Vector2 listSize = new Vector2((windowRect.width - (2*listMargin.x)), (windowRect.height - (2*listMargin.y)));
	
	// Touch y is measured from the bottom of the screen, so it is flipped before mapping. Example:
	// height 1080, touch y 880, scroll 100, window margin 20, list margin 10 gives 270, and 270 /
	// 197 is row 1.
	float viewSpaceTouchY = Screen.height - touchPos.y;
	float listSpaceTouchY = viewSpaceTouchY + scrollPosition.y;
	
	float windowSpaceTouchY = listSpaceTouchY - windowMargin.y;
	float listRectSpaceTouchY = windowSpaceTouchY - listMargin.y;
	
	selectedIndex = (int)(listRectSpaceTouchY / rowSize.y);
	// The result is capped at the last row, and a touch above the list gives a negative index.
	selectedIndex = Mathf.Min(selectedIndex, numRows - 1);

	return selectedIndex;
}

public virtual bool IsTouchInsideList(Vector2 touchPos)
{
		float viewSpaceTouchY = Screen.height - touchPos.y;
	Vector2 pos =new Vector2(touchPos.x, viewSpaceTouchY);

	// The hit area uses only the window and list margins, from the rectangles stored in OnGUI.
	Rect listArea = new Rect(listMargin.x + windowRect.x , listMargin.y + windowRect.y , listSize.x, listSize.y );

	return listArea.Contains(pos);
}
 
}
