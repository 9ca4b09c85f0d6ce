using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	/// <summary>
	/// 5-2-5 Process Payroll, the Direct Deposit File Manager (as 5-2-3 names it), in the way of
	/// its payables sibling 4-3-3 ACH Payment File Manager: it shows the last direct deposit batch
	/// (payrec.ddpbch), retracts a batch so its payroll records can be undone (5-2-3) or processed
	/// again, and prints the direct deposit file report (05020521) of a file the user picks.
	/// DirDepFileFullPath is the direct deposit file that report reads; DepDte the deposit date
	/// 5-2-4 hands over when it shows the window after assigning the direct deposit check numbers.
	/// Writing the bank file itself stands nowhere in the sources.
	/// </summary>
	public class Frm5_2_5 : VbxForm
	{
		private static Frm5_2_5 m_vb6FormDefInstance;

		public static Frm5_2_5 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new Frm5_2_5();
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public string DirDepFileFullPath { get; set; } = string.Empty;

		public string DepDte { get; set; } = string.Empty;

		public Button[] Command1 = new Button[2];
		public VbxTextBox[] Text1 = new VbxTextBox[3];
		private Label _Label1_2;
		private Label _Label1_4;
		public MenuStrip MainMenu1;
		private ToolStripMenuItem Mnu_File;
		private ToolStripMenuItem Mnu_Exit;
		private ToolStripMenuItem Mnu_Options;
		private ToolStripMenuItem reprintDirectDepositReportToolStripMenuItem;
		public StatusStrip StatusBar1;
		private string formBasicCaption = string.Empty;

		public Frm5_2_5()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Rewords the window for the edition (EFT in Canada, as 4-3-3 does), shows the deposit date
		/// handed over and fills in the last batch number.
		/// </summary>
		private void Frm5_2_5_Load(object sender, EventArgs e)
		{
			if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
			{
				_Label1_4.Text = _Label1_4.Text.Replace("direct deposit", "EFT");
				reprintDirectDepositReportToolStripMenuItem.Text = reprintDirectDepositReportToolStripMenuItem.Text.Replace("Direct Deposit", "EFT");
			}
			formBasicCaption = this.Text;
			if (DepDte.Length > 0)
			{
				StatusBar1.Items[0].Text = "Deposit date: " + DepDte;
			}
			SetControls();
		}

		private void Frm5_2_5_FormClosed(object sender, FormClosedEventArgs e)
		{
			FormManager.Frm_Unl_Glb(this);
		}

		/// <summary>
		/// Fills the batch box with the highest batch number the payroll records carry, the way
		/// 4-3-3 shows the last vendor batch.
		/// </summary>
		private void SetControls()
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				object last = command.ExecuteScalar("Select Max(ddpbch) From payrec");
				decimal batch = last == null || last == DBNull.Value ? 0 : Convert.ToDecimal(last);
				Text1[2].Text = batch > 0 ? batch.ToString() : string.Empty;
			}
		}

		/// <summary>
		/// Both buttons share this handler: 0 is Retract and 1 is Cancel.
		/// </summary>
		private void Command1_Click(object sender, EventArgs e)
		{
			switch (Array.IndexOf(Command1, sender))
			{
				case 0:
					Retract_Batch();
					SetControls();
					break;
				case 1:
					Close();
					break;
			}
		}

		private void Mnu_Exit_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Takes the batch number off the payroll records of the batch, after the user confirms the
		/// employee list and totals, in one transaction. A batch with a posted record (status 3 or
		/// more) is refused, since its deposits are already in the ledger.
		/// </summary>
		private void Retract_Batch()
		{
			if (GlobalConstants.IsExpiredSubscription)
			{
				int rv = 0;
				MessageStrings.Std_Msg(35, ref rv, string.Empty);
				return;
			}
			if (Security.IsCurrentUserSupervisor == false && GlobalConstants.PmVoid == 0)
			{
				MBMessageBox.mbMsgBox("You have not been granted rights to void records in this company which is required for retracting a batch.");
				return;
			}
			decimal batch = MBString.Str_Num_Val(Text1[2].Text);
			if (batch < 1.0M)
			{
				MBMessageBox.mbMsgBox("The Batch# you entered is not valid.", 48, "");
				return;
			}

			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					DataTable records;
					using (Command command = connection.CreateCommand())
					{
						command.SetParameter("@batch", batch);
						records = command.FillTable("Select payrec.recnum, payrec.empnum, payrec.netpay, payrec.status, employ.fstnme, employ.lstnme From payrec Left Join employ On employ.recnum = payrec.empnum Where payrec.ddpbch = @batch Order By payrec.empnum");
					}
					if (records.Rows.Count == 0)
					{
						MBMessageBox.mbMsgBox("No direct deposit payroll records found for batch " + batch.ToString() + ".", 64, "");
						return;
					}
					StringBuilder sb = new StringBuilder("The following direct deposits of batch# " + batch.ToString() + " will be retracted:" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf);
					foreach (DataRow row in records.Rows)
					{
						if (Convert.ToDecimal(row["status"]) >= 3)
						{
							MBMessageBox.mbMsgBox("Unable to retract batch# " + batch.ToString() + ". Payroll record " + Convert.ToString(row["recnum"]) + " of this batch has been posted.", 48, "");
							return;
						}
						sb.Append(Convert.ToString(row["empnum"]) + " - " + (Convert.ToString(row["fstnme"]) + " " + Convert.ToString(row["lstnme"])).Trim()
							+ "  (" + MBString.Str_Fmt_Cur(Convert.ToDecimal(row["netpay"])) + ")" + GlobalConstants.CrtLnf);
					}
					sb.Append(GlobalConstants.CrtLnf + "Do you want to retract these direct deposits now?");
					DialogResult answer;
					using (var sBox = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
					{
						answer = sBox.Show(sb.ToString(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.First, true);
					}
					if (answer != DialogResult.Yes)
					{
						return;
					}
					using (Transaction transaction = connection.BeginTransaction())
					{
						using (Command command = transaction.CreateCommand())
						{
							command.SetParameter("@batch", batch);
							command.ExecuteNonQuery("Update payrec Set ddpbch = 0 Where ddpbch = @batch And status < 3");
						}
						transaction.Commit();
					}
				}
			}
			catch (SQLException exc)
			{
				Sage.Diagnostics.Log.Exception(exc, "", "");
				MessageStrings.ShowSQLErrorMessage(exc.Message);
				return;
			}
			MBMessageBox.mbMsgBox("Direct deposit batch retract process complete.", 64, "");
		}

		/// <summary>
		/// Lets the user pick a direct deposit file and opens the report screen on 5-2-5's reports
		/// to print it; the chosen path is left in DirDepFileFullPath for the report to read.
		/// </summary>
		private void reprintDirectDepositReportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string startPath;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				startPath = UserFileSystemDefaults.GetUsersDefaultFolderForDirectDeposit(connection, GlobalConstants.CurUsr, "Payroll");
			}
			string file = FileIO.Fil_Fle_Nme_OpenFileDialog("*.Txt", " Text Files (*.Txt)|*.Txt", startPath, "Select the Direct Deposit File", "");
			if (file.Length == 0)
			{
				return;
			}
			DirDepFileFullPath = file;
			GlobalConstants.RptMn1 = 5;
			GlobalConstants.RptMn2 = 2;
			GlobalConstants.RptMn3 = 5;
			FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance);
		}

		private void Text1_Enter(object sender, EventArgs e)
		{
			int k = 0;
			FormManager.Frm_Txt_Gfc(ref k, Text1[Array.IndexOf(Text1, sender)]);
		}

		private void Text1_KeyPress(object sender, KeyPressEventArgs e)
		{
			int KeyAscii = e.KeyChar;
			int k = 0;
			FormManager.Frm_Txt_Lng(ref k, ref KeyAscii, Text1[Array.IndexOf(Text1, sender)]);
			if (KeyAscii == 0)
			{
				e.Handled = true;
			}
			e.KeyChar = (char)KeyAscii;
		}

		private void Text1_Leave(object sender, EventArgs e)
		{
			FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, sender)]);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			MainMenu1 = new MenuStrip { Name = "MainMenu1" };
			Mnu_File = new ToolStripMenuItem { Name = "Mnu_File", Text = "&File" };
			Mnu_Exit = new ToolStripMenuItem { Name = "Mnu_Exit", Text = "E&xit" };
			Mnu_Exit.Click += new EventHandler(Mnu_Exit_Click);
			Mnu_File.DropDownItems.Add(Mnu_Exit);
			Mnu_Options = new ToolStripMenuItem { Name = "Mnu_Options", Text = "&Options" };
			reprintDirectDepositReportToolStripMenuItem = new ToolStripMenuItem { Name = "reprintDirectDepositReportToolStripMenuItem", Text = "&Print Direct Deposit File Report" };
			reprintDirectDepositReportToolStripMenuItem.Click += new EventHandler(reprintDirectDepositReportToolStripMenuItem_Click);
			Mnu_Options.DropDownItems.Add(reprintDirectDepositReportToolStripMenuItem);
			MainMenu1.Items.AddRange(new ToolStripItem[] { Mnu_File, Mnu_Options });

			_Label1_4 = new Label { Name = "_Label1_4", Location = new Point(20, 34), Size = new Size(355, 60),
				Text = "Retracting a batch takes its batch number off the payroll records of the batch, so the direct deposits can be processed again or their final computation undone in 5-2-3." };
			_Label1_2 = new Label { Name = "_Label1_2", Text = "* Batch#", Location = new Point(20, 105), Size = new Size(60, 17) };
			Text1[2] = new VbxTextBox { Name = "_Text1_2", Location = new Point(84, 102), Size = new Size(80, 20) };
			Text1[2].Enter += new EventHandler(Text1_Enter);
			Text1[2].KeyPress += new KeyPressEventHandler(Text1_KeyPress);
			Text1[2].Leave += new EventHandler(Text1_Leave);
			Command1[0] = new Button { Name = "_Command1_0", Text = "Retract", Location = new Point(219, 136), Size = new Size(75, 23) };
			Command1[1] = new Button { Name = "_Command1_1", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(300, 136), Size = new Size(75, 23) };
			Command1[0].Click += new EventHandler(Command1_Click);
			Command1[1].Click += new EventHandler(Command1_Click);
			StatusBar1 = new StatusStrip { Name = "StatusBar1" };
			StatusBar1.Items.Add(new ToolStripStatusLabel { Name = "StatuBar1", Text = string.Empty });

			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = Command1[1];
			this.ClientSize = new Size(395, 195);
			this.Controls.AddRange(new Control[] { _Label1_4, _Label1_2, Text1[2], Command1[0], Command1[1], StatusBar1, MainMenu1 });
			this.MainMenuStrip = MainMenu1;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Frm5_2_5";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "5-2-5 Process Payroll";
			this.Load += new EventHandler(Frm5_2_5_Load);
			this.FormClosed += new FormClosedEventHandler(Frm5_2_5_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
