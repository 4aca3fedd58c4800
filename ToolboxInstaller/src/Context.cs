/*
 * Bundles the inputs for one assembly operation: its file name, the EssentialStudio value, either
 * a DevStudioInfo or an SDKInfo depending on the constructor used, and a file-version flag.
 * Everything except the settable Error text is fixed once the object is built.
 */
using System.IO;
using System.Reflection;

namespace Syncfusion.Install.Utils
{
    public class Context
	{
		#region Constructor
		/// <summary>
		/// This overload leaves sdkInfo null, so SDKInfo returns null for such a context; the
		/// SDKInfo overloads likewise leave DevStudio null.
		/// </summary>
		public Context(string assemblyFileName, EssentialStudio essentialStudio, DevStudioInfo devStudioInfo, bool useFileVersion)
		{
			this.assemblyFileName = assemblyFileName;
			this.essentialStudio = essentialStudio;
			this.devStudioInfo = devStudioInfo;
			this.useFileVersion = useFileVersion;
		}

		public Context(string assemblyFileName, EssentialStudio essentialStudio, SDKInfo sdkInfo, bool useFileVersion)
		{
			this.assemblyFileName = assemblyFileName;
			this.essentialStudio = essentialStudio;
			this.sdkInfo = sdkInfo;
			this.useFileVersion = useFileVersion;
		}
		
		/// <summary>
		/// The three-argument overloads pass true, which matches the field's default.
		/// </summary>
		public Context(string assemblyFileName, EssentialStudio essentialStudio, SDKInfo sdkInfo) : this(assemblyFileName, essentialStudio, sdkInfo, true)
		{
		}

		public Context(string assemblyFileName, EssentialStudio essentialStudio, DevStudioInfo devStudioInfo) : this(assemblyFileName, essentialStudio, devStudioInfo, true) {}
		#endregion //constructor


		#region Public fields
		public string Error
		{
			get
			{
				return error;
			}
			set
			{
				error = value;
			}
		}
		#endregion //Public Fields

		#region Public Properties
		public string AssemblyFileName
		{
			get {return assemblyFileName;}
		}

		public string AssemblyName
		{
			get
			{
				// Derived from the file name, so "Tools\Foo.Bar.dll" gives "Foo.Bar".
				return Path.GetFileNameWithoutExtension(AssemblyFileName);
			}
		}

		public EssentialStudio EssentialStudio
		{
			get{return essentialStudio;}
		}

		public DevStudioInfo DevStudio
		{
			get{return devStudioInfo;}
		}

		public SDKInfo SDKInfo
		{
			get{return sdkInfo;}
		}

		public bool UseFileVersion
		{
			get{return useFileVersion;}
		}
		#endregion //Public Properties


		#region Private Variables
		private string assemblyFileName;
		private EssentialStudio essentialStudio;
		private DevStudioInfo devStudioInfo;
		private SDKInfo sdkInfo;
		/// <summary>
		/// Starts as an empty string, not null, until a caller sets it.
		/// </summary>
		private string error = string.Empty;
		private bool useFileVersion = true;
		#endregion //Private Variables
	}
	
}
