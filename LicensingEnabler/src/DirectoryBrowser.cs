/*
 * Wraps a FolderBrowserDialog rooted at My Computer. Set Description, call ShowDialog, then read
 * ReturnPath, which holds the chosen folder after OK and is reset to empty on any other result, so
 * an old choice never survives a cancelled dialog.
 */
using System.Windows.Forms.Design;

namespace EnableLicensing
{
	public class DirectoryBrowser : System.Windows.Forms.Design.FolderNameEditor
	{
		private string _description = @"Choose Directory";
		private string _returnPath  = string.Empty;

		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}
		public string ReturnPath
		{
			get
			{
				return _returnPath;
			}
		}
		// WinForms' own dialog: Mono's FolderNameEditor.FolderBrowser.ShowDialog is not implemented.
		private System.Windows.Forms.FolderBrowserDialog fb = new System.Windows.Forms.FolderBrowserDialog();

		public DirectoryBrowser()
		{
		}

		public System.Windows.Forms.DialogResult ShowDialog()
		{
			fb.Description    = _description;
			fb.RootFolder     = System.Environment.SpecialFolder.MyComputer;
			System.Windows.Forms.DialogResult result = fb.ShowDialog();
			if(result == System.Windows.Forms.DialogResult.OK)
			{
				_returnPath = fb.SelectedPath;
			}
			else
			{
				_returnPath = string.Empty;
			}
			return result;
		}
	}
}
