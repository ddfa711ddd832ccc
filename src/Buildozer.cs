/*
 * Drives a dozer's blade and the level's progress. StartWork and StopWork tween the front part
 * between a lowered and a raised angle and set isStart, which gates sand collisions. While the
 * blade is working, hitting an object named Sand does one of two things. On level 6 it shrinks the
 * sand and lowers the upcoming part before completing the level. On other levels it destroys the
 * sand with a particle burst and calls LevelComplete once eight have been destroyed. Touching an
 * object named Plane ends the game. ProgressBar and ProgressBarBack step a counter against the
 * number of PickAble objects found at Start and show it as a percentage.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Buildozer : MonoBehaviour
{
    [Header("Level 1 Objects")]
    public Image fillImage;
    public Text progressCount;
    public int totalObjects;
    private float percentage;
    private GameObject[] objects;
    private int currCount;
    public GameObject front;

    public GameObject destroySandParticlse;

    public GameObject upcomingPart;
    public GameObject particles;
    public GameObject startButton;
    private bool isStart;

    int objCount;

    public GameObject rainParitcles;
    int randomNumber;

    public GameObject stromSand;

    private void Start()
    {
        // Random.Range with int arguments excludes the upper bound, so this picks 0, 1 or 2 and
        // turns rain on for about one start in three.
        randomNumber = Random.Range(0,3);
        if (randomNumber == 2)
        {
            rainParitcles.SetActive(true);
        }
        // Repeats the button pulse every 3 seconds; each pulse lasts about 0.6 seconds, so pulses
        // don't overlap.
        InvokeRepeating("AnimateButton", 0f, 3);
        objects = GameObject.FindGameObjectsWithTag("PickAble");
        totalObjects = objects.Length;
        percentage = currCount / totalObjects;
        progressCount.text = percentage.ToString();
        fillImage.fillAmount = percentage / 100f;
    }

    #region Progress Bar Section
    public void ProgressBar()
    {
        currCount++;
        objects = GameObject.FindGameObjectsWithTag("PickAble");
        // Example: with 8 objects counted at Start and currCount 3, this gives 37.5, and the bar
        // tweens to 0.375 while the label shows whole percents.
        percentage = (float)currCount / totalObjects * 100;
        progressCount.text = percentage.ToString();
        fillImage.DOFillAmount(percentage / 100f, 2f).OnUpdate(() =>
        {
            progressCount.text = ((int)(fillImage.fillAmount * 100)).ToString() + "%";

        }).WaitForCompletion();
    }
    public void ProgressBarBack()
    {
        currCount--;
        objects = GameObject.FindGameObjectsWithTag("PickAble");
        percentage = (float)currCount / totalObjects * 100;
        progressCount.text = percentage.ToString();
        fillImage.fillAmount = percentage / 100f;
    }

    void AnimateButton()
    {
        startButton.transform.DOScale(1f, 0.2f).OnComplete(delegate ()
        {
            startButton.transform.DOScale(0.8f, 0.2f).OnComplete(delegate ()
        {
            startButton.transform.DOScale(1f, 0.2f);
        });
        });

    }

    #endregion
    #region Dozer Start Stop Settings
    public void StartWork()
    {

        isStart = true;
        front.transform.DOLocalRotate(new Vector3(8, 0, 0), 2f);
    }
    public void StopWork()
    {

        isStart = false;
        front.transform.DOLocalRotate(new Vector3(-54.263f, 0f, 0f), 2f);
    }
    #endregion

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "Sand" && isStart == true)
        {
            if (Preferences.Instance.Level == 6)
            {
                stromSand.SetActive(true);
                other.transform.DOScale(0f, 5).OnComplete(delegate ()
                    {
                        Destroy(other.gameObject);
                    });
                particles.SetActive(true);
                upcomingPart.transform.DOLocalMoveY(-0.26f, 5).OnComplete(delegate ()
                {
                    FindObjectOfType<GameManager>().LevelComplete();
                });
            }
            else
            {
                GameObject particle = Instantiate(destroySandParticlse, other.transform.position, Quaternion.identity);
                Destroy(particle, 1f);
                Destroy(other.gameObject);
                objCount++;
                // objCount counts only the hits outside level 6; the eighth and each later one
                // calls LevelComplete.
                if (objCount >= 8)
                {
                    FindObjectOfType<GameManager>().LevelComplete();
                }
            }
        }

        if (other.gameObject.name == "Plane")
        {
            FindObjectOfType<GameManager>().GameOver();
        }
    }
}
