// Stand-in for the Visual Studio 2005 automation object (the COM server behind the ProgID
// VisualStudio.DTE.8.0), which cannot run here; ToolboxInstaller (005) creates it through the type
// that its config names under the ProgID. It keeps the toolbox in toolbox.txt (a line per tab, then
// a tab-indented "name<TAB>file" line per item) and records the project templates and commands
// asked for in commands.txt, both in the IDE folder (InstallDir of SOFTWARE\Microsoft\VisualStudio\8.0).
// Members that 005 doesn't call throw NotImplementedException.
using System;
using System.Collections;
using System.IO;
using Microsoft.Win32;

namespace StudioAutomation
{
	public class Dte : EnvDTE80.DTE2
	{
		/// <summary>
		/// If the registry key is missing, OpenSubKey gives null and creating a Dte throws
		/// NullReferenceException here.
		/// </summary>
		internal readonly string Folder = (string)Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\8.0").GetValue("InstallDir");
		readonly WindowList windows;
		readonly OpenSolution solution;

		public Dte()
		{
			windows = new WindowList(new ToolboxWindow(new Toolbox(new TabList(Path.Combine(Folder, "toolbox.txt")))));
			solution = new OpenSolution(this);
		}

		internal void Record(string line)
		{
			File.AppendAllText(Path.Combine(Folder, "commands.txt"), line + "\n");
		}

		public EnvDTE.Windows Windows => windows;
		public EnvDTE.Solution Solution => solution;
		/// <summary>
		/// Unlike Visual Studio, which runs the named command and refuses one it does not know,
		/// this only appends the name and arguments to commands.txt, so any command name is
		/// accepted.
		/// </summary>
		public void ExecuteCommand(string CommandName, string CommandArgs) => Record((CommandName + " " + CommandArgs).Trim());
		/// <summary>
		/// Records the call instead of closing the IDE.
		/// </summary>
		public void Quit() => Record("Quit");

