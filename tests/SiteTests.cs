/*
 * Checks vehicle scripts on the construction-site levels: the mixer's drum, checkpoint stop and
 * unload cycle, and the truck's trailer pickup and box completion. It also covers the ship crane
 * carrying six items and the van's fade and child swap. Collisions and triggers are raised
 * directly through Host against solid objects named ChecPoint, Box, TrailerPick and so on. Level
 * completion is read from the log through Completed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;
using Object = UnityEngine.Object;

public class SiteTests : Play
{
	/// <summary>
	/// Reads the first MissionAI found. Every level other than 1 has one wired by Level.
	/// </summary>
	static string Story => Object.FindObjectOfType<MissionAI>().txtStory.text;

	[Fact]
	public void Mixer_turns_its_drum_stops_at_the_checkpoint_and_unloads()
	{
		Mixture mixer = null;
		// Level 11 puts the mixer at level11Position with control off. Its drum turns about 10° in
		// the first second.
		Level(11, () => { mixer = Wire(Make<Mixture>()); mixer.level11Position.position = new Vector3(3, 0, 3); });
		Near(new Vector3(3, 0, 3), mixer.transform.position);
		Assert.False(mixer.GetComponent<RCC_CarControllerV3>().canControl);
		Run(1);
		Near(10, Signed(mixer.mixture.transform.localEulerAngles.x), 0.3f);
		mixer.GetComponent<RCC_CarControllerV3>().gasInput = 1;
		Run(0.02f);
		Assert.True(mixer.SilencerParticles.activeSelf);

		GameObject checkpoint = Solid("ChecPoint");
		// Hitting ChecPoint destroys the checkpoint, shows the on and off buttons and sets drag
		// 100, holding the mixer still.
		Host.Collide(mixer.gameObject, checkpoint);
		Assert.True(mixer.onOffButtons.activeSelf && mixer.onButton.activeSelf);
		Assert.False(checkpoint);
		Assert.Equal(100, mixer.GetComponent<Rigidbody>().drag);
		// Unloading tilts the pivot within 2.1 s to x -35.393 and z 99, shows the load and stops
		// the drum. After 3.1 s more the load hides and drag returns to 0.05, and 2 s after that
		// the pivot is back at z 7.633.
		mixer.UnloadMixture();
		Assert.False(mixer.onButton.activeSelf);
		Run(2.1f);
		Vector3 tilt = mixer.mixturePivit.transform.localEulerAngles;
		Near(-35.393f, Signed(tilt.x), 0.1f);
		Near(99, tilt.z, 0.1f);
		Assert.True(mixer.unoadObject.activeSelf);
		float drum = mixer.mixture.transform.localEulerAngles.x;
		Run(3.1f);
		Assert.Equal(drum, mixer.mixture.transform.localEulerAngles.x);
		Assert.False(mixer.unoadObject.activeSelf || mixer.onOffButtons.activeSelf);
		Assert.Equal(0.05f, mixer.GetComponent<Rigidbody>().drag);
		Run(2);
		Near(7.633f, mixer.mixturePivit.transform.localEulerAngles.z, 0.1f);

		mixer.unoadObject.SetActive(true);
		mixer.mixturePivit.transform.localEulerAngles = new Vector3(0, 0, 50);
		// StopUnloading from any tilt hides the load at once and returns the pivot to the same
		// rest z of 7.633 within 2.1 s.
		mixer.StopUnloading();
		Assert.False(mixer.unoadObject.activeSelf);
		Run(2.1f);
		Near(7.633f, mixer.mixturePivit.transform.localEulerAngles.z, 0.1f);
	}

	[Fact]
	public void Truck_picks_up_the_trailer_and_completes_level_2_at_the_box_only_then()
	{
		Truck truck = null;
		Level(2, () =>
		{
			truck = Make<Truck>();
			truck.freeLookCam = GameObject.Find("FreeLookCameraRig");
			Wire(truck).level2Poistion.position = new Vector3(7, 0, 7);
		});
		Near(new Vector3(7, 0, 7), truck.transform.position);
		Assert.Same(truck.transform, Object.FindObjectOfType<FreeLookCam>().Target);
		Assert.Equal(10, truck.freeLookCam.GetComponent<ProtectCameraFromWallClip>().closestDistance);
		GameObject box = Solid("Box"), trailer = Solid("TrailerPick");
		GameScenes.Make("Marker", box.transform);
		GameScenes.Make("Marker", trailer.transform);
		// The box does nothing before the trailer is attached.
		Host.Trigger(truck.gameObject, box);
		Assert.False(Completed);
		truck.trailPosition.position = new Vector3(7, 0, 2);
		// The collision parents the trailer to the truck and sets drag 200. For about 2 s the box
		// still does nothing. Then the trailer snaps to trailPosition, the briefing shows, and the
		// box completes the level and hides its first child.
		Host.Collide(truck.gameObject, trailer);
		Assert.Same(truck.transform, trailer.transform.parent);
		Assert.Equal(200, truck.GetComponent<Rigidbody>().drag);
		Run(1.9f);
		Host.Trigger(truck.gameObject, box);
		Assert.False(Completed);
		Run(0.2f);
		Near(new Vector3(7, 0, 2), trailer.transform.position);
		Assert.True(truck.missionBriefing.activeSelf);
		Assert.Equal("Drive truck to the checkpoint", Story);
		Host.Trigger(truck.gameObject, box);
		Assert.True(Completed);
		Assert.False(box.transform.GetChild(0).gameObject.activeSelf);

		// On level 3 the truck puts the crane at cranPosition and the camera follows the hook. On
		// level 1 a box completes the level at once.
		Level(3, () => { truck = Make<Truck>(); truck.freeLookCam = GameObject.Find("FreeLookCameraRig"); Wire(truck).cranPosition.position = new Vector3(0, 0, 9); });
		Near(new Vector3(0, 0, 9), truck.crane.transform.position);
		Assert.Same(truck.hook.transform, Object.FindObjectOfType<FreeLookCam>().Target);

		Level(1, () => truck = Wire(Make<Truck>()));
		Host.Trigger(truck.gameObject, Solid("Box"));
		Assert.True(Completed);
	}

	[Theory]
	[InlineData(9, 0)]
	[InlineData(20, 11)]
	public void Ship_crane_carries_six_items_to_their_places_and_completes(int level, float sequence)
	{
		TowerCranShip ship = null;
		Level(level, () =>
		{
			ship = Wire(Make<TowerCranShip>());
			ship.leftRigh.SetActive(true);
			ship.props = Enumerable.Range(0, 6).Select(i => GameScenes.Make("Prop")).ToArray();
			ship.trees = Enumerable.Range(0, 6).Select(i => GameScenes.Make("Tree")).ToArray();
			ship.propPos.position = new Vector3(0, 5, 0);
		});
		GameObject[] items = level == 9 ? ship.props : ship.trees;
		Assert.False(ship.leftRigh.activeSelf);
		Assert.True((level == 9 ? ship.propsLevel9 : ship.level20Trees).activeSelf);
		// The checkpoint shows the place button, and the first item then follows propPos.
		Host.Trigger(ship.gameObject, Solid("CheckPoint"));
		Assert.True(ship.btnPlaceProp.activeSelf);
		Run(0.1f);
		Near(new Vector3(0, 5, 0), items[0].transform.position);
		// PlaceObject hides the button and turns the crane body to 90° within 4.1 s. After that,
		// moving propPos no longer moves the first item.
		ship.PlaceObject();
		Assert.False(ship.btnPlaceProp.activeSelf);
		Run(4.1f);
		Near(90, ship.cranBody.transform.localEulerAngles.y, 0.1f);
		ship.propPos.position = new Vector3(0, 9, 0);
		Run(0.1f);
		Near(new Vector3(0, 5, 0), items[0].transform.position);
		for (int i = 0; i < 6; i++)
		{
			GameObject place = Solid("PropPlace");
			GameScenes.Make("Placed", place.transform, false);
			// Each PropPlace trigger shows the place's hidden child, hides the current item,
			// renames the place Done and swings the crane body to 180° within 4.1 s.
			Host.Trigger(ship.gameObject, place);
			Assert.True(place.transform.GetChild(0).gameObject.activeSelf);
			Assert.False(items[i].activeSelf);
			Assert.Equal("Done", place.name);
			Run(4.1f);
			Near(180, ship.cranBody.transform.localEulerAngles.y, 0.1f);
		}
		Assert.Equal(sequence == 0, Completed);
		Run(sequence);
		Assert.True(Completed);
	}

	[Fact]
	public void Ship_crane_completes_level_12_at_the_box()
	{
		TowerCranShip ship = null;
		Level(12, () => ship = Wire(Make<TowerCranShip>()));
		Host.Trigger(ship.gameObject, Solid("Box"));
		Assert.True(Completed);
		// Level 12 completes on the box and sets drag 100.
		Assert.Equal(100, ship.GetComponent<Rigidbody>().drag);
	}

	[Fact]
	public void Van_fades_swaps_the_children_and_completes_a_second_later()
	{
		VanController van = null;
		// The fade image starts transparent and childToHide starts shown, so any change below
		// comes from the van.
		Level(5, () => { van = Wire(Make<VanController>()); van.fadScreen.AddComponent<Image>().color = new Color(0, 0, 0, 0); van.childToHide.SetActive(true); });
		GameObject box = Solid("Box");
		// The box is destroyed at once, the fade starts and drag becomes 10. Alpha is about 0.6 at
		// 0.3 s, the children swap by 0.6 s, and the fade is gone by 1.1 s. Completion comes by
		// 2.1 s.
		Host.Trigger(van.gameObject, box);
		Assert.False(box);
		Assert.True(van.fadScreen.activeSelf);
		Assert.Equal(10, van.GetComponent<Rigidbody>().drag);
		Run(0.3f);
		Near(0.6f, van.fadScreen.GetComponent<Image>().color.a, 0.05f);
		Run(0.3f);
		Assert.True(van.children.activeSelf);
		Assert.False(van.childToHide.activeSelf);
		Run(0.5f);
		Assert.False(van.fadScreen.activeSelf || Completed);
		Run(1);
		Assert.True(Completed);
	}
}
