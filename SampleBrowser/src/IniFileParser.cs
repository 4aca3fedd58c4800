using System;
using System.IO;
using System.Collections;
using System.Text.RegularExpressions;


namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Summary description for IniFileParser.
	/// </summary>
	public class IniFileParser
	{
		#region Constructors
		/// <summary>
		/// Creates a new INI File Parser using the specified INI file
		/// </summary>
		/// <param name="iniFilePath">The INI File to use</param>
		public IniFileParser(string iniFilePath) 
		{
			this.iniFilePath = iniFilePath;			
		}
		#endregion
        #region IIniFileParser Methods
		/// <summary>
		/// Whether the ini file has particular property value
		/// </summary>
		/// <param name="propertyName">The given property</param>
		/// <returns>If the ini file has particular property value, return true; Otherwise, return false</returns>
		public bool HasPropertyValue(string propertyName) 
		{
			return (GetPropertyValue(propertyName)!=null);
		}

		/// <summary>
		/// Get the value of the given property
		/// </summary>
		/// <param name="propertyName">The given property name</param>
		/// <returns>Return the value of the given property if exists. Otherwise, return null</returns>
		public string GetPropertyValue(string propertyName) 
		{
			// Parsing is tried only once. A missing file or absent keys leave the table null, and
			// every later lookup then returns null.
			if (propertyTable == null && tryInitPropertyTable) 
			{
				BuildPropertyTable();
			}

			if (propertyTable != null) 
			{
				return propertyTable[propertyName] as string;
			}

			return null;
		}
		#endregion
		#region Methods
		private void BuildPropertyTable() 
		{
			if (File.Exists(iniFilePath)) 
			{
				using (StreamReader sr = File.OpenText(iniFilePath)) 
				{
					string content = sr.ReadToEnd();

					bool found;
					string propertyValue;
					// Only names listed in propertyNames are ever read; any other property always
					// returns null.
					foreach(string propertyName in propertyNames) 
					{
						propertyValue = LookupPropertyValue(content, propertyName, out found);
						if (found) 
						{
							if (propertyTable == null) 
							{
								propertyTable = new Hashtable();
							}
							propertyTable[propertyName] = propertyValue;
						}
					}
				}
			}

			tryInitPropertyTable = false;
		}

		private string LookupPropertyValue(string content, string propertyName, out bool found) 
		{
			const string KEY_NAME = "keyName";
			string value = string.Empty;
			found = false;
			
			// The property name goes into the regex unescaped and may match anywhere, even inside
			// a longer key or on a comment line. The first match wins, and ".*" stops at the line
			// end, leaving a trailing "\r" that is trimmed below.
			string expression = String.Format("{0}=(?<{1}>.*)", propertyName, KEY_NAME);
			Regex regExp = new Regex(expression);
			Match m = regExp.Match(content);
			if (m.Success && m.Groups[KEY_NAME].Success) 
			{
				value = m.Groups[KEY_NAME].Value;
				if (value != null) 
				{
					value = value.TrimEnd(' ', '\r', '\n');
					found = true;
				}
			}
			return value;
		}
		#endregion
		#region Instance Fields
		private static string[] propertyNames = new string[] { "name"};

		private Hashtable propertyTable;
		private string iniFilePath;

		private bool tryInitPropertyTable = true;
		#endregion
    }
}
