namespace InstallDesigner.Settings
{
    partial class PageEditorNsis
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelCaption = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBoxPath = new System.Windows.Forms.GroupBox();
            this.buttonPath = new System.Windows.Forms.Button();
            this.labelPath = new System.Windows.Forms.Label();
            this.linkLabelFillEvents = new System.Windows.Forms.LinkLabel();
            this.checkBoxFillEvents = new System.Windows.Forms.CheckBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.linkLabelGlobalVars = new System.Windows.Forms.LinkLabel();
            this.checkBoxGlobalVars = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBoxPath.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.BackColor = System.Drawing.Color.DarkOrange;
            this.labelCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelCaption.ForeColor = System.Drawing.Color.White;
            this.labelCaption.Location = new System.Drawing.Point(0, 0);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(402, 22);
            this.labelCaption.TabIndex = 0;
            this.labelCaption.Text = "NSIS settings";
            this.labelCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.linkLabelGlobalVars);
            this.groupBox1.Controls.Add(this.checkBoxGlobalVars);
            this.groupBox1.Controls.Add(this.groupBoxPath);
            this.groupBox1.Controls.Add(this.linkLabelFillEvents);
            this.groupBox1.Controls.Add(this.checkBoxFillEvents);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(402, 317);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // groupBoxPath
            // 
            this.groupBoxPath.Controls.Add(this.buttonPath);
            this.groupBoxPath.Controls.Add(this.labelPath);
            this.groupBoxPath.Location = new System.Drawing.Point(6, 75);
            this.groupBoxPath.Name = "groupBoxPath";
            this.groupBoxPath.Size = new System.Drawing.Size(390, 64);
            this.groupBoxPath.TabIndex = 10;
            this.groupBoxPath.TabStop = false;
            this.groupBoxPath.Text = "Path to NSIS compiler:";
            // 
            // buttonPath
            // 
            this.buttonPath.Location = new System.Drawing.Point(332, 27);
            this.buttonPath.Name = "buttonPath";
            this.buttonPath.Size = new System.Drawing.Size(43, 23);
            this.buttonPath.TabIndex = 1;
            this.buttonPath.Text = "...";
            this.buttonPath.UseVisualStyleBackColor = true;
            this.buttonPath.Click += new System.EventHandler(this.buttonPath_Click);
            // 
            // labelPath
            // 
            this.labelPath.AutoSize = true;
            this.labelPath.Location = new System.Drawing.Point(6, 32);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(29, 13);
            this.labelPath.TabIndex = 0;
            this.labelPath.Text = "(null)";
            // 
            // linkLabelFillEvents
            // 
            this.linkLabelFillEvents.AutoSize = true;
            this.linkLabelFillEvents.Location = new System.Drawing.Point(296, 38);
            this.linkLabelFillEvents.Name = "linkLabelFillEvents";
            this.linkLabelFillEvents.Size = new System.Drawing.Size(100, 13);
            this.linkLabelFillEvents.TabIndex = 9;
            this.linkLabelFillEvents.TabStop = true;
            this.linkLabelFillEvents.Text = "more details (online)";
            this.linkLabelFillEvents.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFillEvents_LinkClicked);
            // 
            // checkBoxFillEvents
            // 
            this.checkBoxFillEvents.AutoSize = true;
            this.checkBoxFillEvents.Checked = true;
            this.checkBoxFillEvents.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxFillEvents.Location = new System.Drawing.Point(6, 37);
            this.checkBoxFillEvents.Name = "checkBoxFillEvents";
            this.checkBoxFillEvents.Size = new System.Drawing.Size(239, 17);
            this.checkBoxFillEvents.TabIndex = 5;
            this.checkBoxFillEvents.Text = "&Fill generated Events with MessageBox script";
            this.checkBoxFillEvents.UseVisualStyleBackColor = true;
            this.checkBoxFillEvents.CheckedChanged += new System.EventHandler(this.checkBoxFillEvents_CheckedChanged);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "makensis.exe";
            this.openFileDialog.Filter = "makensis.exe|*.exe";
            // 
            // linkLabelGlobalVars
            // 
            this.linkLabelGlobalVars.AutoSize = true;
            this.linkLabelGlobalVars.Location = new System.Drawing.Point(296, 151);
            this.linkLabelGlobalVars.Name = "linkLabelGlobalVars";
            this.linkLabelGlobalVars.Size = new System.Drawing.Size(100, 13);
            this.linkLabelGlobalVars.TabIndex = 12;
            this.linkLabelGlobalVars.TabStop = true;
            this.linkLabelGlobalVars.Text = "more details (online)";
            this.linkLabelGlobalVars.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelGlobalVars_LinkClicked);
            // 
            // checkBoxGlobalVars
            // 
            this.checkBoxGlobalVars.AutoSize = true;
            this.checkBoxGlobalVars.Checked = true;
            this.checkBoxGlobalVars.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxGlobalVars.Location = new System.Drawing.Point(6, 150);
            this.checkBoxGlobalVars.Name = "checkBoxGlobalVars";
            this.checkBoxGlobalVars.Size = new System.Drawing.Size(219, 17);
            this.checkBoxGlobalVars.TabIndex = 11;
            this.checkBoxGlobalVars.Text = "&Generate controls as /GLOBAL variables";
            this.checkBoxGlobalVars.UseVisualStyleBackColor = true;
            this.checkBoxGlobalVars.CheckedChanged += new System.EventHandler(this.checkBoxFillEvents_CheckedChanged);
            // 
            // PageEditorNsis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelCaption);
            this.Controls.Add(this.groupBox1);
            this.Name = "PageEditorNsis";
            this.Size = new System.Drawing.Size(402, 317);
            this.Load += new System.EventHandler(this.PageEditor_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxPath.ResumeLayout(false);
            this.groupBoxPath.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelCaption;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxFillEvents;
        private System.Windows.Forms.LinkLabel linkLabelFillEvents;
        private System.Windows.Forms.GroupBox groupBoxPath;
        private System.Windows.Forms.Button buttonPath;
        private System.Windows.Forms.Label labelPath;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.LinkLabel linkLabelGlobalVars;
        private System.Windows.Forms.CheckBox checkBoxGlobalVars;
    }
}
