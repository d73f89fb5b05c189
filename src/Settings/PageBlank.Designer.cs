namespace InstallDesigner.Settings
{
  partial class PageBlank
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
      this.labelDescription = new System.Windows.Forms.Label();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // labelCaption
      // 
      this.labelCaption.BackColor = System.Drawing.SystemColors.ControlDarkDark;
      this.labelCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.labelCaption.ForeColor = System.Drawing.Color.White;
      this.labelCaption.Location = new System.Drawing.Point(0, 0);
      this.labelCaption.Name = "labelCaption";
      this.labelCaption.Size = new System.Drawing.Size(402, 22);
      this.labelCaption.TabIndex = 0;
      this.labelCaption.Text = "<Blank page>";
      this.labelCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.labelDescription);
      this.groupBox1.Location = new System.Drawing.Point(0, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(402, 317);
      this.groupBox1.TabIndex = 1;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "groupBox1";
      // 
      // labelDescription
      // 
      this.labelDescription.Location = new System.Drawing.Point(6, 69);
      this.labelDescription.Name = "labelDescription";
      this.labelDescription.Size = new System.Drawing.Size(392, 120);
      this.labelDescription.TabIndex = 0;
      this.labelDescription.Text = "<Description>";
      // 
      // PageBlank
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.labelCaption);
      this.Controls.Add(this.groupBox1);
      this.Name = "PageBlank";
      this.Size = new System.Drawing.Size(402, 317);
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Label labelCaption;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Label labelDescription;
  }
}
