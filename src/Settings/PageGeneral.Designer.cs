namespace InstallDesigner.Settings
{
    partial class PageGeneral
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelCaption = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numericUpDownGridSize = new System.Windows.Forms.NumericUpDown();
            this.labelGridSize = new System.Windows.Forms.Label();
            this.linkLabelSnapGrid = new System.Windows.Forms.LinkLabel();
            this.checkBoxSnapGrid = new System.Windows.Forms.CheckBox();
            this.linkLabelShowGrid = new System.Windows.Forms.LinkLabel();
            this.checkBoxShowGrid = new System.Windows.Forms.CheckBox();
            this.buttonCheckNow = new System.Windows.Forms.Button();
            this.checkBoxCheckNewversion = new System.Windows.Forms.CheckBox();
            this.checkBoxShowTipOfTheDay = new System.Windows.Forms.CheckBox();
            this.linkLabelAllowMultiOpen = new System.Windows.Forms.LinkLabel();
            this.checkBoxAllowMultiOpen = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGridSize)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.BackColor = System.Drawing.Color.Black;
            this.labelCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelCaption.ForeColor = System.Drawing.Color.White;
            this.labelCaption.Location = new System.Drawing.Point(0, 0);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(402, 22);
            this.labelCaption.TabIndex = 0;
            this.labelCaption.Text = "General settings";
            this.labelCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.linkLabelAllowMultiOpen);
            this.groupBox1.Controls.Add(this.checkBoxAllowMultiOpen);
            this.groupBox1.Controls.Add(this.numericUpDownGridSize);
            this.groupBox1.Controls.Add(this.labelGridSize);
            this.groupBox1.Controls.Add(this.linkLabelSnapGrid);
            this.groupBox1.Controls.Add(this.checkBoxSnapGrid);
            this.groupBox1.Controls.Add(this.linkLabelShowGrid);
            this.groupBox1.Controls.Add(this.checkBoxShowGrid);
            this.groupBox1.Controls.Add(this.buttonCheckNow);
            this.groupBox1.Controls.Add(this.checkBoxCheckNewversion);
            this.groupBox1.Controls.Add(this.checkBoxShowTipOfTheDay);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(402, 317);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // numericUpDownGridSize
            // 
            this.numericUpDownGridSize.Location = new System.Drawing.Point(341, 129);
            this.numericUpDownGridSize.Name = "numericUpDownGridSize";
            this.numericUpDownGridSize.Size = new System.Drawing.Size(55, 20);
            this.numericUpDownGridSize.TabIndex = 13;
            this.numericUpDownGridSize.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownGridSize.ValueChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            // 
            // labelGridSize
            // 
            this.labelGridSize.AutoSize = true;
            this.labelGridSize.Location = new System.Drawing.Point(6, 131);
            this.labelGridSize.Name = "labelGridSize";
            this.labelGridSize.Size = new System.Drawing.Size(123, 13);
            this.labelGridSize.TabIndex = 12;
            this.labelGridSize.Text = "Grid size (square,  pixels)";
            // 
            // linkLabelSnapGrid
            // 
            this.linkLabelSnapGrid.AutoSize = true;
            this.linkLabelSnapGrid.Location = new System.Drawing.Point(299, 207);
            this.linkLabelSnapGrid.Name = "linkLabelSnapGrid";
            this.linkLabelSnapGrid.Size = new System.Drawing.Size(100, 13);
            this.linkLabelSnapGrid.TabIndex = 11;
            this.linkLabelSnapGrid.TabStop = true;
            this.linkLabelSnapGrid.Text = "more details (online)";
            this.linkLabelSnapGrid.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSnapGrid_LinkClicked);
            // 
            // checkBoxSnapGrid
            // 
            this.checkBoxSnapGrid.AutoSize = true;
            this.checkBoxSnapGrid.Checked = true;
            this.checkBoxSnapGrid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSnapGrid.Location = new System.Drawing.Point(9, 206);
            this.checkBoxSnapGrid.Name = "checkBoxSnapGrid";
            this.checkBoxSnapGrid.Size = new System.Drawing.Size(83, 17);
            this.checkBoxSnapGrid.TabIndex = 10;
            this.checkBoxSnapGrid.Text = "Snap to &grid";
            this.checkBoxSnapGrid.UseVisualStyleBackColor = true;
            this.checkBoxSnapGrid.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            // 
            // linkLabelShowGrid
            // 
            this.linkLabelShowGrid.AutoSize = true;
            this.linkLabelShowGrid.Location = new System.Drawing.Point(299, 175);
            this.linkLabelShowGrid.Name = "linkLabelShowGrid";
            this.linkLabelShowGrid.Size = new System.Drawing.Size(100, 13);
            this.linkLabelShowGrid.TabIndex = 9;
            this.linkLabelShowGrid.TabStop = true;
            this.linkLabelShowGrid.Text = "more details (online)";
            this.linkLabelShowGrid.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelShowGrid_LinkClicked);
            // 
            // checkBoxShowGrid
            // 
            this.checkBoxShowGrid.AutoSize = true;
            this.checkBoxShowGrid.Checked = true;
            this.checkBoxShowGrid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowGrid.Location = new System.Drawing.Point(9, 174);
            this.checkBoxShowGrid.Name = "checkBoxShowGrid";
            this.checkBoxShowGrid.Size = new System.Drawing.Size(116, 17);
            this.checkBoxShowGrid.TabIndex = 8;
            this.checkBoxShowGrid.Text = "Show &designer grid";
            this.checkBoxShowGrid.UseVisualStyleBackColor = true;
            this.checkBoxShowGrid.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            // 
            // buttonCheckNow
            // 
            this.buttonCheckNow.Location = new System.Drawing.Point(296, 65);
            this.buttonCheckNow.Name = "buttonCheckNow";
            this.buttonCheckNow.Size = new System.Drawing.Size(100, 23);
            this.buttonCheckNow.TabIndex = 7;
            this.buttonCheckNow.Text = "Check &now";
            this.buttonCheckNow.UseVisualStyleBackColor = true;
            this.buttonCheckNow.Click += new System.EventHandler(this.buttonCheckNow_Click);
            // 
            // checkBoxCheckNewversion
            // 
            this.checkBoxCheckNewversion.AutoSize = true;
            this.checkBoxCheckNewversion.Checked = true;
            this.checkBoxCheckNewversion.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCheckNewversion.Location = new System.Drawing.Point(6, 69);
            this.checkBoxCheckNewversion.Name = "checkBoxCheckNewversion";
            this.checkBoxCheckNewversion.Size = new System.Drawing.Size(167, 17);
            this.checkBoxCheckNewversion.TabIndex = 6;
            this.checkBoxCheckNewversion.Text = "&Check new version on startup";
            this.checkBoxCheckNewversion.UseVisualStyleBackColor = true;
            this.checkBoxCheckNewversion.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            // 
            // checkBoxShowTipOfTheDay
            // 
            this.checkBoxShowTipOfTheDay.AutoSize = true;
            this.checkBoxShowTipOfTheDay.Checked = true;
            this.checkBoxShowTipOfTheDay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowTipOfTheDay.Location = new System.Drawing.Point(6, 37);
            this.checkBoxShowTipOfTheDay.Name = "checkBoxShowTipOfTheDay";
            this.checkBoxShowTipOfTheDay.Size = new System.Drawing.Size(203, 17);
            this.checkBoxShowTipOfTheDay.TabIndex = 5;
            this.checkBoxShowTipOfTheDay.Text = "&Show Tip Of the Day dialog at startup";
            this.checkBoxShowTipOfTheDay.UseVisualStyleBackColor = true;
            this.checkBoxShowTipOfTheDay.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            // 
            // linkLabelAllowMultiOpen
            // 
            this.linkLabelAllowMultiOpen.AutoSize = true;
            this.linkLabelAllowMultiOpen.Location = new System.Drawing.Point(299, 239);
            this.linkLabelAllowMultiOpen.Name = "linkLabelAllowMultiOpen";
            this.linkLabelAllowMultiOpen.Size = new System.Drawing.Size(100, 13);
            this.linkLabelAllowMultiOpen.TabIndex = 15;
            this.linkLabelAllowMultiOpen.TabStop = true;
            this.linkLabelAllowMultiOpen.Text = "more details (online)";
            this.linkLabelAllowMultiOpen.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAllowMultiOpen_LinkClicked);
            // 
            // checkBoxAllowMultiOpen
            // 
            this.checkBoxAllowMultiOpen.AutoSize = true;
            this.checkBoxAllowMultiOpen.Checked = true;
            this.checkBoxAllowMultiOpen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAllowMultiOpen.Location = new System.Drawing.Point(9, 238);
            this.checkBoxAllowMultiOpen.Name = "checkBoxAllowMultiOpen";
            this.checkBoxAllowMultiOpen.Size = new System.Drawing.Size(244, 17);
            this.checkBoxAllowMultiOpen.TabIndex = 14;
            this.checkBoxAllowMultiOpen.Text = "&Allow the same file to be opened multiple times";
            this.checkBoxAllowMultiOpen.UseVisualStyleBackColor = true;
            this.checkBoxAllowMultiOpen.CheckedChanged += new System.EventHandler(this.anyControl_CheckedChanged);
            // 
            // PageGeneral
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelCaption);
            this.Controls.Add(this.groupBox1);
            this.Name = "PageGeneral";
            this.Size = new System.Drawing.Size(402, 317);
            this.Load += new System.EventHandler(this.PageGeneral_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownGridSize)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelCaption;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxShowTipOfTheDay;
        private System.Windows.Forms.Button buttonCheckNow;
        private System.Windows.Forms.CheckBox checkBoxCheckNewversion;
        private System.Windows.Forms.CheckBox checkBoxShowGrid;
        private System.Windows.Forms.LinkLabel linkLabelShowGrid;
        private System.Windows.Forms.LinkLabel linkLabelSnapGrid;
        private System.Windows.Forms.CheckBox checkBoxSnapGrid;
        private System.Windows.Forms.NumericUpDown numericUpDownGridSize;
        private System.Windows.Forms.Label labelGridSize;
        private System.Windows.Forms.LinkLabel linkLabelAllowMultiOpen;
        private System.Windows.Forms.CheckBox checkBoxAllowMultiOpen;
    }
}
