/*
 * Runs one gameplay scene. On load it shows a wait panel, resets time and audio, slides in the
 * mission panel and logs the level. Its button handlers pause, resume, replay, advance or leave by
 * loading scenes. GameOver and LevelComplete share two flags, so only the first outcome reported
 * shows its panel and then asks the SDK singleton for ad sequence 2 and the banner. Level numbers
 * are read from and written to Preferences, capped by LevelManager.Levels.Length.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class GameManager : MonoBehaviour
{
	public GameObject pnLevelComplete, pnGamePlay, pnGameOver, pnPause, nextButton, pnPleaseWait,pnHelp;

	public GameObject btnReplay,pnMission;
	public GameObject finalRotatingPart;
	public LevelManager levelManager;
	public GameObject freakPanels;
	public AudioClip buttonClick, levelCompletSount;
	AudioSource audioSource;
	public GameObject leftRight;

	void Start ()	
	{

		print("Level No is Equal to "+Preferences.Instance.Level);

		if (Preferences.Instance.Level == 1) {
			grassyGround.GetComponent<MeshRenderer>().material = groundMaterial;
		}
		audioSource = GameObject.Find ("GameManager").GetComponent<AudioSource>();
		pnMission.transform.DOLocalMoveX (0, 1f, false).SetEase (Ease.OutBounce).OnComplete (() => {
		});
		// Time scale and listener pause carry over between scene loads, so both are reset in case
		// the scene was left while paused; HideBlankScreen's scaled wait also needs a non-zero
		// scale to finish.
		Time.timeScale = 1;
		AudioListener.pause = false;
        if (!levelManager)
        {
            levelManager = FindObjectOfType<LevelManager>();
        }
		StartCoroutine (HideBlankScreen());
		Invoke("PlacingButton",2f);
		ZalrefenSdk.Instance.LogEvent("Game Play","Play","Played",1);
		ZalrefenSdk.Instance.LogScreen("Level : "+Preferences.Instance.Level);
		ZalrefenSdk.Instance.HideBanner();
		
	}

	public GameObject grassyGround;
	public Material groundMaterial;
	public bool rotateFerres;
	void Update ()
	{
		
		// Vector3.back times 10 turns the part 10 degrees per second about the negative Z axis; at
		// time scale 0 deltaTime is 0, so pausing stops it.
		if(rotateFerres)
		finalRotatingPart.transform.Rotate(Vector3.back * 10 * Time.deltaTime);

		
	}

	/// <summary>
	/// Awake runs before Start, so the wait panel covers the scene and sequence 1 is requested
	/// before play starts. HideBlankScreen clears the panel after 2 s.
	/// </summary>
	void Awake ()
	{
		pnPleaseWait.SetActive (true);
		ZalrefenSdk.Instance.ShowSequence(1);
		ZalrefenSdk.Instance.HideNative();
	}
     
    bool isCompleted;
    bool isOver;
	IEnumerator HideBlankScreen ()
	{
		yield return new WaitForSeconds (2f);
		pnPleaseWait.SetActive (false);
	}

	public void BtnHelp(){
		audioSource.PlayOneShot(buttonClick);
		pnHelp.SetActive(true);
		pnMission.transform.DOLocalMoveX (0, 1f, false).SetEase (Ease.OutBounce).OnComplete (() => {
		});
		freakPanels.SetActive(false);

	}

	public void btn_Next ()
	{
		
		audioSource.PlayOneShot(buttonClick);

		// Level only advances while it is below the number of level objects, so on the last level
		// (for example Level 10 of 10) Next reloads that same level.
		if (Preferences.Instance.Level < levelManager.Levels.Length)
			Preferences.Instance.Level++;
			
		pnPleaseWait.SetActive (true);
		Application.LoadLevel ("LoadingScene");
	}

	public void btn_MainMenu ()
	{
		audioSource.PlayOneShot(buttonClick);
		// This reset matters when leaving from the pause panel: lateMenuGo waits on scaled time,
		// and at scale 0 the half-second wait would never end.
		Time.timeScale = 1;
		StartCoroutine (lateMenuGo ());
	}

	IEnumerator lateMenuGo ()
	{
		pnPleaseWait.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel ("MainMenu");
	}

	public void btn_Replay ()
	{
		audioSource.PlayOneShot(buttonClick);
		pnPleaseWait.SetActive (true);
		// Level is left unchanged, so loading the loading scene again replays the current level.
		Application.LoadLevel ("LoadingScene");
	}

	public void btn_pause ()
	{
		audioSource.PlayOneShot(buttonClick);
		pnGamePlay.SetActive (false);
		pnPause.SetActive (true);
		freakPanels.SetActive(false);
		Time.timeScale = 0;
        ZalrefenSdk.Instance.ShowBanner();
        ZalrefenSdk.Instance.ShowSequence(2);
    }

	public void btn_resume ()
	{
		audioSource.PlayOneShot(buttonClick);
		Time.timeScale = 1;
		pnGamePlay.SetActive (true);
		pnPause.SetActive (false);
		freakPanels.SetActive(true);
        ZalrefenSdk.Instance.HideBanner();
    }

	public void btn_moreFun ()
	{
		audioSource.PlayOneShot(buttonClick);
		Application.OpenURL (ZalrefenSdk.Instance.MoreFunURL ());
	}

	public void GameOver ()
	{
		// Neither flag is cleared in this class. Whichever of GameOver and LevelComplete is called
		// first wins: the later call still sets its own flag but returns before starting its
		// coroutine.
		if (!isOver) {
			isOver = true;
		} else {
			return;
		}
		Debug.Log ("Game Over Fun");

		if (isCompleted)
			return;
		StartCoroutine (waitGameOver());


	}
    

    public void LevelComplete() {
        if (!isCompleted)
        {
            isCompleted = true;
        }
        else
        {
            return;
        }
        Debug.Log("Level Complete Fun");
        if (isOver)
            return;
           StartCoroutine (waitlevelComplete());

   }

	IEnumerator waitlevelComplete ()
	{
		yield return new WaitForSeconds (3f);
		if(Preferences.Instance.Level == 10)
			nextButton.SetActive(false);
		
		audioSource.PlayOneShot (levelCompletSount);
		// Unlocks the next level only when the finished level is the highest unlocked one and the
		// cap isn't reached; for example with LevelUnlock 3, finishing level 3 sets it to 4, while
		// replaying level 2 leaves it at 3.
		if (Preferences.Instance.Level == Preferences.Instance.LevelUnlock && Preferences.Instance.LevelUnlock < levelManager.Levels.Length) {
			Preferences.Instance.LevelUnlock++;
			ZalrefenSdk.Instance.LogEvent("Unlock Level","Level : "+Preferences.Instance.Level,"Unlocked",1);
		}
			freakPanels.SetActive(false);
		pnGamePlay.SetActive (false);
		pnLevelComplete.SetActive (true);
		ZalrefenSdk.Instance.ShowSequence(2);
        ZalrefenSdk.Instance.ShowBanner();
	}

	IEnumerator waitGameOver ()
	{
		// Unlike level complete, this panel appears at once and only the ad request waits 2 s.
		freakPanels.SetActive(false);
		pnGameOver.SetActive (true);
		pnGamePlay.SetActive (false);
		
		yield return new WaitForSeconds (2);
		ZalrefenSdk.Instance.ShowSequence(2);
        ZalrefenSdk.Instance.ShowBanner();
	}
}
