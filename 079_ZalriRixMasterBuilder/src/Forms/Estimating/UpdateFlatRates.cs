/*
 * Re-saves the flat rates of every assembly whose number falls in a typed range. It reads all
 * assembly numbers from assemb in ascending order and keeps those within the range. Each kept
 * number is then passed to UpdateFlatRate on one hidden Frm9_3, which shares this form's open
 * connection. Returned successes are counted for the status line. DefInstance keeps one default
 * form and rebuilds it once it is missing or disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	/// <summary>
	/// 9-3 Update Flat Rate Assemblies: the flat rates of the assemblies in a range of numbers are
	/// worked out again from their parts and saved, each through 9-3's own calculation and save.
	/// </summary>
	internal class UpdateFlatRates : VbxForm
	{
		private static UpdateFlatRates m_vb6FormDefInstance;
		/// <summary>
		/// True only while DefInstance runs its constructor, so a form built directly with new
		/// never replaces the default instance.
		/// </summary>
		private static bool m_InitializingDefInstance;

		private Label lblFrom;
		private Label lblTo;
		private VbxTextBox txtFrom;
		private VbxTextBox txtTo;
		private Label lblStatus;
		private Button btnUpdate;
		private Button btnClose;

		public UpdateFlatRates()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			InitializeComponent();
		}

		public static UpdateFlatRates DefInstance
		{
			get
			{
				// A closed form is disposed, so the next access builds a fresh one instead of
				// returning the dead form.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new UpdateFlatRates();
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

		private void UpdateFlatRates_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this);
			lblStatus.Text = "Leave To empty to update every assembly from the first number.";
		}

		private void btnUpdate_Click(object sender, EventArgs e)
		{
			decimal from = MBString.Str_Num_Val(txtFrom.Text);
			// A blank To becomes decimal.MaxValue, so the range is open at the top. For example,
			// From 100 with To blank keeps 100 and 250 but drops 99.
			decimal to = txtTo.Text.Trim().Length == 0 ? decimal.MaxValue : MBString.Str_Num_Val(txtTo.Text);
			// Equal bounds pass, which updates a single assembly.
			if (to < from)
			{
				MBMessageBox.mbMsgBox("The last assembly number comes before the first.");
				return;
			}
			if (MBMessageBox.mbMsgBox("The flat rates of the assemblies in this range will be calculated and saved again.\n\nDo you want to continue?", MBMessageBox.MsgBoxStyle.YesNo) != MBMessageBox.eRtnMsg.MB_Yes)
			{
				return;
			}

			// Numbers are gathered first so the total is known for the closing "x of y" status.
			List<decimal> assemblies = new List<decimal>();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				RowData rows = connection.ReadData("Select assemb.recnum From assemb Order By assemb.recnum");
				foreach (string line in rows.GetFieldData())
				{
					decimal assembly = MBString.Str_Num_Val(MBString.ConvertToStringArray(line)[1]);
					// Both bounds are inclusive.
					if (assembly >= from && assembly <= to)
					{
						assemblies.Add(assembly);
					}
				}

				int updated = 0;
				this.Cursor = Cursors.WaitCursor;
				// Disabled because DoEvents below processes clicks, and a second click would start
				// a nested run.
				btnUpdate.Enabled = false;
				using (Frm9_3 assemblyForm = new Frm9_3())
				{
					// 9-3 is loaded out of sight so that its load sets it up for the calculation.
					assemblyForm.Opacity = 0;
					assemblyForm.ShowInTaskbar = false;
					assemblyForm.Show();
					assemblyForm.Hide();
					foreach (decimal assembly in assemblies)
					{
						lblStatus.Text = "Updating assembly " + assembly.ToString() + "...";
						Application.DoEvents();
						// A false result only leaves the count unchanged; the loop goes on to the
						// next assembly.
						if (assemblyForm.UpdateFlatRate(connection, assembly))
						{
							updated++;
						}
					}
					assemblyForm.Close();
				}
				btnUpdate.Enabled = true;
				this.Cursor = Cursors.Default;
				lblStatus.Text = updated.ToString() + " of " + assemblies.Count.ToString() + " assemblies were updated.";
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			lblFrom = new Label();
			lblTo = new Label();
			txtFrom = new VbxTextBox();
			txtTo = new VbxTextBox();
			lblStatus = new Label();
			btnUpdate = new Button();
			btnClose = new Button();
			SuspendLayout();

			lblFrom.AutoSize = true;
			lblFrom.Location = new Point(12, 18);
			lblFrom.Text = "First assembly#";
			txtFrom.DataField = "assemb.recnum";
			txtFrom.Location = new Point(130, 14);
			txtFrom.Size = new Size(120, 23);
			txtFrom.TabIndex = 0;
			lblTo.AutoSize = true;
			lblTo.Location = new Point(12, 50);
			lblTo.Text = "Last assembly#";
			txtTo.DataField = "assemb.recnum";
			txtTo.Location = new Point(130, 46);
			txtTo.Size = new Size(120, 23);
			txtTo.TabIndex = 1;
			lblStatus.Location = new Point(12, 82);
			lblStatus.Size = new Size(340, 36);
			btnUpdate.Location = new Point(190, 124);
			btnUpdate.Size = new Size(80, 25);
			btnUpdate.TabIndex = 2;
			btnUpdate.Text = "Update";
			btnUpdate.UseVisualStyleBackColor = true;
			btnUpdate.Click += new EventHandler(btnUpdate_Click);
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Location = new Point(276, 124);
			btnClose.Size = new Size(80, 25);
			btnClose.TabIndex = 3;
			btnClose.Text = "Close";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += new EventHandler(btnClose_Click);

			CancelButton = btnClose;
			ClientSize = new Size(368, 161);
			Controls.Add(lblFrom);
			Controls.Add(txtFrom);
			Controls.Add(lblTo);
			Controls.Add(txtTo);
			Controls.Add(lblStatus);
			Controls.Add(btnUpdate);
			Controls.Add(btnClose);
			Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "UpdateFlatRates";
			Text = "Update Flat Rate Assemblies";
			Load += new EventHandler(UpdateFlatRates_Load);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
