/*
 * Shows a small centered window with no control box, filled by a waiting-gradient progress bar.
 * Callers drive the bar through the public progressBar field, and the ValueChanged handler
 * supplies its text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms;

namespace Syncfusion.Install.Utils
{
    /// <summary>
    /// Summary description for ProgressForm.
    /// </summary>
    public class ProgressForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Public so the code that shows this form can set Value directly.
        /// </summary>
        public Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private System.ComponentModel.Container components = null;

        public ProgressForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.BackGradientEndColor = System.Drawing.Color.Azure;
            this.progressBar.BackGradientStartColor = System.Drawing.Color.Lavender;
            this.progressBar.BackgroundStyle = Syncfusion.Windows.Forms.Tools.ProgressBarBackgroundStyles.Gradient;
            this.progressBar.BackMultipleColors = new System.Drawing.Color[0];
            this.progressBar.BackSegments = false;
            this.progressBar.BackTubeEndColor = System.Drawing.Color.White;
            this.progressBar.BackTubeStartColor = System.Drawing.Color.LightGray;
            this.progressBar.Border3DStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.progressBar.BorderColor = System.Drawing.Color.Black;
            this.progressBar.CustomWaitingRender = false;
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.progressBar.FontColor = System.Drawing.Color.Black;
            this.progressBar.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.progressBar.ForegroundImage = null;
            this.progressBar.GradientEndColor = System.Drawing.Color.Lime;
            this.progressBar.GradientStartColor = System.Drawing.Color.Red;
            this.progressBar.MultipleColors = new System.Drawing.Color[0];
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressStyle = Syncfusion.Windows.Forms.Tools.ProgressBarStyles.WaitingGradient;
            this.progressBar.SegmentWidth = 20;
            this.progressBar.Size = new System.Drawing.Size(416, 48);
            this.progressBar.TabIndex = 0;
            this.progressBar.TextStyle = Syncfusion.Windows.Forms.Tools.ProgressBarTextStyles.Custom;
            this.progressBar.ThemesEnabled = false;
            this.progressBar.TubeEndColor = System.Drawing.Color.PowderBlue;
            this.progressBar.TubeStartColor = System.Drawing.Color.CornflowerBlue;
            this.progressBar.Value = 0;
            this.progressBar.WaitingGradientWidth = 400;
            this.progressBar.ValueChanged += new Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventHandler(this.progressBar_ValueChanged);
            // 
            // ProgressForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(416, 48);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.progressBar});
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private void progressBar_ValueChanged(object sender, Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventArgs e)
        {
            // With TextStyle set to Custom, the label comes from this handler; the Loading Samples
            // text is set only once the value is above zero.
            e.Handled = true;
            if (progressBar.Value > 0)
            {
                e.Text = "Loading Samples...";
            }
        }

    }
}
