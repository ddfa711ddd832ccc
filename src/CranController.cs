/*
 * Moves a crane each physics step from state values set while buttons are held. StateRotatPart
 * turns the rotating part about Y within minRotatePart to maxRotatePart. StateScroll slides the
 * scroll part along its local Z between 1 and 7. DownUpStat changes the rope's Y scale. The
 * pointer handlers only set DownUpStat, and FixedUpdate reads it. The hook and base are pinned
 * each step to their follow points. At Start, levels 3 and 9 place the crane at their own spawn
 * transforms.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityStandardAssets.Cameras;

public class CranController : MonoBehaviour
{
    [Header("Basic Excvator Controlls")]
    //Body
    public Transform rotatPart;
    public Transform scrollPart;
    public float minRotatePart, maxRotatePart, minScroll, maxScroll;
    public int StateRotatPart, StateScroll;
    public GameObject rope;
    public GameObject hook;
    public Transform position;
    public Transform hookPosition;
    public bool stopMove;

    public GameObject base1;
    public Transform basePoint;

    public Transform level3Position;
    public Transform level9Position;

    float angle;

    public int DownUpStat;
    bool moveDown, moveUp;
    float yAxis = 0.1f;
    // Start is called before the first frame update
    void Start()
    {
        if (Preferences.Instance.Level == 3)
        {
            gameObject.transform.position = level3Position.transform.position;
            gameObject.transform.rotation = level3Position.transform.rotation;
        }

        if (Preferences.Instance.Level == 9)
        {
            gameObject.transform.position = level9Position.transform.position;
            gameObject.transform.rotation = level9Position.transform.rotation;
        }
    }

    void FixedUpdate()
    {
        hook.transform.position = hookPosition.transform.position;

        base1.transform.position = basePoint.transform.position;
        #region Body
        switch (StateRotatPart)
        {
            case 1:

                angle = rotatPart.transform.localEulerAngles.y;
                // localEulerAngles.y is reported in 0..360, so values above 180 are shifted to
                // -180..180 before the limit check; 350 becomes -10. The part moves 0.2 degrees
                // per physics step while inside the limit.
                angle = angle > 180f ? angle - 360f : angle;
                if (angle < maxRotatePart)
                {
                    rotatPart.localEulerAngles += new Vector3(0, 0.2f, 0);

                }
                break;
            case -1:

                angle = rotatPart.transform.localEulerAngles.y;
                angle = angle > 180f ? angle - 360f : angle;
                if (angle > minRotatePart)
                {
                    rotatPart.localEulerAngles -= new Vector3(0, 0.2f, 0);
                }
                break;
        }
        #endregion
        #region ScrollPart
        switch (StateScroll)
        {
            case 1:

                if (scrollPart.transform.localPosition.z >= 7)
                {
                    break;
                }

                // Translate moves along the part's own forward axis at 2 units per second. The
                // bound is checked before the move, so the position can pass 7 or 1 by up to one
                // step.
                scrollPart.transform.Translate(Vector3.forward * Time.deltaTime * 2);
                break;
            case -1:

                if (scrollPart.transform.localPosition.z <= 1)
                {
                    break;
                }
                scrollPart.transform.Translate(-Vector3.forward * Time.deltaTime * 2);
                break;
        }
        #endregion
        #region Pick And Drop Section


        if (DownUpStat == 1)
        {
            // DownUpStat 1 shrinks yAxis by 0.004 per step down to about 0.1, and -1 grows it up
            // to about 0.85; yAxis is written as the rope's Y scale.
            if (yAxis <= 0.1f)
            {
                return;
            }
            yAxis -= 0.004f;
            float axisChanged = Mathf.Abs(0 - yAxis);
            rope.transform.localScale = new Vector3(rope.transform.localScale.x, axisChanged, rope.transform.localScale.z);


        }
        if (DownUpStat == -1)
        {
            if (stopMove == true)
            {
                // While stopMove is set, raising is blocked and each step starts another coroutine
                // that clears stopMove two seconds later.
                StartCoroutine(WaitToClearStopMove());
                return;
            }
            if (yAxis >= 0.85f)
            {
                return;
            }

            yAxis += 0.004f;
            float axisChanged = Mathf.Abs(0 - yAxis);
            rope.transform.localScale = new Vector3(rope.transform.localScale.x, axisChanged, rope.transform.localScale.z);

        }

        #endregion
    }

    #region Pick And Drop Section

    IEnumerator WaitToClearStopMove()
    {
        yield return new WaitForSeconds(2);
        stopMove = false;
    }
    public void DownPointerDown()
    {
        DownUpStat = 1;
    }
    public void DownPointerUp()
    {
        DownUpStat = 0;
    }
    public void UpPointerDown()
    {
        DownUpStat = -1;
    }
    public void UpPointerUp()
    {
        DownUpStat = 0;
    }
    #endregion
}
