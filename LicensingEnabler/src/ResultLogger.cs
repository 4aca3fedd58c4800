/*
 * Pairs a Licx logger with a Project logger so that one run can record both steps, report a
 * failure if either logger has one, and write both sets of logs to the same folder.
 */
namespace EnableLicensing
{
	public class ResultLogger
	{
		private Logger licxLogger;
		private Logger projectLogger;

		public ResultLogger()
		{
			licxLogger	 = new Logger("Licx");
			projectLogger= new Logger("Project");
		}

		public Logger Licx
		{
			get
			{
				return licxLogger;
			}
		}

		public Logger Project
		{
			get
			{
				return projectLogger;
			}
		}

		public bool HasFailure()
		{
			return licxLogger.HasFailure() || projectLogger.HasFailure();
		}

		public void Log(string folderPath)
		{
			licxLogger.Log(folderPath);
			projectLogger.Log(folderPath);
		}
	}
}
