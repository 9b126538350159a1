// The console host: starts the game, then reads one action a line from standard input (see Host.Do).
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Host.Do(line)) return;
		}
		Engine.Quit();
	}
}
