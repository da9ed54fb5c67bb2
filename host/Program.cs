using System;
using System.Text;
using UnityEngine;

namespace MyStalkerHost
{
	/// <summary>`dotnet run --project host`: starts the game, then reads one command a line from standard input until quit, the end of input, or the game quits.</summary>
	public static class Program
	{
		public static void Main()
		{
			Console.OutputEncoding = Encoding.UTF8;
			Console.InputEncoding = Encoding.UTF8;
			Game.Boot();
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
				if (!Game.Run(line)) break;
		}
	}
}
