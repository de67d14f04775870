/*
 * Sets the starting cone count for LevelMenu.Lvl in Start and displays the current count every
 * frame; a count of zero turns the text red and sets EndGame.fail.
 */
using UnityEngine;

public class ConeCount : MonoBehaviour {
	public static int coneCount;

	private void Start () {
		// Levels outside 1 to 15 match no case, so coneCount keeps its previous static value.
		switch(LevelMenu.Lvl){
		case 1: coneCount=6;
			break;				
		case 2: coneCount=6;
			break;		
		case 3: coneCount=6;
			break;	
		case 4: coneCount=5;
			break;	
		case 5: coneCount=5;
			break;	
		case 6: coneCount=5;
			break;	
		case 7: coneCount=5;
			break;	
		case 8: coneCount=5;
			break;	
		case 9: coneCount=7;
			break;	
		case 10: coneCount=6;
			break;	
		case 11: coneCount=7;
			break;				
		case 12: coneCount=7;
			break;	
		case 13: coneCount=10;
			break;	
		case 14: coneCount=10;
			break;			
		case 15: coneCount=10;
			break;			
		}
	}

	private void Update ()	{
		Vector3 temp = transform.position;
		temp.x=0.805f;temp.y=0.825f;temp.z=1f;
		transform.position = temp;
	
		guiText.anchor = TextAnchor.MiddleLeft;
		guiText.alignment = TextAlignment.Left;
		guiText.fontSize = Screen.height/15;
		guiText.material.color=Color.white;
		// Negative counts are clamped to zero before display, and EndGame.fail is set again on
		// every frame while the count stays zero.
		if(coneCount<0){coneCount=0;}
		if(coneCount==0){guiText.material.color=Color.red;
			EndGame.fail=true;}
		guiText.text = "" + coneCount;
	}	
}
