/*
 * Copies an assembly, plus any .xml and .pdb beside it, into a development environment's public
 * assemblies folder, and deletes them again on removal. Install picks the source from
 * assemblyType: a user build for configType with a fallback to the prebuilt copy, or the prebuilt
 * copy directly. The Context supplies the names, EssentialStudio and the target, and receives an
 * error text that the caller logs on failure.
 */
using	System;
using	System.IO;

namespace Syncfusion.Install.Utils
{
    public class PublicAssembliesManager
    {
		/// <summary>
		/// Holds the source path resolved by the latest Install call.
		/// </summary>
		private	string	path = null;

		public PublicAssembliesManager()
		{
		}

		public bool Install(Context context, AssemblyType assemblyType, ConfigType configType)
		{
			// Resolved first, so a missing target folder throws before any source lookup or copy.
			string	targetFile = GetAssemblyLocationInPublicFolder(context);

			switch(assemblyType)
			{
				case AssemblyType.User:
				case AssemblyType.Configured:
					path = context.EssentialStudio.GetUserAssembliesLocation(context.AssemblyFileName, context.DevStudio.AsVersion(), configType);
					if(!File.Exists(path))
					{
						// A missing user build falls back to the prebuilt copy; the error is
						// cleared below if that fallback is found.
						context.Error = string.Format("File {0} is not available on disk", path);
						Console.WriteLine("Using precompiled file {0}", Path.GetFileName(path));
						path = context.EssentialStudio.GetAssemblyLocation(context.AssemblyFileName, context.DevStudio);
					}
					else
					{
						Console.WriteLine("Using user compiled file {0}", Path.GetFileName(path));
					}
					break;

				case AssemblyType.Prebuilt:
				case AssemblyType.All:
					path = context.EssentialStudio.GetAssemblyLocation(context.AssemblyFileName, context.DevStudio);
					break;
			}

			if(!File.Exists(path))
			{
				context.Error = string.Format("File {0} is not available on disk", path);
				Console.WriteLine("File {0} is not available on disk", path);
				return false;
			}
			// Clears the provisional error set by the user-build fallback once a source file
			// exists.
			context.Error = string.Empty;

			File.Copy(path, targetFile, true);

			// Companions share the source's base name, e.g. Foo.dll pairs with Foo.xml, and are
			// copied only when present.
			string	xmlSource = Path.ChangeExtension(path, ".xml");
			string	xmlTarget = Path.ChangeExtension(targetFile, ".xml");
			if(File.Exists(xmlSource))
			{
				File.Copy(xmlSource, xmlTarget, true);
			}

			string	pdbSource = Path.ChangeExtension(path, ".pdb");
			string	pdbTarget = Path.ChangeExtension(targetFile, ".pdb");
			if(File.Exists(pdbSource))
			{
				File.Copy(pdbSource, pdbTarget, true);
			}

			// Only the assembly itself is copied to the legacy location, overwriting any existing
			// file there.
			if(context.EssentialStudio.HasLegacyPublicAssemblies())
			{
				string	legacyPublicAssembliesLocation = context.EssentialStudio.GetAssemblyLocationInLegacyPublicAssemblies(context.AssemblyFileName, context.DevStudio.ToShortString());
				File.Copy(path, legacyPublicAssembliesLocation, true);
			}
			
			return	true;
		}
		
		public bool Remove(Context context)
		{
			string	targetFile = GetAssemblyLocationInPublicFolder(context);

			// A missing assembly returns false without deleting any companions.
			if(!File.Exists(targetFile))
			{
				return false;
			}

			File.Delete(targetFile);

			string	xmlTarget = Path.ChangeExtension(targetFile, ".xml");
			if(File.Exists(xmlTarget))
			{
				File.Delete(xmlTarget);
			}

			string	pdbTarget = Path.ChangeExtension(targetFile, ".pdb");
			if(File.Exists(pdbTarget))
			{
				File.Delete(pdbTarget);
			}

			return	true;
		}

		private	static	string	GetAssemblyLocationInPublicFolder(Context context)
		{
			string	publicAssembliesLocation = context.DevStudio.PublicAssembliesLocation;

			if(!Directory.Exists(publicAssembliesLocation))
			{
				throw new ApplicationException(string.Format("Public Assemblies Folder {0} is not accessible", publicAssembliesLocation));
			}

			// Joins the folder and the file name with a backslash separator.
			return	string.Format(@"{0}\{1}", publicAssembliesLocation, context.AssemblyFileName);
		}
     }
}
