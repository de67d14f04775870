/*
 * Pauses and resumes a race, and its pause screen restarts the level or leaves it. Update toggles
 * pause on Escape, the on-screen button p or the resume flag. Pausing stops game time and all
 * seven audio sources. Resuming plays them again, but music only when enabled. OnGUI draws five
 * stacked buttons while paused. Restart and Main Menu reset shared static race state, bank round
 * points for levels above 12 and load scene 5 or 0.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
	
	public static bool pause;
	
	public GameObject audio1;
	public GameObject audio2;
	public GameObject audio3;
	public GameObject audio4;
	public GameObject audio5;
	public GameObject audio6;
	public GameObject audioMusic;

	public Button p;
	
	public bool music=true;
	public static bool startSiren;
	public static bool loss;
	public static bool hide;
	public static bool win;
	public static bool go;
	
	public static bool start=true;
	public static bool start0=true;
	
	public Texture2D butResume;
	public Texture2D butResume_pressed;
	public Texture2D butMusicOn;
	public Texture2D butMusicOn_pressed;
	public Texture2D butMusicOff;
	public Texture2D butMusicOff_pressed;
	public Texture2D butRestart;
	public Texture2D butRestart_pressed;
	public Texture2D butMore;
	public Texture2D butMore_pressed;
	public Texture2D butMainMenu;
	public Texture2D butMainMenu_pressed;
	
	/// <summary>
	/// Layout values are computed once in Start; fY is rebuilt from the top on every OnGUI pass.
	/// </summary>
	private float fX;
	private float fY;
	private float fWidth;
	private float fHeight;
	/// <summary>
	/// Set by the on-screen Resume button and consumed by the next Update, which takes the unpause
	/// branch.
	/// </summary>
	private bool resume;
	private bool pauseButtonPressed;
	
	private GUIStyle stResume = new GUIStyle();
	private GUIStyle stMusicOn = new GUIStyle();
	private GUIStyle stMusicOff = new GUIStyle();
	private GUIStyle stRestart = new GUIStyle();
	private GUIStyle stMore = new GUIStyle();
	private GUIStyle stMainMenu = new GUIStyle();
	
	void Start () {
		
		stResume.active.background=butResume_pressed;
		stResume.hover.background=butResume;
		stResume.normal.background=butResume;
		stMusicOn.normal.background=butMusicOn;
		stMusicOn.active.background=butMusicOn_pressed;
		stMusicOff.normal.background=butMusicOff;
		stMusicOff.active.background=butMusicOff_pressed;
		stRestart.active.background=butRestart_pressed;
		stRestart.hover.background=butRestart;
		stRestart.normal.background=butRestart;
		stMore.active.background=butMore_pressed;
		stMore.hover.background=butMore;
		stMore.normal.background=butMore;
		stMainMenu.active.background=butMainMenu_pressed;
		stMainMenu.hover.background=butMainMenu;
		stMainMenu.normal.background=butMainMenu;
		
		
		
		// At width 1080 the buttons are 300 wide and centred at 540; at height 680 each row is 100
		// tall.
		fX = Screen.width/2f;
		fWidth=Screen.width/3.6f;
		fHeight=Screen.height/6.8f;
		
	}
	
	void Update () {	
		
		// The pause button is polled only while running, so it can pause but not unpause; Escape
		// toggles both ways.
		if (!pause)
			if (p.IsDownPressed()) pauseButtonPressed = true;
		
		
		if (Input.GetKeyDown(KeyCode.Escape) || pauseButtonPressed || resume) {	
			if (!pause) {
				// timeScale 0 halts scaled time and Invoke timers, while Update and OnGUI still
				// run and keep reading input.
				Time.timeScale = 0.0f;	
				
				audio1.audio.Pause();
				audio2.audio.Pause();
				audio3.audio.Pause();
				audio4.audio.Pause();
				audio5.audio.Pause();
				audio6.audio.Pause();
				audioMusic.audio.Pause();
				
				pause = true;	
				pauseButtonPressed = false;
				Menu.loadDisplayAd();
			} 
			else {
				Time.timeScale = 1.0f;
				
				audio1.audio.Play();
				audio2.audio.Play();
				audio3.audio.Play();
				audio4.audio.Play();
				audio5.audio.Play();
				audio6.audio.Play();
				// Music restarts only if it was not switched off on the pause screen.
				if (music)
					audioMusic.audio.Play();
				pause = false;
				resume = false;
			}
		}
	}
	
	void OnGUI(){
		if (pause)	{
			
			
			// Rows start at a tenth of the height and step by fHeight plus a fortieth of the
			// height; at height 680 they sit at 68, 185, 302, 419 and 536.
			fY=Screen.height/10;
			if (GUI.Button(new Rect(fX - fWidth/2, fY, fWidth, fHeight), string.Empty,stResume)) resume = true;
			
			
			fY+=fHeight+Screen.height/40;
			// Only one of the two music buttons is drawn, chosen by music; switching music on does
			// not play it here, and it starts on resume.
			if (!music && GUI.Button(new Rect(fX - fWidth/2, fY, fWidth, fHeight), string.Empty,stMusicOn)) music = true; 
			if (music && GUI.Button(new Rect(fX - fWidth/2, fY, fWidth, fHeight), string.Empty,stMusicOff)) {
				music = false;
				audioMusic.audio.Pause();
			}
			
			
			fY+=fHeight+Screen.height/40;
			if (GUI.Button(new Rect(fX - fWidth/2, fY, fWidth, fHeight), string.Empty,stRestart)) {
				// timeScale is global and outlives the scene load, so it is restored before
				// loading to keep the new scene from staying frozen.
				Time.timeScale = 1.0f;
				// For levels above 12, the round's points are added to the saved total before
				// being cleared; otherwise they are simply cleared.
				if (LevelMenu.Lvl > 12){
					Pt.totalPt+=Point.pt;
					PlayerPrefs.SetFloat ("dPt", Pt.totalPt);
					PlayerPrefs.Save ();
					Point.pt = 0.0f;
				}
				Point.pt = 0.0f;
				// These statics survive the scene load, so they are put back to their starting
				// values here.
				Button.angle=0.0f;
				VehicleControl.cont1 =false;
				VehicleControl.cont2 =false;
				VehicleControl.cont3 =false;
				EndGame.finish=false;
				EndGame.fail= false;
				EndGame.guiCallsSinceFinish=0;
				pause = false;
				resume = false;
				pauseButtonPressed = false;
				CurrentPT.driftCounting = false;
				CurrentPT.show = false;
				CurrentPT.Pt = 0;
				// Scene 5 is the same index that MenuFree loads for levels 13 to 15.
				Application.LoadLevel(5);
			}
			
			
			fY+=fHeight+Screen.height/40;
			if (GUI.Button(new Rect(fX - fWidth/2, fY, fWidth, fHeight), string.Empty,stMore)) {
				Menu.loadDisplayAd();
			}
			
			
			fY+=fHeight+Screen.height/40;
			if (GUI.Button(new Rect(fX - fWidth/2, fY, fWidth, fHeight), string.Empty,stMainMenu)) {
				// Same reset as Restart, then loads scene 0 instead.
				Time.timeScale = 1.0f;
				if (LevelMenu.Lvl > 12){
					Pt.totalPt+=Point.pt;
					PlayerPrefs.SetFloat ("dPt", Pt.totalPt);
					PlayerPrefs.Save ();
					Point.pt = 0.0f;
				}
				Point.pt = 0.0f;
				Button.angle=0.0f;
				VehicleControl.cont1 =false;
				VehicleControl.cont2 =false;
				VehicleControl.cont3 =false;
				EndGame.finish=false;
				EndGame.fail= false;
				EndGame.guiCallsSinceFinish=0;
				pause = false;
				resume = false;
				pauseButtonPressed = false;
				CurrentPT.driftCounting = false;
				CurrentPT.show = false;
				CurrentPT.Pt = 0;
				Application.LoadLevel(0);
			}
			
		}
	}
}
