/*
 * Command-line entry point that creates or removes an IIS virtual directory, alongside a
 * ConfigType enum, the logger contract and an IInfoBase interface. Main parses the switches and
 * opens the parent metabase entry named by configuration. To create, it first deletes any entry
 * with the /vdir name and then builds the tree. To remove, it deletes by name and reports when
 * nothing matched. Errors end in one catch that logs through the IIS logger once it exists.
 */
namespace Syncfusion.Install.Utils
{
	using System;
	using System.IO;
	using System.DirectoryServices;
    using Microsoft.Win32;
    using System.Configuration;

	// The ConfigType enum.
	public enum ConfigType
	{
		/// <summary>
		/// Default aliases Prebuilt with value 0, so comparisons cannot tell the two apart.
		/// </summary>
		Prebuilt = 0,
		Debug = 1,
		Release = 2,

		// Default configuration is Prebuilt.
		Default = (int) Prebuilt
	}

	// The ILogger interface. This is our logger interface.
	public interface ILogger
	{
		void LogMessage(string message);

		void LogMessage(string format, params object[] args);

		void Close();
	}

	// The IInfoBase interface.
	public interface IInfoBase
	{
		string ToShortString();

		string Descriptor
		{
			get;
		}

		Version AsVersion();

		string GetFullySpecifiedAssemblyNameFormat();

		int GetFrameworkVersionEncoding();
	}
    class Application
    {
        [STAThread]
        static void Main(string[] args)
        {
            // One to four arguments are accepted. Each must still be a /name or /name:value
            // switch, or the Argument constructor throws into the catch before the IIS object
            // exists.
            if (args.GetLength(0) < 1 || args.GetLength(0) > 4)
            {
                System.Console.WriteLine("Invalid arguments");
                return;
            }
            ArgumentsExtracted argsExtracted = null;
            IIS iis = null;
            DirectoryEntry directoryEntry;
            try
            {
                Argument argument = new Argument(args);
                iis = new IIS(argument);
                argsExtracted = new ArgumentsExtracted(argument);
                iis.GetLogger().LogMessage("Started at {0}", DateTime.Now);
                // The parent entry is the ActiveDirectory setting plus RootDirectory cut before
                // its last slash, so a RootDirectory of "a/b/c" gives "a/b". A RootDirectory
                // without any slash makes Substring throw, and the catch reports it.
                directoryEntry = new DirectoryEntry(ConfigurationSettings.AppSettings["ActiveDirectory"] + ConfigurationSettings.AppSettings["RootDirectory"].Substring(0, ConfigurationSettings.AppSettings["RootDirectory"].LastIndexOf("/")));
                if (argsExtracted.Create)
                {
                    DeleteOnExists(directoryEntry, argsExtracted.VirtualDirectoryExtracted, iis);
                    iis.CreateVirtualDirectory(directoryEntry, new DirectoryInfo(argsExtracted.VirtualDirectoryPathToCreateExtracted), true, true, argsExtracted.DirNamesExtracted);//do not change the value for addChild parameter
                }

                // This check is independent of the create branch, so with both /dir and /remove
                // the create runs first and the delete second.
                if (argsExtracted.Delete)
                    if (!DeleteOnExists(directoryEntry, argsExtracted.VirtualDirectoryPathToDeleteExtracted, iis))
                    {
                        System.Console.WriteLine("Virtual directory {0} does not exist", argsExtracted.VirtualDirectoryPathToDeleteExtracted);
                        iis.GetLogger().LogMessage("Virtual directory {0} does not exist", argsExtracted.VirtualDirectoryPathToDeleteExtracted);
                    }
                iis.ShutDown();
            }
            catch (Exception exception)
            {
                // iis is still null when parsing failed, so in that case only the console gets the
                // message.
                if (iis != null)
                {
                    iis.GetLogger().LogMessage("Error occurred while initialising - {0}. Logging exception details...", DateTime.Now);
                    Console.WriteLine(exception.Message);
                    iis.GetLogger().LogMessage(exception.Message);
                }
                else
                    Console.WriteLine("Unexpected error occured. Details {0}", exception.Message);
            }
        }

        /// <summary>
        /// Names are compared case-insensitively, and only the first match is deleted.
        /// </summary>
        private static bool DeleteOnExists(DirectoryEntry root, string directoryToBeDeleted, IIS iis)
        {
            foreach (DirectoryEntry entry in root.Children)
                if (entry.Name.ToLower() == directoryToBeDeleted.ToLower())
                {
                    iis.DeleteVirtualDirectory(root, directoryToBeDeleted);
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Looks for a service key named w3svc, ignoring case.
        /// </summary>
        private static bool IsIISInstalled()
        {
            RegistryKey parentKey = Registry.LocalMachine;
            parentKey = parentKey.OpenSubKey(@"SYSTEM\CurrentControlSet\Services");

            string[] subKeyNames = parentKey.GetSubKeyNames();
            foreach (string subKeyName in subKeyNames)
            {
                if (subKeyName.ToLower() == "w3svc")
                    return true;
            }
            return false;
        }
    }
}
