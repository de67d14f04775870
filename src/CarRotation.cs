/*
 * Turns the assigned plane about its vertical axis, adding half a degree on each scheduled call of
 * f.
 */
using UnityEngine;

public class CarRotation : MonoBehaviour {
	public GameObject plane;
	private float angle;
	
	private void Start () {
		
	}

	private void Update () {
		if(!IsInvoking("f")){
			Invoke("f", 0.01f);
		}	
	}
	
	private void f(){
		angle += 0.5f;
		plane.transform.eulerAngles = new Vector3(0, angle, 0);
	}
	
}
