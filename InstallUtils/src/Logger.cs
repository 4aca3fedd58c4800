/*
 * Log wraps a file logger that it opens on first use. If the file cannot be opened, it falls back
 * to DoNothingLogger and discards messages without raising an error. DoNothingLogger is the
 * ILogger that does nothing.
 */
namespace Syncfusion.Install.Utils
{
	public class Log
	{
		#region Ctor

        public Log(string logFilePath)
		{
			this.logFilePath = logFilePath;
		}
		#endregion

		public void LogMessage(string message)
		{
			GetLogger().LogMessage(message);
		}

		public void LogMessage(string format, params object[] args)
		{
			GetLogger().LogMessage(format, args);
		}

		#region Helpers
		public void Close()
		{
			GetLogger().Close();
        }

		private ILogger GetLogger()
		{
			// The choice is made once and cached, so a file that failed to open is not tried
			// again.
			if(logger == null)
			{
                ILogger textLogger = TextLogger.FromFilePath(this.logFilePath);
				if(textLogger == null)
				{
					this.logger = new DoNothingLogger();
				}
				else
				{
					this.logger = textLogger;
				}
			}
			return this.logger;
		}

		#endregion

        #region Fields

        private string logFilePath = string.Empty;
		private ILogger logger = null;
		
		#endregion
	}

	public class DoNothingLogger : ILogger
	{
		#region Ctor

		public DoNothingLogger()
		{
		}
		
		#endregion

		#region ILogger Members

		public void LogMessage(string message)
		{
			// Nothing to do
		}

		public void LogMessage(string format, params object[] args)
		{
			// Nothing to do
		}

		public void Close()
		{
			// Nothing to do
		}

		#endregion
	}
}
