/*
 * Holds a major and minor framework version, with formatting, parsing and a small numeric code.
 * Each static property builds a new instance on every call, so two results are distinct objects
 * even for the same version.
 */
namespace Syncfusion.Install.Utils
{
	using System;

	/// <summary>
	/// Summary description for Version.
	/// </summary>
	public class Version
	{
		private int	minor;
		private int	major;

		public static Version[] All
		{
			get
			{
				return new Version[]{ 
					One,
					OneOne,
					Two 
				};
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
				return new Version( 1, 0 );
			}
		}

		public static Version OneOne
		{
			get 
			{ 
				return new Version(1, 1) ;
			}
		}

		public static Version Two
		{
			get
			{
				return new Version( 2, 0 );
			}
		}

		public static Version FromString( string text )
		{
			try
			{
				string[] versionStrings = text.Split( '.' );

				// Only text with exactly one dot is parsed. "2.0" gives 2.0, while "2.0.50727" or
				// a non-numeric part such as "x.1" falls back to the default, 1.0. A null text
				// also lands in the catch.
				if ( versionStrings.GetLength( 0 ) != 2 )
				{
					return Version.Default;
				}

				int major = Convert.ToInt32( versionStrings[0] );
				int minor = Convert.ToInt32( versionStrings[1] );

				return new Version( major, minor );
			}
			catch
			{
				return Version.Default;
			}
		}

		/// <summary>
		/// Constructs a Version.
		/// </summary>
		/// <param name="major"></param>
		/// <param name="minor"></param>
		public Version( int major, int minor )
		{
			this.major	= major;
			this.minor	= minor;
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
			// return a string that doesn't look too pretty since life is too short.
			return string.Format( "Microsoft .NET Framework version {0}.{1}", this.Major, this.Minor );
		}
		
		public string ToShortString()
		{
			return string.Format( "{0}.{1}", this.Major, this.Minor );
		}

		public int GetCodeFromVersion()
		{
			// Maps 1.0 to 0, 1.1 to 1 and 2.0 to 2. Any other version also gives 0, the same as
			// 1.0.
			if ( Major == 1 && Minor == 0 )
			{
				return 0;
			}
			else if ( Major == 1 && Minor == 1 )
			{
				return 1;
			}
			else if ( Major == 2 && Minor == 0 )
			{
				return 2;
			}

			return 0;
		}
	}
}
