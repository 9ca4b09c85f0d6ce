/*
 * Sends each queued payroll email through the current user's configured email method, showing the
 * employee name and a running count while it works. SendEmail checks the method once on one shared
 * connection, then loops over the list and marks each delivered item IsSent. The Cancel button
 * sets a flag that the loop checks before each send.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using Sage.ExtensionMethods;
using EmailData = ZalriRix.MasterBuilder.Forms.Payroll.EmailData;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	public partial class Dispatcher : Form
	{
		/// <summary>
		/// Set only by the Cancel button and read inside the send loop, so cancelling takes effect
		/// before the next send.
		/// </summary>
		bool isCancel = false;
		public Dispatcher()
		{
			InitializeComponent();
		}

		#region Event Handlers
		private void Dispatcher_Load(object sender, EventArgs e)
		{
			UIManagement.FormManager.Frm_Frm_Lod_Lite(this, false, false);
		}
		#endregion
		internal void SendEmail(ref List<EmailData> Emails)
		{
			using (NorveTor.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				ReportManager.EmailHandler.EmailMethod method = ReportManager.EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr, ReportManager.EmailHandler.EmailSource.Dispatch);
				string EmailAddress = ReportManager.EmailHandler.GetUsersEmailAddress(connection, GlobalConstants.CurUsr, method);
				// If the check fails, nothing is sent and every IsSent flag stays as it was.
				if (ReportManager.EmailHandler.IsValidEmailMethod(connection, GlobalConstants.CurUsr, method) != ReportManager.EmailHandler.IsValidResult.OK)
				{
					Messaging.MBMessageBox.mbMsgBox("Your email settings are not valid. Email cannot be delivered to technicians until you resolve this problem.\r\n\nChoose Email Setup from the Settings menu, and click the Email Settings button.");
					return;
				}

				string FailureMessage = String.Empty;
				// Advances only on success. So if email 1 of 3 fails, email 2 also shows "Sending
				// 1 of 3".
				int EmailsSent = 1;
				foreach (EmailData email in Emails)
				{
					lblTechName.Text = email.EmployeeName;
					if (email.Recipient.Length > 0)
					{
						lblProgress.Text = "Sending " + EmailsSent.ToString() + " of " + Emails.Count.ToString();
						// Pumps pending messages so a Cancel click can run. Returning then leaves
						// the rest of the list unsent.
						Application.DoEvents();
						if (isCancel == true)
							return;
						ReportManager.EmailHandler.EmailData EmailData = new ReportManager.EmailHandler.EmailData();

						EmailData.From = EmailAddress;
						EmailData.To.Add(email.Recipient);
						EmailData.Subject = email.Subject;
						EmailData.Body = email.Message;

						this.WithWaitCursor(delegate
						{
							if (ReportManager.EmailHandler.SendEmail(connection, GlobalConstants.CurUsr, method, EmailData, ref FailureMessage))
							{
								email.IsSent = true;
								EmailsSent++;
							}
							else
							{
								// On failure the wait cursor is dropped before the message box,
								// and the loop goes on to the next entry.
								this.UseDefaultCursor();
								Messaging.MBMessageBox.mbMsgBox(FailureMessage);
							}
						});
					}
					else
					{
						string Question = "Unable to find an email address for " + email.EmployeeName;
						// Adds a period unless the employee name already ends with one.
						if (Question.EndsWith(".") == false)
							Question += ".";
						Question += "\r\n\r\nSelect Column Setup from the Settings menu to enter an email address.";
						Messaging.MBMessageBox.mbMsgBox(Question);
					}

				}
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			isCancel = true;
		}

		private void Dispatcher_Shown(object sender, EventArgs e)
		{
			this.EnsureVisible();
		}
	}
}
