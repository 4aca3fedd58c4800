/*
 * Defers opening the log file until the first message or Close. If TextLogger cannot open the
 * path, a DoNothingLogger is cached instead, so later calls are silently dropped rather than
 * failing.
 */
namespace Syncfusion.Install.Utils
{
	public class Log
	{
		private string logFilePath = string.Empty;
		private ILogger logger = null;

		public Log(string logFilePath)
		{
			this.logFilePath = logFilePath;
		}

        public void LogMessage(string message)
		{
			GetLogger().LogMessage(message);
		}

        public void LogMessage(string format, params object[] args)
		{
			GetLogger().LogMessage(format, args);
		}

		public void Close()
		{
			GetLogger().Close();
		}

		#region Provate Helper Methods

		// logic for initializing our log file...
		private ILogger GetLogger()
		{
			if(logger == null)
			{
				ILogger tempLogger = TextLogger.FromFilePath(this.logFilePath);

				if(tempLogger == null)
					logger = new DoNothingLogger();
				else
					logger = tempLogger;
			}

			return logger;
		}

		#endregion
	}
}
