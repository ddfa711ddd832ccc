/*
 * Starts the level-selection dialog, then loads MainMenu after three seconds of scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScene : MonoBehaviour {
	// Use this for initialization
	void Start () {
		LevelSelection.startDialog();

		StartCoroutine(lateStart());
	}
	
	IEnumerator lateStart()
	{
		yield  return new WaitForSeconds(3f);
		Application.LoadLevel ("MainMenu");
	}
}
