/*
 * Shows the point balance totalPt, which starts at 1000 until Menu loads a saved value; Menu
 * purchases spend from it.
 */
using UnityEngine;

public class Pt : MonoBehaviour {
	
	public static float totalPt=1000;
	
	void Start () {
		
	}
	
	void Update () {
		
		Vector3 position=transform.position;
		position.x = 0.68f;
		position.y = 0.864f;
		transform.position = position;
		guiText.anchor = TextAnchor.MiddleLeft;
		guiText.alignment = TextAlignment.Left;
		guiText.fontSize = Screen.height/19;
		guiText.material.color = Color.white;
		guiText.text = totalPt + " PT";
	}
}
