/*
 * Collects setup choices for installing estimating data and, on OK, writes them to
 * `Frm1_8.DefInstance`. The choices are an estimating data type, a cost code scheme and a framing
 * species. The caller sets `ChartType` before the form loads, because the Load handler reads it.
 * For general contractor and subcontractor charts, Load shows an extra top panel and grows the
 * form. The OK handler validates each group, then copies the picks across. Cancelling, by button
 * or close box, asks for confirmation and clears `LmbrSpcs`.
 */
using Microsoft.VisualBasic;
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using System.Diagnostics;


namespace ZalriRix.MasterBuilder.Forms.GL
{
	internal class EstimatingDataSetup : VbxForm
	{

		#region "Upgrade Support"
		private static EstimatingDataSetup m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        /// <summary>
        /// Cast to `eChartType` by the Load and OK handlers. If its value matches no case, the data
        /// type panel stays hidden and is never validated.
        /// </summary>
        public int ChartType = -1;

		#region "Controls Array"
		public System.Windows.Forms.Button[] Command1 = new System.Windows.Forms.Button[2];
		/// <summary>
		/// Slot 0 of `Option1`, `Option2` and `Option3` is never filled. Code indexes these arrays
		/// from 1, e.g. `Option1[1]` to `Option1[4]` for the four species.
		/// </summary>
		public System.Windows.Forms.RadioButton[] Option1 = new System.Windows.Forms.RadioButton[5];
		public System.Windows.Forms.RadioButton[] Option2 = new System.Windows.Forms.RadioButton[3];
		public System.Windows.Forms.RadioButton[] Option3 = new System.Windows.Forms.RadioButton[3];
		#endregion

		/// <summary>
		/// Lazily creates a form when none exists or the old one was disposed. The flag set around
		/// `new` tells the constructor to register that instance as the default.
		/// </summary>
		public static EstimatingDataSetup DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new EstimatingDataSetup();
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
		#endregion

		#region "Windows Form Designer generated code"

