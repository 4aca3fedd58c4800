/*
 * Declares build configuration kinds, where Default equals Prebuilt (0), Debug is 1 and Release is
 * 2, and contracts for version descriptors and message logging.
 */
using System.Diagnostics;


namespace Syncfusion.Install.Utils
{
	public enum ConfigType { Prebuilt = 0, Default = Prebuilt, Debug, Release };

	public interface IInfoBase 
	{
		string ToShortString();
		string Descriptor {get;}
		Version AsVersion();
		string GetFullySpecifiedAssemblyNameFormat();
		int GetFrameworkVersionEncoding();
	}

	public interface ILogger
	{
		void LogMessage(string message);
		void LogMessage(string format, params object[] args);
		void Close();
	}
}
