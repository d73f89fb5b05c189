/*
 * Shows a two-choice dialog with a caption, two option labels and two icons. Each radio button's
 * CheckedChanged handler stores 1 or 2 in SelectedOption, which callers read after the dialog
 * returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using InstallDesigner.Scripts;

namespace InstallDesigner
{
	public class ChooseForm : Form
	{
		private Button buttonOK;
		private GroupBox groupBox1;
		private RadioButton radioButtonOption1;
		private RadioButton radioButtonOption2;
		private PictureBox pictureBox2;
		private PictureBox pictureBox1;
		
		public int SelectedOption;
		
		public ChooseForm(string caption, string textOption1, string textOption2, Image picture1, Image picture2)
		{
			InitializeComponent();
			
			this.Text = caption;
			this.groupBox1.Text = caption;
			this.radioButtonOption1.Text = textOption1;
			this.radioButtonOption2.Text = textOption2;
			this.pictureBox1.Image = picture1;
			this.pictureBox2.Image = picture2;
		}
		
		private void ChooseForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Zero means neither radio button has raised CheckedChanged yet, so OK and the
			// window's close box both leave the dialog open until an option is picked.
			if (SelectedOption == 0)
				e.Cancel = true;
		}
		
		void RadioButtonOption1_CheckedChanged(object sender, EventArgs e)
		{
			SelectedOption = 1;
		}
		
		void RadioButtonOption2_CheckedChanged(object sender, EventArgs e)
		{
			SelectedOption = 2;
		}
		
		void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.radioButtonOption1 = new System.Windows.Forms.RadioButton();
			this.radioButtonOption2 = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(264, 140);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pictureBox2);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.radioButtonOption1);
            this.groupBox1.Controls.Add(this.radioButtonOption2);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(326, 111);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(18, 58);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(32, 32);
            this.pictureBox2.TabIndex = 4;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(18, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // radioButtonOption1
            // 
            this.radioButtonOption1.AutoSize = true;
            this.radioButtonOption1.Location = new System.Drawing.Point(66, 35);
            this.radioButtonOption1.Name = "radioButtonOption1";
            this.radioButtonOption1.Size = new System.Drawing.Size(85, 17);
            this.radioButtonOption1.TabIndex = 0;
            this.radioButtonOption1.TabStop = true;
            this.radioButtonOption1.Text = "radioButton1";
            this.radioButtonOption1.UseVisualStyleBackColor = true;
            this.radioButtonOption1.CheckedChanged += new System.EventHandler(this.RadioButtonOption1_CheckedChanged);
            // 
            // radioButtonOption2
            // 
            this.radioButtonOption2.AutoSize = true;
            this.radioButtonOption2.Location = new System.Drawing.Point(66, 73);
            this.radioButtonOption2.Name = "radioButtonOption2";
            this.radioButtonOption2.Size = new System.Drawing.Size(85, 17);
            this.radioButtonOption2.TabIndex = 2;
            this.radioButtonOption2.TabStop = true;
            this.radioButtonOption2.Text = "radioButton2";
            this.radioButtonOption2.UseVisualStyleBackColor = true;
            this.radioButtonOption2.CheckedChanged += new System.EventHandler(this.RadioButtonOption2_CheckedChanged);
            // 
            // ChooseForm
            // 
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(351, 176);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ChooseForm";
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChooseForm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}
	}
}
