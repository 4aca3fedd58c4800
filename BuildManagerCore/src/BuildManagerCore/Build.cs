/*
 * Builds a suite of products from their solution files, or copies precompiled assemblies, and
 * places the resulting DLLs in a public assembly folder and a user assembly folder. All the work
 * runs inside a constructor. One overload handles a single product or its Base, Windows and Web
 * variants, and the other walks whole product lists by type. Each product's dependencies come from
 * a comma-separated app setting keyed by product name and are handled recursively first. The
 * shared buildResults and dependency tables stop repeat work, and path fields set by one call are
 * read by the next step. Call CloseLog when done.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Configuration;
using System.IO;

namespace BuildManagerCore
{
	public class Build
	{
		private string version;
		private string studioVersion;
		private string productType;
		private string product;
        private string productName;
		private string configuration;
		/// <summary>
		/// Path of the executable started for each build; it receives the quoted solution path, an
		/// /out log file and /build with the configuration as arguments.
		/// </summary>
		private string DevEnvLocation;
		/// <summary>
		/// Folder that receives each built or precompiled DLL; an earlier copy there is saved under
		/// a Temp-prefixed name and later copied back.
		/// </summary>
		private string PublicAssemblyLocation;
		/// <summary>
		/// The path fields below are scratch state overwritten by each ToBuild, CopyDll or
		/// destination helper call; PublicAssemblyDestination in particular is read after recursion
		/// returns, so it holds whatever the latest of those calls set.
		/// </summary>
		private string solutionPath = null;
		private string solutionName = null;
		private string solutionFile = null;
		private string dllPath = null;
		private string dllName = null;
		private string dll = null;
		private string destPath = null;
		private string PublicAssemblyDestination = null;
		private string TempPublicAssemblyDestination = null;
		private string PreCompiledDestination = null;
		private string UserAssemblyDestination = null;
		private string suiteVersion = null;
		/// <summary>
		/// Type folder of the dependency currently being recursed into, e.g. Grid.Base gives Base;
		/// it is passed on immediately, so later overwrites by deeper calls do no harm.
		/// </summary>
		private string depType = null;
        private FileInfo dllFile;
        private FileInfo tempFile;

		/// <summary>
		/// Product names per type folder; each name is joined with its type to form
		/// Root\Type\Name\Src and bin paths.
		/// </summary>
		string[] BaseCollection = new string[]
			{ "Barcode.Base", "Calculate.Base", "Chart.Base", "Diagram.Base", "DLS.Base", "DocIO.Base", 
				"Grid.Base", "Grid.Grouping.Base", "Grouping.Base", "HTMLUI.Base", "MIME.Base", "Pdf.Base", 
				"Scripting.Base", "Shared.Base", "Tools.Base", "XlsIO.Base"};
		string[] WindowsCollection = new string[]
			{ "Barcode.Windows", "Calculate.Windows", "Chart.Windows", "Diagram.Utility.Windows", 
				"Diagram.Windows", "DocIO.Windows", "Edit.Windows", "Edit.Windows.Legacy", "Grid.Windows", 
				"Grid.Grouping.Windows", "Grouping.Windows", "HTMLUI.Windows", "Pdf.Windows", 
				"Scripting.Windows", "Shared.Windows", "Tools.Windows", "XlsIO.Windows", "GridConverter.Windows"};
		string[] WebCollection = new string[]
			{ "Calculate.Web", "Chart.Web", "Diagram.Web", "DocIO.Web", 
				"Grid.Web", "Grid.Grouping.Web", "Grouping.Web", "Pdf.Web", "Shared.Web", 
				"Tools.Web", "XlsIO.Web", "GridConverter.Web"};
		/// <summary>
		/// Type folders visited in this order when the single-product constructor is given "all".
		/// </summary>
		string[] ProductTypeCollection = new string[]
			{"Base", "Windows", "Web"};

		private bool preBuilt = false;
        /// <summary>
        /// Resolved from the current working directory, not from the executable's location: running
        /// from C:\a\b\c gives C:\a. Its last folder name also serves as suiteVersion in
        /// destination paths.
        /// </summary>
        private string RootFolder
        {
            get
            {
                return Path.GetFullPath(@"..\..");
            }
        }
		/// <summary>
		/// Read from app settings when the instance is created, before either constructor body
		/// runs.
		/// </summary>
		private string preCompiledFolder = ConfigurationSettings.AppSettings["PreCompiledFolder"];
		private string userAssemblyFolder = ConfigurationSettings.AppSettings["OutputFolder"];
		/// <summary>
		/// Maps product name to a boxed bool whose ToString is True or False, hence the lowercase
		/// comparisons with "false". Any entry, true or false, stops DependencyCheck from building
		/// that product again.
		/// </summary>
		private Hashtable buildResults = new Hashtable();
		/// <summary>
		/// Set to true only by CopyDll, marking a product whose precompiled DLL has already been
		/// copied.
		/// </summary>
		private Hashtable dependency = new Hashtable();
        private Syncfusion.Install.Utils.Log log;

		/// <summary>
		/// Handles one product. With productType "all", productName Grid becomes Grid.Base,
		/// Grid.Windows and Grid.Web in turn. this.product is reset each time because the prebuilt
		/// check compares against it.
		/// </summary>
		public Build(string version, string studioVersion, string product, string productName, string productType, string configuration, string DevEnvLocation, string PublicAssemblyLocation, bool prebuilt) 
		{
			// Must run first, because every later step writes to log.
			CreateLog(studioVersion);

			this.version = version;
			this.studioVersion = studioVersion;
			this.productType = productType;
			this.product = product;
            this.productName = productName;
			this.configuration = configuration;
			this.DevEnvLocation = DevEnvLocation;
			this.PublicAssemblyLocation = PublicAssemblyLocation;
			this.preBuilt = prebuilt;

			if(this.preBuilt)
			{
                if (productType.ToLower() == "all")
                {
                    foreach (string type in ProductTypeCollection)
                    {
                        this.product = productName + "." + type;
                        this.productType = type;

                        DependencyCheckForPreBuilt(this.studioVersion, this.product, this.productType);
                    }
                }
                else
                {
                        DependencyCheckForPreBuilt(this.studioVersion, this.product, this.productType);
                }
			}
			else
			{

                if (productType.ToLower() == "all")
                {
                    foreach (string type in ProductTypeCollection)
                    {
                        this.product = productName + "." + type;
                        this.productType = type;

                         DependencyCheck(this.studioVersion, this.product, this.productType);
                    }
                }
                else
                {
                    DependencyCheck(this.studioVersion, this.product, this.productType);
                }
        }
        }

		/// <summary>
		/// Deletes the output file that is handed to the build process with /out, in the current
		/// working directory; a failure is only logged.
		/// </summary>
		private void CleanLog(string studioVersion)
		{
            string logFileName = string.Empty;
            try
            {
                logFileName = GetBuildLogFileName(studioVersion);
                if (File.Exists(logFileName))
                    File.Delete(logFileName);
            }
            catch (Exception ex)
            {
                log.LogMessage("Unable to delete existing log file {0}", logFileName);
                log.LogMessage(ex.Message);
            }
        }


		/// <summary>
		/// Handles whole product lists: productType all, base, windows or web (any case) selects
		/// the lists, and any other value does nothing.
		/// </summary>
		public Build(string version, string studioVersion, string productType, string configuration, string DevEnvLocation, string PublicAssemblyLocation, bool prebuilt) 
		{
			// Must precede CleanLog, which writes to log on failure.
			CreateLog(studioVersion);
            CleanLog(studioVersion); // need to clean out log file, because if it exists, logging would be appended to it.
			this.version = version;
			this.studioVersion = studioVersion;
			this.productType = productType;
			this.configuration = configuration;
			this.DevEnvLocation = DevEnvLocation;
			this.PublicAssemblyLocation = PublicAssemblyLocation;
			this.preBuilt = prebuilt;

			if(this.preBuilt)
			{
				if(productType.ToLower() == "all")
				{
					PreBaseProducts();
					PreWindowsProducts();
					PreWebProducts();
				}

				else if(productType.ToLower() == "base")
				{
					PreBaseProducts();
				}

				else if(productType.ToLower() == "windows")
				{
					PreWindowsProducts();
				}

				else if(productType.ToLower() == "web")
				{
					PreWebProducts();
				}
			}
			else
			{

				if(productType.ToLower() == "all")
				{
					BaseProducts();
					WindowsProducts();
					WebProducts();
				}

				else if(productType.ToLower() == "base")
				{
					BaseProducts();
				}

				else if(productType.ToLower() == "windows")
				{
					WindowsProducts();
				}

				else if(productType.ToLower() == "web")
				{
					WebProducts();
				}
			}
		}

		/// <summary>
		/// Prebuilt mode: only the product equal to this.product is built from source. Every other
		/// product in its dependency tree is copied from the precompiled folder unless it has
		/// already been copied. Afterwards the public assembly that ToBuild saved aside for the
		/// target is copied back.
		/// </summary>
		private void DependencyCheckForPreBuilt(string studioVersion, string tempProduct, string tempProductType)
		{
			// A missing key means no dependencies; entries are split on commas and used as
			// written, without trimming.
			string dependencyList =ConfigurationSettings.AppSettings[tempProduct];
			if(dependencyList == null)
			{
                // Leaf case: build the target itself, or copy a dependency's precompiled DLL
                // unless the dependency table already marks it as copied.
                if (this.product == tempProduct)
                {
                    this.ToBuild(studioVersion, this.product, this.productType);
                    // ToBuild always sets the buildResults entry when the solution exists or the
                    // precompiled copy runs, so the entry is expected here.
                    if (this.buildResults[this.product].ToString().ToLower() == "false")
                        this.log.LogMessage("Failed to build product.");
                }
                else if (!this.dependency.Contains(tempProduct) || this.dependency[tempProduct].ToString().ToLower() == "false")
                {
                    this.CopyDll(tempProduct);
                }
			}
			else
			{
				string[] dependencyNames = dependencyList.Split(',');
				foreach(string dependencyName in dependencyNames)
				{
                    // The legacy editor's last segment is Legacy, not a type folder, so it is
                    // mapped to Windows; otherwise the text after the last dot is the type, e.g.
                    // Tools.Base gives Base.
                    if (dependencyName.ToLower() == "edit.windows.legacy")
                        this.depType = "Windows";
                    else
                        this.depType = dependencyName.Substring(dependencyName.LastIndexOf('.') + 1);
                    this.DependencyCheckForPreBuilt(studioVersion, dependencyName, depType);
				}

				// Dependencies are handled before the product that needs them; a non-target
				// product is then copied only when it is not yet in the dependency table.
				if(this.product == tempProduct || !dependency.Contains(tempProduct))
				{
					if(this.product == tempProduct)
					{
						this.ToBuild(studioVersion, this.product, this.productType);
						if(this.buildResults[this.product].ToString().ToLower() == "false")
						{
						}
					}
					else
                    {
                        this.CopyDll(tempProduct);
                    }
				}
			}
            // Only the target restores the saved public assembly: the Temp-prefixed copy is
            // written back over PublicAssemblyDestination, the path most recently set by ToBuild
            // or CopyDll, and then deleted.
            if (this.product == tempProduct)
            {
                tempFile = new FileInfo(GetTempPublicAssemblyDestination(tempProduct));
                if (this.tempFile != null && tempFile.Exists)
                {
                    tempFile.CopyTo(this.PublicAssemblyDestination, true);
                    tempFile.Delete();

                    // restore the pdb saved with the temp assembly, then delete it
                    string pdbFile = Path.ChangeExtension(tempFile.FullName, "pdb");
                    if(File.Exists(pdbFile))  { File.Copy(pdbFile, Path.ChangeExtension(this.PublicAssemblyDestination, "pdb"), true); File.Delete(pdbFile); }

                }
			}
		}

		/// <summary>
		/// Checks dependencies before the product itself; buildResults keeps each product from
		/// being built more than once.
		/// </summary>
		private void DependencyCheck(string studioVersion, string product, string productType)
		{
			// Same comma-separated app setting lookup as in prebuilt mode.
			string dependencyList = ConfigurationSettings.AppSettings[product];
            
            // A product named core (any case) is taken from the precompiled folder before its
            // dependency list is looked at, unless it was already copied; CopyDll then records it
            // in buildResults, so it is not built below.
            if (product.ToLower() == "core")
            {
                if (!dependency.Contains(product) || dependency[product].ToString().ToLower() == "false")
                {
                    CopyDll(product);
                }
            }

			if(dependencyList == null)
			{
				// A buildResults entry from ToBuild or CopyDll, true or false, means the product
				// was already handled.
				if(!this.buildResults.Contains(product))
				{
					this.ToBuild(studioVersion, product, productType);
					if(this.buildResults[product].ToString().ToLower() == "false")
					{
						
					}
				}
			}
			else
			{
				string[] dependencyNames = dependencyList.Split(',');
				foreach(string dependencyName in dependencyNames)
				{
                    // Same type derivation as in the prebuilt path, with the legacy editor mapped
                    // to Windows.
                    if (dependencyName.ToLower() == "edit.windows.legacy")
                    {
                        this.depType = "Windows";
                    }
                    else
                    {
                        this.depType = dependencyName.Substring(dependencyName.LastIndexOf('.') + 1);
                    }
                        
                        
					this.DependencyCheck(studioVersion, dependencyName, depType);
				}
					
				// Built only after all of its dependencies have been handled.
				if(!this.buildResults.Contains(product))
				{
					this.ToBuild(studioVersion, product, productType);
					if(this.buildResults[product].ToString().ToLower() == "false")
					{
					}
				}
			}

            // Runs for every product checked here. A Temp-prefixed copy saved by ToBuild is
            // written back over PublicAssemblyDestination and deleted, so the public folder keeps
            // its earlier DLL while the user folder keeps the new one.
            tempFile = new FileInfo(GetTempPublicAssemblyDestination(product));
			if(this.tempFile != null && tempFile.Exists)
			{
				tempFile.CopyTo(this.PublicAssemblyDestination, true);
				tempFile.Delete();
			}
        }

        private string GetBuildLogFileName(string studioVersion)
        {
            // A relative name, so it resolves against the current working directory; the same name
            // is passed to the build process with /out and deleted by CleanLog.
            return String.Format("build_manager_{0}.log", studioVersion);
        }

		/// <summary>
		/// solutionPath ends in \Src\, e.g. R\Base\Grid.Base\Src\; this deletes
		/// R\Base\Grid.Base\Src\obj and R\Base\Grid.Base\bin. Errors are logged as a warning and
		/// the build goes on.
		/// </summary>
		private void DeleteTempFolders(string solutionPath)
		{
            string objDir = string.Empty;
            string binDir = string.Empty;
			// Two trims: the first drops the trailing separator, leaving ...\Src, and the second
			// drops Src, leaving the product folder.
			string basePath = solutionPath.Substring(0, solutionPath.LastIndexOf("\\"));
			basePath = basePath.Substring(0, basePath.LastIndexOf("\\"));
            try
            {
                objDir = string.Format( "{0}obj", solutionPath );
                binDir = string.Format( "{0}\\bin", basePath );
                if( Directory.Exists( objDir ) )
                    Directory.Delete( objDir, true );
                if( Directory.Exists( binDir ) )
                    Directory.Delete( binDir, true );
            }
            catch (System.Exception ex)
            {
                log.LogMessage(ex.Message);
                log.LogMessage("Warning: Unable to delete temp output folder {0}", objDir);
            }
		}

		private void DeleteBinObjFolders()
		{
		
		}

		/// <summary>
		/// Builds one product from its solution file and records the outcome in buildResults; when
		/// the solution file is missing it falls back to CopyDll. It reads and overwrites the
		/// shared path fields.
		/// </summary>
		private void ToBuild(string studioVersion, string product, string productType)
		{
			solutionPath = GetFileLocation(product, productType);
			// Solution name: studioVersion _2002 adds no suffix, while any other value is appended
			// to the product name before .sln.
			if(studioVersion == "_2002")
			{
				solutionName = "Syncfusion." + product + ".sln";
			}
			else
			{
				solutionName = "Syncfusion." + product + studioVersion + ".sln";
			}
			solutionFile = solutionPath + solutionName;
			FileInfo sourceFile = new FileInfo(solutionFile);
			if(sourceFile.Exists)
			{
                
				try
				{
					// Runs before the build so that a DLL left in bin by an earlier build cannot
					// count as this build's success.
					DeleteTempFolders(solutionPath);

					System.Console.WriteLine("Building {0}...", solutionFile);
					ProcessStartInfo p = new ProcessStartInfo();
					p.FileName = DevEnvLocation;
					p.ErrorDialog = true;
					// The path is quoted in case it contains spaces; the final arguments are the
					// quoted solution, /out with the log file, then /build with the configuration.
					solutionFile = "\"" + solutionFile + "\"";
					solutionFile += string.Format(" /out {0}", GetBuildLogFileName(studioVersion));
					p.Arguments = solutionFile + " /build " + this.configuration;
					Process buildProcess = Process.Start(p);
					// Blocks until the build process ends; there is no timeout.
					buildProcess.WaitForExit();

					// A nonzero exit code is only reported; success is decided below by whether
					// the DLL exists.
					if(buildProcess.ExitCode != 0)
					{
						log.LogMessage("Error occured during Build Process for {0}", solutionName);
						System.Console.WriteLine("***********************************************");
                        System.Console.WriteLine("ERROR - Build Failure", solutionName);
						System.Console.WriteLine("Error occured during Build Process for {0}", solutionName);
                        System.Console.WriteLine("Details have been logged");
                        System.Console.WriteLine("Will use precompiled assembly instead if available.");
						System.Console.WriteLine("***********************************************");
					}
					buildProcess.Close();
				}
				catch(System.Exception e)
				{
					log.LogMessage("Error occured during Build Process for {0}", solutionName);
					log.LogMessage(e.Message);
					log.LogMessage("\r\n");

					System.Console.WriteLine("Error occured during Build Process for {0}", solutionName);
					System.Console.WriteLine(e.Message);
					System.Console.WriteLine("\r\n");
				}

				// The output is expected under Root\Type\Product\bin\Configuration\ with the
				// prefixed DLL name.
				dllPath = GetDllLocation(product, productType);
				dllName = "Syncfusion." + product + ".dll";
				dll = dllPath + dllName;
				dllFile = new FileInfo(dll);
				if(dllFile.Exists)
				{
					log.LogMessage("{0} Built Successfully",solutionName);
					System.Console.WriteLine("{0} Built Successfully",solutionName);
					System.Console.WriteLine("\r\n");
					this.buildResults[product] = true;
					try
					{
						// Sets the shared destination fields that DependencyCheck and
						// DependencyCheckForPreBuilt later read to restore the public assembly.
						PublicAssemblyDestination = GetPublicAssemblyDestination(product);
						TempPublicAssemblyDestination = GetTempPublicAssemblyDestination(product);
						UserAssemblyDestination = GetUserAssembliesDestination(product, configuration);

                        FileInfo fileInfo = new FileInfo(PublicAssemblyDestination);

						// Saves the current public DLL under the Temp-prefixed name before it is
						// overwritten, so that the caller can put it back.
						if(fileInfo.Exists) { fileInfo.CopyTo(TempPublicAssemblyDestination, true); }

						dllFile.CopyTo(PublicAssemblyDestination, true);
						dllFile.CopyTo(UserAssemblyDestination, true);

                        string dllPdb = Path.ChangeExtension(dllFile.FullName, "pdb");
                        string pubPdb = Path.ChangeExtension(PublicAssemblyDestination, "pdb");
                        string userPdb = Path.ChangeExtension(UserAssemblyDestination, "pdb");

                        // The existing public pdb is saved beside the temp DLL before it is
                        // replaced; the prebuilt path later copies it back.
                        if (File.Exists(pubPdb))     { File.Copy(pubPdb, Path.ChangeExtension(TempPublicAssemblyDestination, "pdb"), true); }
                        if (File.Exists(dllPdb))
                        {
                            File.Copy(dllPdb, pubPdb, true);
                            File.Copy(dllPdb, userPdb, true);
                        }

						log.LogMessage("{0} Copied to UserAssembly Folder.", dllName);
						log.LogMessage("\r\n");
						System.Console.WriteLine("{0} Copied to UserAssembly Folder.", dllName);
						System.Console.WriteLine("\r\n");
					}
					catch(System.Exception e)
					{
						log.LogMessage("Error occured while copying {0} to Destination Folders", dllName);
						log.LogMessage(e.Message);
						log.LogMessage("\r\n");

						System.Console.WriteLine("Error occured while copying {0} to Destination Folders", dllName);
						System.Console.WriteLine(e.Message);
						System.Console.WriteLine("\r\n");
					}
				}
				else
				{
					this.buildResults[product] = false;
					log.LogMessage("Build Failed for {0}",solutionName);
					log.LogMessage("\r\n");

					System.Console.WriteLine("Build Failed for {0}",solutionName);
					System.Console.WriteLine("\r\n");
				}

			}
			else
			{
				// Missing solution: copy the precompiled DLL unless one was already copied for
				// this product.
				if(!dependency.Contains(product) || dependency[product].ToString().ToLower() == "false")
				{
					log.LogMessage("{0} does not exist. Source does not appear installed for this product.", solutionName);
					log.LogMessage("{0} does not exist. Source does not appear installed for this product.", solutionName);
					log.LogMessage("Using precompiled assembly instead.");
					this.CopyDll(product);
				}
			}
		}

		/// <summary>
		/// E.g. Root\Base\Grid.Base\Src\, with the trailing separator that ToBuild relies on when
		/// it appends the solution name.
		/// </summary>
		private string GetFileLocation(string product, string productType)
		{
            return RootFolder + @"\" + productType + @"\" + product + @"\Src\";
		}

		/// <summary>
		/// Uses the configuration field, not a parameter, e.g. Root\Base\Grid.Base\bin\Debug\.
		/// </summary>
		private string GetDllLocation(string product, string productType)
		{
            return RootFolder + @"\" + productType + @"\" + product + @"\bin\" + configuration + @"\";
		}

		private string GetUserAssembliesDestination(string product, string configuration)
		{
            // Also overwrites the shared suiteVersion and destPath fields.
            suiteVersion = Path.GetFileName(RootFolder);
            destPath = RootFolder + @"\" + userAssemblyFolder + @"\" + suiteVersion + @"\" + version + @"\";
            
			// The folder is created only for Debug or Release (any case); for other
			// configurations, if the folder is missing, the copy in ToBuild throws and its catch
			// logs the error.
			if(configuration.ToLower() == "debug")
			{
				Directory.CreateDirectory(destPath + configuration + @"\").ToString();
			}
			else if(configuration.ToLower() == "release")
			{
				Directory.CreateDirectory(destPath + configuration + @"\").ToString();
			}
			return destPath + configuration + @"\Syncfusion." + product + ".dll";
		}

		private string GetPublicAssemblyDestination(string product)
		{
			return PublicAssemblyLocation + @"\Syncfusion." + product + ".dll";
		}

		/// <summary>
		/// Backup name beside the public DLL, with a Temp prefix added to the file name.
		/// </summary>
		private string GetTempPublicAssemblyDestination(string product)
		{
			return PublicAssemblyLocation + @"\TempSyncfusion." + product + ".dll";
		}

		/// <summary>
		/// Despite its name, this returns the source path that CopyDll reads from, under
		/// Root\PreCompiledFolder\suiteVersion\version\.
		/// </summary>
		private string GetPreCompiledDestination(string product)
		{
            suiteVersion = Path.GetFileName(RootFolder);
            destPath = RootFolder + @"\" + preCompiledFolder + @"\" + suiteVersion + @"\" + version + @"\";
			return destPath + "Syncfusion." + product + ".dll";
		}

		/// <summary>
		/// Copies the precompiled DLL into the public folder only, not the user folder, and copies
		/// no pdb. On success both tables mark the product true; otherwise only buildResults
		/// records false, so DependencyCheck will not try to build it later.
		/// </summary>
		private void CopyDll(string tempProduct)
		{
			PreCompiledDestination = GetPreCompiledDestination(tempProduct);
			PublicAssemblyDestination = GetPublicAssemblyDestination(tempProduct);

			FileInfo preCompiledFileInfo = new FileInfo(PreCompiledDestination);
			if(preCompiledFileInfo.Exists)
			{
                preCompiledFileInfo.CopyTo(PublicAssemblyDestination, true);
				dependency[tempProduct] = true;
				this.buildResults[tempProduct] = true;
				log.LogMessage("({0}) Copied from PreCompiledAssemblies.", preCompiledFileInfo.Name);
				log.LogMessage("\r\n");

				System.Console.WriteLine("({0}) Copied from PreCompiledAssemblies.", preCompiledFileInfo.Name);
				System.Console.WriteLine("\r\n");
			}
			else
			{
				this.buildResults[tempProduct] = false;
				log.LogMessage("({0}) does not exist in PreCompiledAssemblies.", preCompiledFileInfo.Name);
				log.LogMessage("\r\n");

				log.LogMessage("({0}) does not exist in PreCompiledAssemblies.", preCompiledFileInfo.Name);
				log.LogMessage("\r\n");
			}
		}

		/// <summary>
		/// Sets both the product and productType fields before each check, since
		/// DependencyCheckForPreBuilt builds from source only the product that matches
		/// this.product.
		/// </summary>
		public void PreBaseProducts()
		{
			foreach(string tempProduct in BaseCollection)
			{
				product = tempProduct;
				productType = "Base";
				DependencyCheckForPreBuilt(studioVersion, product, productType);
			}
		}

		public void PreWindowsProducts()
		{
			foreach(string tempProduct in WindowsCollection)
			{
				product = tempProduct;
				productType = "Windows";
				DependencyCheckForPreBuilt(studioVersion, product, productType);
			}
		}

		public void PreWebProducts()
		{
			foreach(string tempProduct in WebCollection)
			{
				product = tempProduct;
				productType = "Web";
				DependencyCheckForPreBuilt(studioVersion, product, productType);
			}
		}

		/// <summary>
		/// Sets only productType; DependencyCheck takes the product as an argument and does not
		/// read this.product.
		/// </summary>
		public void BaseProducts()
		{
			foreach(string tempProduct in BaseCollection)
			{
				productType = "Base";
				DependencyCheck(studioVersion, tempProduct, productType);
			}
		}

		public void WindowsProducts()
		{
			foreach(string tempProduct in WindowsCollection)
			{
				productType = "Windows";
				DependencyCheck(studioVersion, tempProduct, productType);
			}
		}

		public void WebProducts()
		{
			foreach(string tempProduct in WebCollection)
			{
				productType = "Web";
				DependencyCheck(studioVersion, tempProduct, productType);
			}
		}

		/// <summary>
		/// Log path: the current directory, then the LogFile app setting followed by studioVersion
		/// and .txt. An existing file is deleted first; if that fails, only a console warning is
		/// shown and the new log is still opened.
		/// </summary>
		private void CreateLog(string studioVersion)
		{
			string logfile = Directory.GetCurrentDirectory() + @"\" + ConfigurationSettings.AppSettings["LogFile"] + studioVersion + @".txt";
			try
			{
				if(File.Exists(logfile))
				{
					File.Delete(logfile);
				}
			}
			catch(System.Exception)
			{
                System.Console.WriteLine("Warning - unable to delete log file for VS.NET {0}", studioVersion);
			}
			log = new Syncfusion.Install.Utils.Log(logfile);
		}

		/// <summary>
		/// Call after the constructor returns, since all building and copying happens inside it.
		/// </summary>
		public void CloseLog()
		{
			log.Close();
		}	
	}
}
