/*
 * Declares Context-based install and remove operations that report success as a bool.
 */
namespace Syncfusion.Install.Utils
{
	public interface	IGAC
	{
		bool	Install(Context context, AssemblyType assemblyType, ConfigType configType);
		bool	Remove(Context context);
	}
}
