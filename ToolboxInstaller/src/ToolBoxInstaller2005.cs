/*
 * Installs the Visual Studio 2005 toolbox controls and provides three Express variants.
 * ProcessIniFile starts automation and deletes old tabs. It also deletes every Syncfusion folder
 * under the per-user Controls directory. Then, for each listed assembly, it either adds the
 * assembly through a temporary project in the running IDE or, when there is no DTE, copies it into
 * the community folder. Finally it imports the tab. The Express subclasses override only the
 * ProgID and the executable that imports community controls.
 */
using System;
using System.Reflection;
using EnvDTE80;
using System.IO;

namespace Syncfusion.Install.Utils
{
    #region ToolBoxInstaller2005
    /// <summary>
    /// The 2005 flow copies assemblies into the per-user community Controls folder. It adds the tab
    /// last, because InstallCommunityControls picks up what is already in that folder.
    /// </summary>
    public class ToolBoxInstaller2005 : ToolBoxInstaller
    {
        public ToolBoxInstaller2005(DevStudioInfo info, EssentialStudio essentialStudio) :
           base(info, essentialStudio) { }

        protected override string ProgramId
        {
            // ProgID of the full Visual Studio 2005 automation object; each Express subclass
            // replaces it with its own.
            get { return "VisualStudio.DTE.8.0"; }
        }

