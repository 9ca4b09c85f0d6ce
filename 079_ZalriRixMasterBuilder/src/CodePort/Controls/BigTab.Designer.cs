using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.CodePort.Controls.DeskTopUI;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    partial class BigTab
    {
        private System.ComponentModel.IContainer components = null;
        private ScrollArrow scrollArrowRight;
        private ScrollArrow scrollArrowLeft;
        private Tab tab0;
        private Tab tab1;
        private Tab tab2;
        private Tab tab3;
        private Tab tab4;
        private Tab tab5;
        private Tab tab6;
        private Tab tab7;
        private Tab tab8;
        private Tab tab9;
        private Timer tmrMouse;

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
            this.tmrMouse = new Timer(this.components);
            this.scrollArrowLeft = new ScrollArrow();
            this.scrollArrowRight = new ScrollArrow();
            this.tab9 = new Tab();
            this.tab8 = new Tab();
            this.tab7 = new Tab();
            this.tab6 = new Tab();
            this.tab5 = new Tab();
            this.tab4 = new Tab();
            this.tab3 = new Tab();
            this.tab2 = new Tab();
            this.tab1 = new Tab();
            this.tab0 = new Tab();
            this.SuspendLayout();
            // 
            // tmrMouse
            // 
            this.tmrMouse.Enabled = true;
            this.tmrMouse.Interval = 500;
            this.tmrMouse.Tick += new System.EventHandler(this.tmrMouse_Tick);
            // 
            // scrollArrowLeft
            // 
            this.scrollArrowLeft.Anchor = AnchorStyles.Right;
            this.scrollArrowLeft.ArrowFillColor = Color.LightGreen;
            this.scrollArrowLeft.ArrowFillColorDisabled = Color.DarkGray;
            this.scrollArrowLeft.ArrowFillColorEnabled = Color.Black;
            this.scrollArrowLeft.ArrowLineColor = Color.FromArgb(0, 1, 49);
            this.scrollArrowLeft.ArrowLineColorDisabled = Color.DarkGray;
            this.scrollArrowLeft.ArrowLineColorEnabled = Color.Black;
            this.scrollArrowLeft.ArrowLineWidth = 1.5F;
            this.scrollArrowLeft.BackColor = Color.Transparent;
            this.scrollArrowLeft.BackgroundFillColorMouseClick = Color.FromArgb(89, 155, 255);
            this.scrollArrowLeft.BackgroundFillColorMouseOver = Color.LightBlue;
            this.scrollArrowLeft.BackgroundFillColorNormal = SystemColors.Control;
            this.scrollArrowLeft.BackgroundImageLayout = ImageLayout.Center;
            this.scrollArrowLeft.BackgroundLineColor = Color.Black;
            this.scrollArrowLeft.BackgroundLineWidth = 1.5F;
            this.scrollArrowLeft.ControlColor = SystemColors.Control;
            this.scrollArrowLeft.Enabled = false;
            this.scrollArrowLeft.Image = Resources.ArrowLeftDesktop;
            this.scrollArrowLeft.Location = new Point(1017, 55);
            this.scrollArrowLeft.Name = "scrollArrowLeft";
            this.scrollArrowLeft.ScrollArrowDirection = ScrollArrowDirection.Left;
            this.scrollArrowLeft.Size = new Size(44, 52);
            this.scrollArrowLeft.TabIndex = 3;
            this.scrollArrowLeft.UseVisualStyleBackColor = false;
            this.scrollArrowLeft.MouseClick += new MouseEventHandler(this.scrollArrowLeft_MouseClick);
            this.scrollArrowLeft.MouseEnter += new System.EventHandler(this.scrollArrowLeft_MouseEnter);
            this.scrollArrowLeft.MouseLeave += new System.EventHandler(this.scrollArrowLeft_MouseLeave);
            // 
            // scrollArrowRight
            // 
            this.scrollArrowRight.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.scrollArrowRight.ArrowFillColor = Color.LightGreen;
            this.scrollArrowRight.ArrowFillColorDisabled = Color.DarkGray;
            this.scrollArrowRight.ArrowFillColorEnabled = Color.Black;
            this.scrollArrowRight.ArrowLineColor = Color.FromArgb(0, 1, 49);
            this.scrollArrowRight.ArrowLineColorDisabled = Color.DarkGray;
            this.scrollArrowRight.ArrowLineColorEnabled = Color.Black;
            this.scrollArrowRight.ArrowLineWidth = 1.5F;
            this.scrollArrowRight.BackColor = Color.Transparent;
            this.scrollArrowRight.BackgroundFillColorMouseClick = Color.FromArgb(89, 155, 255);
            this.scrollArrowRight.BackgroundFillColorMouseOver = Color.LightBlue;
            this.scrollArrowRight.BackgroundFillColorNormal = SystemColors.Control;
            this.scrollArrowRight.BackgroundImageLayout = ImageLayout.Center;
            this.scrollArrowRight.BackgroundLineColor = Color.Black;
            this.scrollArrowRight.BackgroundLineWidth = 1.5F;
            this.scrollArrowRight.ControlColor = SystemColors.Control;
            this.scrollArrowRight.Image = Resources.ArrowRightDesktop;
            this.scrollArrowRight.Location = new Point(1017, 2);
            this.scrollArrowRight.Name = "scrollArrowRight";
            this.scrollArrowRight.ScrollArrowDirection = ScrollArrowDirection.Right;
            this.scrollArrowRight.Size = new Size(44, 52);
            this.scrollArrowRight.TabIndex = 2;
            this.scrollArrowRight.UseVisualStyleBackColor = false;
            this.scrollArrowRight.MouseClick += new MouseEventHandler(this.scrollArrowRight_MouseClick);
            this.scrollArrowRight.MouseEnter += new System.EventHandler(this.scrollArrowRight_MouseEnter);
            this.scrollArrowRight.MouseLeave += new System.EventHandler(this.scrollArrowRight_MouseLeave);
            // 
            // tab9
            // 
            this.tab9.Font = new Font("Segoe UI", 10.5F);
            this.tab9.ID = 9;
            this.tab9.Location = new Point(909, 0);
            this.tab9.Margin = new Padding(4);
            this.tab9.Name = "tab9";
            this.tab9.Size = new Size(103, 111);
            this.tab9.TabIndex = 13;
            this.tab9.Title = null;
            this.tab9.Visible = false;
            this.tab9.OnTabLeave += new Tab.TabLeaveEventHandler(this.tab_OnTabLeave);
            this.tab9.MouseClick += new MouseEventHandler(this.OnMouseClickTab);
            this.tab9.MouseEnter += new System.EventHandler(this.OnMouseEnterTab);
            this.tab9.MouseMove += new MouseEventHandler(this.OnMouseMoveTab);
            // 
            // tab8
            // 
            this.tab8.Font = new Font("Segoe UI", 10.5F);
            this.tab8.ID = 8;
            this.tab8.Location = new Point(808, 0);
            this.tab8.Margin = new Padding(4);
            this.tab8.Name = "tab8";
            this.tab8.Size = new Size(103, 111);
            this.tab8.TabIndex = 12;
            this.tab8.Title = null;
            this.tab8.Visible = false;
            this.tab8.OnTabLeave += new Tab.TabLeaveEventHandler(this.tab_OnTabLeave);
            this.tab8.MouseClick += new MouseEventHandler(this.OnMouseClickTab);
            this.tab8.MouseEnter += new System.EventHandler(this.OnMouseEnterTab);
            this.tab8.MouseMove += new MouseEventHandler(this.OnMouseMoveTab);
            // 
            // tab7
            // 
            this.tab7.Font = new Font("Segoe UI", 10.5F);
            this.tab7.ID = 7;
            this.tab7.Location = new Point(707, 0);
            this.tab7.Margin = new Padding(4);
            this.tab7.Name = "tab7";
            this.tab7.Size = new Size(103, 111);
            this.tab7.TabIndex = 11;
            this.tab7.Title = null;
            this.tab7.Visible = false;
            this.tab7.OnTabLeave += new Tab.TabLeaveEventHandler(this.tab_OnTabLeave);
            this.tab7.MouseClick += new MouseEventHandler(this.OnMouseClickTab);
            this.tab7.MouseEnter += new System.EventHandler(this.OnMouseEnterTab);
            this.tab7.MouseMove += new MouseEventHandler(this.OnMouseMoveTab);
            // 
            // tab6
            // 
            this.tab6.Font = new Font("Segoe UI", 10.5F);
            this.tab6.ID = 6;
            this.tab6.Location = new Point(606, 0);
            this.tab6.Margin = new Padding(4);
            this.tab6.Name = "tab6";
            this.tab6.Size = new Size(103, 111);
            this.tab6.TabIndex = 10;
            this.tab6.Title = null;
            this.tab6.Visible = false;
            this.tab6.OnTabLeave += new Tab.TabLeaveEventHandler(this.tab_OnTabLeave);
            this.tab6.MouseClick += new MouseEventHandler(this.OnMouseClickTab);
            this.tab6.MouseEnter += new System.EventHandler(this.OnMouseEnterTab);
            this.tab6.MouseMove += new MouseEventHandler(this.OnMouseMoveTab);
            // 
            // tab5
            // 
            this.tab5.Font = new Font("Segoe UI", 10.5F);
            this.tab5.ID = 5;
            this.tab5.Location = new Point(505, 0);
            this.tab5.Margin = new Padding(4);
            this.tab5.Name = "tab5";
            this.tab5.Size = new Size(103, 111);
            this.tab5.TabIndex = 9;
            this.tab5.Title = null;
            this.tab5.Visible = false;
            this.tab5.OnTabLeave += new Tab.TabLeaveEventHandler(this.tab_OnTabLeave);
            this.tab5.MouseClick += new MouseEventHandler(this.OnMouseClickTab);
            this.tab5.MouseEnter += new System.EventHandler(this.OnMouseEnterTab);
            this.tab5.MouseMove += new MouseEventHandler(this.OnMouseMoveTab);
            // 
            // tab4
            // 
            this.tab4.Font = new Font("Segoe UI", 10.5F);
            this.tab4.ID = 4;
            this.tab4.Location = new Point(404, 0);
            this.tab4.Margin = new Padding(4);
            this.tab4.Name = "tab4";
            this.tab4.Size = new Size(103, 111);
            this.tab4.TabIndex = 8;
            this.tab4.Title = null;
            this.tab4.Visible = false;
            this.tab4.OnTabLeave += new Tab.TabLeaveEventHandler(this.tab_OnTabLeave);
            this.tab4.MouseClick += new MouseEventHandler(this.OnMouseClickTab);
            this.tab4.MouseEnter += new System.EventHandler(this.OnMouseEnterTab);
            this.tab4.MouseMove += new MouseEventHandler(this.OnMouseMoveTab);
            // 
            // tab3
            // 
            this.tab3.Font = new Font("Segoe UI", 10.5F);
            this.tab3.ID = 3;
            this.tab3.Location = new Point(303, 0);
            this.tab3.Margin = new Padding(4);
            this.tab3.Name = "tab3";
            this.tab3.Size = new Size(103, 111);
            this.tab3.TabIndex = 7;
            this.tab3.Title = null;
            this.tab3.Visible = false;
            this.tab3.OnTabLeave += new Tab.TabLeaveEventHandler(this.tab_OnTabLeave);
            this.tab3.MouseClick += new MouseEventHandler(this.OnMouseClickTab);
            this.tab3.MouseEnter += new System.EventHandler(this.OnMouseEnterTab);
            this.tab3.MouseMove += new MouseEventHandler(this.OnMouseMoveTab);
            // 
            // tab2
            // 
            this.tab2.Font = new Font("Segoe UI", 10.5F);
            this.tab2.ID = 2;
            this.tab2.Location = new Point(202, 0);
            this.tab2.Margin = new Padding(4);
            this.tab2.Name = "tab2";
            this.tab2.Size = new Size(103, 111);
            this.tab2.TabIndex = 6;
            this.tab2.Title = null;
            this.tab2.Visible = false;
            this.tab2.OnTabLeave += new Tab.TabLeaveEventHandler(this.tab_OnTabLeave);
            this.tab2.MouseClick += new MouseEventHandler(this.OnMouseClickTab);
            this.tab2.MouseEnter += new System.EventHandler(this.OnMouseEnterTab);
            this.tab2.MouseMove += new MouseEventHandler(this.OnMouseMoveTab);
            // 
            // tab1
            // 
            this.tab1.Font = new Font("Segoe UI", 10.5F);
            this.tab1.ID = 1;
            this.tab1.Location = new Point(101, 0);
            this.tab1.Margin = new Padding(4);
            this.tab1.Name = "tab1";
            this.tab1.Size = new Size(103, 111);
            this.tab1.TabIndex = 5;
            this.tab1.Title = null;
            this.tab1.Visible = false;
            this.tab1.OnTabLeave += new Tab.TabLeaveEventHandler(this.tab_OnTabLeave);
            this.tab1.MouseClick += new MouseEventHandler(this.OnMouseClickTab);
            this.tab1.MouseEnter += new System.EventHandler(this.OnMouseEnterTab);
            this.tab1.MouseMove += new MouseEventHandler(this.OnMouseMoveTab);
            // 
            // tab0
            // 
            this.tab0.Font = new Font("Segoe UI", 10.5F);
            this.tab0.ID = 0;
            this.tab0.Location = new Point(0, 0);
            this.tab0.Margin = new Padding(4);
            this.tab0.Name = "tab0";
            this.tab0.Size = new Size(103, 111);
            this.tab0.TabIndex = 4;
            this.tab0.Title = null;
            this.tab0.OnTabLeave += new Tab.TabLeaveEventHandler(this.tab_OnTabLeave);
            this.tab0.MouseClick += new MouseEventHandler(this.OnMouseClickTab);
            this.tab0.MouseEnter += new System.EventHandler(this.OnMouseEnterTab);
            this.tab0.MouseMove += new MouseEventHandler(this.OnMouseMoveTab);
            // 
            // BigTab
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.scrollArrowLeft);
            this.Controls.Add(this.scrollArrowRight);
            this.Controls.Add(this.tab9);
            this.Controls.Add(this.tab8);
            this.Controls.Add(this.tab7);
            this.Controls.Add(this.tab6);
            this.Controls.Add(this.tab5);
            this.Controls.Add(this.tab4);
            this.Controls.Add(this.tab3);
            this.Controls.Add(this.tab2);
            this.Controls.Add(this.tab1);
            this.Controls.Add(this.tab0);
            this.DoubleBuffered = true;
            this.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "BigTab";
            this.Size = new Size(1064, 111);
            this.Paint += new PaintEventHandler(this.BigTab_Paint);
            this.MouseEnter += new System.EventHandler(this.BigTab_MouseEnter);
            this.ResumeLayout(false);
        }
    }
}
