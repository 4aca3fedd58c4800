/*
 * Installs and removes assemblies in the global assembly cache by running gacutil.exe from the SDK
 * bin folder named by the context's SDKInfo. For user-built assemblies, sn.exe runs before
 * gacutil.exe. Install chooses the file from the assembly type and records missing files in
 * context.Error. The fields assemblyPath, userAssembly and turnOff carry state from Install into
 * RunGACUtil, which picks the tool to launch, so calls on one instance must not overlap.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Syncfusion.Install.Utils
{
	public class GacUtil : IGAC
	{
		#region Ctor

		public GacUtil()
		{}

		#endregion
		
		#region IGAC Members

		public bool Install(Context context, AssemblyType assemblyType, ConfigType configType)
		{
            switch (assemblyType)
            {
                case AssemblyType.User:
                case AssemblyType.Configured:
                    this.userAssembly = true;
                    this.assemblyPath = context.EssentialStudio.GetUserAssembliesLocation(context.AssemblyFileName, context.SDKInfo.AsVersion(), configType);
                    if (!System.IO.File.Exists(this.assemblyPath))
                    {
                        context.Error = string.Format("File {0} is not available on disk", this.assemblyPath);
                        System.Console.WriteLine("Using precompiled file {0}", System.IO.Path.GetFileName(this.assemblyPath));
                        this.assemblyPath = context.EssentialStudio.GetAssemblyLocation(context.AssemblyFileName, context.SDKInfo);                        
                    }
                    else
                    {
                        System.Console.WriteLine("Using user compiled file {0}", System.IO.Path.GetFileName(this.assemblyPath));
                    }
                    break;
                case AssemblyType.Prebuilt:
                case AssemblyType.All:
                    this.userAssembly = false;
                    this.assemblyPath = context.EssentialStudio.GetAssemblyLocation(context.AssemblyFileName, context.SDKInfo);
                    break;
            }

            if (!System.IO.File.Exists(this.assemblyPath))
            {
                context.Error = string.Format("File {0} is not available on disk", this.assemblyPath);
                System.Console.WriteLine("File {0} is not available on disk", this.assemblyPath);
                return false;
            }
            // Clears any error left by the user-assembly fallback once a file has been found.
            context.Error = string.Empty;
            if (userAssembly)
            {
                string strArguments = null;
                this.turnOff = false;
                // With userAssembly true and turnOff false, the next run launches sn.exe. The -Vr
                // option registers the file for skipping strong-name verification.
                strArguments = string.Format("-Vr \"{0}\"", this.assemblyPath);
                
                this.turnOff = RunGACUtil(strArguments, context);

                // If sn.exe succeeds, turnOff becomes true and the second run launches gacutil.exe
                // with /i. If it fails, the second run repeats the -Vr call through sn.exe, and
                // that result is returned.
                if (this.turnOff)
                {
                    strArguments = string.Format("/i \"{0}\"", this.assemblyPath);
                }
                return RunGACUtil(strArguments, context);
            }
            else
            {
                string strArguments = string.Format("/i \"{0}\"", this.assemblyPath);
                return RunGACUtil(strArguments, context);
            }
		}

        public bool Remove(Context context)
        {
            string strongName = string.Empty;
            this.userAssembly = false;
            // The strong name's version folds the framework code into the minor number as
            // minor*100 + code.
            strongName = context.EssentialStudio.GetFullySpecifiedAssemblyName(context.AssemblyName, context.SDKInfo);
            string args = string.Format("/u \"{0}\"", strongName);
            bool success = RunGACUtil(args, context);
            // A second uninstall by simple name runs only when file versions are not used, and
            // only if the first uninstall succeeded, because && short-circuits.
            if(!context.UseFileVersion)
            {
                strongName = context.AssemblyName;
                args = string.Format("/u \"{0}\"", strongName);
                success = success && RunGACUtil(args, context);
            }
            return success;
        }

        #endregion

		#region helpers

		private bool RunGACUtil(string args, Context context)
		{
            Process proc = new Process();

            // This branch is reached only by the sn.exe step of a user-assembly install. Remove
            // and prebuilt installs set userAssembly to false, so they always launch gacutil.exe.
            if (this.userAssembly && !this.turnOff)
            {
                proc.StartInfo.FileName = GetSNPath(context);
            }
            else
            {
                proc.StartInfo.FileName = GetGACUtilPath(context);
            }
            proc.StartInfo.Arguments = args;
            proc.StartInfo.CreateNoWindow = true;
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.RedirectStandardOutput = true;

            proc.Start();

            proc.WaitForExit();

            StreamReader sout = proc.StandardOutput;
            
            string output = sout.ReadToEnd();
            // Success is judged only by a zero exit code; the captured output is not examined.
            bool success = proc.ExitCode == 0;
            proc.Close();
            return success;
		}

		private string GetGACUtilPath(Context context)
		{
            string sdkBin = context.SDKInfo.SDKBinPath;
            return string.Format(@"{0}\gacutil.exe", sdkBin);
        }

        private string GetSNPath(Context context)
        {
            string sdkBin = context.SDKInfo.SDKBinPath;
            return string.Format(@"{0}\sn.exe", sdkBin);
        }

        private string assemblyPath = null;
        private bool userAssembly = false;
        private bool turnOff = false;
        #endregion
    }
}
