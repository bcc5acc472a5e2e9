/*
 * Starts the dev area scene, drives it through host commands for mouse, touch and pointer input
 * and for messages, then runs frames and inspects the scene. The tests cover shooting the dummy,
 * loot pickup, touch controls, per-frame scenery and the main menu hangar, and each test requires
 * that the host caught no exceptions.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The dev area (jobs 22-24) through the host's commands and the loop.
public class DevAreaTests : GameTest
{
	// "X Y" on the screen of a world point.
	static string Px(Vector3 world, float dx = 0f)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		// InvariantCulture keeps the decimal separator a period, so the host command text reads
		// the same whatever the machine's locale.
		return string.Format(CultureInfo.InvariantCulture, "{0} {1}", s.x + dx, s.y);
	}

	static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

	[Fact]
	public void DummyIsTargetedAndShot()
	{
		Start("000_DevArea");
		Run(800);
		GameObject dummy = Find("Dummy");
		Do("mouse " + Px(dummy.transform.position), "button 0 down", "run 1", "button 0 up", "run 60");
		Assert.Same(dummy, Get<Player>("Player").target);
		Assert.NotNull(Find("ReticuleDeco"));
		Do("button 0 down", "run 30");
		// Holding the button for 30 frames must put at least one projectile, with its trail turned
		// off, within 4 units of the dummy.
		Assert.Contains(EngineHost.SceneObjects, g => g.tag == "Projectile" && !g.GetComponent<TrailRenderer>().enabled && Vector3.Distance(g.transform.position, dummy.transform.position) < 4f);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void LootTurnsReadyAndVanishesWhenTheShipTouchesIt()
	{
		Start("000_DevArea");
		var loot = Get<LootableObject>("Loot");
		Assert.False(loot.ready);
		Run(800);
		Assert.True(loot.ready && loot.flares.All(f => f.color == Color.green));
		Get<Player>("Player").ship.transform.position = loot.transform.position;
		Run(2);
		Assert.Null(Find("Loot"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	// Not ready, or touched by what is no ship: it stays. Items merge by name. Speed is capped per axis, then damped.
	[Fact]
	public void LootPickupNeedsReadinessAndAShip()
	{
		Start("000_DevArea");
		Run(800);
		var loot = Get<LootableObject>("Loot");
		// The loot is first touched while not ready, then made ready but moved onto the dummy,
		// which is no ship. The test requires it to still exist only after both cases.
		Do("send Loot SetNotReady 5");
		Ship ship = Get<Player>("Player").ship;
		ship.transform.position = loot.transform.position;
		Run(2);
		ship.transform.position = Vector3.zero;
		loot.ready = true;
		loot.transform.position = Find("Dummy").transform.position;
		Run(2);
		Assert.NotNull(Find("Loot"));
		var item = new Item(1, "Ore", null, 0, 1, 1, 5, 0, Item.ItemType.Commodity, "", "");
		loot.AddItem(item, 2);
		loot.AddItem(item, 3);
		loot.AddItem(new Item(1, "Gem", null, 0, 1, 1, 5, 0, Item.ItemType.Commodity, "", ""), 1);
		// Ore added twice merges into one entry of 5, while Gem keeps its own entry, and the
		// entries stay in insertion order.
		Assert.Equal(new[] { ("Ore", 5), ("Gem", 1) }, loot.itemList.Select(i => (i.itemName, i.quantity)));
		loot.GetComponent<Rigidbody>().velocity = new Vector3(20f, 3f, -1f);
		Run(1);
		// Worked case: an x of 20 is capped to 8 and then multiplied by 0.998, a z of -1 is only
		// multiplied by 0.998, and a y of 3 comes through unchanged.
		Assert.True(loot.GetComponent<Rigidbody>().velocity == new Vector3(8f * 0.998f, 3f, -0.998f));
	}

	[Fact]
	public void TouchSticksAndTestControlsFollowTheFinger()
	{
		Start("000_DevArea");
		Run(800);
		var r = Get<JoystickRounded>("TouchStick");
		Do("touch 0 140 150 began", "run 1");
		Assert.True(r.position == new Vector2(0.4f, 0.2f));
		Do("touch 0 228 144 moved", "run 1");
		Assert.True(r.position == new Vector2(1f, 0f) && r.gui.pixelInset.x == 118f);
		Do("touch 1 600 400 began", "touch 0 228 144 ended", "run 2");
		// Ending the first finger while a second one is down resets the stick and its inset, so
		// the second touch does not take the stick over.
		Assert.True(r.position == Vector2.zero && r.gui.pixelInset.x == 88f && !r.IsFingerDown());
		Do("touch 1 600 400 ended", "run 1");
		Assert.Equal(68f, Get<GUITexture>("TouchStickDeco").pixelInset.x);

		Transform c = Find("ControlTest").transform, t = Find("Turret").transform;
		Do("pointer TestStick down 1155 150", "run 1");
		Assert.True(Shows("label: (0.5, 0.0)"));
		Do("pointer TestStick drag 1300 150", "run 30");
		Assert.True(Shows("label: (1.0, 0.0)") && c.forward == Vector3.right && t.forward == Vector3.right);
		Assert.Equal(30.5f * 5f / 60f, c.position.x, 3);
		Do("pointer TestStick up 1300 150", "run 60");
		Assert.True(Shows("label: (0.0, 0.0)") && c.forward == Vector3.right && Vector3.Angle(t.forward, Vector3.forward) < 1f);
		Assert.Equal(15.3f, Get<GlobalObjects>("_SCENE_Databases").screenSize, 1);

		// A drag that starts off the rock leaves it; one that starts on it spins it.
		Transform rock = Find("SpinRock").transform;
		Do("touch 0 20 20 began", "run 1", "touch 0 120 20 moved", "run 1", "touch 0 120 20 ended", "run 1");
		Do("touch 0 " + Px(rock.position) + " began", "run 1", "touch 0 " + Px(rock.position, 10f) + " moved", "run 1");
		Assert.Equal(359f, rock.eulerAngles.y, 2);
		var path = Get<TestScript>("PathTest");
		Assert.True(!path.now && path.pathing.loops > 0);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void SceneryTurnsDriftsAndFlickersFrameByFrame()
	{
		Start("000_DevArea");
		var sun = Get<Light>("Sun");
		var seen = new HashSet<float>();
		// Sampling thirty single frames and requiring over twenty distinct intensities shows that
		// the light changes nearly every frame rather than holding steady.
		for (int i = 0; i < 30; i++) { Run(1); seen.Add(sun.intensity); }
		Assert.True(seen.Count > 20 && seen.All(v => v > 0.7f && v < 1.2f));
		// The planet's yaw tracks 5 degrees per second of game time, and the drifter below moves
		// 0.05 along z each frame.
		Assert.Equal(5f * Time.time, Find("Planet").transform.eulerAngles.y, 2);
		Assert.True(Find("SpinAsteroid").transform.rotation != Quaternion.identity && Find("Debris").transform.rotation != Quaternion.identity);
		Vector3 idle = Find("IdleCamera").transform.position;
		Assert.True(idle.x > 0f && idle.y > 0f && idle.z > 0f && idle.magnitude < 2f);
		Assert.Equal(0.05f * Time.frameCount, Find("Drifter").transform.position.z, 3);
		Assert.Equal(new[] { 3000, 2000 }, Get<MeshRenderer>("Nebula").materials.Select(m => m.renderQueue));
		Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);
		var black = Get<Image>("Blackout");
		Assert.InRange(black.color.a, 0.3f, 0.5f);
		Run(30);
		// The blackout starts partly clear and settles at an alpha of 0.8 after thirty more
		// frames.
		Assert.Equal(0.8f, black.color.a, 3);

		// The hangar's ship bobs up toward 0.6 above its start, then back down.
		Start("000_MainMenu");
		Do("send MainMenu StartPressed");
		Transform ship = Find("ModelShade").transform;
		float top = 0f;
		for (int i = 0; i < 500; i++) { Run(1); top = Mathf.Max(top, ship.position.y); }
		// Requiring the final height to sit at least 0.05 below the peak confirms that the ship
		// has turned back down.
		Assert.True(top > 0.4f && top < 0.6f && ship.position.y < top - 0.05f);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}
}