		public string Name => throw new NotImplementedException();
		public string FileName => throw new NotImplementedException();
		public string Version => throw new NotImplementedException();
		public object CommandBars => throw new NotImplementedException();
		public EnvDTE.Events Events => throw new NotImplementedException();
		public EnvDTE.AddIns AddIns => throw new NotImplementedException();
		public EnvDTE.Window MainWindow => throw new NotImplementedException();
		public EnvDTE.Window ActiveWindow => throw new NotImplementedException();
		public EnvDTE.vsDisplay DisplayMode { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public EnvDTE.Commands Commands => throw new NotImplementedException();
		public EnvDTE.Properties get_Properties(string Category, string Page) => throw new NotImplementedException();
		public EnvDTE.SelectedItems SelectedItems => throw new NotImplementedException();
		public string CommandLineArguments => throw new NotImplementedException();
		public bool get_IsOpenFile(string ViewKind, string FileName) => throw new NotImplementedException();
		public EnvDTE.DTE DTE => throw new NotImplementedException();
		public int LocaleID => throw new NotImplementedException();
		public EnvDTE.WindowConfigurations WindowConfigurations => throw new NotImplementedException();
		public EnvDTE.Documents Documents => throw new NotImplementedException();
		public EnvDTE.Document ActiveDocument => throw new NotImplementedException();
		public EnvDTE.Globals Globals => throw new NotImplementedException();
		public EnvDTE.StatusBar StatusBar => throw new NotImplementedException();
		public string FullName => throw new NotImplementedException();
		public bool UserControl { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public EnvDTE.ObjectExtenders ObjectExtenders => throw new NotImplementedException();
		public EnvDTE.Find Find => throw new NotImplementedException();
		public EnvDTE.vsIDEMode Mode => throw new NotImplementedException();
		public EnvDTE.ItemOperations ItemOperations => throw new NotImplementedException();
		public EnvDTE.UndoContext UndoContext => throw new NotImplementedException();
		public EnvDTE.Macros Macros => throw new NotImplementedException();
		public object ActiveSolutionProjects => throw new NotImplementedException();
		public EnvDTE.DTE MacrosIDE => throw new NotImplementedException();
		public string RegistryRoot => throw new NotImplementedException();
		public EnvDTE.DTE Application => throw new NotImplementedException();
		public EnvDTE.ContextAttributes ContextAttributes => throw new NotImplementedException();
		public EnvDTE.SourceControl SourceControl => throw new NotImplementedException();
		public bool SuppressUI { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public EnvDTE.Debugger Debugger => throw new NotImplementedException();
		public string Edition => throw new NotImplementedException();
		public EnvDTE80.ToolWindows ToolWindows => throw new NotImplementedException();
		public object GetObject(string Name) => throw new NotImplementedException();
		public EnvDTE.Window OpenFile(string ViewKind, string FileName) => throw new NotImplementedException();
		public EnvDTE.wizardResult LaunchWizard(string VSZFile, ref object[] ContextParams) => throw new NotImplementedException();
		public string SatelliteDllPath(string Path, string Name) => throw new NotImplementedException();
		public uint GetThemeColor(EnvDTE80.vsThemeColors Element) => throw new NotImplementedException();
	}

	public class WindowList : EnvDTE.Windows
	{
		const string ToolboxKind = "{B1E99781-AB81-11D0-B683-00AA00A3EE26}";
		readonly EnvDTE.Window toolbox;

		public WindowList(EnvDTE.Window toolbox)
		{
			this.toolbox = toolbox;
		}

		/// <summary>Only the toolbox window is here, asked for by its kind.</summary>
		public EnvDTE.Window Item(object index)
		{
			// Only the toolbox kind string matches; a numeric index, which the real collection
			// accepts, throws ArgumentException here.
			if (string.Equals(index as string, ToolboxKind, StringComparison.OrdinalIgnoreCase))
				return toolbox;
			throw new ArgumentException("No such window: " + index);
		}

		public int Count => throw new NotImplementedException();
		public EnvDTE.DTE DTE => throw new NotImplementedException();
		public EnvDTE.DTE Parent => throw new NotImplementedException();
		public IEnumerator GetEnumerator() => throw new NotImplementedException();
		public EnvDTE.Window CreateToolWindow(EnvDTE.AddIn AddInInst, string ProgID, string Caption, string GuidPosition, ref object DocObj) => throw new NotImplementedException();
		public EnvDTE.Window CreateLinkedWindowFrame(EnvDTE.Window Window1, EnvDTE.Window Window2, EnvDTE.vsLinkedWindowType Link) => throw new NotImplementedException();
	}

	public class ToolboxWindow : EnvDTE.Window
	{
		readonly EnvDTE.ToolBox toolbox;

		public ToolboxWindow(EnvDTE.ToolBox toolbox)
		{
			this.toolbox = toolbox;
		}

		public object Object => toolbox;

		public EnvDTE.Windows Collection => throw new NotImplementedException();
		public bool Visible { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public int Left { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public int Top { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public int Width { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public int Height { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public EnvDTE.vsWindowState WindowState { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public EnvDTE.vsWindowType Type => throw new NotImplementedException();
		public EnvDTE.LinkedWindows LinkedWindows => throw new NotImplementedException();
		public EnvDTE.Window LinkedWindowFrame => throw new NotImplementedException();
		public System.IntPtr HWnd => throw new NotImplementedException();
		public string Kind => throw new NotImplementedException();
		public string ObjectKind => throw new NotImplementedException();
		public object get_DocumentData(string bstrWhichData) => throw new NotImplementedException();
		public EnvDTE.ProjectItem ProjectItem => throw new NotImplementedException();
		public EnvDTE.Project Project => throw new NotImplementedException();
		public EnvDTE.DTE DTE => throw new NotImplementedException();
		public EnvDTE.Document Document => throw new NotImplementedException();
		public object Selection => throw new NotImplementedException();
		public bool Linkable { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public string Caption { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public bool IsFloating { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public bool AutoHides { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public EnvDTE.ContextAttributes ContextAttributes => throw new NotImplementedException();
		public void SetFocus() => throw new NotImplementedException();
		public void SetKind(EnvDTE.vsWindowType eKind) => throw new NotImplementedException();
		public void Detach() => throw new NotImplementedException();
		public void Attach(System.IntPtr lWindowHandle) => throw new NotImplementedException();
		public void Activate() => throw new NotImplementedException();
		public void Close(EnvDTE.vsSaveChanges SaveChanges) => throw new NotImplementedException();
		public void SetSelectionContainer(ref object[] Objects) => throw new NotImplementedException();
		public void SetTabPicture(object Picture) => throw new NotImplementedException();
	}

	public class OpenSolution : EnvDTE.Solution, EnvDTE80.Solution2
	{
		readonly Dte dte;

		public OpenSolution(Dte dte)
		{
			this.dte = dte;
		}

		/// <summary>The template of that file name under ProjectTemplates\Language in the IDE folder, or null.</summary>
		public string GetProjectTemplate(string TemplateName, string Language)
		{
			string folder = Path.Combine(dte.Folder, "ProjectTemplates", Language);
			string[] found = Directory.Exists(folder) ? Directory.GetFiles(folder, TemplateName, SearchOption.AllDirectories) : new string[0];
			return found.Length == 0 ? null : found[0];
		}

		public EnvDTE.Project AddFromTemplate(string FileName, string Destination, string ProjectName, bool Exclusive)
		{
			if (!File.Exists(FileName))
				throw new FileNotFoundException("No such project template.", FileName);
			// Unlike the IDE, no project is created: only the template's existence is checked and
			// the call recorded, while Destination, ProjectName and Exclusive are ignored.
			dte.Record("AddFromTemplate " + FileName);
			return null;
		}

		/// <summary>
		/// Records the call only; SaveFirst is ignored and nothing is saved or closed.
		/// </summary>
		public void Close(bool SaveFirst) => dte.Record("Close");

		public EnvDTE.DTE DTE => throw new NotImplementedException();
		public EnvDTE.DTE Parent => throw new NotImplementedException();
		public int Count => throw new NotImplementedException();
		public string FileName => throw new NotImplementedException();
		public EnvDTE.Properties Properties => throw new NotImplementedException();
		public bool IsDirty { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public string FullName => throw new NotImplementedException();
		public bool Saved { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public EnvDTE.Globals Globals => throw new NotImplementedException();
		public EnvDTE.AddIns AddIns => throw new NotImplementedException();
		public object ExtenderNames => throw new NotImplementedException();
		public string ExtenderCATID => throw new NotImplementedException();
		public bool IsOpen => throw new NotImplementedException();
		public EnvDTE.SolutionBuild SolutionBuild => throw new NotImplementedException();
		public EnvDTE.Projects Projects => throw new NotImplementedException();
		public EnvDTE.Project Item(object index) => throw new NotImplementedException();
		public IEnumerator GetEnumerator() => throw new NotImplementedException();
		public void SaveAs(string FileName) => throw new NotImplementedException();
		public EnvDTE.Project AddFromFile(string FileName, bool Exclusive) => throw new NotImplementedException();
		public void Open(string FileName) => throw new NotImplementedException();
		public void Remove(EnvDTE.Project proj) => throw new NotImplementedException();
		public string get_TemplatePath(string projectType) => throw new NotImplementedException();
		public object get_Extender(string extenderName) => throw new NotImplementedException();
		public void Create(string Destination, string Name) => throw new NotImplementedException();
		public EnvDTE.ProjectItem FindProjectItem(string FileName) => throw new NotImplementedException();
		public string ProjectItemsTemplatePath(string ProjectKind) => throw new NotImplementedException();
		public EnvDTE.Project AddSolutionFolder(string Name) => throw new NotImplementedException();
		public string GetProjectItemTemplate(string TemplateName, string Language) => throw new NotImplementedException();
	}
}
