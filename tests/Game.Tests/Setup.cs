using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts a fresh engine through the example host, with no console echo, in the scene it names.
public abstract class GameTest
{
	protected GameTest() { EngineHost.Output = null; }

	protected static void Start(string scene)
	{
		Host.Start();
		if (scene != "000_Splash") Host.Execute("load " + scene);
	}

	protected static void Run(int frames) { Host.Run(frames); }
	protected static void Do(params string[] lines) { foreach (string l in lines) Host.Execute(l); }
	protected static GameObject Find(string name) { return Host.Find(name); }
	protected static bool Shows(string text) { return Host.Show().Any(l => l.Contains(text)); }
	protected static bool Logged(string text) { return EngineHost.Log.Any(l => l.Contains(text)); }
}
