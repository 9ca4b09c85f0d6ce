/*
 * Loads the company's time entry options from cmpany into two number boxes, six check boxes and
 * three label boxes. It keeps the dependent controls enabled to match the time-off check boxes and
 * writes every value back in one update on save. The field-name arrays set the column order of
 * both the Select and the Update and map the columns to the controls, so they must stay parallel
 * to Check1 and Text1.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	/// <summary>
	/// 5-6-6 Time Clock Interface Options: the company's options for the employees' remote time
	/// entry, kept in cmpany and read by the web API's settings (047 SettingsRepository and
	/// TimeOffSettingsRepository): the time increment in minutes (rtemin), the grace period for
	/// late time (rtegrc), whether a certification is required (rtecrt), whether time off may be
	/// entered (rteato), which kinds with their labels (sick rtesto/rteslb, vacation
	/// rtevto/rtevlb, holiday rtehto/rtehlb) and whether balances are shown (rtebal). Flags are
	/// stored as 1 for on, as the web API reads them.
	/// </summary>
	public class Frm5_6_6 : VbxForm
	{
		private static Frm5_6_6 m_vb6FormDefInstance;

		public static Frm5_6_6 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new Frm5_6_6();
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		/// <summary>
		/// Index i of FlagFields, FlagCaptions and Check1 belong together. Check1[2] to Check1[4],
		/// the three kinds of time off, also pair with the label boxes Text1[2] to Text1[4].
		/// </summary>
		private static readonly string[] FlagFields = { "rtecrt", "rteato", "rtesto", "rtevto", "rtehto", "rtebal" };
		private static readonly string[] FlagCaptions = { "Certification required", "Allow time off entry", "Sick time", "Vacation time", "Holiday time", "Show sick and vacation balances" };
		/// <summary>
		/// Shown in Text1[0] and Text1[1].
		/// </summary>
		private static readonly string[] NumberFields = { "rtemin", "rtegrc" };
		private static readonly string[] NumberCaptions = { "Time increment (minutes)", "Grace period for late time" };
		/// <summary>
		/// Shown in Text1[2] to Text1[4], each beside the check box of the same index.
		/// </summary>
		private static readonly string[] LabelFields = { "rteslb", "rtevlb", "rtehlb" };

		private CheckBox[] Check1 = new CheckBox[6];
		public VbxTextBox[] Text1 = new VbxTextBox[5];
		private Button btnSave;
		private Button btnClose;

		public Frm5_6_6()
		{
			InitializeComponent();
		}

		private void Frm5_6_6_Load(object sender, EventArgs e)
		{
			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Command command = connection.CreateCommand())
				{
					DataTable table = command.FillTable("Select " + string.Join(",", NumberFields) + "," + string.Join(",", FlagFields) + "," + string.Join(",", LabelFields) + " From cmpany");
					// With no company row, the boxes stay empty and the method returns before
					// EnableTimeOff, so every control stays enabled.
					if (table.Rows.Count == 0)
					{
						return;
					}
					DataRow row = table.Rows[0];
					for (int i = 0; i < NumberFields.Length; i++)
					{
						// A null column becomes an empty box, since Convert.ToString gives an
						// empty string for DBNull.
						Text1[i].Text = Convert.ToString(row[NumberFields[i]]);
					}
					for (int i = 0; i < FlagFields.Length; i++)
					{
						// A flag counts as on only when it is exactly 1; null or any other value,
						// such as 2, shows unchecked.
						Check1[i].Checked = row[FlagFields[i]] != DBNull.Value && Convert.ToInt32(row[FlagFields[i]]) == 1;
					}
					for (int i = 0; i < LabelFields.Length; i++)
					{
						Text1[i + 2].Text = Convert.ToString(row[LabelFields[i]]).Trim();
					}
				}
			}
			catch (SQLException ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
				MessageStrings.ShowSQLErrorMessage(ex.Message);
			}
			EnableTimeOff();
		}

		private void Frm5_6_6_FormClosed(object sender, FormClosedEventArgs e)
		{
			FormManager.Frm_Unl_Glb(this);
		}

		/// <summary>
		/// The kinds of time off, their labels and the balances apply only while time off may be
		/// entered.
		/// </summary>
		private void EnableTimeOff()
		{
			// Check1[1] is the time-off switch; turning it off disables the kinds and the balances
			// check but keeps their checked state. A label box is enabled only when time off is
			// allowed and its own kind is checked, so unchecking vacation disables Text1[3].
			bool allowed = Check1[1].Checked;
			for (int i = 2; i < Check1.Length; i++)
			{
				Check1[i].Enabled = allowed;
			}
			for (int i = 2; i < Text1.Length; i++)
			{
				Text1[i].Enabled = allowed && Check1[i].Checked;
			}
		}

		/// <summary>
		/// Shared by all six check boxes, so any change recomputes which controls are enabled.
		/// </summary>
		private void Check1_CheckedChanged(object sender, EventArgs e)
		{
			EnableTimeOff();
		}

		/// <summary>
		/// Saves the options on the company record. The increment and grace period are whole numbers
		/// from 0 to 255, as the web API reads them.
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave))
			{
				return;
			}
			for (int i = 0; i < NumberFields.Length; i++)
			{
				decimal value = MBString.Str_Num_Val(Text1[i].Text);
				// A value such as 7.5 or 300 fails, and passing values fit the (byte) cast below.
				if (value < 0 || value > 255 || value != decimal.Truncate(value))
				{
					MBMessageBox.mbMsgBox("The " + NumberCaptions[i].ToLower() + " must be a whole number from 0 to 255.");
					Text1[i].Focus();
					return;
				}
			}
			// Every column is set in one statement. Numbers and flags each end with a comma and
			// the last label has none, giving Set rtemin = @rtemin, ..., rtehlb = @rtehlb. There
			// is no Where clause, so every cmpany row gets the values.
			string sql = "Update cmpany Set ";
			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Transaction transaction = connection.BeginTransaction())
				using (Command command = transaction.CreateCommand())
				{
					for (int i = 0; i < NumberFields.Length; i++)
					{
						sql += NumberFields[i] + " = @" + NumberFields[i] + ", ";
						command.SetParameter("@" + NumberFields[i], (byte)MBString.Str_Num_Val(Text1[i].Text));
					}
					for (int i = 0; i < FlagFields.Length; i++)
					{
						sql += FlagFields[i] + " = @" + FlagFields[i] + ", ";
						// Disabled check boxes are still saved with whatever state they hold.
						command.SetParameter("@" + FlagFields[i], (byte)(Check1[i].Checked ? 1 : 0));
					}
					for (int i = 0; i < LabelFields.Length; i++)
					{
						sql += LabelFields[i] + (i < LabelFields.Length - 1 ? " = @" + LabelFields[i] + ", " : " = @" + LabelFields[i]);
						command.SetParameter("@" + LabelFields[i], Text1[i + 2].Text.Trim());
					}
					command.ExecuteNonQuery(sql);
					transaction.Commit();
				}
			}
			catch (SQLException ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
				MessageStrings.ShowSQLErrorMessage(ex.Message);
				return;
			}
			// The window closes only after the commit; on an SQL error it stays open.
			Close();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Builds the controls in code. The three kinds of time off are indented to x 32, and each
		/// label box lines up with its check box: Text1[2] at y 114 sits beside Check1[2] at 66 + 2
		/// × 24 = 114.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			for (int i = 0; i < NumberFields.Length; i++)
			{
				this.Controls.Add(new Label { Name = "_Label1_" + i, Text = NumberCaptions[i], Location = new Point(12, 15 + i * 26), Size = new Size(160, 17) });
				Text1[i] = new VbxTextBox { Name = "_Text1_" + i, Location = new Point(176, 12 + i * 26), Size = new Size(50, 20) };
				this.Controls.Add(Text1[i]);
			}
			for (int i = 0; i < Check1.Length; i++)
			{
				Check1[i] = new CheckBox { Name = "_Check1_" + i, Text = FlagCaptions[i], Location = new Point(i >= 2 && i <= 4 ? 32 : 12, 66 + i * 24), Size = new Size(200, 20) };
				Check1[i].CheckedChanged += new EventHandler(Check1_CheckedChanged);
				this.Controls.Add(Check1[i]);
			}
			for (int i = 0; i < LabelFields.Length; i++)
			{
				this.Controls.Add(new Label { Name = "_Label1_" + (i + 2), Text = "Label", Location = new Point(236, 117 + i * 24), Size = new Size(40, 17) });
				Text1[i + 2] = new VbxTextBox { Name = "_Text1_" + (i + 2), Location = new Point(280, 114 + i * 24), Size = new Size(120, 20), MaxLength = 50 };
				this.Controls.Add(Text1[i + 2]);
			}
			btnSave = new Button { Name = "btnSave", Text = "&Save", Location = new Point(244, 222), Size = new Size(75, 23) };
			btnSave.Click += new EventHandler(btnSave_Click);
			btnClose = new Button { Name = "btnClose", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(325, 222), Size = new Size(75, 23) };
			btnClose.Click += new EventHandler(btnClose_Click);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(412, 257);
			this.Controls.AddRange(new Control[] { btnSave, btnClose });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Frm5_6_6";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "5-6-6 Time Clock Interface Options";
			this.Load += new EventHandler(Frm5_6_6_Load);
			this.FormClosed += new FormClosedEventHandler(Frm5_6_6_FormClosed);
			this.ResumeLayout(false);
		}
	}
}
