using System;

namespace Example
{
	/// <summary>Starts the game at the car shop and plays the commands read from standard input.</summary>
	static class Program
	{
		static void Main()
		{
			Player.Start("PlayerPrefs.txt");
			string line;
			while (!Player.Done && (line = Console.ReadLine()) != null)
				Console.Write(Player.Run(line));
		}
	}
}
