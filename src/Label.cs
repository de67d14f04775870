/*
 * Sets its GUIText to green at one eighth of the screen height, once.
 */
using UnityEngine;

public class Label : MonoBehaviour 
{

	void Start ()
	{
		guiText.fontSize = Screen.height/8;
		guiText.material.color = Color.green;
	}
	
	void Update () 
	{
	
	}
}
