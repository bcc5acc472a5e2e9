/*
 * Drives the enemy AI of the wave scenes through the test host. Each test starts a scene, advances
 * frames with Run, and reads the live AIBase, Missile and Projectile objects found by type. Most
 * tests first call Alone so that a single AI of one kind is left. They then either let the frame
 * loop run, or set State, targetObject and position themselves and call FixedUpdate directly to
 * check one decision. State names are compared without their six-character STATE_ prefix.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using S = AIBase.AIState;

// Enemy AI (job 17) in the wave scenes, through the host's commands and the loop.
public class AITests : GameTest
{
	static Ship Me { get { return Find("Player").GetComponent<Player>().ship; } }
	static AIBase[] Brains() { return Object.FindObjectsOfType(typeof(AIBase)).Cast<AIBase>().ToArray(); }
	static int Missiles() { return Object.FindObjectsOfType(typeof(Missile)).Length; }

	// The wave once its ships are out, with the first ship of the kind kept and the rest removed.
	static AIBase Alone(int wave, Type kind)
	{
		Start("00" + wave + "_Wave0" + wave);
		// 800 frames let the wave put its ships out before one is picked; First throws if no AI of
		// the kind exists by then.
		Run(800);
		AIBase b = Brains().First(a => a.GetType() == kind);
		foreach (AIBase a in Brains()) if (a != b) Object.Destroy(a.gameObject);
		Run(90);
		return b;
	}

	[Theory]
	[InlineData(1, typeof(AIShipHostile), "Follow Attack Move")]
	[InlineData(2, typeof(AIShipSwarmer), "Follow Attack Move")]
	[InlineData(3, typeof(AIShipSpinner), "Follow Attack Special")]
	[InlineData(4, typeof(AIShipRazorback), "Follow Attack")]
	[InlineData(5, typeof(AISentry), "Idle Attack")]
	public void EnemiesCloseInAttackAndBackOff(int wave, Type kind, string states)
	{
		Start("00" + wave + "_Wave0" + wave);
		Find("Player").GetComponent<Player>().god = true;
		var seen = new HashSet<string>();
		bool shot = false;
		for (int i = 0; i < 1500; i++)
		{
			Run(1);
			// At frame 800, once the wave is out, the player's ship is put 30 units behind the
			// first ship of the kind on z, giving it a target close by.
			if (i == 800) Me.transform.position = Brains().First(b => b.GetType() == kind).transform.position + new Vector3(0f, 0f, -30f);
			// Substring(6) drops STATE_, so STATE_Follow is recorded as Follow.
			foreach (AIBase b in Brains().Where(b => b.GetType() == kind)) seen.Add(b.State.ToString().Substring(6));
			// A shot counts when its owner carries a component of the kind under test.
			shot |= Object.FindObjectsOfType(typeof(Projectile)).Cast<Projectile>().Any(p => p.owner && p.owner.GetComponent(kind));
		}
		// Assert.Subset takes the superset first, so every listed state must have been seen at
		// least once, while extra seen states are allowed.
		Assert.Subset(seen, states.Split(' ').ToHashSet());
		Assert.True(shot);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	// Each step: the state, the distance to the player's ship, the state one AI update later.
	[Theory]
	[InlineData(1, typeof(AIShipHostile), "Travel 40 Follow, Follow 70 Travel, Follow 45 Follow, Follow 20 Attack, Attack 5 Move, Attack 20 Attack, Attack 40 Follow, Move 5 Move, Move 20 Attack")]
	[InlineData(2, typeof(AIShipSwarmer), "Travel 70 Travel, Travel 50 Follow, Follow 40 Follow, Follow 20 Attack, Attack 5 Move, Attack 20 Attack, Attack 40 Follow, Move 5 Move, Move 20 Attack")]
	[InlineData(3, typeof(AIShipSpinner), "Follow 20 Attack, Attack 5 Move, Attack 20 Attack, Move 5 Special, Move 10 Move, Move 12 Attack")]
	[InlineData(4, typeof(AIShipRazorback), "Follow 20 Attack, Attack 28 Attack, Attack 5 Move, Move 5 Move, Move 20 Attack, Attack 40 Follow")]
	[InlineData(5, typeof(AISentry), "Idle 5 Attack, Idle 70 Idle, Attack 5 Attack, Attack 50 Attack, Attack 70 Idle")]
	public void EachAIChangesStateAtItsDistances(int wave, Type kind, string steps)
	{
		AIBase b = Alone(wave, kind);
		Ship me = Me;
		foreach (string step in steps.Split(", "))
		{
			string[] s = step.Split(' ');
			// Each step reads as from-state, distance, to-state: for Follow 20 Attack the AI is
			// set to STATE_Follow and placed 20 units along x from the player's ship, and it must
			// be in Attack after the one FixedUpdate below.
			b.State = Enum.Parse<S>("STATE_" + s[0]);
			b.targetObject = me;
			// Invariant culture keeps the parse independent of the machine's decimal separator.
			b.transform.position = me.transform.position + new Vector3(float.Parse(s[1], CultureInfo.InvariantCulture), 0f, 0f);
			b.FixedUpdate();
			Assert.Equal(step, s[0] + " " + s[1] + " " + b.State.ToString().Substring(6));
		}
	}

	[Fact]
	public void WithoutATargetAShipTravelsNodeToNode()
	{
		AIBase b = Alone(1, typeof(AIShipHostile));
		// With scanRange 0 and no target, the AI has only the route to travelDestination to
		// follow.
		b.ship.scanRange = 0f;
		b.targetObject = null;
		b.travelDestination = Vector3.zero;
		b.State = S.STATE_Travel;
		// Two frames let the AI build moveList.
		Run(2);
		List<AINode> route = b.moveList.ToList();
		Assert.Equal(b.travelDestination, route.Last().transform.position);
		// Each node on the route must be among the links of the node before it.
		for (int i = 1; i < route.Count; i++) Assert.Contains(route[i], route[i - 1].nodes);
		// Frames run until the first node is dropped from moveList, at most 1200.
		for (int i = 0; i < 1200 && b.moveList.Count == route.Count; i++) Run(1);
		Assert.Equal(route.Skip(1), b.moveList);
		// The ship must then be within 12 units of the node it dropped.
		Assert.True(Vector3.Distance(b.transform.position, route[0].transform.position) < 12f);
	}

	// Close in, the spinner spins up with its ship script off, sprays shots all round, then turns it back on.
	[Fact]
	public void SpinnerSpinsSpraysAndReturns()
	{
		AIBase b = Alone(3, typeof(AIShipSpinner));
		Find("Player").GetComponent<Player>().god = true;
		// 5 units away in Move is the Move 5 Special step, so the next frame starts the spin.
		b.transform.position = Me.transform.position + new Vector3(5f, 0f, 0f);
		b.State = S.STATE_Move;
		Run(1);
		float spin = 0f;
		bool off = false;
		var shots = new HashSet<Projectile>();
		int frames = 0;
		// Counts the frames spent in Special, stopping after 400.
		for (; frames < 400 && b.State == S.STATE_Special; frames++)
		{
			off |= !b.ship.enabled;
			spin = Mathf.Max(spin, b.GetComponent<Rigidbody>().angularVelocity.magnitude);
			shots.UnionWith(Object.FindObjectsOfType(typeof(Projectile)).Cast<Projectile>().Where(p => p.owner == b.ship));
			Run(1);
		}
		Assert.True(off && b.State == S.STATE_Move && b.ship.enabled && spin > 5f);
		Assert.InRange(frames, 170, 190);
		// Shots heading both toward +x and toward -x show that the spray covers opposite
		// directions.
		Assert.True(shots.Count > 40 && shots.Any(p => p.transform.forward.x > 0.5f) && shots.Any(p => p.transform.forward.x < -0.5f));
	}

	// The sentry aims each shot at the player's ship, wherever it faces.
	[Fact]
	public void SentryShotsHeadTowardThePlayer()
	{
		AIBase b = Alone(5, typeof(AISentry));
		Find("Player").GetComponent<Player>().god = true;
		Me.transform.position = b.transform.position + new Vector3(25f, 0f, 0f);
		var aims = new List<float>();
		for (int i = 0; i < 120; i++)
		{
			Run(1);
			Vector3 toMe = (Me.transform.position - b.transform.position).normalized;
			// Each of the sentry's shots gives the dot of its velocity direction with the
			// direction to the player; above 0.95 is within about 18 degrees.
			aims.AddRange(Object.FindObjectsOfType(typeof(Projectile)).Cast<Projectile>().Where(p => p.owner == b.ship).Select(p => Vector3.Dot(p.GetComponent<Rigidbody>().velocity.normalized, toMe)));
		}
		Assert.True(aims.Count > 0 && aims.All(d => d > 0.95f));
	}

	// In fire range a missile goes at once; the first hold ends at once, then 10 s charge between missiles and 1 s hold after each.
	[Fact]
	public void RazorbackChargesMissilesAndHoldsAfterEach()
	{
		AIBase b = Alone(4, typeof(AIShipRazorback));
		Ship me = Me;
		var launches = new List<int>();
		for (int i = 0; i < 1300; i++)
		{
			// State, target and the 28-unit fire distance are set again before every call, so only
			// the AI's own charge and hold timing varies; FixedUpdate is called directly, without
			// running frames.
			b.State = S.STATE_Attack;
			b.targetObject = me;
			b.transform.position = me.transform.position + new Vector3(28f, 0f, 0f);
			int before = Missiles();
			b.FixedUpdate();
			if (Missiles() > before) launches.Add(i);
		}
		Assert.Equal(3, launches.Count);
		Assert.Equal(0, launches[0]);
		// Counting calls, 600 is the 10 s charge at 60 calls a second, after the launch at 0 with
		// no hold.
		Assert.InRange(launches[1], 599, 604);
		// The third launch comes a 1 s hold (60) plus a 10 s charge (600) after the second: with
		// the second at 600, the third falls between 1258 and 1263.
		Assert.InRange(launches[2] - 2 * launches[1], 58, 63);
	}

	// Too close, the razorback turns away from its target without thrusting at it.
	[Fact]
	public void RazorbackBacksOffWithoutThrustingAtItsTarget()
	{
		AIBase b = Alone(4, typeof(AIShipRazorback));
		// Disabled, the AI acts only through the one FixedUpdate call below.
		b.enabled = false;
		b.transform.position = Me.transform.position + new Vector3(5f, 0f, 0f);
		// It faces the player's ship at -x with no speed, so an x velocity below 0 afterwards
		// would mean thrust toward it.
		b.transform.rotation = Quaternion.LookRotation(Vector3.left);
		b.GetComponent<Rigidbody>().velocity = Vector3.zero;
		b.State = S.STATE_Move;
		b.targetObject = Me;
		b.FixedUpdate();
		Run(1);
		Assert.True(b.State == S.STATE_Move && b.GetComponent<Rigidbody>().velocity.x >= 0f);
	}

	// A missile turns to its target and explodes on it; a faction-0 shot or the loss of its launcher ends it early,
	// and with its target gone it expires after 5 s.
	[Theory]
	[InlineData("ship", 30f)]
	[InlineData("shot", 0f)]
	[InlineData("launcher gone", 0f)]
	[InlineData("target gone", 0f)]
	public void MissileHomesAndExplodes(string end, float shieldLoss)
	{
		var r = (AIShipRazorback)Alone(4, typeof(AIShipRazorback));
		Ship me = Me;
		r.enabled = false;
		r.transform.position = me.transform.position + new Vector3(0f, 0f, 60f);
		float shield = me.shield.shieldHealth;
		var m = (GameObject)Object.Instantiate(r.missilePrefab, me.transform.position + new Vector3(30f, 0f, 0f), Quaternion.Euler(0f, -45f, 0f));
		GameObject aim = end == "target gone" ? Scenes.Obj("Decoy", null, typeof(Rigidbody)) : me.gameObject;
		m.GetComponent<Missile>().Init(aim, r.ship);
		// The decoy is destroyed after Init, so the missile starts with a target that then
		// disappears.
		if (end == "target gone") Object.Destroy(aim);
		if (end == "shot")
		{
			var p = (GameObject)Object.Instantiate(me.globalObjects.Proj_RookieLaser, m.transform.position, Quaternion.identity);
			p.AddComponent<Projectile>().Init(Quaternion.identity, 0f, 10f, 10f, 1f, me);
		}
		if (end == "launcher gone") Object.Destroy(r.gameObject);
		// Up to 400 frames, ending as soon as the missile object is destroyed.
		for (int i = 0; i < 400 && m; i++) Run(1);
		Assert.True(!m && Find("ExplosionMedium(Clone)"));
		// Only the ship case takes 30 off the shield; the other cases must leave it unchanged, to
		// 3 decimal places.
		Assert.Equal(shieldLoss, shield - me.shield.shieldHealth, 3);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	// Nodes link within minDistance unless a layer-15 collider is between; a path takes the fewest nodes, or is null.
	[Fact]
	public void PathsLinkInRangeUnlessBlockedAndTakeTheFewestNodes()
	{
		Start("000_DevArea");
		var paths = Find("_SCENE_AINodes").GetComponent<AIPaths>();
		Func<int, Vector3> at = i => Find("Node" + i).transform.position;
		// Substring(4) drops Node from each name, so a path reads as 1 0 5 4 3 2.
		Func<int, int, string> path = (a, b) => string.Join(" ", paths.GetPath(at(a), at(b), false).Select(n => n.name.Substring(4)));
		// At first Node1 is linked to Node0 alone.
		Assert.Equal(new[] { "Node0" }, Find("Node1").GetComponent<AINode>().nodes.Select(n => n.name));
		Assert.Equal("1 0 5 4 3 2", path(1, 2));
		// With Asteroid deactivated, the direct link from Node1 to Node2 appears once paths are
		// recalculated.
		Find("Asteroid").SetActive(false);
		GameObject far = Scenes.Obj("Far");
		far.AddComponent<AINode>().tag = "node";
		far.transform.position = new Vector3(200f, 0f, 200f);
		// The recalculation is picked up on the next frame, hence the Run(1) before the paths are
		// checked.
		paths.recalculatePaths = true;
		Run(1);
		Assert.Equal("1 2", path(1, 2));
		// The far node at (200, 0, 200) is out of range of every other node, so GetPath returns
		// null.
		Assert.Null(paths.GetPath(at(0), far.transform.position, false));
	}
}
