/*
 * Ensures the project's folder has a licenses.licx file containing the license line from
 * GetLicenseFileText. A new file is written when none exists. Otherwise ModifyLicxFile drops every
 * line containing SyncEntry, appends the license line, and rewrites the file only if the text
 * differs, after moving the old file to .bak. The modified and created flags record which of these
 * happened.
 */
using System;
using System.IO;
using System.Text;

namespace EnableLicensing
{
	public class LicxGenerator
	{
		static string SyncEntry   = "Syncfusion.";
		static string LicxFileName = "licenses.licx";
		internal bool modified	  = false;
		internal bool created	  = false;
		
		public LicxGenerator()
		{}

		public void DoIt(string projectPath)
		{
			try
			{
				string licxfile = LicxPathFromProjectPath(projectPath);
				EnsureLicx(licxfile);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		private string LicxPathFromProjectPath(string projectPath)
		{
			string projectDir = Path.GetDirectoryName(projectPath);
			// The parts are joined with a backslash; for example, C:\Src\App\App.csproj gives
			// C:\Src\App\licenses.licx.
			return string.Format("{0}\\{1}", projectDir, LicxFileName);
		}

		private void EnsureLicx(string licxFilePath)
		{
			if(ShouldCreateLicxFile(licxFilePath))
			{
				CreateLicxFile(licxFilePath);
				return;
			}
			ModifyLicxFile(licxFilePath);
		}

		private void BackupLicxFile(string path)
		{
			if (File.Exists(path))
			{
				// Any older .bak is deleted first because File.Move fails when the target exists.
				string backupPath = path + ".bak";
				if(File.Exists(backupPath))
				{
					File.Delete(backupPath);
				}
				File.Move(path, backupPath);
			}
		}

		private void CreateLicxFile(string licxFilePath)
		{
			created = true;
			string text = GetLicenseFileText();
			using(StreamWriter sw = new StreamWriter(licxFilePath))
			{
				sw.WriteLine(text);
				sw.Close();
			}
		}

		private void ModifyLicxFile(string licxFilePath)
		{
			StringBuilder sBuilder = new StringBuilder();
			string originalText = "";
			using(StringWriter sw = new StringWriter(sBuilder))
			{
				// Encoding.Default is used for both reading and writing, so the comparison and
				// rewrite use the same encoding.
				using(StreamReader sr = new StreamReader(licxFilePath, Encoding.Default))
				{
					originalText = sr.ReadToEnd();
					StringReader r1 = new StringReader(originalText);
					bool bShouldWrite = true;
					while(true)
					{
						string line = r1.ReadLine();
						if(line == null)
						{
							break;
						}
						// Lines containing SyncEntry anywhere are dropped, so an existing license
						// line is removed and added back once at the end, leaving a single copy.
						line = ExtractLine(line, out bShouldWrite);
						if(bShouldWrite)
						{
							sw.WriteLine(line);
						}
					}
					sw.WriteLine(this.GetLicenseFileText());
				}
			}

			string newText = sBuilder.ToString();
			// An unchanged file such as "A\r\nLINE\r\n" compares equal and is left alone, while
			// the same content without the final newline differs and is rewritten.
			if(newText != originalText)
			{
				modified = true;
				BackupLicxFile(licxFilePath);
				using(StreamWriter w = new StreamWriter(licxFilePath, false, Encoding.Default))
				{
					w.Write(newText);
				}
			}
		}

		private bool ShouldCreateLicxFile(string licxFilePath)
		{
			return !File.Exists(licxFilePath);
		}

		private string ExtractLine(string line, out bool bShouldWrite)
		{
			bShouldWrite = true;
			int val = line.IndexOf(SyncEntry);
			if(val != -1)
			{
				bShouldWrite = false;
			}

			return line;
		}

		private string GetLicenseFileText()
		{
			return "Syncfusion.Core.Licensing.LicensedComponent, Syncfusion.Core";
		}
	}
}
