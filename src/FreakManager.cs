/*
 * Copies ControlFreak2 virtual axes into the State fields of the excavator, mobile crane, static
 * crane, mobile tower crane and rope every frame. Those components then only read their State
 * values. All five references must be assigned, since each is written unconditionally.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Cameras;
using DG.Tweening;
using ControlFreak2;


public class FreakManager : MonoBehaviour {

    public ExcavatorControl excavator;
    public MobileCran cranControlls;
    public CranController Crane;
    public MobileTowerCrane mobileTowerCrane;
    public LogicRopeWithCoil rope;
	// Update is called once per frame
	void Update ()
    {


        // The cast truncates toward zero, so only full deflection registers: an axis value of 0.7
        // gives 0, while -1 gives -1.
        excavator.StateBody = (int)CF2Input.GetAxis("ExcvatorHor");
        excavator.StateLBow = (int)CF2Input.GetAxis("ExcvatorVer");
        excavator.StateArm = (int)CF2Input.GetAxis("ArmHandVer");
        excavator.StateHand = (int)CF2Input.GetAxis("ArmHandHor");
        cranControlls.StateBody = (int)CF2Input.GetAxis("CranBodyHor");
        cranControlls.StateLBow = (int)CF2Input.GetAxis("MCraneVer");
        Crane.StateRotatPart = (int)CF2Input.GetAxis("SCranRotateHor");
        Crane.StateScroll = (int)CF2Input.GetAxis("SCranRotateVer");
        mobileTowerCrane.StateBody = (int)CF2Input.GetAxis("MobileTowerCraneHor");
        mobileTowerCrane.StateLBow = (int)CF2Input.GetAxis("MoblieTowerCranLHorL");
        mobileTowerCrane.StateExtexShrink = (int)CF2Input.GetAxis("MobileTowerCraneVert");
        rope.myState = (int)CF2Input.GetAxis("MoblieTowerCraneVerL");

    }
}
