/*
 * Bundles what one install or removal of a single assembly needs: its file name, the Essential
 * Studio instance, a studio or an SDK description, and whether file versions are used. It also has
 * an Error slot that callers write back into. Each constructor fills only one of the studio and
 * SDK fields, so the other one stays null.
 */
namespace Syncfusion.Install.Utils
{
	public class Context
	{
		#region Ctor

        /// <summary>
        /// Leaves sdkInfo null. GacUtil reads only SDKInfo, so it needs a context built by one of
        /// the SDKInfo constructors.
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
        /// Sets useFileVersion to true, which makes GacUtil.Remove skip its second, name-only
        /// uninstall.
        /// </summary>
        public Context(string assemblyFileName, EssentialStudio essentialStudio, SDKInfo sdkInfo)
            :this(assemblyFileName, essentialStudio, sdkInfo, true)
        {
            
        }

        public Context(string assemblyFileName, EssentialStudio essentialStudio, DevStudioInfo devStudioInfo)
            :this(assemblyFileName, essentialStudio, devStudioInfo, true)
        {
            
        }
		#endregion

        #region Properties
        /// <summary>
        /// Holds the last failure text; GacUtil and PublicAssembliesManager clear it once the
        /// file to install is found.
        /// </summary>
        public string Error
        {
            get { return error; }
            set { error = value; }
        }

		public string AssemblyFileName
		{
			get
			{
				return this.assemblyFileName;
			}
		}

        public string AssemblyName
        {
            get
            {
                // Strips only the last extension, so Foo.Bar.dll gives Foo.Bar. GacUtil.Remove
                // builds the strong name from this value.
                return System.IO.Path.GetFileNameWithoutExtension(this.AssemblyFileName);
            }
        }

		public EssentialStudio EssentialStudio
		{
			get
			{
				return this.essentialStudio;
			}
		}

		public DevStudioInfo DevStudio
		{
			get
			{
				return this.devStudioInfo;
			}
		}

        public SDKInfo SDKInfo
        {
            get
            {
                return this.sdkInfo;
            }
        }

        public bool UseFileVersion
        {
            get
            {
                return this.useFileVersion;
            }
        }
        #endregion

        #region Fields
		private string assemblyFileName;
	    private EssentialStudio essentialStudio;
	    private DevStudioInfo devStudioInfo;
        private SDKInfo sdkInfo = null;
        private string error = string.Empty;
        private bool useFileVersion = true;
		#endregion
	}
}
