/*
 * Declares an empty ToolboxManager class with only a default constructor.
 */
namespace Syncfusion.Install.Utils
{
	public class ToolboxManager
	{
		public ToolboxManager()
		{

		}
	}
}
