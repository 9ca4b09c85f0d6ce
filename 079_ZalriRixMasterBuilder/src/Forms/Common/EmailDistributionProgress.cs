/*
 * A small WinForms progress dialog that sends a batch of emails through a ReportPublisher and
 * counts the results. One default instance is kept in a static field and created on demand by
 * DefInstance. The load step runs once, from either the Load event or BackgroundLoad. It reads the
 * current user's email method and address, then builds the publisher from the distribution list
 * settings. When the form is shown, it reads the contact count and starts sending. Each successful
 * EmailDone call moves the counter on, and the form closes after the last success, on the first
 * failure, or when the user confirms Cancel.
 */
using System;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

using Sage.ExtensionMethods;
using NorveTor.DebugAssist;
using NorveTor.SQL;
using ZalriRix.BusinessObjects.Security.RENBEREN;

using ZalriRix.IxteDex;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.DAL.Local;
using ZalriRix.MasterBuilder.FormFiles;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.SharedWithWebApi;
using ZalriRix.Messaging;
using ZalriRix.PayrollTax;
using ZalriRix.Reporting;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PayrollTax.Bratalin;
using ZalriRix.PayrollTax.Entities.Bratalin;
using ZalriRix.PayrollTax.Managers.Bratalin;
using ZalriRix.RefreshManager.Refresh;
using ZalriRix.Workflows;
using ZalriRix.MasterBuilder;

