/*
 * Resets time scale, starts the level-selection dialog and loads GamePlay synchronously.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour
{
	void Start () {
		Time.timeScale = 1;
		LevelSelection.startDialog();

		Application.LoadLevel("GamePlay");
		Invoke("LateStart",1f);



	}

	void LateStart()
	{
	}
	
}
