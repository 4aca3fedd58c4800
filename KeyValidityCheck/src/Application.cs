/*
 * Command-line check that passes a public key path and a key path to Checker.IsKeyValid, prints
 * the outcome and returns exit code 0 only for a valid key.
 */
using System;

namespace Syncfusion.Install.Utils
{
    class Application
    {
        private const int EXIT_CODE_SUCCESS = 0;
        private const int EXIT_CODE_ERROR = 1;

        [STAThread()]
        static int Main(string[] args)
        {

            // Any argument count other than two returns 1 without printing anything.
            if (args.GetLength(0) != 2)
                return EXIT_CODE_ERROR;

            try
            {
                string strPublicKeyFilePath = args[0];
                string strKeyFilePath = args[1];

                Checker keyChecker = new Checker();
                bool bOK = keyChecker.IsKeyValid(strPublicKeyFilePath, strKeyFilePath);
                Console.WriteLine("Key validity: {0}", bOK);
                return bOK ? EXIT_CODE_SUCCESS : EXIT_CODE_ERROR;
            }
            catch ( Exception e )
            {
                // Exceptions also give exit code 1, so the exit code alone cannot tell an error
                // from an invalid key.
                Console.WriteLine("Error - {0}", e.Message);
                return EXIT_CODE_ERROR;
            }
        }
    }
}
