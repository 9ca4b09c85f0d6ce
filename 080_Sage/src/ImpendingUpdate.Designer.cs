namespace Sage
{
  partial class ImpendingUpdate
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImpendingUpdate));
      this.OK_Button = new System.Windows.Forms.Button();
      this.Message_RichTextBox = new System.Windows.Forms.RichTextBox();
      this.Countdown_Timer = new System.Windows.Forms.Timer(this.components);
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // OK_Button
      // 
      this.OK_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.OK_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.OK_Button.Location = new System.Drawing.Point(537, 126);
      this.OK_Button.Name = "OK_Button";
      this.OK_Button.Size = new System.Drawing.Size(75, 23);
      this.OK_Button.TabIndex = 0;
      this.OK_Button.Text = "OK";
      this.OK_Button.UseVisualStyleBackColor = true;
      this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
      // 
      // Message_RichTextBox
      // 
      this.Message_RichTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.Message_RichTextBox.BackColor = System.Drawing.SystemColors.Control;
      this.Message_RichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.Message_RichTextBox.Location = new System.Drawing.Point(146, 23);
      this.Message_RichTextBox.Name = "Message_RichTextBox";
      this.Message_RichTextBox.ReadOnly = true;
      this.Message_RichTextBox.Size = new System.Drawing.Size(466, 87);
      this.Message_RichTextBox.TabIndex = 1;
      this.Message_RichTextBox.TabStop = false;
      this.Message_RichTextBox.Text = "";
      // 
      // Countdown_Timer
      // 
      this.Countdown_Timer.Enabled = true;
      this.Countdown_Timer.Tick += new System.EventHandler(this.Countdown_Timer_Tick);
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
      this.pictureBox1.Location = new System.Drawing.Point(32, 32);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(64, 64);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox1.TabIndex = 2;
      this.pictureBox1.TabStop = false;
      // 
      // ImpendingUpdate
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(624, 161);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.Message_RichTextBox);
      this.Controls.Add(this.OK_Button);
      this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ImpendingUpdate";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "ImpendingUpdate";
      this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImpendingUpdate_FormClosing);
      this.Shown += new System.EventHandler(this.ImpendingUpdate_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Button OK_Button;
    private System.Windows.Forms.RichTextBox Message_RichTextBox;
    private System.Windows.Forms.Timer Countdown_Timer;
    private System.Windows.Forms.PictureBox pictureBox1;
  }
}
