/*
 * When a tagged object enters a Finish trigger, it untags itself so it counts only once and
 * advances Buildozer's progress bar. On level 1 it completes the level once no PickAble objects
 * remain.
 */
using UnityEngine;

public class PickObjects : MonoBehaviour
{		

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Finish")
		{
			if (gameObject.tag != "Untagged")
			{
				gameObject.tag = "Untagged";
				FindObjectOfType<Buildozer>().ProgressBar();


				if (GameObject.FindGameObjectsWithTag("PickAble").Length <= 0)
				{
					if (Preferences.Instance.Level == 1)
					{
						FindObjectOfType<GameManager>().LevelComplete();
					}
				}
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (gameObject.tag == "Untagged")
		{
			if (Preferences.Instance.Level == 1)
			{
			}
		}
	}
}
