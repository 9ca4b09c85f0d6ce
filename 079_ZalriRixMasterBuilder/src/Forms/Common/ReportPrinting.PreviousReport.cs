using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Microsoft.Office.Interop.Outlook;

using Sage.ExtensionMethods;

using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.IO;

using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.Forms.Common 
{
	#region ------- ReportPrinting --------- //
	internal partial class ReportPrinting : VbxForm
	{
		#region Property definitions
		private void InitializeFrame1()
		{
			Frame1[0] = _Frame1_0;
			Frame1[1] = _Frame1_1;
		}
		private void InitializeCheck2()
		{
			Check2[0] = _Check2_1;
			Check2[1] = _Check2_2;
			Check2[2] = _Check2_3;
			Check2[3] = _Check2_4;
			Check2[4] = _Check2_5;
		}
		private void InitializeOption1()
		{
			Option1[0] = _Option1_1;
			Option1[1] = _Option1_2;
			Option1[2] = _Option1_3;
			Option1[3] = _Option1_4;
			Option1[4] = _Option1_5;
		}
		#endregion

		/// <summary>
		/// Function to handle "New Message" button. Creates a new mail message that
		/// already has the result report attached
		/// </summary>
		private void NewMessageWithReport()
		{
			string sErrorMessage;

			Microsoft.Office.Interop.Outlook.Application app;
			// When the mail client object can't be created, the error text is shown to the user
			// instead.
			if (Outlook.TryCreateApplicationObject(out sErrorMessage, out app))
			{
				MailItem mail = null;
				try
				{
					mail = (MailItem)app.CreateItem(OlItemType.olMailItem);
					// The report file is attached by value at position 1, under its own file name.
					mail.Attachments.Add(mstrKillFile, OlAttachmentType.olByValue, 1, Path.GetFileName(mstrKillFile));
					mail.Display(false);

					Outlook.BringUntitledEmailToFront();
				}
				finally
				{
					mail = null;
					app = null;
				}
			}
			else
			{
				// If user cancelled showing outlook account, let them know
				this.UseDefaultCursor();
				MBMessageBox.mbMsgBox(sErrorMessage);
			}
		}


		/// <summary>
		/// Function to handle "Distrib" button. Creates a new mail message that has
		/// all the attachments, etc. as noted in email distribution list.
		/// </summary>
		private void NewDistributionMessage()
		{
			MailItem mail = null;

			string sErrorMessage;

			Microsoft.Office.Interop.Outlook.Application app;
			if (Outlook.TryCreateApplicationObject(out sErrorMessage, out app))
			{
				try
				{
					mail = (MailItem)app.CreateItem(OlItemType.olMailItem);

					List<string> emailRecipients = DistributionListManager.GetEmailRecipients();
					foreach (string recipient in emailRecipients)
					{
						mail.Recipients.Add(recipient);
					}

					mail.Subject = DistributionListManager.GetSubject();

					mail.Attachments.Add(mstrKillFile, OlAttachmentType.olByValue, 1, Path.GetFileName(mstrKillFile));

					// now add the other attachments that user might have noted for this reportfile
					List<ZalriRix.MasterBuilder.UIManagement.AttachmentFile> attachmentFiles = DistributionListManager.GetAttachmentList();
					// A null list means no extra attachments; only the report file is sent.
					if (attachmentFiles != null)
					{
						// Position 1 is taken by the report file, so the counter starts at 1 and
						// goes up before each extra attachment. The noted files then go in at
						// positions 2, 3 and so on.
						int i = 1;
						foreach (ZalriRix.MasterBuilder.UIManagement.AttachmentFile attachmentFile in attachmentFiles)
						{
							if (attachmentFile.IsSelectedForEmailForm == true)
							{
								i++;
								string path = string.Empty;
								// Targets starting with "Attachments" are stored relative to the
								// company data folder and get its UNC path put in front. Any other
								// target is used as the path it already is.
								if (attachmentFile.Target.StartsWith("Attachments"))
								{
									path = PathHelper.CompanyDataFolderUNC + attachmentFile.Target;
								}
								else
								{
									path = attachmentFile.Target;
								}
								mail.Attachments.Add(path, OlAttachmentType.olByValue, i, FileIO.GetFileName(path));
							}
						}
					}

					string body = DistributionListManager.GetBody();
					if (body.Length > 0)
					{
						// Closing the inspector with olSave makes Outlook fill HTMLBody with its
						// default content, such as the signature, so the distribution text is put
						// in front of that content and not written over it.
						mail.GetInspector.Close(OlInspectorClose.olSave);

						string htmlBody = mail.HTMLBody;
						// Plain-text line breaks become <br /> so the body keeps its line layout
						// in HTML. For example, "A\r\nB" becomes "A<br />\r\nB".
						mail.HTMLBody = body.Replace("\r\n", "<br />\r\n") + htmlBody;
					}

					mail.Display(false);

					Outlook.BringUntitledEmailToFront();
				}
				finally
				{
					mail = null;
					app = null;
				}
			}
			else
			{
				// If user cancelled showing outlook account, let them know
				this.UseDefaultCursor();
				MBMessageBox.mbMsgBox(sErrorMessage);
			}
		}
	} // class ReportPrinting
	#endregion // ReportPrinting

	#region ------- PreviousReport --------- //
	/// <summary>
	/// Saves the state of the preview report that was run. By knowing the information
	/// that was passed to the report manager should we need to call it again the IsNew flags
	/// will tell the parent form if the criteria has changed and it needs to invoke the report
	/// manager. If the criteria has not changed then the criteria string should be passed in the
	/// report manager to ensure speedy preview.
	/// </summary>
	public class PreviousReport
	{
		private string _selectionFields;
		private string _options;
		private string _checks;
		private string _criteria;
		private bool _requirePeriod;

		private bool _isNewFieldList;
		private bool _isNewOptions;
		private bool _isNewChecks;
		private bool _isNewCriteria;

		public PreviousReport(string selctionFields, string options, string checks, string criteria, bool requirePeriod)
		{
			this._selectionFields = selctionFields;
			this._options = options;
			this._checks = checks;
			this._criteria = criteria;
			this._requirePeriod = requirePeriod;

			// A new instance has never been sent to the report manager, so every part starts out
			// marked as changed.
			_isNewFieldList = true;
			_isNewOptions = true;
			_isNewChecks = true;
			_isNewCriteria = true;
		}

		/// <summary>
		/// Each call sets all four flags against the previous call's values and stores the new
		/// ones. The flags only describe the most recent comparison.
		/// </summary>
		internal void Update(string selctionFields, string options, string checks, string criteria,
			bool requirePeriod)
		{
			// The period requirement counts as part of the field list. If it changes, the field
			// list is marked new even when the field text is the same.
			if ((_selectionFields == selctionFields) && (_requirePeriod == requirePeriod))
			{
				_isNewFieldList = false;
			}
			else
			{
				_isNewFieldList = true;
				_selectionFields = selctionFields;
				_requirePeriod = requirePeriod;
			}

			if (this._options == options)
				_isNewOptions = false;
			else
			{
				_isNewOptions = true;
				_options = options;
			}

			if (_checks == checks)
				_isNewChecks = false;
			else
			{
				_isNewChecks = true;
				_checks = checks;
			}

			if (_criteria == criteria)
				_isNewCriteria = false;
			else
			{
				_isNewCriteria = true;
				_criteria = criteria;
			}
		}

		public bool IsNewFieldList
		{
			get
			{
				return _isNewFieldList;
			}
		}

		public bool IsNewOptions
		{
			get
			{
				return _isNewOptions;
			}
		}

		public bool IsNewChecks
		{
			get
			{
				return _isNewChecks;
			}
		}

		public bool IsNewCriteria
		{
			get
			{
				return _isNewCriteria;
			}
		}

		public string GetCriteria
		{
			get
			{
				return _criteria;
			}
		}

		/// <summary>
		/// Only the criteria and the field list are emptied. The next Update with non-empty values
		/// then marks those two as new, and options and checks are still compared as before.
		/// </summary>
		internal void Clear()
		{
			_criteria = string.Empty;
			_selectionFields = string.Empty;
		}
	}
	#endregion // PreviousReport
}
