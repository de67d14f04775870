/*
 * Drives a police light by its object's name. Spotlight follows VehicleControl.stopLight, while
 * Redlight and Bluelight alternate at intensity 8 every 0.3 s and take a range chosen per car.
 */
using UnityEngine;

public class PoliceFlashing : MonoBehaviour {
	
	bool redOn;
	
	void Start () {
		
	}
	
	void Update () {
		
		if (VehicleControl.stopLight)
		{
			if (this.gameObject.name == "Spotlight")
				light.intensity = 8.0f;
		} 
		else {
			if (this.gameObject.name == "Spotlight")
				light.intensity = 0.0f;
		}
		
		// d toggles every 0.3 s of scaled time, so the flashing stops while paused. Each object
		// has its own redOn, and both start false.
		if (!IsInvoking("d"))
			Invoke ("d",0.3f);
		
		
		// Range per car index 1 to 6; any other index keeps the last range set.
		if (this.gameObject.name == "Redlight") {
			if (VehicleControl.car == 1) 
				light.range = 1.0f;
			if (VehicleControl.car == 2) 
				light.range = 1.0f;	
			if (VehicleControl.car == 3) 
				light.range = 1.0f;	
			if (VehicleControl.car == 4) 
				light.range = 1.5f;
			if (VehicleControl.car == 5) 
				light.range = 1.0f;	
			if (VehicleControl.car == 6) 
				light.range = 2.0f;		
		}
		
		if (this.gameObject.name == "Bluelight") {
			if (VehicleControl.car == 1) 
				light.range = 2.0f;	
			if (VehicleControl.car == 2) 
				light.range = 1.0f;	
			if (VehicleControl.car == 3) 
				light.range = 1.5f;	
			if (VehicleControl.car == 4) 
				light.range = 1.5f;	
			if (VehicleControl.car == 5) 
				light.range = 1.5f;	
			if (VehicleControl.car == 6) 
				light.range = 2.0f;	
		}
		
	}
	
	/// <summary>
	/// Flips redOn and sets red and blue to opposite intensities. Both start false, so their first
	/// calls set red to 8 and blue to 0, and they alternate from there.
	/// </summary>
	void d() { 
		if (redOn) 
			redOn = false;
		else 
			redOn = true;
		
		if (redOn) {
			if (this.gameObject.name == "Redlight")
				light.intensity = 8.0f;
			if (this.gameObject.name == "Bluelight")
				light.intensity = 0.0f;
		} 
		else {
			if (this.gameObject.name == "Redlight")
				light.intensity = 0.0f;
			if (this.gameObject.name == "Bluelight")
				light.intensity = 8.0f;
		}
	}
}
