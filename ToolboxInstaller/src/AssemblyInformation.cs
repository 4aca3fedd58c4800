/*
 * Immutable record for one entry of the assembly list file. It holds the strong name to load, the
 * file name exactly as read, and the toolbox tab the entry belongs to, all fixed at construction.
 */
namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// AssemblyInformation - contains the Assembly related details
	/// </summary>
	public class AssemblyInformation
	{
		private string assemblyName;
		private string assemblyFileName;
		private string tabName;
	
		public AssemblyInformation(string assemblyName, string assemblyFileName, string tabName)
		{
			this.assemblyName = assemblyName;
			this.assemblyFileName = assemblyFileName;
			this.tabName = tabName;
		}

		public string AssemblyName
		{
			get{return assemblyName;}
		}

		public string AssemblyFileName
		{
			get{return assemblyFileName;}
		}

		public string TabName
		{
			get{return tabName;}
		}
	}
}
