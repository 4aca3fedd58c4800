/*
 * Iterator over one file: Iterate raises FileFound once with that path.
 */
namespace EnableLicensing
{
	public class SingleFile : FileSystemIterator
	{
		public SingleFile(string node) : base(node)
		{}

		public override void Iterate()
		{
			RaiseFileFoundEvent(node);
		}
	}
}
