/*
 * Draws the first level-select page: a 3x2 grid of level buttons, a next button, a back button and
 * lock icons. A level button stores its number in the static Lvl, which EndGame and LoadingGame
 * read, then loads scene 5. Levels 2 to 6 respond only when EndGame.access is greater than their
 * number minus one; level 1 is always open.
 */
using UnityEngine;

public class LevelMenu : MonoBehaviour 
{
	/// <summary>
	/// Scene index loaded after a level is chosen; LevelMenu2 uses the same value.
	/// </summary>
	private int loading = 5;
	
	/// <summary>
	/// Chosen level, 1 to 12. It is static, so it survives the scene load and the next scenes read
	/// it.
	/// </summary>
	public static int Lvl;

	public Texture2D lvl1;
	public Texture2D lvl2;
	public Texture2D lvl3;
	public Texture2D lvl4;
	public Texture2D lvl5;
	public Texture2D lvl6;
	public Texture2D next;
	public Texture2D back;
	public Texture2D backPressed;
	public Texture2D lockLvl;
	
	private GUIStyle stBack 	= new GUIStyle();
	
	private GUIStyle stLvl1 	= new GUIStyle();
	private GUIStyle stLvl2 	= new GUIStyle();
	private GUIStyle stLvl3  	= new GUIStyle();
	private GUIStyle stLvl4 	= new GUIStyle();
	private GUIStyle stLvl5 	= new GUIStyle();
	private GUIStyle stLvl6 	= new GUIStyle();
	private GUIStyle stNext 	= new GUIStyle();
	private GUIStyle stLock 	= new GUIStyle();
	
	/// <summary>
	/// Level buttons get only a normal background, so they look the same when pressed; only the
	/// back button has a pressed image.
	/// </summary>
	void Start()
	{
		stBack.normal.background = back;
		stBack.active.background = backPressed;
		
		stLvl1.normal.background = lvl1;
		stLvl2.normal.background = lvl2;
		stLvl3.normal.background = lvl3;
		stLvl4.normal.background = lvl4;
		stLvl5.normal.background = lvl5;
		stLvl6.normal.background = lvl6;
		stNext.normal.background = next;
		stLock.normal.background = lockLvl;
	}
	
	void Update () 
	{
	
	}

