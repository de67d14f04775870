/*
 * Shows the price in points of the selected car, chosen from VehicleControl.car each frame, or a
 * dash while Menu.Lock is false.
 */
using UnityEngine;

public class Cost : MonoBehaviour {
	public static int cost;

	private void Start () {
			
	}

	private void Update () {
		// Car 1 has no entry, so selecting it leaves the previous car's cost.
		if(VehicleControl.car==2){cost=15000;}
		if(VehicleControl.car==3){cost=100000;}
		if(VehicleControl.car==4){cost=1500000;}
		if(VehicleControl.car==5){cost=5000000;}
		if(VehicleControl.car==6){cost=5000000;}
	
		Vector3 temp = transform.position;
		temp.x=0.672f;temp.y=0.786f;
		transform.position = temp;
		
		guiText.anchor = TextAnchor.MiddleLeft;
		guiText.alignment = TextAlignment.Left;
		guiText.fontSize = Screen.height/19;
		guiText.material.color=Color.white;
		guiText.text = cost+" PT";
		if(!Menu.Lock)
		guiText.text = "-";
	}	
}
