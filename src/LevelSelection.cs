/*
 * Runs the level selection menu. It locks every level button past the unlocked count, stores the
 * chosen level in Preferences and loads the loading scene. It also slides a strip of buttons one
 * page left or right with iTween while briefly disabling the arrow buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	public AudioClip BtnClickClip;
	private AudioSource srcBtnClick;
	public GameObject mainMenu,levelSelection,btnPlay;
	float xInitial = 2170f;
	public Button[] levels;
	public Sprite lockSprite;
	public Button next, previous;
	public GameObject levelPart;
	float segment,sSegment;
	int count = 1;
	int levelCount = 1;
	void Start(){
		segment = levelPart.transform.position.x / 0.99f;

		float x = levelPart.transform.position.x;
		Debug.Log("Swift Width: " + x);
		sSegment = x / 6.25f;
		Debug.Log("One Segment: " + sSegment);
		srcBtnClick = gameObject.AddComponent<AudioSource> ();
		Time.timeScale = 1;

		for (int i = 0; i < levels.Length; i++) {
			
			// Button i is for level i+1, so with LevelUnlock 3 buttons 0 to 2 are enabled; each
			// button needs a child named Lock.
			if (i <= Preferences.Instance.LevelUnlock-1) {
				levels [i].enabled = true;
				
				levels[i].gameObject.transform.Find("Lock").gameObject.SetActive(false);
			} else {
				levels[i].gameObject.transform.Find("Lock").gameObject.SetActive(true);
				levels [i].enabled = false;
			}
		}
	}
	public void btn_back(){
		PlaySound ();
		mainMenu.SetActive (true);
		levelSelection.SetActive (false);
		btnPlay.SetActive(false);
	}
	public void btnSelectLevel(int levelNum){
		PlaySound ();
		levelCount=levelNum;
		Preferences.Instance.Level = levelNum;
		btnPlay.SetActive(true);
	}
	public void BtnPlayLevel(){
		PlaySound ();
		startDialog();
		Preferences.Instance.Level = levelCount;
		Application.LoadLevel ("LoadingScene");
	}

	/// <summary>
	/// NextPre runs before count changes. From page 1, Next sets count to 2 and leaves next
	/// disabled because no re-enable coroutine starts there. Previous back to count 1 likewise
	/// leaves previous disabled, so the strip moves between two pages.
	/// </summary>
	public void BtnNext(){
		NextPre ();
		iTween.MoveBy (levelPart, iTween.Hash("x",-segment,"linear","easeInOutExpo","time",2f));
		count++;
		next.enabled = false;
		if(count != 2){
			StartCoroutine (WaitInNextPre());
		}

	}
	
	public void BtnPrevious(){
		NextPre ();
		iTween.MoveBy (levelPart, iTween.Hash("x", segment, "linear","easeInOutExpo", "time", 1.8f));
		count--;
		previous.enabled = false;

		if(count != 1){
			StartCoroutine (WaitInNextPre());
		}
	}

	void NextPre(){
		if (count > 2) {
			next.enabled = false;
		} else {
			next.enabled = true;
		}
		if (count < 1) {
			previous.enabled = false;
		} else {
			previous.enabled = true;
		}
	}

	IEnumerator WaitInNextPre(){
		yield return new WaitForSeconds(2f);
		next.enabled = true;
		previous.enabled = true;
	}
	public static void startDialog ()
	{
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);

		Handheld.StartActivityIndicator ();
	}

	public void PlaySound(){
		FindObjectOfType<MainMenuUI>().PlaySound();
	}
}
