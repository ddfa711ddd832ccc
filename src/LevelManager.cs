/*
 * Activates the current level's object at startup and turns the free-look camera to a fixed start
 * angle for that level; the test flag makes a chosen level override the saved one.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class LevelManager : MonoBehaviour
{
    [Header("Levels Settings")]
	public GameObject[] Levels;           
    private int curLevel;

    [Header("Only for Testing Levels")]
    public bool testLevel;
    public int testLevelNum = 1;
    
    void Start ()
    {
        
        if (testLevel){
            curLevel = testLevelNum;
			Preferences.Instance.Level = testLevelNum;
        }           
        else{
            curLevel = Preferences.Instance.Level;
        }
		// Levels is indexed from level 1, so the level must lie in 1..Levels.Length; levels not
		// listed below keep the camera's own angle.
		Levels[curLevel-1].SetActive (true);
		if (curLevel == 2 || curLevel == 3 || curLevel == 9 || curLevel == 6 || curLevel==1) {
			FindObjectOfType<FreeLookCam>().m_LookAngle = -180f;
		}else if (curLevel == 10) {
			FindObjectOfType<FreeLookCam>().m_LookAngle = -90f;
		}else if(curLevel ==7 || curLevel==8 || curLevel == 5)
		{
			FindObjectOfType<FreeLookCam>().m_LookAngle = 90f;
		}

		if(curLevel==4)
		{
			FindObjectOfType<FreeLookCam>().m_LookAngle = -270f;
		}
    }
}
