/*
 * Drives a mobile crane from two integer states set from outside. StateBody turns body about local
 * Y between minBody and maxBody, and StateLBow lengthens or shortens cranRod by changing its Y
 * scale. Each FixedUpdate first pins the rope to the position transform and then applies the
 * states: 1 and -1 move, and any other value idles. Start turns on rain one time in four and turns
 * on the breaking ball at level 17, and Update shows exhaust while gas is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MobileCran : MonoBehaviour
{
    [Header("Basic Excvator Controlls")]
    public Transform body;
    public Transform lBow;
    public float minBody;
    public float maxBody;
    public float minLBow;
    public float maxLBow;

    public int StateBody;
    public int StateLBow;

    public GameObject cranRod;

    public GameObject rope;

    public GameObject breakingBall;

    public Transform position;

    [Header("Sounds Settings")]
    public AudioClip bodyClip;
    public AudioSource audBody;

    private float angle;
    public GameObject rainParitcles;

    int randomNumber;

    public GameObject SilencerParticles;

    bool moveUp;
    bool moveDown;

    float yAxis = 0.3210275f;


    void Start()
    {

        // The int overload of Random.Range excludes the maximum, so this gives 0 to 3.
        randomNumber = Random.Range(0, 4);
        print("Random Number: " + randomNumber);
        if (randomNumber == 3)
        {
            rainParitcles.SetActive(true);
        }

        if (Preferences.Instance.Level == 17)
        {
             breakingBall.SetActive(true);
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

    void FixedUpdate()
    {
        rope.transform.position = position.transform.position; 


        switch (StateBody)
        {

            case 1:
                angle = body.transform.localEulerAngles.y;
                // Euler angles read back in 0 to 360, and values above 180 become negative, so 350
                // turns into -10 and compares correctly with signed limits.
                angle = (angle > 180) ? angle - 360 : angle;

                if (angle < maxBody)
                {
                    // The limit is checked before the 0.4-degree step, so the body can pass
                    // maxBody by up to 0.4; with maxBody 30, an angle of 29.9 ends at 30.3.
                    body.localEulerAngles += new Vector3(0, 0.4f, 0);

                }
                break;

            case -1:
                angle = body.transform.localEulerAngles.y;
                angle = (angle > 180) ? angle - 360 : angle;

                if (angle > minBody)
                {
                    body.localEulerAngles -= new Vector3(0, 0.4f, 0);

                }
                break;
        }

        switch (StateLBow)
        {

            case 1:

                // The rod lengthens by 0.05 of scale every fixed step while the state stays 1, up
                // to maxLBow.
                if (yAxis >= maxLBow)
                {
                    // Returning ends FixedUpdate, but the rope and body have already been updated
                    // this step.
                    return;
                }
                yAxis+= 0.05f;
                float newYAxis = Mathf.Abs(0 - yAxis);
                cranRod.transform.localScale = new Vector3(cranRod.transform.localScale.x, newYAxis , cranRod.transform.localScale.z);

                break;

            case -1:

                if(yAxis <= 0.3210275f)
                {
                    return;
                }

                yAxis -= 0.05f;
                float newYAxis2 = Mathf.Abs(0 - yAxis);
                cranRod.transform.localScale = new Vector3(cranRod.transform.localScale.x, newYAxis2, cranRod.transform.localScale.z);

                break;
        }
    }

    public void DownPointerDown()
    {
       
    }

    public void DownPointerUp()
    {
       
    }

    public void UpPointerDown()
    {
       
    }

    public void UpPointerUp()
    {
       
       
    }
}
