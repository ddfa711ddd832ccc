/*
 * Drives a loading slider while the GamePlay scene loads in the background, and holds scene
 * activation until the bar has tweened to full.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Slider load;
    private AsyncOperation async;
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        async = SceneManager.LoadSceneAsync("GamePlay");
        // While activation is held, Unity's progress stops at 0.9, so _Loading treats 0.9 as
        // finished.
        async.allowSceneActivation = false;
        _Loading();
        ZalrefenSdk.Instance.ShowBanner();
        ZalrefenSdk.Instance.ShowNative();
        ZalrefenSdk.Instance.HideBanner();
    }

    public void _Loading() {
        // Each one-second tween toward the current progress re-invokes this method half a second
        // later; at 0.9 a four-second tween fills the bar and then activates the scene.
        if (async.progress >= 0.9f) {
            load.DOValue(1f, 4).OnComplete(() => {
                async.allowSceneActivation = true;
                ZalrefenSdk.Instance.HideBanner();
                ZalrefenSdk.Instance.HideNative();
            }).WaitForCompletion();
        }else
        {
            load.DOValue(async.progress, 1f).OnComplete(() => {                
                Invoke("_Loading", .5f);
            }).WaitForCompletion();
        }
    }

    void Update1()
    {
        if(async != null)
        {
            if(async.progress >= 0.9f)
            {
                load.value = 1;
            }
            else
            {
                load.value = async.progress;
            }

        }
    }
}
