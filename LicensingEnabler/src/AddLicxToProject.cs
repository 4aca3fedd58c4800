/*
 * Updates an older-format XML project file so that licenses.licx is listed as an embedded resource
 * and the core reference is present. ModifyProject loads the file and skips it when a sibling
 * ".webinfo" file exists. It runs ProcessNode on every File element to find and correct the licx
 * entry, calls CreateNode when none was found, and then calls AddSyncfusionCore. Only when one of
 * these changed the document does it back up the file, capture the build-event values from the raw
 * text, write the indented XML over the file, and then put those captured values back with regex
 * replacement. Every exception leaves as a ProjectException.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace EnableLicensing 
{
	public class AddLicxToProject : IAddLicxToProject
	{
		/// <summary>
		/// Names for the older layout: a licx entry is a File element with RelPath and BuildAction
		/// attributes, and new entries go under an Include element.
		/// </summary>
		private static string FileNodeName			= "File";
		private static string IncludeNodeName		= "Include";
		private static string RelPathNodeName		= "RelPath";
		private static string BuildActionNodeName	= "BuildAction";
		private static string BuildActionNodeValue	= "EmbeddedResource"; 
		private static string LicxFileName	= "licenses.licx";
		private static string InvalidFileFormat	= "Unable to recognize the format of this file"; 		
		
		public AddLicxToProject()
		{}

		public void ModifyProject(string fileName)
		{
			try
			{	
				// A project with a sibling "<name>.webinfo" file is left untouched; for example,
				// App.csproj is skipped when App.csproj.webinfo exists.
				if(HasWebInfoFileName(fileName))
				{
					return ;
				}

				XmlDocument doc = LoadDocument(fileName);

				// A document with no File element at all is not taken as this layout and fails
				// here.
				XmlNodeList nodes = doc.GetElementsByTagName(FileNodeName);
				if(nodes == null || nodes.Count <= 0)
				{
					throw new ProjectException(InvalidFileFormat);
				}

				bool bModifiedFile = false;
				bool foundLicx     = false;

				// Every File element is visited, not just the first match, so each licx entry gets
				// its BuildAction corrected; the flags are OR-ed across all nodes.
				foreach(XmlNode node in nodes)
				{
					bool changed, found;
					ProcessNode(node, out changed, out found);
					bModifiedFile |= changed;
					foundLicx     |= found;
				}

				if(!foundLicx)
				{
					// CreateNode either returns true or throws, so the flag ends up true here.
					bModifiedFile = CreateNode(doc);
				}

				if (AddSyncfusionCore(doc))
					bModifiedFile = true;

				if(bModifiedFile)
				{
					// The .bak copy is made before anything is written and replaces an older .bak.
					BackupProjectFile(fileName);

					string pre = string.Empty, post = string.Empty;
					// The build-event values must be read from disk before the file is overwritten
					// below.
					GetPrePostBuildEventData(fileName, out pre, out post);

					// The document is serialized with indenting into a string, and File.CreateText
					// then truncates the original path before that string is written to it.
					StringWriter        sw = new StringWriter();
					XmlTextWriter       xw = new XmlTextWriter(sw);
					xw.Formatting = Formatting.Indented;
					doc.WriteTo(xw);
					StreamWriter sr = File.CreateText(fileName);
					sr.Write(sw.ToString());
					sr.Close();

					// This must run after the save, because it rereads and rewrites the text just
					// written.
					ProcessPrePostBuildEventData(fileName, pre, post);
				}
			}
			catch(UnauthorizedAccessException e)
			{
				// Failures from any step above reach callers as ProjectException, with the
				// original exception kept as the inner exception.
				throw new ProjectException(e.Message, e);
			}
			catch(Exception e)
			{
				throw new ProjectException(e.Message, e);
			}
		}

		private void ProcessPrePostBuildEventData(string fileName, string pre, string post)
		{
			// If no values were captured, nothing needs restoring, so the saved file stays as
			// written.
			if(pre == string.Empty && post == string.Empty)
			{
				return;
			}

			string txt = string.Empty;
			// A read failure is swallowed, and the file stays as the XML writer produced it.
			try
			{
				using(StreamReader sr = new StreamReader(fileName))
				{
					txt = sr.ReadToEnd();
				}
			}
			catch
			{
				return;
			}

			// The pattern matches one or more spaces, the name, an equals sign and a double-quoted
			// value, for example ` PreBuildEvent = "copy a b"`; the lazy group stops at the first
			// closing quote.
			string pattern = "[ ]+{0}[ ]*=[ ]*\"(.*?)\"";
			string post_pat = string.Format(pattern, "PostBuildEvent");
			string pre_pat  = string.Format(pattern, "PreBuildEvent");

			Regex  regx = null;
			if(pre != string.Empty)
			{
				regx = new Regex(pre_pat, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.ECMAScript);
				// Each match, leading spaces included, becomes one space, the name and the
				// captured value in single quotes; IgnoreCase lets the name match in any casing.
				txt = regx.Replace(txt, " PreBuildEvent='"+pre+"'");
			}
			
			if(post != string.Empty)
			{
				regx = new Regex(post_pat, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.ECMAScript);
				txt = regx.Replace(txt, " PostBuildEvent='"+post+"'");
			}

			// A write failure is ignored as well.
			try
			{
				using(StreamWriter sw = new StreamWriter(fileName))
				{
					sw.Write(txt);
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Captures each value written as `Name = '...'`, with exactly one space on each side of
		/// the equals sign. Only the first match per name is kept, and a missing name or any read
		/// error leaves that value empty.
		/// </summary>
		private void GetPrePostBuildEventData(string fileName, out string pre, out string post)
		{
			pre = string.Empty;
			post = string.Empty;

			try
			{
				using(StreamReader sr = new StreamReader(fileName))
				{
					string txt = sr.ReadToEnd();
					string pattern = "{0} = '(?<data>.*?)'";
					string post_pat = string.Format(pattern, "PostBuildEvent");
					string pre_pat  = string.Format(pattern, "PreBuildEvent");
					Regex  regx = new Regex(post_pat, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.ECMAScript);
					Match match = regx.Match(txt);
					if(match.Success)
					{
						post = match.Groups["data"].Value;
					}

					regx = new Regex(pre_pat, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.ECMAScript);
					match = regx.Match(txt);
					if(match.Success)
					{
						pre = match.Groups["data"].Value;
					}
				}
			}
			catch{}
		}

		/// <summary>
		/// Only the first References element is checked. If no child there has a Name equal to the
		/// core string, a Reference carrying that Name is appended and true is returned. With no
		/// References element, nothing is added and false is returned.
		/// </summary>
		internal static bool AddSyncfusionCore(XmlDocument doc)
		{
			XmlNodeList nds = doc.GetElementsByTagName("References");
			if (nds.Count > 0)
			{
				XmlNode refs = nds[0];
				
				// first see if Syncfusion.Core exists
				bool exists = false;
				foreach(XmlNode node in refs)
				{
					exists |= node.Attributes.GetNamedItem("Name").Value == "Syncfusion.Core";
				}

				if (!exists)
				{
					XmlElement elem = doc.CreateElement("Reference");
					XmlAttribute attr = doc.CreateAttribute("Name");
					attr.Value = "Syncfusion.Core";
					elem.Attributes.Append(attr);

					XmlAttribute attrib = doc.CreateAttribute("Name");
					attrib.Value = "Syncfusion.Core";
					elem.Attributes.Append(attrib);

					refs.AppendChild(elem);

					return true;
				}
			}

			return false;
		}
		
		/// <summary>
		/// The .bak copy sits beside the project and is overwritten on each run.
		/// </summary>
		private void BackupProjectFile(string path)
		{
			if (File.Exists(path))
			{
				File.Copy(path, path + ".bak", true);
			}
		}

		private bool HasWebInfoFileName(string name)
		{
			string fileName = string.Format("{0}.{1}", name, "webinfo");
			return File.Exists(fileName);
		}

		/// <summary>
		/// The new element, &lt;File RelPath="licenses.licx" BuildAction="EmbeddedResource"/&gt;,
		/// is appended under the first Include element in document order.
		/// </summary>
		private bool CreateNode(XmlDocument xmlDocument)
		{
			bool bretval     = false;
			XmlNodeList nodes = xmlDocument.GetElementsByTagName(IncludeNodeName);
			if(nodes != null)
			{
				XmlElement element = xmlDocument.CreateElement(FileNodeName);
				element.SetAttribute(RelPathNodeName, LicxFileName);
				element.SetAttribute(BuildActionNodeName, BuildActionNodeValue);
				nodes[0].AppendChild(element);
				bretval = true;
			}
			else
			{
				throw new ProjectException(InvalidFileFormat);
			}
			
			return bretval;
		}

		/// <summary>
		/// Sets found when RelPath equals licenses.licx ignoring case (for example
		/// "Licenses.LICX"), and sets changed when BuildAction had to be added or corrected.
		/// Elements without RelPath are skipped.
		/// </summary>
		private void ProcessNode(XmlNode node, out bool changed, out bool found)
		{
			changed = false;
			found   = false;

			XmlAttribute   attrib = node.Attributes[RelPathNodeName];
			XmlAttribute build    = node.Attributes[BuildActionNodeName];
			if(attrib == null)
			{
				return;
			}
			if(attrib.Value != null && attrib.Value.ToLower() == LicxFileName)
			{
				if(build != null && build.Value != null)
				{
					if(build.Value != BuildActionNodeValue)
					{
						build.Value = BuildActionNodeValue;
						changed     = true;
					}
				}
				else
				{
					// A missing BuildAction attribute, or one with a null value, is added as a new
					// attribute.
					XmlElement elem = node as XmlElement;
					elem.SetAttribute(BuildActionNodeName, BuildActionNodeValue);
					changed = true;
				}
				found = true;
			}
		}

		/// <summary>
		/// XmlDocument.Load throws on a missing file or malformed XML, and ModifyProject wraps that
		/// exception.
		/// </summary>
		private XmlDocument LoadDocument(string fileName)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.Load(fileName);
			return xmlDocument;
		}		
	}
}
