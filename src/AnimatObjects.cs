/*
 * Runs two repeating tween loops, each started in Start when its flag is set. One switches the
 * arrow renderer to mat2 and then back to mat1. The other pulses the pointing area between scale 1
 * and minimumValue. Each loop calls itself again from its last OnComplete callback, so it repeats
 * without end.
 */
using UnityEngine;
using DG.Tweening;

public class AnimatObjects : MonoBehaviour
{
    public Material mat1;
    public Material mat2;
    public MeshRenderer arrwo;
    public GameObject arrow;

    public GameObject pointingArea;
    public bool animatpointingArea;
    public float minimumValue = 0.8f;

    public bool defaultAnim = true;
    // Start is called before the first frame update
    void Start()
    {
        if (defaultAnim == true)
        {
            ChangeMaterial();
        }
        if (animatpointingArea == true)
        {
            PointingArea();
        }
    }

    #region Animating Arrow
    void ChangeMaterial()
    {
        arrow.transform.DOScale(new Vector3(1, 1, 0.2f), 0.2f).OnComplete(delegate ()
        {
            // Each material stays on for one 0.2-second tween, so a full mat2/mat1 cycle takes
            // about 0.4 seconds.
            arrwo.material = mat2;
            arrow.transform.DOScale(new Vector3(1, 1, 0.2f), 0.2f).OnComplete(delegate ()
            {
                arrwo.material = mat1;
                ChangeMaterial();
            });
        });
    }
    #endregion
    #region Animating Pointing Area
    void PointingArea()
    {
        pointingArea.transform.DOScale(1f, 0.2f).OnComplete(delegate ()
        {
            pointingArea.transform.DOScale(minimumValue, 0.2f).OnComplete(delegate ()
            {
                PointingArea();
            });
        });
    }
    #endregion
}
