/*
 * Builds nine caption-and-amount rows RowHeight pixels apart, with Help and the two result buttons
 * below them, and gives callers one shared window through DefInstance. Both result buttons share
 * Command1_Click, which turns the pressed button into a DialogResult and closes the window; Help
 * opens the help topic for the form's HelpContextID.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// The contract (or subcontract) summary the windows share. The caller fills the nine rows
	/// (Label1[n] caption, Text1[n] amount), hides what it does not use, places Command1[2] under
	/// the last row it shows and sizes the window from there. Command1[1] is the OK button (its
	/// caption is set by the caller), Command1[2] closes without it.
	/// </summary>
	internal class ContractSummary : VbxForm
	{
		private static ContractSummary m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared window, made again once the old one is disposed.
		/// </summary>
		public static ContractSummary DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// The flag tells the constructor it runs on behalf of DefInstance, so the new
					// window records itself as the shared one before InitializeComponent runs.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new ContractSummary();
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

		public static bool HasInstance()
		{
			// DefInstance sets mHasDefInstance on each window it creates, so this reports whether
			// such a window exists.
			return m_vb6FormDefInstance != null && m_vb6FormDefInstance.HasDefInstance;
		}

		private const int RowCount = 9;
		private const int RowHeight = 24;

		/// <summary>
		/// The space callers leave right of the buttons when they size the window.
		/// </summary>
		public int formMargin = 16;

		public Label[] Label1 = new Label[RowCount];
		public VbxTextBox[] Text1 = new VbxTextBox[RowCount];
		public Button[] Command1 = new Button[3];
		public VbxTextBox[] PctCtc = new VbxTextBox[3];
		public GroupBox groupBox1;
		public GroupBox groupBox2;
		public Button btnCalculate;
		public Button btnHelp;
		public Label lblInvoiceTotalIncludesWorkComp;

		public ContractSummary()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.InitializeComponent();
		}

		/// <summary>
		/// Row n sits at y 12 + n * 24, so the last row is at 204; buttonTop is 12 + 9 * 24 + 8 =
		/// 236, and the client height is 236 + 37 = 273.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			for (int row = 0; row < RowCount; row++)
			{
				Label label = new Label();
				label.Location = new Point(12, 12 + row * RowHeight + 3);
				label.Name = "_Label1_" + row;
				label.Size = new Size(150, 17);
				label.TextAlign = ContentAlignment.MiddleRight;
				this.Label1[row] = label;

				VbxTextBox text = new VbxTextBox();
				text.Location = new Point(168, 12 + row * RowHeight);
				text.Name = "_Text1_" + row;
				text.ReadOnly = true;
				text.Size = new Size(120, 20);
				text.TabIndex = row;
				text.TextAlign = HorizontalAlignment.Right;
				this.Text1[row] = text;

				this.Controls.Add(label);
				this.Controls.Add(text);
			}

			// The percent boxes and the calculate button belong to a billing mode no caller fills
			// in; they stay hidden.
			this.groupBox1 = new GroupBox();
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Visible = false;
			this.groupBox2 = new GroupBox();
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Visible = false;
			for (int index = 1; index <= 2; index++)
			{
				this.PctCtc[index] = new VbxTextBox();
				this.PctCtc[index].Name = "_PctCtc_" + index;
				this.PctCtc[index].Visible = false;
			}
			this.groupBox1.Controls.Add(this.PctCtc[1]);
			this.groupBox2.Controls.Add(this.PctCtc[2]);
			this.btnCalculate = new Button();
			this.btnCalculate.Name = "btnCalculate";
			this.btnCalculate.Text = "Calculate";
			this.btnCalculate.Visible = false;

			int buttonTop = 12 + RowCount * RowHeight + 8;
			this.btnHelp = new Button();
			this.btnHelp.Location = new Point(12, buttonTop);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new Size(80, 25);
			this.btnHelp.Text = "Help";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new EventHandler(this.btnHelp_Click);

			this.lblInvoiceTotalIncludesWorkComp = new Label();
			this.lblInvoiceTotalIncludesWorkComp.AutoSize = true;
			this.lblInvoiceTotalIncludesWorkComp.Name = "lblInvoiceTotalIncludesWorkComp";
			this.lblInvoiceTotalIncludesWorkComp.Text = "* Includes workers' compensation";
			this.lblInvoiceTotalIncludesWorkComp.Visible = false;

			for (int index = 1; index <= 2; index++)
			{
				Button button = new Button();
				button.Name = "_Command1_" + index;
				button.Size = new Size(80, 25);
				button.UseVisualStyleBackColor = true;
				button.Click += new EventHandler(this.Command1_Click);
				this.Command1[index] = button;
			}
			this.Command1[1].Location = new Point(122, buttonTop);
			this.Command1[1].Text = "OK";
			this.Command1[2].Location = new Point(208, buttonTop);
			this.Command1[2].Text = "Cancel";

			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.btnCalculate);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.lblInvoiceTotalIncludesWorkComp);
			this.Controls.Add(this.Command1[1]);
			this.Controls.Add(this.Command1[2]);

			this.CancelButton = this.Command1[2];
			this.ClientSize = new Size(300, buttonTop + 37);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ContractSummary";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Contract Summary";
			this.Load += new EventHandler(this.ContractSummary_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void ContractSummary_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
		}

		private void Command1_Click(object sender, EventArgs e)
		{
			// Any sender other than Command1[1] gives Cancel, including Escape, which clicks
			// Command1[2] through CancelButton.
			this.DialogResult = sender == this.Command1[1] ? DialogResult.OK : DialogResult.Cancel;
			this.Close();
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			using (var help = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
			{
				help.ShowHelp(this.HelpContextID);
			}
		}
	}
}
