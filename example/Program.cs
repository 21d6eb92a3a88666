// Starts the game from its first scene and plays the commands read from standard input, one a line.
using System;

public static class Program
{
	public static void Main()
	{
		Player player = new Player();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.Write(player.Do(line));
			if (line.Trim() == "quit")
				break;
		}
	}
}
