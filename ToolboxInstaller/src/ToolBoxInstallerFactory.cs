using Syncfusion.Install.Utils;
namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Summary description for ToolBoxInstallerFactory.
	/// </summary>
	public class ToolBoxInstallerFactory
	{
		public ToolBoxInstallerFactory()
		{
		}

		/// <summary>
		/// Gets the ToolBoxInstaller based on the specified Information.
		/// This is for Express editions only.
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		public static ToolBoxInstaller GetExpressInstaller(DevStudioInfo info, EssentialStudio studio, ExpressVersion expressVersion)
		{
			// Only "_2005" has Express installers; other descriptors return null, which callers
			// must check.
			if (info.Descriptor == "_2005")
			{
                switch (expressVersion)
                {
                    case ExpressVersion.CSharp:
                        return new ToolBoxInstallerExpressCS2005(info, studio);

                    case ExpressVersion.VisualBasic:
                        return new ToolBoxInstallerExpressVB2005(info, studio);

                    case ExpressVersion.Web:
                        return new ToolBoxInstallerExpressWeb2005(info, studio);
                }
			}
		
			// Also reached for an ExpressVersion value outside the three cases.
			return null;
		}

		/// <summary>
		/// Gets the toolbox installer based on the specified informaiton.
		/// </summary>
		public static ToolBoxInstaller GetInstaller(DevStudioInfo info, EssentialStudio studio)
		{
			if (info.Descriptor == "_2005")
			{
				return new ToolBoxInstaller2005(info, studio);
			}			
			// Empty is accepted as well, matching the 1.0 SDKInfo descriptor in SDKEnvironment.
			if (info.Descriptor == "" || info.Descriptor == "_2002")
			{
				return new ToolBoxInstaller2002(info, studio);					
			}
			if (info.Descriptor == "_2003")
			{
				return new ToolBoxInstaller2003(info, studio);
			}
			
			// Null for an unknown descriptor; Main reports this and stops.
			return null;
		}

	}
}
