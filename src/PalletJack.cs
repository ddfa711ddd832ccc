/*
 * Controls a pallet jack's lifter and its load. The pointer handlers set moveUp and moveDown, and
 * FixedUpdate moves the lifter within local heights -0.662 and 0.886. A collision with a PickAble
 * object marks that object as the load, and a fully raised lifter attaches it to the jack and sets
 * picked. Entering PlacingArea with a lifted load starts PlacingObjects, which tweens plates into
 * place in sequence.
 */
using UnityEngine;
using DG.Tweening;

public class PalletJack : MonoBehaviour
{
    public GameObject lifter;
    public bool picked, readyToPlace;
    bool moveUp, moveDown;
    public float moveSpeed = 1f;
    public GameObject SilencerParticles;

    public GameObject[] placingPlates;
    public Transform[] positions;

    public GameObject rainParitcles;
    public GameObject btnDrop;
    public GameObject parent;
    int randomNumber;

    void Start() 
    {
        // Integer Random.Range excludes its maximum, so the value is 0 to 3 and rain appears on
        // roughly one start in four.
        randomNumber = Random.Range(0, 4);

        if (randomNumber == 3) 
        {
            rainParitcles.SetActive(true);
        }
    }

    private void Update()
    {
        // Silencer particles stay active whenever the car controller reports any throttle input.
        if (gameObject.GetComponent<RCC_CarControllerV3>().gasInput == 0f)
        {
            SilencerParticles.SetActive(false);
        }
        else
        {
            SilencerParticles.SetActive(true);
        }
    }

    private void FixedUpdate()
    {
        if (moveUp)
        {
            // At the top the load is parented to the jack and its Rigidbody destroyed so physics
            // stops moving it; the return also skips the moveDown block for this step.
            if (lifter.transform.localPosition.y >= .886f)
            {       
                if (myObject)
                {
                    myObject.transform.parent = this.gameObject.transform;
                    Rigidbody rig =  myObject.GetComponent<Rigidbody>();
                    Destroy(rig);

                    picked = true;
                }
                return;
            }
            else
                lifter.transform.Translate(Vector3.up * Time.deltaTime * moveSpeed);
        }

        if (moveDown)
        {
            if (lifter.transform.localPosition.y <= -.662f)
            {
                return;
            }
            else
            {
                // Below local height 1.5, the first downward step gives the load a Rigidbody
                // again, unparents it and clears both flags, so it drops free.
                if (lifter.transform.localPosition.y < 1.5f)
                {
                    if (myObject)
                    {
                        myObject.AddComponent<Rigidbody>();
                        myObject.transform.parent = null;
                        picked = false;
                        readyToPlace = false;
                        myObject = null;
                    }
                }

                lifter.transform.Translate(Vector3.down * Time.deltaTime * moveSpeed);
            }
        }
    }

    //Up Button
    public void UpPointerDown()
    {
        moveUp = true;
    }

    public void UpPointerUp()
    {
        moveUp = false;
    }

    // Down Button
    public void DownPointerDown()
    {
        moveDown = true;
    }

    public void DownPointerUp()
    {
        moveDown = false;
    }
    
    /// <summary>
    /// Set by a collision with a PickAble object and cleared when the lifter lowers and releases
    /// it.
    /// </summary>
    GameObject myObject;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlacingArea")
        {
            // Only a lifted load is placed. The area is destroyed so placement starts only once, and
            // the high drag brings the jack to a stop.
            if (readyToPlace && picked)
            {
                PlacingObjects();
                myBox = other.gameObject;
                Destroy(other.gameObject);
                gameObject.GetComponent<Rigidbody>().drag = 100;
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "PickAble")
        {
            if (picked == false)
            {
                readyToPlace = true;

                // GetChild(0) throws when the object has no children, so PickAble objects need at
                // least one child; that first child is hidden on pickup.
                if (other.gameObject.transform.GetChild(0))
                {
                    myObject = other.gameObject;
                    other.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }
    }
    public bool moveDo;
    int count;

    /// <summary>
    /// Each plate's move completion increments count and calls this method again, so plates settle
    /// one at a time, each rotating and moving over 0.5 s, until the shorter of placingPlates and
    /// positions runs out.
    /// </summary>
    public void PlacingObjects() 
    {
        placingPlates[count].transform.parent = parent.transform;

        placingPlates[count].transform.DOLocalRotate(new Vector3(positions[count].transform.localEulerAngles.x, positions[count].transform.localEulerAngles.y,
        positions[count].transform.localEulerAngles.z), .5f);

        placingPlates[count].transform.DOMove(positions[count].transform.position, .5f).OnComplete(() =>
        {
            count++;

            if (count < placingPlates.Length && count < positions.Length)
                PlacingObjects();

            // The level completes once count reaches 11, so both arrays need at least eleven
            // entries for this to fire.
            if (count >= 11)
            {
                FindObjectOfType<GameManager>().LevelComplete();
            }
        });
    }
    GameObject myBox;
}
