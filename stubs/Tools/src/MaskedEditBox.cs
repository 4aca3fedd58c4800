// Stand-in for the vendor's Syncfusion.Windows.Forms.Tools.MaskedEditBox: a masked text box that
// hands its work on to WinForms' own MaskedTextBox (and its MaskedTextProvider). The mask language
// is WinForms' own; the separator placeholders (':', '/', '.', ',') are translated into the box's
// own separator characters, and a refused entry raises ValidationError.
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	public enum ClipModes
	{
		IncludeLiterals,
		ExcludeLiterals
	}

	public delegate void ValidationErrorEventHandler(object sender, ValidationErrorArgs e);

	public class ValidationErrorArgs : EventArgs
	{
		private string invalidText;
		private int startPosition;

		public ValidationErrorArgs(string invalidText, int startPosition)
		{
			this.invalidText = invalidText;
			this.startPosition = startPosition;
		}

		public string InvalidText
		{
			get { return invalidText; }
		}

		public int StartPosition
		{
			get { return startPosition; }
		}
	}

	public class MaskedEditBox : MaskedTextBox
	{
		private string mask = "";
		private string entered = "";
		private char timeSeparator = CultureInfo.CurrentCulture.DateTimeFormat.TimeSeparator[0];
		private char dateSeparator = CultureInfo.CurrentCulture.DateTimeFormat.DateSeparator[0];
		private char decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
		private char thousandSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator[0];

		public event ValidationErrorEventHandler ValidationError;

		public MaskedEditBox()
		{
			MaskInputRejected += new MaskInputRejectedEventHandler(Rejected);
		}

		public bool AllowPrompt
		{
			get { return AllowPromptAsInput; }
			set { AllowPromptAsInput = value; }
		}

		public new string Mask
		{
			get { return mask; }
			set { mask = value == null ? "" : value; ApplyMask(); }
		}

		public ClipModes ClipMode
		{
			get { return CutCopyMaskFormat == MaskFormat.IncludeLiterals ? ClipModes.IncludeLiterals : ClipModes.ExcludeLiterals; }
			set { CutCopyMaskFormat = value == ClipModes.IncludeLiterals ? MaskFormat.IncludeLiterals : MaskFormat.ExcludePromptAndLiterals; }
		}

		public char TimeSeparator
		{
			get { return timeSeparator; }
			set { timeSeparator = value; ApplyMask(); }
		}

		public char DateSeparator
		{
			get { return dateSeparator; }
			set { dateSeparator = value; ApplyMask(); }
		}

		public char DecimalSeparator
		{
			get { return decimalSeparator; }
			set { decimalSeparator = value; ApplyMask(); }
		}

		public char ThousandSeparator
		{
			get { return thousandSeparator; }
			set { thousandSeparator = value; ApplyMask(); }
		}

		public override string Text
		{
			get { return base.Text; }
			set { entered = value; base.Text = value; }
		}

		// WinForms' mask takes the culture's separators for ':', '/', '.' and ','; this box puts its
		// own in their place as escaped literals.
		private void ApplyMask()
		{
			StringBuilder s = new StringBuilder();
			for (int i = 0; i < mask.Length; i++)
			{
				char c = mask[i];
				if (c == '\\' && i + 1 < mask.Length)
					s.Append(c).Append(mask[++i]);
				else if (c == ':')
					s.Append('\\').Append(timeSeparator);
				else if (c == '/')
					s.Append('\\').Append(dateSeparator);
				else if (c == '.')
					s.Append('\\').Append(decimalSeparator);
				else if (c == ',')
					s.Append('\\').Append(thousandSeparator);
				else
					s.Append(c);
			}
			base.Mask = s.ToString();
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			entered = e.KeyChar.ToString();
			base.OnKeyPress(e);
		}

		private void Rejected(object sender, MaskInputRejectedEventArgs e)
		{
			// Mono's box also rejects control keys (Ctrl+C, Ctrl+V...): they are no refused text.
			if (ValidationError != null && !(entered.Length == 1 && char.IsControl(entered[0])))
				ValidationError(this, new ValidationErrorArgs(entered, e.Position));
		}
	}
}
