/*
 * Drives a mobile tower crane from three integer states set from outside, each 1, -1 or idle.
 * StateBody turns body about local Y, StateLBow pitches lBow about local X, and StateExtexShrink
 * slides two extension parts together along Z. Angle limits are checked in signed degrees. The
 * extension only moves while one part's local z stays inside a fixed range.
 */
using UnityEngine;
using UnityEngine.UI;

public class MobileTowerCrane : MonoBehaviour
{
    [Header("Basic Mobile Tower Crane Controlls")]
    public Transform body;
    public Transform lBow;
    public float minBody;
    public float maxBody;
    public float minLBow;
    public float maxLBow;

    public int StateBody;
    public int StateLBow;

    public int StateExtexShrink;
    public GameObject extendPart1;
    public GameObject extendPart2;

    public GameObject rope;

    [Header("Basic Mobile Tower Crane Controlls")]

    private float angle;
    public GameObject rainParitcles;

    int randomNumber;

    float yAxis = 0.3210275f;


    void Start()
    {
        // Random.Range(0, 3) yields 0, 1 or 2, so rain appears one time in three.
        randomNumber = Random.Range(0, 3);
        if (randomNumber == 2)
        {
            rainParitcles.SetActive(true);
        }
    }

    void Update()
    {
 
    }

    void FixedUpdate()
    {
       
        switch (StateBody)
        {

            case 1:
                angle = body.transform.localEulerAngles.y;
                // Wraps 0 to 360 into -180 to 180, so a reading of 350 compares as -10 against
                // minBody.
                angle = (angle > 180) ? angle - 360 : angle;

                if (angle < maxBody)
                {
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
                angle = lBow.transform.localEulerAngles.x;
                angle = (angle > 180) ? angle - 360 : angle;

                if (angle < maxLBow)
                {
                    // Turns 0.3 degrees per fixed step with no time scaling; the check comes
                    // first, so the boom can pass its limit by one step.
                    lBow.localEulerAngles += new Vector3(0.3f, 0, 0);
                }
                break;

            case -1:
                angle = lBow.transform.localEulerAngles.x;
                angle = (angle > 180) ? angle - 360 : angle;

                if (angle > minLBow)
                {
                    lBow.localEulerAngles -= new Vector3(0.3f, 0, 0);
                }
                break;
        }

        switch (StateExtexShrink)
        {
            case 1:

                // Only extendPart1's local z is tested, between -0.9 and 0.1, and both parts move
                // by the same amount. Inside FixedUpdate, Time.deltaTime is the fixed step, so at
                // 0.02 s each step moves 0.02 units and going from 0.1 to -0.9 takes 50 steps.
                if (extendPart1.transform.localPosition.z <= 0.1f)
                {
                    if (extendPart1.transform.localPosition.z >= -0.9f)
                    {
                        extendPart1.transform.Translate(Vector3.back * Time.deltaTime);

                        extendPart2.transform.Translate(Vector3.back * Time.deltaTime);

                    }
                }

                break;

            case -1:

                // Shrinking tests extendPart2 instead, within -1 to 0.
                if(extendPart2.transform.localPosition.z <= 0f)
                {
                    if (extendPart2.transform.localPosition.z >= -1f)
                    {
                        extendPart2.transform.Translate(Vector3.forward * Time.deltaTime);


                        extendPart1.transform.Translate(Vector3.forward * Time.deltaTime);

                    }
                }

                break;
        }

    }
}
