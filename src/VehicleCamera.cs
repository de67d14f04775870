/*
 * Drives the player camera as either a smoothed chase view behind the target, with two distance
 * presets, or a fixed view taken from cameraswitchView[0]. Update widens the field of view with
 * VehicleControl.speed. It cycles the mode on a button press and shares the mode through
 * VehicleControl.swCam. AdjustLineOfSight pulls the chase camera in front of anything its raycast
 * hits.
 */
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
	public float smooth = 0.3f;

	public float distance = 5;

	public float haight = 3;
	public LayerMask lineOfSightMask = 0;

	public Transform target;

	int xAng;
	public Transform[] cameraswitchView;
	public Button switchCamera;
	float yVelocity;
	float xVelocity;
	int switchCam;
	

	void Update()
	{
		// Speed 100 gives 65 degrees; from 200 up it stays at 70.
		camera.fieldOfView = Mathf.Clamp(VehicleControl.speed/20 + 60, 60,70);
		
		
		if(switchCamera.IsDownPressed())
		{
			// The mode cycles 0, 1, 2 and back to 0.
			switchCam ++;
			if(switchCam > 2)
			{
				switchCam = 0;
			}
			VehicleControl.swCam = switchCam;
		}
		
		if(switchCam < 2)
		{
			// Later checks override earlier ones for each car, so car 5 ends with height 1.5 and
			// distance 7.
			if(switchCam == 0)
			{
			distance = 6;
			haight = 2;
			if(VehicleControl.car == 3)
			{
				distance = 7;
			}
			if(VehicleControl.car == 4)
			{
				haight = 3.5f;
			}
			if(VehicleControl.car == 5)
			{
				haight = 1.5f;
			}
			if(VehicleControl.car == 6)
			{
				haight = 1.8f;
			}
			if(VehicleControl.car == 5 || VehicleControl.car == 6)
			{
				distance = 7;
			}
			
			}
			if(switchCam == 1)
			{
				distance = 9;
			haight = 4;
			if(VehicleControl.car == 4)
				{
					haight = 3;
				}
			if(VehicleControl.car == 4)
			{
				distance = 10;
			}
			
			if(VehicleControl.car == 5)
			{
				haight = 3;
			}
			if(VehicleControl.car == 6)
			{
				haight = 3.6f;
			}
			if(VehicleControl.car == 5 || VehicleControl.car == 6)
			{
				distance = 10.5f;
			}
				
					 
			}
		// Yaw eases toward the target's heading over roughly smooth seconds, while the pitch
		// actually applied comes from xAng.
		float wantedAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y,target.eulerAngles.y, ref yVelocity, smooth);

		float wantedPitch = Mathf.SmoothDampAngle(transform.eulerAngles.x,target.eulerAngles.x, ref xVelocity, smooth);
		
		Vector3 dis = target.position;
		dis += Quaternion.Euler(wantedPitch, wantedAngle, 0) * new Vector3(0, 0, -distance);
		if(switchCam == 0)
		xAng = 20;
		if(switchCam == 1)
		xAng = 28;
			transform.eulerAngles = new Vector3(xAng, wantedAngle , 0);
	
		Vector3 backward = transform.rotation * -Vector3.forward;
	  	 float adjustedDistance = AdjustLineOfSight(target.position + new Vector3(0, haight, 0), backward);
			
		transform.position = target.position + new Vector3(0, haight, 0) + backward * adjustedDistance;		  
		}
		else
		{
			// Mode 2 snaps to the anchor's position but turns toward its rotation gradually, at a
			// rate scaled by frame time.
			transform.position = cameraswitchView[0].position;
			transform.rotation = Quaternion.Lerp(transform.rotation, cameraswitchView[0].rotation, Time.deltaTime * 10);
		}
	}

	float AdjustLineOfSight(Vector3 target, Vector3 direction) {
		RaycastHit hit;

		// Casts from the raised look point backwards up to distance. A hit shortens the offset so
		// the camera sits at the obstacle instead of behind it.
		if(Physics.Raycast(target, direction,out hit, distance,lineOfSightMask.value)){
			return hit.distance;
		} else{
			return distance;
		}
	}
}
