/*
 * Chooses the project modifier for a file by reading version data from its XML. GetModifier first
 * reads the SchemaVersion attribute of the first CSHARP or VisualBasic element, and reads the
 * first ProductVersion element only when that gives no old-format match. Each reader checks that
 * the file exists and loads it on its own, so a file may be parsed twice. A missing file,
 * unreadable XML or an unrecognised version all surface as ProjectException.
 */
using System;
using System.IO;
using System.Xml;

namespace EnableLicensing
{
	/// <summary>
	/// Picks the modifier from the project format: SchemaVersion 1.0 or 2.0 means the old format,
	/// ProductVersion "8.x.y" the MSBuild one.
	/// </summary>
	public class ProjectModifierFactory 
	{
		private static string FileNotFound         = "Project file does not exist on disk"; 
		private static string InvalidFileFormat	   = "Unable to recognize project file format"; 	
		private static string InvalidSchema        = "Project schema is newer. Please update this program"; 	
		
		public ProjectModifierFactory()
		{}
		
		public IAddLicxToProject GetModifier(string projectPath)
		{
			// A missing file throws here, so the product version is never read for it.
			string schemaVersion = ExtractSchemaVersion(projectPath);
			if(schemaVersion == "1.0" ||
				schemaVersion == "2.0")
			{
				return new AddLicxToProject();
			}
			
			string productVersion = ExtractProductVersion(projectPath);
			// Needs exactly three parts with major 8, for example "8.0.50727"; an empty value
			// gives one part and ends in the schema error.
			string[] versionBits = productVersion.Split(new char[] {'.'});
			if(versionBits.Length == 3 && versionBits[0] == "8")
			{
				return new AddLicxToProjectWhidbey();
			}
			
			// Also reached when SchemaVersion holds a value other than 1.0 or 2.0 and no usable
			// ProductVersion exists.
			throw new ProjectException(InvalidSchema);
		}

		private bool DoesFileExist(string projectPath)
		{
			return File.Exists(projectPath);
		}

		private string ExtractProductVersion(string projectPath)
		{
			if(!DoesFileExist(projectPath))
			{
				throw new ProjectException(FileNotFound);
			}

			string productNode = "ProductVersion";

			try
			{
				XmlDocument xd = new XmlDocument();
				xd.Load(projectPath);
				XmlNodeList nodes = xd.GetElementsByTagName(productNode);
				if(nodes == null || nodes.Count <= 0)
				{
					return string.Empty;
				}
				return nodes[0].InnerText;
			}
			catch(Exception e)
			{
				// Load and parse errors are wrapped so callers see one exception type, with the
				// original as inner exception.
				throw new ProjectException(InvalidFileFormat, e);
			}
		}

		private string ExtractSchemaVersion(string projectPath)
		{
			if(!DoesFileExist(projectPath))
			{
				throw new ProjectException(FileNotFound);
			}

			string vbNode		= "VisualBasic";
			string csharpvNode	= "CSHARP";
			string schemaVersion = "SchemaVersion";

			try
			{
				XmlDocument xd = new XmlDocument();
				xd.Load(projectPath);
				
				// The C# element is tried first, then the Visual Basic one.
				XmlNodeList nodes = xd.GetElementsByTagName(csharpvNode);
				if(nodes == null || nodes.Count <= 0)
				{
					nodes = xd.GetElementsByTagName(vbNode);
				}

				if(nodes == null || nodes.Count <= 0)
				{
					return string.Empty;
				}

				XmlNode node = nodes[0];

				// A missing attribute yields an empty string, which sends GetModifier on to the
				// product version check.
				XmlAttribute attrib = node.Attributes[schemaVersion];
				if(attrib != null)
				{
					return attrib.Value;
				}
				
				return string.Empty;	
			}
			catch(Exception e)
			{
				throw new ProjectException(InvalidFileFormat, e);
			}
		}		
	}
}
