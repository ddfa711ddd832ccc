/*
 * StartFilling calls Filling at once and then every half second until StopFilling cancels it. Each
 * call shows the off button and launches a stone from position along the object's right with a
 * force of 400. Rain appears one time in four, and exhaust follows gas input.
 */
using DG.Tweening;
using UnityEngine;

public class SandMover : MonoBehaviour
{
    public Transform position;
    public GameObject stonPrefab;

    public GameObject btnOff;
    public GameObject btnOn;

    public int count;

    public GameObject rainParitcles;

    int randomNumber;

    public GameObject SilencerParticles;

    void Start()
    {
        randomNumber = Random.Range(0, 4);
        print("Random Number: " + randomNumber);
        if (randomNumber == 3)
        {
            rainParitcles.SetActive(true);
        }
    }

   public void StartFilling()
    {
        InvokeRepeating("Filling", 0, 0.5f);
    }

    public void StopFilling()
    {
        btnOn.SetActive(true);
        btnOff.SetActive(false);
        CancelInvoke("Filling");
    }

    void Update()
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

    void Filling()
    {

        btnOff.SetActive(true);
        btnOn.SetActive(false);

        GameObject stone = Instantiate(stonPrefab, position.transform.position, Quaternion.identity);
        Rigidbody rb = stone.GetComponent<Rigidbody>();
        rb.AddForce(this.transform.right * 400f); //For Direction
        // Each stone is removed after 5 seconds, so about ten from one repeating call exist at
        // once.
        Destroy(stone,5f);

    }
}
