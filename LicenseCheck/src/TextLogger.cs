/*
 * Writes each message as one line to a TextWriter. FromFilePath opens a StreamWriter that
 * overwrites any existing file, and returns null instead of throwing when the path cannot be
 * opened.
 */
using System;
using System.IO;

namespace Syncfusion.Install.Utils
{
	public class TextLogger : ILogger
	{
		#region Factory Method

		public static TextLogger FromFilePath(string filePath)
		{
			StreamWriter sw = null;

			try
			{
				sw = new StreamWriter(filePath);
			
				return new TextLogger(sw);
			}
			catch(Exception)
			{
				return null;
			}
		}

		#endregion

		#region Constructor and helpers

		private TextWriter tw = null;
        
		public TextLogger(TextWriter tw)
		{
			this.tw = tw;
		}
		#endregion

		#region ILogger Members

		public void LogMessage(string message)
		{
			tw.WriteLine(message);
		}
        
		public void LogMessage(string format, params object[] args)
		{
			// Uses composite formatting, e.g. ("{0} of {1}", 2, 5) writes "2 of 5".
			tw.WriteLine(format, args);
		}

		public void Close()
		{
			tw.Close();
		}
		#endregion
	}
}
