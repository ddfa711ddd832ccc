using UnityEngine;

public class DieTimer : MonoBehaviour {

    float m_fTimer;
    public float SecondsToDie = 10;

	// Use this for initialization
	void Start () {
        m_fTimer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
        m_fTimer += Time.deltaTime;
        // Counts scaled time, so it stops while paused. The object is destroyed once the count
        // passes SecondsToDie, 10 s by default.
        if (m_fTimer > SecondsToDie)
        {
            Destroy ( this.gameObject );
        }
	}
}
