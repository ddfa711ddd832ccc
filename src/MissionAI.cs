/*
 * Sets up one of ten missions at scene start from the Mission value on this component. Start
 * enables the driving UI, the mission's vehicle and, for some missions, its controls and matching
 * Freak object. It then places the vehicle at playerPosition, turns on the free-look camera, aims
 * it, and writes the mission text into txtStory, which Loader overwrites when switching to the
 * crane. StartMission resumes time and slides the intro panel away.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// The order matches the missions array: Mission1 uses missions[0] and Mission10 uses missions[9].
/// </summary>
public enum Mission
{
    Mission1,
    Mission2,
    Mission3,
    Mission4,
    Mission5,
    Mission6,
    Mission7,
    Mission8,
    Mission9,
    Mission10
}   
    
    public class MissionAI : MonoBehaviour {

    public Mission mission;
    [Header("Vehcles")]
    public GameObject loader;
    public GameObject mobileCran;
    public GameObject towerCrane;
    public GameObject forkLifter;
    public GameObject buildozer;
    public GameObject mobileTowerCrane;
    public GameObject grassCreator;
    public GameObject van;
    public GameObject mobileTowerCranHook;

    [Header("Vehcle Freaks")]
    public GameObject mobileTowerCraneFreak;
    public GameObject staticCranFreak;
    public GameObject mobileCranFreak;

    [Header("UI Vehcle Controlls")]
    public GameObject driveControlls;
    public GameObject loaderControlls;
    public GameObject mobileCranControlls;
    public GameObject towerCraneControlls;
    public GameObject forkLifterControlls;
    public GameObject buildozerControlls;
    public GameObject mobileTowerCraneControlls;

    [Header("Story Settings")]
    public Text txtStory;
    public GameObject missionPanel;
    public GameObject panelChild;

    [Header("Cameras Settings")]
    public GameObject freeRegCamera;
    public GameObject playerCamera;
    /// <summary>
    /// Ten entries indexed by the switch in Start; the loader text appears twice, for Mission3 and
    /// Mission9.
    /// </summary>
    string[] missions = { "Clear the land","Grow grass", "Drive the loader and park it on the marked area",
        "Place rods to make climber", "Drop children in playground", "Place plates of play house","Place seesaw plates on the marked area",
        "Place spinning wheels on the highlighted area","Drive the loader and park it on the marked area","Put the parts of Ferris Wheel"};

    [Header("Positions")]
    public Transform playerPosition;
    public Transform cameraTarget;
    public AudioClip buttonSound;
    public AudioSource audioSource;

    private void Start()
    {
        // Each case activates freeRegCamera before calling FindObjectOfType<FreeLookCam>(). That
        // call does not return components on inactive GameObjects, so this order matters.
        switch (mission)
        {
                            
            case (Mission.Mission1): //cleaning area
                driveControlls.SetActive(true);
                buildozer.SetActive(true);
                buildozerControlls.SetActive(true);
                // Position and rotation are copied from playerPosition, so each mission's vehicle
                // starts on the same marked spot.
                buildozer.transform.position = playerPosition.transform.position;
                buildozer.transform.rotation = playerPosition.transform.rotation;
                freeRegCamera.SetActive(true);
                FindObjectOfType<FreeLookCam>().SetTarget(buildozer.transform);
                // closestDistance sets how near the wall-clip guard lets the camera come. It
                // varies per mission, from 5 to 17.
                FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 10;
                txtStory.text = missions[0];
                break;
            case (Mission.Mission2):
                driveControlls.SetActive(true);
                grassCreator.SetActive(true);
                grassCreator.transform.position = playerPosition.transform.position;
                grassCreator.transform.rotation = playerPosition.transform.rotation;
                freeRegCamera.SetActive(true);
                FindObjectOfType<FreeLookCam>().SetTarget(grassCreator.transform);
                FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 10;
                // Only Mission2 also aligns the camera rig's rotation with the start pose.
                freeRegCamera.transform.rotation = playerPosition.transform.rotation;
                txtStory.text = missions[1];
                break;
            case (Mission.Mission3):
                driveControlls.SetActive(true);
                loader.SetActive(true);
                towerCrane.SetActive(true);
                loaderControlls.SetActive(true);
                loader.transform.position = playerPosition.transform.position;
                loader.transform.rotation = playerPosition.transform.rotation;
                freeRegCamera.SetActive(true);
                FindObjectOfType<FreeLookCam>().SetTarget(loader.transform);
                FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 10;
                txtStory.text = missions[2];
                break;
            case (Mission.Mission4):
                driveControlls.SetActive(true);
                mobileCran.SetActive(true);
                mobileCranControlls.SetActive(true);
                mobileCranFreak.SetActive(true);
                mobileCran.transform.position = playerPosition.transform.position;
                mobileCran.transform.rotation = playerPosition.transform.rotation;
                freeRegCamera.SetActive(true);
                // The crane missions (4, 7, 8 and 10) aim the camera at cameraTarget instead of
                // the vehicle. Mission4 leaves closestDistance at whatever value it already has.
                FindObjectOfType<FreeLookCam>().SetTarget(cameraTarget.transform);
                txtStory.text = missions[3];
                break;
            case (Mission.Mission5):
                // The van mission enables no vehicle-specific controls, only driveControlls.
                van.SetActive(true);
                driveControlls.SetActive(true);
                van.transform.position = playerPosition.transform.position;
                van.transform.rotation = playerPosition.transform.rotation;
                freeRegCamera.SetActive(true);
                FindObjectOfType<FreeLookCam>().SetTarget(van.transform);
                FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 10;
                txtStory.text = missions[4];
                break;
            case (Mission.Mission6):
                driveControlls.SetActive(true);
                forkLifter.SetActive(true);
                forkLifterControlls.SetActive(true);
                forkLifter.transform.position = playerPosition.transform.position;
                forkLifter.transform.rotation = playerPosition.transform.rotation;
                freeRegCamera.SetActive(true);
                FindObjectOfType<FreeLookCam>().SetTarget(forkLifter.transform);
                FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 5f;
                txtStory.text = missions[5];
                break;
            case (Mission.Mission7):
                driveControlls.SetActive(true);
                mobileCran.SetActive(true);
                mobileCranControlls.SetActive(true);
                mobileCranFreak.SetActive(true);
                mobileCran.transform.position = playerPosition.transform.position;
                mobileCran.transform.rotation = playerPosition.transform.rotation;
                freeRegCamera.SetActive(true);
                FindObjectOfType<FreeLookCam>().SetTarget(cameraTarget.transform);
                FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 14f;
                txtStory.text = missions[6];
                break;
            case (Mission.Mission8):
                driveControlls.SetActive(true);
                // Mission8 and Mission10 enable the same objects and differ only in
                // closestDistance (8 versus 17) and text.
                mobileTowerCrane.SetActive(true);
                mobileTowerCraneFreak.SetActive(true);
                mobileTowerCraneControlls.SetActive(true);
                loader.SetActive(true);
                mobileTowerCrane.transform.position = playerPosition.transform.position;
                mobileTowerCrane.transform.rotation = playerPosition.transform.rotation;
                freeRegCamera.SetActive(true);
                FindObjectOfType<FreeLookCam>().SetTarget(cameraTarget.transform);
                FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 8f;
                txtStory.text = missions[7];
                break;
            case (Mission.Mission9):
                // Repeats Mission3's loader setup without loaderControlls and with a closer camera
                // distance, 8 instead of 10.
                towerCrane.SetActive(true);
                driveControlls.SetActive(true);
                loader.SetActive(true);
                loader.transform.position = playerPosition.transform.position;
                loader.transform.rotation = playerPosition.transform.rotation;
                freeRegCamera.SetActive(true);
                FindObjectOfType<FreeLookCam>().SetTarget(loader.transform);
                FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 8f;
                txtStory.text = missions[8];
                break;
                case (Mission.Mission10):

                driveControlls.SetActive(true);
                mobileTowerCrane.SetActive(true);
                mobileTowerCraneFreak.SetActive(true);
                mobileTowerCraneControlls.SetActive(true);
                loader.SetActive(true);
                mobileTowerCrane.transform.position = playerPosition.transform.position;
                mobileTowerCrane.transform.rotation = playerPosition.transform.rotation;
                freeRegCamera.SetActive(true);
                FindObjectOfType<FreeLookCam>().SetTarget(cameraTarget.transform);
                FindObjectOfType<FreeLookCam>().GetComponent<ProtectCameraFromWallClip>().closestDistance = 17f;
                txtStory.text = missions[9];
                break;


        }
        
    }
   public void StartMission()
    {
        audioSource.PlayOneShot(buttonSound);
        // Time scale is restored first. DOTween tweens follow Time.timeScale by default, so at 0
        // the slide below would not play.
        Time.timeScale = 1;
        // The panel slides off to local x -1601 in 0.5 s and is deactivated only when the slide
        // ends, so it stays visible while moving.
        panelChild.transform.DOLocalMoveX(-1601,.5f).OnComplete(()=> {
            missionPanel.SetActive(false);
        });
        // GameManager's freakPanels appear at once, not after the slide.
        FindObjectOfType<GameManager>().freakPanels.SetActive(true);
    }

    public void MissionDone()
    {
    }

}
