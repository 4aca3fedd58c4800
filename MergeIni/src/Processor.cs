/*
 * Merges the ';'-separated entries of the .ini files in the current directory into one output file
 * of unique entries and copies it into each immediate subdirectory. Process reads the files,
 * deduplicates the entries as Hashtable keys, writes the output and then copies it. Any exception
 * makes it return false. When both a version and a key are set, a file is read only if the Checker
 * reports the component name derived from it as licensed.
 */
using System;
using System.IO;
using System.Collections;
using Syncfusion.Install.Utils;

namespace MergeIni
{
	public class Processor
	{
		private string version = string.Empty;
		private string key = string.Empty; 

		public Processor( string version, string key )
		{
			this.version = version;
			this.key = key;
		}

		public Processor( )
		{
		}
		
		public bool Process( )
		{
			try
			{			
				string list = this.ReadContents( );
				if( list == string.Empty )
					return false;

				Hashtable table = this.GetUniqueEntries( list );
				if( table.Count <= 0 )
					return false;

				this.WriteOutputFile( table );
				this.CopyFile( );
			}
			catch(Exception)
			{
				return false;
			}

			return true;
		}
		
		private void WriteOutputFile( Hashtable table )
		{
			string data = string.Empty;
			// Hashtable key order is unspecified, so entries may come out in a different order
			// than they were read.
			foreach(string key in table.Keys)
				data += string.Format("{0};\r\n",key);

			using( StreamWriter writer = new StreamWriter(Application.IniFileName,false))
				writer.Write(data);
		}

		private Hashtable GetUniqueEntries(string composite)
		{
			Hashtable entries = new Hashtable();

			string[] split = composite.Split(';');
			if(split.GetLength(0) <= 0 )
				return entries;

			for(int i = 0; i < split.GetLength(0); i++)
			{
				split[i] = split[i].Trim();
				if(split[i] != string.Empty && split[i].Length > 0)
					entries[split[i]] = "dummy";
			}
			
			return entries;
		}
		
		private string ReadContents( )
		{
			string data = string.Empty;
			
			string[] files = Directory.GetFiles(".","*.ini");
			if( files == null || files.GetLength(0) == 0)
				return data;

			foreach( string file in files )
			{
				if( ! this.IsFileProductLicensed( file ) ) 
					continue;

				string contents = string.Empty;

				using( StreamReader reader = new StreamReader( file ) )
				{
					contents = reader.ReadToEnd();
					// Trimming drops the trailing whitespace; a ';' is added to a file that lacks a
					// final one, so its last entry is not glued to the next file's first entry.
					contents = contents.Trim();
					if( contents.Length > 0 && ! contents.EndsWith( ";" ) )
						contents += ";";
					data += contents;
				}
			}

			return data;
		}

		private bool IsFileProductLicensed( string filename )
		{
			// Without both a key and a version, no licence check runs and every file is read; an
			// exception from the Checker counts as unlicensed.
			if (key == string.Empty || version == string.Empty)
				return true;

			try
			{
				string componentName = this.GetComponentNameFromIniName( filename );
				Checker checker = new Checker(); 
				bool licFlag = checker.IsComponentLicensed( key, componentName, version); 
				return licFlag;
			}
			catch
			{
				return false;
			}
		} 

		private string GetComponentNameFromIniName( string iniName ) 
		{
			// For example, ".\WindowsGrid.ini" lowers to ".\windowsgrid.ini", loses ".\",
			// "windows" and ".ini" to leave "grid", and becomes "gridbin". These words are removed
			// wherever they occur in the name.
			return iniName.ToLower().Replace(".\\","").Replace("windows","").Replace("grouping","").Replace("web","").Replace(".ini","") +"bin";
		}

		private void CopyFile()
		{
			string[] dirs = Directory.GetDirectories(".");

			foreach(string dir in dirs )
			{
				File.Copy(Application.IniFileName, Path.Combine(dir, Application.IniFileName),true);
			}
		}
		

	}
}
