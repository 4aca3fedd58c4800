/*
 * Discards every message and Close call; Log uses it when no log file can be opened.
 */
namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Summary description for DoNothingLogger.
	/// </summary>
	public class DoNothingLogger : ILogger
	{
		public DoNothingLogger()
		{}
		#region ILogger Members

		public void LogMessage(string message)
		{}

		public void LogMessage(string format, params object[] args)
		{}

		public void Close()
		{}

		#endregion
	}
}
