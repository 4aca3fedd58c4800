/*
 * Defines build configuration choices and a major.minor version type covering .NET Framework 1.0,
 * 1.1 and 2.0, with parsing, display strings and an integer code. Each static property builds a
 * new instance, and the class defines no value equality, so compare versions through Major and
 * Minor.
 */
using	System;

namespace Syncfusion.Install.Utils
{
	public enum ConfigType
	{
		Prebuilt,
		Debug,
		Release,
		Default = Prebuilt
	}
	
	public class Version
	{
		private	int minor;
		private	int major;
		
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
				return new Version(1, 0);
			}
		}
		public static Version OneOne
		{
			get
			{
				return new Version(1, 1);
			}
		}
		public static Version Two
		{
			get
			{
				return new Version(2, 0);
			}
		}
		
		/// <summary>
		/// Expects exactly two numeric parts: 1.1 gives (1,1), while 2, 1.1.0, non-numeric or null
		/// input fall back to Default, which is 1.0.
		/// </summary>
		public static Version FromString(string text)
		{
			try
			{
				string[] tokens = text.Split(new char[]{'.'});
				if(tokens.GetLength(0) != 2)
				{
					return Default;
				}
				int major = Convert.ToInt32(tokens[0]);
				int minor = Convert.ToInt32(tokens[1]);
				return new Version(major, minor);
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

		public override	string	ToString()
		{
			return string.Format("Microsoft .NET Framework version {0}.{1}", this.Major, this.Minor);
		}

		public string ToShortString()
		{
			return string.Format("{0}.{1}", this.Major, this.Minor);
		}

		public	int		GetCodeFromVersion()
		{
			if(this.Major == 1 && this.Minor == 0)
			{
				return	0;
			}
			if(this.Major == 1 && this.Minor == 1)
			{
				return	1;
			}
			if(this.Major == 2 && this.Minor == 0)
			{
				return	2;
			}
			// Any other version, e.g. 3.5, also encodes as 0, the same as 1.0.
			return	0;
		}
	}
}
