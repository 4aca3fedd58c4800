/*
 * Drives the demo's MainForm in-process. Each test opens a fresh shown window, finds its controls
 * by name, and types into the masked box by passing character messages through the box's own
 * message handling. It then checks three things: the box text, the event log in textBox5, and the
 * form's private error provider.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using DemoCommon;
using MaskedEditBoxDemo;
using Syncfusion.Windows.Forms.Tools;
using Xunit;

namespace Program.Tests
{
	[Collection("Windows")]
	public class MaskedEditBoxDemoTests
	{
		/// <summary>
		/// Find searches nested containers too; taking [0] throws IndexOutOfRangeException when no
		/// control has that name.
		/// </summary>
		static T Get<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		// Types as the keyboard does: a WM_CHAR message for each character through the box's own
		// message handling.
		static void Type(Control box, string text)
		{
			// WndProc is protected, so it is reached by reflection on Control; Invoke still runs
			// the box's own override. Reading box.Handle creates the window handle if it is
			// missing.
			MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (char c in text)
				wndProc.Invoke(box, new object[] { Message.Create(box.Handle, 0x0102, (IntPtr)c, IntPtr.Zero) });
		}

		static MainForm Open()
		{
			MainForm form = new MainForm();
			// Show creates the handles, and DoEvents drains pending messages so load-time work is
			// done before a test reads the controls.
			form.Show();
			Application.DoEvents();
			return form;
		}

		[Fact]
		public void TypedNameTakesTheMaskCaseRules()
		{
			using (MainForm form = Open())
			{
				Assert.Equal(">?<????????????", Get<TextBox>(form, "textBox1").Text);
				MaskedEditBox box = Get<MaskedEditBox>(form, "maskedEditBox1");
				// The mask ">?<…" makes the first letter upper case and the rest lower, so
				// "jOHNSON" becomes "Johnson". TrimEnd drops the unfilled positions.
				Type(box, "jOHNSON");
				Assert.Equal("Johnson", box.Text.TrimEnd());
				Assert.Equal("", Get<TextBox>(form, "textBox5").Text);
			}
		}

		[Fact]
		public void RefusedCharacterIsLoggedAndFlagsTheBox()
		{
			using (MainForm form = Open())
			{
				MaskedEditBox box = Get<MaskedEditBox>(form, "maskedEditBox1");
				ErrorProvider errors = (ErrorProvider)typeof(MainForm).GetField("errorProvider1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				// Ctrl+C, Ctrl+X, Ctrl+V, Ctrl+Z are no text the mask refuses.
				Type(box, "\x03\x18\x16\x1a");
				Assert.Equal("", Get<TextBox>(form, "textBox5").Text);
				Assert.Equal("", errors.GetError(box));
				// "a" and "b" fill the first two letter positions as "Ab". The "7" at position 2
				// is refused, which logs one line and puts the same text on the error provider.
				Type(box, "ab7");
				string line = "Event: ValidationError InvalidText: 7 Position: 2\r\n";
				Assert.Equal(line, Get<TextBox>(form, "textBox5").Text);
				Assert.Equal(line, errors.GetError(box));
				Assert.Equal("Ab", box.Text.TrimEnd());
			}
		}

		[Fact]
		public void SetMaskAppliesTheTextWithTheBoxSeparators()
		{
			using (MainForm form = Open())
			{
				MaskedEditBox box = Get<MaskedEditBox>(form, "maskedEditBox1");
				Get<TextBox>(form, "textBox1").Text = "00/00 00:00";
				Get<Button>(form, "button1").PerformClick();
				Assert.Equal("00/00 00:00", box.Mask);
				// The mask's "/" shows as "-" in this box, so "12310945" reads "12-31 09:45".
				Type(box, "12310945");
				Assert.Equal("12-31 09:45", box.Text);
			}
		}

		[Fact]
		public void AboutListsTheLoadedAssemblies()
		{
			using (MainForm form = Open())
			{
				ListView list = null;
				EventHandler idle = null;
				// The handler runs on Application.Idle while the About form is open during the
				// click. It removes itself first so that it acts only once, and it closes the form
				// so that PerformClick can return.
				idle = delegate
				{
					foreach (Form open in Application.OpenForms)
					{
						if (open is AboutForm)
						{
							Application.Idle -= idle;
							list = (ListView)open.Controls.Find("assemblies", false)[0];
							open.Close();
							return;
						}
					}
				};
				Application.Idle += idle;
				form.Menu.MenuItems[1].MenuItems[0].PerformClick();
				Assert.NotNull(list);
				string tools = typeof(MaskedEditBox).Assembly.GetName().Version.ToString();
				ListViewItem item = null;
				foreach (ListViewItem i in list.Items)
					if (i.Text == "Syncfusion.Tools.Windows")
						item = i;
				// item stays null when no row is named "Syncfusion.Tools.Windows", and then
				// SubItems throws.
				Assert.Equal(tools, item.SubItems[1].Text);
			}
		}
	}
}
