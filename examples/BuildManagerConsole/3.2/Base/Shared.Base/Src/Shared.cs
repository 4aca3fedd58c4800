/*
 * Declares an empty SharedBase class, the Shared.Base source that is built or copied as a
 * dependency.
 */
namespace Syncfusion.Windows.Forms
{
	public class SharedBase
	{
	}
}
