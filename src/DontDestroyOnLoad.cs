/*
 * Keeps the first instance across scene loads and destroys every later one that wakes.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

	static bool created= false;

	void Awake()
	{
		Debug.Log("Dont destroy : "+this.gameObject.name);
		if(!created)
		{
			DontDestroyOnLoad(this.gameObject);
			created=true;
		}
		else
		{
			Destroy(this.gameObject);
		}
	
	}

}
