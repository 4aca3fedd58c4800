namespace Syncfusion.Install.Utils
{
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// A short message shown while the window is busy.
	/// </summary>
	public interface IDisplayFeedback
	{
		void Display(string message);
		void Show();
		void Close();
	}

	/// <summary>
	/// Small fixed window in the middle of the screen showing one line of text.
	/// </summary>
	public class FeedbackForm : Form, IDisplayFeedback
	{
		Label label = new Label();

		public FeedbackForm()
		{
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(320, 60);
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			this.Controls.Add(label);
		}

		public void Display(string message)
		{
			label.Text = message;
		}
	}
}
