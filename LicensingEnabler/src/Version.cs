/*
 * Models a major.minor framework version, with static factories for 1.0, 1.1 and 2.0, parsing from
 * text and a numeric code. Every factory call builds a new instance. Malformed text parses to 1.0,
 * and versions outside the three known ones map to code 0.
 */
namespace EnableLicensing
{
	#region Version
	public class Version
	{
		#region Private Members
		private int minor;
		private int major;
		#endregion
	
		#region Public Static Members
		public static Version[] All
		{
			get
			{
				Version[] list = new Version[3];
				list[0] = Version.One;
				list[1] = Version.OneOne;
				list[2] = Version.Two;
				return list;
			}
		}
		#endregion

		#region Public Static Members
		public static Version Default
		{
			get
			{
				return Version.One;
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

		/// <summary>
		/// "1.1" yields 1.1. "1.1.0" fails the two-token check, while "1.x" and null text throw and
		/// are caught; all three return Default. "3.5" is accepted unchanged.
		/// </summary>
		public static Version FromString(string text)
		{
			try
			{
				string[] tokens = text.Split(new char[] {'.'});
				if (tokens.GetLength(0) != 2)
					return Version.Default;
				int major = System.Convert.ToInt32(tokens[0]);
				int minor = System.Convert.ToInt32(tokens[1]);
				return new Version(major,minor);
			}
			catch
			{
				return Version.Default;
			}
		}
		#endregion
		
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
			return string.Format("Microsoft .NET Framework version {0}.{1}",Major,Minor);
		}

		/// <summary>
		/// Maps 1.0, 1.1 and 2.0 to 0, 1 and 2, so code 0 is shared by 1.0 and any other version.
		/// </summary>
		private int GetCodeFromVersion()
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
			else
			{
				return 0;
			}
		}
		
	} 
	#endregion

}
