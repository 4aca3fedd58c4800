/*
 * Supplies static text and the install version for the user interface, plus the list of products
 * whose source is present under the install root. The root is resolved once into a
 * ProductInformationManager, which scans the folders when the class is first used. Title builds on
 * Version, which looks for the precompiled core assembly and falls back to InvalidInstallPath text
 * when the lookup fails.
 */
using System;
using System.IO;

namespace Syncfusion.Install.Utils 
{
	public class Info
	{
		public Info()
		{
		}

        #region Helpful Strings

        #region Text for UI
        public static string Title
        {
            get
            {
                return string.Format("Syncfusion Build Manager {0}", Version);
            }
        }
        public static string Description = "Build Manager builds Syncfusion assemblies (along with dependencies) if source code is installed for the assembly.";
        public static string Caption = "Syncfusion Build Manager";
        #endregion

        /// <summary>
        /// Sent by OutputReader as its final notification so the receiver can tell that a process's
        /// output has ended.
        /// </summary>
        public static string ExitCookie = "6789";

        public static string InvalidInstallPath = "Version unknown. Install path is probably incorrect";

        public static string StatusMessageWaiting =
            "Syncfusion Build Manager. Copyright, Syncfusion, Inc. 2001-2006.\r\nInitialization complete. Ready.\r\n\r\n ";
        #endregion

        private static ProductInformationManager pim = new ProductInformationManager(RootFolder);

        public static string[] ProductCollection
        {
            get
            {
                return pim.AllSrcProducts;
            }
        }

        public static bool IsProductSrcAvailable(string name, string type)
        {
            return pim.IsProductSrcAvailable(name, type);
        }
		
        /// <summary>
        /// Any exception from the lookup, such as a missing precompiledassemblies folder, yields
        /// InvalidInstallPath instead of propagating.
        /// </summary>
        public static string Version 
		{
			get 
			{
                try
                {
                    return GetVersionFromCore();
                } 
				catch (Exception)
                {
                    return InvalidInstallPath;
                }

			}
		}

		/// <summary>
		/// Returns the name of the first subfolder of precompiledassemblies holding
		/// 1.0\syncfusion.core.dll. For example, if
		/// precompiledassemblies\4.2\1.0\syncfusion.core.dll exists, the result is "4.2". Folders
		/// are checked in the order Directory.GetDirectories returns them.
		/// </summary>
		private static string GetVersionFromCore()
		{
			string file = string.Empty;
			string prebuildFolderPath = $"{RootFolder}\\precompiledassemblies";
			string[] directories = Directory.GetDirectories (prebuildFolderPath);
            foreach (var childDirectory in directories)
            {
                file = $"{childDirectory}\\1.0\\syncfusion.core.dll";

                if (File.Exists(file))
                {
                    return Path.GetFileName(childDirectory);
                }
            }

            return InvalidInstallPath;
        }

		/// <summary>
		/// Resolved against the process's current directory, two levels up, so the result changes
		/// if the working directory changes.
		/// </summary>
		private static string RootFolder 
		{
			get
			{

                return Path.GetFullPath(@"..\..");
			}
		}
	}
}
