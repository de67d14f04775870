/*
 * Shows the current round's points pt as white text at viewport (0.76, 0.7); Pause adds pt into
 * Pt.totalPt for levels above 12.
 */
using UnityEngine;

public class Point : MonoBehaviour {
	
	public static float pt=0;
	
	void Start () {
		
	}
	
	void Update () {
		
		Vector3 position=transform.position;
		position.x = 0.76f;
		position.y = 0.7f;
		position.z = 1.0f;
		transform.position = position;
		guiText.anchor = TextAnchor.MiddleLeft;
		guiText.alignment = TextAlignment.Left;
		guiText.fontSize = Screen.height/13;
		guiText.material.color = Color.white;
		guiText.text = pt + " PT";
	}
}
