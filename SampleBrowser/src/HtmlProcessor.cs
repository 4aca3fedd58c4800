/*
 * Builds the HTML shown for a browser page by merging the page's own file with one of three
 * templates. The static constructor loads the sample, product and info templates once, resolving
 * their relative paths against the current directory. It also puts the absolute image and template
 * folders in place of the @path@ and @template_path@ markers. If any template file is missing, the
 * type fails to initialise. LoadHtml then picks a template by page type, inserts it, and rewrites
 * image links and a few markup details.
 */
using System;
using System.IO;
using System.Resources;

namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Summary description for HtmlProcessor.
	/// </summary>
	public class HtmlProcessor
	{
		static HtmlProcessor()
		{
			imagePath = Path.GetFullPath(ImagePath);
			string templatePath = Path.GetFullPath(TemplatePath);

			//read sample template file
			sampleText = ReadFromFile(SampleTextFile);
			sampleText = sampleText.Replace(PathText, imagePath);
			sampleText = sampleText.Replace(TemplatePathText, templatePath);

			//read product template file
			productText = ReadFromFile(ProductTextFile);
			productText = productText.Replace(PathText, imagePath);
			productText = productText.Replace(TemplatePathText, templatePath);

			//read general information template file
			infoText = ReadFromFile(InfoTextFile);
			infoText = infoText.Replace(PathText, imagePath);
			infoText = infoText.Replace(TemplatePathText, templatePath);
		}

		private HtmlProcessor()
		{
		}

		/// <summary>
		/// Load html page based on the content of the file
		/// </summary>
		public static string LoadHtml(string filePath)
		{
			ProductInfoHelper info = new ProductInfoHelper(filePath);
			PageType pageType = info.GetPageType();
			string templateText = string.Empty;
			switch(pageType)
			{
				case PageType.Info:
					templateText = infoText;
					break;
				case PageType.Product:
					templateText = productText;
					break;
				case PageType.Sample:
					templateText = sampleText;
					break;
			}

			string text = ReadFromFile(filePath);
			string htmlTag = "<html>";
			// A file without an <html> tag gets the template prepended. Otherwise the template is
			// inserted after every exact, case-sensitive <html> occurrence.
			if(text.IndexOf(htmlTag) == -1)
			{
				text = templateText + text;
			}
			else
			{
				text = text.Replace(htmlTag, htmlTag + templateText);				
			}
			
			// Runs after the merge, so the template text is rewritten too.
			text = FixupHtml(text, Path.GetDirectoryName(filePath));
			text = text.Replace("@product_name@", info.GetProductName());
			return text;
		}
		#region Static Fields
		public static string HtmlFileNameNotFound = @"..\templates\notfound.htm";
		private static string TemplatePath = @"..\templates";
		private static string ImagePath = @"..\images";
		private static string ProductTextFile = @"..\templates\product.htm";
		private static string SampleTextFile = @"..\templates\sample.htm";
		private static string InfoTextFile = @"..\templates\info.htm";
		private static string PathText = "@path@";
		private static string TemplatePathText = "@template_path@";
		#endregion
		#region Private Methods
		private static string FixupHtml(string text, string imagePath)
		{
			// For a page in C:\s\Demo, src="images/a.gif" becomes src="C:\s\Demo/images/a.gif".
			imagePath = string.Format(@"src=""{0}/images/",imagePath);
			text = text.Replace(@"src=""images/", imagePath);
			text = text.Replace(@"<code>","");
			text = text.Replace(@"</code>","");
			// Tabs become four spaces, and numeric curly-quote entities become their named forms.
			text = text.Replace("\t", "    ");
			text = text.Replace("&#8217;","&rsquo;");
			text = text.Replace("&#8216;","&lsquo;");
			text = text.Replace("&#8220;","&ldquo;");
			text = text.Replace("&#8221;","&rdquo;");
			text = text.Replace("align=\"center\"","");
			return text;
		}
		private static string ReadFromFile(string path)
		{
			string content = string.Empty;
			// Throws if the file is missing; StreamReader detects the encoding and falls back to
			// UTF-8.
			using (StreamReader reader = new StreamReader(path))
			{
				// Read the stream to a string
				content = reader.ReadToEnd();
				reader.Close();
			}
			return content;
		}
		#endregion		
		#region Static Variables
		private static string sampleText;
		private static string productText;
		private static string infoText;
		private static string imagePath;
		#endregion
	}
}
