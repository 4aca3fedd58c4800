// Stand-in for the toolbox of the Visual Studio 2005 automation object (see Dte.cs): its tabs and
// items, kept in toolbox.txt, which every change rewrites. Members that 005 doesn't call throw
// NotImplementedException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace StudioAutomation
{
	public class Toolbox : EnvDTE.ToolBox
	{
		readonly TabList tabs;

		public Toolbox(TabList tabs)
		{
			this.tabs = tabs;
		}

		public EnvDTE.ToolBoxTabs ToolBoxTabs => tabs;

		public EnvDTE.DTE DTE => throw new NotImplementedException();
		public EnvDTE.Window Parent => throw new NotImplementedException();
		public EnvDTE.ToolBoxTab ActiveTab => throw new NotImplementedException();
	}

	public class TabList : EnvDTE.ToolBoxTabs
	{
		readonly string file;
		internal readonly List<Tab> Tabs = new List<Tab>();

		public TabList(string file)
		{
			this.file = file;
			if (!File.Exists(file))
				return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 1)
					Tabs.Add(new Tab(this, line));
				else
					Tabs[Tabs.Count - 1].Items.Add(new Item(parts[1], parts[2]));
			}
		}

		internal void Save()
		{
			List<string> lines = new List<string>();
			foreach (Tab tab in Tabs)
			{
				lines.Add(tab.Name);
				foreach (Item item in tab.Items)
					lines.Add("\t" + item.Name + "\t" + item.Data);
			}
			File.WriteAllLines(file, lines.ToArray());
		}

		/// <summary>Goes over a copy, so that tabs can be deleted on the way.</summary>
		public IEnumerator GetEnumerator() => new List<Tab>(Tabs).GetEnumerator();

		public EnvDTE.ToolBoxTab Add(string Name)
		{
			Tab tab = new Tab(this, Name);
			Tabs.Add(tab);
			Save();
			return tab;
		}

		public EnvDTE.DTE DTE => throw new NotImplementedException();
		public EnvDTE.ToolBox Parent => throw new NotImplementedException();
		public int Count => throw new NotImplementedException();
		public EnvDTE.ToolBoxTab Item(object index) => throw new NotImplementedException();
	}

	/// <summary>A tab and its items.</summary>
	public class Tab : EnvDTE.ToolBoxTab, EnvDTE.ToolBoxItems
	{
		readonly TabList tabs;
		internal readonly List<Item> Items = new List<Item>();

		public Tab(TabList tabs, string name)
		{
			this.tabs = tabs;
			Name = name;
		}

		public string Name { get; set; }
		public EnvDTE.ToolBoxItems ToolBoxItems => this;

		public void Activate()
		{
			// Nothing to show: this toolbox has no window.
		}

		public void Delete()
		{
			tabs.Tabs.Remove(this);
			tabs.Save();
		}

		/// <summary>Adds the component file once: adding it again gives the item already there.</summary>
		public EnvDTE.ToolBoxItem Add(string Name, object Data, EnvDTE.vsToolBoxItemFormat Format)
		{
			// Format is ignored here, and Data must be the path of an existing file, whereas the
			// IDE reads Data according to Format.
			string file = (string)Data;
			if (!File.Exists(file))
				throw new FileNotFoundException("No such component file.", file);
			foreach (Item item in Items)
				if (item.Data == file)
					return item;
			Item added = new Item(Name, file);
			Items.Add(added);
			tabs.Save();
			return added;
		}

		public EnvDTE.ToolBoxTabs Collection => throw new NotImplementedException();
		public EnvDTE.DTE DTE => throw new NotImplementedException();
		public bool ListView { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public EnvDTE.ToolBoxTab Parent => throw new NotImplementedException();
		public int Count => throw new NotImplementedException();
		public EnvDTE.ToolBoxItem SelectedItem => throw new NotImplementedException();
		public IEnumerator GetEnumerator() => throw new NotImplementedException();
		public EnvDTE.ToolBoxItem Item(object index) => throw new NotImplementedException();
	}

	public class Item : EnvDTE.ToolBoxItem
	{
		internal readonly string Data;

		public Item(string name, string data)
		{
			Name = name;
			Data = data;
		}

		public string Name { get; set; }

		public EnvDTE.ToolBoxItems Collection => throw new NotImplementedException();
		public EnvDTE.DTE DTE => throw new NotImplementedException();
		public void Delete() => throw new NotImplementedException();
		public void Select() => throw new NotImplementedException();
	}
}
