// Starts the example host: `dotnet run --project example [-- --prefs FILE] [--platform Android]`, then commands on standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int p = Array.IndexOf(args, "--prefs");
		int q = Array.IndexOf(args, "--platform");
		Host.Start(p >= 0 && p + 1 < args.Length ? args[p + 1] : null);
		if (q >= 0 && q + 1 < args.Length) Application.platform = Enum.Parse<RuntimePlatform>(args[q + 1]);
		string line;
		while ((line = Console.ReadLine()) != null && Host.Execute(line)) { }
		PlayerPrefs.Save();
	}
}
