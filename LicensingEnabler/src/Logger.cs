/*
 * Collects success and failure entries under a name and writes each list to its own file in a
 * folder. Log writes successes and then failures to files ending in .<name>.Success.log and
 * .<name>.Failure.log. Write errors are ignored.
 */
using System;
using System.IO;

namespace EnableLicensing
{
	public class Logger
	{
		private  string		   name;
		private LogItemCollection successList;
		private LogItemCollection failureList;

		public Logger(string name)
		{
			this.name	 = name;
			successList  = new LogItemCollection();
			failureList  = new LogItemCollection();
		}

		public string Name
		{
			get
			{
				return name;
			}
		}

		public LogItemCollection Success
		{
			get
			{
				return successList;
			}
		}

		public LogItemCollection Failure
		{
			get
			{
				return failureList;
			}
		}

		public void Clear()
		{
			successList.Clear();
			failureList.Clear();
		}

		public bool HasFailure()
		{
			return failureList.Count > 0;
		}

		public void Log(string folderPath)
		{
			Log(folderPath, true);
			Log(folderPath, false);
		}

		private void Log(string folderPath, bool state)
		{
			string fileName = GetFileName(folderPath, state);
			LogItemCollection logList = state ? successList : failureList;
			// An empty list writes nothing, so any older log file for that state stays in place.
			if(logList.Count <= 0)
			{
				return;
			}
			try
			{
				// Passing false as the append flag overwrites the earlier log file instead of
				// adding to it.
				using(StreamWriter sw = new StreamWriter(fileName, false))
				{
					LogItemCollection.LogItemEnumerator iter = logList.GetEnumerator();
					while(iter.MoveNext())
					{
						LogItem item = iter.Current;
						string text = item.ToString();
						sw.WriteLine(text);
					}
				}
			}
			catch
			{}
		}

		private string GetFileName(string folderPath, bool state)
		{
			return string.Format("{0}\\Syncfusion.LicenseEnabler.{1}.{2}.log", folderPath, name, state ? "Success" : "Failure");
		}
	}
}
