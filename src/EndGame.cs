/*
 * Runs the end-of-level screens from static flags set elsewhere. While fail is set, Update freezes
 * time and OnGUI offers restart and menu buttons. Each button resets the shared race state in
 * VehicleControl, CurrentPT, Point, Button and ConeCount before it loads a scene. While finish is
 * set, OnGUI counts its own calls: the first call rates the run from 0 to 3 by level, cones and
 * seconds left, and the sixth adds the run's points to the saved total. Every call with a rating
 * above 1 can unlock the next level.
 */
using UnityEngine;

public class EndGame : MonoBehaviour 
{
	public static bool fail;
	public static bool finish;
	/// <summary>
	/// Rating from 0 to 3, set on the first finish call. It is static, so it keeps its value and
	/// the unlock check reads it again on each later call.
	/// </summary>
	public static int score;
	/// <summary>
	/// Counts OnGUI calls since finish was seen. OnGUI runs once per GUI event, often several times
	/// a frame, so the save at 6 comes within a few frames of the rating. Only the finish screen's
	/// menu button sets it back to 0.
	/// </summary>
	public static int guiCallsSinceFinish;

	/// <summary>
	/// Highest unlocked level. The level menus enable level n only when access &gt; n - 1, so the
	/// starting value 1 opens level 1 alone.
	/// </summary>
	public static int access = 1;

	public Texture2D butRestart;
	public Texture2D butRestart_pressed;
	public Texture2D butMainMenu;
	public Texture2D butMainMenu_pressed;
	
	private GUIStyle stRestart      = new GUIStyle();
	private GUIStyle stMainMenu   = new GUIStyle();

	private float fX, fY;
	private float fWidth, fHeight;

	void Start () 
	{
		stRestart.active.background = butRestart_pressed;
		stRestart.hover.background = butRestart;
		stRestart.normal.background = butRestart;

		stMainMenu.active.background = butMainMenu_pressed;
		stMainMenu.hover.background	= butMainMenu;
		stMainMenu.normal.background	= butMainMenu;

		// Button geometry is taken once here, so it does not follow later screen size changes. On
		// 1280x720 the width is about 355.6 and the height about 105.9, and fX - fWidth / 2
		// centres each button on x 640.
		fX = Screen.width / 2f;
		fWidth = Screen.width / 3.6f;
		fHeight = Screen.height / 6.8f;
	}
	
	void Update ()
	{
		// timeScale is global and survives scene loads, so every button below sets it back to 1
		// before loading.
		if(fail)
		{
			//тормозит игру
			Time.timeScale = 0;
		}
	}

