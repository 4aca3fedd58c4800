/*
 * Base class for visiting either one file or a folder tree and raising FileFound for each match.
 * MakeIterator returns SingleFile for an existing file and Folder for an existing directory,
 * taking the pattern and recurse flag from a two-element args array. Any other path throws
 * ApplicationException.
 */
using System;
using System.IO;

namespace EnableLicensing
{
	public abstract class FileSystemIterator
	{
		protected string node;
		private FileFoundDelegate fileFound;
		public abstract void Iterate();
		
		public event FileFoundDelegate FileFound
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{
				fileFound += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove 
			{
				fileFound -= value;
			}
		}
		
		public static FileSystemIterator MakeIterator(object node, object[] args)
		{
			return MakeIterator(Convert.ToString(node), args);
		}

		public static FileSystemIterator MakeIterator(string node, object[] args)
		{
			if(File.Exists(node))
			{
				return new SingleFile(node);
			}
			if(Directory.Exists(node))
			{
				bool bRecurse = false;
				string pattern = string.Empty;
				// args is ignored for a file but must be exactly {pattern, recurse} for a folder,
				// for example {"*.csproj", true}.
				if(args == null || args.GetLength(0) != 2)
				{
					throw new ApplicationException("Unexpected file system specification");
				}
				pattern = Convert.ToString(args[0]);
				bRecurse = Convert.ToBoolean(args[1]);
				return new Folder(node, pattern, bRecurse);
			}

			throw new ApplicationException("Unexpected file system specification");
		}

		public FileSystemIterator(string node)
		{
			this.node = node;
		}
		/// <summary>
		/// Handlers run synchronously on the caller's thread, in the middle of the walk.
		/// </summary>
		protected void RaiseFileFoundEvent(string path)
		{
			if(fileFound != null) 
			{
				fileFound(this, FileFoundEventArgs.FromPath(path));
			}
		}
	}
}
