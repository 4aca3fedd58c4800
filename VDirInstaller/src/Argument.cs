/*
 * Turns /name and /name:value command-line switches into a StringDictionary once, in the
 * constructor, then exposes typed views of them with defaults. Every getter recomputes its result
 * from that dictionary on each call. Key lookups ignore case because StringDictionary lowercases
 * its keys.
 */
namespace Syncfusion.Install.Utils
{
	using System;
    using System.Text.RegularExpressions;
    using System.Collections.Specialized;

	public class Argument
	{
        private StringDictionary switches = new StringDictionary();
        /// <summary>
        /// The first colon after the name separates the value, so "/dir:C:\Web" gives name "dir"
        /// and value "C:\Web". A bare "/remove" still matches, and its missing value group stores
        /// an empty string.
        /// </summary>
        private Regex expression = new Regex(@"^/(?<name>\w+)(?::(?<value>.+))?$", RegexOptions.Compiled);

        public Argument(string[] args)
        {
            Parse(args);
        }

        public StringDictionary Args
        {
            get { return switches; }
        }

        public bool IsCreate
        {
            get { return IsArgPresent("dir"); }
        }

        public bool IsDelete
        {
            get { return IsArgPresent("remove"); }
        }

        public string VirtualDirectory
        {
            get { return GetArgValue("vdir"); }
        }

        public string VirtualDirectoryPathToCreate
        {
            get { return GetArgValue("dir"); }
        }

        public string VirtualDirectoryPathToDelete
        {
            get
            {
                string value = string.Empty;

                // A /remove that has a value wins. A bare or absent /remove falls back to /vdir,
                // which is itself empty when absent.
                if (GetArgValue("remove").Length > 0)
                    value = GetArgValue("remove");
                else
                    value = VirtualDirectory;

                return value;
            }
        }

        private bool IsArgPresent(string name)
        {
            string value = switches[name];
            if (value != null)
                return true;
            return false;
        }

        public string GetArgValue(string name)
        {
            string value = switches[name];
            if (value != null)
                return value;
            return string.Empty;
        }

        private void Parse(string[] args)
        {
            foreach (string arg in args)
            {
                Match match = expression.Match(arg);
                // One malformed argument rejects the whole command line. StringDictionary.Add also
                // throws on a repeated switch name, even one that differs only in case.
                if (!match.Success)
                    throw new ArgumentException("Invalid arguments specified: " + arg);
                switches.Add(match.Groups["name"].Value, match.Groups["value"].Value);
            }
        }
            
        public bool Recursive
        {
            get { return IsRecursive("norecurse");}
        }

        private bool IsRecursive(string name)
        {
            // An absent switch reads as null, which is not "", so recursion is on by default. Only
            // a bare /norecurse turns it off, while /norecurse:x reads as on again.
            string value = switches[name];
            if (value != "")
                return true;
            return false;
        }

        public string Filter
        {
            get { return VersionFilter("filter"); }
        }

        private string VersionFilter(string name)
        {
            string value = switches[name];
            if (value != null)
                return value;
            return string.Empty;
        }

        public string StartPath
        {
            get
            {
                string value = "Web";
                if (IsArgPresent("startpath"))
                    value = GetArgValue("startpath");

                return value;
            }
        }

        public string[] DirNames
        {
            get
            {
                string value = "cs,vb";

                if (IsArgPresent("dirnames"))
                    value = GetArgValue("dirnames");

                // Split keeps empty entries, so "/dirnames:cs," yields "cs" and "".
                return value.Split(',');
            }
        }
	}
}
