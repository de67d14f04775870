/*
 * Counts time spent off the road: while VehicleControl.OutRoad holds, f runs every 0.07 s of
 * scaled time.
 */
using UnityEngine;

public class Out : MonoBehaviour {
	
	public static int ts=0;
	public static int tm,tms;
	public static float t;
	
	void Start () {
		
	}
	
	void Update () {
		
		if (VehicleControl.OutRoad)
			if(!IsInvoking("f"))
				Invoke ("f",0.070f);
		
		
		
		guiText.fontSize = Screen.width/20;
		guiText.material.color = Color.red;
		guiText.text = "Out: " + tm + " min "+ ts + " sec   "+ tms;
		
	}
	
	/// <summary>
	/// tms carries into ts at 10, and ts carries into tm at 60.
	/// </summary>
	void f(){
		t+=0.1f;
		tms+=1;
		if (tms>9){
			tms=0;
			ts+=1;
			if (ts>59){
				ts=0; 
				tm+=1;
			}
		}
		
	}
}
