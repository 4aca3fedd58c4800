/*
 * Command-line entry point that installs or removes assemblies for each detected .NET Framework
 * SDK and Visual Studio installation. Main turns the arguments into a version, a silent flag and
 * the shared static assembly and config options, then hands off to DoInstall or DoUninstall, which
 * read those statics directly. Each operation first works the GAC once per SDK, then the public
 * assemblies folder once per Visual Studio install. Both use a single AssemblyManager, whose log
 * is closed at the end. Any exception ends in exit code 1 and an error line plus usage text, which
 * are suppressed when silent.
 */
using System;
using System.Collections.Generic;

namespace Syncfusion.Install.Utils
{
    class Application
    {
        /// <summary>
        /// Shared with the trace helpers; while true, TraceMessage and TraceUsage print nothing.
        /// </summary>
        static bool silent = false;
        /// <summary>
        /// Assembly selection passed to every install call; Main may replace it from /config or
        /// /assembly.
        /// </summary>
        static AssemblyType assemblyType_ = AssemblyType.All; // default
        /// <summary>
        /// Configuration passed with each install call; stays Default unless /config names another
        /// value.
        /// </summary>
        static ConfigType configType = ConfigType.Default;

        [STAThread]
        static void Main(string[] args)
        {
            string version = string.Empty;

            try
            {
                Arguments arguments = new Arguments(args);

                // parse options set
                version = arguments.Version;
                // A version is required for /install and /remove; only /removeall may omit it,
                // since that path passes its own fixed version string.
                if ((version == string.Empty) && (!arguments.RemoveAll))
                {
                    throw new ArgumentException("Invalid version specified.");
                }

                // Assigned only after parsing and the version check, so errors thrown by either
                // are still printed even when /silent is given.
                silent = arguments.Silent;

                // new config option set?
                if (arguments.HasConfig)
                {
                    // set new config option
                    configType = arguments.Config;

                    // a non-default config forces the assembly option to 'configured'
                    if (configType != ConfigType.Default)
                    {
                        assemblyType_ = AssemblyType.Configured;
                    }
                }

                // new assembly option set?
                // always leave at the end so any config is posterior
                if (arguments.HasAssembly)
                {
                    // Example: a non-Default /config plus /assembly:All ends with All, because
                    // this assignment runs last; without /assembly the type stays Configured.
                    assemblyType_ = arguments.Assemblies;
                }

                // install, remove, or remove all?
                if (arguments.Install)
                {
                    // Flags are checked in this order, so when several are given, /install wins
                    // over /remove and /remove over /removeall.
                    DoInstall(version, silent);
                }
                else if (arguments.Remove)
                {
                    DoUninstall(version, silent, false);
                }
                else if (arguments.RemoveAll)
                {
                    // Passes a fixed version string instead of the user's, which may be empty
                    // here; the true flag makes DoUninstall remove every version from the GAC.
                    DoUninstall("1.0.0.0", silent, true);
                }
                else
                {
                    // Reached when the arguments are valid but name no operation; nothing is
                    // installed and the exit code stays 0.
                    TraceUsage();
                }

                Console.Out.Flush();
            }
            catch (Exception exception)
            {
                // The exit code tells calling scripts that the operation failed.
                Environment.ExitCode = 1;
                if (!silent)
                {
                    Console.WriteLine("Error occured: {0}", exception.Message);
                }

                // Usage follows any failure, including ones thrown inside DoInstall or
                // DoUninstall, and is itself muted when silent.
                TraceUsage();
            }

            Console.Out.Flush();
        }