using ZalriRix.SageID;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal class EmailDistributionProgress : VbxForm
	{

		#region Primary Methods

		public EmailDistributionProgress() : base()
		{
			// The new form becomes the default instance only if none exists and either DefInstance
			// is building it or this type declares the assembly's entry point. The reflection
			// check is wrapped in try/catch because EntryPoint is null when no entry method
			// exists.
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

		}

		public static EmailDistributionProgress DefInstance
		{
			get
			{
				// A disposed instance, such as one that was closed, is replaced. The flag set
				// around construction makes the constructor store the new form as the default
				// instance.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new EmailDistributionProgress();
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

		private void cmd_Cancel_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Only a Yes answer sets StpPrt and closes the form. No leaves sending running.
			if (MBMessageBox.mbMsgBox("If you cancel, any remaining emails will not get sent.\n\nDo you want to cancel?", MBMessageBox.mbYesNo) == MBMessageBox.mbYes)
			{
				GlobalConstants.StpPrt = -1;
				this.Close();
			}
		}

		private void EmailDistributionProgress_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The Load path always passes an empty path. If BackgroundLoad already ran, its path
			// stays in place because the OnLoadRan guard makes this call return early.
			string mstrFilePath = string.Empty;
			MyOnLoad(mstrFilePath);
		}

		public void BackgroundLoad(string pdfFilePath)
		{
			MyOnLoad(pdfFilePath);
		}

		public void BackgroundLoad(string pdfFilePath, List<AttachmentFile> attachmentFiles)
		{
			MyOnLoad(pdfFilePath, attachmentFiles);
		}

		private void MyOnLoad(string pdfFilePath)
		{
			MyOnLoad(pdfFilePath, null);
		}

		private void MyOnLoad(string pdfFilePath, List<AttachmentFile> attachmentFiles)
		{
			using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{

				// The guard makes sure the publisher is built only once, whichever entry point
				// comes first. It sits inside the using block, so a repeated call still opens and
				// disposes a connection.
				if (OnLoadRan)
				{
					return;
				}
				OnLoadRan = true;

				MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod_Lite(this, false, false);

				mobjReportPub = new ReportPublisher();
				mstrKillFile = pdfFilePath;

				ZalriRix.ReportManager.EmailHandler.EmailMethod mobjEmailMethod = EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr, ZalriRix.ReportManager.EmailHandler.EmailSource.Sage100C);
				string UsersEmailAddress = EmailHandler.GetUsersEmailAddress(connection, GlobalConstants.CurUsr, mobjEmailMethod);

				if (mobjEmailMethod == ZalriRix.ReportManager.EmailHandler.EmailMethod.Other)
				{
					MBMessageBox.mbMsgBox("Unable to send email. Email method is not selected.");
					Close();
				}
				if (UsersEmailAddress.Length == 0)
				{
					MBMessageBox.mbMsgBox("Unable to send email. Your email address is missing.");
					Close();
				}

				// For form emailing, the subject and body come from DistributionListManager and
				// the attachments are passed on. Otherwise the subject and message are read from
				// the DistributionList form's text boxes, and no attachments are passed.
				if (DistributionListManager.IsEmailingForm())
				{
					mobjReportPub.Construct(connection, mstrKillFile, DistributionListManager.GetEmailList(), 0, DistributionListManager.GetSubject(), DistributionListManager.GetBody(), "", pdfFilePath, "E", mobjEmailMethod, DistributionListManager.GetImportance(), DistributionListManager.IsRequestReceipt(), DistributionListManager.IsSendCopyToInbox(), attachmentFiles);
				}
				else
				{
					mobjReportPub.Construct(connection, mstrKillFile, DistributionListManager.GetEmailList(), 0, DistributionList.DefInstance.txtSubject.Text, DistributionList.DefInstance.txtMessage.Text, "", pdfFilePath, "E", mobjEmailMethod, DistributionListManager.GetImportance(), DistributionListManager.IsRequestReceipt(), DistributionListManager.IsSendCopyToInbox());
				}
				return;

			}
		}

		private void EmailDistributionProgress_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
			mobjReportPub = null;
			if (string.IsNullOrEmpty(mstrPDFDecodePath) == false)
			{
				try
				{
					File.Delete(mstrPDFDecodePath);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Any message other than "success" takes the failure branch of EmailDone.
		/// </summary>
		public void EmailFailed(string failureMessage)
		{
			EmailDone(failureMessage);
		}

		public void EmailDone(string strMessage)
		{
			// The check ignores case. Example with 3 contacts: the first success gives a count of
			// 1 and the label "Emailing 2 of 3". The third success makes the count 3, which equals
			// mlngContacts, so the form closes.
			if (strMessage.ToLower() == "success")
			{
				mlngSentCount++;
				if (mlngSentCount == mlngContacts)
				{
					this.Close();
				}
				else
				{
					lbl_Progress.Text = "Emailing " + (mlngSentCount + 1).ToString() + " of " + mlngContacts.ToString();
					this.Refresh();
				}
			}
			else
			{
				lbl_Progress.Text = "Failure sending email";
				MBMessageBox.mbMsgBox(strMessage);
				this.Close();
			}
		}

		/// <summary>
		/// Holds the PDF path given to the load step, which is passed to the publisher as its file
		/// argument.
		/// </summary>
		public string mstrKillFile = string.Empty;
		private string mstrPDFDecodePath = string.Empty;
		private ReportPublisher mobjReportPub;
		/// <summary>
		/// Total recipients taken from the publisher at Shown, and the number of successful sends
		/// so far.
		/// </summary>
		private int mlngContacts = 0;
		private int mlngSentCount = 0;
		private static EmailDistributionProgress m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		#endregion

		#region Events
		/// <summary>
		/// Set by the first load so that later Load or BackgroundLoad calls do nothing.
		/// </summary>
		private bool OnLoadRan;

		#endregion

		private void EmailDistributionProgress_Shown(object sender, EventArgs e)
		{
			// Relies on the load step having created mobjReportPub first. Refresh paints the first
			// progress text before SendTheEmail is called on the UI thread.
			this.WithWaitCursor(() =>
			{
				mlngSentCount = 0;
				mlngContacts = mobjReportPub.lngContactCount;

				lbl_Progress.Text = "Emailing 1 of " + mlngContacts.ToString();
				this.Refresh();
				mobjReportPub.SendTheEmail();
			});
		}

		#region Windows Form Designer

		private IContainer components;
		public ToolTip ToolTip1;
		public Button cmd_Cancel;
		public Label lbl_Progress;
		public Label LabelMain;

		[DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			// The components container owns ToolTip1, so disposing it also releases the tooltip.
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Wires the Click, Closed, Load and Shown handlers. ControlBox is off, which leaves Cancel
		/// as the form's own way to close. The design-time progress text is replaced at Shown.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			components = new Container();
			ToolTip1 = new ToolTip(components);
			cmd_Cancel = new Button();
			lbl_Progress = new Label();
			LabelMain = new Label();
			this.SuspendLayout();
			//
			// cmd_Cancel
			//
			cmd_Cancel.BackColor = SystemColors.Control;
			cmd_Cancel.Cursor = Cursors.Default;
			cmd_Cancel.ForeColor = SystemColors.ControlText;
			cmd_Cancel.Location = new Point(120, 70);
			cmd_Cancel.Name = "cmd_Cancel";
			cmd_Cancel.RightToLeft = RightToLeft.No;
			cmd_Cancel.Size = new Size(80, 25);
			cmd_Cancel.TabIndex = 0;
			cmd_Cancel.Text = "Cancel";
			cmd_Cancel.UseVisualStyleBackColor = true;
			cmd_Cancel.Click += new EventHandler(cmd_Cancel_Click);
			//
			// lbl_Progress
			//
			lbl_Progress.BackColor = Color.LemonChiffon;
			lbl_Progress.Cursor = Cursors.Default;
			lbl_Progress.ForeColor = Color.Black;
			lbl_Progress.Location = new Point(28, 29);
			lbl_Progress.Name = "lbl_Progress";
			lbl_Progress.RightToLeft = RightToLeft.No;
			lbl_Progress.Size = new Size(160, 16);
			lbl_Progress.TabIndex = 2;
			lbl_Progress.Text = "Failure sending email...";
			//
			// LabelMain
			//
			LabelMain.BackColor = Color.LemonChiffon;
			LabelMain.BorderStyle = BorderStyle.Fixed3D;
			LabelMain.Cursor = Cursors.Default;
			LabelMain.ForeColor = Color.Black;
			LabelMain.Location = new Point(20, 20);
			LabelMain.Name = "LabelMain";
			LabelMain.RightToLeft = RightToLeft.No;
			LabelMain.Size = new Size(179, 32);
			LabelMain.TabIndex = 1;
			//
			// EmailDistributionProgress
			//
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size(218, 107);
			this.ControlBox = false;
			this.Controls.Add(cmd_Cancel);
			this.Controls.Add(lbl_Progress);
			this.Controls.Add(LabelMain);
			this.Cursor = Cursors.Default;
			this.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = Properties.Resources.ProductIcon;
			this.KeyPreview = false;
			this.Location = new Point(3, 22);
			this.MaximizeBox = false;
			this.Name = "EmailDistributionProgress";
			this.RightToLeft = RightToLeft.No;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Report Distribution Progress";
			this.Closed += new EventHandler(EmailDistributionProgress_Closed);
			this.Load += new EventHandler(EmailDistributionProgress_Load);
			this.Shown += new EventHandler(EmailDistributionProgress_Shown);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
