/*
 * Checks small scenery behaviours in isolation. These are looping animations at set times, the
 * seeded chance of rain on ships, timed destruction, one kept object across loads, way-point
 * gizmos, and a toggle that swaps two panels. Each test builds only the objects it needs in the
 * Test scene, then reads transforms, materials or gizmo records after Run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class SceneryTests : Play
{
	[Fact]
	public void Scenery_animates_in_scaled_time()
	{
		AnimatObjects arrow = null;
		PlayGroundObjects swing = null, seesaw = null;
		Transform globe = null, child = null, turbine = null, wheel = null;
		MoveOfset road = null;
		Scene(() =>
		{
			arrow = Wire(GameScenes.Make<AnimatObjects>("Arrow"));
			arrow.animatpointingArea = true;
			swing = GameScenes.Make<PlayGroundObjects>("Swing");
			swing.swing = true;
			seesaw = GameScenes.Make<PlayGroundObjects>("Seesaw");
			seesaw.seaSaw = true;
			globe = GameScenes.Make<RotateEnvironment>("Globe").transform;
			child = GameScenes.Make<RunningChildren>("Child").transform;
			turbine = Wire(GameScenes.Make<Trubine>("Turbine")).wheel.transform;
			var mover = GameScenes.Make<WheelMover>("Wheel");
			mover.Y = true;
			wheel = mover.transform;
			road = GameScenes.Make<MoveOfset>("Road");
			road.gameObject.AddComponent<MeshRenderer>().material = new Material();
		});
		// At 0.3 s the arrow shows mat2 and its pointing area has shrunk to between 0.8 and 0.99.
		// By 0.5 s the arrow is back on mat1.
		Run(0.3f);
		Assert.Same(arrow.mat2, arrow.arrwo.material);
		Assert.InRange(arrow.pointingArea.transform.localScale.x, 0.8f, 0.99f);
		Run(0.2f);
		Assert.Same(arrow.mat1, arrow.arrwo.material);
		// At 1.5 s: seesaw -13°, swing, globe and child 7.5, turbine wheel 3° on x, wheel 30° on
		// y, road offset 0.75. Each moves at a fixed rate; the globe turns 5° per second.
		Run(1);
		Near(-13, Signed(seesaw.transform.localEulerAngles.x), 0.1f);
		Near(7.5f, swing.transform.localEulerAngles.y, 0.1f);
		Near(7.5f, globe.localEulerAngles.y, 0.1f);
		Near(7.5f, child.position.z, 0.1f);
		Near(3, turbine.localEulerAngles.x, 0.1f);
		Near(30, wheel.localEulerAngles.y, 0.5f);
		Near(0.75f, road.rend.material.GetTextureOffset("_MainTex").x, 0.01f);
		Run(1.5f);
		Near(13, Signed(seesaw.transform.localEulerAngles.x), 0.1f);
		// With timeScale 0 the globe stays at 15, which is 5° times the 3 scaled seconds, so it
		// does not move in unscaled time.
		Time.timeScale = 0;
		Run(1);
		Near(15, globe.localEulerAngles.y, 0.1f);
	}

	[Fact]
	public void Rain_starts_on_one_ship_in_four()
	{
		// Seeding makes the 200 rolls repeatable. About one in four ships, between 30 and 70,
		// should show rain.
		Random.InitState(7);
		SimpleShip[] ships = null;
		Scene(() => ships = Enumerable.Range(0, 200).Select(i => Wire(GameScenes.Make<SimpleShip>("Ship"))).ToArray());
		Run(0.02f);
		Assert.InRange(ships.Count(s => s.rainParitcles.activeSelf), 30, 70);
	}

	[Fact]
	public void Die_timer_destroys_its_object_and_only_the_first_kept_object_survives_loads()
	{
		GameObject kept = null;
		Host.Scenes["Test"] = () =>
		{
			// This builder runs on every load, so the second load makes a new Music object, which
			// must be destroyed in favour of the first.
			GameScenes.Make<DieTimer>("Spark").SecondsToDie = 1;
			kept = GameScenes.Make<DontDestroyOnLoad>("Music").gameObject;
		};
		Host.LoadScene("Test");
		GameObject first = kept;
		Run(0.9f);
		Assert.NotNull(GameObject.Find("Spark"));
		Run(0.2f);
		Assert.Null(GameObject.Find("Spark"));
		Host.LoadScene("Test");
		Assert.True(first);
		// kept now holds the second Music, which must be destroyed. A destroyed UnityEngine.Object
		// converts to false.
		Assert.False(kept);
		Assert.Same(first, GameObject.Find("Music"));
	}

	[Fact]
	public void Way_points_list_the_children_and_draw_a_line_to_each_next_one()
	{
		WayPoints path = null;
		Ponit point = null;
		Scene(() =>
		{
			path = GameScenes.Make<WayPoints>("Path");
			for (int i = 0; i < 3; i++) GameScenes.Make("P" + i, path.transform).transform.position = new Vector3(i, 0, i * 2);
			point = GameScenes.Make<Ponit>("Point");
			point.Assigned = true;
		});
		// OnDrawGizmos is sent by hand. It fills paht_objs from the children in order and draws a
		// line between each consecutive pair, so three points give two lines meeting at P1.
		path.gameObject.SendMessage("OnDrawGizmos");
		Assert.Equal(new[] { "P0", "P1", "P2" }, path.paht_objs.Select(t => t.name));
		Assert.Equal(2, Gizmos.Lines.Count);
		Near(new Vector3(1, 0, 2), Gizmos.Lines[0].to);
		Near(new Vector3(1, 0, 2), Gizmos.Lines[1].from);
		Near(new Vector3(2, 0, 4), Gizmos.Spheres[1].center);
		Assert.Equal(Color.red, Gizmos.color);
		Run(0.02f);
		// A frame after the scene starts, Ponit clears its Assigned flag.
		Assert.False(point.Assigned);
	}

	[Fact]
	public void Panel_toggle_shows_the_menu_when_on_and_the_panel_when_off()
	{
		SwitchPanels panels = null;
		Scene(() =>
		{
			GameObject o = GameScenes.Make("Toggle");
			o.AddComponent<Toggle>();
			panels = o.AddComponent<SwitchPanels>();
			panels.Menu = GameScenes.Make("Menu", null, false);
			panels.Panel = GameScenes.Make("Panel");
		});
		var toggle = panels.GetComponent<Toggle>();
		// Setting isOn takes effect at once: on shows Menu and hides Panel, off does the reverse.
		toggle.isOn = true;
		Assert.True(panels.Menu.activeSelf);
		Assert.False(panels.Panel.activeSelf);
		toggle.isOn = false;
		Assert.False(panels.Menu.activeSelf);
		Assert.True(panels.Panel.activeSelf);
	}
}
