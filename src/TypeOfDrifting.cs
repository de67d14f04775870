/*
 * Draws a mode-selection menu from textured IMGUI buttons and loads a scene by build index when
 * one of three of them is clicked. Start copies the assigned textures into the GUIStyles that
 * OnGUI uses on every GUI pass. The textures must therefore be set before the menu is drawn.
 */
using UnityEngine;

public class TypeOfDrifting : MonoBehaviour {
	
	public Texture2D free;
	public Texture2D race;
	public Texture2D back;
	public Texture2D backPressed;
	public Texture2D selType;
	public Texture2D freeDrift;
	public Texture2D missions;
	
	GUIStyle stFree = new GUIStyle();
	GUIStyle stRace = new GUIStyle();
	GUIStyle stBack = new GUIStyle();
	GUIStyle stSelect = new GUIStyle();
	GUIStyle stFreeDrift = new GUIStyle();
	GUIStyle stMissions = new GUIStyle();
	
	void Start () {
		stFree.normal.background = free;
		stRace.normal.background = race;
		stBack.normal.background = back;
		// The back button shows backPressed while it is held down.
		stBack.active.background = backPressed;
		stSelect.normal.background = selType;
		stFreeDrift.normal.background = freeDrift;
		stMissions.normal.background = missions;
	}
	
	void Update () {
	}
	
	void OnGUI()
	{
		// Each rect is centred on a fraction of the screen by subtracting half its size. On a
		// 1000-pixel-wide screen this button spans x 140 to 460.
		if(GUI.Button(new Rect(Screen.width * 0.3f - Screen.width*0.32f/2,
								Screen.height * 0.42f - Screen.height*0.38f/2,
								Screen.width*0.32f,
								Screen.height*0.38f),"",stFree))
		{
			Application.LoadLevel(2);
		}
		
		if(GUI.Button(new Rect(Screen.width * 0.7f - Screen.width*0.32f/2,
								Screen.height * 0.42f - Screen.height*0.38f/2,
								Screen.width*0.32f,
								Screen.height*0.38f),"",stRace))
		{
			Application.LoadLevel(3);
		}
		
		// This one is centred horizontally near the bottom, 27% of the screen wide, and returns to
		// scene index 0.
		if(GUI.Button(new Rect(Screen.width * 0.5f - Screen.width*0.27f/2,
								Screen.height * 0.87f - Screen.height*0.138f/2,
								Screen.width*0.27f,
								Screen.height*0.138f),"",stBack))
		{
			Application.LoadLevel(0);
		}
		
		if(GUI.Button(new Rect(Screen.width * 0.3f - Screen.width*0.2f/2,
								Screen.height * 0.67f - Screen.height*0.09f/2,
								Screen.width*0.2f,
								Screen.height*0.09f
								),"", stFreeDrift))
		{
		}
		
		if(GUI.Button(new Rect(Screen.width * 0.7f - Screen.width*0.22f/2,
								Screen.height * 0.67f - Screen.height*0.09f/2,
								Screen.width*0.22f,
								Screen.height*0.09f
								),"",stMissions))
		{
		}
		// Drawn only as a title image; its click result is ignored.
		GUI.Button(new Rect(Screen.width * 0.5f - Screen.width*0.68f/2,
								Screen.height * 0.12f - Screen.height*0.12f/2,
								Screen.width*0.68f,
								Screen.height*0.12f
								),"",stSelect);
	}
}
