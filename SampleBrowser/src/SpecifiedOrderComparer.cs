/*
 * Orders full folder paths for Array.Sort using an optional order.ini, a semicolon-separated list
 * of names in the parent folder. Listed names sort by their list position, ignoring case, ahead of
 * unlisted ones. Pairs that are both unlisted, or all pairs when no usable file exists, fall back
 * to a culture-sensitive comparison of the full paths.
 */
namespace Syncfusion.Install.Utils
{
	using System;
	using System.IO;
	using System.Collections;

	using System.Windows.Forms;

	public class SpecifiedOrderComparer:IComparer
	{
		string[] orderKeys;
		static string OrderIniFileName = "order.ini";
		public SpecifiedOrderComparer(string path)
		{
			ReadOrderKeys(path);
		}


		#region IComparer Members

		public int Compare(object x, object y)
		{
			if (orderKeys == null)
			{
				return string.Compare(x as string,y as string);
			}
			string dirX = Path.GetFileName(x as string);
			string dirY = Path.GetFileName(y as string);
			int indexX = LocateEntry(dirX);
			int indexY = LocateEntry(dirY);
			if (indexX == -1 && indexY == -1)
			{
				return string.Compare(x as string,y as string);
			}
			if (indexX == -1)
				return 1;
			if (indexY == -1)
				return -1;
			if (indexX == indexY)
				return 0;
			// The difference of list indexes gives the order; e.g. a name at index 2 against one
			// at index 0 returns 2, placing the second first.
			return indexX - indexY;
		}
		int LocateEntry(string dir)
		{
			for(int i=0; i < orderKeys.GetLength(0); i++)
			{
				if (string.Compare(orderKeys[i],dir,true) == 0)
				{
					return i;
				}
			}
			return -1;
		}
		void ReadOrderKeys(string dir)
		{
			string fileName = string.Format(@"{0}\{1}",dir,OrderIniFileName);
			if (!File.Exists(fileName))
				return ;
			// Read the content,sperator is ';'
			using(StreamReader reader = new StreamReader(fileName))
			{
				string content = reader.ReadToEnd();
				// Everything after the last ';' is dropped, so each entry must end with ';'. For
				// example, "b;a;c" keeps only b and a, and a file with no ';' leaves orderKeys
				// null.
				int lastIndex = content.LastIndexOf(';');
				if (lastIndex == -1)
					return ;
				content = content.Substring(0,lastIndex);
				orderKeys = content.Split(';');
				for (int i=0; i < orderKeys.GetLength(0); i++)
				{
					orderKeys[i] = orderKeys[i].Trim().ToLower();
				}
			}
		}

		#endregion
	}
}
