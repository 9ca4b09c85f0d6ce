using Sage.Diagnostics;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	internal partial class DashboardPreview : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		private static ZalriRix.MasterBuilder.Forms.Main.DashboardPreview m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		public static ZalriRix.MasterBuilder.Forms.Main.DashboardPreview DefInstance
		{
			[DebuggerNonUserCode()]
			get
			{
				// A disposed instance is replaced, so a closed form is recreated on next use.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// Tells the constructor that this instance is being created for DefInstance.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new ZalriRix.MasterBuilder.Forms.Main.DashboardPreview();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public DashboardPreview()
		{
			// Only the first instance can become the default one; later constructions leave it
			// alone.
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					try
					{
						// A form built directly becomes the default only when it is the type
						// holding the assembly entry point.
						if (Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception ex)
					{
						// A failure of this check is logged and construction continues.
						Log.Exception(ex, "", "");
					}
				}
			}
			InitializeComponent();
		}

		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.imagePanel = new System.Windows.Forms.Panel();
			this.btnAddRemove = new System.Windows.Forms.Button();
			this.containerPanel = new ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel(this.components);
			this.btnRemoveAll = new System.Windows.Forms.Button();
			this.containerPanel.SuspendLayout();
			this.SuspendLayout();
			//
			//lblTitle
			//
			this.lblTitle.Font = new System.Drawing.Font("Segoe UI", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTitle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblTitle.Location = new System.Drawing.Point(353, 12);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(200, 44);
			this.lblTitle.TabIndex = 4;
			this.lblTitle.Text = "Title";
			//
			//lblDescription
			//
			this.lblDescription.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblDescription.Location = new System.Drawing.Point(353, 65);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(200, 124);
			this.lblDescription.TabIndex = 5;
			this.lblDescription.Text = "Description";
			//
			//imagePanel
			//
			this.imagePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.imagePanel.BackColor = System.Drawing.Color.White;
			this.imagePanel.BackgroundImageLayout = ImageLayout.None;
			this.imagePanel.Location = new System.Drawing.Point(6, 7);
			this.imagePanel.Name = "imagePanel";
			this.imagePanel.Size = new System.Drawing.Size(314, 215);
			this.imagePanel.TabIndex = 6;
			this.imagePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.imagePanel_Paint);
			//
			//btnAddRemove
			//
			this.btnAddRemove.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnAddRemove.Location = new System.Drawing.Point(356, 228);
			this.btnAddRemove.Name = "btnAddRemove";
			this.btnAddRemove.Size = new System.Drawing.Size(110, 25);
			this.btnAddRemove.TabIndex = 162;
			this.btnAddRemove.Text = "  Add";
			this.btnAddRemove.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.btnAddRemove.UseVisualStyleBackColor = true;
			this.btnAddRemove.Click += new System.EventHandler(this.btnAddRemove_Click);
			//
			//containerPanel
			//
			this.containerPanel.BackColor = System.Drawing.Color.White;
			this.containerPanel.Controls.Add(this.imagePanel);
			this.containerPanel.Location = new System.Drawing.Point(16, 16);
			this.containerPanel.Name = "containerPanel";
			this.containerPanel.Size = new System.Drawing.Size(320, 237);
			this.containerPanel.TabIndex = 163;
			//
			//btnRemoveAll
			//
			this.btnRemoveAll.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnRemoveAll.Location = new System.Drawing.Point(356, 199);
			this.btnRemoveAll.Name = "btnRemoveAll";
			this.btnRemoveAll.Size = new System.Drawing.Size(110, 25);
			this.btnRemoveAll.TabIndex = 164;
			this.btnRemoveAll.Text = "  Remove All";
			this.btnRemoveAll.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.btnRemoveAll.UseVisualStyleBackColor = true;
			this.btnRemoveAll.Visible = false;
			this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
			//
			//DashboardPreview
			//
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(575, 268);
			this.Controls.Add(this.btnRemoveAll);
			this.Controls.Add(this.containerPanel);
			this.Controls.Add(this.btnAddRemove);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.lblTitle);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(3, 22);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DashboardPreview";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Tag = "ND";
			this.Text = "Preview";
			this.Load += new System.EventHandler(this.DashboardPreview_Load);
			this.Shown += new System.EventHandler(this.DashboardPreview_Shown);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.DashboardPreview_Paint);
			this.containerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private Label lblTitle;
		private Label lblDescription;
		private Panel imagePanel;
		private Button btnAddRemove;
		private DoubleBufferPanel containerPanel;
		private Button btnRemoveAll;
		public ToolTip ToolTip1;
	}
}
