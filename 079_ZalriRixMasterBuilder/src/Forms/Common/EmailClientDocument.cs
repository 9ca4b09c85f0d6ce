/*
 * Shows a small progress dialog while it sends a batch of client documents by email, one message
 * per item, using the current user's configured email method. SendEmail opens one database
 * connection for the whole batch and looks up the user's method and sender address. It then builds
 * an EmailHandler.EmailData for each item and flags the item as sent when sending succeeds. The
 * Cancel button and a failed send both set the shared isCancel flag, which the loop checks after
 * Application.DoEvents lets the dialog repaint and handle clicks.
 */
using System;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.ReportManager;
using Sage.ExtensionMethods;
using System.Collections.Generic;
using ZalriRix.DateUtilities;
using System.Drawing;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    public class EmailClientDocument : Form
    {
        /// <summary>
        /// Set by the Cancel button or by a failed send, and checked before and after each send.
        /// Nothing here resets it, so once set, later SendEmail calls on the same instance stop at
        /// the first item that has recipients.
        /// </summary>
        public bool isCancel;
        /// <summary>
        /// Only changes the window title, in the Load handler, so it must be set before the form
        /// loads.
        /// </summary>
        public bool isStatement;
        public bool isDocumentEmail;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Label lblProgress;

        private Label lblEmployeeName;

        private Button button1;

        public Label LabelMain;
        public EmailClientDocument()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list is passed by ref but never reassigned. The caller reads each item's IsSent flag
        /// afterwards, and unsent items keep IsSent false.
        /// </summary>
        internal void SendEmail(ref List<ClientDocumentEmailData> Emails)
        {
            using (Connection myConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // set email method to client documents.
                EmailHandler.EmailSource source = EmailHandler.EmailSource.ClientDocumentsEmail;

                EmailHandler.EmailMethod myMethod = EmailHandler.GetUsersEmailMethod(myConnection, GlobalConstants.CurUsr, source);
                string myAddress = EmailHandler.GetUsersEmailAddress(myConnection, GlobalConstants.CurUsr, myMethod);

                // With no configured method, nothing is sent and no message is shown. An empty
                // sender address also returns silently.
                if (myMethod != EmailHandler.EmailMethod.None)
                {
                    if (myAddress.Length == 0)
                        return;

                    // start processing
                    string failureMessage = string.Empty;
                    // Counts the message about to be sent, so it starts at 1 and rises only on
                    // success. The total includes items without recipients: with 3 items where the
                    // second has none, the progress label shows "Sending 1 of 3" and then "Sending
                    // 2 of 3".
                    int emailsSent = 1;
                    foreach (ClientDocumentEmailData email in Emails)
                    {
                        lblEmployeeName.Text = email.ClientName;
                        if (email.Recipients.Count > 0)
                        {
                           
                            lblProgress.Text = "Sending " + emailsSent.ToString() + " of " + Emails.Count.ToString();
                            // Pumps pending messages so the labels repaint and a Cancel click is
                            // handled before the blocking send.
                            Application.DoEvents();

                            // cancel was pushed
                            if (isCancel)
                                return;

                            EmailHandler.EmailData emailData = new EmailHandler.EmailData();
                            emailData.From = myAddress;
                            foreach (string recipient in email.Recipients)
                            {
                                emailData.To.Add(recipient);
                            }
                            foreach (string ccRecipient in email.CCRecipients)
                            {
                                emailData.CC.Add(ccRecipient);
                            }
                            foreach (string bccRecipient in email.BCCRecipients)
                            {
                                emailData.BCC.Add(bccRecipient);
                            }
                            emailData.Subject = email.Subject;
                            emailData.Body = email.Message;

                            // A delivery date is set only when SendDate parses and falls after
                            // today. An empty, past or same-day date sends immediately.
                            if (MBDate.MbIsDate(email.SendDate))
                            {
                                DateTime sendDate = MBDate.GetDateTime(email.SendDate);
                                if (sendDate.Date > DateTime.Now.Date)
                                    emailData.DeliveryDate = MBDate.GetDateTime(email.SendDate);
                            }
                            // The main document is always the first attachment, and the extra
                            // files follow it.
                            emailData.Attachments.Add(email.DocumentFile);

                            //attachments
                            foreach (string attachment in email.AttachementFiles)
                            {
                                emailData.Attachments.Add(attachment);
                            }
                            emailData.RequestReadReceipt = email.RequestReadReceipt;
                            emailData.Priority = email.Priority;
                            // On failure the cursor is restored before the message box. The return
                            // only leaves this lambda, so the isCancel check after the next
                            // DoEvents is what ends the loop.
                            this.WithWaitCursor(() =>
                            {
                                //email the client document
                                if (EmailHandler.SendEmail(myConnection, GlobalConstants.CurUsr, myMethod, emailData, ref failureMessage))
                                {
                                    email.IsSent = true;
                                    emailsSent++;
                                }
                                else
                                {
                                    this.UseDefaultCursor();
                                    MBMessageBox.mbMsgBox(failureMessage);
                                    isCancel = true;
                                    return;
                                }
                            });
                            Application.DoEvents();

                            // cancel was pushed
                            if (isCancel)
                                return;
                        }
                        else
                        {
                            // An item with no recipients is reported to the user and left unsent,
                            // and the loop moves on to the next item.
                            string message = "Unable to find an email address for " + email.ClientName;
                            if (!message.EndsWith("."))
                                message = message + ".";
                            MBMessageBox.mbMsgBox(message);
                        }
                    }
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.isCancel = true;
        }

        /// <summary>
        /// Runs the shared form setup, then switches the title for statement batches.
        /// </summary>
        private void DirectDepositEmailer_Load(object sender, EventArgs e)
        {
            FormManager.Frm_Frm_Lod_Lite(this, true);
            if (this.isStatement)
                this.Text = "Statement Email Progress";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblProgress = new System.Windows.Forms.Label();
            this.lblEmployeeName = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.LabelMain = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblProgress
            // 
            this.lblProgress.BackColor = System.Drawing.Color.LemonChiffon;
            this.lblProgress.ForeColor = System.Drawing.Color.Black;
            this.lblProgress.Location = new System.Drawing.Point(28, 53);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(169, 18);
            this.lblProgress.TabIndex = 9;
            this.lblProgress.Text = "Sending 1 of 1";
            // 
            // lblEmployeeName
            // 
            this.lblEmployeeName.BackColor = System.Drawing.Color.LemonChiffon;
            this.lblEmployeeName.ForeColor = System.Drawing.Color.Black;
            this.lblEmployeeName.Location = new System.Drawing.Point(28, 30);
            this.lblEmployeeName.Name = "lblEmployeeName";
            this.lblEmployeeName.Size = new System.Drawing.Size(198, 18);
            this.lblEmployeeName.TabIndex = 8;
            this.lblEmployeeName.Text = "employee name";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(154, 95);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(80, 25);
            this.button1.TabIndex = 7;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // LabelMain
            // 
            this.LabelMain.BackColor = System.Drawing.Color.LemonChiffon;
            this.LabelMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LabelMain.Cursor = System.Windows.Forms.Cursors.Default;
            this.LabelMain.ForeColor = System.Drawing.Color.Black;
            this.LabelMain.Location = new System.Drawing.Point(22, 20);
            this.LabelMain.Name = "LabelMain";
            this.LabelMain.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.LabelMain.Size = new System.Drawing.Size(211, 59);
            this.LabelMain.TabIndex = 6;
            // 
            // EmailClientDocument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(254, 132);
            this.ControlBox = false;
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.lblEmployeeName);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.LabelMain);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "EmailClientDocument";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Document Email Progress";
            this.Load += new System.EventHandler(this.DirectDepositEmailer_Load);
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Holds one outgoing message. The list properties have no initial value, so the caller must
    /// set all four before SendEmail enumerates them. SendEmail writes IsSent back to the item.
    /// </summary>
    public class ClientDocumentEmailData
    {
        public string Subject { get; set; }
        public string Message { get; set; }
        public List<string> Recipients { get; set; }
        public List<string> CCRecipients { get; set; }
        public List<string> BCCRecipients { get; set; }
        public string ClientName { get; set; }
        public string DocumentFile { get; set; }
        public List<string> AttachementFiles { get; set; }
        public bool IsSent { get; set; }
        public string SendDate { get; set; } = string.Empty;
        public System.Net.Mail.MailPriority Priority { get; set; }
        public bool RequestReadReceipt { get; set; }
    }
}
