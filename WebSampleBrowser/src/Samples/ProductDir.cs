/*
 * Represents one product. It reuses CategoryDir's name and list fields and adds a list of its
 * categories plus four resource URLs. GetUrlDetails fills the URLs from the first ini file in the
 * product folder and may rename the product. CategoryLink later passes these URLs to
 * ChangeResourceUrls and reads IncludeToolTip and DisplayString for its tooltip.
 */
namespace Samples
{    
    using System;
    using System.Collections;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class ProductDir : CategoryDir
    {
        public ArrayList categoryDir;
        string productSiteUrl;
        string brochureUrl;
        string forumsUrl;
        string kbUrl;
        /// <summary>
        /// Defaults to true, so a product shows the no-sample tooltip until a caller sets this to
        /// false.
        /// </summary>
        private bool includeToolTip = true;
        string displayString;

        /// <summary>
        /// Chains to CategoryDir's empty constructor, so both lists are created here; SortNumber
        /// and the other inherited fields keep their defaults.
        /// </summary>
        public ProductDir(string name)
        {
            ProductName = name;
            categoryDir = new ArrayList();
            sampleDir = new ArrayList();
        }

        public string ProductSiteUrl
        {
            get
            {
                return productSiteUrl;
            }
            set
            {
                productSiteUrl = value;
            }
        }

        public string BrochureUrl
        {
            get
            {
                return brochureUrl;
            }
            set
            {
                brochureUrl = value;
            }
        }

        public string ForumsUrl
        {
            get
            {
                return forumsUrl;
            }
            set
            {
                forumsUrl = value;
            }
        }

        public string KbUrl
        {
            get
            {
                return kbUrl;
            }
            set
            {
                kbUrl = value;
            }
        }

        public void GetUrlDetails(DirectoryInfo dir)
        {
            FileInfo[] iniFile = dir.GetFiles("*.ini");
            foreach (FileInfo file in iniFile)
            {
                // Get details from ini file
                StreamReader streamReader = File.OpenText(file.FullName);
                string detail = "";
                while (detail != null)
                {
                    detail = streamReader.ReadLine();
                    if (detail != null)
                    {
                        string details = "";
                        string detailValue = "";
                        // Splits at the first '=' only, so values may contain '='. For example,
                        // "Forums=page?a=b" gives key forums and value page?a=b. A line with no
                        // '=', or one starting with '=', keeps an empty key and matches no case.
                        if (detail.IndexOf('=') > 0)
                        {
                            details = detail.Substring(0, (detail.IndexOf('=')));
                            detailValue = detail.Substring(detail.IndexOf('=') + 1);
                        }

                        switch (details.ToLower())
                        {
                            case "productsite":
                                productSiteUrl = detailValue;
                                break;
                            case "brochure":
                                brochureUrl = detailValue;
                                break;
                            case "forums":
                                forumsUrl = detailValue;
                                break;
                            case "kb":
                                kbUrl = detailValue;
                                break;
                            case "displayname":
                                // DisplayName sets ProductName, not the inherited DisplayName.
                                // That is the value CategoryLink shows as the anchor text and
                                // passes to ChangeResourceUrls.
                                ProductName = detailValue;
                                break;
                        }
                    }
                }
                streamReader.Close();
                // Only the first ini file is read; with none, every URL stays null.
                break;
            }
        }
        
        //This code is used for adding tooltip for this product if no sample exists
        public bool IncludeToolTip
        {
            set
            {
                includeToolTip = value;
            }
            get
            {
                return includeToolTip;
            }
        }
        
        //This code is used for adding tooltips for the product if no sample exists	
        public string DisplayString
        {
            set
            {
                displayString = value;
            }
            get
            {
                return displayString;
            }
        }
    }
}
