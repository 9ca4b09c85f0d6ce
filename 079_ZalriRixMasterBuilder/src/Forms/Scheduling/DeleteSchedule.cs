/*
 * A three-button dialog that answers only through the shared GlobalConstants.DlgOpt. Load resets
 * it to 0, and each button sets its code and closes, so the caller reads DlgOpt after the dialog
 * has closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Scheduling
{
	/// <summary>
	/// Asks 10-3 what to delete and answers in GlobalConstants.DlgOpt: 1 the entire schedule, 2 the
	/// current phase, 0 (also on closing the window) nothing.
	/// </summary>
	public class DeleteSchedule : VbxForm
	{
		private static DeleteSchedule m_vb6FormDefInstance;

		public static DeleteSchedule DefInstance
		{
			get
			{
				// A disposed form is replaced by a new one, so the dialog can be shown again after
				// an earlier close.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new DeleteSchedule();
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		private Label lblPrompt;
		private Button btnSchedule;
		private Button btnPhase;
		private Button btnCancel;

		public DeleteSchedule()
		{
			InitializeComponent();
		}

		private void DeleteSchedule_Load(object sender, EventArgs e)
		{
			// Resetting on every Load clears any earlier answer, so a close from the title bar
			// reads as 0.
			GlobalConstants.DlgOpt = 0;
		}

		private void btnSchedule_Click(object sender, EventArgs e)
		{
			GlobalConstants.DlgOpt = 1;
			Close();
		}

		private void btnPhase_Click(object sender, EventArgs e)
		{
			GlobalConstants.DlgOpt = 2;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			GlobalConstants.DlgOpt = 0;
			Close();
		}

		private void InitializeComponent()
		{
			this.lblPrompt = new Label();
			this.btnSchedule = new Button();
			this.btnPhase = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// lblPrompt
			// 
			this.lblPrompt.Location = new Point(12, 15);
			this.lblPrompt.Name = "lblPrompt";
			this.lblPrompt.Size = new Size(330, 20);
			this.lblPrompt.TabIndex = 0;
			this.lblPrompt.Text = "Do you want to delete the entire schedule or the current phase?";
			// 
			// btnSchedule
			// 
			this.btnSchedule.Location = new Point(12, 50);
			this.btnSchedule.Name = "btnSchedule";
			this.btnSchedule.Size = new Size(105, 23);
			this.btnSchedule.TabIndex = 1;
			this.btnSchedule.Text = "Entire Schedule";
			this.btnSchedule.UseVisualStyleBackColor = true;
			this.btnSchedule.Click += new EventHandler(this.btnSchedule_Click);
			// 
			// btnPhase
			// 
			this.btnPhase.Location = new Point(125, 50);
			this.btnPhase.Name = "btnPhase";
			this.btnPhase.Size = new Size(105, 23);
			this.btnPhase.TabIndex = 2;
			this.btnPhase.Text = "Current Phase";
			this.btnPhase.UseVisualStyleBackColor = true;
			this.btnPhase.Click += new EventHandler(this.btnPhase_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(238, 50);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(105, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// DeleteSchedule
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(355, 88);
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.btnSchedule);
			this.Controls.Add(this.btnPhase);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeleteSchedule";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Delete Schedule";
			this.Load += new EventHandler(this.DeleteSchedule_Load);
			this.ResumeLayout(false);
		}
	}
}
