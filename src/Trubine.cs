/*
 * Spins the wheel object around its local X axis at speed degrees per second.
 */
using UnityEngine;

public class Trubine : MonoBehaviour
{
    public GameObject wheel;
    public float speed = 2;

    void Start()
    {
        
    }

    void Update()
    {
        wheel.transform.Rotate(Vector3.right * speed * Time.deltaTime);
    }
}
