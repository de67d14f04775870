/*
 * Shows the selected car's top speed in km/h as left-aligned white text at viewport position
 * (0.277, 0.905), sized to the screen height.
 */
using UnityEngine;

public class MaxSpeed : MonoBehaviour {
	
	public static int maxSpeed;
	
	void Start () {
		
	}
	
	void Update () {
		
		// A car index outside 1 to 6 leaves the static value unchanged, so it keeps its previous
		// value, or 0 before any match.
		if (VehicleControl.car == 1)
			maxSpeed = 162;
		if (VehicleControl.car == 2)
			maxSpeed = 168;
		if (VehicleControl.car == 3)
			maxSpeed = 185;
		if (VehicleControl.car == 4)
			maxSpeed = 203;
		if (VehicleControl.car == 5)
			maxSpeed = 225;
		if (VehicleControl.car == 6)
			maxSpeed = 176;
		
		Vector3 position=transform.position;
		position.x = 0.277f;
		position.y = 0.905f;
		transform.position = position;	
		guiText.anchor = TextAnchor.MiddleLeft;
		guiText.alignment = TextAlignment.Left;
		guiText.fontSize = Screen.height/19;
		guiText.material.color = Color.white;
		guiText.text = string.Empty +maxSpeed +" km/h";
	}
}
