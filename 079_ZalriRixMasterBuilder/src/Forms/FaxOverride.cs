using System;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.DataAccess;
using MiddleMan = ZalriRix.DataAccess.MiddleMan;

namespace ZalriRix.MasterBuilder.Forms
{
	namespace Common
	{
		/// <summary>
		/// The fax dial-out override of the current user, opened from the Distribution List's
		/// Change button. It is the fourth field of the user's msctbl OVERRIDE row (type, server,
		/// port, dial-out, authentication), which Get_Connection_Info reads in place of the
		/// company's cmpany.dilout unless the row's type starts with "company". The other fields,
		/// which the e-mail settings read, are kept as they are.
		/// </summary>
		internal class FaxOverride : VbxForm
		{
			private static FaxOverride m_vb6FormDefInstance;

			public static FaxOverride DefInstance
			{
				get
				{
					if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
					{
						m_vb6FormDefInstance = new FaxOverride();
						m_vb6FormDefInstance.mHasDefInstance = true;
					}
					return m_vb6FormDefInstance;
				}
				set
				{
					m_vb6FormDefInstance = value;
				}
			}

			private RadioButton optCompany;
			private RadioButton optOverride;
			private VbxTextBox txtDialOut;
			private Button cmdOK;
			private Button cmdCancel;
			private string[] fields;

			public FaxOverride() : base()
			{
				InitializeComponent();
			}

			private static string OverrideKey()
			{
				return MBString.Str_Pad_Wrd("OVERRIDE" + GlobalConstants.CurUsr, 150);
			}

			private void FaxOverride_Load(object sender, EventArgs e)
			{
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					string record = MiddleMan.GetField(connection, "msctbl", "DtaLin", OverrideKey(), "dtanme");
					// As Get_Connection_Info reads it: any row whose type does not start with "company".
					bool isOverride = record.Length > 0 && !record.ToLower().StartsWith("company");
					fields = new string[5];
					for (int i = 0; i < fields.Length; i++)
					{
						fields[i] = MBString.Str_Nxt_Stx(ref record, MBString.CHR165);
					}
					optOverride.Checked = isOverride;
					optCompany.Checked = !isOverride;
					txtDialOut.Text = isOverride ? fields[3] : MiddleMan.GetField(connection, "cmpany", "dilout", "", "");
				}
			}

			private void opt_CheckedChanged(object sender, EventArgs e)
			{
				txtDialOut.Enabled = optOverride.Checked;
			}

			private void cmdOK_Click(object sender, EventArgs e)
			{
				// A type of "override" also selects the alternate SMTP server for e-mail, so it is
				// kept; otherwise the type is left empty for the fax override and "company" gives it up.
				if (optOverride.Checked)
				{
					if (fields[0].ToLower() != "override")
						fields[0] = string.Empty;
					fields[3] = txtDialOut.Text;
				}
				else if (fields[0].ToLower() != "override")
				{
					fields[0] = "company";
				}
				else
				{
					fields[3] = string.Empty;
				}
				string record = string.Join(MBString.CHR165, fields);
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						using (var transaction = connection.BeginTransaction())
						{
							MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", record, OverrideKey().ToUpper(), "dtanme");
							transaction.Commit();
						}
					}
					catch (NorveTor.SQL.Exceptions.SQLException exp)
					{
						MessageStrings.ShowSQLErrorMessage(exp.Message);
						return;
					}
				}
				Close();
			}

			private void cmdCancel_Click(object sender, EventArgs e)
			{
				Close();
			}

			private void InitializeComponent()
			{
				optCompany = new RadioButton();
				optOverride = new RadioButton();
				txtDialOut = new VbxTextBox();
				cmdOK = new Button();
				cmdCancel = new Button();
				SuspendLayout();
				optCompany.Text = "Use the company's dial-out";
				optCompany.SetBounds(12, 12, 260, 20);
				optCompany.CheckedChanged += opt_CheckedChanged;
				optOverride.Text = "Use this dial-out:";
				optOverride.SetBounds(12, 38, 130, 20);
				optOverride.CheckedChanged += opt_CheckedChanged;
				txtDialOut.SetBounds(148, 37, 124, 20);
				txtDialOut.MaxLength = 20;
				cmdOK.Text = "OK";
				cmdOK.SetBounds(116, 72, 75, 25);
				cmdOK.Click += cmdOK_Click;
				cmdCancel.Text = "Cancel";
				cmdCancel.SetBounds(197, 72, 75, 25);
				cmdCancel.Click += cmdCancel_Click;
				AcceptButton = cmdOK;
				CancelButton = cmdCancel;
				ClientSize = new System.Drawing.Size(284, 109);
				Controls.AddRange(new Control[] { optCompany, optOverride, txtDialOut, cmdOK, cmdCancel });
				FormBorderStyle = FormBorderStyle.FixedDialog;
				MaximizeBox = false;
				MinimizeBox = false;
				Name = "FaxOverride";
				Text = "Fax Dial-Out";
				Load += FaxOverride_Load;
				ResumeLayout(false);
			}
		}
	}
}
