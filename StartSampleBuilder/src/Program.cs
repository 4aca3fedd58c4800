using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace _11SamplesBuilder
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Process p = RunningInstance();
            if (p != null)
            {
                Console.WriteLine("instance existing");
                return;
            }
            SamplesBuilder builder = new SamplesBuilder();
            builder.ProcessNewJobs();
        }
        public static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);

            //Loop through the running processes in with the same name 
            foreach (Process process in processes)
            {
                //Ignore the current process 
                if (process.Id != current.Id)
                {
                    //Make sure that the process is running from the exe file.
                    if (System.Reflection.Assembly.GetExecutingAssembly().Location.Replace("/", "\\")
                           == process.MainModule.FileName)
                    {

                        //Return the other process instance.  
                        return process;

                    }
                }
            }

            //No other instance was found, return null.  
            return null;
        }
    }
}
