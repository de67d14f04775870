/*
 * Draws the second level-select page, levels 7 to 12, with the same layout rules as LevelMenu but
 * with columns at 0.29, 0.57 and 0.85 of the width. A level button writes its number into
 * LevelMenu.Lvl, the shared static that EndGame and LoadingGame read, and loads scene 5. Level n
 * responds only when EndGame.access is greater than n - 1. A previous button at the left edge
 * loads scene 3 and a back button loads scene 1, and lock icons painted over closed levels do
 * nothing when pressed.
 */
using UnityEngine;

public class LevelMenu2 : MonoBehaviour 
{
	/// <summary>
	/// Same scene index that LevelMenu loads for its levels.
	/// </summary>
	private int loading = 5;
	
	public Texture2D lvl7;
	public Texture2D lvl8;
	public Texture2D lvl9;
	public Texture2D lvl10;
	public Texture2D lvl11;
	public Texture2D lvl12;
	public Texture2D prev;
	public Texture2D back;
	public Texture2D backPressed;
	public Texture2D lockLvl;
	
	/// <summary>
	/// Only the back button gets a pressed image; the other styles have only normal backgrounds.
	/// </summary>
	private GUIStyle stBack 	 = new GUIStyle();
	private GUIStyle stLvl7 	 = new GUIStyle();
	private GUIStyle stLvl8 	 = new GUIStyle();
	private GUIStyle stLvl9 	 = new GUIStyle();
	private GUIStyle stLvl10 	 = new GUIStyle();
	private GUIStyle stLvl11 	 = new GUIStyle();
	private GUIStyle stLvl12 	 = new GUIStyle();
	private GUIStyle stPrev 	 = new GUIStyle();
	private GUIStyle stLock 	 = new GUIStyle();
	
	void Start()
	{
		stBack.normal.background = back;
		stBack.active.background = backPressed;

		stLvl7.normal.background = lvl7;
		stLvl8.normal.background = lvl8;
		stLvl9.normal.background = lvl9;
		stLvl10.normal.background = lvl10;
		stLvl11.normal.background = lvl11;
		stLvl12.normal.background = lvl12;
		stPrev.normal.background = prev;
		stLock.normal.background = lockLvl;
	}
	
	void Update () 
	{
	
	}
	
