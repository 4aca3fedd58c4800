/*
 * Event data carrying the path of one found file, created by the iterators and passed on by
 * Enabler.
 */
using System;

namespace EnableLicensing
{
	public class FileFoundEventArgs : EventArgs
	{
		string path;
	
		public static FileFoundEventArgs FromPath(string path)
		{
			return new FileFoundEventArgs(path);
		}

		public FileFoundEventArgs(string path)
		{
			this.path = path;
		}

		public string Path
		{
			get
			{
				return path;
			}
		}
	}
}
