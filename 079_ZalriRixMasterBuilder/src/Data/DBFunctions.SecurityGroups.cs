/*
 * Looks up table and field descriptions from the cached field properties, runs find-next searches
 * for form text boxes, and checks a save against a referenced invoice and against job or equipment
 * status, asking the user through message boxes. Dbs_Fnd_Nxt drives Dbs_Mve_Nxt, which uses
 * DateSearchLiteral to build date literals. GetUserSecurityGroups packs the current user's five
 * group slots into GlobalConstants.Group as pipe-separated strings. Dbs_Vfy_Grp later reads those
 * strings for each menu level to set the global save, void, period, check and delete flags, so it
 * depends on GetUserSecurityGroups having filled them first. Several public methods first call
 * Dbs_Cbs_Err with their own name. The save checks return a value that tells the caller whether to
 * stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Lib;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.BusinessLogic;
using ZalriRix.StringUtilities;
using ZalriRix.EncryptionUtilities;
using ZalriRix.GenericUtilities;
using ZalriRix.DateUtilities;
using System.Text.RegularExpressions;
using ZalriRix.ProxyClient;
using System.Data.SqlClient;
using ZalriRix.Messaging;
namespace ZalriRix.MasterBuilder.Data
{
    internal partial class DBFunctions
    {
        /// <summary>
        /// Returns the TblNme of the first cached field entry whose table description equals
        /// tableDesc, compared after trimming tableDesc and uppercasing both sides, or an empty
        /// string when nothing matches. Which entry is first follows the enumeration order of
        /// MiddleMan.fieldProps.
        /// </summary>
        public static string Dbs_GetTableNameFromDescription(string tableDesc)
        {
            Dbs_Cbs_Err("Dbs_GetTableNameFromDescription");

            string tableDotField = string.Empty;
            string strFields = string.Empty;

            var fields = from tableFields in MiddleMan.fieldProps
                         where tableFields.Value.TblDsc.ToUpper() == tableDesc.Trim().ToUpper()
                         select new
                         {
                             TableName = tableFields.Value.TblNme
                         };

            // The query is enumerated twice, once for Count and again for FirstOrDefault, so the
            // match test runs over fieldProps each time.
            if (fields.Count() > 0)
            {
                tableDotField = fields.FirstOrDefault().TableName;
            }

            return tableDotField;
        }

        /// <summary>
        /// Gets the field and table description
        /// </summary>
        /// <param name="tableDotField"></param>
        /// <returns></returns>
        public static string Dbs_Get_Field_Table_Description(string tableDotField)
        {
            // Builds "field description", a tab, then "table description". The tab and table part
            // are added only when a table description is found.
            string strDescription = string.Empty;
            Dbs_Cbs_Err("Dbs_Get_Field_Table_Description");

            MiddleMan.FldPrp FldInf = new MiddleMan.FldPrp();

            // Dbs_Get_Prp_New fills FldInf and also takes tableDotField by ref, so the table
            // prefix below is cut from whatever value the variable holds after that call.
            MiddleMan.Dbs_Get_Prp_New(ref tableDotField, ref FldInf);
            // The field part is chosen by GetUserDefOrLocalizedDataIfExists from the field's
            // FldDsc, UsrDsc and CanDsc values.
            strDescription = GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc);

            // The first six characters are taken as the table name. A value shorter than six
            // characters makes Substring throw ArgumentOutOfRangeException.
            string tableNme = tableDotField.ToLower().Substring(0, 6);

            var fields = from tableFields in MiddleMan.fieldProps
                         where tableFields.Value.TblNme.ToUpper() == tableNme.ToUpper() &&
                         tableFields.Value.TblDsc.Length > 0
                         select new
                         {
                             TableDescription = tableFields.Value.TblDsc
                         };

            // Entries with an empty TblDsc were filtered out above. If none remain, the field
            // description comes back alone with no tab, so callers that split on the tab must
            // allow a single part.
            if (fields.Count() > 0)
            {
                strDescription = strDescription + "\t" + fields.FirstOrDefault().TableDescription;
            }

            return strDescription;
        }


        /// <summary>
        /// Strips a leading instruction word from a prompt and capitalises what is left. Prefixes
        /// are tested in the order written and the first match wins; for example "Enter amount"
        /// goes to FinalCleanDescription with 6 and becomes "Amount". A prompt with none of these
        /// prefixes is returned unchanged.
        /// </summary>
        private static string CleanDescription(string prompt)
        {
            string retVal = string.Empty;
            
                
                if (prompt.StartsWith("Enter "))
                {
                    return FinalCleanDescription(prompt, 6);
                }
                if (prompt.StartsWith("Enter a "))
                {
                    return FinalCleanDescription(prompt, 8);
                }
                if (prompt.StartsWith("Enter the "))
                {
                    return FinalCleanDescription(prompt, 10);
                }

                if (prompt.StartsWith("Select "))
                {
                    return FinalCleanDescription(prompt, 7);
                }
                if (prompt.StartsWith("Select a "))
                {
                    return FinalCleanDescription(prompt, 9);
                }
                if (prompt.StartsWith("Select if "))
                {
                    return FinalCleanDescription(prompt, 10);
                }
                if (prompt.StartsWith("Select the "))
                {
                    return FinalCleanDescription(prompt, 11);
                }
                //if you dont find any of the known prompts then return the prompt as is and it wont be used or cleaned off
                return prompt;
        }

        /// <summary>
        /// Drops the first startIndex characters and uppercases the first remaining one; for
        /// example "Select vendor" with 7 gives "vendor" and then "Vendor". When nothing follows
        /// the prefix, Substring(0,1) throws ArgumentOutOfRangeException.
        /// </summary>
        private static string FinalCleanDescription(string prompt, int startIndex)
        {
            string tempDescription = prompt.Substring(startIndex);

            return tempDescription.Substring(0,1).ToUpper() + tempDescription.Substring(1);
        }

        /// <summary>
        /// This procedure finds the next/previous logical record based on schemes.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="TextX"></param>
        /// <returns></returns>
        public static bool Dbs_Fnd_Nxt(Connection connection, VbxTextBox TextX)
        {
            // fndFrmFlg is true only while the search and record load run. The catch block uses it
            // to choose between returning false and rethrowing.
            bool fndFrmFlg = false;

            Dbs_Cbs_Err("Dbs_Fnd_Nxt");

            try
            {
                // A box with no bound field has nothing to search, so the method reports success
                // without doing anything.
                if (TextX.DataField.Length == 0)
                {
                    return true;
                }

                decimal RcdNbr = 0;
                string SchStr = string.Empty;
                string TagNme = string.Empty;
                string TblNme = string.Empty;

                MiddleMan.FldPrp FldInf = MiddleMan.Dbs_Get_Prp_New(TextX.DataField);

                // Only fields whose properties have FndBtn equal to 1 are searched. All others
                // fall through and return true.
                if (FldInf.FndBtn == 1)
                {//if it can do 'Find As You Type'
                    // The first six characters of DataField reach Dbs_Mve_Nxt as its table
                    // argument, and the last six as its search column argument. For a value of six
                    // characters, a dot and six characters, these are the parts on either side of
                    // the dot. Math.Min keeps shorter values from throwing.
                    TagNme = TextX.DataField.Substring(0, Math.Min(Convert.ToString(TextX.DataField).Length, 6));
                    TblNme = TextX.DataField.Substring(Convert.ToString(TextX.DataField).Length - Math.Min(Convert.ToString(TextX.DataField).Length, 6));
                    // The search text is uppercased, and each double quote becomes two single
                    // quotes, before it is handed on by ref.
                    SchStr = TextX.Text.ToUpper();
                    SchStr = SchStr.Replace("\"", "''");

                    fndFrmFlg = true;
                    //this is the Number textbox
                    VbxTextBox[] Text1 = TypeResolver.GetReflectedFieldFromForm<VbxTextBox[]>(TextX.FindForm(), "Text1");

                    RcdNbr = MBString.Str_Num_Val(Dbs_Mve_Nxt(connection, TagNme, ref SchStr, TblNme, Text1[0].Text, FldInf));
                    // Only a positive record number is loaded. Otherwise the form is left as it
                    // was.
                    if (RcdNbr > 0)
                    {
                        // The number box is enabled and focused before its text is set. Focus then
                        // goes back to TextX with SkipDisplayRecordSetFocus raised only for that
                        // move and cleared straight after, so the flag is false again for later
                        // focus changes.
                        Text1[0].Enabled = true;

                        FormManager.Frm_Set_Fcs(Text1[0]);
                        Text1[0].Text = RcdNbr.ToString();

                        GlobalConstants.SkipDisplayRecordSetFocus = true;
                        FormManager.Frm_Set_Fcs(TextX);
                        GlobalConstants.SkipDisplayRecordSetFocus = false;
                    }

                    fndFrmFlg = false;
                }
                
            }
            catch (Exception ex)
            {
                // When fndFrmFlg is still true, the failure came from the search itself, for
                // example a FormatException from DateSearchLiteral for a bad date. In that case it
                // is logged and the method returns false. Failures before the search starts are
                // logged and rethrown.
                Log.Exception(ex);

                if (!fndFrmFlg)
                {
                    throw ex;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// This procedure locates the referenced invoice or credit.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="TblNme"></param>
        /// <param name="RefNum"></param>
        /// <param name="InvTtl"></param>
        /// <param name="Jbn"></param>
        /// <param name="RefRcd"></param>
        /// <returns></returns>
        public static int Dbs_Inv_Ref(Connection connection, string TblNme, ref string RefNum, decimal InvTtl, decimal Jbn, ref decimal RefRcd, int postingPeriod, int postingYear)
        {
            // Checks a reference number against invoices in AcrInv, AcpInv or SrvInv for the job,
            // vendor or client number in Jbn. It returns 0 to go on with the save or -1 to stop
            // it. RefRcd is reset to 0 and set only when the user chooses to apply. An empty
            // RefNum skips every check and returns 0.
            int rtnVal = 0;
            int Msg = 0;

            string strFields = string.Empty;
            string Qry = string.Empty;

            Dbs_Cbs_Err("Dbs_Inv_Ref");

            decimal APTotal = 0;

            decimal InvAmt = 0;
            decimal InvPay = 0;
            decimal InvRetain = 0;
            decimal InvRetainPaid = 0;
            decimal InvRemainingBalance = 0;

            bool doQueryToFindRecord = false;

            // RefNum is uppercased and, when non-empty, padded to 20 characters by Str_Pad_Wrd.
            // Both changes reach the caller through ref.
            RefNum = RefNum.ToUpper();
            RefRcd = 0;

            if (RefNum.Length > 0)
            {
                RefNum = MBString.Str_Pad_Wrd(RefNum, 20, false);
                // Single quotes are doubled so the reference can sit inside the quoted SQL
                // literal. Each query also keeps a space before the closing quote and filters on
                // Status below 4.
                string safeRefNum = RefNum.Replace("'", "''");
                int invBillPerNum = 0;
                int invBillYearNum = 0;

                // Column order matters, because the parsed row is read from index 1 as recnum,
                // actper and postyr. For AcpInv only, invbal follows at index 4.
                strFields = "recnum,actper,postyr";

                switch (TblNme.ToUpper())
                {
                    case "ACRINV":
                        Qry = "Select " + strFields + " From AcrInv Where JobNum = " + Jbn.ToString() + " And UCase$(InvNum) = '" + safeRefNum + " ' And Status < 4";
                        break;
                    case "ACPINV":
                        strFields = strFields + ",invbal";
                        Qry = "Select " + strFields + " From AcpInv Where VndNum = " + Jbn.ToString() + " And UCase$(InvNum) = '" + safeRefNum + " ' And Status < 4";
                        break;
                    case "SRVINV":
                        Qry = "Select " + strFields + " From SrvInv Where ClnNum = " + Jbn.ToString() + " And UCase$(InvNum) = '" + safeRefNum + " ' And Status < 4";
                        break;
                }

                // The balance filter takes the opposite sign of InvTtl. With InvTtl 250 the query
                // needs InvBal <= -250, and with InvTtl -250 it needs InvBal >= 250; a zero total
                // needs InvBal >= 0.
                if (InvTtl > 0)
                {
                    Qry = Qry + " And InvBal <= " + (-InvTtl).ToString();
                }
                else
                {
                    Qry = Qry + " And InvBal >= " + (-InvTtl).ToString();
                }
                string[] strFlds = new string[5];

                // Only the first returned row is used.
                var rows = MiddleMan_Extensions.ReadData(connection, Qry);
                List<String> strInvFields = rows.GetFieldData();
                if (strInvFields.Count > 0)
                {
                    strFlds = MBString.ConvertToStringArray(strInvFields[0]);
                    invBillPerNum = (int)MBString.Str_Num_Val(strFlds[2]);
                    invBillYearNum = (int)MBString.Str_Num_Val(strFlds[3]);
                    // For payables the stored balance alone does not decide. Dbs_Scd_Pay_Totals is
                    // given the record number, fills the invoice, payment and retainage totals,
                    // and the retainage is subtracted before the balance test is repeated.
                    // Example: invbal 500 with InvRetain 200 leaves 300, so InvTtl -400 passes the
                    // query (500 >= 400) but fails here (300 < 400).
                    if (TblNme.ToUpper() == "ACPINV")
                    {
                        APTotal = MBString.Str_Num_Val(strFlds[1]);
                        InvRemainingBalance = MBString.Str_Num_Val(strFlds[4]);


                        DBFunctions.Dbs_Scd_Pay_Totals(connection, APTotal, ref InvAmt, ref InvPay, ref InvRetain, ref InvRetainPaid);

                        InvRemainingBalance = InvRemainingBalance - InvRetain;

                        // If the invoice balance is not big enough, then do not apply it
                        if (InvTtl > 0)
                        {
                            if (InvRemainingBalance <= -InvTtl)
                            {
                                doQueryToFindRecord = true;
                            }
                        }
                        else
                        {
                            if (InvRemainingBalance >= -InvTtl)
                            {
                                doQueryToFindRecord = true;
                            }
                        }
                    }
                    else
                    {
                        doQueryToFindRecord = true;
                    }
                }

                // doQueryToFindRecord is true only when a row was found and, for AcpInv, its net
                // balance still covers the entry.
                if (doQueryToFindRecord)
                {//if remaining balance is big enough
                    // Year is compared first, then period within the same year. Posting year 5
                    // period 12 against an invoice in year 6 period 1 is refused. Year 6 period 3
                    // against year 6 period 3 is allowed.
                    if (postingYear < invBillYearNum || (postingYear == invBillYearNum && postingPeriod < invBillPerNum))
                    {// disallow invoice/credit referencing if the invoice/credit is not posted to the selected date.
                        // The period names are fetched only to build the refusal message.
                        string invCharPerName = PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, invBillYearNum, invBillPerNum, false);
                        string currentPerName = PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, postingYear, postingPeriod, false);

                        string stmt = "Unable to continue. This record cannot be posted to periods prior to the referenced invoice/credit." + 
                                      GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                                      "You selected " + currentPerName + " for posting this record, but the referenced invoice/credit is posted to " + invCharPerName + 
                                      ". The selected period needs to be " + invCharPerName + " or later.";
                        MBMessageBox.mbMsgBox(stmt);

                        rtnVal = -1;
                    }
                    else
                    {
                        // Button set 3 offers Yes, No and Cancel. Yes (6) stores the invoice's
                        // recnum in RefRcd. Cancel (2) returns -1. No saves without applying,
                        // which leaves RefRcd at 0 and the result at 0.
                        Msg = MBMessageBox.mbMsgBox("The referenced invoice/credit was found. Press Yes to apply this entry to referenced invoice/credit now, No to save without applying, or Cancel to return to your entry.", 3, "");

                        // Are we closing ?
                        if (Msg == 6)
                        {// Yes
                            RefRcd = MBString.Str_Num_Val(strFlds[1]);
                        }
                        else if (Msg == 2)
                        {// Cancel
                            rtnVal = -1;
                        }
                    }
                }
                else
                {
                    // Button set 4 offers Yes and No. No (7) stops the save with -1. Yes lets it
                    // continue with RefRcd still 0.
                    Msg = MBMessageBox.mbMsgBox("Referenced invoice/credit not found, not open, or remaining balance is too small.\n\nDo you want to save anyway?", 4, "");
                    if (Msg == 7)
                    {// No
                        rtnVal = -1;
                    }
                }
            }

            return rtnVal;
        }

        /// <summary>
        /// This procedure gives information to let the user know that the 
        /// save action assigned a new record number to this entry.
        /// </summary>
        /// <param name="RcdNbr"></param>
        public static void Dbs_Sav_Frm_AssNewMsg(decimal RcdNbr)
        {
            MBMessageBox.mbMsgBox("Record# " + RcdNbr.ToString() + " was assigned to this record.");
        }

        /// <summary>
        /// Returns true when the save should stop because the user declined to save against a job
        /// in status code 1, 2, 5 or 6. Any other code returns false without a prompt. The job's
        /// WIP value is passed back through the ref parameter.
        /// </summary>
        public static bool Dbs_Job_Sts(Connection connection, decimal JobNbr, int LinNum, ref int WIP)
        {
            bool retVal = false;

            string JbNme = string.Empty;
            int sys_Job = 0;
            string strFields = string.Empty;
            string strMsgStr = string.Empty;
            string Msg = string.Empty;

            Dbs_Cbs_Err("Dbs_Job_Sts");

            Msg = JobNbr.ToString();
            strMsgStr = LinNum.ToString();

            // The three ActRec values come back tab-separated and are taken off the front one at a
            // time, so the reads below must follow the listed column order.
            strFields = MiddleMan.GetField(connection, "ActRec", "status,jobnme,pstwip", Msg, "recnum");

            sys_Job = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strFields, "\t"));
            JbNme = MBString.Str_Nxt_Str(1, ref strFields, "\t");
            WIP = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strFields, "\t"));

            // The job's status value is used as the jobsts record number, and that row's sysjob
            // code picks the reminder.
            strFields = MiddleMan.GetField(connection, "jobsts", "sysjob", sys_Job.ToString(), "recnum");

            switch ((int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strFields, "\t")))
            {
                // Style 36 asks Yes or No. Any answer other than mbYes sets the result that stops
                // the save.
                case 1: //Bid
                    if (MBMessageBox.mbMsgBox("Reminder: Job# " + JobNbr.ToString() + " - " + JbNme + " has a Bid system status.\n\nDo you want to save this entry anyway?", 36, "") != MBMessageBox.mbYes)
                    {
                        retVal = true;
                    }
                    break;
                case 2: //Refused
                    if (MBMessageBox.mbMsgBox("Reminder: Job# " + JobNbr.ToString() + " - " + JbNme + " has a Refused system status.\n\nDo you want to save this entry anyway?", 36, "") != MBMessageBox.mbYes)
                    {
                        retVal = true;
                    }
                    break;
                case 5: //Completed
                    if (MBMessageBox.mbMsgBox("Reminder: Job# " + JobNbr.ToString() + " - " + JbNme + " has a Complete system status.\n\nDo you want to save this entry anyway?", 36, "") != MBMessageBox.mbYes)
                    {
                        retVal = true;
                    }
                    break;
                case 6: //Closed
                    if (MBMessageBox.mbMsgBox("Reminder: Job# " + JobNbr.ToString() + " - " + JbNme + " has a Closed system status.\n\nDo you want to save this entry anyway?", 36, "") != MBMessageBox.mbYes)
                    {
                        retVal = true;
                    }
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Overload for callers that do not need the WIP value; it passes a local and discards it.
        /// </summary>
        public static bool Dbs_Job_Sts(Connection connection, decimal JobNbr, int LinNum)
        {
            int WIP = 0;
            return Dbs_Job_Sts(connection, JobNbr, LinNum, ref WIP);
        }

        /// <summary>
        /// Returns true when the user declines to save against equipment in status 2, 3 or 4.
        /// Status 2 prompts only when Oper is 1, while 3 and 4 prompt whatever Oper is. Any other
        /// status returns false. When LinNum is 0 the message has no line reference; otherwise "See
        /// line n" is added.
        /// </summary>
        public static bool Dbs_Eqp_Sts(Connection connection, int Oper, decimal EqpNbr, int LinNum)
        {
            bool result = false;

            string EqNme = string.Empty;
            int Ptr = 0;
            string strFields = string.Empty;
            string Msg = string.Empty;
            string strMsgStr = string.Empty;

            Dbs_Cbs_Err("Dbs_Eqp_Sts");

            Msg = EqpNbr.ToString();
            strMsgStr = LinNum.ToString();


            // Status and name are read off the tab-separated result in the listed column order.
            strFields = MiddleMan.GetField(connection, "eqpmnt", "Status,eqpnme", Msg, "recnum");

            Ptr = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strFields, "\t"));
            EqNme = MBString.Str_Nxt_Str(1, ref strFields, "\t");
            switch (Ptr)
            {
                case 2: //Under Repair    not on operated equipment
                    if (Oper == 1)
                    {
                        if (LinNum == 0)
                        {
                            if (MBMessageBox.mbMsgBox("Reminder: Equipment# " + EqpNbr.ToString() + " - " + EqNme + " has a status of Under Repair, but it is" + " " + "being listed on this entry as operated equipment.\n\n" + "Do you want to save this entry anyway?", 36, "") != MBMessageBox.mbYes)
                            {
                                result = true;
                            }

                        }
                        else
                        {
                            if (MBMessageBox.mbMsgBox("Reminder: Equipment# " + EqpNbr.ToString() + " - " + EqNme + " has a status of Under Repair, but it is" + " " + "being listed on this entry as operated equipment. See line " + "" + strMsgStr + ".\n\n" + "Do you want to save this entry anyway?", 36, "") != MBMessageBox.mbYes)
                            {
                                result = true;
                            }
                        }
                    }
                    break;
                case 3: //Out Of Service    not on operated equipment
                    if (LinNum == 0)
                    {
                        if (MBMessageBox.mbMsgBox("Reminder: Equipment# " + EqpNbr.ToString() + " - " + EqNme + " has a status of Out of Service.\n\n" + "Do you want to save this entry anyway?", 36, "") != MBMessageBox.mbYes)
                        {
                            result = true;
                        }
                    }
                    else
                    {
                        if (MBMessageBox.mbMsgBox("Reminder: Equipment# " + EqpNbr.ToString() + " - " + EqNme + " has a status of Out of Service. See line " + "" + strMsgStr + ".\n\n" + "Do you want to save this entry anyway?", 36, "") != MBMessageBox.mbYes)
                        {
                            result = true;
                        }
                    }
                    break;
                case 4: //Sold		not on operated equipment
                    if (LinNum == 0)
                    {
                        if (MBMessageBox.mbMsgBox("Reminder: Equipment# " + EqpNbr.ToString() + " - " + EqNme + " has a status of Sold.\n\n" + "Do you want to save this entry anyway?", 36, "") != MBMessageBox.mbYes)
                        {
                            result = true;
                        }
                    }
                    else
                    {
                        if (MBMessageBox.mbMsgBox("Reminder: Equipment# " + EqpNbr.ToString() + " - " + EqNme + " has a status of Sold. See line " + "" + strMsgStr + ".\n\n" + "Do you want to save this entry anyway?", 36, "") != MBMessageBox.mbYes)
                        {
                            result = true;
                        }
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// Finds the record number of the next record matching the search string.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="TblNme"></param>
        /// <param name="SchStr"></param>
        /// <param name="TagNme"></param>
        /// <param name="recnum"></param>
        /// <param name="FldInf"></param>
        /// <returns></returns>
        public static string Dbs_Mve_Nxt(Connection connection, string TblNme, ref string SchStr, string TagNme, string recnum, MiddleMan.FldPrp FldInf)
        {
            // Returns, as text, the record column value of the next row to show for a
            // find-as-you-type search, or an empty string. It first looks for another row whose
            // TagNme value equals the search text with a record number above recnum. Failing that,
            // it looks for the first row whose value sorts after the search text. Example:
            // searching "SMITH" on record 40 returns the next SMITH above 40. If 40 was the last
            // SMITH, it returns the first row after SMITH.
            string strRcdNme = string.Empty;
            string schStrMain = string.Empty;
            string longDataCheck = string.Empty;

            Dbs_Cbs_Err("Dbs_Mve_Nxt");

            // The record column is the table's column at ordinal 0. It breaks ties in the ordering
            // and is the column used to step past the current record.
            string RecField = DataDefs.GetFieldNameFromOrdinalPosition(TblNme, 0);

            string strMain = "Select " + RecField +
                             " from " + TblNme;

            // Ordering by the search column and then the record column, together with top 1, makes
            // the chosen row definite among equal values.
            string orderByClause = " Order By " + TagNme + " asc, " + RecField +
                                   " asc";

            string wherecaluse = string.Empty;

            // A recnum that is not found in the table is dropped, so the first query then matches
            // every row with an equal value rather than only later ones.
            if (!MiddleMan.RecordExists(connection, TblNme, recnum, RecField))
            {
                recnum = string.Empty;
            }

            // The literal depends on the field type. N uses the parsed number, D uses
            // DateSearchLiteral, and any other type uses an uppercased quoted string compared
            // through Ucase$ with a space before the closing quote.
            if (FldInf.FldTyp == "N") //field type is numeric
            {
                wherecaluse = " Where " + TagNme + " = " + MBString.Str_Num_Val(SchStr).ToString();
                if (recnum.Length > 0)
                {
                    wherecaluse = wherecaluse + " And " + RecField + " > " + recnum;
                }
            }
            else if (FldInf.FldTyp == "D")
            {
                wherecaluse = " Where " + TagNme + " = " + DateSearchLiteral(SchStr);
                if (recnum.Length > 0)
                {
                    wherecaluse = wherecaluse + " And " + RecField + " > " + recnum;
                }
            }
            else
            {
                wherecaluse = " Where Ucase$(" + TagNme + ") = '" + SchStr.ToUpper().Replace("'", "''") + " '";
                if (recnum.Length > 0)
                {
                    wherecaluse = wherecaluse + " And " + RecField + " > " + recnum;
                }
            }

            // Tables that have an inactv column leave out inactive rows in both queries.
            if (MiddleMan.TableHasInactiveColumn(TblNme.ToLower()))
            {
                wherecaluse = wherecaluse + " And " + TblNme + ".inactv = 0";
            }

            // The " top 1 " argument limits the read to one row. longDataCheck is an out value
            // that this method does not read.
            RowData aRow = MiddleMan_Extensions.ReadData(connection, (strMain + wherecaluse + orderByClause), true, out longDataCheck, " top 1 ", false);

            if (aRow.Count() > 0)
            {
                List<String> strFields = aRow.GetFieldData();
                strRcdNme = strFields[0];
            }
            else
            {
                // The fallback drops the recnum condition and uses greater-than, so it moves on to
                // the next value in sort order. If nothing sorts after the search text, the result
                // stays empty.
                if (FldInf.FldTyp == "N")
                {
                    wherecaluse = " Where " + TagNme + " > " + MBString.Str_Num_Val(SchStr).ToString();
                }
                else if (FldInf.FldTyp == "D")
                {
                    wherecaluse = " Where " + TagNme + " > " + DateSearchLiteral(SchStr);
                }
                else
                {
                    wherecaluse = " Where Ucase$(" + TagNme + ") > '" + SchStr.ToUpper().Replace("'", "''") + " '";
                }


                if (MiddleMan.TableHasInactiveColumn(TblNme.ToLower()))
                {
                    wherecaluse = wherecaluse + " And " + TblNme + ".inactv = 0";
                }

                RowData bRow = MiddleMan_Extensions.ReadData(connection, (strMain + wherecaluse + orderByClause), true, out longDataCheck, " top 1 ", false);

                if (bRow.Count() > 0)
                {
                    List<String> strFields = bRow.GetFieldData();
                    strRcdNme = strFields[0];
                }
            }
            return strRcdNme;
        }

        /// <summary>
        /// Checks date search text and wraps it in # delimiters. It throws FormatException for
        /// null, for text containing # or a single quote, and for text that DateTime.TryParse
        /// rejects under the current culture. The original text, not the parsed DateTime, is placed
        /// between the delimiters.
        /// </summary>
        private static string DateSearchLiteral(string value)
        {
            DateTime parsed;
            if (value == null || value.IndexOf('#') >= 0 || value.IndexOf('\'') >= 0 || !DateTime.TryParse(value, out parsed))
            {
                throw new FormatException("The search text is not a valid date.");
            }
            return "#" + value + "#";
        }

        /// <summary>
        /// This procedure gets and sets a users' access information for group setups.
        /// </summary>
        public static void GetUserSecurityGroups(Connection connection)
        {
            // Fills slots 1 to 5 of GlobalConstants.Group from the current user's Usrlst row. A
            // used slot becomes the group number followed by the grplst values in column order
            // pmsave, pmvoid, chgprd, prtchk and pmdlte, all separated by pipes. An empty slot
            // becomes "". If no Usrlst row is found, Group is left as it was.
            string sngChgPerm = string.Empty;
            string sngDelPerm = string.Empty;
            string sngPstPerm = string.Empty;
            string sngPrtPerm = string.Empty;
            string sngVoidPerm = string.Empty;
            string strFields = string.Empty;
            string strGrp = string.Empty;
            string Qry = string.Empty;

            //get users group records
            Qry = "Select group1,group2,group3,group4,group5 From Usrlst Where Ucase$(Usrlst.usrnme) = '" + MBString.Str_Pad_Wrd(GlobalConstants.CurUsr.ToUpper(), 128, false).Replace("'", "''") + " '";

            var rows = MiddleMan_Extensions.ReadData(connection, Qry, true, false);
            string[] strFlds = new string[6];

            if (rows.Count() > 0)
            {
                List<String> grpFields = rows.GetFieldData();
                // Indexes 1 to 5 of the parsed row hold group1 to group5, which is why the loop
                // runs from 1 to 5.
                strFlds = MBString.ConvertToStringArray(grpFields[0]);
                for (int i = 1; i <= 5; i++)
                {
                    if (strFlds[i].Length > 0)
                    {
                        // The trimmed group value is the recnum key into grplst. The five flags
                        // are then taken off the tab-separated result in order.
                        strFields = MiddleMan.GetField(connection, "grplst", "pmsave,pmvoid,chgprd,prtchk,pmdlte", strFlds[i].Trim(), "recnum");

                        if (strFields.Length > 0)
                        {
                            strGrp = strFlds[i].Trim();
                            sngVoidPerm = MBString.Str_Nxt_Str(1, ref strFields, "\t");
                            sngChgPerm = MBString.Str_Nxt_Str(1, ref strFields, "\t");
                            sngPrtPerm = MBString.Str_Nxt_Str(1, ref strFields, "\t");
                            sngPstPerm = MBString.Str_Nxt_Str(1, ref strFields, "\t");
                            sngDelPerm = MBString.Str_Nxt_Str(1, ref strFields, "\t");
                        }

                        // Example: group 7 with pmsave Y and the rest N gives "7|Y|N|N|N|N".
                        // Dbs_Vfy_Grp takes tokens from this string in exactly this order.
                        GlobalConstants.Group[i] = strGrp + "|" + sngVoidPerm + "|" + sngChgPerm + "|" + sngPrtPerm + "|" + sngPstPerm + "|" + sngDelPerm;
                    }
                    else
                    {
                        GlobalConstants.Group[i] = "";
                    }
                }
            }
        }

        /// <summary>
        /// Shows the refusal message and treats the call as not menu building.
        /// </summary>
        public static int Dbs_Vfy_Grp(Connection connection, int Mnu1, int Mnu2, int Mnu3)
        {
            return Dbs_Vfy_Grp(connection, Mnu1, Mnu2, Mnu3, false, false);
        }

        /// <summary>
        /// Treats the call as not menu building.
        /// </summary>
        public static int Dbs_Vfy_Grp(Connection connection, int Mnu1, int Mnu2, int Mnu3, bool blnSkipMessage)
        {
            return Dbs_Vfy_Grp(connection, Mnu1, Mnu2, Mnu3, blnSkipMessage, false);
        }

        /// <summary>
        /// Decides whether the current user may open the menu option given by Mnu1, Mnu2 and Mnu3,
        /// and sets the global permission flags. It returns -1 if the user is allowed and 0 if
        /// refused. At each level that has groups assigned, a user who is not a supervisor must
        /// hold one of those groups. The flags from the matching slots replace those gathered at
        /// the level above. A level given as 0 is skipped.
        /// </summary>
        public static int Dbs_Vfy_Grp(Connection connection, int Mnu1, int Mnu2, int Mnu3, bool blnSkipMessage, bool isMenuBuilding)
        {
            int retVal = 0;

            string sngChgPerm = string.Empty;
            string sngDelPerm = string.Empty;
            string sngPstPerm = string.Empty;
            string sngPrtPerm = string.Empty;
            string sngVoidPerm = string.Empty;
            // sngGrpPerm gathers pmsave values, Text3 pmvoid, Text2 chgprd, Text1 prtchk and
            // strSecFlds pmdlte. Each value is followed by a pipe, from every matching slot.
            StringBuilder sngGrpPerm = new StringBuilder();
            sngGrpPerm.Append(string.Empty);
            string strSecFlds = string.Empty;
            string Grp = string.Empty;
            string Text1 = string.Empty;
            string Text2 = string.Empty;
            string Text3 = string.Empty;
            int jcOn = 0;
            string strPrvMnu1 = string.Empty;
            string strPrvMnu2 = string.Empty;
            string strPrvMnu3 = string.Empty;
                        
            Dbs_Cbs_Err("Dbs_Vfy_Grp");

            //Check Gatekeeper
            if (GateKeeper.GK_Lod_Obj(GK_ENU.SECURITY, Mnu1.ToString() + "-" + Mnu2.ToString() + "-" + Mnu3.ToString(), 0, false.ToString(), isMenuBuilding) == false)
            {
                return 0;
            }

            int SecMnu = 0;
            List<int> grps = Security.GetSecurityGroupsForMenu(connection, Mnu1, 0, 0);

            jcOn = 0;
            // Supervisors, and menus with no groups assigned, pass this level without collecting
            // any flags.
            if (grps.Count > 0 && Security.IsCurrentUserSupervisor == false)
            {
                foreach (int grp in grps)
                {
                    for (int i = 1; i <= 5; i++)
                    {
                        Grp = GlobalConstants.Group[i];
                        // The first token of a slot is its group number. Slots whose number does
                        // not parse above 0 are skipped.
                        SecMnu = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Grp, "|"));
                        if (SecMnu > 0)
                        {
                            if (SecMnu == grp)
                            {
                                // jcOn set to -1 records that at least one slot matched. The five
                                // reads that follow must keep the order GetUserSecurityGroups
                                // packs them in.
                                jcOn = -1;
                                sngGrpPerm.Append(MBString.Str_Nxt_Str(1, ref Grp, "|") + "|");
                                Text3 = Text3 + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                                Text2 = Text2 + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                                Text1 = Text1 + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                                strSecFlds = strSecFlds + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                            }
                        }
                    }
                }
                if (jcOn == 0)
                {
                    // blnSkipMessage suppresses only the message. The method still returns 0 at
                    // once, leaving the flags untouched.
                    if (!blnSkipMessage)
                    {
                        MBMessageBox.mbMsgBox("Access rights have not been granted to this option!");
                    }
                    return 0;
                }
                else
                {
                    retVal = -1;
                }
            }
            else
            {
                retVal = -1;
            }

            if (Mnu2 != 0)
            {
                List<int> subChoice2Groups = Security.GetSecurityGroupsForMenu(connection, Mnu1, Mnu2, 0);
                jcOn = 0;
                if (subChoice2Groups.Count > 0 && Security.IsCurrentUserSupervisor == false)
                {
                    // When this level has its own groups, the flags gathered above are discarded,
                    // so the deepest level with groups decides them.
                    sngGrpPerm = new StringBuilder("");
                    strSecFlds = "";
                    Text3 = "";
                    Text2 = "";
                    Text1 = "";
                    foreach (int grp in subChoice2Groups)
                    {
                        for (int i = 1; i <= 5; i++)
                        {
                            Grp = GlobalConstants.Group[i];
                            SecMnu = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Grp, "|"));
                            if (SecMnu > 0)
                            {
                                if (SecMnu == grp)
                                {
                                    jcOn = -1;
                                    sngGrpPerm.Append(MBString.Str_Nxt_Str(1, ref Grp, "|") + "|");
                                    Text3 = Text3 + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                                    Text2 = Text2 + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                                    Text1 = Text1 + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                                    strSecFlds = strSecFlds + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                                }
                            }
                        }
                    }
                    if (jcOn == 0)
                    {
                        if (!blnSkipMessage)
                        {
                            MBMessageBox.mbMsgBox("Access rights have not been granted to this option!");
                        }

                        return 0;
                    }
                    else
                    {
                        retVal = -1;
                    }
                }
                else
                {
                    retVal = -1;
                }
            }

            if (Mnu3 != 0)
            {
                // The third level is looked up with all three menu numbers.
                List<int> subChoice3Groups = Security.GetSecurityGroupsForMenu(connection, Mnu1, Mnu2, Mnu3);
                jcOn = 0;
                if (subChoice3Groups.Count > 0 && Security.IsCurrentUserSupervisor == false)
                {
                    sngGrpPerm = new StringBuilder("");
                    strSecFlds = "";
                    Text3 = "";
                    Text2 = "";
                    Text1 = "";
                    foreach (int grp in subChoice3Groups)
                    {
                        for (int i = 1; i <= 5; i++)
                        {
                            Grp = GlobalConstants.Group[i];
                            SecMnu = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Grp, "|"));
                            if (SecMnu > 0)
                            {
                                if (SecMnu == grp)
                                {
                                    jcOn = -1;
                                    sngGrpPerm.Append(MBString.Str_Nxt_Str(1, ref Grp, "|") + "|");
                                    Text3 = Text3 + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                                    Text2 = Text2 + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                                    Text1 = Text1 + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                                    strSecFlds = strSecFlds + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                                }
                            }
                        }
                    }
                    if (jcOn == 0)
                    {
                        if (!blnSkipMessage)
                        {
                            MBMessageBox.mbMsgBox("Access rights have not been granted to this option!");
                        }

                        // Unlike a refusal at the first two levels, this one does not return
                        // early, so the flags below are still set from whatever was gathered.
                        retVal = 0;
                    }
                    else
                    {
                        retVal = -1;
                    }
                }
                else
                {
                    retVal = -1;
                }
            }

            // An empty sngGrpPerm means no level gathered anything, so the flags from all of the
            // user's used slots are combined instead.
            if (sngGrpPerm.ToString().Length == 0)
            {
                for (int i = 1; i <= 5; i++)
                {
                    Grp = GlobalConstants.Group[i];
                    SecMnu = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Grp, "|"));
                    if (SecMnu > 0)
                    {
                        sngGrpPerm.Append(MBString.Str_Nxt_Str(1, ref Grp, "|") + "|");
                        Text3 = Text3 + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                        Text2 = Text2 + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                        Text1 = Text1 + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                        strSecFlds = strSecFlds + MBString.Str_Nxt_Str(1, ref Grp, "|") + "|";
                    }
                }
            }

            // A flag is on when any gathered value contains Y. For example "N|Y|" turns PmSave on,
            // while "N|N|" leaves it off. The numeric permission globals use -1 for on and 0 for
            // off.
            if (sngGrpPerm.ToString().IndexOf('Y') >= 0)
            {
                GlobalConstants.PmSave = -1;
            }
            else
            {
                GlobalConstants.PmSave = 0;
            }

            if (Text3.IndexOf('Y') >= 0)
            {
                GlobalConstants.PmVoid = -1;
            }
            else
            {
                GlobalConstants.PmVoid = 0;
            }

            if (Text2.IndexOf('Y') >= 0)
            {
                GlobalConstants.PmPrd = -1;
            }
            else
            {
                GlobalConstants.PmPrd = 0;
            }

            if (Text1.IndexOf('Y') >= 0)
            {
                GlobalConstants.PmChk = -1;
            }
            else
            {
                GlobalConstants.PmChk = 0;
            }

            // Delete rights come from the pmdlte values and are stored as a bool rather than -1 or
            // 0.
            if (strSecFlds.IndexOf('Y') >= 0)
            {
                GlobalConstants.gblnHasDeleteRights = true;
            }
            else
            {
                GlobalConstants.gblnHasDeleteRights = false;
            }

            return retVal;
        }


    }
}
