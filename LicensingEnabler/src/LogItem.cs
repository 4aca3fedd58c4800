/*
 * One log entry holding a file path and, for failures, the exception; ToString gives "Processed
 * file: X" and, when there is an exception, adds ", Error: " with its message.
 */
using System;

namespace EnableLicensing
{
	public class LogItem
	{
		private string	    file;
		private Exception exception;
		public LogItem(string file, Exception exception)
		{
			this.file	   = file;
			this.exception = exception;
		}

		public LogItem(string file) : this(file, null)
		{
		}

		public string File
		{
			get
			{
				return file;
			}
		}

		public Exception Exception
		{
			get
			{
				return exception;
			}
		}

		public override string ToString()
		{
			if(exception != null)
			{
				return string.Format("Processed file: {0}, Error: {1}", file, exception.Message);
			}
			return string.Format("Processed file: {0}", file);
		}
	}
}
