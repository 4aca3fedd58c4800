using System;
using System.Diagnostics;
namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Logger that discards all messages.
	/// </summary>
	public class DoNothingLogger : ILogger
	{
		public DoNothingLogger()
		{
		}

		#region ILogger Members
		/// <summary>
		/// Do nothing.
		/// </summary>
		/// <param name="message">Ignored.</param>
		public void LogMessage(string message)
		{
			//do nothing.
		}

		public void LogMessage( string format, params object[] args )
		{
			//do nothing.
		}

		public void Close()
		{
			//do nothing.
		}
		#endregion
	}

	public class Log
	{
		public Log( string logFilePath )
		{
			this.logFilePath = logFilePath;
		}
		
		public void LogMessage( string message )
		{
			this.GetLogger().LogMessage( message );
		}

		public void LogMessage( string format, params object[] args )
		{
			this.GetLogger().LogMessage( format, args );
		}
		
		public void Close()
		{
			// Closing a never-used Log first opens its file, creating or truncating it, and then
			// closes it.
			this.GetLogger().Close();
		}
		
		private ILogger GetLogger()
		{
			if(this.logger == null)
			{
				// The file is opened on first use, not in the constructor, so a Log that is never
				// written creates no file.
				ILogger txtLogger = TextLogger.FromFilePath(  this.logFilePath );
				// If the file cannot be opened, messages are silently discarded instead of
				// throwing.
				if(txtLogger == null)
				{
					this.logger = new DoNothingLogger();
				}
				else
				{
					this.logger = txtLogger;
				}
			}

			return this.logger;
		}
		
		private string logFilePath = string.Empty;
		private ILogger logger = null;
	}

	/// <summary>
	/// Models a logging infrastructure. Encapsulates logging for multiple
	/// studios in multiple format files.
	/// </summary>
	public class LogManager
	{
		/// <summary>
		/// Creates a LogManager to manage logging for multiple studios.
		/// </summary>
		/// <param name="seedName">Name seed that is used to create log file names.</param>
		/// <remarks>Typically, multiple log files will be created using the seedName. </remarks>
		public LogManager( string seedName )
		{
			// seedName is a format string; {0} is replaced by the studio descriptor, e.g.
			// "install{0}.log" gives "install_2005.log".
			logNameFormat = seedName;
		}

		#region "Basic Logging"
		/// <summary>
		/// Logs a message to the log file associated with the given studio.
		/// </summary>
		/// <param name="message">Message to log.</param>
		/// <param name="info">Studio to trace the agent on. This causes the trace to be written to the corresponding log file</param>
		public void Message( string message, IInfoBase info )
		{
			Log log = this.GetLogFor( info );
			if( log != null )
			{
				log.LogMessage( message );
			}
		}
		#endregion

		#region "Warning Logging"
		// These overloaded methods are for Warnings
		public void Warning( string assemblyName, IInfoBase info, string action, string status )
		{
			this.LogMessage( "Warning", info, action, status, assemblyName );
		}

		public void Warning( IInfoBase info, string action, string status )
		{
			this.LogMessage( "Warning", info, action, status, string.Empty );
		}
		#endregion

		#region "Information Logging"
		// These overloaded methods are for Information.
		public void Information( string assemblyName, IInfoBase info, string action, string status )
		{
			this.LogMessage( "Information", info, action, status, assemblyName );
		}

		public void Information( IInfoBase info, string action, string status )
		{
			this.LogMessage( "Information", info, action, status, string.Empty );
		}
		#endregion

		#region "Error Logging"
		// These overloaded methods are for Errors
		public void Error( string assemblyName, IInfoBase info, string action, string status )
		{
			this.LogMessage( "ERROR", info, action, status, assemblyName );
			Debug.WriteLine( string.Format( "action = {0}, status = {1}", action, status ) );
			Debug.WriteLine( string.Format( "ERROR:Call GetFileNameFor( info ) = {0}", info ) );
		}

		public void Error( IInfoBase info, string action, string status )
		{
			this.LogMessage( "ERROR", info, action, status, string.Empty );
			Debug.WriteLine( string.Format( "action = {0}, status = {1}", action, status ) );
			Debug.WriteLine( string.Format( "ERROR:Call GetFileNameFor( info ) = {0}", info ) );
		}
		#endregion

		#region generic helpers
		/// <summary>
		/// Gets the file name for a DevStudio from a given DevStudio.
		/// </summary>
		/// <param name="info">Studio that indicates the log file required.</param>
		/// <returns>Log file name for the given dev studio.</returns>
		public string GetFileNameFor( IInfoBase info )
		{
			// A seed without {0} makes every studio share one file name; the second writer then
			// fails to open it and falls back to DoNothingLogger.
			return string.Format( logNameFormat, info.Descriptor );
		}

		/// <summary>
		/// Closes all the log files created.
		/// </summary>
		public void Close()
		{
			if(logTable == null)
			{
				return;
			}

			foreach(Log log in logTable.Values)
			{
				log.Close();
			}

			// Dropping the table means a later message opens a new Log, which overwrites the same
			// file.
			logTable = null;
		}
		#endregion

		#region private helpers
		
		/// <summary>
		/// Gets the ILogger interface instance for a particular Studio.
		/// </summary>
		/// <param name="info">Studio to indicate which log to return.</param>
		/// <returns>ILogger interface of the logger handle for the given studio.</returns>
		private Log GetLogFor(IInfoBase info) 
		{
			if(logTable == null)
			{
				logTable = new System.Collections.Hashtable();
			}

			// Keyed by descriptor, so studios and SDKs that share a descriptor, like "_2005",
			// write to the same log.
			object obj = logTable[ info.Descriptor ];

			if(obj == null)
			{
				obj = this.CreateLogFor( info );
			}

			return obj as Log;
		}

		/// <summary>
		/// Creates the log for the given studio and stores it in the log table.
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		private object CreateLogFor( IInfoBase info )
		{
			// Only GetLogFor calls this, after finding no entry, so the assert holds.
			System.Diagnostics.Debug.Assert( this.logTable[ info.Descriptor ] == null );

			Log log = new Log( this.GetFileNameFor( info ) );
			this.logTable[ info.Descriptor ] = log;

			return log;
		}

		private void LogMessage( string type, IInfoBase info, string action, string status, string assemblyName )
		{
			Log log = this.GetLogFor( info );
			if(log != null)
			{
				string formattedString = string.Empty;
				// Reference and value equality agree here; a null assembly name takes the longer
				// format with an empty field.
				if(assemblyName == string.Empty)
				{
					formattedString = string.Format( @"{0}: Action: {1} status: {2} Studio: {3}", type, action, status, info.ToShortString() );
				}
				else
				{
					formattedString = string.Format( @"{0}: Action: {1} status: {2} Studio: {3} Assembly: {4}", type, action, status, info.ToShortString(), assemblyName );
				}
				log.LogMessage( formattedString );
			}
		}
		
		#endregion

		#region vars
		private System.Collections.Hashtable logTable;
		private string logNameFormat;
		#endregion
	}

	public class TextLogger : ILogger
	{
		private System.IO.TextWriter tw = null;

		/// <summary>
		/// Crfeate a logger that logs all messages to a text file at the given path.
		/// </summary>
		/// <param name="filePath">The path to the log file.</param>
		/// <returns>Null if the given filepath is invalid, otherwise an instance of TextLogger</returns>
		public static TextLogger FromFilePath( string filePath )
		{
			System.IO.StreamWriter sw = null;

			try
			{
				// StreamWriter overwrites any existing file; an invalid path or a locked file
				// makes this return null.
				sw = new System.IO.StreamWriter( filePath );

				return new TextLogger( sw );
			}
			catch(System.Exception)
			{
			}

			return null;
		}

		/// <summary>
		/// Create a TextLogger given the given TextWriter
		/// </summary>
		/// <param name="tw"></param>
		public TextLogger( System.IO.TextWriter tw )
		{
			this.tw = tw;
		}

		#region ILogger Members
		public void LogMessage(string message)
		{
			this.tw.WriteLine( message );
		}

		public void LogMessage( string format, params object[] args )
		{
			// A message containing braces but no arguments can throw FormatException here.
			this.tw.WriteLine( format, args );
		}
		
		public void Close()
		{
			this.tw.Close();
		}
		#endregion
	}
}
