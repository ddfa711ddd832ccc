/*
 * Runs the loader vehicle's mission logic. Start applies level-specific setup and may turn on
 * rain, and Update toggles exhaust particles from the throttle. Entering the "Box" trigger locks
 * the vehicle in place. In levels 3 and 9 that lock leads straight into SwitchToCran, which hands
 * play to the tower crane and retargets the free-look camera; other levels show an unload button
 * instead.
 */
using UnityStandardAssets.Cameras;
using UnityEngine;
using DG.Tweening;


public class Loader : MonoBehaviour {
    [Header("Trailer Controlls")]
    public GameObject trailer;
    public GameObject trailerDoor;
    public GameObject objToUnload;
    public GameObject btnUnload;
    public GameObject freeLookCamera;
    public GameObject carDriveCamera;
    public GameObject [] unloadObjects;
    public GameObject[] unloadObjects9;
    public GameObject rainParitcles;
    public GameObject level3Objects;
    public GameObject level8Objects;
    public GameObject level9Objects;
    public GameObject pointingArrow;
    int randomNumber;

    bool moveSandTexture;
    public GameObject SilencerParticles;
    [Header("Switch to TowerCrane")]
    public GameObject towerCraneControlls;
    public GameObject craneFreak;
    public GameObject newCameraTarget;
    //For levle9
    public GameObject cameraTargeLevel9;
    public GameObject drvieControlls;
    public GameObject buildozer;
    public GameObject missionPanel;
    public GameObject panelChild;
    public Transform level8Position;


    // Use this for initialization
    void Start () {
        
        // Random.Range with int bounds excludes the maximum, so values run from 0 to 3 and rain
        // starts in about one run out of four.
        randomNumber = Random.Range(0, 4);
        print("Random Number: " + randomNumber);
        
        if (randomNumber == 3)
        {
            rainParitcles.SetActive(true);
        }
        if (Preferences.Instance.Level == 3)
        {
            level3Objects.SetActive(true);
        }
        if (Preferences.Instance.Level == 8)
        {
            // Level 8 starts already parked: the loader is snapped to level8Position and driving
            // is disabled.
            this.gameObject.transform.position = level8Position.transform.position;
            this.gameObject.transform.rotation = level8Position.transform.rotation;
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            gameObject.isStatic = true;
            level8Objects.SetActive(true);
        }
        if (Preferences.Instance.Level == 9)
        {
            level9Objects.SetActive(true);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Any non-zero gas input, however small, shows the particles.
        if (gameObject.GetComponent<RCC_CarControllerV3>().gasInput == 0)
        {
            SilencerParticles.SetActive(false);
        }
        else
        {
            SilencerParticles.SetActive(true);
        }
    }
   public void SwitchToCran()
    {
        missionPanel.SetActive(true);
        // The panel slides to local x 0 with a bouncing ease over 1 s.
        panelChild.transform.DOLocalMoveX(0, 1).SetEase(Ease.OutBounce);
        drvieControlls.SetActive(false);
        pointingArrow.SetActive(true);
        if (Preferences.Instance.Level == 3)
        {
            foreach(GameObject g in unloadObjects)
            {
                // The added Rigidbody with drag 200 lets these objects fall under physics, but
                // very slowly.
                g.AddComponent<Rigidbody>();
                g.GetComponent<Rigidbody>().drag = 200;
            }
            // Levels 3 and 9 differ only in the objects released, the story text, the camera
            // target and the look angle (90 versus -90).
            FindObjectOfType<FreeLookCam>().m_LookAngle = 90;
            FindObjectOfType<FreeLookCam>().SetTarget(newCameraTarget.transform);
            FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 15;
            FindObjectOfType<MissionAI>().txtStory.text = "Pick Swings and place them on the marked area";
        }
        if (Preferences.Instance.Level == 9)
        {
            foreach (GameObject g in unloadObjects9)
            {
                g.AddComponent<Rigidbody>();
                g.GetComponent<Rigidbody>().drag = 200;
            }
            FindObjectOfType<MissionAI>().txtStory.text = "Pick Slides and place them on the marked area";
            FindObjectOfType<FreeLookCam>().SetTarget(cameraTargeLevel9.transform);
            FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 15;
            FindObjectOfType<FreeLookCam>().m_LookAngle = -90;

        }
        towerCraneControlls.SetActive(true);
        craneFreak.SetActive(true);
        freeLookCamera.SetActive(true);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Box")
        {
            // Disabling control, a drag of 1000, FreezeAll and isStatic together keep the loader
            // from moving once parked.
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            
            gameObject.GetComponent<Rigidbody>().drag = 1000;
            gameObject.layer = 6;
            gameObject.isStatic = true;
            this.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

            if (Preferences.Instance.Level == 3 || Preferences.Instance.Level == 9)
            {
                SwitchToCran();
            }
            else
            {
                btnUnload.SetActive(true);

            }
            // Destroying the trigger object stops it from firing again on a later entry.
            Destroy(other.gameObject);

        }
    }
}
