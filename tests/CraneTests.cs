/*
 * Plays the crane machines through the stub player loop. Each test builds a level inside a Level
 * callback and wires the machine there. It then sets the State fields or calls the pointer and
 * drop methods as the on-screen controls would, advances scaled time with Run, and checks joint
 * angles, positions, panels and mission completion. Contacts are delivered by hand through
 * Host.Collide and Host.Trigger, so the machine sees them in the order of those calls.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;
using Object = UnityEngine.Object;

public class CraneTests : Play
{
	/// <summary>
	/// Releasing the control after the run keeps later Run calls from turning the hand further.
	/// </summary>
	static void Hold(ExcavatorControl excavator, int hand, float seconds)
	{
		excavator.StateHand = hand;
		Run(seconds);
		excavator.StateHand = 0;
	}

	/// <summary>
	/// Gives the excavator these limits: body -5..10, lBow -3..6, arm -3..3 and hand -60..0. The
	/// hand starts at -30, so both of its limits lie 30 degrees away.
	/// </summary>
	ExcavatorControl Excavator(int level)
	{
		ExcavatorControl excavator = null;
		Level(level, () =>
		{
			excavator = Wire(Make<ExcavatorControl>());
			(excavator.maxBody, excavator.minBody, excavator.maxLBow, excavator.minLBow) = (10, -5, 6, -3);
			(excavator.maxArm, excavator.minArm, excavator.maxHand, excavator.minHand) = (3, -3, 0, -60);
			excavator.hand.localEulerAngles = new Vector3(0, 0, -30);
		});
		return excavator;
	}

	[Fact]
	public void Excavator_joints_turn_within_their_limits()
	{
		var excavator = Excavator(1);
		(excavator.StateBody, excavator.StateLBow, excavator.StateArm) = (1, 1, -1);
		// One second at these states drives each joint onto its limit and holds it there.
		// localEulerAngles lies in 0..360, so a turn of -3 reads as 357; each angle therefore goes
		// through Signed before Near compares it with a signed limit.
		Run(1);
		Near(10, Signed(excavator.body.localEulerAngles.y), 0.4f);
		Near(6, Signed(excavator.lBow.localEulerAngles.z), 0.3f);
		Near(-3, Signed(excavator.arm.localEulerAngles.z), 0.3f);
		(excavator.StateBody, excavator.StateLBow, excavator.StateArm) = (-1, -1, 1);
		// Reversing for 1.5 s crosses each whole range, 15 degrees for the body, and stops at the
		// opposite limits.
		Run(1.5f);
		Near(-5, Signed(excavator.body.localEulerAngles.y), 0.4f);
		Near(-3, Signed(excavator.lBow.localEulerAngles.z), 0.3f);
		Near(3, Signed(excavator.arm.localEulerAngles.z), 0.3f);
		// From -30 the hand reaches 0 within 1 s, and after 2 s the other way it reaches -60.
		Hold(excavator, 1, 1);
		Near(0, Signed(excavator.hand.localEulerAngles.z), 1);
		Hold(excavator, -1, 2);
		Near(-60, Signed(excavator.hand.localEulerAngles.z), 1);
	}

	[Fact]
	public void Excavator_picks_sand_dumps_it_at_the_stand_and_hands_over_to_the_mixer_on_level_11()
	{
		var excavator = Excavator(11);
		GameObject sand = Solid("Sand"), stand = Solid("Stand");
		excavator.mixture = Solid("Mixer");
		// The mixer starts without control, so the handover can be seen turning canControl on.
		excavator.mixture.AddComponent<RCC_CarControllerV3>().canControl = false;
		// Before the hand moves, contact with the sand picks nothing; after 0.3 s of turning, the
		// same contact fills the bucket.
		Host.Trigger(excavator.gameObject, sand, "Stay");
		Assert.False(excavator.picked);
		Hold(excavator, 1, 0.3f);
		Host.Trigger(excavator.gameObject, sand, "Stay");
		Assert.True(excavator.picked && excavator.sandInhand.activeSelf);
		// Dumping over the stand shows the particles, empties the bucket and shrinks the pile to
		// 0.7 on x. By 2.1 s later one attempt is counted and the mixer controls are still hidden.
		Host.Trigger(excavator.gameObject, stand, "Stay");
		Hold(excavator, -1, 1);
		Assert.True(excavator.sandParticles.activeSelf);
		Assert.False(excavator.sandInhand.activeSelf);
		Near(0.7f, sand.transform.localScale.x);
		Run(2.1f);
		Assert.False(excavator.sandParticles.activeSelf || excavator.picked);
		Assert.Equal(1, excavator.attempt);
		Assert.False(excavator.mixtureControlls.activeSelf);

		// A second pick and dump brings the pile to 0.5 and hands control, the camera target and
		// the mission text to the mixer.
		Hold(excavator, 1, 1);
		Host.Trigger(excavator.gameObject, sand, "Stay");
		Hold(excavator, -1, 1);
		Run(2.1f);
		Near(0.5f, excavator.sand.transform.localScale.x);
		Assert.True(excavator.mixture.GetComponent<RCC_CarControllerV3>().canControl);
		Assert.False(excavator.GetComponent<RCC_CarControllerV3>().canControl || excavator.excvatorFreak.activeSelf);
		Assert.True(excavator.mixtureControlls.activeSelf && excavator.missionPanel.activeSelf);
		Assert.Equal("Throw mixer in the box", Object.FindObjectOfType<MissionAI>().txtStory.text);
		Assert.Same(excavator.mixture.transform, Object.FindObjectOfType<FreeLookCam>().Target);
	}

	[Fact]
	public void Excavator_carries_a_pickable_in_the_hand_and_drops_it_on_level_18()
	{
		var excavator = Excavator(18);
		// The rock's Marker child is the GetChild(0) that the pick hides. objPosition sets where a
		// held rock must sit.
		GameObject rock = Solid("Rock", "PickAble", true);
		GameScenes.Make("Marker", rock.transform);
		(excavator.objPosition.position, excavator.pickObject) = (new Vector3(1, 2, 3), null);
		// With the hand turned down, the collision is ignored. Once the hand is turned up, the
		// same collision parents the rock to handObject and removes its Rigidbody.
		Hold(excavator, -1, 1);
		Host.Collide(excavator.gameObject, rock);
		Assert.Null(rock.transform.parent);
		Hold(excavator, 1, 1);
		Host.Collide(excavator.gameObject, rock);
		Assert.Same(excavator.handObject.transform, rock.transform.parent);
		Near(new Vector3(1, 2, 3), rock.transform.position);
		Assert.Null(rock.GetComponent<Rigidbody>());
		Assert.False(rock.GetComponent<MeshCollider>().enabled || rock.transform.GetChild(0).gameObject.activeSelf);
		// The stub's AddComponent logs "Rigidbody can't" when a Rigidbody is already present, so
		// the last assertion checks that the drop did not try to add a second one.
		Hold(excavator, -1, 1.5f);
		Assert.Same(excavator.parentOfDrop.transform, rock.transform.parent);
		Assert.NotNull(rock.GetComponent<Rigidbody>());
		Assert.True(rock.GetComponent<MeshCollider>().enabled);
		Assert.DoesNotContain("Rigidbody can't", Log);
	}

	[Fact]
	public void Excavator_switches_to_the_loader_and_colours_the_cube()
	{
		var excavator = Excavator(1);
		excavator.loader = Solid("Loader");
		excavator.loader.AddComponent<RCC_CarControllerV3>().canControl = false;
		// The cube's material is greenTran while the excavator stays in the cube's trigger and
		// redTrans after it leaves.
		excavator.cubeRendrer = GameScenes.Make<MeshRenderer>("CubeMesh");
		GameObject cube = Solid("Cube");
		Host.Trigger(excavator.gameObject, cube, "Stay");
		Assert.Same(excavator.greenTran, excavator.cubeRendrer.material);
		Host.Trigger(excavator.gameObject, cube, "Exit");
		Assert.Same(excavator.redTrans, excavator.cubeRendrer.material);

		excavator.SwitchToLoader();
		Assert.True(excavator.loader.GetComponent<RCC_CarControllerV3>().canControl);
		Assert.False(excavator.GetComponent<RCC_CarControllerV3>().canControl);
		Assert.True(excavator.laoderControlls.activeSelf && excavator.arrows.activeSelf && excavator.level18Objects.activeSelf);
		Assert.False(excavator.level18Arrows.activeSelf || excavator.objectToHide.activeSelf || excavator.excvatorFreak.activeSelf);
		Assert.Equal("Drive the loader and reach the destination", Object.FindObjectOfType<MissionAI>().txtStory.text);
	}

	[Fact]
	public void Tower_crane_slews_runs_the_trolley_and_the_rope_within_limits()
	{
		CranController crane = null;
		Level(3, () =>
		{
			crane = Wire(Make<CranController>());
			(crane.maxRotatePart, crane.minRotatePart) = (5, -5);
			// The trolley (scrollPart) starts at z 1, and the crane is expected to move to
			// level3Position when level 3 starts.
			crane.scrollPart.localPosition = new Vector3(0, 0, 1);
			crane.level3Position.position = new Vector3(5, 0, 5);
			crane.hookPosition.position = new Vector3(1, 2, 3);
		});
		Near(new Vector3(5, 0, 5), crane.transform.position);
		(crane.StateRotatPart, crane.StateScroll) = (1, 1);
		// After 4 s at +1 the slew is held at 5 and the trolley at z 7, while the hook stays at
		// hookPosition. The reverse run ends at -5 and z 1.
		Run(4);
		Near(5, Signed(crane.rotatPart.localEulerAngles.y), 0.2f);
		Near(7, crane.scrollPart.localPosition.z);
		Near(new Vector3(1, 2, 3), crane.hook.transform.position);
		(crane.StateRotatPart, crane.StateScroll) = (-1, -1);
		Run(4);
		Near(-5, Signed(crane.rotatPart.localEulerAngles.y), 0.2f);
		Near(1, crane.scrollPart.localPosition.z);
		crane.StateScroll = 0;
		// Holding Up leaves the rope's y scale at 0.85 and holding Down leaves it at 0.1; each
		// pointer-down is paired with its pointer-up.
		crane.UpPointerDown();
		Run(4);
		Near(0.85f, crane.rope.transform.localScale.y, 0.005f);
		crane.UpPointerUp();
		crane.DownPointerDown();
		Run(4);
		Near(0.1f, crane.rope.transform.localScale.y, 0.005f);
		crane.DownPointerUp();

		// While stopMove is set, Up leaves the rope at 0.1 for 1.9 s. By 2.4 s stopMove has been
		// cleared and the rope has grown, so the pause ends between the two checks.
		crane.stopMove = true;
		crane.UpPointerDown();
		Run(1.9f);
		Near(0.1f, crane.rope.transform.localScale.y, 0.005f);
		Run(0.5f);
		Assert.False(crane.stopMove);
		Assert.True(crane.rope.transform.localScale.y > 0.11f);

		Level(9, () => { crane = Wire(Make<CranController>()); crane.level9Position.position = new Vector3(-4, 0, 2); });
		Near(new Vector3(-4, 0, 2), crane.transform.position);
	}

	[Fact]
	public void Mobile_crane_swings_extends_its_rod_and_smokes_with_gas()
	{
		MobileCran crane = null;
		Level(17, () =>
		{
			crane = Wire(Make<MobileCran>());
			(crane.maxBody, crane.minBody, crane.maxLBow) = (4, -4, 1);
			// The rope is expected to hang at this point whatever the body and rod do.
			crane.position.position = new Vector3(0, 9, 0);
		});
		Assert.True(crane.breakingBall.activeSelf);
		(crane.StateBody, crane.StateLBow) = (1, 1);
		// After 0.1 s the body is at 2 degrees, about 20 degrees a second. By 0.5 s that rate
		// would give 10, but the limit holds it at 4. At the same times the rod's y scale reads
		// 0.571 and then 1.021.
		Run(0.1f);
		Near(2, Signed(crane.body.localEulerAngles.y), 0.1f);
		Near(0.571f, crane.cranRod.transform.localScale.y, 0.01f);
		Near(new Vector3(0, 9, 0), crane.rope.transform.position);
		Run(0.4f);
		Near(4, Signed(crane.body.localEulerAngles.y), 0.4f);
		Near(1.021f, crane.cranRod.transform.localScale.y, 0.01f);
		(crane.StateBody, crane.StateLBow) = (-1, -1);
		Run(2);
		Near(-4, Signed(crane.body.localEulerAngles.y), 0.4f);
		Near(0.321f, crane.cranRod.transform.localScale.y, 0.01f);
		// Reverse gas turns the silencer particles on within one short step, and zero gas turns
		// them off.
		crane.GetComponent<RCC_CarControllerV3>().gasInput = -0.5f;
		Run(0.02f);
		Assert.True(crane.SilencerParticles.activeSelf);
		crane.GetComponent<RCC_CarControllerV3>().gasInput = 0;
		Run(0.02f);
		Assert.False(crane.SilencerParticles.activeSelf);
	}

	[Fact]
	public void Mobile_tower_crane_swings_pitches_and_telescopes_within_bounds()
	{
		MobileTowerCrane crane = null;
		Level(8, () =>
		{
			crane = Wire(Make<MobileTowerCrane>());
			(crane.maxBody, crane.minBody, crane.maxLBow, crane.minLBow) = (2, -2, 3, -3);
		});
		(crane.StateBody, crane.StateLBow, crane.StateExtexShrink) = (1, 1, 1);
		// With limits of ±2 and ±3, 1.5 s at +1 clamps the body and lBow (lBow about x) and slides
		// both telescope parts to z -0.92. Two seconds at -1 clamps the other way and pulls
		// extendPart2 back to 0.
		Run(1.5f);
		Near(2, Signed(crane.body.localEulerAngles.y), 0.4f);
		Near(3, Signed(crane.lBow.localEulerAngles.x), 0.3f);
		Near(-0.92f, crane.extendPart1.transform.localPosition.z, 0.03f);
		Near(-0.92f, crane.extendPart2.transform.localPosition.z, 0.03f);
		(crane.StateBody, crane.StateLBow, crane.StateExtexShrink) = (-1, -1, -1);
		Run(2);
		Near(-2, Signed(crane.body.localEulerAngles.y), 0.4f);
		Near(-3, Signed(crane.lBow.localEulerAngles.x), 0.3f);
		Near(0, crane.extendPart2.transform.localPosition.z, 0.03f);
	}

	/// <summary>
	/// Level 3 also gets a tower crane, whose stopMove the drop box sets. position6 is where the
	/// level 10 camera is expected to end.
	/// </summary>
	Hook Hook(int level)
	{
		Hook hook = null;
		Level(level, () =>
		{
			hook = Wire(Make<Hook>());
			GameScenes.Make("Cable", hook.transform);
			if (level == 3) Wire(Make<CranController>());
			hook.myCamera.AddComponent<RCC_Camera>();
			hook.position6.transform.position = new Vector3(30, 20, 10);
		});
		return hook;
	}

	/// <summary>
	/// The box is turned 90 degrees about y so the test can check that a dropped load takes the
	/// box's yaw.
	/// </summary>
	static GameObject Box(Vector3 at)
	{
		GameObject box = Solid("Box");
		box.transform.position = at;
		box.transform.rotation = Quaternion.Euler(0, 90, 0);
		return box;
	}

	[Fact]
	public void Hook_picks_one_load_and_drops_it_at_the_box_completing_when_none_remain()
	{
		var hook = Hook(3);
		GameObject swing = Solid("Swing", "PickAble"), slide = Solid("Slide", "PickAble");
		// The hook holds one load at a time: swing is parented and loses its Rigidbody and
		// collider, while the collision with slide is ignored.
		Host.Collide(hook.gameObject, swing);
		Host.Collide(hook.gameObject, slide);
		Assert.Same(hook.transform, swing.transform.parent);
		Assert.Null(slide.transform.parent);
		Assert.False(swing.GetComponent<BoxCollider>().enabled);
		Assert.Null(swing.GetComponent<Rigidbody>());
		GameObject box = Box(new Vector3(4, 0, 4));
		Host.Trigger(hook.gameObject, box);
		Assert.True(hook.btnDrop.activeSelf);
		Assert.True(Object.FindObjectOfType<CranController>().stopMove);
		Host.Trigger(hook.gameObject, box, "Exit");
		// Dropping unparents and untags the load, so it can't be picked again. The level stays
		// incomplete while slide, still PickAble, remains.
		hook.DropObject();
		Assert.False(hook.btnDrop.activeSelf);
		Assert.Null(swing.transform.parent);
		Assert.Equal("Untagged", swing.tag);
		Run(1.1f);
		Near(new Vector3(4, 0, 4), swing.transform.position);
		Near(90, swing.transform.eulerAngles.y);
		Assert.False(box);
		Assert.False(Completed);
		Host.Collide(hook.gameObject, slide);
		Host.Trigger(hook.gameObject, Box(new Vector3(8, 0, 0)));
		hook.DropObject();
		Assert.True(Completed);
	}

	[Fact]
	public void Hook_on_level_10_completes_after_the_camera_tour()
	{
		// On level 10 completion comes between 29.5 s and 30.5 s after the drop, with the camera
		// at position6.
		var hook = Hook(10);
		GameObject part = Solid("Cabin", "PickAble");
		Host.Collide(hook.gameObject, part);
		Host.Trigger(hook.gameObject, Box(new Vector3(4, 0, 4)));
		hook.DropObject();
		Assert.Same(hook.finalRotatingPart.transform, part.transform.parent);
		Assert.True(Object.FindObjectOfType<GameManager>().rotateFerres);
		Assert.True(hook.myCamera.activeSelf && hook.particles.activeSelf);
		Run(29.5f);
		Assert.False(Completed);
		Run(1);
		Assert.True(Completed);
		Near(new Vector3(30, 20, 10), hook.myCamera.transform.position);
	}

	[Fact]
	public void Hook_on_level_4_sets_nineteen_rods_into_each_climber_and_four_complete_it()
	{
		var hook = Hook(4);
		for (int c = 0; c < 4; c++)
		{
			GameObject rods = Solid("PickObjects", "PickAble"), climber = Solid("Climber"), blink = Solid("Destroy");
			for (int i = 0; i < 19; i++)
			{
				GameScenes.Make("Rod", rods.transform);
				GameScenes.Make("Spot", climber.transform).transform.position = new Vector3(c * 10, i, 0);
			}
			Assert.True(Host.Collide(hook.gameObject, rods));
			Host.Trigger(hook.gameObject, blink);
			Host.Trigger(hook.gameObject, climber);
			hook.DropObject();
			// The 19 Spot children come first, so indices 36 and 37 are 19 + 17 and 19 + 18. The
			// test expects them on spots 17 and 18, the last only after a further 0.6 s. Only the
			// fourth climber completes the level.
			Run(9);
			Near(new Vector3(c * 10, 17, 0), climber.transform.GetChild(36).position);
			Assert.False(Completed);
			Run(0.6f);
			Near(new Vector3(c * 10, 18, 0), climber.transform.GetChild(37).position);
			Assert.False(blink);
			Assert.True(hook.GetComponent<BoxCollider>().enabled);
			Assert.Equal(c == 3, Completed);
		}
	}
}
