/*
 * Handles sand particle hits: on level 7, hitting Surface moves the surface according to the
 * excavator attempt; a Finish-tagged hit is untagged and raised, and on level 11 the level
 * completes once all of them have settled.
 */
using UnityEngine;
using DG.Tweening;

public class SandParticles : MonoBehaviour
{
    public GameObject surface;
    public GameObject stand;
    public GameObject[] roadParts;

    int count;

     void OnParticleCollision(GameObject other) 
    {
        if (other.gameObject.name == "Surface")
        {
            if (Preferences.Instance.Level == 7)
            {
                UpTheSurface();
            }
        }

        if(other.gameObject.tag == "Finish")
        {
            // Untagging keeps the object from counting twice; count tracks raise tweens still
            // running, so completion waits for the last one.
            other.gameObject.tag ="Untagged";
            count++;
            other.gameObject.transform.DOLocalMoveY(.158f, 3).OnComplete(() =>
            {
                count--;
                if (count <= 0 && GameObject.FindGameObjectsWithTag("Finish").Length <= 0)
                {
                    if (Preferences.Instance.Level == 11)
                    {
                        FindObjectOfType<GameManager>().LevelComplete();
                    }
                }
            });
        }
    }

    private void UpTheSurface()
    {
        // Attempt 0 moves the surface to -1, and attempt 1 moves it to 0 and then completes the
        // level; other values do nothing.
        if (FindObjectOfType<ExcavatorControl>().attempt == 0)
        {
            surface.transform.DOLocalMoveY(-1f, 2);
        }
        else if (FindObjectOfType<ExcavatorControl>().attempt == 1)
        {
            surface.transform.DOLocalMoveY(0f, 2f).OnComplete(() =>
            {
                FindObjectOfType<GameManager>().LevelComplete();
            });
        }
    }
}
