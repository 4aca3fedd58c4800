using System;
namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Version of the Microsoft .NET Framework to use
	/// </summary>
	public class Version
	{
		private int minor;

		private int major;

		/// <summary>
		/// Gets all the frameworks that we support by the product
		/// </summary>
		public static Version[] All
		{
			// Returns new instances on each call, so compare by Major and Minor, not by reference.
			get
			{
				// NOTE: Update this if we support any new frameworks
				return new Version[] { One, OneOne, Two };
			}
		}

		/// <summary>
		/// Gets the Default Version
		/// </summary>
		public static Version Default
		{
			get
			{
				return Version.One;
			}
		}

		/// <summary>
		/// Gets a version representing 1.0 of the Microsoft .NET Framework
		/// </summary>
		public static Version One
		{
			get
			{
				return new Version(1,0);
			}
		}

		/// <summary>
		/// Gets a version respresenting 1.1 of the Microsoft .NET Framework
		/// </summary>
		public static Version OneOne
		{
			get
			{
				return new Version(1,1);
			}
		}

		/// <summary>
		/// Gets a version respresenting 2.0 of the Microsoft .NET Framework
		/// </summary>
		public static Version Two
		{
			get
			{
				return new Version(2,0);
			}
		}

		/// <summary>
		/// Converts a string passed as parameter to a valid version object.
		/// </summary>
		public static Version FromString(string text)
		{
			try
			{
				string[] parts = text.Split('.');
				if (parts.GetLength(0) != 2)
				{
					return Default;
				}

				int majorVersion = Convert.ToInt32(parts[0]);
				int minorVersion = Convert.ToInt32(parts[1]);
				return new Version(majorVersion, minorVersion);
			}
			catch
			{				
				return Default;
			}
		}

		/// <summary>
		/// Constructs a framework specifier string.  Major and Minor must be
		/// valid integers.
		/// </summary>
		/// <param name="major"></param>
		/// <param name="minor"></param>
		public Version(int major, int minor)
		{
			this.major = major;
			this.minor = minor;
		}

		public int Major
		{
			get { return major; }
		}

		public int Minor
		{
			get { return minor; }
		}

		public int Code
		{
			// Only 1.0, 1.1 and 2.0 have codes; anything else collides with 1.0 as 0.
			get { return GetCodeFromVersion(); }
		}

		public override string ToString()
		{
			// Display text; use ToShortString for folder names such as "2.0".
			return string.Format("Microsoft .NET Framework version {0}.{1}", Major, Minor);
		}

		public string ToShortString()
		{
			return string.Format("{0}.{1}", Major, Minor);
		}

		/// <summary>
		/// Gets the code representing the framework version, which is used in the log
		/// </summary>
		public int GetCodeFromVersion()
		{
			// Returns 0 for 1.0, 1 for 1.1 and 2 for 2.0; any other version gives 0.
			if (this.Major == 1 && this.Minor == 0)
			{
				return 0;
			}
			if (this.Major == 1 && this.Minor == 1)
			{
				return 1;
			}
			if (this.Major == 2 && this.Minor == 0)
			{
				return 2;
			}
			return 0;
		}
	}
}
