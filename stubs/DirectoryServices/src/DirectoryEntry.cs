// Stands in for the .NET Framework's System.DirectoryServices on IIS's "IIS://" provider, which
// Mono's assembly (LDAP only) does not have: the members that VDirInstaller (018) calls. The IIS
// metabase is a plain file, %SYSTEMROOT%/system32/inetsrv/metabase.txt, one property a line:
// key path (as after "IIS://localhost/"), name, value, tab-separated. A key exists when it has a
// "KeyType" line (its schema class); key paths compare without case, as IIS's do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.DirectoryServices
{
	public class DirectoryEntry
	{
		internal readonly string Key;
		private string schemaClass;
		private PropertyCollection properties = new PropertyCollection();

		public DirectoryEntry(string path) : this(path, null)
		{
		}

		internal DirectoryEntry(string path, string schemaClass)
		{
			Path = path;
			this.schemaClass = schemaClass;
			string rest = path.Substring(path.IndexOf("://") + 3);
			Key = rest.Substring(rest.IndexOf('/') + 1);
		}

		public string Path { get; private set; }

		public string Name
		{
			get { return Key.Substring(Key.LastIndexOf('/') + 1); }
		}

		public DirectoryEntries Children
		{
			get { return new DirectoryEntries(this); }
		}

		public PropertyCollection Properties
		{
			get { return properties; }
		}

		/// <summary>The IIS object behind the entry, whose methods callers invoke by name.</summary>
		public object NativeObject
		{
			get { return new IIsObject(this); }
		}

		/// <summary>Writes a new entry's key and the properties set since the last commit.</summary>
		public void CommitChanges()
		{
			List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
			if (schemaClass != null)
				values.Add(new KeyValuePair<string, object>("KeyType", schemaClass));
			values.AddRange(properties.Changed);
			Metabase.Set(Key, values);
			schemaClass = null;
			properties.Changed.Clear();
		}
	}

	public class DirectoryEntries : IEnumerable
	{
		private DirectoryEntry parent;

		internal DirectoryEntries(DirectoryEntry parent)
		{
			this.parent = parent;
		}

		public IEnumerator GetEnumerator()
		{
			List<DirectoryEntry> children = new List<DirectoryEntry>();
			foreach (string name in Metabase.Children(parent.Key))
				children.Add(new DirectoryEntry(parent.Path + "/" + name));
			return children.GetEnumerator();
		}

		/// <summary>A new entry of the schema class; it is written by its CommitChanges.</summary>
		public DirectoryEntry Add(string name, string schemaClassName)
		{
			return new DirectoryEntry(parent.Path + "/" + name, schemaClassName);
		}

		/// <summary>Deletes the entry's key and all keys under it at once.</summary>
		public void Remove(DirectoryEntry entry)
		{
			Metabase.Remove(entry.Key);
		}
	}

	public class PropertyCollection
	{
		internal readonly Dictionary<string, object> Changed = new Dictionary<string, object>();

		public PropertyValueCollection this[string propertyName]
		{
			get { return new PropertyValueCollection(this, propertyName); }
		}
	}

	public class PropertyValueCollection
	{
		private PropertyCollection owner;
		private string name;

		internal PropertyValueCollection(PropertyCollection owner, string name)
		{
			this.owner = owner;
			this.name = name;
		}

		/// <summary>Sets the property's value; the properties callers set hold one value each.</summary>
		public object this[int index]
		{
			set { owner.Changed[name] = value; }
		}
	}

	/// <summary>The IIS web directory object (IIsWebVirtualDir) behind an entry.</summary>
	public class IIsObject
	{
		private DirectoryEntry entry;

		internal IIsObject(DirectoryEntry entry)
		{
			this.entry = entry;
		}

		/// <summary>Makes the entry an application of the given isolation mode in the pool.</summary>
		public void AppCreate3(int appMode, string appPoolId, bool createPool)
		{
			entry.Properties["AppIsolated"][0] = appMode;
			entry.Properties["AppPoolId"][0] = appPoolId;
			entry.CommitChanges();
		}
	}

	internal static class Metabase
	{
		private static string FilePath
		{
			get { return Path.Combine(Environment.GetEnvironmentVariable("SYSTEMROOT"), "system32/inetsrv/metabase.txt"); }
		}

		private static List<string[]> Read()
		{
			List<string[]> lines = new List<string[]>();
			if (File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath))
					if (line.Length > 0)
						lines.Add(line.Split(new char[] { '\t' }, 3));
			return lines;
		}

		private static void Write(List<string[]> lines)
		{
			List<string> text = new List<string>();
			foreach (string[] line in lines)
				text.Add(string.Join("\t", line));
			File.WriteAllLines(FilePath, text.ToArray());
		}

		private static bool Same(string a, string b)
		{
			return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
		}

		internal static List<string> Children(string key)
		{
			List<string> names = new List<string>();
			foreach (string[] line in Read())
				if (line[1] == "KeyType" && Same(line[0].Substring(0, Math.Max(line[0].LastIndexOf('/'), 0)), key))
					names.Add(line[0].Substring(line[0].LastIndexOf('/') + 1));
			return names;
		}

		internal static void Set(string key, List<KeyValuePair<string, object>> values)
		{
			List<string[]> lines = Read();
			foreach (KeyValuePair<string, object> value in values)
			{
				lines.RemoveAll(line => Same(line[0], key) && line[1] == value.Key);
				lines.Add(new string[] { key, value.Key, Convert.ToString(value.Value) });
			}
			Write(lines);
		}

		internal static void Remove(string key)
		{
			List<string[]> lines = Read();
			lines.RemoveAll(line => Same(line[0], key) || line[0].StartsWith(key + "/", StringComparison.OrdinalIgnoreCase));
			Write(lines);
		}
	}
}
