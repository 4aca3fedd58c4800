/*
 * Writes log lines to a TextWriter. FromFilePath opens the file with a StreamWriter, which
 * replaces any existing file, and returns null instead of throwing when the file cannot be opened.
 */
using System;
using System.IO;

namespace Syncfusion.Install.Utils
{
	public class TextLogger : ILogger
	{
		public static TextLogger FromFilePath(string filePath)
		{
			StreamWriter outputFile = null;
			try
			{
				outputFile = new StreamWriter(filePath);
				return new TextLogger(outputFile);			
			}
			catch(Exception)
			{
				return null;
			}
		}
        
        #region ILogger Members

		#region Ctor

		public TextLogger(TextWriter tw)
		{
			this.tw = tw;
		}
		#endregion

		public void LogMessage(string message)
		{
			tw.WriteLine(message);
		}

		public void LogMessage(string format, params object[] args)
		{
            tw.WriteLine(format, args);
        }

		public void Close()
		{
			tw.Close();
		}

		#endregion

		private TextWriter tw = null;
	
	}
}
