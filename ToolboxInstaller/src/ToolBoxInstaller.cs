/*
 * Installs toolbox tabs into a Visual Studio instance driven through the EnvDTE automation model,
 * writing progress to a per-run log file. ProcessIniFile is the entry point. Initialise creates
 * the DTE from the subclass's ProgID and caches the toolbox window and its tabs in protected
 * fields. Old tabs are then deleted, the subclass adds the new tab, and each line of the list file
 * becomes an AssemblyInformation passed to the subclass's ProcessAssembly, which loads it through
 * LoadAssembly. ShutDown ends every run, quitting the DTE and clearing all shared fields, the
 * logger included.
 */
using System;
using System.IO;
using System.Reflection;

namespace Syncfusion.Install.Utils
{
    #region TextLogger

    /// <summary>
    /// Writes each message as one line to the wrapped TextWriter, and Close closes that writer.
    /// </summary>
    public class TextLogger : ILogger
    {
        private TextWriter tw;

        /// <summary>
        /// Any failure to open the file returns null instead of throwing, so GetLogger can
        /// substitute DoNothingLogger.
        /// </summary>
        static public TextLogger FromFilePath(string filePath)
        {
            StreamWriter sw = null;
            try
            {
                // A StreamWriter built from a path creates or overwrites the file, so each run
                // replaces the previous log of the same name.
                sw = new StreamWriter(filePath);
                return new TextLogger(sw);
            }
            catch (System.Exception)
            {

            }
            return null;
        }

        public TextLogger(TextWriter tw)
        {
            this.tw = tw;
        }
        public void LogMessage(string message)
        {
            tw.WriteLine(message);
        }

        public void LogMessage(string format, params object[] args)
        {
            tw.WriteLine(format, args);
        }

        public void Close()
        {
            tw.Close();
        }
    }
    #endregion //TextLogger


    #region ToolBoxInstaller

    public abstract class ToolBoxInstaller
    {
        public static string logFileBaseName = "ToolBoxInstaller";
        /// <summary>
        /// Created lazily by GetLogger and reset to null by ShutDown, so the next run opens a new
        /// log.
        /// </summary>
        protected ILogger loggerImpl;

        protected EnvDTE.DTE dte = null;

        /// <summary>
        /// These three fields are set by Initialise and AddTab and read by the subclasses. They
        /// hold values only between a successful Initialise and ShutDown.
        /// </summary>
        protected EnvDTE.Window toolBoxWindow = null;
        protected EnvDTE.ToolBoxTabs toolBoxTabs = null;
        protected EnvDTE.ToolBoxTab toolBoxTab = null;

        protected EssentialStudio essentialStudio;
        protected DevStudioInfo info;
        protected abstract string ProgramId { get; }
        /// <summary>
        /// Filled by AssemblyCollection with one entry per list line, with semicolons trimmed from
        /// both ends.
        /// </summary>
        private System.Collections.ArrayList assemblyList;
        
        #region ToolBoxInstaller Methods

        protected abstract void AddTab(string tabName);
        /// <summary>
        /// The order matters: old tabs are deleted before AddTab so the new tab is not removed by
        /// its own name. If Initialise fails, nothing runs but ShutDown.
        /// </summary>
        public virtual void ProcessIniFile(string tabName,string filePath,bool removeOnly)
        {
            if(Initialise()==true)
            {
                DeleteExistingTabs(tabName);
                // With removeOnly true, the run stops after deletion: old tabs are cleared and
                // nothing is added.
                if (!removeOnly)
                {
                    AddTab(tabName);

                    // The list file is read twice, first into assemblyList and then line by line
                    // for processing.
                    AssemblyCollection(filePath);
                    ProcessAssemblies(tabName, filePath);
                }
            }
            ShutDown();
        }

        public ToolBoxInstaller(DevStudioInfo info, EssentialStudio essentialStudio)
        {
            this.info = info;
            this.essentialStudio = essentialStudio;
        }

        public string StudioVersion
        {
            get { return info.ToShortString(); }
        }

        protected virtual object GetDteObject()
        {
            return GetDteObject(ProgramId);
        }

        protected object GetDteObject(string id)
        {
            Type objType;
            try
            {
                // GetTypeFromProgID returns null for an unregistered ProgID. CreateInstance then
                // throws, and Initialise catches that and reports failure.
                objType = Type.GetTypeFromProgID(id);
            }
            catch (NotImplementedException)
            {
                // No COM activation (Mono): the exe's config names the automation type under the ProgID.
                objType = Type.GetType(System.Configuration.ConfigurationManager.AppSettings[id]);
            }
            
            // Passing true allows a non-public parameterless constructor to be used.
            return Activator.CreateInstance(objType, true);
        }

