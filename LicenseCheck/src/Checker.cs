/*
 * Decides whether an unlock key fits a version or licenses a named component, building an
 * UnlockKeyInfo from the key on each public call. Component checks look the name up as a Products
 * member and read its flag in the key's product array. If that fails, they retry a bin name as its
 * src name, then fall back to the static table of products that grant other components. Any
 * exception inside a public method yields false.
 */
using System;
using System.Collections;
using Syncfusion.Core.Licensing;

namespace Syncfusion.Install.Utils
{
 	public class Checker
	{
    
		#region Private Fields

		private static Log log;
        /// <summary>
        /// Maps a product to the lower-case component names its license also grants;
        /// CheckSuperLicense compares these with the lower-cased requested name.
        /// </summary>
        private static Hashtable superProductTable;
        
        #endregion

        #region Constructor
        
        /// <summary>
        /// Runs once before the class is first used, so the table is full before any check reads
        /// it.
        /// </summary>
        static Checker()
        {
            superProductTable = new Hashtable();
            superProductTable[Products.GridBin]   = new string[] { "xlsiobin", "groupingbin", "calculatebin", "schedulebin"};
            superProductTable[Products.GridSrc]   = new string[] { "xlsiosrc", "groupingsrc", "calculatesrc", "sharedsrc", "schedulesrc"};
            superProductTable[Products.ChartSrc] = new string[] { "sharedsrc" };
            superProductTable[Products.ToolsSrc] = new string[] { "sharedsrc" };
            superProductTable[Products.DiagramSrc] = new string[] { "sharedsrc" };
            superProductTable[Products.EditSrc] = new string[] { "sharedsrc" };
            superProductTable[Products.GroupingSrc] = new string[] { "sharedsrc" };
            superProductTable[Products.CalculateSrc] = new string[] { "sharedsrc" };
            superProductTable[Products.PdfBin] = new string[] { "barcodebin" };
            superProductTable[Products.PdfSrc] = new string[] { "barcodesrc", "sharedsrc" };
            superProductTable[Products.XlsIOSrc] = new string[] { "sharedsrc" };
            superProductTable[Products.HtmluiSrc] = new string[] { "sharedsrc" };
            superProductTable[Products.DocIOSrc] = new string[] { "sharedsrc" };
            superProductTable[Products.BarcodeSrc] = new string[] { "sharedsrc" };
        }
        
        #endregion

		#region Public Methods

        public Checker()
        {
        }

		public static void Initialize()
		{
		}

		public static void Close()
		{
		}

        public bool IsKeyValid(string key, string version)
        {
            UnlockKeyInfo infoClass = null;
            bool verified = false;
            // Failures here, such as a version string that cannot be parsed, are caught, so the
            // key counts as invalid.
            try
            {
                infoClass = new UnlockKeyInfo(key, version);

                string test = infoClass.version;
                test = test.Replace("*", "0");
                System.Version v1 = new System.Version(version);
                System.Version v2 = new System.Version(test);
                verified = (v1.Major == v2.Major) && (v1.Minor == v2.Minor) && (v1.Build== v2.Build) && (infoClass.assemblies.GetLength(0) > 0);
            }
            catch (Exception)
            {
            }
            return verified;
        }
        
        public bool IsComponentLicensed(string key, string componentName, string version)
		{
            UnlockKeyInfo infoClass = null;
            bool licenseValid = false;
            try
            {
                infoClass = new UnlockKeyInfo(key, version);
                licenseValid = CheckLicense(infoClass, componentName);
                // A failed bin name is retried as its src name, e.g. "GridBin" becomes "gridsrc";
                // names already containing "src" are not retried.
                if (!licenseValid && componentName.ToLower().IndexOf("src") == -1)
                    licenseValid = CheckLicense(infoClass, componentName.ToLower().Replace("bin", "src"));
            }
            catch (Exception)
            {
            }
            return licenseValid;
        }

		#endregion
		#region Private Methods

        private bool CheckLicense(UnlockKeyInfo info, string componentName)
        {
            return CheckLicense(info, componentName, false);
        }

		/// <summary>
		/// CheckSuperLicense passes noSuperCheck as true, so the two methods do not recurse into
		/// each other.
		/// </summary>
		private bool CheckLicense(UnlockKeyInfo info, string componentName, bool noSuperCheck)
		{
			bool ok = false;
            // Parsing ignores case, so "gridsrc" resolves to Products.GridSrc; an unknown name
            // throws and the public caller's catch returns false.
            object p = Enum.Parse(typeof(Products), componentName, true);
            if (p != null)
			{
                Products product = (Products)p;
				// The enum value indexes the key's product flags; a value past the array end, such
				// as SharedSrc = 100 with a shorter array, is not directly licensed.
				if ((int)product < info.prodArray.GetLength(0))
				{
					ok = info.prodArray[(int)product] == 1 ? true : false;	
				}
				if(!ok && !noSuperCheck)
                   ok = CheckSuperLicense(info, componentName);
			}
			return ok;
		}

        /// <summary>
        /// A component counts as licensed if any directly licensed product in the table lists it;
        /// e.g. a key licensing PdfSrc grants "barcodesrc". Hashtable order cannot change the
        /// result.
        /// </summary>
        private bool CheckSuperLicense(UnlockKeyInfo info, string componentName)
        {
            bool ok = false;
            foreach (Products product in superProductTable.Keys)
            {
                if (CheckLicense(info, product.ToString(), true) == true)
                {
                    string[] components = (string[])superProductTable[product];
                    if (components != null)
                    {
                        foreach (string component in components)
                        {
                            if (component == componentName.ToLower())
                                return true;
                        }
                    }
                }
            }
            return ok;
        }

		#endregion
	}
}
