/*
 * Counts stones the roller hits and sinks each one, completing the level when the 16th finishes
 * sinking. At level 15, touching "Box" after 35 stones completes it instead.
 */
using DG.Tweening;
using UnityEngine;

public class RoadRoller : MonoBehaviour
{
    int count;

    public GameObject rainParitcles;

    int randomNumber;

    bool isReached = true;

    void Start()
    {
        randomNumber = Random.Range(0, 4);
        print("Random Number: " + randomNumber);

        if (randomNumber == 3)
        {
            rainParitcles.SetActive(true);
        }
    }


    private void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.name == "Stone")
        {
            count++;
            print("Count: " + count);
            other.gameObject.GetComponent<MeshCollider>().enabled = false;
            // Copied so the 3-second tween callback tests this stone's number, not the count
            // reached by later hits.
            int stoneNumber = count;

            other.transform.DOLocalMoveY(-3.76f, 3).OnComplete(() =>
            {
                if (stoneNumber >= 16 && Preferences.Instance.Level != 15)
                {
                    FindObjectOfType<GameManager>().LevelComplete();
                }

            });

            
        }

        if(other.gameObject.name == "Box")
        {
            if(Preferences.Instance.Level == 15)
            {
                if(count >= 35)
                {
                    FindObjectOfType<GameManager>().LevelComplete();
                    // Drag 200 stops the roller once the level is done.
                    this.gameObject.GetComponent<Rigidbody>().drag = 200;
                }
               
            }
        }
    }
}
