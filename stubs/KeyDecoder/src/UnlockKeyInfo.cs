// Stand-in for the vendor's licence key decoder (Syncfusion.Core.Licensing.UnlockKeyInfo), which
// cannot be had. It stands in for a licence check, so it refuses every key: the constructor throws.
using System;

namespace Syncfusion.Core.Licensing
{
	public class UnlockKeyInfo
	{
		public string version;
		public string[] assemblies;
		public int[] prodArray;

		public UnlockKeyInfo(string key, string version)
		{
			throw new ArgumentException("The key cannot be decoded: this stand-in refuses every key.");
		}
	}
}
