namespace InstallDesigner.Settings
{
  partial class PageAbout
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageAbout));
      this.labelCaption = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.buttonRegister = new System.Windows.Forms.Button();
      this.labelTrial = new System.Windows.Forms.Label();
      this.labelVersion = new System.Windows.Forms.Label();
      this.textBoxInfo = new System.Windows.Forms.TextBox();
      this.linkLabelWWW = new System.Windows.Forms.LinkLabel();
      this.labelCopyright = new System.Windows.Forms.Label();
      this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
      this.SuspendLayout();
      // 
      // labelCaption
      // 
      this.labelCaption.BackColor = System.Drawing.Color.FromArgb(192, 0, 0);
      this.labelCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.labelCaption.ForeColor = System.Drawing.Color.White;
      this.labelCaption.Location = new System.Drawing.Point(0, 0);
      this.labelCaption.Name = "labelCaption";
      this.labelCaption.Size = new System.Drawing.Size(402, 22);
      this.labelCaption.TabIndex = 0;
      this.labelCaption.Text = "About...";
      this.labelCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.buttonRegister);
      this.groupBox1.Controls.Add(this.labelTrial);
      this.groupBox1.Controls.Add(this.labelVersion);
      this.groupBox1.Controls.Add(this.textBoxInfo);
      this.groupBox1.Controls.Add(this.linkLabelWWW);
      this.groupBox1.Controls.Add(this.labelCopyright);
      this.groupBox1.Controls.Add(this.pictureBoxLogo);
      this.groupBox1.Location = new System.Drawing.Point(0, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(402, 317);
      this.groupBox1.TabIndex = 1;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "groupBox1";
      // 
      // buttonRegister
      // 
      this.buttonRegister.Location = new System.Drawing.Point(317, 206);
      this.buttonRegister.Name = "buttonRegister";
      this.buttonRegister.Size = new System.Drawing.Size(75, 23);
      this.buttonRegister.TabIndex = 16;
      this.buttonRegister.Text = "&Register...";
      this.buttonRegister.UseVisualStyleBackColor = true;
      this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
      // 
      // labelTrial
      // 
      this.labelTrial.AutoSize = true;
      this.labelTrial.ForeColor = System.Drawing.Color.Red;
      this.labelTrial.Location = new System.Drawing.Point(138, 211);
      this.labelTrial.Name = "labelTrial";
      this.labelTrial.Size = new System.Drawing.Size(127, 13);
      this.labelTrial.TabIndex = 15;
      this.labelTrial.Text = "Unregistered Trial version";
      // 
      // labelVersion
      // 
      this.labelVersion.AutoSize = true;
      this.labelVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.labelVersion.Location = new System.Drawing.Point(174, 111);
      this.labelVersion.Name = "labelVersion";
      this.labelVersion.Size = new System.Drawing.Size(54, 13);
      this.labelVersion.TabIndex = 14;
      this.labelVersion.Text = "v0.0.0.0";
      // 
      // textBoxInfo
      // 
      this.textBoxInfo.Location = new System.Drawing.Point(11, 240);
      this.textBoxInfo.Multiline = true;
      this.textBoxInfo.Name = "textBoxInfo";
      this.textBoxInfo.ReadOnly = true;
      this.textBoxInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.textBoxInfo.Size = new System.Drawing.Size(381, 71);
      this.textBoxInfo.TabIndex = 13;
      this.textBoxInfo.Text = resources.GetString("textBoxInfo.Text");
      // 
      // linkLabelWWW
      // 
      this.linkLabelWWW.AutoSize = true;
      this.linkLabelWWW.Location = new System.Drawing.Point(122, 165);
      this.linkLabelWWW.Name = "linkLabelWWW";
      this.linkLabelWWW.Size = new System.Drawing.Size(162, 13);
      this.linkLabelWWW.TabIndex = 12;
      this.linkLabelWWW.TabStop = true;
      this.linkLabelWWW.Text = "http://www.product-site.example/";
      this.linkLabelWWW.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelWWW_LinkClicked);
      // 
      // labelCopyright
      // 
      this.labelCopyright.AutoSize = true;
      this.labelCopyright.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.labelCopyright.Location = new System.Drawing.Point(74, 137);
      this.labelCopyright.Name = "labelCopyright";
      this.labelCopyright.Size = new System.Drawing.Size(238, 15);
      this.labelCopyright.TabIndex = 10;
      this.labelCopyright.Text = "Copyright (c) 2019 - 2023 Example Software Ltd.";
      // 
      // pictureBoxLogo
      // 
      this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLogo.Image")));
      this.pictureBoxLogo.Location = new System.Drawing.Point(90, 31);
      this.pictureBoxLogo.Name = "pictureBoxLogo";
      this.pictureBoxLogo.Size = new System.Drawing.Size(222, 67);
      this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.pictureBoxLogo.TabIndex = 9;
      this.pictureBoxLogo.TabStop = false;
      this.pictureBoxLogo.Click += new System.EventHandler(this.pictureBoxLogo_Click);
      // 
      // PageAbout
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.labelCaption);
      this.Controls.Add(this.groupBox1);
      this.Name = "PageAbout";
      this.Size = new System.Drawing.Size(402, 317);
      this.Load += new System.EventHandler(this.PageAbout_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Label labelCaption;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Button buttonRegister;
    private System.Windows.Forms.Label labelTrial;
    private System.Windows.Forms.Label labelVersion;
    private System.Windows.Forms.TextBox textBoxInfo;
    private System.Windows.Forms.LinkLabel linkLabelWWW;
    private System.Windows.Forms.Label labelCopyright;
    private System.Windows.Forms.PictureBox pictureBoxLogo;
  }
}
