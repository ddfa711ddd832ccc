/*
 * When a Box enters the trigger, the van slows and the box is removed. A fade to black swaps
 * childToHide for children, then the screen fades back and the level completes one second later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VanController : MonoBehaviour
{
    public GameObject fadScreen, children, childToHide;

    void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.name == "Box")
        {
            gameObject.GetComponent<Rigidbody>().drag = 10;
            Destroy(other.gameObject);

            fadScreen.SetActive(true);

            FadeInOut();
        }
	}

    void FadeInOut()
    {
        // This zero-duration tween resets the image to transparent, so the fade to black always
        // starts clear.
        fadScreen.GetComponent<Image>().DOColor(new Color(0, 0, 0, 0), 0);
        fadScreen.GetComponent<Image>().DOColor(new Color(0, 0, 0, 1), .5f).OnComplete(() =>
        {
            childToHide.SetActive(false);
            children.SetActive(true);

            fadScreen.GetComponent<Image>().DOColor(new Color(0, 0, 0, 0), .5f).OnComplete(() =>
            {
                fadScreen.SetActive(false);
                // A one-second tween on the now inactive screen serves only as a delay before the
                // level completes.
                fadScreen.GetComponent<Image>().DOColor(new Color(0, 0, 0, 0), 1).OnComplete(() =>
                {
                    FindObjectOfType<GameManager>().LevelComplete();
                });
            });
        });
    }

    IEnumerator WaitToCompleteLevel()
	{
        yield return new WaitForSeconds(3f);
         FindObjectOfType<GameManager>().LevelComplete();
    }
}