		public EstimatingDataSetup() : base()
		{
			// Outside `DefInstance`, a new form becomes the default only if none exists and its
			// type declares the assembly entry point. Any reflection failure is swallowed.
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
						//For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
					}
					catch
					{
					}
				}
			}

			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// These run after `InitializeComponent` because the private button and radio fields
			// are null until it creates them.
			InitializeOption1();
			InitializeCommand1();
			InitializeOption2();
			InitializeOption3();

		}

		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		private System.Windows.Forms.Panel pnlEstimatingDataType;
		private System.Windows.Forms.Panel pnlDataSelection;
		private System.Windows.Forms.Button _Command1_0;
		private System.Windows.Forms.Button _Command1_1;
		public System.Windows.Forms.GroupBox Frame1;
		private System.Windows.Forms.RadioButton _Option1_4;
		private System.Windows.Forms.RadioButton _Option1_1;
		private System.Windows.Forms.RadioButton _Option1_2;
		private System.Windows.Forms.RadioButton _Option1_3;
		public System.Windows.Forms.GroupBox Frame2;
		private System.Windows.Forms.RadioButton _Option2_2;
		private System.Windows.Forms.RadioButton _Option2_1;
		public System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton _Option3_2;
		private System.Windows.Forms.RadioButton _Option3_1;
		

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(components);
			this.pnlEstimatingDataType = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._Option3_2 = new System.Windows.Forms.RadioButton();
			this._Option3_1 = new System.Windows.Forms.RadioButton();
			this.pnlDataSelection = new System.Windows.Forms.Panel();
			this._Command1_0 = new System.Windows.Forms.Button();
			this._Command1_1 = new System.Windows.Forms.Button();
			this.Frame1 = new System.Windows.Forms.GroupBox();
			this._Option1_4 = new System.Windows.Forms.RadioButton();
			this._Option1_1 = new System.Windows.Forms.RadioButton();
			this._Option1_2 = new System.Windows.Forms.RadioButton();
			this._Option1_3 = new System.Windows.Forms.RadioButton();
			this.Frame2 = new System.Windows.Forms.GroupBox();
			this._Option2_2 = new System.Windows.Forms.RadioButton();
			this._Option2_1 = new System.Windows.Forms.RadioButton();
			this.pnlEstimatingDataType.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.pnlDataSelection.SuspendLayout();
			this.Frame1.SuspendLayout();
			this.Frame2.SuspendLayout();
			this.SuspendLayout();
			//
			//pnlEstimatingDataType
			//
			this.pnlEstimatingDataType.Controls.Add(this.groupBox1);
			this.pnlEstimatingDataType.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlEstimatingDataType.Location = new System.Drawing.Point(0, 0);
			this.pnlEstimatingDataType.Name = "pnlEstimatingDataType";
			this.pnlEstimatingDataType.Size = new System.Drawing.Size(246, 106);
			this.pnlEstimatingDataType.TabIndex = 8;
			this.pnlEstimatingDataType.Visible = false;
			//
			//groupBox1
			//
			this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.groupBox1.Controls.Add(this._Option3_2);
			this.groupBox1.Controls.Add(this._Option3_1);
			this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBox1.Location = new System.Drawing.Point(27, 24);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.groupBox1.Size = new System.Drawing.Size(195, 81);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Select Estimating Data Type";
			//
			//_Option3_2
			//
			this._Option3_2.BackColor = System.Drawing.SystemColors.Control;
			this._Option3_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Option3_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Option3_2.Location = new System.Drawing.Point(21, 48);
			this._Option3_2.Name = "_Option3_2";
			this._Option3_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Option3_2.Size = new System.Drawing.Size(113, 19);
			this._Option3_2.TabIndex = 2;
			this._Option3_2.TabStop = true;
			this._Option3_2.Text = "Remodeler";
			this._Option3_2.UseVisualStyleBackColor = false;
			this._Option3_2.CheckedChanged += new System.EventHandler(this.Option3_CheckChanged);
			//
			//_Option3_1
			//
			this._Option3_1.BackColor = System.Drawing.SystemColors.Control;
			this._Option3_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Option3_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Option3_1.Location = new System.Drawing.Point(21, 25);
			this._Option3_1.Name = "_Option3_1";
			this._Option3_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Option3_1.Size = new System.Drawing.Size(113, 19);
			this._Option3_1.TabIndex = 1;
			this._Option3_1.TabStop = true;
			this._Option3_1.Text = "Home Builder";
			this._Option3_1.UseVisualStyleBackColor = false;
			//
			//pnlDataSelection
			//
			this.pnlDataSelection.Controls.Add(this._Command1_0);
			this.pnlDataSelection.Controls.Add(this._Command1_1);
			this.pnlDataSelection.Controls.Add(this.Frame1);
			this.pnlDataSelection.Controls.Add(this.Frame2);
			this.pnlDataSelection.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlDataSelection.Location = new System.Drawing.Point(0, 0);
			this.pnlDataSelection.Name = "pnlDataSelection";
			this.pnlDataSelection.Size = new System.Drawing.Size(246, 320);
			this.pnlDataSelection.TabIndex = 9;
			//
			//_Command1_0
			//
			this._Command1_0.BackColor = System.Drawing.SystemColors.Control;
			this._Command1_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Command1_0.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Command1_0.Location = new System.Drawing.Point(59, 276);
			this._Command1_0.Name = "_Command1_0";
			this._Command1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Command1_0.Size = new System.Drawing.Size(80, 25);
			this._Command1_0.TabIndex = 10;
			this._Command1_0.Text = "OK";
			this._Command1_0.UseVisualStyleBackColor = true;
			this._Command1_0.Click += new System.EventHandler(Command1_Click);
			//
			//_Command1_1
			//
			this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Command1_1.Location = new System.Drawing.Point(142, 276);
			this._Command1_1.Name = "_Command1_1";
			this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Command1_1.Size = new System.Drawing.Size(80, 25);
			this._Command1_1.TabIndex = 11;
			this._Command1_1.Text = "Cancel";
			this._Command1_1.UseVisualStyleBackColor = true;
			this._Command1_1.Click += new System.EventHandler(Command1_Click);
			//
			//Frame1
			//
			this.Frame1.BackColor = System.Drawing.SystemColors.Control;
			this.Frame1.Controls.Add(this._Option1_4);
			this.Frame1.Controls.Add(this._Option1_1);
			this.Frame1.Controls.Add(this._Option1_2);
			this.Frame1.Controls.Add(this._Option1_3);
			this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame1.Location = new System.Drawing.Point(27, 128);
			this.Frame1.Name = "Frame1";
			this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame1.Size = new System.Drawing.Size(195, 130);
			this.Frame1.TabIndex = 5;
			this.Frame1.TabStop = false;
			this.Frame1.Text = "Select a Framing Species";
			//
			//_Option1_4
			//
			this._Option1_4.BackColor = System.Drawing.SystemColors.Control;
			this._Option1_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._Option1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Option1_4.Location = new System.Drawing.Point(21, 94);
			this._Option1_4.Name = "_Option1_4";
			this._Option1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Option1_4.Size = new System.Drawing.Size(134, 19);
			this._Option1_4.TabIndex = 8;
			this._Option1_4.TabStop = true;
			this._Option1_4.Text = "Spruce Pine Fir";
			this._Option1_4.UseVisualStyleBackColor = false;
			//
			//_Option1_1
			//
			this._Option1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Option1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Option1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Option1_1.Location = new System.Drawing.Point(21, 25);
			this._Option1_1.Name = "_Option1_1";
			this._Option1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Option1_1.Size = new System.Drawing.Size(134, 19);
			this._Option1_1.TabIndex = 5;
			this._Option1_1.TabStop = true;
			this._Option1_1.Text = "Douglas Fir";
			this._Option1_1.UseVisualStyleBackColor = false;
			//
			//_Option1_2
			//
			this._Option1_2.BackColor = System.Drawing.SystemColors.Control;
			this._Option1_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Option1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Option1_2.Location = new System.Drawing.Point(21, 48);
			this._Option1_2.Name = "_Option1_2";
			this._Option1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Option1_2.Size = new System.Drawing.Size(134, 19);
			this._Option1_2.TabIndex = 6;
			this._Option1_2.TabStop = true;
			this._Option1_2.Text = "Southern Yellow Pine";
			this._Option1_2.UseVisualStyleBackColor = false;
			//
			//_Option1_3
			//
			this._Option1_3.BackColor = System.Drawing.SystemColors.Control;
			this._Option1_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Option1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Option1_3.Location = new System.Drawing.Point(21, 71);
			this._Option1_3.Name = "_Option1_3";
			this._Option1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Option1_3.Size = new System.Drawing.Size(134, 19);
			this._Option1_3.TabIndex = 7;
			this._Option1_3.TabStop = true;
			this._Option1_3.Text = "Douglas Fir/Hem Fir";
			this._Option1_3.UseVisualStyleBackColor = false;
			//
			//Frame2
			//
			this.Frame2.BackColor = System.Drawing.SystemColors.Control;
			this.Frame2.Controls.Add(this._Option2_2);
			this.Frame2.Controls.Add(this._Option2_1);
			this.Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame2.Location = new System.Drawing.Point(27, 24);
			this.Frame2.Name = "Frame2";
			this.Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame2.Size = new System.Drawing.Size(195, 81);
			this.Frame2.TabIndex = 3;
			this.Frame2.TabStop = false;
			this.Frame2.Text = "Select a Cost Code Scheme";
			//
			//_Option2_2
			//
			this._Option2_2.BackColor = System.Drawing.SystemColors.Control;
			this._Option2_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Option2_2.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Option2_2.Location = new System.Drawing.Point(21, 48);
			this._Option2_2.Name = "_Option2_2";
			this._Option2_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Option2_2.Size = new System.Drawing.Size(113, 19);
			this._Option2_2.TabIndex = 4;
			this._Option2_2.TabStop = true;
			this._Option2_2.Text = "Home Builder";
			this._Option2_2.UseVisualStyleBackColor = false;
			//
			//_Option2_1
			//
			this._Option2_1.BackColor = System.Drawing.SystemColors.Control;
			this._Option2_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Option2_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Option2_1.Location = new System.Drawing.Point(21, 25);
			this._Option2_1.Name = "_Option2_1";
			this._Option2_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Option2_1.Size = new System.Drawing.Size(113, 19);
			this._Option2_1.TabIndex = 3;
			this._Option2_1.TabStop = true;
			this._Option2_1.Text = "CSI";
			this._Option2_1.UseVisualStyleBackColor = false;
			//
			//EstimatingDataSetup
			//
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(246, 320);
			this.Controls.Add(this.pnlEstimatingDataType);
			this.Controls.Add(this.pnlDataSelection);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(3, 22);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EstimatingDataSetup";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Estimating Data Setup";
			this.Activated += new System.EventHandler(this.EstimatingDataSetup_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EstimatingDataSetup_FormClosing);
			this.Load += new System.EventHandler(this.EstimatingDataSetup_Load);
			this.Shown += new System.EventHandler(this.EstimatingDataSetup_Shown);
			this.pnlEstimatingDataType.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.pnlDataSelection.ResumeLayout(false);
			this.Frame1.ResumeLayout(false);
			this.Frame2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void InitializeOption1()
		{
			this.Option1[4] = _Option1_4;
			this.Option1[1] = _Option1_1;
			this.Option1[2] = _Option1_2;
			this.Option1[3] = _Option1_3;
		}

		private void InitializeCommand1()
		{
			this.Command1[0] = _Command1_0;
			this.Command1[1] = _Command1_1;
		}

		private void InitializeOption2()
		{
			this.Option2[2] = _Option2_2;
			this.Option2[1] = _Option2_1;
		}

		private void InitializeOption3()
		{
			this.Option3[2] = _Option3_2;
			this.Option3[1] = _Option3_1;
		}
		#endregion

		private string formBasicCaption = String.Empty;

		private void Command1_Click(Object eventSender, EventArgs eventArgs)
		{
			// Maps the sender back to its array slot: 0 is OK, 1 is Cancel, and -1 matches neither
			// case but still reaches `Close`.
			int Index = Array.IndexOf(this.Command1, eventSender);
			switch (Index)
			{
				case 0:
					switch ((eChartType) ChartType)
					{
						case eChartType.GeneralContractor:
						case eChartType.Subcontractor:
							// The data type is required only when its panel was shown. Each failed
							// check shows a message and returns, leaving the form open with
							// nothing written.
							if (!Option3[1].Checked && !Option3[2].Checked)
							{
								ZalriRix.Messaging.MBMessageBox.mbMsgBox("Please select one of the estimating data types.");
								return;
							}
							break;
					}

					if (!Option2[1].Checked && !Option2[2].Checked)
					{
						ZalriRix.Messaging.MBMessageBox.mbMsgBox("Please select one of the cost codes.");
						return;
					}

					if (!Option1[1].Checked && !Option1[2].Checked && !Option1[3].Checked && !Option1[4].Checked)
					{
						ZalriRix.Messaging.MBMessageBox.mbMsgBox("Please select one of the framing species.");
						return;
					}

					switch ((eChartType) ChartType)
					{
						case eChartType.GeneralContractor:
						case eChartType.Subcontractor:
							// Validation above guarantees one of the two data types is checked, so
							// an unchecked Home Builder means Remodeler.
							if (Option3[1].Checked)
							{
								Frm1_8.DefInstance.BuilderDirectory = "HOMEBUILDER";
							}
							else
							{
								Frm1_8.DefInstance.BuilderDirectory = "REMODELER";
							}
							break;
					}

					if (Option1[1].Checked)
					{
						Frm1_8.DefInstance.LmbrSpcs = "DF";
					}
					else if (Option1[2].Checked)
					{
						Frm1_8.DefInstance.LmbrSpcs = "SYP";
					}
					else if (Option1[3].Checked)
					{
						Frm1_8.DefInstance.LmbrSpcs = "DFHF";
					}
					else if (Option1[4].Checked)
					{
						Frm1_8.DefInstance.LmbrSpcs = "SPF";
					}

					// Stores the checked option's index as the scheme. For example, CSI in slot 1
					// gives 1, and slot 2 gives 2.
					for (short i = 1; i <= 2; i++)
					{
						if ((Option2[i].Checked))
						{
							Frm1_8.DefInstance.CostCodeType = i;
						}
					}
					break;
				case 1:
					// Answering No returns before `Close`, so the form stays up. Yes clears
					// `LmbrSpcs` before closing.
					if ((ZalriRix.Messaging.MBMessageBox.mbMsgBox("You have chosen to cancel this function. No estimating data will be installed." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to cancel?", MsgBoxStyle.YesNo | MsgBoxStyle.Question)) == MsgBoxResult.Yes)
					{
						Frm1_8.DefInstance.LmbrSpcs = "";
					}
					else
					{
						return;
					}
					break;
			}

			this.Close();
		}

		private void EstimatingDataSetup_Activated(Object eventSender, EventArgs eventArgs)
		{
			// Consumes a one-shot -1 flag by resetting it to 0. The handler does nothing else
			// either way.
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}
		}

		private void EstimatingDataSetup_Load(Object eventSender, EventArgs eventArgs)
		{
            // Saved before loading so the Shown handler can build the title from the plain
            // caption.
            formBasicCaption = this.Text;
			FormManager.Frm_Frm_Lod_Lite(this, false, false);

			if (ChartType == 3)
			{
				Option2[2].Text = "Remodeler";
			}

			switch ((eChartType) ChartType)
			{
				case eChartType.GeneralContractor:
				case eChartType.Subcontractor:
					pnlEstimatingDataType.BringToFront();
					pnlEstimatingDataType.Visible = true;
					// Moves the selection panel up under the 106-pixel top panel, overlapping it
					// by one pixel. The form then grows by that same height so the lower buttons
					// stay visible.
					pnlDataSelection.Top = pnlEstimatingDataType.Height - 1;
					this.Height = this.Height + pnlEstimatingDataType.Height;
					break;
				case eChartType.Remodeler:
					Option2[2].Text = "Remodeler";
					break;
				case eChartType.HomeBuilder:
					break;
			}

		}

		private void EstimatingDataSetup_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
		{
            // Only user-initiated closes prompt. Choosing No sets `Cancel` so the form stays open.
            if (eventArgs.CloseReason == CloseReason.UserClosing)
            {
                if ((ZalriRix.Messaging.MBMessageBox.mbMsgBox("You have chosen to cancel this function. No estimating data will be installed." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to cancel?", MsgBoxStyle.YesNo | MsgBoxStyle.Question)) == MsgBoxResult.Yes)
                {
                    Frm1_8.DefInstance.LmbrSpcs = "";
                }
                else
                {
                    eventArgs.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Keeps the second cost code label in step with the chosen data type. It shows "Home
        /// Builder" when Home Builder is picked and "Remodeler" otherwise.
        /// </summary>
        private void Option3_CheckChanged(Object eventSender, EventArgs eventArgs)
		{
			if (Option3[1].Checked)
			{
				Option2[2].Text = "Home Builder";
			}
			else
			{
				Option2[2].Text = "Remodeler";
			}
		}

		private void EstimatingDataSetup_Shown(object sender, System.EventArgs e)
		{
			// Runs after the form is shown so its final width and font are used in building the
			// title.
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox,
					this.MinimizeBox, this.MaximizeBox);
		}
    }
}
