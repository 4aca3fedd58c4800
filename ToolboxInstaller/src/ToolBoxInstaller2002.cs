/*
 * Toolbox installer subclass bound to its own DTE ProgID. It creates the target tab and then adds
 * each loaded assembly's components to it. Every automation error is logged and swallowed, so one
 * failure does not stop the rest of ProcessIniFile.
 */
using System;

namespace Syncfusion.Install.Utils
{
	#region ToolBoxInstaller2002
    public class ToolBoxInstaller2002 : ToolBoxInstaller
	{
        public ToolBoxInstaller2002(DevStudioInfo info, EssentialStudio essentialStudio) :
			base(info, essentialStudio) {}

		protected override string ProgramId
		{
			get{return "VisualStudio.DTE.7";}
		}

        protected override void AddTab(string tabName)
        {
            try
            {
                GetLogger().LogMessage("Adding tab to the toolbox of Visual Studio 2002");
                // The new tab is kept in toolBoxTab for ProcessAssembly. If this call throws, the
                // field stays null, and each later ProcessAssembly fails inside its own try and
                // only logs the error.
                toolBoxTab = toolBoxTabs.Add(tabName);
                toolBoxWindow.Visible = true;
                toolBoxWindow.DTE.ExecuteCommand("View.PropertiesWindow", "");

                toolBoxTab.Activate();
                // EnvDTE collections are indexed from 1, so this selects the tab's first item.
                toolBoxTab.ToolBoxItems.Item(1).Select();
                GetLogger().LogMessage("Tab added successfully");
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                GetLogger().LogMessage("Error occurred while adding the tab {0} to Visual Studio 2002 - {1}. Logging exception details...", tabName, DateTime.Now);
                GetLogger().LogMessage(ex.Message);
            }
        }

        protected override void ProcessAssembly(AssemblyInformation assemblyInformation)
        {
            System.Reflection.Assembly assembly = LoadAssembly(assemblyInformation);
            // A null result means the load failed and was already logged, so the entry is skipped.
            if (assembly == null)
            {
                return;
            }

            try
            {
                toolBoxTab.Activate();
                toolBoxTab.ToolBoxItems.Item(1).Select();
                // Adds the file at assembly.Location, the path the assembly was loaded from, as a
                // .NET component item under the tab's own name.
                toolBoxTab.ToolBoxItems.Add(toolBoxTab.Name, assembly.Location, EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                GetLogger().LogMessage("Error occurred while adding controls to the tab {0} in ToolBoxInstaller2002.ProcessAssembly - {1}. Logging exception details...", assemblyInformation.TabName, DateTime.Now);
                GetLogger().LogMessage(ex.Message);
            }
        }
	}
    #endregion //ToolBoxInstaller2002
}
