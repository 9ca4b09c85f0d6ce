/*
 * Shows a small progress dialog while it emails a batch of attachments one at a time through
 * EmailHandler, using the current user's configured email method and sender address. The caller
 * sets isVendorACH or isStatement before the form loads and before calling SendEmail; those flags
 * choose the email source, the window title and the wording of error prompts. SendEmail walks the
 * list and marks each EmailData as sent on success. Between steps it pumps the message loop so the
 * Cancel button can set isCancel, which the loop checks to stop early.
 */
using Sage.Diagnostics;
using Sage.ExtensionMethods;
using NorveTor.License.BrandedAppRestrictions;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	public class DirectDepositEmailer : Form
	{
		/// <summary>
		/// Set by the Cancel button, by missing email settings, by a send date too far ahead and by
		/// a failed send; SendEmail checks it to stop, and the caller can read it afterward.
		/// </summary>
		public bool isCancel;

		public bool isVendorACH;

		public bool isStatement;

		private IContainer components;

		private Label lblProgress;

		private Label lblEmployeeName;

		private Button button1;

		public Label LabelMain;

		public DirectDepositEmailer()
		{
			InitializeComponent();
		}

		internal void SendEmail(ref List<EmailData> Emails)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				EmailHandler.EmailSource emailSource = EmailHandler.EmailSource.PR_DIRECT_DEPOSIT_ADVICE_FORM;
				if (isVendorACH)
				{
					emailSource = EmailHandler.EmailSource.AP_VENDOR_ACH_ADVICE_FORM;
				}
				// This is checked after isVendorACH, so if both flags are set the statement source
				// is used.
				if (isStatement)
				{
					emailSource = EmailHandler.EmailSource.AR_FINANCE_CHARGE_INVOICE_FORM;
				}
				EmailHandler.EmailMethod usersEmailMethod = EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr, emailSource);
				string usersEmailAddress = EmailHandler.GetUsersEmailAddress(connection, GlobalConstants.CurUsr, usersEmailMethod);
				// With no email method or no sender address, nothing is sent and isCancel is
				// raised.
				if (usersEmailMethod == EmailHandler.EmailMethod.NONE || usersEmailAddress.Length == 0)
				{
					string text = string.Empty;
					if (isVendorACH)
					{
						text = ((GateKeeper.GetProductEdition() != ProductEdition.ENTERPRISE) ? "ACH Payment" : "EFT Payment");
					}
					else if (isStatement)
					{
						text = "Statement";
					}
					else
					{
						text = "Direct Deposit";
					}
					MBMessageBox.mbMsgBox("Unable to email. You need to first select an email method and complete the settings.\r\n\r\nTo select an email method, choose " + text + " Email Settings from the Options menu on the report printing window and click the Email Settings button.");
					isCancel = true;
				}
				else
				{
					string failureMessage = string.Empty;
					// This starts at 1 and grows only on a successful send, so the label shows the
					// number of the next email; entries without a recipient still count in
					// Emails.Count.
					int emailsSent = 1;
					foreach (EmailData Email in Emails)
					{
						lblEmployeeName.Text = Email.EmployeeName;
						if (Email.Recipient.Length > 0)
						{
							lblProgress.Text = "Sending " + emailsSent.ToString() + " of " + Emails.Count;
							// Lets the labels repaint and a Cancel click run; a cancel here ends
							// the method before this email is built.
							Application.DoEvents();
							if (isCancel)
							{
								return;
							}
							EmailHandler.EmailData emailData = new EmailHandler.EmailData();
							emailData.From = usersEmailAddress;
							emailData.To.Add(Email.Recipient);
							emailData.Subject = Email.Subject;
							emailData.Body = Email.Message;
							if (MBDate.MbIsDate(Email.SendDate))
							{
								DateTime dateTime = MBDate.GetDateTime(Email.SendDate);
								// Only a future date schedules delivery, at 06:00 on that day;
								// today, a past date or an unparsable date leaves DeliveryDate
								// unset.
								if (dateTime.Date > DateTime.Now.Date)
								{
									emailData.DeliveryDate = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 6, 0, 0);
									TimeSpan timeSpan = emailData.DeliveryDate - DateTime.Now;
									TimeSpan timeSpan2 = timeSpan.Duration();
									// Example: at Monday 10:00, a Thursday date gives Thursday
									// 06:00, 68 hours ahead, which is allowed; a Friday date gives
									// 92 hours, which stops the whole batch.
									if (timeSpan2.TotalHours >= 72.0)
									{
										string text2 = string.Concat(new string[9]
										{
											"Unable to schedule direct deposit email for ",
											emailData.DeliveryDate.Date.ToShortDateString(),
											" at ",
											emailData.DeliveryDate.ToShortTimeString(),
											". Emails cannot be scheduled more than 72 hours in the future.\n\nTo schedule email delivery for ",
											emailData.DeliveryDate.Date.ToShortDateString(),
											", run this process after 6:00 AM on ",
											emailData.DeliveryDate.Date.AddDays(-3.0).ToShortDateString(),
											"."
										});
										Log.Error(text2, "", "");
										MBMessageBox.mbMsgBox(text2);
										isCancel = true;
										break;
									}
								}
							}
							emailData.Attachments.Add(Email.DirectDepositPayStub);
							this.WithWaitCursor(delegate
							{
								// A false return leaves IsSent unset, shows failureMessage and
								// sets isCancel, so the loop breaks after this email.
								if (EmailHandler.SendEmail(connection, GlobalConstants.CurUsr, usersEmailMethod, emailData, ref failureMessage))
								{
									Email.IsSent = true;
									emailsSent++;
								}
								else
								{
									this.UseDefaultCursor();
									MBMessageBox.mbMsgBox(failureMessage);
									isCancel = true;
								}
							});
							Application.DoEvents();
							if (isCancel)
							{
								break;
							}
						}
						else
						{
							// A missing address only warns, naming the screen where the address is
							// entered; the loop then goes on to the next entry.
							string text3 = "Unable to find an email address for " + Email.EmployeeName;
							if (!text3.EndsWith("."))
							{
								text3 += ".";
							}
							if (isVendorACH)
							{
								text3 += "\r\n\r\nSelect screen 4-4 Vendors to enter an email address.";
							}
							else if (isStatement)
							{
								text3 += "\r\n\r\nSelect screen 3-5 Jobs or screen 3-6 Receivable Clients to enter a primary email address.";
							}
							else
							{
								text3 += "\r\n\r\nSelect screen 5-2-1 Employees to enter an email address.";
							}
							MBMessageBox.mbMsgBox(text3);
						}
					}
				}
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			isCancel = true;
		}

		/// <summary>
		/// Replaces the designer's default Direct Deposit title when the vendor or statement flag
		/// was set before loading.
		/// </summary>
		private void DirectDepositEmailer_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, true);
			if (isVendorACH)
			{
				if (GateKeeper.GetProductEdition() == ProductEdition.ENTERPRISE)
				{
					Text = "EFT Payment Email Progress";
				}
				else
				{
					Text = "ACH Payment Email Progress";
				}
			}
			else if (isStatement)
			{
				Text = "Statement Email Progress";
			}
		}

		private void DirectDepositEmailer_Shown(object sender, EventArgs e)
		{
			this.EnsureVisible();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			lblProgress = new System.Windows.Forms.Label();
			lblEmployeeName = new System.Windows.Forms.Label();
			button1 = new System.Windows.Forms.Button();
			LabelMain = new System.Windows.Forms.Label();
			SuspendLayout();
			lblProgress.BackColor = System.Drawing.Color.LemonChiffon;
			lblProgress.ForeColor = System.Drawing.Color.Black;
			lblProgress.Location = new System.Drawing.Point(28, 53);
			lblProgress.Name = "lblProgress";
			lblProgress.Size = new System.Drawing.Size(169, 18);
			lblProgress.TabIndex = 9;
			lblProgress.Text = "Sending 1 of 1";
			lblEmployeeName.BackColor = System.Drawing.Color.LemonChiffon;
			lblEmployeeName.ForeColor = System.Drawing.Color.Black;
			lblEmployeeName.Location = new System.Drawing.Point(28, 30);
			lblEmployeeName.Name = "lblEmployeeName";
			lblEmployeeName.Size = new System.Drawing.Size(198, 18);
			lblEmployeeName.TabIndex = 8;
			lblEmployeeName.Text = "employee name";
			button1.Location = new System.Drawing.Point(154, 95);
			button1.Name = "button1";
			button1.Size = new System.Drawing.Size(80, 25);
			button1.TabIndex = 7;
			button1.Text = "Cancel";
			button1.UseVisualStyleBackColor = true;
			button1.Click += new System.EventHandler(button1_Click);
			LabelMain.BackColor = System.Drawing.Color.LemonChiffon;
			LabelMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			LabelMain.Cursor = System.Windows.Forms.Cursors.Default;
			LabelMain.ForeColor = System.Drawing.Color.Black;
			LabelMain.Location = new System.Drawing.Point(22, 20);
			LabelMain.Name = "LabelMain";
			LabelMain.RightToLeft = System.Windows.Forms.RightToLeft.No;
			LabelMain.Size = new System.Drawing.Size(211, 59);
			LabelMain.TabIndex = 6;
			base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(254, 132);
			base.ControlBox = false;
			base.Controls.Add(lblProgress);
			base.Controls.Add(lblEmployeeName);
			base.Controls.Add(button1);
			base.Controls.Add(LabelMain);
			base.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.Name = "DirectDepositEmailer";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "Direct Deposit Email Progress";
			base.Load += new System.EventHandler(DirectDepositEmailer_Load);
			base.Shown += new System.EventHandler(DirectDepositEmailer_Shown);
			ResumeLayout(false);
		}
	}
}
