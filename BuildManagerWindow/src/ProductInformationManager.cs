/*
 * Finds which products have source installed, grouped under base, windows and web folders of a
 * root path. The constructor scans every type folder once and stores sorted, lower-case product
 * names per type. It also stores a combined list in display case with an "All" entry, or a single
 * "None" entry when no type yields products. Lookups lower-case the query and binary-search the
 * matching sorted type array. The folders are not rescanned after construction.
 */
using System;
using System.Collections;
using System.IO;
namespace Syncfusion.Install.Utils 
{
	public class ProductInformationManager
	{
		private string rootPath;
		private string[] allSrcProducts = null;
		private string[] baseSrcProducts = null;
		private string[] windowsSrcProducts = null;
		private string[] webSrcProducts = null;

		public ProductInformationManager(string rootPath)
		{
            this.rootPath = rootPath;
            GatherSrcProducts();
		}

        public string[] AllSrcProducts
        {
            get
            {
                return allSrcProducts;
            }
        }

        /// <summary>
        /// Only "base", "windows" and "web" are recognised, in any case. Any other type returns
        /// false. For example, ("Button", "Windows") searches the windows list for "button".
        /// </summary>
        public bool IsProductSrcAvailable(string name, string type)
        {
            name = name.ToLower();
            type = type.ToLower();

            if (type == "base")
            {
                return LookupProduct(baseSrcProducts, name);
            }
            else if (type == "windows")
            {
                return LookupProduct(windowsSrcProducts, name);
            }
            else if (type == "web")
            {
                return LookupProduct(webSrcProducts, name);
            }

            return false;
        }

        private bool LookupProduct(Array products, string name)
        {
            if (products == null)
            {
                return false;
            }

            // Correct only because GatherSrcProducts sorts every type array before any lookup
            // runs.
            return Array.BinarySearch(products, name) >= 0;
        }
        private void GatherSrcProducts()
        {
            baseSrcProducts = GatherSrcProductsByType("base");
            windowsSrcProducts = GatherSrcProductsByType("windows");
            webSrcProducts = GatherSrcProductsByType("web");

            // Built before the per-type arrays are sorted. Its order comes from the final sort
            // below.
            allSrcProducts = GatherUniqueNames();

            if (baseSrcProducts != null)
            {
                Array.Sort(baseSrcProducts);
            }
            if (windowsSrcProducts != null)
            {
                Array.Sort(windowsSrcProducts);
            }
            if (webSrcProducts != null)
            {
                Array.Sort(webSrcProducts);
            }

            if (allSrcProducts != null)
            {
                Array.Sort(allSrcProducts);
            }
        }

        /// <summary>
        /// A Hashtable keyed by display-cased name merges duplicates across types. For example,
        /// "grid" under both base and windows yields a single "Grid". The stored values are
        /// ignored.
        /// </summary>
        private string[] GatherUniqueNames()
        {
            if (baseSrcProducts == null && windowsSrcProducts == null && webSrcProducts == null)
            {
                return new string[] { "None" };
            }

            Hashtable names = new Hashtable();
            string[][] productArrays = new string[][] { baseSrcProducts, windowsSrcProducts, webSrcProducts };
            foreach(var products in productArrays)
            {
                if (products != null)
                {
                    foreach(var name in products)
                    {
                        names[CaseForDisplay(name)] = "dummy key";
                    }
                }
            }

            if (names.Keys.Count != 0)
            {
                // Added after the merge so it appears exactly once. The caller's sort places it
                // among the product names.
                names["All"] = "dummy";
                string[] packedArray = new string[names.Keys.Count];
                names.Keys.CopyTo(packedArray, 0);

                return packedArray;
            }
            else
            {
                return new string[0];
            }
        }


        /// <summary>
        /// This assumes that the source is stored in a subfolder named "src" and that the parent
        /// folder's name is the product name transformed by the type suffix. For example, a winform
        /// product might be stored in path "c:\data\windows\button.windows\src\button.cs"
        /// </summary>
		private string[] GatherSrcProductsByType(string type)
		{
			// Returns null, not an empty array, when the type folder is missing or contains no
			// qualifying product folders.
			string typePath = $"{rootPath}\\{type}";
			if (!Directory.Exists(typePath))
			{
				return null;
			}

			string[] typeDirs = Directory.GetDirectories(typePath);

			ArrayList products = new ArrayList();
            foreach(var directory in typeDirs)
            {
                string srcPath = $"{directory}\\src";
                // Only subfolders that contain a src folder count as products.
                if (Directory.Exists(srcPath))
                {
                    // A product folder whose name contains "legacy" is skipped; the root path
                    // above it is not looked at.
                    if (Path.GetFileName(directory).ToLower().IndexOf("legacy") == -1)
                    {
                        products.Add(GetProductNameFromPath(directory, type));
                    }
                }
            }

			if (products.Count == 0)
			{
				return null;
			}

			return (string[])products.ToArray(typeof(string));
        }

        /// <summary>
        /// For example, "C:\x\windows\Button.Windows" with type "windows" yields "button". Replace
        /// removes every occurrence of ".windows" in the folder name, not only a trailing one.
        /// </summary>
        private string GetProductNameFromPath(string path, string type)
        {
            path = path.ToLower();
            type = type.ToLower();
            string folder = Path.GetFileName(path);
            return folder.Replace("." + type, "");
        }

        /// <summary>
        /// Upper-cases the first character and each character after a dot, leaving the rest
        /// unchanged. For example, "grid.grouping" becomes "Grid.Grouping".
        /// </summary>
        private string CaseForDisplay(string name)
		{
            char[] chars = name.ToCharArray();
            for (int i = 0; i < chars.GetLength(0); i++)
            {
                if (i == 0 || chars[i-1] == '.')
                {
                    string upper = new string(chars[i], 1).ToUpper();
                    chars[i] = upper.ToCharArray()[0];
                }
            }
            return new string(chars);
        }
    }
}
