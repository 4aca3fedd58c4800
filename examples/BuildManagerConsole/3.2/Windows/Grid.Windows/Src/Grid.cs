/*
 * Declares an empty GridControl, the Grid.Windows source that the build manager tests compile.
 */
namespace Syncfusion.Windows.Forms.Grid
{
	public class GridControl
	{
	}
}
