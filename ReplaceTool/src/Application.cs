/*
 * Command-line entry point that checks for exactly four arguments, builds a Replacer from the last
 * two and runs it over the files listed in the first, resolved against the second.
 */
using System;

namespace ReplaceTool
{
    class Application
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Any argument count other than four, including none, prints the usage text and exits
            // without touching any file.
            if (args.GetLength(0) != 4)
            {
                TraceUsage();
                return;
            }

            // An exception from reading, matching or writing is printed here rather than ending
            // the run unhandled, and files already rewritten keep their changes.
            try
            {
                string iniFile = args[0];
                string basePath = args[1];
                string toReplace = args[2];
                string replaceWith = args[3];


                System.Console.WriteLine("Processing files...");
                // The pattern is compiled into a regex in this constructor, so an invalid pattern
                // throws before any file is read.
                Replacer replacer = new Replacer(toReplace, replaceWith);

                replacer.ReplaceInList(iniFile, basePath);

                System.Console.WriteLine("Done.");
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }
        }


        private static void TraceUsage()
        {
            System.Console.WriteLine("Usage - ReplaceTool.exe iniFilePath basePath string_to_replace string_to_replace_with.");
            System.Console.WriteLine("iniFilePath  - Contains list of files (relative paths) to be processed. Each should be seperated by a ;.");
            System.Console.WriteLine("basePath - Root path to use for processing the files in the iniFile.");
            System.Console.WriteLine("string_to_replace - The string to replace in the files.");
            System.Console.WriteLine("string_to_replace_with - The string to replace with.");
        }

    }
}
