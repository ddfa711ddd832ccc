/*
 * Animates playground props: swing spins the object about its up axis at speed degrees per second,
 * while seaSaw and playSwing loop its local X rotation between ±13 and ±50 degrees.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.AI;

public class PlayGroundObjects : MonoBehaviour
{
    public float speed = 5f, time = 1.5f;
    public bool swing;
    public bool seaSaw, playSwing;

    private void Start() 
    {
	    if (seaSaw)		
		    SeaSaw();

        if (playSwing)
			PlaySwing();
    }

    private void Update()
    {
		if(swing)
			transform.Rotate(Vector3.up * Time.deltaTime * speed);

    }
    	
    void SeaSaw()
	{
		// Each half of the motion takes time seconds, and the inner completion restarts the cycle,
		// so the tween chain repeats endlessly.
		transform.DOLocalRotate(new Vector3(-13, 0, 0), time).OnComplete(() => {
			transform.DOLocalRotate(new Vector3(13, 0, 0), time).OnComplete(() => {

            	SeaSaw();

         	});
		});
	}

    void PlaySwing()
	{
		transform.DOLocalRotate(new Vector3(-50, 0, 0), time).OnComplete(() => {
			transform.DOLocalRotate(new Vector3(50, 0, 0), time).OnComplete(() => {

            	PlaySwing();

         	});
		});
	}

}
