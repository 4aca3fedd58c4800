/*
 * Deletes any earlier assemblies.ini, then runs the merge, passing a version and key only when
 * exactly two arguments are given, and prints whether it succeeded.
 */
using System;
using System.IO;

namespace MergeIni
{
	class Application
	{
		public static string IniFileName = "assemblies.ini";

		[STAThread]
		static void Main(string[] args)
		{
			// The old output must go first because the merge reads every .ini file in the current
			// directory, which would otherwise include it.
			if( File.Exists( Application.IniFileName ) )
				File.Delete( Application.IniFileName );

			Processor processor = null;

			if( args.GetLength(0) == 2)
			{
				string version = args[0];
				string key = args[1];
				
				processor = new Processor( version, key );
			}
			else
				processor = new Processor();

			bool merged = processor.Process();

			if( merged )
				System.Console.WriteLine("Merged contents");

			else
				System.Console.WriteLine("Failed to merge contents");
			
		}
	}
}