	void OnGUI()
	{
		//лес белый снег
		if(GUI.Button(new Rect(Screen.width * 0.29f - Screen.width * 0.26f / 2
		                       ,Screen.height * 0.22f - Screen.height * 0.32f/2
		                       , Screen.width * 0.26f, Screen.height * 0.32f),string.Empty, stLvl7) && EndGame.access > 6)
		{
			// Level 7 needs access above 6, which EndGame sets when level 6 is finished with a
			// rating of 2 or more while access is 6. On 1280x720 this rect starts at x 371.2 -
			// 166.4 = 204.8.
			LevelMenu.Lvl = 7;
			Application.LoadLevel(loading);
		}
		//финал
		if(GUI.Button(new Rect(Screen.width * 0.57f - Screen.width * 0.26f / 2
		                       ,Screen.height * 0.22f - Screen.height * 0.32f/2
		                       , Screen.width * 0.26f, Screen.height * 0.32f),string.Empty, stLvl8) && EndGame.access > 7)
		{
			LevelMenu.Lvl = 8;
			Application.LoadLevel(loading);
		}
		//север
		if(GUI.Button(new Rect(Screen.width * 0.85f - Screen.width * 0.26f / 2
		                       ,Screen.height * 0.22f - Screen.height * 0.32f/2
		                       , Screen.width * 0.26f, Screen.height * 0.32f),string.Empty, stLvl9) && EndGame.access > 8)
		{
			LevelMenu.Lvl = 9;
			Application.LoadLevel(loading);
		}

		//лес зима
		if(GUI.Button(new Rect(Screen.width * 0.29f - Screen.width * 0.26f / 2
		                       ,Screen.height * 0.57f - Screen.height * 0.32f/2
		                       , Screen.width * 0.26f, Screen.height * 0.32f),string.Empty, stLvl10) && EndGame.access > 9)
		{
			LevelMenu.Lvl = 10;
			Application.LoadLevel(loading);
		}

		//лес лето
		if(GUI.Button(new Rect(Screen.width * 0.57f - Screen.width * 0.26f / 2
		                       ,Screen.height * 0.57f - Screen.height * 0.32f/2
		                       , Screen.width * 0.26f, Screen.height * 0.32f),string.Empty, stLvl11) && EndGame.access > 10)
		{
			LevelMenu.Lvl = 11;
			Application.LoadLevel(loading);
		}

		//адский лес
		if(GUI.Button(new Rect(Screen.width * 0.85f - Screen.width * 0.26f / 2
		                       ,Screen.height * 0.57f - Screen.height * 0.32f/2
		                       , Screen.width * 0.26f, Screen.height * 0.32f),string.Empty, stLvl12) && EndGame.access > 11)
		{
			// Level 12 opens at access 12, the highest value EndGame's unlock switch sets, after
			// level 11 is finished with a rating above 1.
			LevelMenu.Lvl = 12;
			Application.LoadLevel(loading);
		}

		//кнопка предыдущее меню
		if(GUI.Button(new Rect(Screen.width * 0.08f - Screen.width * 0.12f / 2
		                       ,Screen.height * 0.39f - Screen.width * 0.12f/2
		                       , Screen.width * 0.12f, Screen.width * 0.12f),string.Empty, stPrev))
		{
			// Placed at 0.08 of the width, mirroring LevelMenu's next button at 0.92, and sized
			// square from Screen.width.
			Application.LoadLevel(3);
		}
		
		//кнопка назад
		if(GUI.Button(new Rect(Screen.width * 0.5f - Screen.width * 0.27f / 2
		                       ,Screen.height * 0.87f - Screen.height * 0.138f/2
		                       , Screen.width * 0.27f, Screen.height * 0.138f),string.Empty, stBack))
		{		
			Application.LoadLevel(1);
		}
		
		//замки
		if(EndGame.access < 7)
		{
			// Lock n shows while access < n, the complement of level n's access > n - 1 test. With
			// access 9, locks cover levels 10 to 12 and levels 7 to 9 respond.
			if(GUI.Button(new Rect(Screen.width * 0.29f - Screen.width * 0.12f / 2
			                       ,Screen.height * 0.22f - Screen.width * 0.128f/2
			                       , Screen.width * 0.12f, Screen.width * 0.128f),string.Empty, stLock))
			{	}
		}
		if(EndGame.access < 8)
		{
			if(GUI.Button(new Rect(Screen.width * 0.57f - Screen.width * 0.12f / 2
			                       ,Screen.height * 0.22f - Screen.width * 0.128f/2
			                       , Screen.width * 0.12f, Screen.width * 0.128f),string.Empty, stLock))
			{	}
		}
		if(EndGame.access < 9)
		{
			if(GUI.Button(new Rect(Screen.width * 0.85f - Screen.width * 0.12f / 2
			                       ,Screen.height * 0.22f - Screen.width * 0.128f/2
			                       , Screen.width * 0.12f, Screen.width * 0.128f),string.Empty, stLock))
			{	}
		}
		if(EndGame.access < 10)
		{
			if(GUI.Button(new Rect(Screen.width * 0.29f - Screen.width * 0.12f / 2
			                       ,Screen.height * 0.57f - Screen.width * 0.128f/2
			                       , Screen.width * 0.12f, Screen.width * 0.128f),string.Empty, stLock))
			{	}
		}
		if(EndGame.access < 11)
		{
			if(GUI.Button(new Rect(Screen.width * 0.57f - Screen.width * 0.12f / 2
			                       ,Screen.height * 0.57f - Screen.width * 0.128f/2
			                       , Screen.width * 0.12f, Screen.width * 0.128f),string.Empty, stLock))
			{	}
		}
		if(EndGame.access < 12)
		{
			if(GUI.Button(new Rect(Screen.width * 0.85f - Screen.width * 0.12f / 2
			                       ,Screen.height * 0.57f - Screen.width * 0.128f/2
			                       , Screen.width * 0.12f, Screen.width * 0.128f),string.Empty, stLock))
			{	}
		}
	}
}
