/*
 * Runs a prop-placing sequence on levels 9 and 20. At a "CheckPoint" trigger the vehicle is held
 * with drag 100 and a place button appears. The current prop, from props at level 9 or trees at
 * level 20, is then pinned to propPos every fixed step. PlaceObject swings the crane body to -270
 * and stops the following. A "PropPlace" trigger hides the carried prop, shows the spot's child,
 * swings back to -180, releases drag and advances count. The sixth placement completes the level,
 * at level 20 only after a camera and logo tween chain. Levels 12 and 13 complete on reaching
 * "Box".
 */
using UnityEngine;
using DG.Tweening;
using UnityStandardAssets.Cameras;

public class TowerCranShip : MonoBehaviour
{
    public GameObject btnPlaceProp;
    public GameObject cranBody;
    public GameObject [] props;
    public Transform propPos;

    public GameObject propsLevel9;

    public GameObject leftRigh;

    public GameObject level20Trees;

    public GameObject freeRegCamera;
    public GameObject followCamera;

    public GameObject objectToActive;
    public GameObject objectToHide;

    public GameObject zalrefenLogo;

    public Transform positionFinal1;
    public Transform positionFinal2;
    public Transform zalrefenPosition;

    public GameObject part1Blockers;
    public GameObject part2Blockers;

    public GameObject driveControlls;
    public GameObject towerCranControlls;

    public GameObject[] trees;

    /// <summary>
    /// Index of the prop being carried and number of placements done; it advances only when the
    /// swing back finishes.
    /// </summary>
    int count;


    /// <summary>
    /// True from the checkpoint until PlaceObject's swing ends; while it is set, FixedUpdate pins
    /// the current prop to propPos.
    /// </summary>
    bool isFollow;

    public GameObject rainParitcles;

    int randomNumber;

    public GameObject SilencerParticles;

    void Start()
    {
        randomNumber = Random.Range(0, 4);
        print("Random Number: " + randomNumber);

        if (randomNumber == 3)
        {
            rainParitcles.SetActive(true);
        }
        if (Preferences.Instance.Level == 9)
        {
            leftRigh.SetActive(false);
            propsLevel9.SetActive(true);
        }
        if (Preferences.Instance.Level == 20)
        {
            leftRigh.SetActive(false);
            level20Trees.SetActive(true);

        }
    }

    void Update()
    {
        if (GetComponent<RCC_CarControllerV3>().gasInput == 0)
        {
            SilencerParticles.SetActive(false);
        }
        else
        {
            SilencerParticles.SetActive(true);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "CheckPoint")
        {

            // On other levels the checkpoint is only removed, and the vehicle is not held.
            if(Preferences.Instance.Level == 9 || Preferences.Instance.Level == 20)
            { 
                isFollow = true;
                this.gameObject.GetComponent<Rigidbody>().drag = 100;

                btnPlaceProp.SetActive(true);
            }
            Destroy(other.gameObject);
        }

        if(other.gameObject.name == "PropPlace")
        {
            // Renaming to "Done" stops the same spot from matching this branch again.
            other.gameObject.name = "Done";

            other.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            if(Preferences.Instance.Level == 9)
            {
                props[count].SetActive(false);
            }
            else if (Preferences.Instance.Level == 20)
                {
                trees[count].SetActive(false);
            }

            // Swinging back to -180 takes 4 seconds, and count advances only then, so another spot
            // entered sooner would reuse the same index.
            cranBody.transform.DOLocalRotate(new Vector3(0, -180, 0), 4).OnComplete(() =>
            {
                this.gameObject.GetComponent<Rigidbody>().drag = 0.05f;

                count++;

                // Exact match: the sixth placement moves count from 5 to 6 and ends the sequence.
                if (count == 6)
                {

                    if (Preferences.Instance.Level == 20)
                    {

                        driveControlls.SetActive(false);
                        towerCranControlls.SetActive(false);


                        part1Blockers.SetActive(false);
                        part2Blockers.SetActive(false);


                        objectToActive.SetActive(true);
                        objectToHide.SetActive(false);

                        freeRegCamera.SetActive(false);
                        followCamera.SetActive(true);


                        // The second move targets positionFinal1 again, so a camera already there
                        // holds for 2 seconds. With the last two moves, the chain takes 11 seconds
                        // before LevelComplete.
                        followCamera.transform.DOLocalMove(positionFinal1.transform.position, 3).OnComplete(() =>
                        {
                            followCamera.transform.DOLocalMove(positionFinal1.transform.position, 2).OnComplete(() =>
                            {
                                followCamera.transform.DOLocalMove(positionFinal2.transform.position, 3).OnComplete(() =>
                                {

                                    zalrefenLogo.SetActive(true);
                                    zalrefenLogo.transform.DOLocalMove(zalrefenPosition.transform.position, 3).OnComplete(() =>
                                    {
                                        FindObjectOfType<GameManager>().LevelComplete();
                                    });
                                });
                            });
                        });

                    }

                    else
                    {
                        FindObjectOfType<GameManager>().LevelComplete();

                    }

                  

                }
            });
        }

        if(other.gameObject.name == "Box")
        {
            // At levels 12 and 13, reaching "Box" alone completes the level and stops the vehicle.
            if(Preferences.Instance.Level == 13 ||Preferences.Instance.Level == 12)
            {
                this.gameObject.GetComponent<Rigidbody>().drag = 100;

                FindObjectOfType<GameManager>().LevelComplete();
            }
                
        }
    }

    private void FixedUpdate()
    {
        if(isFollow)
        {
            if(Preferences.Instance.Level == 9)
            {
                props[count].transform.position = propPos.transform.position;

            }
            else if (Preferences.Instance.Level == 20)
            {
                trees[count].transform.position = propPos.transform.position;

            }
       
        }
    }


    public void PlaceObject()
    {
        btnPlaceProp.SetActive(false);

        // isFollow clears only after the 4-second swing, so the prop stays on propPos throughout
        // it.
        cranBody.transform.DOLocalRotate(new Vector3(0, -270, 0),4).OnComplete(() =>
        {
            isFollow = false;
        });

    }

}
