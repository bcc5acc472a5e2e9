// Starts the example host: `dotnet run --project example [-- --prefs FILE]`, then commands on standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int p = Array.IndexOf(args, "--prefs");
		Host.Start(p >= 0 && p + 1 < args.Length ? args[p + 1] : null);
		string line;
		while ((line = Console.ReadLine()) != null && Host.Execute(line)) { }
		PlayerPrefs.Save();
	}
}
