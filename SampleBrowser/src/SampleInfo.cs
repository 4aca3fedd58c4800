using System.Collections;
using System.Configuration;
using System.IO;
using System;


namespace Syncfusion.Install.Utils
{
    /// <summary>
    /// This class would be used by all the classes. For management purpose, Heloer class constants, variables and
    /// member functions could be arranged into this class.
    /// </summary>
    public class SampleInfo
    {

        #region SampleInfo Class - Member Variables and Constants
        /// <summary>
        /// File name of the sample. It would index html file to display sample details on the left panel.
        /// </summary>
        public static string HtmlFileName = "sample.htm";
        /// <summary>
        /// This array contains list of products which are supported by this samples browser. Samples for these products 
        /// would only be considered by the application.
        /// </summary>
        public static string[] Products= {"Grid","Grid.Grouping", "Tools", "Edit", "Grouping", "Calculate", "Diagram", "Chart","PDF", "XlsIO", "HTMLUI", "DocIO","Shared"};
        /// <summary>
        /// List of products whose samples should not be shown to the users by Samples Browser (by default).
        /// These items will be ignored through any workflow of the application and they will never be shown.
        /// </summary>
        public static string[] excludeFolders = null;

        /// <summary>
        /// Gets the full path of the samples folder read from the application settings.
        /// </summary>
        public static string SamplesPath
        {	
            get        
            {
                String sampPath = System.Configuration.ConfigurationSettings.AppSettings.Get("SamplesPath");
                // GetFullPath resolves a relative setting against the current directory, so the
                // result depends on where the program starts.
                return Path.GetFullPath(sampPath);
            }
        }

        /// <summary>
        /// The excludeFolders field is never set here, so each read parses the "ExcludeFolders"
        /// section again; "a,b" gives {"a","b"} with spaces kept.
        /// </summary>
        public static string[] ExcludeFolders
        {
            get
            {
				if(excludeFolders!=null)
					return excludeFolders;
				else
				{
					// A missing section or "value" key gives null and throws here.
					IDictionary excludeFoldersSection = (IDictionary)ConfigurationSettings.GetConfig("ExcludeFolders");
					string excludeFoldersList = (string)excludeFoldersSection["value"];
					return excludeFoldersList.Split(new Char[] {','} );
				}
            
            }
        }
 

        /// <summary>
        /// Text of the root folder node in the samples tree.
        /// </summary>
        public static string RootFolderText	= "Essential Studio Samples";
        /// <summary>
        /// Samples folder would contain executable sample files
        /// </summary>
        public static string SampleFolderName = "cs";
        public static string VBSampleFolderName = "vb";
       
        /// <summary>
        /// Application name, which would be displayed on the title bar of the form
        /// </summary>
        public static string ApplicationName = "Syncfusion Essential Studio Sample Browser";
        
        #endregion


        /// <summary>
        /// Maps a folder or product name to an index in imgListMain. Matching ignores outer spaces
        /// but is case sensitive, so "Xlsio samples" differs from "XlsIO samples"; unknown names
        /// get 0.
        /// </summary>
        public static int ImageIndex(String name)
        {
            switch (name.Trim())
            {
                case "All Products":
                    return 2;
                case "Tools samples":

                    return 3;
                case "Grid.Grouping samples":

                    // Grid and Grid.Grouping use the same icon.
                    return 4;
                case "Grid samples":

                    return 4;
                case "Chart samples":
                    
                    return 5;
                case "Diagram samples":
                    
                    return 6;
                case "Edit samples":
                   
                    return 7;
                case "Grouping samples":
                   
                    return 8;
                case "Xlsio samples":
                    
                    return 9;
                case "Calculate samples":
                    
                    return 10;
                case "Pdf samples":
                   
                    return 11;
                case "Htmlui samples":
                   
                    return 12;
                case "Docio samples":
                   
                    return 13;
                case "Shared samples":
                    // Shared samples use the same icon as All Products.
                    return 2;
                default:

                    return 0;

            }



        }

  
    }
}