	void OnGUI()
	{
		if(fail)
		{
			//обнуление очков
			Point.pt = 0;

			// Buttons stack down from a third of the screen height, with a gap of height/40. At
			// 720 pixels high the second button starts at 240 + 105.9 + 18 = 363.9.
			fY = Screen.height / 3;
			//рестарт
			if(GUI.Button(new Rect(fX - fWidth / 2, fY, fWidth,fHeight), string.Empty, stRestart))
			{
				Time.timeScale = 1;
				Point.pt = 0;
				Button.angle = 0;
				VehicleControl.cont1 = false;
				VehicleControl.cont2 = false;
				VehicleControl.cont3 = false;			
				finish = false;
				fail = false;
				CurrentPT.driftCounting = false;
				CurrentPT.show = false;
				CurrentPT.Pt = 0;
				ConeCount.coneCount = 1;

				// The level menus also load scene 5 after setting LevelMenu.Lvl, and Lvl is left
				// unchanged here.
				Application.LoadLevel(5);
			}
			fY += fHeight + Screen.height/40;
			//обратно в меню уровне
			if(GUI.Button(new Rect(fX - fWidth / 2, fY, fWidth,fHeight), string.Empty, stMainMenu))
			{
				Time.timeScale = 1;
				Point.pt = 0;
				Button.angle = 0;
				VehicleControl.cont1 = false;
				VehicleControl.cont2 = false;
				VehicleControl.cont3 = false;
				finish = false;
				fail = false;		
				CurrentPT.driftCounting = false;
				CurrentPT.show = false;
				CurrentPT.Pt = 0;
				ConeCount.coneCount = 1;

				Application.LoadLevel(0);
			}
		}

		if(finish)
		{
			//обнуление дрифтов последующих
			Drift.dr = false;
			guiCallsSinceFinish ++;
			
			//сохранение
			if(guiCallsSinceFinish == 6)
			{
				// Runs once, on the sixth call, adding this run's Point.pt to the stored total
				// under the key dPt.
				Pt.totalPt += Point.pt;
				PlayerPrefs.SetFloat("dPt", Pt.totalPt);
				PlayerPrefs.Save();
			}

			//выбор состояния
			if(guiCallsSinceFinish == 1)
			{
				// Starts at 1 and each test below can overwrite it, so the last matching test
				// wins. Level 1 with 6 cones and 7 seconds left sets 2 and then 3, and 1 cone with
				// 2 seconds gives 0. The 0 test needs fewer cones than the 2 test, so both never
				// match together. A level outside 1 to 12 keeps 1.
				score = 1;
				// The rating counts all the seconds left, minutes included.
				int secondsLeft = Timer.tm * 60 + Timer.ts;
				// With Timer.tm 1 and Timer.ts 5, secondsLeft is 65.
				switch(LevelMenu.Lvl)
				{
				case 1:
					if(ConeCount.coneCount > 3 && secondsLeft > 4)
					{
						score = 2;
					}
					if(ConeCount.coneCount == 6 && secondsLeft > 5)
					{
						score = 3;
					}
					if(ConeCount.coneCount < 2 && secondsLeft < 3)
					{
						score = 0;
					}
					break;
				case 2:
					if(ConeCount.coneCount > 3 && secondsLeft > 5)
					{
						score = 2;
					}
					if(ConeCount.coneCount == 6 && secondsLeft > 6)
					{
						score = 3;
					}
					if(ConeCount.coneCount < 2 && secondsLeft < 3)
					{
						score = 0;
					}
					break;
				case 3:
					if(ConeCount.coneCount > 3 && secondsLeft > 6)
					{
						score = 2;
					}
					if(ConeCount.coneCount == 6 && secondsLeft > 10)
					{
						score = 3;
					}
					if(ConeCount.coneCount < 2 && secondsLeft < 4)
					{
						score = 0;
					}
					break;
				case 4:
					if(ConeCount.coneCount > 3 && secondsLeft > 4)
					{
						score = 2;
					}
					if(ConeCount.coneCount == 5 && secondsLeft > 5)
					{
						score = 3;
					}
					if(ConeCount.coneCount < 2 && secondsLeft < 3)
					{
						score = 0;
					}
					break;
				case 5:
					if(ConeCount.coneCount > 3 && secondsLeft > 8)
					{
						score = 2;
					}
					if(ConeCount.coneCount == 5 && secondsLeft > 10)
					{
						score = 3;
					}
					if(ConeCount.coneCount < 2 && secondsLeft < 3)
					{
						score = 0;
					}
					break;
				case 6:
					if(ConeCount.coneCount > 3 && secondsLeft > 10)
					{
						score = 2;
					}
					if(ConeCount.coneCount == 5 && secondsLeft > 16)
					{
						score = 3;
					}
					if(ConeCount.coneCount < 2 && secondsLeft < 4)
					{
						score = 0;
					}		
					break;
				case 7:
					if(ConeCount.coneCount > 3 && secondsLeft > 7)
					{
						score = 2;
					}
					if(ConeCount.coneCount == 5 && secondsLeft > 9)
					{
						score = 3;
					}
					if(ConeCount.coneCount < 2 && secondsLeft < 3)
					{
						score = 0;
					}
					break;
				case 8:
					if(ConeCount.coneCount > 3 && secondsLeft > 10)
					{
						score = 2;
					}
					if(ConeCount.coneCount == 5 && secondsLeft > 14)
					{
						score = 3;
					}
					if(ConeCount.coneCount < 2 && secondsLeft < 3)
					{
						score = 0;
					}			
					break;
				case 9:
					if(ConeCount.coneCount > 4 && secondsLeft > 15)
					{
						score = 2;
					}
					if(ConeCount.coneCount == 7 && secondsLeft > 20)
					{
						score = 3;
					}
					if(ConeCount.coneCount < 3 && secondsLeft < 6)
					{
						score = 0;
					}			
					break;
				case 10:
					if(ConeCount.coneCount > 3 && secondsLeft > 16)
					{
						score = 2;
					}
					if(ConeCount.coneCount == 6 && secondsLeft > 21)
					{
						score = 3;
					}
					if(ConeCount.coneCount < 2 && secondsLeft < 6)
					{
						score = 0;
					}		
					break;
				case 11:
					if(ConeCount.coneCount > 4 && secondsLeft > 15)
					{
						score = 2;
					}
					if(ConeCount.coneCount == 7 && secondsLeft > 23)
					{
						score = 3;
					}
					if(ConeCount.coneCount < 3 && secondsLeft < 8)
					{
						score = 0;
					}	
					break;
				case 12:
					if(ConeCount.coneCount > 4 && secondsLeft > 15)
					{
						score = 2;
					}
					if(ConeCount.coneCount == 7 && secondsLeft > 28)
					{
						score = 3;
					}
					if(ConeCount.coneCount < 3 && secondsLeft < 10)
					{
						score = 0;
					}			
					break;
				}
			}
			//открывает следующий уровень
			if(score > 1)
			{
				// Raises access by one only when it equals the level just finished, so replaying
				// an earlier level, or any call after the raise, changes nothing. Level 12 has no
				// case here.
				switch(LevelMenu.Lvl)
				{
				case 1:
					if(access == 1)
					{
						access ++;
						// Saved under driftAccess at once, so the unlock is stored even if the
						// menu button is never pressed.
						PlayerPrefs.SetInt("driftAccess",access);
						PlayerPrefs.Save();
					}
					break;
				case 2:
					if(access == 2)
					{
						access ++;
						PlayerPrefs.SetInt("driftAccess",access);
						PlayerPrefs.Save();
					}
					break;
				case 3:
					if(access == 3)
					{
						access ++;
						PlayerPrefs.SetInt("driftAccess",access);
						PlayerPrefs.Save();
					}
					break;
				case 4:
					if(access == 4)
					{
						access ++;
						PlayerPrefs.SetInt("driftAccess",access);
						PlayerPrefs.Save();
					}
					break;
				case 5:
					if(access == 5)
					{
						access ++;
						PlayerPrefs.SetInt("driftAccess",access);
						PlayerPrefs.Save();
					}
					break;
				case 6:
					if(access == 6)
					{
						access ++;
						PlayerPrefs.SetInt("driftAccess",access);
						PlayerPrefs.Save();
					}
					break;
				case 7:
					if(access == 7)
					{
						access ++;
						PlayerPrefs.SetInt("driftAccess",access);
						PlayerPrefs.Save();
					}
					break;
				case 8:
					if(access == 8)
					{
						access ++;
						PlayerPrefs.SetInt("driftAccess",access);
						PlayerPrefs.Save();
					}
					break;
				case 9:
					if(access == 9)
					{
						access ++;
						PlayerPrefs.SetInt("driftAccess",access);
						PlayerPrefs.Save();
					}
					break;
				case 10:
					if(access == 10)
					{
						access ++;
						PlayerPrefs.SetInt("driftAccess",access);
						PlayerPrefs.Save();
					}
					break;
				case 11:
					if(access == 11)
					{
						access ++;
						PlayerPrefs.SetInt("driftAccess",access);
						PlayerPrefs.Save();
					}
					break;
				}
			}
			
			// The single finish button sits lower than the fail buttons, at height/2.4.
			fY = Screen.height / 2.4f;
			
			if(GUI.Button(new Rect(fX - fWidth / 2, fY, fWidth,fHeight), string.Empty, stMainMenu))
			{
				// Cleared so that a later finish starts the count again from 1, which repeats the
				// rating and the save.
				guiCallsSinceFinish = 0;
				Time.timeScale = 1;
				Point.pt = 0;
				Button.angle = 0;
				VehicleControl.cont1 = false;
				VehicleControl.cont2 = false;
				VehicleControl.cont3 = false;
				finish = false;
				fail = false;
				CurrentPT.driftCounting = false;
				CurrentPT.show = false;
				CurrentPT.Pt = 0;

				Application.LoadLevel(0);
			}
		}
	}
}
