namespace MaskedEditBoxDemo
{
    public partial class MainForm
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Creates and lays out the controls: four rows of label, masked edit box, mask text box
        /// and apply button, the event log and the menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.maskedEditBox2 = new Syncfusion.Windows.Forms.Tools.MaskedEditBox();
            this.maskedEditBox3 = new Syncfusion.Windows.Forms.Tools.MaskedEditBox();
            this.maskedEditBox4 = new Syncfusion.Windows.Forms.Tools.MaskedEditBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBox5 = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItem1, this.menuItem3});
            this.menuItem1.Text = "&File";
            this.menuItem1.MenuItems.Add(this.menuItem2);
            this.menuItem2.Text = "E&xit";
            this.menuItem3.Text = "&Help";
            this.menuItem3.MenuItems.Add(this.menuItem4);
            this.menuItem4.Text = "&About...";
            // 
            // rows: label, masked edit box, its mask, apply button
            // 
            this.label1.Text = "Name:";
            this.label2.Text = "Date (mm/dd/yyyy):";
            this.label3.Text = "Phone number:";
            this.label4.Text = "Amount:";
            this.CodeGen_InitializeComponent();
            this.maskedEditBox2.Mask = "99/99/9999";
            this.maskedEditBox3.Mask = "(999) 000-0000";
            this.maskedEditBox4.Mask = "99,999.99";
            System.Windows.Forms.Label[] labels = {this.label1, this.label2, this.label3, this.label4};
            Syncfusion.Windows.Forms.Tools.MaskedEditBox[] boxes = {this.maskedEditBox1, this.maskedEditBox2, this.maskedEditBox3, this.maskedEditBox4};
            System.Windows.Forms.TextBox[] masks = {this.textBox1, this.textBox2, this.textBox3, this.textBox4};
            System.Windows.Forms.Button[] buttons = {this.button1, this.button2, this.button3, this.button4};
            for (int i = 0; i < 4; i++)
            {
                int y = 16 + i * 40;
                labels[i].Location = new System.Drawing.Point(16, y + 3);
                labels[i].Size = new System.Drawing.Size(120, 20);
                labels[i].Name = "label" + (i + 1);
                boxes[i].Location = new System.Drawing.Point(140, y);
                boxes[i].Size = new System.Drawing.Size(140, 20);
                boxes[i].Name = "maskedEditBox" + (i + 1);
                boxes[i].TabIndex = i * 3;
                masks[i].Location = new System.Drawing.Point(296, y);
                masks[i].Size = new System.Drawing.Size(130, 20);
                masks[i].Name = "textBox" + (i + 1);
                masks[i].TabIndex = i * 3 + 1;
                buttons[i].Location = new System.Drawing.Point(436, y - 2);
                buttons[i].Size = new System.Drawing.Size(80, 24);
                buttons[i].Name = "button" + (i + 1);
                buttons[i].TabIndex = i * 3 + 2;
                buttons[i].Text = "Set Mask";
            }
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBox5);
            this.groupBox3.Location = new System.Drawing.Point(16, 176);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(500, 180);
            this.groupBox3.TabIndex = 12;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Event Log";
            // 
            // textBox5
            // 
            this.textBox5.Location = new System.Drawing.Point(8, 20);
            this.textBox5.Multiline = true;
            this.textBox5.Name = "textBox5";
            this.textBox5.ReadOnly = true;
            this.textBox5.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox5.Size = new System.Drawing.Size(484, 150);
            this.textBox5.TabIndex = 0;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(536, 372);
            this.Controls.AddRange(labels);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {this.maskedEditBox2, this.maskedEditBox3, this.maskedEditBox4});
            this.Controls.AddRange(masks);
            this.Controls.AddRange(buttons);
            this.Controls.Add(this.groupBox3);
            this.Menu = this.mainMenu1;
            this.Name = "MainForm";
            this.Text = "MaskedEditBox Demo";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
