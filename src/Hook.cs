/*
 * Drives the hook that carries and places objects across levels. A collision with a "PickAble"
 * object attaches it as a child. Entering triggers records where it may be dropped and shows the
 * drop button. DropObject then either tweens the carried child onto the recorded pose or, in level
 * 4, runs a chain of rod placements. The level is read from Preferences.Instance.Level throughout,
 * and completion goes to GameManager.LevelComplete; in level 10 this happens only after a scripted
 * camera tour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class Hook : MonoBehaviour {

    public GameObject btnDrop;
    public bool isPick;
    public GameObject particlesBody;
    /// <summary>
    /// Gates the "Climber" trigger so it is handled once per entry. It is cleared on handling and
    /// set back on any trigger exit or on picking up the rod bundle.
    /// </summary>
    public bool isCollWithClimber = true;
    public List<GameObject> placingRods;
    /// <summary>
    /// Index of the next rod in PlacingRods, reset to 0 on each level 4 drop.
    /// </summary>
    int count;
    public List<Transform> rodsPositions;
    /// <summary>
    /// World pose of the last "Box" trigger entered; DropObject tweens the carried object to it.
    /// </summary>
    Vector3 position;
    Quaternion rotation;
    public GameObject myBox;
    public GameObject climberComplete;
    /// <summary>
    /// Counts finished climbers in level 4; the fourth completes the level.
    /// </summary>
    int level4Counter;
    /// <summary>
    /// True while rods are being placed, so a trigger exit during that time does not clear
    /// rodsPositions.
    /// </summary>
    bool placed;
    static TweenCallback nv = null;
    public GameObject placingObj;
    public GameObject myBlinkingObject;
    [Header("For rotating Camera")]
    public GameObject myCamera;
    public GameObject freeRigCamera;
    public GameObject position1;
    public GameObject poistion2;
    public GameObject position3;
    public GameObject position4;
    public GameObject position5;
    public GameObject position6;
    public GameObject allControlls;
    public GameObject mobileTowerCrane;
    public GameObject pointArea;
    public GameObject particles;
    public GameObject crnaJoyStick;
    public GameObject finalRotatingPart;

    private void OnCollisionEnter(Collision other)
   {
        // The !isPick check keeps the hook to one carried object; isPick is cleared only in
        // DropObject.
        if (other.gameObject.tag == "PickAble"&&!isPick)
        {
            isPick = true;
            // Disabling the collider and destroying the Rigidbody stop physics from pulling the
            // object off the hook, so it moves only with its new parent.
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            other.gameObject.transform.parent = this.gameObject.transform;
            Rigidbody rg = other.gameObject.GetComponent<Rigidbody>();
            Destroy(rg);
            if (other.gameObject.name == "PickObjects" && Preferences.Instance.Level == 4)
            {
                isCollWithClimber = true;
                // The bundle needs at least 19 children, or GetChild fails. Rod i is later paired
                // with Climber child i.
                for (int i = 0; i < 19; i++)
                {
                    placingRods.Add(other.gameObject.transform.GetChild(i).gameObject);
                }
            }
        }
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Box")
        {
            // In levels 3 and 9, reaching the drop area halts the crane through
            // CranController.stopMove.
            if (Preferences.Instance.Level == 3 || Preferences.Instance.Level == 9)
            {
               FindObjectOfType<CranController>().stopMove = true;
                
            }
            // The pose is stored now because the box itself is destroyed in DropObject.
            position = other.transform.position;
            rotation = other.transform.rotation;
            btnDrop.SetActive(true);
            myBox = other.gameObject;
            
        }
        if (other.gameObject.name == "Climber"&&isCollWithClimber)//for level 4
        {
            btnDrop.SetActive(true);
            // The hook's own collider goes off after 0.3 s and comes back on only when the last
            // rod of a climber is placed.
            StartCoroutine(WaitToHideCollider());
            isCollWithClimber = false;
            if (Preferences.Instance.Level == 4)
            {
                // These 19 targets are cleared again on exit unless placement has begun.
                for(int i = 0; i < 19; i++)
                {
                    rodsPositions.Add(other.gameObject.transform.GetChild(i).transform);
                }
                climberComplete = other.gameObject;
            }
        }
        if (other.gameObject.name == "Destroy")
        {
            if (Preferences.Instance.Level == 4)
            {
                // Kept so PlacingRods can destroy it once the climber is complete.
                myBlinkingObject = other.gameObject;
            }
            
        }

        if (other.gameObject.name == "DestroyFirs")
        {
                Destroy(other.gameObject);
          
        }
        
    }
    IEnumerator WaitToHideCollider()
    {
        yield return new WaitForSeconds(0.3f);
        this.gameObject.GetComponent<BoxCollider>().enabled = false;

    }
    private void OnTriggerExit(Collider other)
    {
        // Runs for any collider leaving, not only the one that entered.
        isCollWithClimber = true;
        btnDrop.SetActive(false);
        if (Preferences.Instance.Level == 4 && !placed)
        {
            rodsPositions.Clear();
        }
        
        
    }
    /// <summary>
    /// Levels 3, 7, 8, 9 and 10 share the carry-and-place path. Level 4 hands over to PlacingRods,
    /// which needs climberComplete and both rod lists filled by earlier collision and trigger
    /// events.
    /// </summary>
    public void DropObject()
    {
        isPick = false;
        if (Preferences.Instance.Level == 4)
        {
            climberComplete.GetComponent<BoxCollider>().enabled = false;
            count = 0;
            placed = true;
            PlacingRods();
            
        }
        if ((Preferences.Instance.Level == 3 || Preferences.Instance.Level == 8 || Preferences.Instance.Level == 9 || Preferences.Instance.Level == 7||Preferences.Instance.Level==10) && transform.childCount > 1)
        {
            // Child index 1 is the carried object, so the hook must keep exactly one earlier
            // child; without a carried object nothing is placed.
            placingObj = this.gameObject.transform.GetChild(1).gameObject;
            placingObj.tag = "Untagged";
            // DOMove tweens world position, so re-parenting a few lines below does not change
            // where the object lands.
            placingObj.transform.DOMove(position, 1);
            if (Preferences.Instance.Level == 10)
            {
                // Level 10 ignores the recorded rotation and uses a fixed 90 degree yaw.
                placingObj.transform.DORotate(new Vector3(0, 90, 0), 1);
            }
            else
            {
                placingObj.transform.DORotate(rotation.eulerAngles, 1);

            }
            
            if (Preferences.Instance.Level == 10)
            {
                // Parenting to finalRotatingPart makes the piece turn with that part afterwards.
                placingObj.transform.parent =finalRotatingPart.transform;
            }
            else
            {
                placingObj.transform.parent = null;
            }
            // placingObj was untagged above, so it no longer counts. Example: with two "PickAble"
            // pieces left before a drop, one remains after it and the level goes on; with one
            // left, the count drops to 0.
            if (GameObject.FindGameObjectsWithTag("PickAble").Length <= 0)
            {
                if (Preferences.Instance.Level == 10)
                {
                    RotatingCamera();
                }
                else
                {
                    FindObjectOfType<GameManager>().LevelComplete();

                }
            }
            // Unity's null check is false for a destroyed object, so a second drop without a new
            // Box trigger skips this.
            if (myBox)
            {
                Destroy(myBox);
            }
        }
      
         btnDrop.SetActive(false);
        // Outside level 4, placingObj is only set by the branch above. In other levels it keeps a
        // value from an earlier drop, or is null and is left alone.
        if (Preferences.Instance.Level != 4 && placingObj)
        {
            placingObj.tag = "Untagged";
        }
        
        
    }

    /// <summary>
    /// Hands the view to myCamera for a scripted tour. The crane joystick, controls and crane are
    /// hidden, and RCC_Camera stops following a car. Six 5 s moves chained through OnComplete visit
    /// position1 to position6, about 30 s in all, before LevelComplete.
    /// </summary>
    void RotatingCamera()
    {
        FindObjectOfType<GameManager>().rotateFerres = true;
        crnaJoyStick.SetActive(false);
        freeRigCamera.SetActive(false);
        myCamera.SetActive(true);
        allControlls.SetActive(false);
        mobileTowerCrane.SetActive(false);
        pointArea.SetActive(false);
        particles.SetActive(true);
        myCamera.GetComponent<RCC_Camera>().playerCar = null;
        myCamera.transform.DORotate(new Vector3(20,180, 0), 5);
        myCamera.transform.DOMove(position1.transform.position,5).
            OnComplete(() => {
                // A zero-duration DORotate snaps the rotation at once, before the next move
                // starts.
                myCamera.transform.DORotate(new Vector3(0, 180, 0), 0);
                myCamera.transform.DOMove(poistion2.transform.position,5).OnComplete(()=> {
                    myCamera.transform.DORotate(new Vector3(0, 180, 0), 0);
                    myCamera.transform.DOMove(position3.transform.position,5).OnComplete(()=> {
                        myCamera.transform.DORotate(new Vector3(20, 0 , 0), 5);
                        myCamera.transform.DOMove(position4.transform.position,5).OnComplete(()=> {
                            myCamera.transform.DORotate(new Vector3(20, -90, 0), 5);
                            myCamera.transform.DOMove(position5.transform.position,5).OnComplete(()=> {
                                myCamera.transform.DORotate(new Vector3(20, 180, 0), 5);
                                myCamera.transform.DOMove(position6.transform.position,5).OnComplete(()=> {
                                    FindObjectOfType<GameManager>().LevelComplete();
                                });
                            });
                        });
                    });
                });
            });

    }

  /// <summary>
  /// Places one rod per call and recurses from the tween's OnComplete, so rods move one after
  /// another: 19 rods at 0.5 s each take about 9.5 s. Both placingRods and rodsPositions must hold
  /// at least 19 entries, matched by index.
  /// </summary>
  void PlacingRods()
    {
        placingRods[count].transform.parent = climberComplete.transform;
        placingRods[count].transform.DORotate(new Vector3(0, 0, 0), .5f);
        placingRods[count].transform.DOMove(rodsPositions[count].transform.position, .5f).OnComplete(() => {
            count++;
            // The next rod is placed only while rods remain; the last one finishes the climber.
            if (count < 19)
            {
                PlacingRods();
            }
            else
            {
                // Resetting placed and the lists readies the hook for the next climber, and
                // re-enabling the collider undoes WaitToHideCollider.
                placed = false;
                placingRods.Clear();
                rodsPositions.Clear();
                Destroy(myBlinkingObject);
                level4Counter++;
                this.gameObject.GetComponent<BoxCollider>().enabled = true;
                // Example: the fourth finished climber raises level4Counter from 3 to 4 and
                // completes the level.
                if (level4Counter >= 4)
                {
                    FindObjectOfType<GameManager>().LevelComplete();

                }
            }
        }); 
    }

   
}
