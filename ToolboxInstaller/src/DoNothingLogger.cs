namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Summary description for DoNothingLogger.
	/// </summary>
	public class DoNothingLogger: ILogger
	{
		#region Constructor
		/// <summary>
		/// Logger whose calls all do nothing; Close saves nothing.
		/// </summary>
		public DoNothingLogger()
		{
		}
		#endregion

		#region ILogger Implementation

		/// <summary>
		/// Writes a message to the logger.
		/// </summary>
		public void LogMessage(string message)
		{
		}

		/// <summary>
		/// Writes a message to the logger.
		/// </summary>
		public void LogMessage(string format, params object[] args)
		{
		}

		/// <summary>
		/// Close the Logger
		/// </summary>
		public void Close()
		{
		}

		#endregion
	}
}
