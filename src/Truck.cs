/*
 * Places the truck and cameras by level and runs a trailer hookup. Level 2 tracks the truck with
 * the free-look camera, and level 3 tracks the hook and moves truck and crane to set poses.
 * Touching "TrailerPick" holds the truck, parents the trailer to it and slides it to
 * trailPosition. When the slide ends, it shows the briefing, updates the story text, sets
 * isConnect and releases drag. Entering "Box" completes level 1 at once and level 2 only after
 * hookup.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public class Truck : MonoBehaviour
{
    public Transform level2Poistion;
    public Transform level3Posistion;

    public Transform cranPosition;

    public Transform trailPosition;

    public GameObject freeLookCam;
    public GameObject RaccCame;

    public GameObject trailer;
    public GameObject crane;

    public GameObject SilencerParticles;

    public GameObject hook;

    public GameObject missionBriefing;
    public GameObject panelChild;

    /// <summary>
    /// Set only when the trailer's 2-second slide finishes, so at level 2 reaching the box earlier
    /// does nothing.
    /// </summary>
    bool isConnect;

    public GameObject rainParitcles;

    int randomNumber;

    void Start()
    {
        // The int overload gives 0 to 3, so rain appears one time in four.
        randomNumber = Random.Range(0, 4);
        print("Random Number: " + randomNumber);
        if (randomNumber == 3)
        {
            rainParitcles.SetActive(true);
        }

        if (Preferences.Instance.Level == 2)
        {
            freeLookCam.SetActive(true);
            RaccCame.SetActive(false);

            FindObjectOfType<FreeLookCam>().SetTarget(this.transform);

            freeLookCam.GetComponent<ProtectCameraFromWallClip>().closestDistance = 10;

            this.transform.position = level2Poistion.transform.position;
        }

        if (Preferences.Instance.Level == 3)
        {
            freeLookCam.SetActive(true);
            RaccCame.SetActive(false);

            // At level 3 the camera follows the hook, not the truck, and keeps a larger closest
            // distance.
            FindObjectOfType<FreeLookCam>().SetTarget(hook.transform);

            freeLookCam.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20;

            this.transform.position = level3Posistion.transform.position;
            this.transform.rotation = level3Posistion.transform.rotation;

            crane.transform.position = cranPosition.transform.position;
            crane.transform.rotation = cranPosition.transform.rotation;
            
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name =="Box")
        {
            if(Preferences.Instance.Level == 1)
            {
                FindObjectOfType<GameManager>().LevelComplete();
            }
            
            if(Preferences.Instance.Level == 2)
            {
                if(isConnect)
                {
                    FindObjectOfType<GameManager>().LevelComplete();
                    other.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                }
             

            }
        }
    }

    private void Update()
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

    private void OnCollisionEnter(Collision other)
    {
       if(other.gameObject.name == "TrailerPick")
        {
            // Drag 200 holds the truck while the trailer slides, and the callback drops it back to
            // 0.05.
            this.gameObject.GetComponent<Rigidbody>().drag = 200;

            other.gameObject.transform.DOMove(trailPosition.transform.position, 2).OnComplete(() => {


                missionBriefing.SetActive(true);

                panelChild.transform.DOLocalMoveX(0, 1).SetEase(Ease.OutBounce);

                FindObjectOfType<MissionAI>().txtStory.text = "Drive truck to the checkpoint";
                isConnect = true;
                this.gameObject.GetComponent<Rigidbody>().drag = 0.05f;


            });

            // Parenting happens right after the tween is set up, so the trailer is already a child
            // of the truck during the slide.
            other.transform.parent = this.gameObject.transform;
            other.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

}
