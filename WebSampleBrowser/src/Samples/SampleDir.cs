/*
 * Holds one sample folder's settings, reads them from its sample.ini and decides whether the
 * sample is shown. The constructor fixes the base URL, version, mode and display category.
 * GetSampleDetails then fills the name, display name, sort order, flags and additional categories,
 * and sets ExcludeSample last. AdditionalCategorySortNumber stays null until GetSampleDetails
 * runs, so CategoryDir's constructor, which iterates it, needs that call first. SampleLink reads
 * the paths, mode, version and flags to build the anchor, and IsDependentDllsMissing checks each
 * dependent product against WebForm1.productNames.
 */
namespace Samples
{    
    using System;
    using System.Collections;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class SampleDir
    {
        private string sampleDirName;
        private string aspxFileName;
        private string displayName;
        /// <summary>
        /// Compared with productName in SampleLink: when the two are equal, the link path has no
        /// category folder.
        /// </summary>
        private string categoryName;
        private string productName;
        /// <summary>
        /// Stays 0 until GetSampleDetails runs, and is then raised to 1000 if still 0.
        /// </summary>
        private int sortNumber;
        private bool dllExist;
        private bool excludeSample;
        /// <summary>
        /// Category names only, with any ":number" suffix removed; stays null when sample.ini has
        /// no additionalcategoryname key.
        /// </summary>
        private string[] additionalCategories;
        /// <summary>
        /// Holds only the entries that carried a sort number, in raw "category:number" form, which
        /// CategoryDir's constructor splits again.
        /// </summary>
        private ArrayList additionalCategorySortNumber;
        /// <summary>
        /// Raw comma-separated value of the dependentproducts key; null means no dependencies.
        /// </summary>
        private string dependentDlls;
        /// <summary>
        /// Base URL that SampleLink puts in front of every "/samples/..." path.
        /// </summary>
        private string dirPath;
        private string versionNo;
        /// <summary>
        /// SampleLink compares this with "install" to choose between plain links and on-demand
        /// build links.
        /// </summary>
        private string mode;
        /// <summary>
        /// Either "Select ALL" or one of the flag names tested at the end of GetSampleDetails.
        /// </summary>
        private string caterDisplay;
        private bool ajax;
        private bool featuredsample;
        private bool databound;
        private bool programmaticcreation;
        private bool clientfeature;
        /// <summary>
        /// Public field with the same value that the NewItem property reads and writes.
        /// </summary>
        public bool newitem;

        /// <summary>
        /// The mode and the display category are fixed at construction. The display category
        /// decides which samples GetSampleDetails keeps visible.
        /// </summary>
        public SampleDir(string dirPath, string versionNo, string modevalue,string caterDisplay )
        {
            this.dirPath = dirPath;
            this.versionNo = versionNo;
            this.mode = modevalue;
            this.caterDisplay = caterDisplay;
        }

        /// <summary>
        /// SampleLink uses this both as a path segment and in its "1.1" install-mode check.
        /// </summary>
        public string Version
        {
            get
            {
                return this.versionNo;
            }
        }

        public string Mode
        {
            get
            {
                return this.mode;
            }
        }

        public string SampleDirUrl
        {
            get
            {
                return this.dirPath;
            }
        }

        public string DisplayCategory
        {
            get
            {
                return this.caterDisplay;
            }
        }

        public string SampleDirName
        {
            get
            {
                return sampleDirName;
            }
            set
            {
                sampleDirName = value;
            }
        }

        /// <summary>
        /// Null until GetSampleDetails creates a new list, which that method fills in place.
        /// </summary>
        public ArrayList AdditionalCategorySortNumber
        {
            get
            {
                return additionalCategorySortNumber;
            }
            set
            {
                additionalCategorySortNumber = value;
            }
        }

        public string DependentDlls
        {
            get
            {
                return dependentDlls;
            }
            set
            {
                dependentDlls = value;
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

        public bool ExcludeSample
        {
            get
            {
                return excludeSample;
            }
            set
            {
                excludeSample = value;
            }
        }

        public bool AJAX
        {
            get
            {
                return ajax;
            }
            set
            {
                ajax = value;
            }
        }

        public bool NewItem
        {
            get
            {
                return newitem;
            }
            set
            {
                newitem = value;
            }

        }

        public bool FeaturedSample
        {
            get
            {
                return featuredsample;
            }
            set
            {
                featuredsample = value;
            }
        }

        public bool DataBound
        {
            get
            {
                return databound;
            }
            set
            {
                databound = value;
            }
        }

        public bool ProgrammaticCreation
        {
            get
            {
                return programmaticcreation;
            }
            set
            {
                programmaticcreation = value;
            }
        }

        public bool ClientFeature
        {
            get
            {
                return clientfeature;
            }
            set
            {
                clientfeature = value;
            }
        }

        public string CategoryName
        {
            get
            {
                return categoryName;
            }
            set
            {
                categoryName = value;
            }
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

        public bool DllExist
        {
            get
            {
                return dllExist;
            }
            set
            {
                dllExist = value;
            }
        }

        public string[] AdditionalCategories
        {
            get
            {
                return additionalCategories;
            }
            set
            {
                additionalCategories = value;
            }
        }

        public string AspxFileName
        {
            get
            {
                return aspxFileName;
            }
            set
            {
                aspxFileName = value;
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

        /// <summary>
        /// Reads sample.ini, then decides ExcludeSample. Parse errors after some lines keep what
        /// was already read, because the catch is empty.
        /// </summary>
        public void GetSampleDetails(DirectoryInfo dir)
        {
            // A new list on each call keeps repeated calls from adding entries twice. The flags
            // are never reset here, so a flag set by an earlier call stays true.
            additionalCategorySortNumber = new ArrayList();
            string[] sortArray;
            // With no sample.ini the loop body never runs. aspxFileName then stays null without
            // forcing exclusion, sortNumber stays 0, and only the display-category check below can
            // hide the sample.
            FileInfo[] iniFile = dir.GetFiles("sample.ini");
            foreach (FileInfo file in iniFile)
            {
                // Get details from ini file
                StreamReader streamReader = File.OpenText(file.FullName);
                string detail = "";
                // The reader is opened before the try, so a failure to open the file reaches the
                // caller, while parse errors are caught.
                try
                {
                    while (detail != null)
                    {
                        detail = streamReader.ReadLine();
                        if (detail != null)
                        {
                            string[] details = null;
                            // A key without '=' throws on details[1]. The catch then stops parsing
                            // the rest of the file.
                            details = detail.Split('=');
                            // Keys match without regard to case, but spaces are not trimmed, so "
                            // name=..." matches no case. Values are used exactly as written, for
                            // example "name=Default.aspx" sets aspxFileName to "Default.aspx".
                            switch (details[0].ToLower())
                            {
                                case "name":
                                    aspxFileName = details[1];
                                    break;
                                case "displayname":
                                    displayName = details[1];
                                    break;
                                case "sortorder":
                                    // A non-numeric value throws FormatException, and the catch
                                    // below then drops every later line of the file.
                                    sortNumber = Convert.ToInt32(details[1]);
                                    break;
                                case "exclude":
                                    excludeSample = true;
                                    break;
                                case "newitem":
                                    this.newitem = true;
                                    break;
                                case "ajax":
                                    this.ajax = true;
                                    break;
                                case "featured":
                                    this.featuredsample = true;
                                    break;
                                case "databound":
                                    this.databound = true;
                                    break;
                                case "programmaticcreation":
                                    this.programmaticcreation = true;
                                    break;
                                case "clientfeature":
                                    this.clientfeature = true;
                                    break;
                                // The value is a comma list of "category" or
                                // "category:sortnumber". Example: "Grid:5,Chart" gives the
                                // categories Grid and Chart, and stores "Grid:5" for sorting.
                                case "additionalcategoryname":
                                    string[] categories = null;
                                    categories = details[1].Split(',');
                                    // The array has one slot per comma-separated part, including
                                    // empty parts produced by a trailing comma.
                                    additionalCategories = new string[categories.Length];
                                    int i = 0;
                                    foreach (string str in categories)
                                    {
                                        sortArray = null;
                                        sortArray = str.Split(':');
                                        // A part without a colon is named but not added to the
                                        // sort list, so a CategoryDir built for that category
                                        // keeps the sort number 0 left by its constructor.
                                        if (sortArray.Length < 2)
                                        {
                                            additionalCategories[i] = str;
                                        }
                                        else
                                        {
                                            // For "Grid:5:x" the name is "Grid", and the whole
                                            // string is stored, from which CategoryDir later reads
                                            // "5".
                                            additionalCategories[i] = sortArray[0];
                                            // This additional category's sort order is stored as a separate variable so that
                                            // it can be used to sort additional categories of the sample.
                                            AdditionalCategorySortNumber.Add(str);
                                        }
                                        i++;
                                    }
                                    break;
                                case "dependentproducts":
                                    dependentDlls = details[1];
                                    break;
                            }
                        }
                    }
                }
                catch (System.Exception)
                {
                }

                // A missing or zero sortorder sorts last, at 1000.
                if (sortNumber == 0)
                {
                    sortNumber = 1000;
                }
                // A sample with no name key has no page to link to, so it is excluded. Otherwise
                // the display name falls back to the file name before the first dot.
                if (this.aspxFileName != null)
                {
                    if (this.displayName == null)
                    {
                        string[] displayNames = null;
                        displayNames = aspxFileName.Split('.');
                        this.displayName = displayNames[0];
                    }
                }
                else
                {
                    this.excludeSample = true;
                }
                // The close sits after the catch, so the reader is closed whether or not parsing
                // stopped early.
                streamReader.Close();
                break;
            }
            // Unless "Select ALL" is chosen, a sample stays visible only when its flag matches the
            // chosen display category. This overrides the exclude state of samples that are not
            // excluded.
            if (!ExcludeSample && this.DisplayCategory != "Select ALL")
            {
                // For example, with DisplayCategory "AJAX", a sample with the ajax key stays
                // visible and one with only the featured key is hidden. Any display category other
                // than "Select ALL" and these five names hides every sample.
                if (((this.DisplayCategory == "AJAX") && (this.AJAX == true))
                        || ((this.DisplayCategory == "Featured Samples") && (this.FeaturedSample == true))
                        || ((this.DisplayCategory == "DataBound") && (this.DataBound == true))
                        || ((this.DisplayCategory == "ProgrammaticCreation") && (this.ProgrammaticCreation == true))
                        || ((this.DisplayCategory == "ClientFeature") && (this.ClientFeature == true)))
                {
                    this.ExcludeSample = false;
                    return;
                }
                // Reached when no flag matches the chosen category.
                this.ExcludeSample = true;
            }
        }

        // This function returns the sort number of the sample
        public int GetSampleSortNumber()
        {
            return sortNumber;
        }

        // This function returns TRUE if either one of the dependentdlls is missing
        // otherwise FALSE
        public bool IsDependentDllsMissing()
        {
            // Without a dependentproducts key nothing can be missing, so the result is false.
            if (this.DependentDlls != null)
            {
                string[] dependentDllsSet = null;
                // The parts are not trimmed, so "A, B" looks up " B" with its leading space.
                dependentDllsSet = this.DependentDlls.Split(',');
                foreach (string str in dependentDllsSet)
                {
                    // Returns at the first part that IndexOf reports as not found, without
                    // checking the rest.
                    if (WebForm1.productNames.IndexOf(str) < 0)
                        return true;
                }
            }
            return false;
        }
    }
}
