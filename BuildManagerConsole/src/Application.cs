using System;
using System.Collections;
using System.Configuration;
using System.IO;
using BuildManagerCore;

namespace Syncfusion.Install.Utils
{
	/// <summary>
	/// Console entry point: builds the selected products for one or all supported Visual Studio
	/// versions and logs each outcome to a file in the current directory.
	/// </summary>
	class Application
	{
		#region Application Main Entry Point

		/// <summary>
		///  Main Application Entry Point
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Log whitbeyLog = null;

  			try
			{
				//Declaring all variables -Start
				string VsRegKey = null;
				string SelectedProduct =null;
				string SelectedProductType=null;
				string BuildConfiguration=null;
				string ProductFullName=null;
				string InstalledVersion=null;
				string DevEnvLoc=null;
				string PublicAssembliesLoc=null;
				string VsDescriptor=null;
				string[] RegKeyList={"_2003","_2005"};
 				bool ValidVsVersion=false,PrebuiltFlag=false;
 				//Declaring all variables- End

                string strLogFilePath = Directory.GetCurrentDirectory() + "\\" + ConfigurationSettings.AppSettings["LogFile"] + ".txt";


                //Creating log file - Start
				whitbeyLog =new Log(strLogFilePath);
  				//Log file creation - End
				
				Hashtable _hashtable = new Hashtable ();
				
				//Checking no. of parameter available
				if(args.GetLength(0)==5)
				{
					VsRegKey =args[0];
					SelectedProduct =args[1];
					SelectedProductType =args[2];
					BuildConfiguration =args[3];
					// Convert.ToBoolean accepts only "True" or "False" (any case); anything else
					// throws and ends in the catch below.
					PrebuiltFlag=Convert.ToBoolean(args[4]);
					// A specific product and type combine as "Product.Type"; the legacy edit
					// product goes alone, and "all" in either argument leaves the filter empty.
					if(SelectedProduct.ToLower()!="all" && SelectedProductType.ToLower()!="all" && SelectedProduct.ToLower() !="edit.windows.legacy")
						ProductFullName=SelectedProduct+"."+SelectedProductType;
					else if(SelectedProduct.ToLower()=="edit.windows.legacy")
						ProductFullName=SelectedProduct;
					else
						ProductFullName=string.Empty;
				}
				else
				{
					whitbeyLog.LogMessage("Input Parameters Are Wrong. Specify: VS Version,Product Name,Product Type,Configuration & Prebuilt Dependency(True/False)");
					whitbeyLog.Close();
					Console.WriteLine("Input Parameters Are Wrong. Specify: VS Version,Product Name,Product Type,Configuration & Prebuilt Dependency(True/False)\r\n");
					return;
				}

				DevStudioEnvironment devStudio =new DevStudioEnvironment();
				DevStudioInfo[] Info =devStudio.InstalledStudioInformation;

				//Only Non Express Versions are supported
				bool isNonExpressFound ;
				isNonExpressFound = false;

				// Only the first non-Express installation triggers the build; isNonExpressFound then makes
				// later entries stop the loop, so the build runs at most once however many
				// versions are installed.
				foreach (DevStudioInfo DevStudio in Info)
				{
					if (DevStudio.IsExpress == false && isNonExpressFound == false)
					{
						isNonExpressFound = true;

						// The foreach has already indexed Info, so this test only guards against
						// an empty array.
						if(Info!=null && Info.GetLength(0)!=0)
						{

						// ************* checking for Visual Studio Version And selected Products
							if(VsRegKey!=null && VsRegKey.ToLower()!="all")
							{
								// An unrecognised name leaves VsDescriptor null, no installation
								// matches, and the not-installed message follows.
								if(VsRegKey.ToUpper()=="VS.NET1.0")
								{
									VsDescriptor ="_2002";
								}
								if(VsRegKey.ToUpper()=="VS.NET1.1")
								{
									VsDescriptor ="_2003";
								}
								if(VsRegKey.ToUpper()=="VS.NET2.0")
								{
									VsDescriptor ="_2005";
								}
								for(int infoCount=0;infoCount<Info.Length;infoCount++)
								{
									if(Info[infoCount].Descriptor==VsDescriptor)
									{
										ValidVsVersion=true;
										// Example: MajorVersion 8 and MinorVersion 0 give "8.0".
										InstalledVersion=Info[infoCount].MajorVersion+"."+Info[infoCount].MinorVersion;
										DevEnvLoc =Info[infoCount].DevEnvLocation ;
										PublicAssembliesLoc=Info[infoCount].PublicAssembliesLocation ;
										break;
									}
								}
								if(ValidVsVersion==false)
								{
									whitbeyLog.LogMessage("{0} is not Installed in your Machine.",VsRegKey.ToUpper());
													whitbeyLog.Close();
									Console.WriteLine("{0} is not Installed in your Machine.",VsRegKey.ToUpper());
									Console.WriteLine("\r\n");
									return;
								}
							}
							
							string Assembly_Path;//Getting assembly path for user built assemblies
							// Resolved against the current directory, two levels up, so the tool
							// must be started from its own folder.
							Assembly_Path=Path.GetFullPath("..\\..\\UserAssemblies");
							Assembly_Path=Path.GetFullPath(Assembly_Path);

							//Checking for directory existance and based upon the availability Deletes the folder and its content -Start
							if(Directory.Exists(Assembly_Path))
							{
								// Earlier user-built assemblies are deleted before any build so
								// stale outputs cannot mix with new ones.
								Directory.Delete(Assembly_Path,true);
							}

							//Checking for directory existance and based upon the availability Deletes the folder and its content -End

							//for specific Product and Project Type-Calling Constructor with arguments - Start
							if(   (VsRegKey.ToLower() !="all" && SelectedProduct.ToLower() !="all" && PrebuiltFlag==false) ||
								  (VsRegKey.ToLower() !="all" && SelectedProduct.ToLower() !="all" && PrebuiltFlag!=false)
								)
							{
								// The PrebuiltFlag tests in each condition cover both values, so
								// only the VS and product arguments select the branch.
								Build newBuild=new Build(InstalledVersion,VsDescriptor,ProductFullName,SelectedProduct,SelectedProductType ,BuildConfiguration,DevEnvLoc,PublicAssembliesLoc,PrebuiltFlag);
								newBuild.CloseLog();
							}
							//for specific Product - Calling Constructor with arguments - Start
							else if(   (VsRegKey.ToLower() !="all" && SelectedProduct.ToLower() =="all" && PrebuiltFlag==false) ||
									   (VsRegKey.ToLower() !="all" && SelectedProduct.ToLower() =="all" && PrebuiltFlag!=false)
									)
							{
								// Product "all": builds every product of the given type for one VS
								// version.
								Build newBuild=new Build(InstalledVersion,VsDescriptor,SelectedProductType ,BuildConfiguration,DevEnvLoc,PublicAssembliesLoc,PrebuiltFlag);
								newBuild.CloseLog();
							}
							//for Complete Build in all the specified versions - Start
							else if(   (VsRegKey.ToLower() =="all" && SelectedProduct.ToLower() =="all" && PrebuiltFlag==false) ||
									   (VsRegKey.ToLower() =="all" && SelectedProduct.ToLower() =="all" && PrebuiltFlag!=false)
									)
							{
								// "all" for VS means only the descriptors in RegKeyList are tried;
								// a "_2002" installation is never built here.
								foreach(string vs_Version in RegKeyList)
								{
									//Generating builds for the specified VS versions
									for(int infoCount=0;infoCount<Info.Length;infoCount++)
									{
										if(Info[infoCount].Descriptor==vs_Version)
										{
											// Marks the version as found so the check after the
											// inner loop can report versions that are absent.
											_hashtable[vs_Version] = true; //- To capture the specified VS version in hashtable
											VsDescriptor =Info[infoCount].Descriptor ;
											InstalledVersion=Info[infoCount].MajorVersion+"."+Info[infoCount].MinorVersion;
											DevEnvLoc =Info[infoCount].DevEnvLocation ;
											PublicAssembliesLoc=Info[infoCount].PublicAssembliesLocation ;
											Build newBuild=new Build(InstalledVersion,VsDescriptor,
											SelectedProductType ,BuildConfiguration,DevEnvLoc,PublicAssembliesLoc,PrebuiltFlag);
											newBuild.CloseLog();
										}

									}
									
									// A version stays unmarked when no installation has its
									// descriptor, and is then reported as not installed without
									// stopping the other versions.
									if(!_hashtable.Contains(vs_Version) || _hashtable[vs_Version].ToString().ToLower()=="false")
									{
										//If no VS versions are available then following No Visual Studio message will displays
										whitbeyLog.LogMessage("VS {0} is not Installed in your Machine.",vs_Version.Replace("_",""));
										// Strips the underscore, so "_2005" is shown as "2005".
										Console.WriteLine("VS {0} is not Installed in your Machine.",vs_Version.Replace("_",""));
										Console.WriteLine("\r\n");
									}
								}
								whitbeyLog.Close();
							}
							//for a specific Product in all the specified versions - Start
							else if(   (VsRegKey.ToLower() =="all" && SelectedProduct.ToLower() !="all" && PrebuiltFlag==false) ||
									   (VsRegKey.ToLower() =="all" && SelectedProduct.ToLower() !="all" && PrebuiltFlag!=false)
									)
							{
								foreach(string vs_Version in RegKeyList)
								{
									//Generating builds for the specified VS versions
									for(int infoCount=0;infoCount<Info.Length;infoCount++)
									{
										if(Info[infoCount].Descriptor==vs_Version)
										{
											_hashtable[vs_Version] = true;// - To capture the specified VS version in hashtable
											VsDescriptor =Info[infoCount].Descriptor ;		
											InstalledVersion=Info[infoCount].MajorVersion+"."+Info[infoCount].MinorVersion;
											DevEnvLoc =Info[infoCount].DevEnvLocation ;
											PublicAssembliesLoc=Info[infoCount].PublicAssembliesLocation ;
											Build newBuild=new Build(InstalledVersion,VsDescriptor,ProductFullName,SelectedProduct,
												SelectedProductType ,BuildConfiguration,DevEnvLoc,PublicAssembliesLoc,PrebuiltFlag);
											newBuild.CloseLog();
										}
									}
									if(!_hashtable.Contains(vs_Version) || _hashtable[vs_Version].ToString().ToLower()=="false")
									{
										//If no VS versions are available then following No Visual Studio message will displays
										whitbeyLog.LogMessage("VS {0} is not Installed in your Machine.",vs_Version.Replace("_",""));
										Console.WriteLine("VS {0} is not Installed in your Machine.",vs_Version.Replace("_",""));
										Console.WriteLine("\r\n");
									}
								}
								whitbeyLog.Close();
							}
							// Printed after every branch, including when no build ran.
							Console.WriteLine("Please run Syncfusion Assembly Manager to install user built assemblies into the GAC & public assemblies folder.");
						}
					}
					else
					{
						if(isNonExpressFound)
						{
							break;
						}
						else
						{
							// Printed only for Express entries seen before any non-Express one, so
							// the message can appear several times.
							Console.WriteLine("Build Manager does not provide Support for VB, C++, ASP.Net versions of Express Edition.");	
						}
					}
				}

			}
			catch(Exception ex)
			{
				// Any exception, including a bad flag or a failed delete, ends the run with its
				// message on the console; the log is closed so what it holds is written.
				Console.WriteLine("Error:-{0}",ex.Message);
				if(whitbeyLog!=null)
					whitbeyLog.Close();
			}
		}
		#endregion
	}
}
