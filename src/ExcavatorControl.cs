/*
 * Controls an excavator arm and its pick-and-drop task from held-button states read in
 * FixedUpdate. Four joints each step toward their min or max angle: the body turns about Y, and
 * lBow, arm and hand turn about Z. Raising the hand angle to -20 degrees or more sets pickNow, and
 * contact while that flag is set grabs sand or a PickAble object. Tipping the hand to -50 degrees
 * or below sets dropNow and calls DropObject, which empties sand over the stand or, on level 18,
 * releases the held object. StopDropping ends a dump after two seconds, and on level 11's second
 * dump it hands control to the mixer; SwitchToLoader hands control to the loader instead.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityStandardAssets.Cameras;

public class ExcavatorControl : MonoBehaviour
{

    [Header("Basic Excvator Controlls")]
    //Body
    public Transform body;
    public Transform lBow;
    public Transform arm;
    public Transform hand;

    public float minBody, maxBody, minLBow, maxLBow, minArm, maxArm, minHand, maxHand;
    public int StateBody, StateLBow, StateArm, StateHand;

    public GameObject sand;
    public GameObject sandInhand;
    public GameObject handObject;

    public GameObject sandParticles;
    [Header("Sounds Settings")]
    public AudioClip bodyClip;
    public AudioSource audBody;

    float angle;
    #region Hand Controlls

    [Header("Hand Controlls")]
    [Header("Switch To Mixture")]
    public bool pickNow;
    public bool dropNow;

    public bool picked;
    public int attempt;

    public GameObject missionPanel;
    public GameObject panelChild;

    public GameObject pickObject;
    public Transform objPosition;
    public Material redTrans, greenTran;
    public MeshRenderer cubeRendrer;
    bool check = true;
    public GameObject rainParitcles;
    int randomNumber;

    public bool throwSand;
    int count;

    public GameObject parentOfDrop;

    public GameObject mixture;
    public GameObject playerCamera;
    public GameObject freeRegCamera;
    public GameObject mixtureControlls;

    #endregion

    #region Swtich to Loader
    [Header("Switch to Loader")]
    public GameObject loader;
    public GameObject loaderPosition;
    public GameObject excvatorFreak;
    public GameObject laoderControlls;
    public GameObject level18Objects;

    public GameObject arrows;
    public GameObject level18Arrows;
    public GameObject objectToHide;
    #endregion
    // Start is called before the first frame update
    void Start()
    {
        // Range(0, 4) yields 0 to 3, so rain is enabled on about one start in four.
        randomNumber = Random.Range(0, 4);
        print("Random Number: " + randomNumber);
        if (randomNumber == 3)
        {
            rainParitcles.SetActive(true);
        }
    }

    #region Triggers Section

    private void OnTriggerStay(Collider other)
    {
        if (pickNow == true)
        {
            if (other.gameObject.name == "Sand")
            {
                print("Picking");
                // On the first attempt the touched sand shrinks to 0.7; on a later one the sand
                // field, not the touched object, shrinks to 0.5. Either way picked is set and
                // pickNow cleared, so only one pick happens until the hand angle returns to -20 or
                // above.
                if (attempt == 0)
                {
                    other.transform.DOScale(0.7f, 1f);
                }
                else if (attempt == 1)
                {
                    sand.transform.DOScale(0.5f, 1).OnComplete(delegate ()
                    {
                    });
                }
                picked = true;
                pickNow = false;
                sandInhand.SetActive(true);
                // Re-arms dropping, so the next dump can start one StopDropping.
                check = true;


            }
        }

        // throwSand tracks whether the excavator is inside the Stand trigger; DropObject only
        // dumps sand while it is true.
        if (other.gameObject.name == "Stand")
        {
            throwSand = true;
        }

        if (other.gameObject.name == "Cube")
        {
            // The Cube's renderer turns green while inside its trigger and red again on exit.
            cubeRendrer.material = greenTran;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Cube")
        {
            cubeRendrer.material = redTrans;

        }

        if (other.gameObject.name == "Stand")
        {
            throwSand = false;
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        if (pickNow == true)
        {
            if (other.gameObject.tag == "PickAble")
            {
                // Grabbing removes the Rigidbody and disables the MeshCollider, so the object
                // rides the hand as a child at objPosition; the level 18 branch of DropObject
                // reverses both.
                other.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                Rigidbody rid = other.gameObject.GetComponent<Rigidbody>();
                Destroy(rid);
                pickObject = other.gameObject;
                (other.gameObject.GetComponent<MeshCollider>()).enabled = false;
                other.gameObject.transform.parent = handObject.transform;
                other.gameObject.transform.position = objPosition.transform.position;
            }
        }
    }
    #region Drop Phase Triggers
    void DropObject()
    {
        if (dropNow == true)
        {
            // && binds tighter than ||, so this reads as attempt 0, or attempt 1 on any level
            // other than 18.
            if (attempt == 0 || attempt == 1 && Preferences.Instance.Level != 18)
            {
                if (picked == true && throwSand == true)
                {
                    sandInhand.SetActive(false);
                    sandParticles.SetActive(true);
                    // sandInhand and the particles are switched every step the hand is tipped, but
                    // check lets only the first such step start StopDropping.
                    if (check == false)
                    {
                        return;
                    }
                    StartCoroutine(StopDropping());
                    check = false;
                }
            }

            // Level 18 releases the carried object by restoring its physics and collider and
            // taking it out of the hand, once per pick.
            if (Preferences.Instance.Level == 18 && pickObject)
            {
                pickObject.AddComponent<Rigidbody>();
                pickObject.GetComponent<MeshCollider>().enabled = true;
                pickObject.transform.parent = parentOfDrop.transform;
                // Clearing pickObject keeps later tipped steps from adding a second Rigidbody.
                pickObject = null;
            }
        }
    }
    #endregion

    IEnumerator StopDropping()
    {
        yield return new WaitForSeconds(2);
        print("Attempt: " + attempt);
        // attempt becomes 1 after the first dump, so on level 11 the second finished dump disables
        // this excavator and passes control to the mixer.
        if (Preferences.Instance.Level == 11 && attempt == 1)
        {
            SwitchControlls();
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
        }
        sandParticles.SetActive(false);
        picked = false;
        attempt = 1;
    }

    void SwitchControlls()
    {

        mixture.GetComponent<RCC_CarControllerV3>().canControl = true;
        mixture.isStatic = false;
        missionPanel.SetActive(true);
        panelChild.transform.DOLocalMoveX(0, 1).SetEase(Ease.OutBounce);
        FindObjectOfType<MissionAI>().txtStory.text = "Throw mixer in the box";

        excvatorFreak.SetActive(false);
        mixtureControlls.SetActive(true);
        FindObjectOfType<FreeLookCam>().SetTarget(mixture.transform);
    }

    public void SwitchToLoader()
    {
        // Unlike SwitchControlls, this disables this excavator's own car control here.
        // level18Objects is shown on every level; only level18Arrows depends on level 18.
        objectToHide.SetActive(false);
        missionPanel.SetActive(true);
        panelChild.transform.DOLocalMoveX(0, 1).SetEase(Ease.OutBounce);
        FindObjectOfType<MissionAI>().txtStory.text = "Drive the loader and reach the destination";

        gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
        loader.GetComponent<RCC_CarControllerV3>().canControl = true;
        FindObjectOfType<FreeLookCam>().SetTarget(loader.transform);
        excvatorFreak.SetActive(false);
        laoderControlls.SetActive(true);
        arrows.SetActive(true);
        if (Preferences.Instance.Level == 18)
        {
            level18Arrows.SetActive(true);
        }
        level18Objects.SetActive(true);
    }
    #endregion

    void FixedUpdate()
    {
        #region Body
        switch (StateBody)
        {
            case 1:

                angle = body.transform.localEulerAngles.y;
                // Angles are mapped from 0..360 to -180..180 before comparing with the limits, so
                // 300 reads as -60.
                angle = angle > 180f ? angle - 360f : angle;
                if (angle < maxBody)
                {
                    // Per physics step the body turns 0.4 degrees, lBow and arm turn 0.3 degrees,
                    // and the hand turns 1 degree.
                    body.localEulerAngles += new Vector3(0, 0.4f, 0);

                }
                break;
            case -1:

                angle = body.transform.localEulerAngles.y;
                angle = angle > 180f ? angle - 360f : angle;
                if (angle > minBody)
                {
                    body.localEulerAngles -= new Vector3(0, 0.4f, 0);
                }
                break;
        }
        #endregion
        #region Lbow
        switch (StateLBow)
        {
            case 1:

                angle = lBow.transform.localEulerAngles.z;
                angle = angle > 180f ? angle - 360f : angle;
                if (angle < maxLBow)
                {
                    lBow.localEulerAngles += new Vector3(0, 0, 0.3f);

                }
                break;
            case -1:

                angle = lBow.transform.localEulerAngles.z;
                angle = angle > 180f ? angle - 360f : angle;
                if (angle > minLBow)
                {
                    lBow.localEulerAngles -= new Vector3(0, 0, 0.3f);
                }
                break;
        }
        #endregion
        #region Arm
        switch (StateArm)
        {
            case 1:

                angle = arm.transform.localEulerAngles.z;
                angle = angle > 180f ? angle - 360f : angle;
                if (angle < maxArm)
                {
                    arm.localEulerAngles += new Vector3(0, 0, 0.3f);

                }
                break;
            case -1:

                angle = arm.transform.localEulerAngles.z;
                angle = angle > 180f ? angle - 360f : angle;
                if (angle > minArm)
                {
                    arm.localEulerAngles -= new Vector3(0, 0, 0.3f);
                }
                break;
        }
        #endregion
        #region Hand
        switch (StateHand)
        {
            case 1:

                angle = hand.transform.localEulerAngles.z;
                angle = angle > 180f ? angle - 360f : angle;
                if (angle < maxHand)
                {
                    hand.localEulerAngles += new Vector3(0, 0, 1f);

                    // angle is read before this step's change, so the flags follow the previous
                    // step's angle.
                    if (angle >= -20f)
                    {
                        pickNow = true;
                        dropNow = false;

                    }

                }
                break;
            case -1:

                angle = hand.transform.localEulerAngles.z;
                angle = angle > 180f ? angle - 360f : angle;
                if (angle > minHand)
                {
                    hand.localEulerAngles -= new Vector3(0, 0, 1f);
                    // Between -20 and -50 neither flag is newly set, and dropNow stays set from an
                    // earlier tip until the hand rises to -20 or above again.
                    if (angle < -20)
                    {
                        pickNow = false;
                    }
                    if (angle <= -50f)
                    {
                        dropNow = true;
                        pickNow = false;
                        // DropObject runs on every physics step in which the hand is still moving
                        // down at -50 or below, and its own guards limit the repeats.
                        DropObject();
                    }
                }
                break;
        }
        #endregion
    }
}
