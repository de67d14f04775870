/*
 * Shows LevelMenu.Lvl with at least two digits, green for level 1 and red otherwise, sized to
 * screen width.
 */
using UnityEngine;

public class Lvl : MonoBehaviour
{
	
	private string zero;
	void Start () {
		
	}
	
	void Update () {
		zero = string.Empty;
		if (LevelMenu.Lvl < 10) {
			zero = "0";
		}
			
		guiText.fontSize = Screen.width/14;
		guiText.material.color = Color.red;
		if (LevelMenu.Lvl == 1)
			guiText.material.color = Color.green;
		guiText.text = zero+LevelMenu.Lvl;
	}
}
