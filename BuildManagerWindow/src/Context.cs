using System;

namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Encapsulates the context of installation of an assembly.
	/// In addition to the assembly name, this object holds
	/// the development environment or SDK used for installation
	/// and the product information.
	/// </summary>
	public class Context
	{
		#region public ctor
		/// <summary>
		/// Create a context for the given assembly file name, essential studio and devenvironment
		/// </summary>
		/// <param name="assemblyFileName">String that holds the full path of the assembly file.</param>
		/// <param name="essentialStudio">The product information.</param>
		/// <param name="devStudioInfo">Information about the installed Microsoft Dev Studios.</param>
		/// <param name="useFileVersion">Switch to indicate if we want to use the assembly file version or the assembly version.</param>
		public Context( string assemblyFileName, EssentialStudio essentialStudio, DevStudioInfo devStudioInfo, bool useFileVersion )
		{
			// No argument is checked for null; a null file name surfaces only later when
			// AssemblyName is read.
			this.assemblyFileName = assemblyFileName;
			this.essentialStudio = essentialStudio;
			this.devStudioInfo = devStudioInfo;
			this.useFileVersion = useFileVersion;
		}

		/// <summary>
		/// Create a context for the given assembly file name, essential studio and SDK Version
		/// </summary>
		/// <param name="assemblyFileName">String that holds the full path of the assembly file.</param>
		/// <param name="essentialStudio">The product information.</param>
		/// <param name="sdkInfo">Information about the installed Microsoft .Net SDK version.</param>
		/// <param name="useFileVersion">Switch to indicate if we want to use the assembly file version or the assembly version.</param>
		public Context( string assemblyFileName, EssentialStudio essentialStudio, SDKInfo sdkInfo, bool useFileVersion )
		{
			// This overload leaves devStudioInfo null, so DevStudio returns null for SDK-based
			// contexts; callers must check which of DevStudio and SDKInfo is set.
			this.assemblyFileName = assemblyFileName;
			this.essentialStudio = essentialStudio;
			this.sdkInfo = sdkInfo;
			this.useFileVersion = useFileVersion;
		}
		#endregion
		
		#region public ctor
		/// <summary>
		/// Create a context for the given assembly file name, essential studio and SDK Version
		/// </summary>
		/// <param name="assemblyFileName">The assembly file name</param>
		/// <param name="essentialStudio">EssentialStudio info</param>
		/// <param name="sdkInfo">SDKInfo</param>
		public Context( string assemblyFileName, EssentialStudio essentialStudio, SDKInfo sdkInfo) : this(assemblyFileName, essentialStudio, sdkInfo, true)
		{
		}

		/// <summary>
		/// Create a context for the given assembly file name, essential studio and devenvironment
		/// </summary>
		/// <param name="assemblyFileName">The assembly file name</param>
		/// <param name="essentialStudio">EssentialStudio info</param>
		/// <param name="devStudioInfo">Information about the installed Microsoft Dev Studios.</param>
		public Context( string assemblyFileName, EssentialStudio essentialStudio, DevStudioInfo devStudioInfo) : this(assemblyFileName, essentialStudio, devStudioInfo, true)
		{
		}

		#endregion

		#region public properties
		/// <summary>
		/// Gets or sets the 'Error' in this stage of the installation.
		/// </summary>
		public string Error
		{
			get { return this.error; }
			set	{ this.error = value; }
		}

		/// <summary>
		/// Gets the file name of the assembly file. This is a fully qualified file name that includes the
		/// path information and the file extension.
		/// </summary>
		public string AssemblyFileName
		{
			get { return this.assemblyFileName; }
		}

		/// <summary>
		/// Gets the isolated assembly name without the path information and the file extension.
		/// </summary>
		public string AssemblyName
		{
			// Strips both folder and extension, so "C:\x\Foo.Bar.dll" gives "Foo.Bar"; only the
			// last dot counts as the extension.
			get { return System.IO.Path.GetFileNameWithoutExtension( this.AssemblyFileName ); }
		}

		/// <summary>
		/// Gets information about product.
		/// </summary>
		public EssentialStudio EssentialStudio
		{
			get { return this.essentialStudio; }
		}

		/// <summary>
		/// Gets information about the installed Microsoft Dev Studios.
		/// </summary>
		public DevStudioInfo DevStudio
		{
			get { return this.devStudioInfo; }
		}

		/// <summary>
		/// Gets information about the installed Microsoft .Net SDK versions.
		/// </summary>
		public SDKInfo SDKInfo
		{
			get { return this.sdkInfo; }
		}

		/// <summary>
		/// Gets whether the assembly file version is used instead of the assembly version.
		/// </summary>
		public bool UseFileVersion
		{
			get { return this.useFileVersion; }
		} 
		#endregion
		
		#region private members
		// local references
		private string assemblyFileName;
		private EssentialStudio essentialStudio;
		/// <summary>
		/// Exactly one of devStudioInfo and sdkInfo is set, depending on which constructor ran; the
		/// other stays null.
		/// </summary>
		private DevStudioInfo devStudioInfo;	// null for framework based assemblies.
		private SDKInfo sdkInfo; // Info on the SDK
		
		// temporary data required for installation stages.
		private string error = string.Empty;
		/// <summary>
		/// Every constructor assigns this, so the initial true only matters as the value the
		/// three-argument overloads forward.
		/// </summary>
		private bool useFileVersion = true; // indicates whether to use the assembly file version or assembly version for tool assemblies.
		#endregion
	}
}
