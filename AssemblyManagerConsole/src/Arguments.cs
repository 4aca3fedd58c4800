/*
 * Parses command-line arguments of the form /name or /name:value into a case-insensitive
 * dictionary and exposes typed views of it. The constructor runs Parse once, and each property
 * then looks up its key on demand. Flag properties report presence, and value properties return
 * the text after the colon or an empty string when absent. Config and Assemblies convert that text
 * to enum values and turn any failure into an ArgumentException naming the option.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Syncfusion.Install.Utils
{
    public class Arguments
    {
        public Arguments(string[] args)
        {
            this.Parse(args);
        }

        /// <summary>
        /// Raw name-to-value map; options given without a value map to an empty string, not null.
        /// </summary>
        public StringDictionary Args {
            get { return sd_; }
        }

        public bool Silent
        {
            get { return IsArgPresent("silent"); }
        }

        public bool Install
        {
            get { return IsArgPresent("install"); }
        }

        public bool HasConfig
        {
            get { return IsArgPresent("config"); }
        }

        public bool HasAssembly
        {
            get { return IsArgPresent("assembly"); }
        }

        public ConfigType Config
        {
            get
            {
                ConfigType value = ConfigType.Default;

                try
                {
                    // A missing /config yields an empty string, which Enum.Parse rejects, so this
                    // getter throws unless the option is present; Main checks HasConfig first.
                    string configName = this.GetArgValue("config").Trim();
                    // Matching ignores case, and as with any Enum.Parse, numeric text is accepted
                    // as well as names.
                    value = (ConfigType)Enum.Parse(typeof(ConfigType), configName, true);
                }
                catch (Exception)
                {
                    // if conversion fails then throw an exception
                    throw new ArgumentException("Invalid configuration", "config");
                }

                return value;
            }
        }

        public AssemblyType Assemblies
        {
            get
            {
                AssemblyType value = AssemblyType.All;

                try
                {
                    // Same rules as Config: an absent or unparsable value ends in
                    // ArgumentException, so Main reads this only after HasAssembly.
                    string assemblyTypeName = this.GetArgValue("assembly").Trim();
                    value = (AssemblyType)Enum.Parse(typeof(AssemblyType), assemblyTypeName, true);
                }
                catch (Exception)
                {
                    // if conversion fails then throw an exception
                    throw new ArgumentException("Invalid Assembly Type", "assembly");
                }
                
                return value;
            }
        }

        public bool Remove
        {
            get { return IsArgPresent("remove"); }
        }

        public bool RemoveAll
        {
            get { return IsArgPresent("removeall"); }
        }


        public string Version
        {
            get { return GetArgValue("version"); }
        }

        /// <summary>
        /// Presence test only: /silent is stored with an empty value yet still counts, because only
        /// a null lookup means absent.
        /// </summary>
        private bool IsArgPresent(string name)
        {
            if (sd_[name] != null)
            {
                return true;
            }

            return false;
        }

        private string GetArgValue(string name)
        {
            string value = sd_[name];
            if (value != null)
            {
                return value;
            }

            return string.Empty;
        }

        private void Parse(string[] args)
        {
            foreach (string arg in args)
            {
                // Example: /version:2.0 gives name version and value 2.0; /config:a:b keeps a:b
                // whole because the value takes everything after the first colon; -install or a
                // bare word fails to match.
                Match match = expression_.Match(arg);
                if (!match.Success)
                {
                    throw new ArgumentException("Invalid arguments specified: " + arg);
                }

                // StringDictionary lowercases keys, so /Install and /install are the same option,
                // and repeating an option makes Add throw an ArgumentException.
                sd_.Add(match.Groups["name"].Value, match.Groups["value"].Value);
            }
        }

        StringDictionary sd_ = new StringDictionary();
        Regex expression_ = new Regex("^/(?<name>\\w+)(?::(?<value>.+))?$", RegexOptions.Compiled);
    }
}
