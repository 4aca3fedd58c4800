/*
 * Rewrites a .resx file so that each entry whose key starts with ">>" and ends with ".Type" holds
 * the assembly-qualified name of a type resolved in the running process. Other entries are copied
 * as read. Run reads through a ResXResourceReader that uses the nested type loader, writes every
 * entry to a ResXResourceWriter backed by memory, and then replaces the target file with that
 * buffer. The loader rebuilds each assembly name, loads it by partial name and caches it in a
 * static table.
 */
using System;

using System.Collections;



using System.ComponentModel.Design;

using System.IO;

using System.Resources;

using System.Reflection;



	public class ConvertResX

	{

		public static int Run(params string[] args)

		{

			// Only the first two arguments are used. With no argument, or with a lone help switch,
			// this returns 1; otherwise it returns 0. Read and write exceptions reach the caller.
			if(args.Length< 1 || args.Length == 1 && (args[0].Equals("-?") || args[0].Equals("/?")))

			{

				Console.Error.WriteLine(@"USAGE: regenresx <input file> <output file>");

				return 1;

			}


			//File that we need to convert

			string inputFile = args[0];


			int entries = 0;

			int hierarchyentries = 0;

			ResXPartialBindTypeLoader bindTypeLoader = new ResXPartialBindTypeLoader();


			//Iterate through each entry in .resx file. Resolve hierarchical entries and

			//update the resource file.

			ResXResourceReader reader = new ResXResourceReader(inputFile, bindTypeLoader );

			// Output is buffered in memory so the input is fully read before any file is deleted,
			// which lets input and output share a path.
			MemoryStream ms = new MemoryStream();

			ResXResourceWriter writer = new ResXResourceWriter(ms);

			IDictionaryEnumerator entryEnum = reader.GetEnumerator();

			while (entryEnum.MoveNext())

			{

				entries++;

				string key = (string)entryEnum.Key;

				object val = entryEnum.Value;

				// A key such as ">>button1.Type" marks a hierarchy entry whose value is a
				// type-name string; only these values are rewritten.
				if (key.StartsWith(">>") && key.EndsWith(".Type") )

				{

					Type t = bindTypeLoader.GetType(val.ToString());

					if(t != null)

					{

						val = t.AssemblyQualifiedName; //Replace the hierarchy entry with Version independant info.

						hierarchyentries++;

					}

					else

					{

						// The unresolved value is written back as it was and is not counted.
						Console.Error.WriteLine(string.Format("*** Error resolving hierarchy type '{0}'.", val));

					}

				}

				writer.AddResource(key, val);

			}

			reader.Close();

			writer.Generate();



			// With one argument the input path is reused, so the converted content overwrites its
			// own source.
			if(args.Length > 1)

			{

				inputFile = args[1];

			}		



			//Try to delete the file specified.
			FileInfo fi = new FileInfo(inputFile);

			// CreateNew fails if the file exists, so it is deleted first; FileInfo.Delete does
			// nothing when there is no file.
			fi.Delete();



			//Open a filestream in write mode.

			FileStream fs = new FileStream(inputFile, FileMode.CreateNew);

			ms.Position = 0; //Rewind the stream to the start

			ms.WriteTo(fs);

			writer.Dispose();

			fs.Close();



			Console.WriteLine(String.Format("{0} : {1} hierarchy entries, {2} total entries.",Path.GetFileName(inputFile),hierarchyentries,entries));

			return 0;

		}



		/// <summary>

		/// TypeResolutionService used to resolve hierarchical entries like >>Type

		/// Basically uses Type.GetType to resolve the type and then replaces the

		/// hierarchical entry with AssemblyQualifiedName.

		/// </summary>

		private class ResXPartialBindTypeLoader : ITypeResolutionService

		{

			/// <summary>
			/// Keyed by the rebuilt assembly name and shared by all loader instances for the life
			/// of the process; failed loads are not stored, so they are retried.
			/// </summary>
			private static Hashtable mappedAssemblies;

			static ResXPartialBindTypeLoader()

			{

				mappedAssemblies = new Hashtable();

			}



			#region ITypeResolutionService Members



			public string GetPathOfAssembly(AssemblyName name)

			{

				return null;

			}



			public void ReferenceAssembly(AssemblyName name)

			{

				// no options

			}



			public Type GetType(string name, bool throwOnError, bool ignoreCase)

			{

				Type t = Type.GetType(name);



				if ( t == null )

				{

					// parts[0] is the type name and parts[1] the assembly name; a name without a
					// comma skips the fallback.
					string[] parts = name.Split( new char[] { ',' } );

					if ( parts != null && parts.Length >= 2 )

					{

						string traitTypeAssembly = parts[1].Trim();



						for ( int i = 2; i < parts.Length; i++ )

						{

							string part = parts[i].Trim();

							if ( part.StartsWith("Version=") || part.StartsWith("version=") )

							{							

								if ( traitTypeAssembly.StartsWith( "Syncfusion." ) ) // Syncfusion, not MS

									traitTypeAssembly = traitTypeAssembly + ", version=" + Form1.baseVersion;

							}

							else

							{

								traitTypeAssembly = traitTypeAssembly + ", " + part;

							}

						}

						Assembly assem = null;

						if ( mappedAssemblies.ContainsKey(traitTypeAssembly) )

						{

							assem = (Assembly)mappedAssemblies[ traitTypeAssembly ];

						}

						else

						{

							assem = Assembly.LoadWithPartialName( traitTypeAssembly );

							if ( assem != null )

							{

								Console.WriteLine("Mapped assembly:");

								Console.WriteLine(" Old: " + traitTypeAssembly );

								Console.WriteLine(" New: " + assem.FullName );

								mappedAssemblies.Add( traitTypeAssembly, assem );

							}

						}

						if ( assem != null )

							t = assem.GetType( parts[0].Trim() );

					}

				}



				// Without throwOnError the caller gets null instead of an exception.
				if ( t == null )

				{

					if ( throwOnError )

						throw(new TypeLoadException("Could not find type '" + name + "'"));

				}

				return t;

			}



			public Type GetType(string name, bool throwOnError)

			{

				return GetType(name, throwOnError, false);

			}



			public Type GetType(string name)

			{

				return GetType(name, false, false);

			}



			public Assembly GetAssembly(AssemblyName name, bool throwOnError)

			{

				Assembly a = Assembly.Load(name);

				if ( a == null )

				{

					if ( throwOnError )

						throw(new TypeLoadException("Could not find assembly '" + name.Name + "'"));

				}

				return a;

			}



			public Assembly GetAssembly(AssemblyName name)

			{

				return GetAssembly(name, false);

			}





			#endregion

		}

	}
