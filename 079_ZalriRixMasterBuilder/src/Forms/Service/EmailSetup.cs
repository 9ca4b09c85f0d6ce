/*
 * A dialog for the company-wide dispatch email. It edits the subject and the field list, which are
 * stored under keys without the user suffix that the per-user preferences use. The caller passes
 * in the stored values, and the constructor fills the controls from them. OK saves both values in
 * one transaction. The Email Settings button opens the shared email settings form and saves the
 * user's dispatch email method at once, whether the dialog later ends with OK or Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	/// <summary>
	/// Email Setup of the dispatch board: the subject the dispatch emails start with and the work
	/// order fields their body lists (kept in MscTbl for the company), and the button to the
	/// user's email settings for dispatches, as the other email setups have.
	/// </summary>
	internal class EmailSetup : Form
	{
		private readonly Label lblSubject = new Label();
		private readonly TextBox txtSubject = new TextBox();
		private readonly DispatchFields fields = new DispatchFields();
		private readonly Button btnEmailSettings = new Button();
		private readonly Button btnOK = new Button();
		private readonly Button btnCancel = new Button();

		public EmailSetup(string emailSettings, string emailFields)
		{
			SuspendLayout();
			lblSubject.AutoSize = true;
			lblSubject.Location = new Point(12, 15);
			lblSubject.Text = "Subject";
			txtSubject.Location = new Point(80, 12);
			txtSubject.Size = new Size(300, 23);
			// A blank or whitespace-only subject is shown as "Dispatch". emailSettings must not be
			// null, since it is trimmed directly, whereas a null emailFields becomes empty.
			txtSubject.Text = emailSettings.Trim().Length > 0 ? emailSettings.Trim() : "Dispatch";
			fields.Location = new Point(12, 44);
			fields.IsEmail = true;
			fields.SetupForEmail();
			fields.SetDisplayFieldList(emailFields ?? string.Empty);
			btnEmailSettings.Text = "&Email Settings...";
			btnEmailSettings.Size = new Size(120, 26);
			btnEmailSettings.Click += new EventHandler(btnEmailSettings_Click);
			btnOK.Text = "OK";
			btnOK.Size = new Size(80, 26);
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.Text = "Cancel";
			btnCancel.Size = new Size(80, 26);
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { lblSubject, txtSubject, fields, btnEmailSettings, btnOK, btnCancel });
			// The button row sits 12 px below the picker. Cancel is right-aligned to the wider of
			// the picker and the subject box (80 + 300 = 380), with OK 8 px to its left.
			int bottom = fields.Bottom + 12;
			btnEmailSettings.Location = new Point(12, bottom);
			btnCancel.Location = new Point(Math.Max(fields.Right, txtSubject.Right) - btnCancel.Width, bottom);
			btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 8, bottom);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(Math.Max(fields.Right, txtSubject.Right) + 12, bottom + btnOK.Height + 12);
			Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Dispatch Email Setup";
			ResumeLayout(false);
			PerformLayout();
		}

		private void btnEmailSettings_Click(object sender, EventArgs e)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The user's stored method is written as text into GlobalConstants.DlgTxt for the
				// settings form to read and possibly replace. Afterwards, only a non-empty value
				// that differs from the original is converted back and saved.
				EmailHandler.EmailMethod method = EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.Dispatch);
				GlobalConstants.DlgTxt = EmailHandler.ServerOptionToString(method);
				FormManager.Frm_Shw_Frm(EmailSettings.DefInstance, 1);
				if (GlobalConstants.DlgTxt.Length > 0 && GlobalConstants.DlgTxt != EmailHandler.ServerOptionToString(method))
				{
					EmailHandler.SetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.Dispatch, EmailHandler.ServerOptionFromString(GlobalConstants.DlgTxt));
				}
				// The shared DlgTxt is cleared afterwards so that this exchange leaves nothing
				// behind for the next form that reads it.
				GlobalConstants.DlgTxt = string.Empty;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Transaction transaction = connection.BeginTransaction())
				{
					// The subject is saved trimmed and may be saved empty; the constructor then
					// shows "Dispatch" when it receives it again.
					DispatchPage.SaveSetting(transaction, DispatchPage.EmailSettingsKey, txtSubject.Text.Trim());
					DispatchPage.SaveSetting(transaction, DispatchPage.EmailFieldsKey, fields.GetDisplayFieldList());
					transaction.Commit();
				}
			}
			catch (SQLException ex)
			{
				// On a database error the dialog stays open with its edits, and nothing has been
				// committed.
				Sage.Diagnostics.Log.Exception(ex);
				MessageStrings.ShowSQLErrorMessage(ex.Message);
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