        public override void ProcessIniFile(string tabName, string filePath,bool removeOnly)
        {
            // Initialise in this class always returns true, so the block below, including
            // ShutDown, runs even when no DTE could be created.
            if (Initialise() == true)
            {
                DeleteExistingTabs(tabName);

                // GetCommunityFolder also creates the Controls folder if it is missing, so the
                // GetDirectories scan below has a directory to read.
                string communityFolder = GetCommunityFolder();
                // Example: "...\Visual Studio 2005\Controls\Syncfusion\" loses the trailing slash,
                // then "\Syncfusion", leaving the Controls folder to scan.
                string directory = communityFolder.Substring(0, communityFolder.LastIndexOf(@"\"));
                DirectoryInfo controlsFolder = new DirectoryInfo(directory.Substring(0, directory.LastIndexOf(@"\")));

                // Every subfolder of Controls whose name contains "Syncfusion" is removed
                // recursively, so a remove-only run clears earlier copies.
                foreach (DirectoryInfo folder in controlsFolder.GetDirectories())
                {
                    // The match is case-sensitive and applies to any folder name containing the
                    // text, the same rule DeleteExistingTabs uses for tab names.
                    if (folder.Name.IndexOf("Syncfusion") !=-1) 
                    {
                        Directory.Delete(folder.FullName,true);
                        GetLogger().LogMessage("{0} directory has been deleted - {1}", folder.FullName, DateTime.Now);
                    }
                }
                if (!removeOnly)
                {
                    // Trimming the backslashes gives a path without the trailing separator, and
                    // CreateDirectory does nothing if it already exists.
                    Directory.CreateDirectory(communityFolder.Trim(@"\".ToCharArray()));
                    // AssemblyCollection fills the private list. ProcessAssemblies then rereads
                    // the file and calls ProcessAssembly once per line, which without a DTE copies
                    // into the folder just created.
                    AssemblyCollection(filePath);
                    ProcessAssemblies(tabName, filePath);
                    AddTab(tabName);
                }

                // Closes the log and clears every field, so the instance needs a new Initialise
                // before it is used again.
                ShutDown();
            }
        }

        /// <summary>
        /// Always reports success, even without a DTE, so the Express editions can continue through
        /// the community-folder and driver-exe path.
        /// </summary>
        protected override bool Initialise()
        {
           // The base call logs the start and, on success, sets dte and the toolbox fields. On
           // failure dte stays null, and AddTab and ProcessAssembly take their no-DTE branches.
           base.Initialise();
           return true;
        }

        #region ToolBoxInstaller2005 Methods
        protected override void AddTab(string tabName)
        {
            try
            {
                GetLogger().LogMessage("Adding tab to the toolbox of Visual Studio 2005");
                if (dte != null)
                {
                    // ExecuteCommand is a member of the DTE2 interface, so the plain DTE reference
                    // is cast first.
                    EnvDTE80.DTE2 d2 = dte as EnvDTE80.DTE2;
                    // Asks the running IDE to import the controls from the community folder.
                    d2.ExecuteCommand("Tools.InstallCommunityControls", "");
                }
                else
                {
                    // The base implementation returns an empty string, so ToolBoxInstaller2005
                    // itself returns here when there is no DTE. Only the Express subclasses supply
                    // a path.
                    string fullPath = GetCommunityDriverExe();
                    if (string.IsNullOrEmpty(fullPath) || !File.Exists(fullPath))
                        return;

                    // The /command switch tells the launched IDE to run the named command.
                    string argument = @"/command Tools.InstallCommunityControls";

                    System.Diagnostics.ProcessStartInfo startInfo =
                       new System.Diagnostics.ProcessStartInfo(fullPath, argument);
                    startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    // Runs the Express IDE with only the install command and waits for it. A
                    // missing or empty executable path skips the step silently.
                    startInfo.CreateNoWindow = false;

                    System.Diagnostics.Process process = new System.Diagnostics.Process();
                    process.StartInfo = startInfo;
                    process.Start();

                    // Blocks until the launched IDE exits, so "Tab added successfully" is logged
                    // only after the import has finished.
                    process.WaitForExit();
                    process.Close();
                }

                GetLogger().LogMessage("Tab added successfully");
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                GetLogger().LogMessage("Error occurred while adding tab {0} to Visual Studio 2005 - {1}. Logging exception details...", tabName, DateTime.Now);
                GetLogger().LogMessage(ex.Message);
            }
       }

        /// <summary>
        /// Example: if Personal is "C:\Docs", the result is "C:\Docs\Visual Studio
        /// 2005\Controls\Syncfusion\". Only the Controls level is created here; ProcessIniFile
        /// creates the Syncfusion level.
        /// </summary>
        private string GetCommunityFolder()
        {
            string communityName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            communityName += string.Format(@"\Visual Studio 2005\Controls");

            if(!Directory.Exists(communityName))
            {
                Directory.CreateDirectory(communityName);
                // Splits the path at its last backslash, so the log names "Controls" and its
                // parent folder separately.
                GetLogger().LogMessage("{0} directory has been created under {1} - {2}", communityName.Substring(communityName.LastIndexOf(@"\")+1), communityName.Substring(0, communityName.LastIndexOf(@"\")), DateTime.Now);
            }
            // The result always ends with a backslash, so callers can append a file name directly.
            communityName += string.Format(@"\{0}\", "Syncfusion");

            return communityName;
        }

        /// <summary>
        /// Each assembly is added once for the Windows template and once for the Web template. Each
        /// pass creates a throwaway project that gives the toolbox a designer context.
        /// </summary>
        protected override void ProcessAssembly(AssemblyInformation assemblyInformation)
        {
            // Without automation the assembly is only copied into the community folder, and both
            // template passes are skipped.
            if (dte == null)
            {
                ProcessAssemblyCommunityMethod(assemblyInformation);
                return;
            }

            // Both passes start from the C# key; the private overload falls back to Visual Basic
            // separately for each template.
            string TemplateName = "WindowsApplication.zip";
            string LanguageEnv = "CSharp";
            ProcessAssembly(assemblyInformation, TemplateName, LanguageEnv);

            TemplateName = "WebApplication.zip";
            ProcessAssembly(assemblyInformation, TemplateName, LanguageEnv);
        }

        private void ProcessAssembly(AssemblyInformation assemblyInformation, string templateName, string languageEnv)
        {
            try
            {
                string fallbackLanguageEnv = "VisualBasic";
                // Resolves the listed file name to the full path that ToolBoxItems.Add receives
                // below.
                string fileName = essentialStudio.GetAssemblyLocation(assemblyInformation.AssemblyFileName, info);
                // GetTempFileName also creates an empty file; only its name is used for the
                // project folder.
                string tempFileName = Path.GetFileNameWithoutExtension(Path.GetTempFileName());
                // GetTempPath returns a path ending in a separator, so no separator is inserted.
                // The project goes in a new folder named after the temp file.
                string tempDirPath = string.Format("{0}{1}", Path.GetTempPath(), tempFileName);

                EnvDTE80.Solution2 solution = dte.Solution as EnvDTE80.Solution2;
                
                string ProjectTemplatePathUser = solution.GetProjectTemplate(templateName, languageEnv);
                // Falls back to the Visual Basic template when no C# template with this name
                // exists.
                if (ProjectTemplatePathUser == null)
                {
                    ProjectTemplatePathUser = solution.GetProjectTemplate(templateName, fallbackLanguageEnv);
                }

                // When neither language has the template, this pass is logged and skipped, and the
                // other template pass still runs.
                if (ProjectTemplatePathUser == null)
                {
                    GetLogger().LogMessage("Error occurred while adding controls to tab {0} in ToolBoxInstaller2005.ProcessAssembly - {1}. Logging exception details...", assemblyInformation.TabName, DateTime.Now);
                    return;
                }

                // Passing false adds the project to the open solution instead of replacing it.
                // ShutDown later closes that solution without saving.
                solution.AddFromTemplate(ProjectTemplatePathUser, tempDirPath, tempFileName, false);

                EnvDTE.Window toolBarWindow = dte.Windows.Item("{B1E99781-AB81-11D0-B683-00AA00A3EE26}");
                EnvDTE.ToolBox toolBox = (EnvDTE.ToolBox)toolBarWindow.Object;
                EnvDTE.ToolBoxTab toolBoxTabTemp = null;
                // Finds the tab by exact name and adds it if it is missing. The first assembly
                // processed therefore creates the tab that later assemblies reuse.
                foreach (EnvDTE.ToolBoxTab tab in toolBox.ToolBoxTabs)
                {
                    if (tab.Name == assemblyInformation.TabName)
                    {
                        toolBoxTabTemp = tab;
                        break;
                    }
                }
                if (toolBoxTabTemp == null)
                {
                    toolBoxTabTemp = toolBox.ToolBoxTabs.Add(assemblyInformation.TabName);
                }

                toolBoxTabTemp.Activate();
                // Runs once for each template pass, so each assembly is added to this tab twice.
                // It is added from its file path in .NET component format.
                toolBoxTabTemp.ToolBoxItems.Add("MyUserControl", fileName, EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                GetLogger().LogMessage("Error occurred while adding controls to tab {0} in ToolBoxInstaller2005.ProcessAssembly - {1}. Logging exception details...", assemblyInformation.TabName, DateTime.Now);
                GetLogger().LogMessage(ex.Message);
            }
        }

        protected void ProcessAssemblyCommunityMethod(AssemblyInformation assemblyInformation)
        {
            // Both paths are resolved before the try block, so an exception here is not caught or
            // logged by this method.
            string fileName = essentialStudio.GetAssemblyLocation(assemblyInformation.AssemblyFileName, info);
            string communityName = GetCommunityFolder();

            try
            {
                // CheckProduct returns true for any input, so every listed assembly reaches the
                // copy.
                if (CheckProduct(assemblyInformation.AssemblyFileName) == true)
                {
                    // Overwrites any earlier copy, so a rerun replaces older control assemblies.
                    File.Copy(fileName, communityName + assemblyInformation.AssemblyFileName,true);

                    GetLogger().LogMessage("Assembly loaded - {0}  {1}", assemblyInformation.AssemblyFileName, DateTime.Now);
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                GetLogger().LogMessage("Error occurred while adding controls to tab {0} in ToolBoxInstaller2005.ProcessAssembly - {1}. Logging exception details...", assemblyInformation.TabName, DateTime.Now);
                GetLogger().LogMessage(ex.Message);
            }
        }
        #endregion //ToolBoxInstaller2005 Methods
    }
    #endregion //ToolBoxInstaller2005


    #region ToolBoxInstallerExpressCS2005
    /// <summary>
    /// Visual C# Express variant: the 2005 flow is kept, and only the ProgID and the driver
    /// executable differ.
    /// </summary>
    public class ToolBoxInstallerExpressCS2005 : ToolBoxInstaller2005
    {
        public ToolBoxInstallerExpressCS2005(DevStudioInfo info, EssentialStudio essentialStudio) :
            base(info, essentialStudio) { }

        protected override string ProgramId
        {
            get { return "VCSExpress.DTE"; }
        }

        #region Express Edition helper Methods
        /// <summary>
        /// Example: a DevEnvLocation of "C:\VS\Common7\IDE\x.exe" gives
        /// "C:\VS\Common7\IDE\vcsexpress.exe".
        /// </summary>
        protected override string GetCommunityDriverExe()
        {
            string devEnvLocation = info.DevEnvLocation;
            // The driver is looked up in the same folder as DevEnvLocation; AddTab skips the
            // launch if that file does not exist.
            return Path.GetDirectoryName(devEnvLocation) + @"\vcsexpress.exe";
        }
        #endregion //Express Edition helper Methods
    }
    #endregion //ToolBoxInstallerExpressCS2005


    #region ToolBoxInstallerExpressVB2005
    /// <summary>
    /// Visual Basic Express variant with its own ProgID and driver executable.
    /// </summary>
    public class ToolBoxInstallerExpressVB2005 : ToolBoxInstaller2005
    {
        public ToolBoxInstallerExpressVB2005(DevStudioInfo info, EssentialStudio essentialStudio) :
            base(info, essentialStudio) { }

        protected override string ProgramId
        {
            get { return "VBExpress.DTE"; }
        }
        #region Express Edition helper Methods
        protected override string GetCommunityDriverExe()
        {
            string devEnvLocation = info.DevEnvLocation;
            // Example: a DevEnvLocation of "C:\VS\Common7\IDE\x.exe" gives
            // "C:\VS\Common7\IDE\VBExpress.exe".
            return Path.GetDirectoryName(devEnvLocation) + @"\VBExpress.exe";
        }
        #endregion //Express Edition helper Methods

    }
    #endregion //ToolBoxInstallerExpressVB2005


    #region ToolBoxInstallerExpressWeb2005
    /// <summary>
    /// Visual Web Developer Express variant with its own ProgID and driver executable.
    /// </summary>
    public class ToolBoxInstallerExpressWeb2005 : ToolBoxInstaller2005
    {
        public ToolBoxInstallerExpressWeb2005(DevStudioInfo info, EssentialStudio essentialStudio) :
            base(info, essentialStudio) { }

        protected override string ProgramId
        {
            get { return "VWDExpress.DTE"; }
        }

        #region Express Edition helper Methods
        protected override string GetCommunityDriverExe()
        {
            string devEnvLocation = info.DevEnvLocation;
            // Example: a DevEnvLocation of "C:\VS\Common7\IDE\x.exe" gives
            // "C:\VS\Common7\IDE\vwdexpress.exe".
            return Path.GetDirectoryName(devEnvLocation) + @"\vwdexpress.exe";
        }
        #endregion //Express Edition helper Methods

    }
    #endregion //ToolBoxInstallerExpressWeb2005
}