        protected virtual bool Initialise()
        {
            object objDTE = null;

            try
            {
                // Logging comes first, so the log file is opened before any automation object
                // exists.
                GetLogger().LogMessage("Started at {0}", DateTime.Now);
                GetLogger().LogMessage("Initialising.......");

                objDTE = GetDteObject();

                if (objDTE != null)
                {
                    // This cast throws if the created object is not a DTE, and the catch below
                    // turns that into a false result.
                    dte = (EnvDTE.DTE)objDTE;
                    // The window found by this identifier must expose a ToolBox as its Object;
                    // otherwise the cast on the next line throws and Initialise returns false.
                    toolBoxWindow = dte.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}");
                    toolBoxTabs = ((EnvDTE.ToolBox)toolBoxWindow.Object).ToolBoxTabs;
                    // Cleared so that no tab from an earlier run is reused; AddTab sets it.
                    toolBoxTab = null;

                    GetLogger().LogMessage("Initialisation completed at {0}", DateTime.Now);
                    return true;
                }
                GetLogger().LogMessage("Initialization failed at {0}.", DateTime.Now);
                return false;
            }
            catch(System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                GetLogger().LogMessage("Initialization failed at {0}. Logging exception details...", DateTime.Now);
                GetLogger().LogMessage(ex.Message);
                return false;
            }
        }

        public string GetLogFileName()
        {
            // For example, a descriptor of "X" gives "ToolBoxInstallerX.log", resolved against the
            // current working directory.
            return logFileBaseName + info.Descriptor + ".log";
        }

        protected ILogger GetLogger()
        {
            if (loggerImpl == null)
            {
                ILogger logger = TextLogger.FromFilePath(GetLogFileName());
                if (logger == null)
                    loggerImpl = new DoNothingLogger();
                else
                    loggerImpl = logger;
            }
            return loggerImpl;
        }

