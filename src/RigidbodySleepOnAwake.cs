/*
 * Puts the attached rigidbody to sleep as the object awakes.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class RigidbodySleepOnAwake : MonoBehaviour {
	public void Awake () {
		rigidbody.Sleep();
	}
}
