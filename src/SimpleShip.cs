/*
 * Only rolls for weather at start: Random.Range(0, 4) returns 0 to 3, so rain appears one time in
 * four.
 */
using DG.Tweening;
using UnityEngine;

public class SimpleShip : MonoBehaviour
{
    public Transform position;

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
    }

    void Update()
    {

    }

   
}
