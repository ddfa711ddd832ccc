/*
 * Tests how vehicle scripts react in play: each test calls Level with a level number, optionally
 * builds and wires components in a setup callback, then feeds triggers, collisions and particle
 * hits through Host. Between steps, Run is called with a span in seconds, and the tests assert
 * state afterwards. Completed and Log are shared checks used across the tests to see whether a
 * level finished and what was logged. Timed outcomes are bracketed by two Run calls, so completion
 * is shown to happen inside a narrow window.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;
using Object = UnityEngine.Object;

public class VehicleTests : Play
{
	/// <summary>
	/// Sets the throttle and then runs one 0.02 s step, so that effects driven by the controller's
	/// input, such as silencer particles, can appear before the caller asserts on them.
	/// </summary>
	static void Gas(Component vehicle, float input)
	{
		vehicle.GetComponent<RCC_CarControllerV3>().gasInput = input;
		Run(0.02f);
	}

	static string Story => Object.FindObjectOfType<MissionAI>().txtStory.text;

	[Fact]
	public void Loader_parks_in_the_box_and_shows_unload_or_hands_over_to_the_tower_crane()
	{
		Loader loader = null;
		// The loader is assigned inside the setup callback, so the test keeps a reference to the
		// instance that the level load wires up.
		Level(5, () => loader = Wire(Make<Loader>()));
		Gas(loader, 1);
		Assert.True(loader.SilencerParticles.activeSelf);
		GameObject box = Solid("Box");
		Host.Trigger(loader.gameObject, box);
		// A destroyed Unity object converts to false, so this one assertion checks both that
		// control was taken away and that the box was destroyed.
		Assert.False(loader.GetComponent<RCC_CarControllerV3>().canControl || box);
		Assert.Equal((1000f, RigidbodyConstraints.FreezeAll, 6), (loader.GetComponent<Rigidbody>().drag, loader.GetComponent<Rigidbody>().constraints, loader.gameObject.layer));
		Assert.True(loader.btnUnload.activeSelf && loader.gameObject.isStatic);

		// Level 3 gets one Swing to unload, and that Swing's drag is then expected to be raised to
		// 200 when the box is reached.
		Level(3, () => { loader = Wire(Make<Loader>()); loader.unloadObjects = new[] { GameScenes.Make("Swing") }; });
		Assert.True(loader.level3Objects.activeSelf);
		Host.Trigger(loader.gameObject, Solid("Box"));
		Assert.False(loader.btnUnload.activeSelf || loader.drvieControlls.activeSelf);
		Assert.True(loader.towerCraneControlls.activeSelf && loader.craneFreak.activeSelf && loader.missionPanel.activeSelf);
		Assert.Equal(200, loader.unloadObjects[0].GetComponent<Rigidbody>().drag);
		Assert.Same(loader.newCameraTarget.transform, Object.FindObjectOfType<FreeLookCam>().Target);
		Assert.Equal("Pick Swings and place them on the marked area", Story);

		// The target position is set during setup, and after loading the loader is expected to sit
		// at that spot with control disabled.
		Level(8, () => { loader = Wire(Make<Loader>()); loader.level8Position.position = new Vector3(3, 0, 9); });
		Near(new Vector3(3, 0, 9), loader.transform.position);
		Assert.False(loader.GetComponent<RCC_CarControllerV3>().canControl);
		Assert.True(loader.level8Objects.activeSelf);
	}

	[Fact]
	public void Bulldozer_clears_sand_only_with_the_blade_down_and_completes_on_the_eighth()
	{
		Level(1);
		var dozer = Object.FindObjectOfType<Buildozer>();
		Host.Collide(dozer.gameObject, GameObject.Find("Sand"));
		// The collision happened before StartWork, so all eight Sand pieces must still be present.
		Assert.Equal(8, Object.FindObjectOfType<LevelManager>().Levels[0].GetComponentsInChildren<Transform>().Count(t => t.name == "Sand"));
		dozer.StartWork();
		Run(2.1f);
		// Euler angles come back in the 0 to 360 range, so they pass through Signed before being
		// compared; this matters for the negative angle checked later.
		Near(8, Signed(dozer.front.transform.localEulerAngles.x), 0.1f);
		// Completed is asserted false before each of the eight hits, so completion is proved to
		// fire on exactly the eighth.
		for (int i = 0; i < 8; i++)
		{
			Assert.False(Completed);
			Host.Collide(dozer.gameObject, GameObject.Find("Sand"));
		}
		Assert.Null(GameObject.Find("Sand"));
		Assert.True(Completed);
		dozer.StopWork();
		Run(2.1f);
		Near(-54.263f, Signed(dozer.front.transform.localEulerAngles.x), 0.1f);
		// With the blade raised, hitting the Plane is expected to log "Game Over Fun".
		Host.Collide(dozer.gameObject, Solid("Plane"));
		Assert.Contains("Game Over Fun", Log);

		Level(6, () => { Wire(Make<Buildozer>()); Solid("Rock", "PickAble"); Solid("Sand"); });
		dozer = Object.FindObjectOfType<Buildozer>();
		dozer.StartWork();
		Host.Collide(dozer.gameObject, GameObject.Find("Sand"));
		Assert.True(dozer.stromSand.activeSelf && dozer.particles.activeSelf);
		// Completion must land between 4.9 s and 5.1 s after the sand hit.
		Run(4.9f);
		Assert.False(Completed);
		Run(0.2f);
		Assert.True(Completed);
		Assert.Null(GameObject.Find("Sand"));
	}

	[Fact]
	public void Pickables_reaching_finish_move_the_progress_bar_once_each_and_complete_level_1()
	{
		Level(1);
		var dozer = Object.FindObjectOfType<Buildozer>();
		GameObject[] rocks = GameObject.FindGameObjectsWithTag("PickAble");
		GameObject finish = GameObject.Find("Finish");
		// One rock reaching the finish moves the bar to 0.25 and the label to "25%". Triggering
		// the same rock again leaves the bar at 0.25, so each pickable counts only once.
		Host.Trigger(rocks[0], finish);
		Run(2.1f);
		Near(0.25f, dozer.fillImage.fillAmount, 0.001f);
		Assert.Equal("25%", dozer.progressCount.text);
		Host.Trigger(rocks[0], finish);
		Run(2.1f);
		Near(0.25f, dozer.fillImage.fillAmount, 0.001f);
		foreach (GameObject rock in rocks.Skip(1))
		{
			Assert.False(Completed);
			Host.Trigger(rock, finish);
		}
		Assert.True(Completed);
		Run(2.1f);
		Assert.Equal("100%", dozer.progressCount.text);
	}

	[Fact]
	public void Pallet_jack_lifts_a_touched_load_places_eleven_plates_and_lets_go_on_lowering()
	{
		PalletJack jack = null;
		Level(6, () =>
		{
			jack = Wire(Make<PalletJack>());
			// There are eleven plates and eleven spots, with spot i at (i, 1, 0), so plate 10 is
			// expected to end at (10, 1, 0).
			jack.placingPlates = Enumerable.Range(0, 11).Select(i => GameScenes.Make("Plate")).ToArray();
			jack.positions = Enumerable.Range(0, 11).Select(i => GameScenes.Make("Spot").transform).ToArray();
			for (int i = 0; i < 11; i++) jack.positions[i].position = new Vector3(i, 1, 0);
		});
		GameObject pallet = Solid("Pallet", "PickAble");
		GameScenes.Make("Marker", pallet.transform);
		Host.Collide(jack.gameObject, pallet);
		Assert.True(jack.readyToPlace);
		// This placing area is touched before any lift, so no plate is parented yet. The pallet's
		// Marker child is expected to be hidden.
		Host.Trigger(jack.gameObject, Solid("PlacingArea"));
		Assert.Null(GameObject.Find("Plate").transform.parent);
		Assert.False(pallet.transform.GetChild(0).gameObject.activeSelf);
		// Holding Up for 0.5 s is not enough to pick the pallet. Holding it for 1.5 s in total
		// picks it and raises the lifter to about 0.9.
		jack.UpPointerDown();
		Run(0.5f);
		Assert.False(jack.picked);
		Run(1);
		jack.UpPointerUp();
		Near(0.9f, jack.lifter.transform.localPosition.y, 0.03f);
		Assert.True(jack.picked);
		Assert.Same(jack.transform, pallet.transform.parent);
		Assert.Null(pallet.GetComponent<Rigidbody>());

		GameObject area = Solid("PlacingArea");
		// Once the pallet is carried, the placing area is destroyed and drag is set to 100.
		// Completion then falls between 5.4 s and 5.6 s.
		Host.Trigger(jack.gameObject, area);
		Assert.False(area);
		Assert.Equal(100, jack.GetComponent<Rigidbody>().drag);
		Run(5.4f);
		Assert.False(Completed);
		Run(0.2f);
		Assert.True(Completed);
		Near(new Vector3(10, 1, 0), jack.placingPlates[10].transform.position);
		Assert.Same(jack.parent.transform, jack.placingPlates[10].transform.parent);

		// Lowering releases the pallet and gives it its Rigidbody back. No log message may contain
		// "Rigidbody can't".
		jack.DownPointerDown();
		Run(0.1f);
		Assert.False(jack.picked || jack.readyToPlace);
		Assert.Null(pallet.transform.parent);
		Assert.NotNull(pallet.GetComponent<Rigidbody>());
		Run(2);
		Near(-0.67f, jack.lifter.transform.localPosition.y, 0.03f);
		Assert.DoesNotContain("Rigidbody can't", Log);
		jack.DownPointerUp();
		// Lifting again after the release must not pick the pallet back up.
		jack.UpPointerDown();
		Run(2);
		Assert.Null(pallet.transform.parent);
	}

	[Fact]
	public void Paver_moves_one_way_at_a_time_and_fades_each_quad_completing_when_none_remain()
	{
		RoadCreator paver = null;
		// leftRigh is switched on during setup but is expected to be off once the level has
		// loaded.
		Level(5, () => { paver = Wire(Make<RoadCreator>()); paver.leftRigh.SetActive(true); });
		Assert.False(paver.leftRigh.activeSelf);
		// The latest press wins. Up alone moves the paver to z = 5 in 1 s, and then Down moves it
		// back 2.5 in 0.5 s.
		paver.PointerDownDown();
		paver.PointerUpDown();
		Run(1);
		Near(5, paver.transform.position.z);
		paver.PointerDownUp();
		paver.PointerUpDown();
		paver.PointerDownDown();
		Run(0.5f);
		Near(2.5f, paver.transform.position.z);
		paver.PointerUpUp();

		GameObject[] quads = { Solid("Quad", "PickAble"), Solid("Quad", "PickAble") };
		// Each quad gets a material so that its alpha can fade. After 0.06 s the alpha is partway,
		// and by 0.12 s the quad is gone.
		foreach (GameObject quad in quads) quad.AddComponent<MeshRenderer>().material = new Material();
		Host.Trigger(paver.gameObject, quads[0]);
		Run(0.06f);
		Assert.InRange(quads[0].GetComponent<MeshRenderer>().material.color.a, 0.1f, 0.9f);
		Run(0.06f);
		Assert.False(quads[0] || Completed);
		Host.Trigger(paver.gameObject, quads[1]);
		Run(0.12f);
		Assert.True(Completed);
	}

	[Fact]
	public void Road_roller_sinks_and_counts_each_stone_once_and_completes_on_sixteen()
	{
		RoadRoller roller = null;
		Level(2, () => roller = Wire(Make<RoadRoller>()));
		for (int i = 0; i < 16; i++)
		{
			GameObject stone = Solid("Stone", "Untagged", true);
			// Collide returns true only for a stone's first hit, so each stone is counted once.
			Assert.True(Host.Collide(roller.gameObject, stone));
			Assert.False(Host.Collide(roller.gameObject, stone));
			// After 15 stones, 3.1 s passes without completion, so sixteen stones are needed.
			if (i == 14) { Run(3.1f); Assert.False(Completed); }
		}
		Run(2.9f);
		Assert.False(Completed);
		Run(0.2f);
		Near(-3.76f, GameObject.Find("Stone").transform.localPosition.y);
		Assert.True(Completed);

		// On level 15, 35 stones still leave the level incomplete; the next Box collision then
		// completes it and sets drag to 200.
		Level(15, () => roller = Wire(Make<RoadRoller>()));
		for (int i = 0; i < 35; i++)
		{
			Host.Collide(roller.gameObject, Solid("Box"));
			Host.Collide(roller.gameObject, Solid("Stone", "Untagged", true));
		}
		Run(3.1f);
		Assert.False(Completed);
		Host.Collide(roller.gameObject, Solid("Box"));
		Assert.True(Completed);
		Assert.Equal(200, roller.GetComponent<Rigidbody>().drag);
	}

	[Fact]
	public void Sand_loader_throws_a_stone_every_half_second_until_stopped()
	{
		SandMover mover = null;
		Level(2, () => { mover = Wire(Make<SandMover>()); mover.stonPrefab = Solid("Stone", "Stone"); mover.btnOn.SetActive(true); });
		// One is subtracted because the prefab itself is tagged Stone.
		int Stones() => GameObject.FindGameObjectsWithTag("Stone").Length - 1;
		mover.StartFilling();
		Run(0.02f);
		Assert.Equal(1, Stones());
		Assert.True(mover.btnOff.activeSelf);
		Assert.False(mover.btnOn.activeSelf);
		// After about five seconds there are ten thrown stones, which matches one every half
		// second. After stopping, all of them are gone within 5 s.
		Run(5.1f);
		Assert.Equal(10, Stones());
		mover.StopFilling();
		Assert.True(mover.btnOn.activeSelf);
		Assert.False(mover.btnOff.activeSelf);
		Run(5);
		Assert.Equal(0, Stones());
		Gas(mover, 1);
		Assert.True(mover.SilencerParticles.activeSelf);
	}

	[Fact]
	public void Sand_particles_raise_the_surface_on_level_7_and_the_finish_targets_on_level_11()
	{
		SandParticles sand = null;
		ExcavatorControl excavator = null;
		GameObject surface = null;
		// The surface is assigned before Wire is called on the sand component.
		Level(7, () => { sand = Make<SandParticles>(); sand.surface = surface = Solid("Surface"); Wire(sand); excavator = Wire(Make<ExcavatorControl>()); });
		surface.transform.localPosition = new Vector3(0, -2, 0);
		// The first hit raises the surface from -2 to -1. After attempt is set to 1, a second hit
		// raises it to 0 and completes the level.
		Host.ParticleHit(sand.gameObject, surface);
		Run(2.1f);
		Near(-1, surface.transform.localPosition.y);
		excavator.attempt = 1;
		Host.ParticleHit(sand.gameObject, surface);
		Run(2.1f);
		Near(0, surface.transform.localPosition.y);
		Assert.True(Completed);

		Level(11, () => sand = Wire(Make<SandParticles>()));
		GameObject first = Solid("Target", "Finish"), second = Solid("Target", "Finish");
		// Two hits bring the first target to y = 0.158, but the level only completes once the
		// second target is also hit.
		Host.ParticleHit(sand.gameObject, first);
		Run(1.5f);
		Host.ParticleHit(sand.gameObject, first);
		Run(1.6f);
		Near(0.158f, first.transform.localPosition.y, 0.001f);
		Assert.False(Completed);
		Host.ParticleHit(sand.gameObject, second);
		Run(3.1f);
		Assert.True(Completed);
	}
}
