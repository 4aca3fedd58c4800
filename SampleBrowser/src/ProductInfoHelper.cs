/*
 * Derives facts about a sample-browser page from the folder that holds its file. The page type,
 * the sample and product names, and the expected locations of solutions, build output and
 * executables all come from that folder and from fixed names on SampleInfo. Nothing is cached, so
 * each call reads the file system again.
 */
using System;
using System.IO;

namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Summary description for ProductInfoHelper.
	/// </summary>
	public class ProductInfoHelper
	{
		private string path;

		public ProductInfoHelper(string path)
		{
			// Only the folder is kept; the file name is dropped.
			this.path = Path.GetDirectoryName(path);
		}

		public PageType GetPageType()
		{
			// The checks run in order. A sample subfolder makes this a sample page even inside a
			// product folder; otherwise a recognised product folder in the path makes it a product
			// page.
			if(Directory.Exists(GetSampleFolderPath()))
			{
				return PageType.Sample; 
			}
			else if(this.GetProductName() != string.Empty)
			{
				return PageType.Product;
			}
			else
			{
				return PageType.Info;
			}
		}

		public string GetSampleFolderPath()
		{
			return string.Format(@"{0}\{1}", path, SampleInfo.SampleFolderName);
		}

		public string GetSampleName()
		{
			string sampleName = this.GetNameFromIniFile();
			// Falls back to the folder's own name when sample.ini is missing or has no name entry.
			if(sampleName == string.Empty)
			{
				DirectoryInfo info = new DirectoryInfo(path);
				sampleName = info.Name;
			}

			return sampleName;
		}

		public string GetSolutionName(string folderPath, string studioVersionDescriptor)
		{
			// Throws if the folder does not exist. If several files match, the last one
			// listed wins; if none match, the result is null.
			string[] files = Directory.GetFiles(folderPath);
			string solutionName = null;
			foreach (string file in files)
			{
				if (file.EndsWith(studioVersionDescriptor + ".sln"))
				{
					solutionName = Path.GetFileNameWithoutExtension(file);
				}        
			}

			return solutionName;
		}

		private string GetNameFromIniFile()
		{
			string sampleName = string.Empty;
			string iniFilePath = string.Format(@"{0}\{1}", path, "sample.ini");
			if(File.Exists(iniFilePath))
			{
				IniFileParser parser = new IniFileParser(iniFilePath);
				if(parser.HasPropertyValue("name"))
				{
					sampleName = parser.GetPropertyValue("name");
				}
			}

			return sampleName;
		}

		public string GetVBSampleFolderPath()
		{
			return string.Format(@"{0}\{1}", path, SampleInfo.VBSampleFolderName);
		}

		public string GetSampleBinPath()
		{
			return string.Format(@"{0}\bin", this.GetSampleFolderPath());
		}

		public string GetVBSampleBinPath()
		{
			return string.Format(@"{0}\bin", this.GetVBSampleFolderPath());
		}

		public string GetSampleOutputPath()
		{
			return string.Format(@"{0}\bin\release", this.GetSampleFolderPath());
		}

		public string GetVBSampleOutputPath()
		{
			return string.Format(@"{0}\bin\release", this.GetVBSampleFolderPath());
		}
		
		public string GetSampleExePath()
		{
			string outputDir = this.GetSampleOutputPath();
			string binDir = this.GetSampleBinPath();
			// The release folder is preferred, and bin is searched only when the release folder
			// does not exist. The first file that Directory.GetFiles lists is returned, and that
			// API does not guarantee an order.
			if(Directory.Exists(outputDir))
			{
				string[] files = Directory.GetFiles(outputDir, "*.exe");
				if(files != null && files.GetLength(0) > 0)
				{
					return files[0];
				}
			}
			else if(Directory.Exists(binDir))
			{
				string[] files = Directory.GetFiles(binDir, "*.exe");
				if(files != null && files.GetLength(0) > 0)
				{
					return files[0];
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Locate the exe in the VB directory
		/// </summary>
		public string GetVBSampleExePath()
		{
			// Same search as GetSampleExePath, run on the VB sample folder.
			string outputDir = this.GetVBSampleOutputPath();
			string binDir = this.GetVBSampleBinPath();
			if(Directory.Exists(outputDir))
			{
				string[] files = Directory.GetFiles(outputDir, "*.exe");
				if(files != null && files.GetLength(0) > 0)
				{
					return files[0];
				}
			}
			else if(Directory.Exists(binDir))
			{
				string[] files = Directory.GetFiles(binDir, "*.exe");
				if(files != null && files.GetLength(0) > 0)
				{
					return files[0];
				}
			}

			return string.Empty;
		}

		public string GetSampleSolutionPath(string studioVersionDescriptor)
		{
			// For sample name Demo and descriptor _2005 this first tries Demo_2005.sln, and
			// otherwise uses any solution whose name ends with the descriptor. The returned path
			// is not checked to exist.
			string solutionPath = string.Format(@"{0}\{1}{2}.sln",
				this.GetSampleFolderPath(), this.GetSampleName(), studioVersionDescriptor);

			if (!File.Exists(solutionPath))
				solutionPath = string.Format(@"{0}\{1}.sln", this.GetSampleFolderPath(), this.GetSolutionName(this.GetSampleFolderPath(), studioVersionDescriptor));

			return solutionPath;
		}

		public string GetVBSampleSolutionPath(string studioVersionDescriptor)
		{
			string solutionPath = string.Format(@"{0}\{1}{2}.sln",
				this.GetVBSampleFolderPath(), this.GetSampleName(), studioVersionDescriptor);

			if (!File.Exists(solutionPath))
				solutionPath = string.Format(@"{0}\{1}.sln", this.GetVBSampleFolderPath(), this.GetSolutionName(this.GetVBSampleFolderPath(), studioVersionDescriptor));

			return solutionPath;
		}

		public string GetProductName()
		{
			// Segments are tried from the root down, so the outermost matching folder wins. Each
			// is compared without case against the product name plus .windows.
			string[] pathArray = this.path.Split('\\', '/');
			foreach(string segment in pathArray)
			{
				foreach(string product in SampleInfo.Products)
				{
					string productFolderName = string.Format(@"{0}.windows", product.ToLower());
					if(segment.ToLower() == productFolderName)
					{
						// A product named X.Grouping, found in a folder x.grouping.windows, is
						// reported as X.
						if(product.IndexOf(@".Grouping") != -1)
						{
							return product.Replace(@".Grouping","");
						}
						else
						{
							return product;
						}
					}				
				}
			}
			
			return string.Empty;
		}
	}
}
