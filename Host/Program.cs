/*
 * Runs the command host on the console, starting from the Verification scene.
 */
using System;

namespace Host
{
	public static class Program
	{
		public static void Main()
		{
			GameHost.Run("Verification", Console.In, Console.Out);
		}
	}
}
