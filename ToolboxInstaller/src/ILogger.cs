namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Logger Interface
	/// </summary>
	public interface ILogger
	{
		/// <summary>
		/// Writes a message to the logger.
		/// </summary>
		void LogMessage(string message);

		/// <summary>
		/// Writes a message to the logger.
		/// </summary>
		void LogMessage(string format, params object[] args);

		/// <summary>
		/// Close the logger.  Must be called to saved contents to disk.
		/// </summary>
		void Close();
	}
}
