/*
 * Moves a road-building vehicle forward or back while a held button is down, and clears objects
 * named "Quad" that it touches. Start turns on rain one time in four and hides leftRigh at level
 * 5.
 */
using DG.Tweening;
using UnityEngine;

public class RoadCreator : MonoBehaviour
{
    bool isMove;
    bool isBack;

    int count;

    public GameObject leftRigh;

    public GameObject rainParitcles;

    int randomNumber;


    void Start()
    {

        randomNumber = Random.Range(0, 4);
        print("Random Number: " + randomNumber);
        if (randomNumber == 3)
        {
            rainParitcles.SetActive(true);
        }

        if (Preferences.Instance.Level == 5)
        {
            leftRigh.SetActive(false);
        }


    }

    void Update()
    {
        if (isMove)
        {
            // Moves 0.1 units per frame without deltaTime, so at 60 frames per second that is 6
            // units per second.
            this.gameObject.transform.Translate(Vector3.forward * 0.1f);
        }

        if (isBack)
        {
            this.gameObject.transform.Translate(Vector3.back * 0.1f);
        }
    }

    public void PointerDownDown()
    {
        // Forward and back exclude each other: a press is ignored while the other direction is
        // held.
        if(isBack)
        {
            return;
        }

        isMove = true;

        
    }

    public void PointerDownUp()
    {
       isMove = false;
        
    }

    public void PointerUpDown()
    {
        if (isMove)
        {
            return;
        }

        isBack = true;

    

    }

    public void PointerUpUp()
    {
        isBack = false;

        
    }


    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "Quad")
        {
            other.gameObject.GetComponent<MeshRenderer>().material.DOFade(0,0.1f).OnComplete(() =>
            {
                // Retagging before the search matters because Destroy only takes effect at frame
                // end. If it were still tagged, the last quad would count itself and block
                // LevelComplete.
                other.gameObject.tag = "Untagged";


                GameObject[] objs = GameObject.FindGameObjectsWithTag("PickAble");
                Destroy(other.gameObject);
                if(objs.Length <= 0)
                {
                    FindObjectOfType<GameManager>().LevelComplete();
                }
                
            });
        }
    }

}
