// The start program: it does the engine's part. It registers the scene builders, loads the boot
// scene, then reads one command a line from standard input and runs frames in between.
using System;

namespace Host
{
	public static class Program
	{
		public static int Main()
		{
			GameHost host = new GameHost();
			host.Start();
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!host.Run(line))
				{
					break;
				}
			}
			host.Quit();
			return 0;
		}
	}
}
