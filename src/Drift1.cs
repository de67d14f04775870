/*
 * Shows a fixed number picked by VehicleControl.car (1 to 6) in a white, left-aligned GUIText; any
 * other car value keeps the last number, which starts at 0.
 */
using UnityEngine;

public class Drift1 : MonoBehaviour
{
	private int drift;

	void Start () 
	{
	}
	
	void Update () 
	{
		if(VehicleControl.car == 1)
		{
			drift = 45;
		}
		if(VehicleControl.car == 2)
		{
			drift = 54;
		}
		if(VehicleControl.car == 3)
		{
			drift = 38;
		}
		if(VehicleControl.car == 4)
		{
			drift = 49;
		}
		if(VehicleControl.car == 5)
		{
			drift = 60;
		}
		if(VehicleControl.car == 6)
		{
			drift = 5;
		}

		// Position, in viewport units, and font size are set again every frame, so they follow
		// changes in screen size.
		Vector3 temp = transform.position;
		temp.x = 0.2f;
		temp.y = 0.747f;
		
		transform.position = temp;
		guiText.anchor = TextAnchor.MiddleLeft;
		guiText.alignment = TextAlignment.Left;
		guiText.fontSize = Screen.height/19;
		guiText.material.color = Color.white;
		guiText.text = string.Empty + drift;
		
	}
}
