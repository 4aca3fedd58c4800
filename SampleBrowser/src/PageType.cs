namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Kind of page shown in the HTML pane; it picks the template the page is merged into.
	/// </summary>
	public enum PageType
	{
		Info,
		Product,
		Sample
	}
}
