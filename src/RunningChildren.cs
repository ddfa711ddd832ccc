using UnityEngine;

public class RunningChildren : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves 5 units per second along its own forward axis.
        gameObject.transform.Translate(Vector3.forward * 5 * Time.deltaTime);
    }
}
