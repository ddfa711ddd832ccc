/*
 * Spins a mixer drum and runs a timed unloading sequence for a drivable vehicle. Exhaust particles
 * follow the RCC_CarControllerV3 gas input. Driving into an object named "ChecPoint" holds the
 * vehicle with drag 100 and shows the unload buttons. UnloadMixture then tilts mixturePivit with
 * DOTween, shows unoadObject and lowers bottomUp. StopToFill later tilts the pivot back and
 * restores drag 0.05 to free the vehicle.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Cameras;

public class Mixture : MonoBehaviour
{
    public GameObject mixture;
    public GameObject btnUnlod;
    public GameObject onOffButtons;
    public GameObject onButton;
    public GameObject mixturePivit;
    public GameObject unoadObject;

    public GameObject bottomUp;

    public Transform level11Position;

    public GameObject SilencerParticles;

    public GameObject mixtureHide;
    public GameObject roller;

    public GameObject position;

    public GameObject ground;


    [Header("Mixture Controlls")]
    public float speed = 10f;
    /// <summary>
    /// Only UnloadMixture writes this, setting it false, so in this class the drum never spins
    /// again once unloading starts.
    /// </summary>
    bool moveRight = true;
    void Start()
    {
        // At level 11 the vehicle starts at level11Position's pose with driver input turned off.
        if (Preferences.Instance.Level == 11)
        {
            this.gameObject.transform.position = level11Position.transform.position;
            this.gameObject.transform.rotation = level11Position.transform.rotation;

            this.gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            this.gameObject.isStatic = true;
        }

    }

    void Update()
    {
        if (moveRight)
        {
            // Scaled by deltaTime, so speed is in degrees per second: at 10 the drum turns 10
            // degrees each second at any frame rate.
            mixture.transform.Rotate(Vector3.right * Time.deltaTime * speed);
        }

        if (GetComponent<RCC_CarControllerV3>().gasInput == 0)
        {
            SilencerParticles.SetActive(false);
        }
        else
        {
            SilencerParticles.SetActive(true);
        }
       
    }


   public  void UnloadMixture()
    {
        moveRight = false;
        onButton.SetActive(false);

        mixturePivit.transform.DOLocalRotate(new Vector3(-35.393f, 85.568f, 99f), 2).OnComplete(() =>
        {
            Debug.Log("Doing");
            unoadObject.SetActive(true);
            // The coroutine and the bottomUp tween start together in the tilt's completion
            // callback, so both finish about 3 seconds after the 2-second tilt ends.
            StartCoroutine(StopToFill());

            bottomUp.transform.DOLocalMoveY(-243.49f, 3).OnComplete(() =>
            {
                Debug.Log("Doing1");
                mixturePivit.transform.DOLocalRotate(new Vector3(-35.393f, 85.568f, 7.633f), 2);

                onOffButtons.SetActive(false);
                unoadObject.SetActive(false);

            });

        });

    }

    IEnumerator StopToFill()
    {
        yield return new WaitForSeconds(3f);
        onOffButtons.SetActive(false);
        unoadObject.SetActive(false);
        mixturePivit.transform.DOLocalRotate(new Vector3(-35.393f, 85.568f, 7.633f), 2);
        // Undoes the drag of 100 set in OnCollisionEnter so the vehicle can drive again.
        this.gameObject.GetComponent<Rigidbody>().drag = 0.05f;
    }


    /// <summary>
    /// Returns the pivot to the resting Z angle, but leaves moveRight false and drag unchanged.
    /// </summary>
    public void StopUnloading()
    {
        
        mixturePivit.transform.DOLocalRotate(new Vector3(-35.393f, 85.568f, 7.633f), 2);
        unoadObject.SetActive(false);
    }


    void SwitchControlls()
    {
        roller.SetActive(true);

        FindObjectOfType<FreeLookCam>().SetTarget(roller.transform);
        roller.transform.position = position.transform.position;
        roller.transform.rotation = position.transform.rotation;

        mixtureHide.SetActive(false);
        ground.SetActive(true);


        
    }

    private void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.name == "ChecPoint")
        {
            onOffButtons.SetActive(true);
            onButton.SetActive(true);
            this.gameObject.GetComponent<Rigidbody>().drag = 100;

            // Destroying the checkpoint makes this branch fire only once per checkpoint object.
            Destroy(other.gameObject);
        }
    }
}
