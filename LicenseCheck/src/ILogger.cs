namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Interface for all Logger classes in Syncfusion.Install.Utils
	/// </summary>
	public interface ILogger
	{
		/// <summary>
		/// Implementations may discard messages, as the do-nothing logger does.
		/// </summary>
		void LogMessage(string message);
		void LogMessage(string format, params object[] args);
		void Close();
	}
}
