/*
 * Runs the main menu. At Start it begins an endless pulse on the play button, creates the
 * AudioSource used for click sounds and resets the time scale to 1. It also counts this visit in
 * the RateUs preference, logs the screen and shows a banner through the SDK instance. Each button
 * handler plays the click and then toggles panels, opens the rate or more-games URL, or quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Xml.Schema;

public class MainMenuUI : MonoBehaviour
{
    public static bool firstLoad = false;

    public AudioClip BtnClickClip;
    AudioSource srcBtnClick;

    public GameObject MainMenu;
    public GameObject panelLevel;
    public GameObject exit_Panel;
    public GameObject btnPlay;

    private void Start()
    {
        PopUpPlay();
        // PlaySound uses this source, so the button handlers rely on Start having run first.
        srcBtnClick = gameObject.AddComponent<AudioSource>();
        // Time.timeScale persists across scene loads, so this undoes any pause set elsewhere.
        Time.timeScale = 1;
        Preferences.Instance.RateUs++;
        print(Preferences.Instance.RateUs);
        
        ZalrefenSdk.Instance.LogScreen("Main Menu");
       ZalrefenSdk.Instance.ShowBanner();
    }

    void PopUpPlay ()
    {
        // Scales to 0.95 and then back to 1, 0.2 seconds each, and restarts itself from the final
        // callback.
        btnPlay.transform.DOScale(0.95f, 0.2f).OnComplete (delegate () 
        {
          btnPlay.transform.DOScale(1f, 0.2f).OnComplete (delegate () 
            { 
                PopUpPlay();
            });
        });
    }

    public void btn_Play()
    {
        PlaySound();
         MainMenu.SetActive(false);
         panelLevel.SetActive(true);
    }
    public void btn_RemoveAds()
    {
        PlaySound();
    }
    public void btn_help()
    {
        PlaySound();
        MainMenu.SetActive(false);
    }
    public void btn_help_Back()
    {
        PlaySound();
        MainMenu.SetActive(true);
    }
    public void btn_More_Fun()
    {
        PlaySound();
        Application.OpenURL(ZalrefenSdk.Instance.MoreFunURL());
        ZalrefenSdk.Instance.LogEvent("More Games", "More", "More Games", 1L);

    }
    public void btn_rate_Now()
    {
        PlaySound();
        MainMenu.SetActive(true);
        Application.OpenURL(ZalrefenSdk.Instance.RateUsURL());
        ZalrefenSdk.Instance.LogEvent("Ratings", "Rate Us : " + 1, "Rate", 1L);
    }
    public void btn_rate_Later()
    {
        PlaySound();
        MainMenu.SetActive(true);
    }
    public void btn_Exit()
    {
        PlaySound();
        exit_Panel.SetActive(true);
    }
    public void btn_Exit_Yes()
    {
        PlaySound();
        Application.Quit();
    }
    public void btn_Exit_No()
    {
        PlaySound();
        exit_Panel.SetActive(false);
        MainMenu.SetActive(true);
    }
    public void PlaySound()
    {
        srcBtnClick.clip = BtnClickClip;
        srcBtnClick.Play();
    }
}
