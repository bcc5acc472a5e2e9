/*
 * Drives the debug console inside a running wave by feeding key and text events through the host.
 * It then checks the console's own state and the player flags, time scale, saved preferences and
 * loaded scene that each command changes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The debug console in a wave (job 19): Tab opens it, typed text, Return runs the command.
public class ConsoleTests : GameTest
{
	static void Console(params string[] commands)
	{
		// Every command gets its own open, type and submit cycle followed by one frame, so the
		// console can act on it before the next one is typed.
		foreach (string c in commands) Do("key Tab down", "key Tab up", "type " + c, "key Return down", "key Return up", "run 1");
	}

	[Fact]
	public void TabOpensReturnRunsUpArrowRecallsEscapeCloses()
	{
		Player p = WaveTests.Wave();
		CConsole console = Find("_SCENE_Databases").GetComponent<CConsole>();
		Do("key Tab down", "key Tab up", "type god", "run 1");
		Assert.True(console.consoleOpen && console.consoleString == "god");
		Do("key Return down", "key Return up", "run 1");
		Assert.True(p.god && !console.consoleOpen);
		Do("key Tab down", "key Tab up", "key UpArrow down", "key UpArrow up", "run 1");
		Assert.Equal("god", console.consoleString);
		Do("key Escape down", "key Escape up", "run 1");
		Assert.False(console.consoleOpen);
		Console("warp", "timescale fast", "stat ping");
		// Each of the three commands is expected to log the not-recognized message exactly once.
		Assert.Equal(3, EngineHost.Log.Count(l => l == "Command not reconized"));
	}

	[Fact]
	public void CommandsAct()
	{
		Player p = WaveTests.Wave("005_Wave05");
		Console("timescale 0.5");
		Assert.Equal(0.5f, Time.timeScale);
		Console("pause");
		Assert.Equal(0f, Time.timeScale);
		Console("pause", "giveexp 25", "autofire", "god", "killbots");
		Assert.True(Time.timeScale == 1f && PlayerPrefs.GetInt("TempExp") == 20 && p.ship.autoFire && p.god && !Find("_SCENE_Ships"));
		p.level = 3;
		Console("save");
		// GetInt with a default of -1 makes any key that save did not write break the comparison
		// rather than read as zero.
		Assert.Equal(new[] { 0, 1, 3, 0, 0, 0, 0 }, new[] { "CurrentSlot", "0CurrentShip", "01Level", "01EquippedWeapon", "01EquippedShield", "01EquippedModule1", "01EquippedModule2" }.Select(k => PlayerPrefs.GetInt(k, -1)));
		Console("delete");
		Assert.False(PlayerPrefs.HasKey("01Level") || PlayerPrefs.HasKey("Quality"));
		Console("god", "suicide");
		Assert.True(p.ship == null && Shows("text Info: Wave 5 Failed!") && PlayerPrefs.GetString("Killer") == "themselves");
		Console("load");
		Assert.True(p.ship && p.ship.transform.parent == p.transform);
		Console("stat fps", "orbit Player");
		Run(40);
		Assert.True(Shows("label: FPS:"));
		Assert.Same(p.transform, Find("OrbitCamera(Clone)").GetComponent<CMouseOrbit>().target);
		Console("orbit");
		Assert.Null(Find("OrbitCamera(Clone)"));
	}

	[Theory]
	[InlineData("restart", "003_Wave03")]
	[InlineData("r", "003_Wave03")]
	[InlineData("loadlevel 4", "001_Wave01")]
	public void CommandsLoadLevels(string command, string scene)
	{
		Player p = WaveTests.Wave("003_Wave03");
		Console(command);
		Assert.Equal(scene, Application.loadedLevelName);
		// The old player reference compares equal to null once its scene is gone, while a fresh
		// object named Player exists in the newly loaded scene.
		Assert.True(p == null && Find("Player"));
	}
}
