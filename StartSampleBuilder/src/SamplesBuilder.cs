/*
 * Runs a build service that watches the BuildJobs folder under the program's base directory for
 * new .ini job files. ProcessNewJobs keeps the process alive while the watcher's handler reads
 * each job, starts one external build of the path it names, and waits for that build to finish.
 * The exit code is then written to a matching .txt file in BuildOutput. The job name and the exit
 * code pass between methods through shared fields, so a job has to finish before the next one
 * starts. A file whose name contains "terminate" ends the wait loop.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.Win32;

namespace _11SamplesBuilder
{
    class SamplesBuilder
    {
        private string pathName;
        private string iniFileName;
        /// <summary>
        /// Exit code of the last build; BuildSample sets it and CreateOutputFile reads it.
        /// </summary>
        private int status;
        /// <summary>
        /// Set by the handler on a terminate file; the wait loop in ProcessNewJobs polls it.
        /// </summary>
        private bool exit;
        
        public SamplesBuilder()
        {
            // Base directory that holds both the BuildJobs and BuildOutput folders.
            pathName =  AppDomain.CurrentDomain.BaseDirectory.ToString();
            exit = false;
        }
        public void BuildSample(string entry)
        {
            ProcessStartInfo VS = new ProcessStartInfo();
            VS.FileName = GetVS11Path();

            VS.ErrorDialog = true;
            // entry is already wrapped in quotes by OnChanged, so a path with spaces stays one
            // argument.
            VS.Arguments =  entry + " /build release /out result.log" ;
            Process proc = Process.Start(VS);
            // Waiting here ensures status holds the real exit code before CreateOutputFile writes
            // it.
            proc.WaitForExit();
            status = proc.ExitCode;
            proc.Close();

            CreateOutputFile();
        }
        public void ProcessNewJobs()
        {
            FileSystemWatcher watcher = new FileSystemWatcher();
            watcher.Path = Path.Combine(pathName, "BuildJobs");

            // Only watch ini files.
            watcher.Filter = "*.ini";

            // Add event handlers.
            watcher.Created += new FileSystemEventHandler(OnChanged);
            // No events are raised until this is set; only files created after this point are
            // seen.
            watcher.EnableRaisingEvents = true;
           

            while (exit == false)
            {
                // Keeps the method from returning, which keeps the watcher alive; a terminate job
                // stops it within about a second.
                Thread.Sleep(1000);
                Console.WriteLine("");
            }

        }
        // Define the event handlers. Mono raises them on several threads at once: one job at a
        // time, since the job is kept in fields.
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnChanged(object source, FileSystemEventArgs e)
        {
            iniFileName = e.Name;
            string pathToProcess = e.FullPath;
            
            // Any job name containing "terminate" shuts down instead of building.
            if (iniFileName.IndexOf("terminate") < 0)
            {
                int waits = 0;
                StreamReader findPath = null;
                while (true)
                {
                    try
                    {
                        FileInfo f = new FileInfo(pathToProcess);
                        findPath = File.OpenText(f.FullName);
                        string text = "";

                        while (text != null)
                        {
                            text = findPath.ReadLine();
                            if ((text != null) && (text != ""))
                            {
                                string[] parts = null;
                                parts = text.Split(new char[] { '=' });

                                // Only the text after the first '=' is used, with all quotes
                                // removed and then added back around it, e.g. path="x y.sln"
                                // becomes "x y.sln" in quotes.
                                string entry = "\"" + parts[1].Replace("\"", "") + "\"";
                                Console.WriteLine(entry);

                                BuildSample(entry);
                                // Only the first non-empty line of a job is built.
                                break;

                            }
                        }
                        findPath.Close();
                        // the job file may be seen before its writer has written it: wait up to 5 s for it
                        if (text == null && ++waits < 50) { Thread.Sleep(100); continue; }
                        Console.WriteLine("finished");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Exception catched while fetching the file path");
                        if (findPath != null) findPath.Close();
                        // only a job file not yet readable is tried again, for up to 5 s; a bad line or build start is given up
                        if (ex is IOException && ++waits < 50) { Thread.Sleep(100); continue; }
                    }
                    break;
                }
            }
            else
            {
                exit = true;
                // The delete is retried with no pause until it succeeds, since the file may still
                // be held open by its writer.
                while (true)
                {
                    try
                    {
                        File.Delete(pathToProcess);
                        Console.WriteLine(pathToProcess);
                    }
                    catch
                    {
                         continue;
                    }
                    break;
                }
            }

              
         }

        public void CreateOutputFile()
        {
            try
            {
                // A job named job1.ini gives BuildOutput\job1.txt holding a line such as result=0.
                string resultFile = iniFileName.Replace(".ini", ".txt");
                StreamWriter outputFile = new StreamWriter(Path.Combine(pathName, "BuildOutput", resultFile));
                outputFile.WriteLine("result=" + status);
                outputFile.Close();
            }
            catch { Console.WriteLine("Exception catched while creating output file"); }


        }
        internal static string GetVS11Path()
        {
            string installPath = string.Empty;
            try
            {
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\7.1");
                // If the key is missing, regKey is null and the exception is caught, so the method
                // returns an empty string.
                installPath = (string)regKey.GetValue("InstallDir");

                // A trailing backslash is added so that appending devenv.exe forms a path inside
                // that folder.
                if (!installPath.EndsWith(@"\"))
                {
                    installPath += @"\";
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }

           
            return string.Format(@"{0}devenv.exe", installPath);

                
        }
    }
}
