/*
 * Holds one category of samples: its name, owning product, sort position, exclude and new flags,
 * display name, and the SampleDir objects in sampleDir. The main constructor takes a starting sort
 * number from a sample's additional-category entries. GetIniDetails then reads the category
 * folder's ini file. Because GetIniDetails first resets the sort number to 1000, calling it after
 * the constructor replaces the constructor's value. ProductDir derives from this class and uses
 * the empty constructor.
 */
namespace Samples
{    
    using System;
    using System.Collections;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class CategoryDir
    {
        string categoryDirName;
        /// <summary>
        /// Public list that callers fill with SampleDir items; CategoryDirPanel sorts it in place
        /// and renders one row per entry.
        /// </summary>
        public ArrayList sampleDir;
        int sortNumber;
        bool exclude;
        string productName;
        string displayName;
        bool newCategory;
        int noOfSamples;

        /// <summary>
        /// Copies the sort number from the sample's additional-category entries of the form
        /// "name:number". An entry whose name is this category matches, and the last match wins.
        /// </summary>
        public CategoryDir(string name, SampleDir s, string pName)
        {
            categoryDirName = name;
            productName = pName;
            noOfSamples = 0;
            exclude = false;
            sampleDir = new ArrayList();

            string[] sortArray;
            foreach (string sortEntry in s.AdditionalCategorySortNumber)// Checks for the category's additional sort number in the sample.ini        
            {
                // An entry without a colon splits to one element. If that element equals the
                // category name, sortArray[1] throws IndexOutOfRangeException out of the
                // constructor. A non-numeric number makes Convert.ToInt32 throw FormatException.
                // With no match, sortNumber stays 0.
                if (sortEntry.Split(':')[0] == categoryDirName)            //File in each sample.
                {
                    sortArray = null;
                    sortArray = sortEntry.Split(':');
                    sortNumber = Convert.ToInt32(sortArray[1]);
                }
            }
        }

        /// <summary>
        /// Leaves every field at its default, including a null sampleDir; ProductDir's constructor
        /// creates its own lists.
        /// </summary>
        public CategoryDir()
        {
        }


        public string ProductName
        {
            get
            {
                return productName;
            }
            set
            {
                productName = value;
            }
        }

        public string CategoryDirName
        {
            get
            {
                return categoryDirName;
            }
            set
            {
                categoryDirName = value;
            }
        }

        public int SortNumber
        {
            get
            {
                return sortNumber;
            }
            set
            {
                sortNumber = value;
            }
        }

        public bool Exclude
        {
            get
            {
                return exclude;
            }
            set
            {
                exclude = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return displayName;
            }
            set
            {
                displayName = value;
            }
        }

        public int NoOfSamples
        {
            get
            {
                return noOfSamples;
            }
            set
            {
                noOfSamples = value;
            }
        }

        public bool NewCategory
        {
            get
            {
                return newCategory;
            }
            set
            {
                newCategory = value;
            }
        }

        public void GetIniDetails(DirectoryInfo dir)
        {
            // This is the value kept when no ini file exists or no SortOrder line is read.
            sortNumber = 1000;
            StreamReader streamReader = null;
            try
            {
                FileInfo[] iniFile = dir.GetFiles("*.ini");
                foreach (FileInfo file in iniFile)
                {
                    // Get details from ini file
                    streamReader = File.OpenText(file.FullName);
                    string detail = "";
                    while (detail != null)
                    {
                        detail = streamReader.ReadLine();
                        if (detail != null)
                        {
                            string[] details = null;
                            // Keys are matched case-insensitively, and a value is the text between
                            // the first and second '=', so "DisplayName=A=B" gives "A". Exclude
                            // and NewItem set their flags on the key alone, whatever value
                            // follows, and nothing here sets them back to false.
                            details = detail.Split('=');
                            switch (details[0].ToLower())
                            {
                                case "sortorder":
                                    sortNumber = Convert.ToInt32(details[1]);
                                    break;
                                case "exclude":
                                    exclude = true;
                                    break;
                                case "displayname":
                                    displayName= details[1].ToString();
                                    break;
                                case "newitem":
                                    newCategory = true;
                                    break;
                            }
                        }
                    }
                    streamReader.Close();
                    // Only the first ini file found is read.
                    break;
                }
            }
            catch
            {
                // A bad SortOrder number, or a SortOrder or DisplayName line without '=', ends up
                // here. The remaining lines are skipped, the reader is closed and values set so
                // far are kept.
                if (streamReader != null)
                    streamReader.Close();
            }
        }

        // This function returns the sort number of the category to sort the samples categorywise
        public int GetSortNumber()
        {
            // Returns the same field as the SortNumber property.
            return sortNumber;
        }
    }
}
