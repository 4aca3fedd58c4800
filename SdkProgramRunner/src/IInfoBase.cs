namespace Syncfusion.Install.Utils
{
	using System;

	/// <summary>
	/// Summary description for IInfoBase.
	/// </summary>
	public interface IInfoBase
	{
		string ToShortString();

		string Descriptor
		{
			get;
		}

		Version AsVersion();
		string GetFullySpecifiedAssemblyNameFormat();
		int GetFrameworkVersionEncoding();
	}
}