        protected void DeleteExistingTabs(string tabName)
        {
            // Without a DTE the tab collection is unset, so there is nothing to delete.
            if (dte == null)
            {
                return;
            }

            string oldTabName = string.Empty;

            try
            {
                foreach (EnvDTE.ToolBoxTab tab in toolBoxTabs)
                {
                    // The match is case-sensitive on either the exact requested name or any name
                    // containing the fixed marker, so more tabs than the requested one can be
                    // removed.
                    if (tab.Name.Equals(tabName) || tab.Name.IndexOf("Syncfusion") != -1)
                    {
                        oldTabName = tab.Name;
                        tab.Delete();
                        GetLogger().LogMessage("Tabname: {0} has been deleted from the toolbox at {1}.", oldTabName, DateTime.Now);
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                GetLogger().LogMessage("Error occurred while deleting the tab {0} at {1}", oldTabName, DateTime.Now);
                GetLogger().LogMessage(ex.Message);
            }
        }

        protected void ShutDown()
        {
            try
            {
                if (dte != null)
                {
                    // Passing false closes the solution without saving it.
                    dte.Solution.Close(false);
                    dte.Quit();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(dte);
                }
            }
            catch (System.Exception ex)
            {
                GetLogger().LogMessage("Error occured when shutting down - {0}. Logging exception details...", DateTime.Now);
                System.Console.WriteLine(ex.Message);
                GetLogger().LogMessage(ex.Message);
            }

            // This runs even when Initialise failed, so the log is closed on every path out of
            // ProcessIniFile.
            GetLogger().Close();

            // Clearing every field lets the same instance run ProcessIniFile again with a fresh
            // DTE and a new log.
            loggerImpl = null;
            dte = null;
            toolBoxWindow = null;
            toolBoxTabs = null;
            toolBoxTab = null;
        }

        /// <summary>
        /// Start the Assemblies Processing - load the Available Assemblies
        /// listed in the given file.
        /// </summary>
        protected void ProcessAssemblies(string tabName, string filePath)
        {
            StreamReader sr = null;

            // One try wraps the whole loop, so an exception from any entry that ProcessAssembly
            // does not handle itself stops all later entries.
            try
            {
                sr = new StreamReader(filePath);
                
                string path = sr.ReadLine();
                
                // Reading stops at end of file or at the first empty line. A line containing only
                // spaces is not empty, so it does not end the loop.
                while (path != null && path != "")
                {
                    // Example: " Foo.Bar.dll; " trims to "Foo.Bar.dll;", then loses the semicolon,
                    // giving the file name "Foo.Bar.dll" and the short name "Foo.Bar".
                    string assemblyItem = path.Trim();
                    assemblyItem = assemblyItem.TrimEnd(';');
                    assemblyItem = assemblyItem.Trim();

                    string assemblyFileName = assemblyItem;
                    assemblyItem = Path.GetFileNameWithoutExtension(assemblyItem);
                    // The strong name comes from EssentialStudio for the current DevStudioInfo,
                    // and it is what LoadAssembly passes to Assembly.Load.
                    string assemblyName = essentialStudio.GetStrongAssemblyName(assemblyItem, info);

                    AssemblyInformation assemblyInformation = new AssemblyInformation(assemblyName, assemblyFileName, tabName);
                    ProcessAssembly(assemblyInformation);
                    
                    path = sr.ReadLine();
                }
            }
            catch (System.Exception ex)
            {
                GetLogger().LogMessage("Error occured when processing assemblies - {0}. Logging exception details...", DateTime.Now);
                System.Console.WriteLine(ex.Message);
                GetLogger().LogMessage(ex.Message);
            }
            finally
            {
                // Closing in finally releases the file even when processing stops on an exception.
                if(sr!=null)
                    sr.Close();
            }
        }
        protected abstract void ProcessAssembly(AssemblyInformation assemblyInformation);
        
        protected System.Reflection.Assembly LoadAssembly(AssemblyInformation assemblyInformation)
        {
            Assembly assembly = null;

            try
            {
                // CheckProduct accepts every name, so in practice every entry reaches
                // Assembly.Load.
                if (CheckProduct(assemblyInformation.AssemblyFileName) == true)
                {
                    // The assembly is loaded by its strong display name, not from
                    // AssemblyFileName, which serves only for logging and the product check. A
                    // load failure throws, is logged below, and leaves null, which tells
                    // ProcessAssembly to skip the entry.
                    assembly = Assembly.Load(assemblyInformation.AssemblyName);
                    if (assembly == null)
                    {
                        GetLogger().LogMessage("Assembly could not be loaded - {0} - {1}", assemblyInformation.AssemblyName, DateTime.Now);
                    }
                    else
                    {
                        Console.WriteLine("Assembly loaded - {0}", assemblyInformation.AssemblyFileName);
                        GetLogger().LogMessage("Assembly loaded - {0}  {1}", assemblyInformation.AssemblyFileName, DateTime.Now);
                    }
                }
            }
            catch (System.Exception ex)
            {
                GetLogger().LogMessage("Error occurred while loading assembly {0}. Logging exception details. {1}", assemblyInformation.AssemblyName, DateTime.Now);
                GetLogger().LogMessage(ex.Message);
            }

            return assembly;
        }

        protected virtual string GetCommunityDriverExe()
        {
            return string.Empty;
        }

        #endregion //ToolBoxInstaller Methods

        #region Other Methods
        /// <summary>
        /// Uses the same stop-at-blank-line rule as ProcessAssemblies, and like it logs a failure
        /// and closes the reader.
        /// </summary>
        protected void AssemblyCollection(string filePath)
        {
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(filePath);
                // A fresh list is built on each call. If the file cannot be opened, the list keeps
                // whatever it held before.
                assemblyList = new System.Collections.ArrayList();
                string path = sr.ReadLine();

                while (path != null && path != "")
                {
                    // Trim(';') strips semicolons from both ends but keeps surrounding spaces, so
                    // "Foo.dll;" gives "Foo.dll".
                    assemblyList.Add(path.Trim(';'));
                    path = sr.ReadLine();
                }
            }
            catch (System.Exception ex)
            {
                GetLogger().LogMessage("Error occured when reading the assembly list - {0}. Logging exception details...", DateTime.Now);
                System.Console.WriteLine(ex.Message);
                GetLogger().LogMessage(ex.Message);
            }
            finally
            {
                if(sr!=null)
                    sr.Close();
            }
        }
        
        /// <param name="assembly">Assembly name.</param>
        protected bool CheckProduct(string assembly)
        {
            // Returns true for every name without examining the parameter.
            return true;
        }

        private string InstalledPath()
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine;
            // Reads the default value of the key named by essentialStudio.Version under
            // LocalMachine.
            key = key.OpenSubKey(@"SOFTWARE\Syncfusion\Essential Suite\InstalledVersions\" + essentialStudio.Version);
            return key.GetValue("").ToString();
        }

        private bool DirectoryExists(string assembly, string productType, string subDirectory)
        {
            // Example: "X.Grid.Windows.dll" with productType "Windows" and subDirectory "Samples"
            // becomes "grid.windows.dll" after the first dot and is cut before ".windows" to
            // "grid", so the check is for "<installed>\Samples\grid.Samples". productType must
            // occur after the first dot, or Substring throws.
            string productName = assembly.Substring(assembly.IndexOf(".") + 1);
            productName = productName.ToLower();
            productName = productName.Substring(0, productName.IndexOf("." + productType.ToLower()));
            string installedPath = InstalledPath();

            if (System.IO.Directory.Exists(installedPath + @"\" + subDirectory + @"\" + productName + "." + subDirectory))
            {
                return true;
            }
            return false;
        }
        #endregion //Other Methods
    }
    #endregion //ToolBoxInstaller
}
