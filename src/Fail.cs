/*
 * Clears its GUIText each frame and, while EndGame.fail is set, shows a large red "FAIL!".
 */
using UnityEngine;

public class Fail : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
		// Update still runs while EndGame holds timeScale at 0.
		guiText.text = string.Empty;

		if(EndGame.fail)
		{
			Vector3 temp = transform.position;
			temp.x = 0.5f;
			//smartphone
			temp.y = 0.66f;
			
			transform.position = temp;
			guiText.anchor = TextAnchor.LowerCenter;
			guiText.alignment = TextAlignment.Center;
			guiText.fontSize = Screen.height/9;
			guiText.material.color = Color.red;
			guiText.text = "FAIL!";
		}
	}
}
