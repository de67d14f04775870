/*
 * Loads scene LevelMenu.Lvl + 5 asynchronously, so level 1 becomes scene 6.
 */
using UnityEngine;
using System.Collections;

public class LoadingGame : MonoBehaviour {
	
	IEnumerator Start () 
	{
		AsyncOperation aSync = Application.LoadLevelAsync(LevelMenu.Lvl + 5);
		// Yielding the operation keeps the coroutine alive until the load finishes.
		yield return aSync;
	}
}
