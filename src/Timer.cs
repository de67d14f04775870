/*
 * Counts down a per-level time limit, shows it as text and sets EndGame.fail when it reaches 0 min
 * 0 s. Start loads the static tm and ts from LevelMenu.Lvl. While the run is neither failed nor
 * finished, Update keeps a one-second Invoke of f pending, and f takes off one second per call.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	
	public static int ts;
	public static int tm;
	
	void Start () {
		// Levels 13 to 15 get 1000 minutes, and Update shows "-" for them instead of the time.
		switch(LevelMenu.Lvl)
		{
		case 1:
			tm = 0;
			ts = 20;
			break;
		case 2:
			tm = 0;
			ts = 25;
			break;
		case 3:
			tm = 0;
			ts = 35;
			break;
		case 4:
			tm = 0;
			ts = 25;
			break;
		case 5:
			tm = 0;
			ts = 45;
			break;
		case 6:
			tm = 1;
			ts = 05;
			break;
		case 7:
			tm = 0;
			ts = 35;
			break;
		case 8:
			tm = 0;
			ts = 55;
			break;
		case 9:
			tm = 1;
			ts = 25;
			break;
		case 10:
			tm = 1;
			ts = 35;
			break;
		case 11:
			tm = 1;
			ts = 45;
			break;
		case 12:
			tm = 2;
			ts = 20;
			break;
		case 13:
			tm = 1000;
			ts = 0;
			break;
		case 14:
			tm = 1000;
			ts = 0;
			break;
		case 15:
			tm = 1000;
			ts = 0;
			break;
			
		}
	}
	
	void Update () {
		if(!EndGame.fail && !EndGame.finish)
		{
	// Checking IsInvoking keeps at most one tick queued, so the clock drops one second per second
	// instead of once per frame.
	if(!IsInvoking("f"))
		  	 Invoke("f",1);
		}
			transform.position = new Vector3(0.805f, 0.921f, 1);
			guiText.anchor = TextAnchor.MiddleLeft;
				guiText.alignment = TextAlignment.Left;
				guiText.fontSize = Screen.height/17;
				guiText.material.color = Color.white;
				if(ts == 0 && tm == 0)
					guiText.material.color = Color.red;
				guiText.text = "" + tm + " min " + ts + " s.";
				if(LevelMenu.Lvl > 12)
				guiText.text = "-";
		
	}

	void f()
	{
		// A tick that was already scheduled when the run failed or finished does not count.
		if(EndGame.fail || EndGame.finish)
			return;
		ts--;
		// When the seconds go below zero a minute is borrowed, so 1 min 0 s becomes 0 min 59 s.
		if (ts < 0) 
		   {
				ts = 59;
				tm--;
		   } 
		if (ts == 0 && tm == 0) 
		{
			EndGame.fail = true;
		}
	
			
	}

}
