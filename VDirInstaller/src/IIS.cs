/*
 * Registers file-system folders as IIS metabase entries through System.DirectoryServices and
 * removes them by name. CreateVirtualDirectory adds the top virtual directory and, in recursive
 * mode, walks its subfolders. Qualifying folders whose names are in the accepted list become
 * application virtual directories, and other qualifying folders become plain web directories that
 * are walked in turn. InstanceSettings sets Path and AppRoot and either reports a parent or
 * creates the application. Outcomes go to the console and to a lazily opened log.
 */
namespace Syncfusion.Install.Utils
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.DirectoryServices;
    using System.Runtime.InteropServices;
    using Microsoft.Win32;
    using System.Configuration;
	public class IIS
    {
        private ArgumentsExtracted argumentsExtracted;
        private ILogger log = null;
        string filePath = @"IISLog.log";

        public IIS(Argument argument)
        {
            argumentsExtracted = new ArgumentsExtracted(argument);
        }

        /// <summary>
        /// Any Virtual directory does not exist in file system will be created by the application.
        /// It will also adds quick links to samples easy navigation which are selected for installation.
        /// </summary>
        public bool CreateVirtualDirectory(DirectoryEntry IIsDirectory, DirectoryInfo directory, bool addChild, bool isIIsApplication, string[] dirNames)
        {
            DirectoryEntry directoryEntry = null;
            string fullName = "";

            try
            {
                string directoryName = directory.Name;
                // In recursive mode only the top call (application with addChild) takes the /vdir
                // name, and nested applications keep the folder's own name. Without recursion the
                // /vdir name is always used. Plain web directories ignore this choice and use the
                // folder name directly.
                if (argumentsExtracted.RecursiveExtracted)
                {
                    if (isIIsApplication)
                    {
                        if (addChild)
                        {
                            directoryName = argumentsExtracted.VirtualDirectoryExtracted;
                        }
                    }
                }
                else
                {
                    directoryName = argumentsExtracted.VirtualDirectoryExtracted;
                }
                if (isIIsApplication)
                {
                    directoryEntry = IIsDirectory.Children.Add(directoryName.ToLower(), "IIsWebVirtualDir");
                    directoryEntry.Properties["AccessScript"][0] = true;

                    if (addChild)
                    {
                        if (argumentsExtracted.RecursiveExtracted)//Virtual directory
                        {
                            // At the top of a recursive install, Path comes from /dir and AppRoot
                            // from the Base and RootDirectory settings plus the /vdir name.
                            // Passing isRecursive as true leaves the commit to the CommitChanges
                            // call below.
                            InstanceSettings(directoryEntry, argumentsExtracted.VirtualDirectoryPathToCreateExtracted, (ConfigurationSettings.AppSettings["Base"] + ConfigurationSettings.AppSettings["RootDirectory"]) + argumentsExtracted.VirtualDirectoryExtracted, argumentsExtracted.VirtualDirectoryExtracted, addChild, true);
                        }
                        else
                        {
                            // Without recursion the parent is committed inside InstanceSettings
                            // and the method returns here, so no subfolders are scanned. AppRoot
                            // is Base plus the entry's ADSI path after its first 16 characters.
                            InstanceSettings(directoryEntry, directory.FullName, ConfigurationSettings.AppSettings["Base"] + directoryEntry.Path.Substring(16), argumentsExtracted.VirtualDirectoryExtracted, addChild, false);
                            return true;
                        }
                    }
                    else
                    {
                        // This is a leaf application: InstanceSettings creates it in the default
                        // pool, and the commit below saves it.
                        InstanceSettings(directoryEntry, directory.FullName, ConfigurationSettings.AppSettings["Base"] + directoryEntry.Path.Substring(16), null, addChild, argumentsExtracted.RecursiveExtracted);
                    }
                }
                else
                    directoryEntry = IIsDirectory.Children.Add(directory.Name.ToLower(), "IIsWebDirectory");
                directoryEntry.CommitChanges();

                fullName = directory.FullName;

                if (addChild)
                {
                    DirectoryInfo directories = new DirectoryInfo(fullName);
                    foreach (DirectoryInfo child in directories.GetDirectories())
                    {
                        // A subfolder qualifies when its name equals the start path or its full
                        // path contains it, both compared case-insensitively. With the default
                        // "Web", "C:\Samples\Web\Grid" qualifies through its path.
                        if (child.Name.ToLower() == argumentsExtracted.StartPathExtracted.ToLower() || child.FullName.ToLower().IndexOf(argumentsExtracted.StartPathExtracted.ToLower()) != -1)
                        {
                            if (IsDirNameValid(child.Name, dirNames))//Valid samples/source
                            {
                                // Unlike the checks above, this one is case-sensitive, and an
                                // empty /filter matches every path.
                                if (child.FullName.IndexOf(argumentsExtracted.FilterExtracted) >= 0)//Valid samples/source
                                {
                                    if (!CreateVirtualDirectory(directoryEntry, child, false, true, dirNames))
                                        continue;
                                    System.Console.WriteLine("{0} has been created as an IIS application - {1}.", directory.FullName + "\\" + child.Name, DateTime.Now);
                                    GetLogger().LogMessage("{0} has been created as an IIS application - {1}.", directory.FullName + "\\" + child.Name, DateTime.Now);
                                }
                            }
                            else
                            {
                                // A qualifying folder whose name is not in the list becomes a
                                // plain web directory and is walked further, and its result is
                                // ignored. With names cs,vb and start path Web, Root\Web\Grid\cs
                                // yields directories "web" and "grid" and an application "cs".
                                CreateVirtualDirectory(directoryEntry, child, true, false, dirNames);
                            }
                        }
                    }
                }
               
            }
            catch (Exception exception)
            {
                // Any failure at this level, including the rethrow from InstanceSettings, ends the
                // level with false. Entries already committed under the parent are not removed.
                System.Console.WriteLine(exception.Message);
                GetLogger().LogMessage("Error has occurred while creating virtual directory - {0}. Logging Exception Detail...", DateTime.Now);
                GetLogger().LogMessage(exception.Message);
                return false;
            }
            return true;
        }

        private bool IsDirNameValid(string nameToCheck, string[] validNames)
        {
            nameToCheck = nameToCheck.ToLower();
            foreach (string validname in validNames)
                if (nameToCheck == validname.ToLower())
                    return true;
            return false;
        }

        /// <summary>
        /// Writes Path and AppRoot as the first value of each property. With addChild the entry is
        /// only reported as a parent, and it is committed here unless isRecursive leaves the commit
        /// to the caller. Without addChild the application is created late-bound through the native
        /// object's AppCreate3, with the pool name "DefaultAppPool".
        /// </summary>
        private void InstanceSettings(DirectoryEntry child, string path, string appRoot, string directoryCreated, bool addChild, bool isRecursive)
        {
            try
            {
                child.Properties["Path"][0] = path;
                child.Properties["AppRoot"][0] = appRoot;

                if (addChild)
                {
                    if (!isRecursive)
                        child.CommitChanges();
                    System.Console.WriteLine("{0} has been created as Parent Virtual directory successfully - {1}.", directoryCreated, DateTime.Now);
                    GetLogger().LogMessage("{0} has been created as Parent Virtual directory successfully - {1}.", directoryCreated, DateTime.Now);
                }
                else
                {
                    object iisObj = child.NativeObject;
                    iisObj.GetType().InvokeMember("AppCreate3", BindingFlags.InvokeMethod, null, iisObj, new object[3] { 2, "DefaultAppPool", false });
                }
            }
            catch (Exception exception)
            {
                GetLogger().LogMessage("Error occurred in InstanceSettings method for {0} - {1}. Logging Exception details...", path, DateTime.Now);
                System.Console.WriteLine(exception.Message);
                GetLogger().LogMessage(exception.Message);
                // The entry is not committed or reported as created.
                throw;
            }
        }

        /// <summary>
        /// Deletes the Virtual Directory from IIS.
        /// </summary>
        public void DeleteVirtualDirectory(DirectoryEntry IIsDirectory, string directoryToDelete)
        {
            string name = directoryToDelete;
            try
            {
                // The entry is addressed by appending the lowercased name to the parent's ADSI
                // path, which matches the lowercased names used at creation.
                DirectoryEntry entryToDelete = new DirectoryEntry(IIsDirectory.Path + "/" + directoryToDelete.ToLower());

                IIsDirectory.Children.Remove(entryToDelete);
                System.Console.WriteLine("Virtual Directory {0} has been deleted from IIS - {1}", directoryToDelete.ToLower(), DateTime.Now);
                GetLogger().LogMessage("Virtual Directory {0} has been deleted from IIS - {1}", directoryToDelete.ToLower(), DateTime.Now);
            }
            catch (COMException exception)
            {
                // Only COM errors are handled here; any other exception reaches the caller.
                GetLogger().LogMessage("Error occurred while deleting the Virual directory {0} - {1}. Logging Exception details...", name, DateTime.Now);
                System.Console.WriteLine(exception.Message);
                GetLogger().LogMessage(exception.Message);
            }
        }

        public void ShutDown()
        {
            // If the file logger never opened, this closes a freshly returned DoNothingLogger
            // instead.
            GetLogger().Close();
        }

        /// <summary>
        /// The file logger is created on first use and cached. When FromFilePath returns null, a
        /// new DoNothingLogger is returned without caching, so the next call tries the file again.
        /// </summary>
        public ILogger GetLogger()
        {
            if (log == null)
            {
                ILogger fileLogger = TextLogger.FromFilePath(filePath);
                if (fileLogger != null)
                    log = fileLogger;
                else
                    return new DoNothingLogger();
            }
            return log;
        }
    }
}
