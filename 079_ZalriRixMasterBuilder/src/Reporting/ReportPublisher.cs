/*
 * Sends one report file to a list of recipients by email or by fax. A Construct overload must be
 * called first. It parses a tab-separated recipient list into a 1-based contact array and looks up
 * each recipient's name in the database by a one-letter type code. For faxes it also loads the
 * company's cover-sheet details. SendTheEmail or SendTheFaxes then walks the contacts in order and
 * hands each one to a private per-recipient sender. Both loops poll the shared
 * GlobalConstants.StpPrt flag and stop once it is -1, which a failed email sets itself.
 */
namespace ZalriRix.MasterBuilder.Reporting
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;

	using ZalriRix.MasterBuilder.Forms.Common;
	using ZalriRix.Messaging;
	using AttachmentFile = ZalriRix.MasterBuilder.UIManagement.AttachmentFile;
	using ZalriRix.FaxServer;
	using NorveTor.SQL;
	using ZalriRix.DataAccess;
	using ZalriRix.StringUtilities;
	internal class ReportPublisher
	{
		/// <summary>
		/// Each contact always gets a name, plus only the field matching the distribution type: the
		/// email address for "E", or the dash-free fax number for "F".
		/// </summary>
		private struct Contact
		{
			public string strEmailAddr;
			public string strFaxNum;
			public string strRecipName;
		}
		/// <summary>
		/// Used from index 1 upward; slot 0 stays at its default because the array is resized to
		/// count+1 after each increment.
		/// </summary>
		private Contact[] maudtContacts = null;
		/// <summary>
		/// Number of parsed contacts, which is also the highest valid index in maudtContacts.
		/// </summary>
		private int mlngNumContacts = 0;
		private String mstrRptPath = "";
		private String mstrRptFileName = "";
		private String mstrSubjectLine = "";
		private String mstrMessage = "";
		private String mstrFaxSentBy = "";
		private String mstrCompanyName = "";
		private String mstrCompanyPhone = "";
		private String mstrCompanyFax = "";
		private String mstrCompanyDialOutNum = "";
		/// <summary>
		/// Cleared at the start of SendTheFaxes and extended by one line per failed fax, then shown
		/// in a single message box at the end.
		/// </summary>
		private String mstrFaxErrorList = "";
		private int mlngRptID = 0;
		private String mstrReportTitle = "";
		private ZalriRix.ReportManager.EmailHandler.EmailMethod mEmailMethod;
		private System.Net.Mail.MailPriority mImportance;
		private bool mblnRequestReceipt;
		private bool mblnSendToInbox;
		/// <summary>
		/// Built by SendTheEmail from every contact but the last, then prefixed to the body of the
		/// last email.
		/// </summary>
		private String mstrSentToList = "";
		private List< AttachmentFile > attachmentFiles = new List< AttachmentFile >();
		//*****************************************************************
		// Initialize class
		//
		//*****************************************************************
		public void Construct( Connection connection,
												 String strRptPath,
												 String strEmailList,
												 int lngRptID,
												 String strEmailSubject,
												 String strMessage,
												 String strFaxSentBy,
												 String strPDFDecodePath,
												 String strDistType,
												 ZalriRix.ReportManager.EmailHandler.EmailMethod emailMethod,
												 System.Net.Mail.MailPriority importance,
												 bool requestReceipt,
												 bool sendToInbox )
		{
			// Passes an empty list so the full overload gets a non-null attachment list.
			List< AttachmentFile > a = new List< AttachmentFile >();
			this.Construct( connection, strRptPath, strEmailList, lngRptID, strEmailSubject, strMessage, strFaxSentBy, strPDFDecodePath, strDistType, emailMethod, importance, requestReceipt, sendToInbox, a );
		}

		/// <summary>
		/// Must run before SendTheEmail or SendTheFaxes, since those read only the state stored
		/// here. strEmailList holds tab-separated pairs: a recipient key (type letter, record
		/// number and an optional trailing non-digit) followed by that recipient's email address or
		/// fax number.
		/// </summary>
		public void Construct( Connection connection,
												 String strRptPath,
												 String strEmailList,
												 int lngRptID,
												 String strEmailSubject,
												 String strMessage,
												 String strFaxSentBy,
												 String strPDFDecodePath,
												 String strDistType,
												 ZalriRix.ReportManager.EmailHandler.EmailMethod emailMethod,
												 System.Net.Mail.MailPriority importance,
												 bool requestReceipt,
												 bool sendToInbox,
												 List< AttachmentFile > attachementFiles )
		{
			String strList;

			String strDefault = "";
			String strRecip = "";
			string strRecipID = "";
			string strRecipAddr = "";
			int x;

			mEmailMethod = emailMethod;
			mstrRptPath = strRptPath;
			mstrRptFileName = strRptPath;
			mstrSubjectLine = strEmailSubject;
			mstrMessage = strMessage;
			mlngRptID = lngRptID;
			mstrFaxSentBy = strFaxSentBy;
			mstrReportTitle = ZalriRix.ReportManager.GlobalValues.RepTtl;

			//     -------------------------------------------------------------
			// Strip off the path of the file
			//      -------------------------------------------------------------
			x = strRptPath.IndexOf( '\\' ) + 1;
			// Cuts everything up to each backslash in turn, e.g. C:\Rpt\a.pdf becomes Rpt\a.pdf,
			// then a.pdf; with no backslash x is 0 and the loop never runs.
			while( x > 0 )
			{
				mstrRptFileName = mstrRptFileName.Substring( x );
				x = mstrRptFileName.IndexOf( '\\' ) + 1;
			}

			strList =  strEmailList;
			mImportance = importance;
			mblnRequestReceipt = requestReceipt;
			mblnSendToInbox = sendToInbox;

			mstrSentToList = "";

			// Company details feed only the fax cover page, so they are read only for fax
			// distribution.
			if( strDistType == "F" )
			{
				// Pull transmittal sheet fields
				strDefault = "cmpnme,phnnum,faxnum,dilout";
				// The result is split on tabs below, taking the four values off in the order named
				// in strDefault.
				strRecip = ZalriRix.DataAccess.MiddleMan.GetField( connection, "cmpany", strDefault, "", "" );
				mstrCompanyName = ZalriRix.StringUtilities.MBString.Str_Nxt_Str( 1,
																															 ref strRecip,
																															 "\t" );
				mstrCompanyPhone = ZalriRix.StringUtilities.MBString.Str_Nxt_Str( 1,
																															   ref strRecip,
																															   "\t" );
				mstrCompanyFax = ZalriRix.StringUtilities.MBString.Str_Nxt_Str( 1,
																														   ref strRecip,
																														   "\t" );
				mstrCompanyDialOutNum = ZalriRix.StringUtilities.MBString.Str_Nxt_Str( 1,
																																 ref strRecip,
																																 "\t" );
			}

			// Each pass takes one key/address pair off strList through the ref calls; the loop
			// ends only when those calls have consumed the whole string.
			while( strList.Length > 0 )
			{
				// The count is raised first and the array then grown to count+1, so the new
				// contact lands at index mlngNumContacts, with the first at 1.
				mlngNumContacts = mlngNumContacts + 1;

				//Increase the Array Size
				System.Array.Resize( ref maudtContacts, mlngNumContacts + 1 );

				strRecipID = ZalriRix.StringUtilities.MBString.Str_Nxt_Str( 1,
																															ref strList,
																															"\t" );
				// Splits the key: the first character is the type code and the rest the record
				// number, with a trailing non-digit cut, e.g. E123X gives code E and number 123.
				strDefault = strRecipID.Substring( 0, Math.Min( strRecipID.Length, 1 ) );
				strRecipID = strRecipID.Substring( 1 );
				if( !ZalriRix.StringUtilities.MBString.IsNumeric(
					strRecipID.Substring( strRecipID.Length - Math.Min( strRecipID.Length, 1 ) ) ) )
				{
					strRecipID = strRecipID.Substring( 0, strRecipID.Length - 1 );
				}

				// The address token follows its key in the same list.
				strRecipAddr =
					ZalriRix.StringUtilities.MBString.Str_Nxt_Str( 1,
																												 ref strList,
																												 "\t" );

				// The type code picks the table and name column looked up by record number; X
				// needs no lookup, and any other code leaves strRecip as it was before this pass.
				switch( strDefault.Substring( 0, Math.Min( strDefault.Length, 1 ) ).ToUpper() )
				{
				case "A":
				case "L":
				case "V":
					strRecip = ZalriRix.DataAccess.MiddleMan.GetField( connection,
																														 "actpay",
																														 "vndnme", strRecipID,
																														 "recnum" );
					break;

				case "C":
				case "T":
					strRecip = ZalriRix.DataAccess.MiddleMan.GetField( connection,
																														 "reccln",
																														 "clnnme",
																														 strRecipID,
																														 "recnum" );
					break;

				case "E":
				case "M":
				case "P":
				case "S":
					strRecip = ZalriRix.DataAccess.MiddleMan.GetField( connection,
																														 "employ",
																														 "fulfst",
																														 strRecipID,
																														 "recnum" );
					break;

				case "X":
					strRecip = "Additional contact";
					break;

				case "J":
					strRecip = ZalriRix.DataAccess.MiddleMan.GetField( connection,
																														 "actrec",
																														 "jobnme",
																														 strRecipID,
																														 "recnum" );
					break;

				default:
					break;
				}

				maudtContacts[ mlngNumContacts ].strRecipName = strRecip;
				if( strDistType == "E" )
				{
					maudtContacts[ mlngNumContacts ].strEmailAddr = strRecipAddr;
				}
				else
				{
					if( strDistType == "F" )
					{
						// Dashes are removed, e.g. 555-123-4567 becomes 5551234567; any other
						// distribution type stores only the name.
						maudtContacts[ mlngNumContacts ].strFaxNum = strRecipAddr.Replace( "-", "" );
					}
				}
				// Reassigned on every pass with the same list; with an empty strEmailList the
				// field keeps its initial empty list.
				this.attachmentFiles = attachementFiles;
			}

		}

		public void Construct( Connection connection,
												 String strRptPath,
												 String strEmailList,
												 int lngRptID,
												 String strEmailSubject,
												 String strMessage,
												 String strFaxSentBy,
												 String strPDFDecodePath,
												 String strDistType )
		{
			ZalriRix.ReportManager.EmailHandler.EmailMethod emailMethod = default( ZalriRix.ReportManager.EmailHandler.EmailMethod );
			// Defaults are the enum's zero value for the email method, normal priority, no read
			// receipt and no inbox summary.
			this.Construct( connection, strRptPath, strEmailList, lngRptID, strEmailSubject, strMessage, strFaxSentBy, strPDFDecodePath, strDistType, emailMethod, System.Net.Mail.MailPriority.Normal, false, false );
		}

		//****************************************************************
		// Send the email messages
		//
		//
		//****************************************************************
		public bool SendTheEmail()
		{
			bool blnReturn = false;
			bool blnLastEmail = false;

			blnReturn = true;

			// Contacts are 1-based, matching how Construct fills maudtContacts; with no contacts
			// the method returns true.
			for( int i=1 ; i<=mlngNumContacts ; i++ )
			{
				// Every recipient before the last is added to the summary list; reaching the last
				// one flags it so DoEmailSend can prepend that list.
				if( mblnSendToInbox == true )
				{
					if( i == mlngNumContacts )
					{
						blnLastEmail = true;
					}
					else
					{
						mstrSentToList = mstrSentToList + "    " + maudtContacts[i].strRecipName + " (" + maudtContacts[i].strEmailAddr + ")\r";
					}
				}

				// Lets the form process pending events, such as a stop request, before the flag is
				// checked.
				System.Windows.Forms.Application.DoEvents();

				if( GlobalConstants.StpPrt == -1 )
				{
					break;
				}

				// A failure does not break the loop directly, but DoEmailSend sets StpPrt to -1 on
				// failure, so the next pass stops; e.g. with 5 contacts and contact 2 failing,
				// contacts 3 to 5 are not sent.
				if( DoEmailSend( maudtContacts[i].strEmailAddr, blnLastEmail ) == false )
				{
					blnReturn = false;
				}
			}
			return blnReturn;
		}

		private bool DoEmailSend( String strMailTo, bool blnLastEmail )
		{
			// A fresh connection for each email, closed when the using block ends.
			using( Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection() )
			{
				bool blnReturn = false;
				String strError = String.Empty;

				if( mblnSendToInbox == true )
				{
					// mstrMessage is changed in place, so the prefix goes only into the last
					// email, and that email's read receipt is turned off.
					if( blnLastEmail == true )
					{
						mstrMessage = "This email was sent to the following: \r" + mstrSentToList + "\r" + mstrMessage;
						mblnRequestReceipt = false;
					}
				}

				//get the emaill address of the current user.
				String emailFrom = ZalriRix.ReportManager.EmailHandler.GetUsersEmailAddress( conn, GlobalConstants.CurUsr, mEmailMethod );

				ZalriRix.ReportManager.EmailHandler.EmailData emailData = new ZalriRix.ReportManager.EmailHandler.EmailData();

				emailData.From = emailFrom;
				//add the email To to the collection To
				emailData.To.Add( strMailTo );
				emailData.Subject = mstrSubjectLine;
				emailData.Body = mstrMessage + ZalriRix.ReportManager.GlobalValues.CrtLnf;
				emailData.Priority = mImportance;
				emailData.RequestReadReceipt = mblnRequestReceipt;
				// The report file is the first attachment of every email.
				emailData.Attachments.Add( mstrRptPath );

				if( attachmentFiles != null )
				{
					foreach( AttachmentFile f in attachmentFiles )
					{
						// Only files selected on the email form are attached.
						if( f.IsSelectedForEmailForm )
						{
							String attachFullPath = String.Empty;
							//if the path is a star like Attachments, then make it a full unc path
							if( f.Target.StartsWith( @"Attachments" ) )
							{
								// Targets starting with Attachments are resolved against the
								// company data folder's UNC path.
								attachFullPath = ZalriRix.PathUtilities.PathHelper.CompanyDataFolderUNC + f.Target;
							}
							else
							{
								attachFullPath = f.Target;
							}

							emailData.Attachments.Add( attachFullPath );
						}
					}
				}

				//send the email message
				if( ZalriRix.ReportManager.EmailHandler.SendEmail( conn, GlobalConstants.CurUsr, mEmailMethod, emailData, ref strError ) )
				{
					EmailDistributionProgress.DefInstance.EmailDone( "success" );
					blnReturn = true;
				}
				else
				{
					//Failure
					EmailDistributionProgress.DefInstance.EmailFailed( strError );
					// Signals both send loops to stop after this recipient.
					GlobalConstants.StpPrt = -1;
				}

				return blnReturn;
			}
		}


		//****************************************************************
		// Send the faxes
		//
		//
		//****************************************************************
		public bool SendTheFaxes()
		{
			bool blnReturn = false;


			blnReturn = true;
			//     ************************************************************
			// Initialize MB Fax Server control
			//
			//     ************************************************************
			CFaxServer objFaxSrv = new CFaxServer();
			// If the fax server fails to start, no contact is attempted and the user is told once.
			if( objFaxSrv.Init() != enumMBFaxSrv.eSuccess )
			{
				MBMessageBox.mbMsgBox( "Error initializing fax services. Check your fax modem and "
															 + "then try again." );
				blnReturn = false;
				objFaxSrv = null;
				return blnReturn;
			}

			// Cleared here so errors from an earlier run are not shown again.
			mstrFaxErrorList = "";

			// Unlike email, a failed fax does not set StpPrt, so the rest of the list is still
			// tried and every failure is collected.
			for( int i=1 ; i<=mlngNumContacts ; i++ )
			{
				if( GlobalConstants.StpPrt == -1 )
				{
					break;
				}

				if( DoSendFax( objFaxSrv, maudtContacts[i].strFaxNum, maudtContacts[i].strRecipName ) == false )
				{
					blnReturn = false;
				}
			}

			// -------------------------------------------------------------
			// Show the list of failed transmissions
			// -------------------------------------------------------------
			if( blnReturn == false )
			{
				MBMessageBox.mbMsgBox( "The following errors were encountered while sending the "
															 + "fax distribution list:\r\n\r\n" + mstrFaxErrorList );
			}
			return blnReturn;
		}

		//****************************************************************
		// Send the fax via Windows fax services
		//
		//
		//****************************************************************
		private bool DoSendFax( CFaxServer objFaxSvr, String strFaxNum, String strRecipName )
		{
			// Sends one fax with a cover page; the company sender fields are filled only if
			// Construct ran with distribution type F. mstrRptPath is passed by ref, so any change
			// the call makes to it carries over to later recipients.
			bool blnReturn = false;
			string strTempStr;

			blnReturn = true;

			// -------------------------------------------------------------
			// Create the name of this job for the admin to use to view
			// the status of faxes sent out
			// -------------------------------------------------------------
			strTempStr = strRecipName + " - " + mstrReportTitle;

			// -------------------------------------------------------------
			// Set up the fax attributes
			// -------------------------------------------------------------
			objFaxSvr.JobName = strTempStr;
			objFaxSvr.CoverSubject = mstrSubjectLine;
			objFaxSvr.CoverMessage = mstrMessage;
			// The cover page template is a file path chosen per current user.
			strTempStr = ZalriRix.PathUtilities.PathHelper.VELNENIXFaxFile( GlobalConstants.CurUsr );
			objFaxSvr.CoverTemplate = strTempStr;
			objFaxSvr.CoverRecipient = strRecipName;
			objFaxSvr.SendCoverPage = true;
			objFaxSvr.SenderName = mstrFaxSentBy;
			objFaxSvr.SenderCompany = mstrCompanyName;
			objFaxSvr.SenderPhone = mstrCompanyPhone;
			objFaxSvr.SenderFax = mstrCompanyFax;
			objFaxSvr.DialAccessNumber = mstrCompanyDialOutNum;

			// -------------------------------------------------------------
			// Send the fax (to the Windows fax service)
			// -------------------------------------------------------------
			if( objFaxSvr.SendFax( ref mstrRptPath, strFaxNum ) != enumMBFaxSrv.eSuccess )
			{
				// One line per failed recipient, naming the number as it was passed in.
				mstrFaxErrorList = mstrFaxErrorList + "Error submitting fax for " + strRecipName +
				" fax number " + strFaxNum + " to Windows Fax Service.\r\n";
				blnReturn = false;
			}

			return blnReturn;
		}

		//****************************************************************
		// Returns number of records to be processed by the email/fax
		// distribution process. Includes any duplicated records that
		// may have been submitted for distribution.
		//
		//
		//****************************************************************
		public int lngContactCount
		{
			get
			{
				return mlngNumContacts;
			}
		}


	} // ReportPublisher
} // Namespace