        static void DoInstall(string version, bool silent)
        {
            DevStudioEnvironment studioEnv = new DevStudioEnvironment();
            DevStudioInfo[] installedStudios = studioEnv.InstalledStudioInformation;

            SDKEnvironment sdkEnv = new SDKEnvironment();
            SDKInfo[] installedSDKs = sdkEnv.InstalledSDKInformation;

            // One manager, bound to the requested version, is shared by every SDK and Studio pass
            // below and closed once at the end.
            AssemblyManager assemblyManager = new AssemblyManager(version);

            // With no SDK nothing is installed at all, not even to Visual Studio folders, because
            // this returns before the Studio loop.
            if (installedSDKs == null)
            {
                TraceMessage("Unable to locate any compatible version of the .NET Framework.");
                return;
            }

            // install gac assemblies
            foreach (SDKInfo sdkInfo in installedSDKs)
            {
                // inform
                TraceMessage(String.Format("Framework v{0} has been detected.", sdkInfo.Version.ToShortString()));
                // Uses the format overload, so {0} becomes the name of the current assembly type,
                // such as All.
                TraceMessage("Installing {0} assemblies to GAC...", assemblyType_);

                // install gac assemblies
                assemblyManager.InstallAllToGAC(sdkInfo, assemblyType_, configType);

                // output status
                TraceMessage("Done.");
                // WriteLine adds its own newline after the CR LF, so two empty lines separate one
                // SDK pass from the next.
                TraceMessage("\r\n");
            }

            // A missing Visual Studio is reported but is not treated as an error; GAC work already
            // done stands and the log is still closed.
            if (installedStudios == null)
            {
                TraceMessage("Unable to locate any compatible version of Visual Studio.NET.");
            }
            else
            {
                // install public assemblies
                foreach (DevStudioInfo info in installedStudios)
                {
                    TraceMessage(String.Format("Visual Studio.NET v{0} has been detected.", info.ToShortString()));
                    TraceMessage("Installing {0} assemblies to the public assemblies folder...", assemblyType_);
                    Console.Out.Flush();

                    // install assemblies
                    assemblyManager.InstallAllToPublicAssemblies(info, assemblyType_, configType);

                    // output status
                    TraceMessage("Done.");
                    Console.Out.Flush();
                }
            }

            // close logger and output status
            assemblyManager.CloseLog();
            Console.Out.Flush();
        }

        /// <summary>
        /// Mirrors DoInstall for removal: for each SDK it removes either the manager's version or,
        /// when all is true, every version from the GAC, then clears the public assemblies folder
        /// of each Studio install. The all flag does not change the public-folder step.
        /// </summary>
        static void DoUninstall(string version, bool silent, bool all)
        {
            DevStudioEnvironment studioEnv = new DevStudioEnvironment();
            DevStudioInfo[] installedStudios = studioEnv.InstalledStudioInformation;

            SDKEnvironment sdkEnvironment = new SDKEnvironment();
            SDKInfo[] installedSDKs = sdkEnvironment.InstalledSDKInformation;

            AssemblyManager assemblyManager = new AssemblyManager(version);

            if (installedSDKs == null)
            {
                TraceMessage("Unable to locate any compatible version of the .NET Framework.");
                // As in DoInstall, returning here skips the Visual Studio step entirely.
                return;
            }

            // uninstall gac assemblies
            foreach (SDKInfo sdkInfo in installedSDKs)
            {
                // inform
                TraceMessage(String.Format("Framework v{0} has been detected.", sdkInfo.ToShortString()));

                TraceMessage("Uninstalling assemblies from the GAC...");

                if (all)
                {
                    assemblyManager.UninstallAllVersionsFromGAC(sdkInfo);
                }
                else
                {
                    assemblyManager.UninstallVersionFromGAC(sdkInfo);
                }

                TraceMessage("Done.");
            }

            if (installedStudios == null)
            {
                TraceMessage("Unable to locate any compatible version of Visual Studio.NET.");
            }
            else
            {
                // uninstall public assemblies
                foreach (DevStudioInfo info in installedStudios)
                {
                    TraceMessage(String.Format("Visual Studio.NET v{0} has been detected.", info.ToShortString()));

                    // remove public assembies
                    TraceMessage("Uninstalling assemblies from the public assemblies folder...");
                    assemblyManager.UninstallAllFromPublicAssemblies(info);
                    TraceMessage("Done.");
                }
            }

            // close logger
            assemblyManager.CloseLog();
        }

        static void TraceCopyright()
        {
            Console.WriteLine("Syncfusion, Inc Copyright 2001 - 2005");
        }

        /// <summary>
        /// The message still goes on as a composite format string, so any literal braces in it must
        /// be doubled even when there are no arguments.
        /// </summary>
        static void TraceMessage(string message)
        {
            TraceMessage(message, new object[] {});
        }

        /// <summary>
        /// Single output point for progress text; everything goes to standard output and nothing is
        /// written while silent is true.
        /// </summary>
        static void TraceMessage(string message, params object[] args)
        {
            if (silent)
            {
                return;
            }
            Console.WriteLine(message, args);
        }

        static void TraceUsage()
        {
            if (silent)
            {
                return; //do nothing when silent
            }
            Console.WriteLine("Usage: AssemblyManagerConsole version (install/remove) [silent]");
            Console.WriteLine("version - Studio version to install / remove");
            Console.WriteLine("(install/remove) - install files or uninstall files?");
            Console.WriteLine("[silent] - optional argument to supress output");
        }
    }
}
