namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    partial class MBVScroll
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnArrowDown = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnArrowUp = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pnlTrack = new System.Windows.Forms.Panel();
            this.pnlThumb = new System.Windows.Forms.Panel();
            this.pnlBlackBox = new System.Windows.Forms.Panel();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.tmrRoll = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlTrack.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnArrowDown);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 208);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(20, 18);
            this.panel1.TabIndex = 3;
            // 
            // btnArrowDown
            // 
            this.btnArrowDown.BackgroundImage = global::ZalriRix.MasterBuilder.Properties.Resources.ArrowUp;
            this.btnArrowDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnArrowDown.Location = new System.Drawing.Point(1, 0);
            this.btnArrowDown.Name = "btnArrowDown";
            this.btnArrowDown.Size = new System.Drawing.Size(19, 17);
            this.btnArrowDown.TabIndex = 5;
            this.btnArrowDown.UseVisualStyleBackColor = true;
            this.btnArrowDown.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            this.btnArrowDown.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.btnArrowDown.Click += new System.EventHandler(this.btnArrowDown_Click);
            this.btnArrowDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnArrowDown_MouseDown);
            this.btnArrowDown.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnArrowUp);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(20, 18);
            this.panel2.TabIndex = 4;
            // 
            // btnArrowUp
            // 
            this.btnArrowUp.BackgroundImage = global::ZalriRix.MasterBuilder.Properties.Resources.ArrowDown;
            this.btnArrowUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnArrowUp.Location = new System.Drawing.Point(1, 0);
            this.btnArrowUp.Name = "btnArrowUp";
            this.btnArrowUp.Size = new System.Drawing.Size(19, 17);
            this.btnArrowUp.TabIndex = 3;
            this.btnArrowUp.UseVisualStyleBackColor = true;
            this.btnArrowUp.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            this.btnArrowUp.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.btnArrowUp.Click += new System.EventHandler(this.btnArrowUp_Click);
            this.btnArrowUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnArrowUp_MouseDown);
            this.btnArrowUp.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pnlTrack
            // 
            this.pnlTrack.BackgroundImage = global::ZalriRix.MasterBuilder.Properties.Resources.Body;
            this.pnlTrack.Controls.Add(this.pnlThumb);
            this.pnlTrack.Controls.Add(this.pnlBlackBox);
            this.pnlTrack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTrack.Location = new System.Drawing.Point(0, 18);
            this.pnlTrack.Name = "pnlTrack";
            this.pnlTrack.Size = new System.Drawing.Size(20, 190);
            this.pnlTrack.TabIndex = 0;
            this.pnlTrack.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            this.pnlTrack.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlTrack_MouseMove);
            this.pnlTrack.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlTrack_MouseDown);
            this.pnlTrack.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlTrack_MouseUp);
            this.pnlTrack.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // pnlThumb
            // 
            this.pnlThumb.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlThumb.Location = new System.Drawing.Point(1, 0);
            this.pnlThumb.Name = "pnlThumb";
            this.pnlThumb.Size = new System.Drawing.Size(19, 65);
            this.pnlThumb.TabIndex = 0;
            this.pnlThumb.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            this.pnlThumb.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlThumb_Paint);
            this.pnlThumb.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.pnlThumb.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlThumb_MouseDown);
            this.pnlThumb.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlThumb_MouseUp);
            this.pnlThumb.Move += new System.EventHandler(this.pnlThumb_Move);
            this.pnlThumb.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // pnlBlackBox
            // 
            this.pnlBlackBox.BackColor = System.Drawing.Color.Black;
            this.pnlBlackBox.Location = new System.Drawing.Point(0, 112);
            this.pnlBlackBox.Name = "pnlBlackBox";
            this.pnlBlackBox.Size = new System.Drawing.Size(19, 38);
            this.pnlBlackBox.TabIndex = 1;
            this.pnlBlackBox.Visible = false;
            // 
            // timer2
            // 
            this.timer2.Interval = 75;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // tmrRoll
            // 
            this.tmrRoll.Interval = 200;
            this.tmrRoll.Tick += new System.EventHandler(this.tmrRoll_Tick);
            // 
            // MBVScroll
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlTrack);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "MBVScroll";
            this.Size = new System.Drawing.Size(20, 226);
            this.Load += new System.EventHandler(this.MyScroll_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlTrack.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlTrack;
        private System.Windows.Forms.Panel pnlThumb;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnArrowDown;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnArrowUp;
        private System.Windows.Forms.Panel pnlBlackBox;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.Timer tmrRoll;
    }
}
