using UnityEngine;

public class Ponit : MonoBehaviour
{
    public bool Assigned;

    // Use this for initialization
    void Start()
    {
        // Every point starts unassigned, whatever the Inspector holds.
        Assigned = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

}
