/*
 * Level-select screen for levels 13 to 15: each of three picture buttons stores its level in
 * LevelMenu.Lvl and loads scene index 5, and Back returns to scene 1.
 */
using UnityEngine;

public class MenuFree : MonoBehaviour {
	
	
	public Texture2D lvl1;
	public Texture2D lvl2;
	public Texture2D lvl3;
	
	/// <summary>
	/// Scene index loaded by the three level buttons.
	/// </summary>
	private int loading=5;

	public Texture2D back;
	public Texture2D backPressed;
	
	private GUIStyle stBack = new GUIStyle();
	private GUIStyle stLvl1 = new GUIStyle();
	private GUIStyle stLvl2 = new GUIStyle();
	private GUIStyle stLvl3 = new GUIStyle();
	
	void Start () {
		
		stBack.normal.background = back;
		stBack.active.background = backPressed;
		
		// The level styles set only a normal background, so they show no pressed image.
		stLvl1.normal.background = lvl1;
		stLvl2.normal.background = lvl2;
		stLvl3.normal.background = lvl3;
		
		
	}
	
	void Update () {
		
		
	}
	
	
	void OnGUI (){
		
		
		// Buttons are centred at 20%, 50% and 80% of the width and are 26% wide; at width 1000 the
		// first spans 70 to 330.
		if (GUI.Button(new Rect(0.2f*Screen.width - Screen.width*0.26f / 2, 0.4f*Screen.height - Screen.height*0.32f / 2, Screen.width*0.26f, Screen.height*0.32f),string.Empty,stLvl1)){
			LevelMenu.Lvl = 13;
			Application.LoadLevel(loading);	
		}
		
		if (GUI.Button(new Rect(0.5f*Screen.width - Screen.width*0.26f / 2, 0.4f*Screen.height - Screen.height*0.32f / 2, Screen.width*0.26f, Screen.height*0.32f),string.Empty,stLvl2)){	
			LevelMenu.Lvl = 14;
			Application.LoadLevel(loading);	
		}
		
		if (GUI.Button(new Rect(0.8f*Screen.width - Screen.width*0.26f / 2, 0.4f*Screen.height - Screen.height*0.32f / 2, Screen.width*0.26f, Screen.height*0.32f),string.Empty,stLvl3)){
			LevelMenu.Lvl = 15;
			Application.LoadLevel(loading);
			
		}
		
		
		if (GUI.Button(new Rect(0.5f*Screen.width - Screen.width*0.27f / 2, 0.87f*Screen.height - Screen.height*0.138f / 2, Screen.width*0.27f, Screen.height*0.138f),string.Empty,stBack)){		
			Application.LoadLevel(1);
		}
		
		
	}
	
	
	
	
}
