// The host's part: the game's start. Reads typed commands, one a line, until quit or the end of input.
using System;

public static class Program {
	public static void Main() {
		Game.Start();
		Console.WriteLine("commands: click NAME | click X Y | key K | wait SECONDS | show | quit");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Console.Write(Game.Run(line));
	}
}
