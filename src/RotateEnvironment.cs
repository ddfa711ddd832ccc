using UnityEngine;

public class RotateEnvironment : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns 5 degrees per second about Y, whatever the frame rate.
        gameObject.transform.Rotate(Vector3.up * 5 * Time.deltaTime);
    }
}
