/*
 * Applies one case-insensitive regular-expression substitution to each file named in a
 * semicolon-separated list file. ReplaceInList reads the list, joins each entry to a base folder
 * and passes it to ReplaceInFile. ReplaceInFile reads the whole file, replaces the first match
 * only and writes the result back over the same path. The regex and the replacement text are set
 * once per instance by the constructor.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;

namespace ReplaceTool
{
    public class Replacer
    {

        string toReplace;
        string replaceWith;
        Regex regex;

        public Replacer(string toReplace, string replaceWith)
        {
            this.toReplace = toReplace;
            this.replaceWith = replaceWith;
            // toReplace is used as a regex pattern, not as literal text, so characters such as .
            // or ( keep their regex meaning.
            this.regex = new Regex(toReplace, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        }

        public void ReplaceInFile(string filePath)
        {
            if (File.Exists(filePath) == false)
                return;

            System.Console.WriteLine(filePath);

            string file = string.Empty;
            file = ReadFile(filePath);
            
            // An empty file is skipped and never rewritten.
            if (file != string.Empty)
            {
                file = DoReplace(file);
                WriteFile(filePath, file);
            }
        }

        public void ReplaceInList(string iniFilePath, string basePath)
        {
            // If the list file or the base folder is missing, the method returns without
            // processing any file or printing anything.
            if (File.Exists(iniFilePath) == false)
                return;

            if (Directory.Exists(basePath) == false)
                return;

            string[] files = ReadIniFile(iniFilePath);
            string nextPath;

            foreach (string filePath in files)
            {
                // Only entries that are completely empty are skipped. For example, "a.txt; b.txt;"
                // splits into "a.txt", " b.txt" and "". The last entry is skipped and the second
                // is trimmed to "b.txt". An entry made only of spaces becomes basePath plus a
                // backslash, which File.Exists rejects.
                if (filePath.Length == 0)
                    continue;

                nextPath = string.Format("{0}\\{1}", basePath, filePath.Trim() );
                this.ReplaceInFile(nextPath);

            }
            
        }

        private static string[] ReadIniFile(string iniFilePath)
        {
            return ReadFile(iniFilePath).Split(';');
        }

        private string DoReplace(string text)
        {
            // A count of 1 replaces only the first match in the text, and replaceWith may use
            // substitutions such as $1 for captured groups.
            return regex.Replace(text, replaceWith, 1);
        }

        private static void WriteFile(string filePath, string text)
        {
            // Passing false overwrites the existing file instead of appending to it.
            using (StreamWriter writer = new StreamWriter(filePath, false))
            {
                writer.Write(text);
                writer.Close();
            }
        }

        private static string ReadFile(string filePath)
        {
            string text;
            using (StreamReader reader = new StreamReader(filePath))
            {
                text = reader.ReadToEnd();
                reader.Close();
            }
            return text;
        }
    }
}
