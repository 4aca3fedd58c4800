/*
 * Represents a .NET Framework major.minor pair, with 1.0, 1.1 and 2.0 as the known values. Every
 * static property returns a new instance. FromString falls back to 1.0 for any text that is not
 * exactly two integer parts.
 */
using System;

namespace Syncfusion.Install.Utils
{
	public class Version
	{
		int minor = 0;
		int major = 0;
		public static Version[] All
		{
			get
			{
				return new Version[]{One, OneOne, Two};
			}
		}
		public static Version Default
		{
			get
			{
				return One;
			}
		}
		public static Version One
		{
			get
			{
				return new Version(1,0);
			}
		}

		public static Version OneOne
		{
			get
			{
				return new Version(1,1);
			}
		}
		public static Version Two
		{
			get
			{
				return new Version(2,0);
			}
		}
		public static Version FromString(string text)
		{
			try
			{
				string[] texts = text.Split(new char[]{'.'});
				if (texts.GetLength(0) != 2)
					return Default;
				// Convert.ToInt32 throws on non-numeric parts, and the catch turns that into
				// Default. For example, "2.0" gives 2.0, while "2" and "1.1.4322" give 1.0.
				int major = Convert.ToInt32(texts[0]);
				int minor = Convert.ToInt32(texts[1]);
				return new Version(major,minor);
			}
			catch
			{
				return Default;	
			}
		}
        public Version(int major, int minor)
		{
			this.major = major;
			this.minor = minor;
		}
		public int Major
		{
			get
			{
				return major;
			}
		}
		public int Minor
		{
			get
			{
				return minor;
			}
		}
		public int Code
		{
			get
			{
                return GetCodeFromVersion();
			}
		}
		public override string ToString()
		{
            return string.Format("Microsoft .NET Framework version {0}.{1}", Major, Minor);
		}
        public string ToShortString()
        {
        	return string.Format("{0}.{1}", Major, Minor);
        }
		/// <summary>
		/// Maps 1.0, 1.1 and 2.0 to 0, 1 and 2; any other version also gives 0, the same as 1.0.
		/// </summary>
		public int GetCodeFromVersion()
		{
			if (Major == 1 && Minor == 0)
			{
				return 0;
			}
			else if (Major == 1 && Minor == 1)
			{
				return 1;
			}
			else if (Major == 2 && Minor == 0)
			{
				return 2;
			}
			return 0;
		}
	}
}
