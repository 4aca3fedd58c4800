/*
 * Keeps one log file per studio or SDK descriptor and writes typed messages into it. The
 * constructor's seed is a format string whose {0} receives the descriptor, so a seed of
 * install{0}.log with descriptor _2003 writes to install_2003.log. Each Log is created on its
 * first message and cached in a Hashtable by descriptor. Close closes every Log and drops the
 * table, so a later message starts a new table and opens the file again.
 */
using System;
using System.Collections;

namespace Syncfusion.Install.Utils
{
	public class LogManager
	{
		#region Ctor

		public LogManager(string seedName)
		{
            this.logNameFormat = seedName;
		}
		
		#endregion

		#region APi

		public void Message(string message, IInfoBase info)
		{
			Log log = GetLogFor(info);
			if(log != null)
			{
				log.LogMessage(message);
			}
		}

        public void Warning(string assemblyName, IInfoBase info, string action, string status)
        {
            LogMessage("Warning", info, action, status, assemblyName);
        }

        public void Warning(IInfoBase info, string action, string status)
        {
            LogMessage("Warning", info, action, status, string.Empty);
        }

        public void Information(string assemblyName, IInfoBase info, string action, string status)
        {
            LogMessage("Information", info, action, status, assemblyName);
        }

        public void Information(IInfoBase info, string action, string status)
        {
            LogMessage("Information", info, action, status, string.Empty);
        }

        public void Error(string assemblyName, IInfoBase info, string action, string status)
        {
            LogMessage("ERROR", info, action, status, assemblyName);
        }


        public void Error(IInfoBase info, string action, string status)
        {
            LogMessage("ERROR", info, action, status, string.Empty);
        }


        #endregion

        #region Helpers
        /// <summary>
        /// Obtains the name of the file to which log information is written
        /// </summary>
        /// <param name="info">
        /// Studio information
        /// </param>
        /// <returns>
        /// Log file name
        /// </returns>
        public string GetFileNameFor(IInfoBase info)
		{
			return string.Format(logNameFormat, info.Descriptor);
		}

		public void Close()
		{
			if(logTable ==  null)
			{
				return;
			}
			// Closing a Log that has never written anything still opens its file first, because
			// Log creates its writer on demand.
			foreach(Log log in logTable.Values)
			{
				log.Close();
			}	
			logTable = null;
		}
               
		/// <summary>
		/// Obtains the log for the given studio information
		/// </summary>
		/// <param name="info">
		/// Studio information
		/// </param>
		/// <returns>
		/// Log
		/// </returns>
		private Log GetLogFor(IInfoBase info)
		{
			if(logTable == null)
			{
				logTable = new Hashtable();
			}

			// Logs are looked up by exact descriptor, so two info objects with the same descriptor
			// share one log.
			object log = logTable[info.Descriptor];
			if(log == null)
			{
				log = CreateLogFor(info);
			}

			if(log != null)
			{
				return log as Log;
			}

			return null;	
		}

		/// <summary>
		/// Create an Instance of Log and associate it with given 
		/// environment descriptor
		/// </summary>
		private object CreateLogFor(IInfoBase info)
		{
			string logFileName = GetFileNameFor(info);
			Log log = new Log(logFileName);
			logTable[info.Descriptor] = log;
			return log;
		}

		private void LogMessage(string type, IInfoBase info, string action, string status, string assemblyName)
		{
			Log log = GetLogFor(info);
			if(log != null)
			{
				string logString = string.Empty;
				// With an empty assembly name, the Assembly part is left out. For example,
				// Warning(info, "Install", "Failed") for the 1.1 studio writes "Warning: Action:
				// Install status: Failed Studio: 1.1".
				if(assemblyName == string.Empty)
				{
					logString = string.Format("{0}: Action: {1} status: {2} Studio: {3}", type, action, status, info.ToShortString());
				}
				else
				{
					logString = string.Format("{0}: Action: {1} status: {2} Studio: {3} Assembly: {4}", type, action, status, info.ToShortString(), assemblyName);
				}
				log.LogMessage(logString);
			}
		}

		#endregion

		#region Fields

		private Hashtable logTable;
		private string logNameFormat;

		#endregion
	}
}
