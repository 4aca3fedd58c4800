using System;
using Syncfusion.Install.Utils;
namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Summary description for IInfoBase.
	/// </summary>
	public interface IInfoBase
	{
		/// <summary>
		/// Returns the descriptor of the version.  This is usually the short form representation of the version.
		/// e.g. "2.1" for Essential Studio 2.1
		/// </summary>
		string ToShortString();
		
		/// <summary>
		/// Gets the descriptor of the version
		/// </summary>
		string Descriptor{ get;}

		/// <summary>
		/// Returns the version information represented as Version class.
		/// </summary>
		Version AsVersion();

		/// <summary>
		/// Gets the Fully specified assembly name format e.g. 
		/// "{0}, Version={1}, Culture=neutral, PublicKeyToken={2}". newer versions of 
		/// Framework require Processor architecture setting etc.
		/// </summary>
		/// <returns></returns>
		string GetFullySpecifiedAssemblyNameFormat();

		/// <summary>
		/// Returns the version encoding
		/// </summary>
		int GetFrameworkVersionEncoding();
	}

	/// <summary>
	/// Express editions that have their own toolbox installer; C++ Express is not among them.
	/// </summary>
	public enum ExpressVersion
	{
		CSharp,
		VisualBasic,
		Web
	}

	public enum ConfigType
	{
		Prebuilt = 0,
		Debug,
		Release,
		/// <summary>
		/// Alias of Prebuilt, so both have the value 0.
		/// </summary>
		Default = Prebuilt
	}
}
