namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Called by DirectoryIterator for each folder it keeps; the position returned is handed back
	/// as the parent of that folder's children.
	/// </summary>
	public delegate Position NodeFoundDelegate(Node node, Position parentPosition);
}