	void OnGUI()
	{
		//лесница передний вид
		if(GUI.Button(new Rect(Screen.width * 0.15f - Screen.width * 0.26f / 2
		                       ,Screen.height * 0.22f - Screen.height * 0.32f/2
		                       , Screen.width * 0.26f, Screen.height * 0.32f),string.Empty, stLvl1))
		{
			// Each rect is centred on a fraction of the screen: columns at 0.15, 0.43 and 0.71 of
			// the width, rows at 0.22 and 0.57 of the height, size 0.26w x 0.32h. On 1280x720 this
			// first button starts at x 192 - 166.4 = 25.6 and y 158.4 - 115.2 = 43.2.
			Lvl = 1;
			Application.LoadLevel(loading);
		}

		//лесница задний вид
		if(GUI.Button(new Rect(Screen.width * 0.43f - Screen.width * 0.26f / 2
		                       ,Screen.height * 0.22f - Screen.height * 0.32f/2
		                       , Screen.width * 0.26f, Screen.height * 0.32f),string.Empty, stLvl2) && EndGame.access > 1)
		{
			// GUI.Button is evaluated first, so a locked level is still drawn and still takes
			// clicks; the && test only skips the load. access 1 keeps this level closed and access
			// 2 opens it.
			Lvl = 2;
			Application.LoadLevel(loading);
		}

		//лесница ночью
		if(GUI.Button(new Rect(Screen.width * 0.71f - Screen.width * 0.26f / 2
		                       ,Screen.height * 0.22f - Screen.height * 0.32f/2
		                       , Screen.width * 0.26f, Screen.height * 0.32f),string.Empty, stLvl3) && EndGame.access > 2)
		{
			Lvl = 3;
			Application.LoadLevel(loading);
		}

		//Console
		if(GUI.Button(new Rect(Screen.width * 0.15f - Screen.width * 0.26f / 2
		                       ,Screen.height * 0.57f - Screen.height * 0.32f/2
		                       , Screen.width * 0.26f, Screen.height * 0.32f),string.Empty, stLvl4) && EndGame.access > 3)
		{
			Lvl = 4;
			Application.LoadLevel(loading);
		}

		//Castle
		if(GUI.Button(new Rect(Screen.width * 0.43f - Screen.width * 0.26f / 2
		                       ,Screen.height * 0.57f - Screen.height * 0.32f/2
		                       , Screen.width * 0.26f, Screen.height * 0.32f),string.Empty, stLvl5) && EndGame.access > 4)
		{
			Lvl = 5;
			Application.LoadLevel(loading);
		}

		//асфальт закат
		if(GUI.Button(new Rect(Screen.width * 0.71f - Screen.width * 0.26f / 2
		                       ,Screen.height * 0.57f - Screen.height * 0.32f/2
		                       , Screen.width * 0.26f, Screen.height * 0.32f),string.Empty, stLvl6) && EndGame.access > 5)
		{
			Lvl = 6;
			Application.LoadLevel(loading);
		}

		//button next
		if(GUI.Button(new Rect(Screen.width * 0.92f - Screen.width * 0.12f / 2
		                       ,Screen.height * 0.39f - Screen.width * 0.12f/2
		                       , Screen.width * 0.12f, Screen.width * 0.12f),string.Empty, stNext))
		{
			// This button is sized 0.12 of the width in both directions, so it stays square on any
			// aspect ratio.
			Application.LoadLevel(4);
		}

		//button back
		if(GUI.Button(new Rect(Screen.width * 0.5f - Screen.width * 0.27f / 2
		                       ,Screen.height * 0.87f - Screen.height * 0.138f/2
		                       , Screen.width * 0.27f, Screen.height * 0.138f),string.Empty, stBack))
		{		
			// LevelMenu2's back button loads the same scene 1.
			Application.LoadLevel(1);
		}



		//locks
		if(EndGame.access < 2)
		{
			// Lock icons are drawn after the level buttons, so they paint over them, and their
			// empty bodies do nothing. Lock n shows while access < n, the exact opposite of level
			// n's access > n - 1 test, so each slot shows either a lock or a working button.
			// Sizing 0.12w x 0.128w from the width alone keeps the icon's shape on any screen.
			if(GUI.Button(new Rect(Screen.width * 0.43f - Screen.width * 0.12f / 2
			                       ,Screen.height * 0.22f - Screen.width * 0.128f/2
			                       , Screen.width * 0.12f, Screen.width * 0.128f),string.Empty, stLock))
			{	}
		}
		if(EndGame.access < 3)
		{
			if(GUI.Button(new Rect(Screen.width * 0.71f - Screen.width * 0.12f / 2
			                       ,Screen.height * 0.22f - Screen.width * 0.128f/2
			                       , Screen.width * 0.12f, Screen.width * 0.128f),string.Empty, stLock))
			{	}
		}
		if(EndGame.access < 4)
		{
			if(GUI.Button(new Rect(Screen.width * 0.15f - Screen.width * 0.12f / 2
			                       ,Screen.height * 0.57f - Screen.width * 0.128f/2
			                       , Screen.width * 0.12f, Screen.width * 0.128f),string.Empty, stLock))
			{	}
		}
		if(EndGame.access < 5)
		{
			if(GUI.Button(new Rect(Screen.width * 0.43f - Screen.width * 0.12f / 2
			                       ,Screen.height * 0.57f - Screen.width * 0.128f/2
			                       , Screen.width * 0.12f, Screen.width * 0.128f),string.Empty, stLock))
			{	}
		}
		if(EndGame.access < 6)
		{
			if(GUI.Button(new Rect(Screen.width * 0.71f - Screen.width * 0.12f / 2
			                       ,Screen.height * 0.57f - Screen.width * 0.128f/2
			                       , Screen.width * 0.12f, Screen.width * 0.128f),string.Empty, stLock))
			{	}
		}
	}
}
