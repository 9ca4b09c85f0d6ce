using System;
using System.Collections.Generic;
using System.Windows.Forms;

using NorveTor.SQL;

using ZalriRix.Messaging;
using ZalriRix.DataAccess;
using ZalriRix.BusinessObjects;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
   internal partial class Frm7_4 : VbxForm
   {

      #region Methods

      #region Private Methods

      #region Non-Auto-Generated Code

      private void BuildDisplayedLineDictionaries()
      {
         _DisplayedLines.Clear();         // clear the master dictionary
         _DisplayedEmailLines.Clear();    // clear the email dictionary
         _DisplayedFaxLines.Clear();      // clear the fax dictionary
         int maxRows = GridManager.Fnd_Lst(Grid1);
         for (int i = 1; i <= maxRows; i++)
         {
            Decimal contactRecNum = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, _contactRecordCol));
            if (contactRecNum > 0)
            {
               String companyName = Grid1.get_TextMatrix(i, _companyCol);
               String contactType = Grid1.get_TextMatrix(i, _contactTypeCol);
               String txType = String.Empty;

               switch (contactType.ToUpper())
               {
                  case "JOB":
                     txType = "jobcnt";
                     break;
                  case "VENDOR":
                     txType = "vndcnt";
                     break;
                  case "CLIENT":
                     txType = "clncnt";
                     break;
                  default:
                     break;
               }
               String contactName = Grid1.get_TextMatrix(i, _contactNameCol);
               String jobTitle = Grid1.get_TextMatrix(i, _jobTitleCol);
               String phone = Grid1.get_TextMatrix(i, _phoneCol);
               String phoneExt = Grid1.get_TextMatrix(i, _phoneExtCol);
               String email = Grid1.get_TextMatrix(i, _emailCol);
               String uniqueContact = Grid1.get_TextMatrix(i, _uniqueContactCol);
               String cell = Grid1.get_TextMatrix(i, _cellPhoneCol);
               String fax = Grid1.get_TextMatrix(i, _faxCol);
               String other = Grid1.get_TextMatrix(i, _otherPhoneCol);
               String otherDesc = Grid1.get_TextMatrix(i, _otherDescCol);
               String lineRef = Grid1.get_TextMatrix(i, _lineRefCol);
               String outlookID = Grid1.get_TextMatrix(i, _outlookIDCol);

               // add a line to the dictionary
               System.Text.StringBuilder displayedLine = new System.Text.StringBuilder();
               displayedLine.Append(txType + "\t");
               displayedLine.Append(uniqueContact + "\t");
               displayedLine.Append(contactRecNum.ToString() + "\t");
               displayedLine.Append(contactName + "\t");
               displayedLine.Append(jobTitle + "\t");
               displayedLine.Append(phone + "\t");
               displayedLine.Append(phoneExt + "\t");
               displayedLine.Append(email + "\t");
               displayedLine.Append(cell + "\t");
               displayedLine.Append(fax + "\t");
               displayedLine.Append(other + "\t");
               displayedLine.Append(otherDesc + "\t");
               displayedLine.Append(outlookID + "\t");

               String key = companyName + _Yen + lineRef;
               _DisplayedLines.Add(key, displayedLine.ToString());

               if (txType == "clncnt" || txType == "vndcnt" )
               {
                  // only client and vendor contacts go into the email and fax dictionaries
                  String afterDelim = _Yen + contactRecNum.ToString() + _Yen + contactType.ToUpper().Substring(0, 1);
                  if (email.Length > 0)
                     _DisplayedEmailLines.Add(key, email + afterDelim);
                  if (fax.Length > 0)
                     _DisplayedFaxLines.Add(key, fax + afterDelim);
               }
            }
         }
      }

      private void List1_SelectedIndexChanged(Object sender, System.EventArgs e)
      {
         // isFormShown added to keep form from closing on initial load
         if (isFormShown)
         {
            // dont do anything when the list 1 is clicked if there are unsaved changes.
            if (UserBailedDisplayCompany() == true)
            {
               List1.SetItemChecked(List1.SelectedIndex, !List1.GetItemChecked(List1.SelectedIndex));
            }
            else
            {
               if (DisplayCompanyContacts() == false)
               {
                  List1.SetItemChecked(List1.SelectedIndex, !List1.GetItemChecked(List1.SelectedIndex));
               }
            }
         }
      }

      private void List1_DoubleClick(Object sender, System.EventArgs e)
      {
         // the way you select/deselect an item is to double-click the item
         List1.SetItemChecked(List1.SelectedIndex, !List1.GetItemChecked(List1.SelectedIndex));
      }

      /// <summary>
      /// if changes were made to the grid - offer the user a chance to save changes now
      /// that they are about to display a new company list
      /// </summary>
      /// <returns>true if user canceled, false if user did not cancel</returns>
      private Boolean UserBailedDisplayCompany()
      {
         if (Changes != 0)
         {
            if (MBMessageBox.mbMsgBox(
                "Your changes have not been saved. Changing company selection reloads the contacts in the grid, and you will lose your changes." +
                GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", ZalriRix.MasterBuilder.CodePort.Constants.vbYesNo | ZalriRix.MasterBuilder.CodePort.Constants.vbQuestion) == ZalriRix.MasterBuilder.CodePort.Constants.vbNo)
            {
               return true;
            }
            else
            {
               Changes = 0;
            }
         }
         return false;
      }

      /// <summary>
      /// loads the contacts of the checked companies into the grid
      /// </summary>
      /// <returns>false if the contacts could not be displayed</returns>
      private Boolean DisplayCompanyContacts()
      {
         Cursor.Current = Cursors.WaitCursor;

         if (List1.CheckedItems.Count == 0)
         {
            Grid1.Redraw = false;
            GridManager.Clr_Grd(Grid1);
            Grid1.Rows = 20;
            Grid1.Redraw = true;
            Cursor.Current = Cursors.Default;
            _DisplayedLines.Clear();
            _DisplayedEmailLines.Clear();
            _DisplayedFaxLines.Clear();
            return true;
         }

         if (!IsValidCompanySelection())
         {
            Cursor.Current = Cursors.Default;
            return false;
         }

         Grid1.Redraw = false;
         GridManager.Clr_Grd(Grid1);
         Grid1.Rows = 20;

         int clientContactCount = 0;
         int jobContactCount = 0;
         int vendorContactCount = 0;
         for (int i = 0; i <= List1.Items.Count - 1; i++)
         {
            if (List1.GetItemChecked(i))
            {
               string company = List1.Items[i].ToString();
               ContactQueryCount(company, ref clientContactCount, ref jobContactCount, ref vendorContactCount);
            }
         }

         int maxContacts = 10000;
         bool onlyClientContacts = false;
         bool onlyJobContacts = false;
         bool onlyVendorContacts = false;
         int totalContacts = clientContactCount + jobContactCount + vendorContactCount;

         if (totalContacts > maxContacts)
         {
            string companyText = "company has ";
            if (List1.CheckedItems.Count > 1)
            {
               companyText = "companies have ";
            }
            string message = "The full contact list is too large to use this screen. The selected " + companyText + totalContacts.ToString("#,##0") +
               " client, job and vendor contacts and this screen allows " + maxContacts.ToString("#,##0") + ".";
            string hint = GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Hint: Set unused clients, jobs and vendors to Inactive.";
            if (List1.CheckedItems.Count > 1)
            {
               message += " Try selecting just one company.";
            }

            if (clientContactCount < maxContacts || jobContactCount < maxContacts || vendorContactCount < maxContacts)
            {
               message = message + " You will have the opportunity to just show client, job or vendor contacts that have less than " + maxContacts.ToString("#,##0") + " contacts.";
               message += hint;
               MBMessageBox.mbMsgBox(message);

               // offer each contact type that fits on the screen until the user accepts one
               if (clientContactCount < maxContacts && MBMessageBox.mbMsgBox(" Do you want to just show client contacts?", ZalriRix.MasterBuilder.CodePort.Constants.vbYesNo) == ZalriRix.MasterBuilder.CodePort.Constants.vbYes)
               {
                  onlyClientContacts = true;
               }
               else if (jobContactCount < maxContacts && MBMessageBox.mbMsgBox(" Do you want to just show job contacts?", ZalriRix.MasterBuilder.CodePort.Constants.vbYesNo) == ZalriRix.MasterBuilder.CodePort.Constants.vbYes)
               {
                  onlyJobContacts = true;
               }
               else if (vendorContactCount < maxContacts && MBMessageBox.mbMsgBox(" Do you want to just show vendor contacts?", ZalriRix.MasterBuilder.CodePort.Constants.vbYesNo) == ZalriRix.MasterBuilder.CodePort.Constants.vbYes)
               {
                  onlyVendorContacts = true;
               }
               else
               {
                  Grid1.Redraw = true;
                  Cursor.Current = Cursors.Default;
                  return false;
               }
            }
            else
            {
               message += hint;
               MBMessageBox.mbMsgBox(message);
               Grid1.Redraw = true;
               Cursor.Current = Cursors.Default;
               return false;
            }
         }

         List<string> queryResults = new List<string>();
         if (_SingleClient > 0)
         {
            RunQuery(DatabaseConnection.singleton.Database.Name, ref queryResults, false, false, false, _SingleClient);
         }
         else
         {
            for (int i = 0; i <= List1.Items.Count - 1; i++)
            {
               if (List1.GetItemChecked(i))
               {
                  string company = List1.Items[i].ToString();
                  RunQuery(company, ref queryResults, onlyClientContacts, onlyJobContacts, onlyVendorContacts);
               }
            }
         }

         if (queryResults.Count > 0)
         {
            int resultCount = queryResults.Count;
            if (Grid1.Rows < resultCount + 1)
            {
               Grid1.Rows = resultCount + 1;
               GridManager.Grd_Ren(Grid1, 1);
            }
            Grid1.Redraw = false;
            int row = 0;
            foreach (string resultLine in queryResults)
            {
               row++;
               string[] fields = resultLine.Split('\t');
               for (int col = 0; col <= _lineRefCol; col++)
               {
                  Grid1.set_TextMatrix(row, col + 1, fields[col]);
               }
            }
            BuildDisplayedLineDictionaries();
            HideColumns(false);
            UpdateGridOutlookLink();
            Grid1.Enabled = true;
            Grid1.Redraw = true;
            Changes = 0;
         }
         else
         {
            GridManager.Clr_Grd(Grid1);
            Grid1.Redraw = true;
            Changes = 0;
            if (List1.CheckedItems.Count > 0)
            {
               MBMessageBox.mbMsgBox("There are no contacts in the selected companies.");
            }
         }

         Cursor.Current = Cursors.Default;
         return true;
      }

      private List<Contact> GetAddList()
      {
         int nextLine = GridManager.Fnd_Lst(Grid1);
         List<Contact> AddContacts = new List<Contact>();

         for (int i = 1; i <= nextLine; i++)
         {
            string actionNeeded = Grid1.get_TextMatrix(i, _outlookLinkCol);
            if (MBString.Str_Num_Val(Grid1.get_TextMatrix(i, _contactRecordCol)) > 0 && actionNeeded == "Add")
            {
               Contact addContact = new Contact();
               addContact.CompanyDirectory = Grid1.get_TextMatrix(i, _companyCol);
               addContact.FullName = Grid1.get_TextMatrix(i, _contactNameCol);
               addContact.JobTitle = Grid1.get_TextMatrix(i, _jobTitleCol);
               addContact.Phone = Grid1.get_TextMatrix(i, _phoneCol);
               addContact.PhoneExt = Grid1.get_TextMatrix(i, _phoneExtCol);
               if (addContact.Phone.Length > 0 && addContact.PhoneExt.Length > 0)
               {
                  var numbersOnlyString = MBString.FormatPhoneWithOnlyNumbers(addContact.PhoneExt);
                  if (numbersOnlyString.Length > 0)
                  {
                     addContact.PhonePlusExt = MBString.FormatPhoneWithOnlyNumbers(addContact.Phone + addContact.PhoneExt);
                  }
                  else
                  {
                     addContact.PhonePlusExt = string.Empty;
                  }
                  
               }
               else
               {
                  addContact.PhonePlusExt = string.Empty;
               }
               addContact.EmailAddress = Grid1.get_TextMatrix(i, _emailCol);
               addContact.UniqueContactSync = Grid1.get_TextMatrix(i, _uniqueContactCol);
               addContact.MobilePhone = Grid1.get_TextMatrix(i, _cellPhoneCol);
               addContact.FaxNumber = Grid1.get_TextMatrix(i, _faxCol);
               addContact.OtherPhone = Grid1.get_TextMatrix(i, _otherPhoneCol);
               addContact.ContactGUID = Grid1.get_TextMatrix(i, _lineRefCol);
               addContact.VELNENIXOutlookGUID = Grid1.get_TextMatrix(i, _outlookIDCol);
               addContact.GridRow = i;
               string compName = String.Empty;
               string addr = String.Empty;
               string addr2 = String.Empty;
               string city = String.Empty;
               string state = String.Empty;
               string zip = String.Empty;
               GetCompanyAndMailingAddress(addContact.CompanyDirectory, Grid1.get_TextMatrix(i, _contactTypeCol), MBString.Str_Num_Val(Grid1.get_TextMatrix(i, _contactRecordCol)), ref compName, ref addr, ref addr2, ref city, ref state, ref zip);
               addContact.CompanyName = compName;
               addContact.BusinessAddress = addr;
               addContact.BusinessAddress2 = addr2;
               addContact.BusinessCity = city;
               addContact.BusinessState = state;
               addContact.BusinessZip = zip;
               AddContacts.Add(addContact);
            }
         }

         return AddContacts;
      }

      private List<string> GetRemoveList()
      {
         int nextLine = GridManager.Fnd_Lst(Grid1);
         List<string> RemoveContacts = new List<string>();

         for (int i = 1; i <= nextLine; i++)
         {
            string actionNeeded = Grid1.get_TextMatrix(i, _outlookLinkCol);
            if (MBString.Str_Num_Val(Grid1.get_TextMatrix(i, _contactRecordCol)) > 0 && actionNeeded == "Remove")
            {
               string deleteKey = Grid1.get_TextMatrix(i, _outlookIDCol);
               if (!RemoveContacts.Contains(deleteKey))
               {
                  RemoveContacts.Add(deleteKey);
               }
            }
         }

         return RemoveContacts;
      }

      private List<Contact> GetNoOutlookCommandList()
      {
         int nextLine = GridManager.Fnd_Lst(Grid1);
         List<Contact> AddQueueContacts = new List<Contact>();

         for (int i = 1; i <= nextLine; i++)
         {
            string actionNeeded = Grid1.get_TextMatrix(i, _outlookLinkCol);
            if (MBString.Str_Num_Val(Grid1.get_TextMatrix(i, _contactRecordCol)) > 0 && actionNeeded.Length == 0)
            {
               Contact addContact = new Contact();
               addContact.CompanyDirectory = Grid1.get_TextMatrix(i, 1);
               addContact.FullName = Grid1.get_TextMatrix(i, _contactNameCol);
               addContact.JobTitle = Grid1.get_TextMatrix(i, _jobTitleCol);
               addContact.Phone = Grid1.get_TextMatrix(i, _phoneCol);
               addContact.PhoneExt = Grid1.get_TextMatrix(i, _phoneExtCol).Trim();
               if (addContact.Phone.Length > 0 && addContact.PhoneExt.Length > 0)
               {
                  var numbersOnlyString = MBString.FormatPhoneWithOnlyNumbers(addContact.PhoneExt);
                  if (numbersOnlyString.Length > 0)
                  {
                     addContact.PhonePlusExt = MBString.FormatPhoneWithOnlyNumbers(addContact.Phone + addContact.PhoneExt);
                  }
                  else
                  {
                     addContact.PhonePlusExt = string.Empty;
                  }
               }
               else
               {
                  addContact.PhonePlusExt = string.Empty;
               }
               addContact.EmailAddress = Grid1.get_TextMatrix(i, _emailCol);
               addContact.UniqueContactSync = Grid1.get_TextMatrix(i, _uniqueContactCol);
               addContact.MobilePhone = Grid1.get_TextMatrix(i, _cellPhoneCol);
               addContact.FaxNumber = Grid1.get_TextMatrix(i, _faxCol);
               addContact.OtherPhone = Grid1.get_TextMatrix(i, _otherPhoneCol);
               addContact.ContactGUID = Grid1.get_TextMatrix(i, _lineRefCol);
               addContact.VELNENIXOutlookGUID = Grid1.get_TextMatrix(i, _outlookIDCol);
               addContact.GridRow = i;
               AddQueueContacts.Add(addContact);
            }
         }

         return AddQueueContacts;
      }

      #endregion Non-Auto-Generated Code

      private void HideColumns(Boolean declinedOutlookAccess)
      {
         if (List1.CheckedItems.Count > 1)
         {
            // company name
            if (Grid1.get_ColWidth(_companyCol) == 0)
            {
               if (_companyColumnWidth > 0)
               {
                  Grid1.set_ColWidth(_companyCol, _companyColumnWidth);
               }
               else
               {
                  Grid1.set_ColWidth(_companyCol, defaultCompanyNameColWidth);
               }
            }

            // hide the line reference and outlook GUID columns only if the Display Hidden Columns QA Option is not selected
            if (!GlobalConstants.gblnQAShowHiddenColumns)
            {
               Grid1.set_ColWidth(_lineRefCol, 0);
               Grid1.set_ColWidth(_outlookIDCol, 0);

               // hide the outlook columns only if the user has chosen to not allowed Sage Contractor access to Outlook
               if (!GlobalConstants.gblnOutlookEnabled | declinedOutlookAccess)
               {
                  // hide the sync status column only if the user has chosen to not allow Sage Contractor to access Outlook
                  Grid1.set_ColWidth(_outlookLinkCol, 0);
                  Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, _outlookLinkCol.ToString() + "," + _lineRefCol.ToString() + "," + _outlookIDCol.ToString(), "-1,-1,-1");
               }
               else
               {
                  // make sure the sync status column is visible
                  Grid1.set_ColWidth(_outlookLinkCol, _syncColumnWidth);
                  Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, _lineRefCol.ToString() + "," + _outlookIDCol.ToString(), "-1,-1");
               }
            }
            else
            {
               // hide the outlook columns only if the user has chosen to not allowed Sage Contractor access to Outlook
               if (!GlobalConstants.gblnOutlookEnabled | declinedOutlookAccess)
               {
                  // hide the sync status column only if the user has chosen to not allow Sage Contractor to access Outlook
                  Grid1.set_ColWidth(_outlookLinkCol, 0);
                  Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, _outlookLinkCol.ToString(), "-1");
               }
               else
               {
                  // make sure the sync status column is visible
                  Grid1.set_ColWidth(_outlookLinkCol, _syncColumnWidth);
               }
            }
         }
         else
         {
            String colIndexes = _companyCol.ToString();
            String colValues = "-1";
            Grid1.set_ColWidth(_companyCol, 0);

            if (!GlobalConstants.gblnOutlookEnabled | declinedOutlookAccess)
            {
               // hide the sync status column only if the user has chosen to not allow Sage Contractor to access Outlook
               colIndexes += "," + _outlookLinkCol.ToString();
               colValues += ",-1";
               Grid1.set_ColWidth(_outlookLinkCol, 0);
            }
            else
            {
               // make sure the sync status column is visible
               Grid1.set_ColWidth(_outlookLinkCol, _syncColumnWidth);
            }

            // hide the line reference and outlook columns only if the Display Hidden Columns QA Option is not selected
            if (!GlobalConstants.gblnQAShowHiddenColumns)
            {
               colIndexes += "," + _lineRefCol.ToString() + "," + _outlookIDCol.ToString();
               colValues += ",-1,-1";
               Grid1.set_ColWidth(_lineRefCol, 0);
               Grid1.set_ColWidth(_outlookIDCol, 0);
            }

            Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, colIndexes, colValues);
         }
      }

      private void ContactQueryCount(string company, ref int clientContactCount, ref int jobContactCount, ref int vendorContactCount)
      {
         string SQL = string.Empty;

         using (Database database = DatabaseConnection.Server.GetDatabase(company))
         {
            using (Connection cn = database.CreateConnection())
            {

               SQL = "Select reccln.recnum From reccln,clncnt,reccln Left Join clncnt on reccln.recnum = clncnt.recnum Where reccln.inactv = 0 Order By clncnt.recnum";
               clientContactCount = clientContactCount + MiddleMan.Dbs_Qry_Cnt(cn, SQL);
               SQL = "Select actrec.recnum From actrec,jobcnt,actrec Left Join jobcnt on actrec.recnum = jobcnt.recnum Where actrec.inactv = 0 Order By jobcnt.recnum";
               jobContactCount = jobContactCount + MiddleMan.Dbs_Qry_Cnt(cn, SQL);
               SQL = "Select actpay.recnum From actpay,vndcnt,actpay Left Join vndcnt on actpay.recnum = vndcnt.recnum Where actpay.inactv = 0 Order By vndcnt.recnum";
               vendorContactCount = vendorContactCount + MiddleMan.Dbs_Qry_Cnt(cn, SQL);
            }
         }
      }

      private void RunQuery(string company, ref List<string> queryResults, bool onlyClientContacts, bool onlyJobContacts, bool onlyVendorContacts, Decimal clientNumber = 0)
      {
         string SQL = string.Empty;
         bool allContacts = !onlyClientContacts && !onlyJobContacts && !onlyVendorContacts;
         using (Database database = DatabaseConnection.Server.GetDatabase(company))
         {
            string[] FldDta = new string[14];
            if (clientNumber > 0)
            {
               if (clientNumber > 0)
               {
                  FldStr = "clncnt.recnum,clncnt.unqcnt,clncnt.cntnme,clncnt.jobttl,clncnt.phnnum,clncnt.phnext,clncnt.e_mail,clncnt.cllphn,clncnt.faxnum,clncnt.othphn,clncnt.othdsc,clncnt.linref,clncnt.msolid";
                  SQL = "Select " + FldStr + " From reccln,clncnt,reccln Left Join clncnt on reccln.recnum = clncnt.recnum Where reccln.recnum = " + clientNumber.ToString();
                  RowData RdClnCnt = database.ReadData(SQL);
                  List<String> datLstClnCnt = RdClnCnt.GetFieldData();
                  foreach (String datLn in datLstClnCnt)
                  {
                     FldDta = MBString.ConvertToStringArray(datLn);
                     if (MBString.Str_Num_Val(FldDta[1]) > 0 && FldDta[12].Length > 0 && IsNonBlankContactLine(FldDta))
                     {
                        System.Text.StringBuilder contactData = new System.Text.StringBuilder();
                        contactData.Append(company + "\t");
                        contactData.Append("Client\t");
                        string cliRec = MiddleMan.GetField(database.CreateConnection(), "reccln", "clnnme,shtnme", FldDta[1], "recnum");
                        string clnNme = MBString.Str_Nxt_Stx(ref cliRec, "\t");
                        string shtNme = MBString.Str_Nxt_Stx(ref cliRec, "\t");
                        contactData.Append(FldDta[1].Trim() + " - " + clnNme + "\t");
                        // client
                        contactData.Append(shtNme + "\t\t");  // short name and reserve for job No
                        if (FldDta[2].ToUpper() == "Y")
                        {
                           FldDta[2] = "Yes";
                        }
                        for (int i = 2; i <= 13; i++)
                        {
                           contactData.Append(FldDta[i] + "\t");
                        }
                        queryResults.Add(contactData.ToString());
                     }
                  }
                  //====================================================================================================================================
                  SQL = "Select recnum From actrec Where actrec.clnnum = " + clientNumber.ToString() + " and actrec.inactv = 0 order by recnum";

                  RowData RdActRec = database.ReadData(SQL);
                  List<String> datLstActRec = RdActRec.GetFieldData();
                  foreach (String datLn in datLstActRec)
                  {
                     FldDta = MBString.ConvertToStringArray(datLn);
                     FldStr = "jobcnt.recnum,jobcnt.unqcnt,jobcnt.cntnme,jobcnt.jobttl,jobcnt.phnnum,jobcnt.phnext,jobcnt.e_mail,jobcnt.cllphn,jobcnt.faxnum,jobcnt.othphn,jobcnt.othdsc,jobcnt.linref,jobcnt.msolid";
                     SQL = "Select " + FldStr + " From jobcnt Where recnum = " + MBString.Str_Num_Val(FldDta[1]).ToString() + " Order By jobcnt.recnum";
                     FldDta = new string[14];

                     RowData RdJobCnt = database.ReadData(SQL);
                     List<String> datLstJobCnt = RdJobCnt.GetFieldData();
                     foreach (String jobLn in datLstJobCnt)
                     {
                        FldDta = MBString.ConvertToStringArray(jobLn);
                        if (MBString.Str_Num_Val(FldDta[1]) > 0 && FldDta[12].Length > 0 && IsNonBlankContactLine(FldDta))
                        {
                           System.Text.StringBuilder contactData = new System.Text.StringBuilder();
                           contactData.Append(company + "\t");
                           contactData.Append("Job\t");
                           string jobRec = MiddleMan.GetField(database.CreateConnection(), "actrec", "jobnme,shtnme", FldDta[1], "recnum");
                           string jobNme = MBString.Str_Nxt_Stx(ref jobRec, "\t");
                           string shtNme = MBString.Str_Nxt_Stx(ref jobRec, "\t");
                           contactData.Append(FldDta[1].Trim() + " - " + jobNme + "\t");
                           // job no
                           contactData.Append(shtNme + "\t\t");  // short name and reserver for job unit number
                           if (FldDta[2].ToUpper() == "Y")
                           {
                              FldDta[2] = "Yes";
                           }
                           for (int i = 2; i <= 13; i++)
                           {
                              contactData.Append(FldDta[i] + "\t");
                           }
                           queryResults.Add(contactData.ToString());
                        }
                     }
                  }

               }
            }
            else
            {
               if (allContacts || onlyClientContacts)
               {
                  FldStr = "clncnt.recnum,clncnt.unqcnt,clncnt.cntnme,clncnt.jobttl,clncnt.phnnum,clncnt.phnext,clncnt.e_mail,clncnt.cllphn,clncnt.faxnum,clncnt.othphn,clncnt.othdsc,clncnt.linref,clncnt.msolid";
                  SQL = "Select " + FldStr + " From reccln,clncnt,reccln Left Join clncnt on reccln.recnum = clncnt.recnum Where reccln.inactv = 0 Order By clncnt.recnum";
                  RowData RdClnCnt = database.ReadData(SQL);
                  List<String> datLstClnCnt = RdClnCnt.GetFieldData();
                  foreach (String datLn in datLstClnCnt)
                  {
                     FldDta = MBString.ConvertToStringArray(datLn);
                     if (MBString.Str_Num_Val(FldDta[1]) > 0 && FldDta[12].Length > 0 && IsNonBlankContactLine(FldDta))
                     {
                        System.Text.StringBuilder contactData = new System.Text.StringBuilder();
                        contactData.Append(company + "\t");
                        contactData.Append("Client\t");
                        string cliRec = MiddleMan.GetField(database.CreateConnection(), "reccln", "clnnme,shtnme", FldDta[1], "recnum");
                        string clnNme = MBString.Str_Nxt_Stx(ref cliRec, "\t");
                        string shtNme = MBString.Str_Nxt_Stx(ref cliRec, "\t");
                        contactData.Append(FldDta[1].Trim() + " - " + clnNme + "\t");
                        // client
                        contactData.Append(shtNme + "\t\t");  // spread out the client - job no display so its a little easier to read
                        if (FldDta[2].ToUpper() == "Y")
                        {
                           FldDta[2] = "Yes";
                        }
                        for (int i = 2; i <= 13; i++)
                        {
                           contactData.Append(FldDta[i] + "\t");
                        }
                        queryResults.Add(contactData.ToString());
                     }
                  }
               }
               if (allContacts || onlyJobContacts)
               {
                  FldStr = "jobcnt.recnum,jobcnt.unqcnt,jobcnt.cntnme,jobcnt.jobttl,jobcnt.phnnum,jobcnt.phnext,jobcnt.e_mail,jobcnt.cllphn,jobcnt.faxnum,jobcnt.othphn,jobcnt.othdsc,jobcnt.linref,jobcnt.msolid";
                  SQL = "Select " + FldStr + " From actrec,jobcnt,actrec Left Join jobcnt on actrec.recnum = jobcnt.recnum Where actrec.inactv = 0 Order By jobcnt.recnum";
                  FldDta = new string[14];

                  RowData RdJobCnt = database.ReadData(SQL);
                  List<String> datLstJobCnt = RdJobCnt.GetFieldData();
                  foreach (String datLn in datLstJobCnt)
                  {
                     FldDta = MBString.ConvertToStringArray(datLn);
                     if (MBString.Str_Num_Val(FldDta[1]) > 0 && FldDta[12].Length > 0 && IsNonBlankContactLine(FldDta))
                     {
                        System.Text.StringBuilder contactData = new System.Text.StringBuilder();
                        contactData.Append(company + "\t");
                        contactData.Append("Job\t");
                        string jobRec = MiddleMan.GetField(database.CreateConnection(), "actrec", "jobnme,shtnme", FldDta[1], "recnum");
                        string jobNme = MBString.Str_Nxt_Stx(ref jobRec, "\t");
                        string shtNme = MBString.Str_Nxt_Stx(ref jobRec, "\t");
                        contactData.Append(FldDta[1].Trim() + " - " + jobNme + "\t");
                        // job no
                        contactData.Append(shtNme + "\t\t");  // spread out the client - job no column display so its a little easier to read
                        if (FldDta[2].ToUpper() == "Y")
                        {
                           FldDta[2] = "Yes";
                        }
                        for (int i = 2; i <= 13; i++)
                        {
                           contactData.Append(FldDta[i] + "\t");
                        }
                        queryResults.Add(contactData.ToString());
                     }
                  }
               }
               if (allContacts || onlyVendorContacts)
               {
                  FldStr = "vndcnt.recnum,vndcnt.unqcnt,vndcnt.cntnme,vndcnt.jobttl,vndcnt.phnnum,vndcnt.phnext,vndcnt.e_mail,vndcnt.cllphn,vndcnt.faxnum,vndcnt.othphn,vndcnt.othdsc,vndcnt.linref,vndcnt.msolid";
                  SQL = "Select " + FldStr + " From actpay,vndcnt,actpay Left Join vndcnt on actpay.recnum = vndcnt.recnum Where actpay.inactv = 0 Order By vndcnt.recnum";
                  FldDta = new string[14];

                  RowData RdVndCnt = database.ReadData(SQL);
                  List<String> datLstVndCnt = RdVndCnt.GetFieldData();
                  foreach (String datLn in datLstVndCnt)
                  {
                     FldDta = MBString.ConvertToStringArray(datLn);
                     if (MBString.Str_Num_Val(FldDta[1]) > 0 && FldDta[12].Length > 0 && IsNonBlankContactLine(FldDta))
                     {
                        System.Text.StringBuilder contactData = new System.Text.StringBuilder();
                        contactData.Append(company + "\t");
                        contactData.Append("Vendor\t");
                        string venRec = MiddleMan.GetField(database.CreateConnection(), "actpay", "vndnme,shtnme", FldDta[1], "recnum");
                        string venNme = MBString.Str_Nxt_Stx(ref venRec, "\t");
                        string shtNme = MBString.Str_Nxt_Stx(ref venRec, "\t");
                        contactData.Append(FldDta[1].Trim() + " - " + venNme + "\t");
                        // vendor
                        contactData.Append(shtNme + "\t\t");  // spread out the client - job no display so its a little easier to read
                        if (FldDta[2].ToUpper() == "Y")
                        {
                           FldDta[2] = "Yes";
                        }
                        for (int i = 2; i <= 13; i++)
                        {
                           contactData.Append(FldDta[i] + "\t");
                        }
                        queryResults.Add(contactData.ToString());
                     }
                  }
               }
            }
         }
      }

      private Boolean IsNonBlankContactLine(string[] FldDta)
      {
         Boolean hasVisibleData = false;    // assume that no fields have data to be displayed
         for (int i = 3; i <= 11; i++)
         {
            if (FldDta[i].Length > 0)
            {
               hasVisibleData = true;
               break;
            }
         }
         return hasVisibleData;
      }

      #endregion Private Methods

      #endregion Methods
   }
}
