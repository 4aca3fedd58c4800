/*
 * Does the same job for MSBuild-format project files, where items sit in ItemGroup elements.
 * ModifyProject skips projects that have a sibling .webinfo file and requires at least one Compile
 * element; the parent of the first Compile element receives any new entry. It searches every
 * EmbeddedResource element for an Include of licenses.licx and adds the entry when it is missing,
 * then adds the core reference through AddSyncfusionCore. Only if one of these changed the
 * document does it back up and rewrite the file. An existing entry is never edited, and build
 * events are not handled.
 */
using System;
using System.IO;
using System.Xml;

namespace EnableLicensing
{
	/// <summary>
	/// Project modifier for Whidbey projects.
	/// </summary>
	public class AddLicxToProjectWhidbey : IAddLicxToProject
	{
		private static string CompileNodeName = "Compile";
		private static string EmbeddedResourceNodeName = "EmbeddedResource"; 
		private static string IncludeNodeName = "Include";
		private static string LicxFileName = "licenses.licx";
		private static string InvalidFileFormat	= "Unable to recognize the format of this file";
		/// <summary>
		/// This namespace URI is given to the new EmbeddedResource element so that it matches the
		/// project's schema.
		/// </summary>
		private static string Namespace = @"http://schemas.microsoft.com/developer/msbuild/2003";

		public AddLicxToProjectWhidbey()
		{}

		public void ModifyProject(string fileName)
		{
			try
			{
				if(HasWebInfoFileName(fileName))
				{
					return ;
				}
				XmlDocument doc = LoadDocument(fileName);
				// Compile items serve as the format check: a project without any fails, and the
				// first one's parent group receives the licx entry.
				XmlNodeList nodes = doc.GetElementsByTagName(CompileNodeName);
				if(nodes == null || nodes.Count <= 0)
				{
					throw new ProjectException(InvalidFileFormat);
				}
				XmlElement itemElem = nodes[0].ParentNode as XmlElement;

				bool embeddedNodeFound = false;
				// EmbeddedResource items of every ItemGroup are checked, so a licx entry in
				// another ItemGroup is seen too.
				nodes = doc.GetElementsByTagName(EmbeddedResourceNodeName);
				embeddedNodeFound = nodes != null && nodes.Count > 0;
				bool found = false;
				if(embeddedNodeFound)
				{
					foreach(XmlNode node in nodes)
					{
						// The loop stops at the first match; found stays false if no element has a
						// matching Include.
						found = ProcessNode(node);
						if(found)
						{
							break;
						}
					}
				}
				
				bool bChanged = false;
				if(!found)
				{
					CreateNode(doc, itemElem);
					bChanged = true;
				}

				if (AddSyncfusionCore(doc))
					bChanged = true;

				if(bChanged)
				{
					BackupProjectFile(fileName);

					// The document is serialized to a string first, because the text is edited
					// before it replaces the file.
					StringWriter sw = new StringWriter();
					XmlTextWriter xw = new XmlTextWriter(sw);
					xw.Formatting = Formatting.Indented;
					doc.WriteTo(xw);

					// Whidbey writes a redundant xmlns="" attribute everywhere, so
					// remove it first before saving.
					string buf = sw.ToString().Replace(@" xmlns=""""", "");

					using (StreamWriter srw = File.CreateText(fileName))
					{
						srw.Write(buf);
					}
				}
			}
			catch(UnauthorizedAccessException e)
			{
				throw new ProjectException(e.Message, e);
			}
			catch(Exception e)
			{
				throw new ProjectException(e.Message, e);
			}
		}

		/// <summary>
		/// Walks the ItemGroups in order and considers only those whose first child node is a
		/// Reference. The first such group with no element whose Include equals the core string
		/// gets a new Reference with that Include and a Name child, and true is returned. If every
		/// such group already has the entry, or there are none, false is returned.
		/// </summary>
		internal static bool AddSyncfusionCore(XmlDocument doc)
		{
			XmlNodeList nds = doc.GetElementsByTagName("ItemGroup");
			foreach (XmlNode n in nds)
			{
				if (n.ChildNodes.Count > 0 && n.ChildNodes[0].Name=="Reference")
				{
					XmlNode refs = n;
					// first see if Syncfusion.Core exists
					bool exists = false;

					foreach(XmlNode node in refs.ChildNodes)
					{
						// A comment or a child without an Include attribute gives "".
						exists |= node is XmlElement && ((XmlElement)node).GetAttribute("Include") == "Syncfusion.Core";
					}

					if (!exists)
					{
						XmlElement elem = doc.CreateElement("", "Reference", doc.NamespaceURI);
						XmlAttribute attr = doc.CreateAttribute("Include");
						attr.Value = "Syncfusion.Core";
						elem.Attributes.Append(attr);

						XmlElement child1 = doc.CreateElement("Name");
						XmlText txt1 = doc.CreateTextNode("Syncfusion.Core");
						child1.AppendChild(txt1);
						elem.AppendChild(child1);
						refs.AppendChild(elem);
						return true;
					}
				}
			}
			
			return false;
		}

		/// <summary>
		/// The .bak copy is overwritten on each run.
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
		/// The new element is appended last in the ItemGroup that holds the first Compile item.
		/// </summary>
		private void CreateNode(XmlDocument document, XmlElement parent)
		{
			XmlElement element = document.CreateElement(EmbeddedResourceNodeName, Namespace);
			element.SetAttribute(IncludeNodeName, LicxFileName);
			parent.AppendChild(element);
		}

		/// <summary>
		/// Returns true only for an Include equal to licenses.licx ignoring case; a path such as
		/// Sub\licenses.licx does not match.
		/// </summary>
		private bool ProcessNode(XmlNode node)
		{
			XmlAttribute attrib = node.Attributes[IncludeNodeName];
			if(attrib == null)
			{
				return false;
			}
			// the file name must be licenses.licx. There are no related nodes
			// for embedded resource node as it was the case with old projects.
			if(attrib.Value != null && attrib.Value.ToLower() == LicxFileName)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Load throws on a missing or malformed file, and ModifyProject wraps that exception.
		/// </summary>
		private XmlDocument LoadDocument(string fileName)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.Load(fileName);
			return xmlDocument;
		}
	}
}
