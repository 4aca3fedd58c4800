/*
 * Command-line entry point: with exactly three arguments it asks a Checker whether a component is
 * licensed, exiting 0 if so and 1 otherwise.
 */
using System;

namespace Syncfusion.Install.Utils
{
	class Application
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static int Main(string[] args)
		{
			if (args.GetLength(0) != 3)
			{
				return 1;
			}

			try
			{
				string firstArg = args[0];
				string secondArg = args[1];
				string thirdArg = args[2];

				Checker checker = new Checker();
				// The arguments are reordered: the third, lowercased, goes second.
				bool RetVal = checker.IsComponentLicensed(firstArg, thirdArg.ToLower(), secondArg);
				return (RetVal) ? 0 : 1;
			}
			catch (Exception)
			{
				// Any exception, including one from Checker, exits with 1.
				return 1;
			}
		}
	}
}
