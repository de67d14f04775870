/*
 * Each frame maps the selected car number to a fixed acceleration figure and shows it in a GUIText
 * pinned to a fixed viewport spot.
 */
using UnityEngine;

public class Accel : MonoBehaviour {
	public static int accel;

	private void Start () {
		
	}

	private void Update () {
		// Car numbers outside 1 to 6 keep the previous value, which starts at 0.
		if(VehicleControl.car==1){accel=95;}
		if(VehicleControl.car==2){accel=118;}
		if(VehicleControl.car==3){accel=137;}
		if(VehicleControl.car==4){accel=146;}
		if(VehicleControl.car==5){accel=155;}
		if(VehicleControl.car==6){accel=124;}

		Vector3 temp = transform.position;
		temp.x=0.209f;temp.y=0.826f;
		transform.position = temp;
		
		guiText.anchor = TextAnchor.MiddleLeft;
		guiText.alignment = TextAlignment.Left;
		guiText.fontSize = Screen.height/19;
		guiText.material.color=Color.white;
		
		guiText.text = "" + accel;
	}	
}
