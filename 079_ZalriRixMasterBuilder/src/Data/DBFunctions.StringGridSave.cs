/*
 * Turns tab- and carriage-return-delimited grid text into database rows, and supports several
 * data-entry checks. SaveGridFromString first finds which column holds _idnum. It then deletes
 * stored rows whose id is gone from the grid, updates rows that still carry an id and inserts the
 * rest, all inside the caller's transaction. PopulateFieldValues splits one row and
 * PopulateRecordDataInfoFromGridRow builds its field list. Dbs_Vfy_Rcd reads a record's
 * description and treats descriptions of one to six spaces as status codes, prompting the user
 * where needed. DisplayField and GetFieldValue copy column values into form controls, and the
 * remaining methods look up work orders, copy one column into another, count attachments, collect
 * phone numbers and apply job, payroll and purchase order over-budget checks.
 */
using System;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using JobWarnings = ZalriRix.BusinessLogic.JobWarnings;

using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Data
{
    internal partial class DBFunctions
    {
        #region New Takeoff

        #region Save Takeoff Grid

        /// <summary>
        /// Call after the HeaderRecord for the takeoff grid has been created or updated.
        /// Uses the parent record's 'recnum' & the query data to create the grid takeoff collection.
        /// </summary>
        /// <param name="parentFields">Field names & values to be used on the Takeoff line items</param>
        /// <param name="lineNumber">Line number of this line in the Takeoff grid</param>
        /// <param name="fieldNames">Field names of Columns in the HTML Grid</param>
        /// <param name="fieldValues">Value of the field in the line item</param>
        /// <param name="lastBidItem">Bidding Item of the last Takeoff line, When a new Bidding Item is encountered line items are reset to 1</param>
        /// <param name="lastPhase">Phase of the last Takeoff item, When a new phase is encountered line items are reset to 1</param>
        /// <returns>A List of RecordDataInfo that contains all relevant information to create a Takeoff line item</returns>
        public static List<RecordDataInfo> FormatDataInfoFromTakeoffGridRow(Dictionary<string, string> parentFields, ref int lineNumber, string[] fieldNames, string[] fieldValues, ref string lastBidItem, ref string lastPhase)
        {
            // Parent fields come first so every line item carries the keys that link it to its
            // header record.
            List<RecordDataInfo> fieldInfo = new List<RecordDataInfo>();
            foreach (KeyValuePair<string, string> p in parentFields)
            {
                fieldInfo.Add(new RecordDataInfo(p.Key, p.Value));
            }
            // Index 1 holds the bid item and index 2 the phase. Lines are numbered within each bid
            // item/phase run, so rows (A,1), (A,1), (A,2) get 1, 2, 1. Because lastBidItem,
            // lastPhase and lineNumber are ref parameters, the caller must keep them between rows
            // and call this in grid order.
            if (fieldValues[1] != lastBidItem || fieldValues[2] != lastPhase)
            {
                lastBidItem = fieldValues[1];
                lastPhase = fieldValues[2];
                lineNumber = 1;
            }
            else
            {
                lineNumber = lineNumber + 1;
            }
            // linnum is always added here, whether or not the target table has such a column,
            // unlike PopulateRecordDataInfoFromGridRow, which checks first.
            fieldInfo.Add(new RecordDataInfo("linnum", lineNumber.ToString()));
            // Column 0 is skipped. Empty names, names already supplied by the parent and the
            // _idnum column (in any case) are left out, so no field is written twice or overwrites
            // the row key. Columns after _idnum are still kept.
            for (int i = 1; i < fieldNames.Length; i++)
            {
                if (fieldNames[i].Length != 0 && !parentFields.ContainsKey(fieldNames[i]) && fieldNames[i].ToLower() != "_idnum")
                {
                    fieldInfo.Add(new RecordDataInfo(fieldNames[i], fieldValues[i]));
                }
            }
            return fieldInfo;
        }

        #endregion

        #region Save Grid From String

        /// <summary>
        /// gridData holds one row per carriage return and one value per tab, in the order of the
        /// comma-separated fields list. Rows that carry an _idnum value must come before rows that
        /// do not. The update loop reads the first recNumber.Count rows from gridData and pairs
        /// them with the ids in the order they were collected.
        /// </summary>
        public static void SaveGridFromString(NorveTor.SQL.Transaction transaction, string table, string fields, string gridData, Dictionary<string, string> parentFields)
        {
            string[] aFieldVal = null;
            int iFldPtr = 0;
            string sFields = string.Empty; 						// Local copy of second argument

            List<string> recNumber = new List<string>();        //List of all line IDs in the grid
            List<string> listToDelete = new List<string>();     //List of all the lined to delete

            // One slot per field plus an unused slot 0, so field names sit at 1..n like the values
            // from PopulateFieldValues; "a,b,c" has two commas and gives a length of four.
            string[] aFld = new string[(MBString.Str_Ins_Cnt(fields, ",")) + 2];

            for (var i = 0; i < aFld.Length; i++)
            { // loop from lower to upper
                // Every slot starts as an empty string instead of null, so the Length checks made
                // on these names later cannot hit a null.
                aFld[i] = string.Empty;
            }
            // sFields is consumed name by name below, so the original fields string stays intact
            // for PopulateFieldValues.
            sFields = fields;
            // Stays 0 if no field ends in _idnum.
            int lineIDColumn = 0; //line number of the _idnum as it appears in the grid
            List<string> yesNoFields = new List<string>(); //List of the table fields that have a YES/NO Field Type
            MiddleMan.FldPrp FldInf = new MiddleMan.FldPrp();

            //preload some things before looping through grid
            while (sFields.Length > 0)
            {
                iFldPtr = ++iFldPtr; // positions field pointer

                //Pulls the next field name from the list
                string s = string.Empty;

                // Each pass takes the next comma-separated entry from sFields; the loop ends once
                // sFields is empty.
                s = MBString.Str_Nxt_Str(1, ref sFields, ",").Trim();
                // Only the last six characters are kept, which strips a table prefix:
                // "abcdef.ghijkl" becomes "ghijkl", while a bare six-letter name is unchanged.
                aFld[iFldPtr] = s.Substring(Math.Max(0, s.Length - 6));

                // The id column is only located; it is not looked up in the field properties and
                // never enters the yes/no list.
                if (aFld[iFldPtr].ToLower() == "_idnum")
                {
                    lineIDColumn = iFldPtr;
                }
                else
                {
                    string filed = table + "." + aFld[iFldPtr];

                    // FldInf is reused and refilled by reference for each field.
                    MiddleMan.Dbs_Get_Prp(filed, ref FldInf);

                    //***Check to see what fields are yes/no fields
                    if (FldInf.FldTyp.ToUpper() == "Y")
                    {
                        // Type Y fields are collected so PopulateRecordDataInfoFromGridRow can
                        // shorten Yes/No text to one letter.
                        yesNoFields.Add(aFld[iFldPtr]);
                    }
                }
            }

            //Get the fields
            string tableFields = MiddleMan.GetFieldList(table, true);
            // A plain substring test on the table's field list decides whether each saved row gets
            // a linnum value.
            bool tableHasLinNumField = tableFields.Contains(table + ".linnum");


            //This puts the Line ID numbers from the html into an array
            string tmpgridData = gridData;
            // Works on a copy, so gridData still holds every row for the update and insert loops.
            // Rows whose id column is empty are new and get no entry in recNumber.
            while (tmpgridData.Length > 0)
            {
                // Each row ends at a carriage return; the value at position lineIDColumn of the
                // tab-separated row is its stored _idnum.
                string sRcdStr = MBString.Str_Nxt_Stx(ref tmpgridData, "\r");
                string sVal = MBString.Str_Nxt_Str(lineIDColumn, ref sRcdStr, "\t");
                if (sVal.Length > 0)
                {
                    recNumber.Add(sVal);
                }
            }

            //Add the parent values to a where statement
            string where = " Where ";
            string operand = string.Empty;
            foreach (KeyValuePair<string, string> p in parentFields)
            {
                // _idref and routbl are compared as quoted text with embedded quotes doubled;
                // every other parent value is turned into a number by Str_Num_Val. For parent
                // fields _idref = "A1" and recnum = "7" the clause becomes " Where _idref = 'A1 '
                // And recnum = 7".
                if (p.Key.ToLower() == "_idref" || (p.Key.ToLower() == "routbl"))
                {
                    where = where + operand + p.Key + " = '" + p.Value.Replace("'", "''") + " '";
                }
                else
                    where = where + operand + p.Key + " = " + MBString.Str_Num_Val(p.Value).ToString();

                // The first condition has no leading And; every later one does.
                operand = " And ";
            }

            //Pull all fields related to the records using the parentFields as a where statement
            string fieldrange = "_idnum";
            // Only _idnum is selected, since stored values are not needed to decide which rows
            // were removed.
            string Query = "Select " + fieldrange + " from " + table + where;
            
           
            // Fetches the _idnum of every row stored under this parent, so rows dropped from the
            // grid can be found.
            RowData rowData = MiddleMan_Extensions.ReadData(transaction, Query);
            List<string> allrecords = rowData.GetFieldData();

            //pull the line id strings from the rowdata
            string[] temparry = new string[2];


            //Identify any records that have been deleted in takeoff and deletes them from the database
            foreach (string line in allrecords)
            {
                // The selected _idnum is read from index 1 of the converted row.
                temparry = MBString.ConvertToStringArray(line);
                // Any stored id that no grid row still carries is marked for deletion.
                if (!recNumber.Contains(temparry[1]))
                {
                    listToDelete.Add(temparry[1]);
                }
            }

            //Delete all takeoff lines that have been removed from the Grid
            foreach (string del in listToDelete)
            {
                // Each removed line is deleted on its own by _idnum inside the caller's
                // transaction, before any update or insert.
                Dictionary<string, string> WhereID = new Dictionary<string, string>();
                WhereID.Add("_idnum", del);

                MiddleMan.DeleteRecord(transaction, table, WhereID);
            }

            // One counter runs through both the update and insert loops, so linnum values follow
            // grid order 1..n.
            int childLineNumber = 1; //line number of the grid rows

            //Loop through all of the  _recordnumbers, Update those records with new values
            for (var i = 0; i < recNumber.Count; i++)
            {
                // Each call consumes the next row of gridData by reference, so the i-th row read
                // here is paired with the i-th collected id.
                aFieldVal = PopulateFieldValues(ref gridData, fields);
                // The id slot is set from recNumber, the same value that was collected from this
                // row.
                aFieldVal[lineIDColumn] = recNumber[i];

                List<RecordDataInfo> rowRecordData = PopulateRecordDataInfoFromGridRow(parentFields, tableHasLinNumField, childLineNumber, lineIDColumn, aFld, aFieldVal, yesNoFields);

                // Existing rows are matched on _idnum and rewritten with the row's current values.
                MiddleMan.IsUpdatedRecord(transaction, table, rowRecordData, aFieldVal[lineIDColumn], "_idnum");

               
                childLineNumber++;
            }

            //Loops through all the grid lines that need to be saved add new records to the database
            while (gridData.Length > 0)
            {
                // What remains of gridData now holds only rows without an id; each becomes a new
                // record.
                aFieldVal = PopulateFieldValues(ref gridData, fields);

                // With no parent fields, the table is treated as a parent table and
                // AddNewParentRecord is used; its out value is not needed here.
                if (parentFields.Count == 0)
                {
                    List<RecordDataInfo> rowRecordData = PopulateRecordDataInfoFromGridRow(parentFields, tableHasLinNumField, childLineNumber, lineIDColumn, aFld, aFieldVal, yesNoFields);

                    //Creates the object that will be updated by reference
                    var tempS = string.Empty;

                    MiddleMan.AddNewParentRecord(transaction, table, rowRecordData, out tempS);
                }
                else
                {
                    List<RecordDataInfo> rowRecordData = PopulateRecordDataInfoFromGridRow(parentFields, tableHasLinNumField, childLineNumber, lineIDColumn, aFld, aFieldVal, yesNoFields);

                    // Child rows carry the parent fields added by
                    // PopulateRecordDataInfoFromGridRow.
                    MiddleMan.AddNewChildRecord(transaction, table, rowRecordData);
                }
                childLineNumber++;
            }
        }

        /// <summary>
        /// Splits the next carriage-return-terminated row off gridData and returns its
        /// tab-separated values in slots 1..n, where n is the number of comma-separated entries in
        /// fields; slot 0 stays null. Because gridData is passed by reference, repeated calls walk
        /// through the grid one row at a time.
        /// </summary>
        public static string[] PopulateFieldValues(ref string gridData, string fields)
        {
            // Process one grid line using field list.
            string[] aFieldValues;
            int count = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(fields, ",");

            // Sized like aFld in SaveGridFromString, so names and values share indices.
            aFieldValues = new string[count + 2];

            string sVal = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref gridData, "\r");

            for (int iFldPtr = 1; iFldPtr < aFieldValues.Length; iFldPtr++)
            {
                // Values past the last field are left in sVal and are not returned.
                aFieldValues[iFldPtr] = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref sVal, "\t");

            }
            return aFieldValues;
        }

        /// <summary>
        /// Builds the field/value list for one grid row: parent fields first, then linnum when the
        /// table has it, then every named grid column before lineIDColumn. Columns from
        /// lineIDColumn on, including _idnum itself, are left out, and if lineIDColumn is 0 no grid
        /// column is written.
        /// </summary>
        public static List<RecordDataInfo> PopulateRecordDataInfoFromGridRow(Dictionary<string, string> parentFields, bool tableHasLinNumField, int row, int lineIDColumn, string[] fieldNames, string[] fieldValues, List<string> yesNoFields)
        {
            List<RecordDataInfo> list = new List<RecordDataInfo>();

            //add the giant record parent values to each list
            foreach (KeyValuePair<string, string> p in parentFields)
            {
                list.Add(new RecordDataInfo(p.Key, p.Value));
            }

            //Add the linnum to the record, Each row in the takeoff grid will have a linnum
            if (tableHasLinNumField)
            {
                list.Add(new RecordDataInfo("linnum", row.ToString()));
            }
            for (int i = 1; i < lineIDColumn; i++)
            {
                // Names given by the parent are skipped, so a grid column cannot override the
                // parent link.
                if (fieldNames[i].Length != 0 && !parentFields.ContainsKey(fieldNames[i]))
                {
                    //changes the 'Yes' or 'No' word to a 'Y' or 'N'
                    if (yesNoFields.Contains(fieldNames[i]))
                    {
                        // Yes/No text is cut to its first letter in upper case: "yes" becomes "Y"
                        // and "No" becomes "N". The change is written back into the caller's
                        // fieldValues array.
                        if (fieldValues[i].Length > 0)
                        {
                            fieldValues[i] = fieldValues[i].Substring(0, 1).ToUpper();
                        }
                        else
                        {
                            fieldValues[i] = "";
                        }
                    }
                    list.Add(new RecordDataInfo(fieldNames[i], fieldValues[i]));
                }
            }
            return list;
        }

        #endregion

        #endregion

        /// <summary>
        /// Returns 0 when the record number can be used and -1 when it cannot. RcdDsc keeps the
        /// description on success and is cleared in the status-code cases. Descriptions made only
        /// of one to six spaces from Dbs_Red_Dsc act as codes, each matched by exact length in the
        /// switch below.
        /// </summary>
        public static int Dbs_Vfy_Rcd(Connection connection, string TblNme, ref string RcdDsc, ref decimal RcdNbr, string fieldDescription, bool testForInactive)
        {
            int functionReturnValue = 0;
            Dbs_Cbs_Err("Dbs_Vfy_Rcd");

            bool status = false;
            // status is filled by Dbs_Red_Dsc alongside the description.
            RcdDsc = Dbs_Red_Dsc(connection, TblNme, RcdNbr.ToString(), out status);
            // A real description (not empty, not starting with a space) with a true status is
            // reported as inactive and refused, but only when the caller asks for this test.
            if (RcdDsc.Length > 0 && !RcdDsc.StartsWith(" ") & status && testForInactive)
            {
                // Lets pending window messages run before the message box opens.
                Application.DoEvents();

                MBMessageBox.mbMsgBox(fieldDescription + " " + RcdNbr.ToString() + ", " + RcdDsc + ", is inactive and cannot be used.");

                RcdDsc = "";

                return -1;
            }

            switch (RcdDsc)
            {

                // One space: accepted only when GlobalConstants.CtlAct, trimmed, is "-1";
                // otherwise subaccounts are refused.
                case " ":
                    if (GlobalConstants.CtlAct.Trim() == "-1")
                    {

                        RcdDsc = "";

                        return functionReturnValue;

                    }
                    else
                    {

                        MBMessageBox.mbMsgBox("Subaccounts not allowed for this ledger account!");

                        RcdDsc = "";

                        return -1;
                    }
                // Two spaces: accepted only when JobAct is "-1"; otherwise the user must pick a
                // job.
                case "  ":
                    if (GlobalConstants.JobAct.Trim() == "-1")
                    {

                        RcdDsc = "";

                        return functionReturnValue;

                    }
                    else
                    {

                        MBMessageBox.mbMsgBox("You need to first select a job!");

                        RcdDsc = "";

                        return -1;
                    }
                // Three spaces are checked against ClnLoc; four spaces below use ClnEqp with the
                // same client prompt.
                case "   ":
                    if (GlobalConstants.ClnLoc.Trim() == "-1")
                    {

                        RcdDsc = "";

                        return functionReturnValue;

                    }
                    else
                    {

                        MBMessageBox.mbMsgBox("You need to first select a client!");

                        RcdDsc = "";

                        return -1;
                    }
                case "    ":
                    if (GlobalConstants.ClnEqp.Trim() == "-1")
                    {
                        RcdDsc = "";

                        return functionReturnValue;

                    }
                    else
                    {

                        MBMessageBox.mbMsgBox("You need to first select a client!");

                        RcdDsc = "";

                        return -1;
                    }
                // Five spaces: checked against SubConRecNum and refused without any message.
                case "     ":
                    if (GlobalConstants.SubConRecNum.Trim() == "-1")
                    {

                        RcdDsc = "";

                        return functionReturnValue;

                    }
                    else
                    {

                        RcdDsc = "";

                        return -1;
                    }
                // Six spaces: always refused with a job security message.
                case "      ":
                    MBMessageBox.mbMsgBox("You don't have security access to this job.");

                    RcdDsc = "";

                    return -1;
                default:
                    // Any other description lands here. A non-empty one is accepted with 0. An
                    // empty one means no record was found, and unless the table is sbcnln the user
                    // is asked whether to create one; any answer other than Yes returns -1.
                    if (RcdDsc.Length == 0 && TblNme.ToLower() != "sbcnln")
                    {
                        if (MBMessageBox.mbMsgBox("No matching record found.\n\nDo you want to create a new one?", 36, "") != (int)MsgBoxResult.Yes)
                        {

                            functionReturnValue = -1;

                            break;
                        }
                        else
                        {

                            // For srvloc, the quick-add form is used when a client location is set
                            // (not "-1" or "0") and the quick-add option is on. It gets the table,
                            // the client location as parent and the typed number as the initial
                            // locnum.
                            if (TblNme.ToLower() == "srvloc" && GlobalConstants.ClnLoc.Length >= 0 && GlobalConstants.ClnLoc != "-1" && GlobalConstants.ClnLoc != "0" && GlobalConstants.UseClientLocationQuickAdd)
                            {
                                // Show Client Location Quick Add if enabled in options.
                                ZalriRix.MasterBuilder.Forms.Common.QuickAdd.DefInstance.QuickAddTableName = TblNme.ToLower();
                                ZalriRix.MasterBuilder.Forms.Common.QuickAdd.DefInstance.ParentFields.Add("srvloc.recnum", GlobalConstants.ClnLoc);
                                ZalriRix.MasterBuilder.Forms.Common.QuickAdd.DefInstance.IntialFieldNameValue.Add("srvloc.locnum", RcdNbr.ToString());

                                FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.QuickAdd.DefInstance, 1);
                            }
                            else
                            {

                                // Show Approritate Master Build Form
                                GlobalConstants.DlgDrl = RcdNbr.ToString();

                                // Otherwise the typed number goes into GlobalConstants.DlgDrl and
                                // the table's own form is opened.
                                FormManager.Frm_Shw_Tbl(TblNme);

                            }

                            // The new record number is read back from GlobalConstants.DlgTxt after
                            // the form is shown, and its description is read again. An empty
                            // description or a zero number still returns -1.
                            RcdNbr = MBString.Str_Num_Val(GlobalConstants.DlgTxt);

                            RcdDsc = Dbs_Red_Dsc(connection, TblNme, RcdNbr.ToString());

                            if (RcdDsc.Length == 0 || RcdNbr == 0)
                            {

                                functionReturnValue = -1;

                            }

                        }
                    }
                    break;
            }
            return functionReturnValue;
        }
        /// <summary>
        /// Finds the recnum of the srvinv row whose upper-cased OrdNum matches the given work
        /// order, or returns 0 when the order is empty or not found.
        /// </summary>
        public static decimal Dbs_Fnd_Wrk(Connection connection, string WrkOrd)
        {
            decimal functionReturnValue = 0;
            string[] aVals;

            string sQry = string.Empty;

            Dbs_Cbs_Err("Dbs_Fnd_Wrk");
            if (WrkOrd.Length != 0)
            {
                // The order is trimmed, cut to 20 characters and upper-cased before Str_Pad_Wrd
                // with width 20, so "  wo-12 " becomes "WO-12" before padding.
                string workOrder = (WrkOrd.Trim()).Substring(0, Math.Min(WrkOrd.Trim().Length, 20)).ToUpper();
                workOrder = MBString.Str_Pad_Wrd(workOrder, 20, false);

                // Quotes are doubled for the SQL literal, and Ucase$ on the stored value makes the
                // match ignore case on both sides.
                sQry = "Select recnum From srvinv Where Ucase$(OrdNum) = '" + workOrder.Replace("'", "''") + " '";

                aVals = new string[2];

                var rowData = MiddleMan_Extensions.ReadData(connection, sQry);

                var fieldData = rowData.GetFieldData();

                if (fieldData.Count > 0)
                {
                    // Only the first returned row is used; its recnum sits at index 1 and is
                    // converted with Str_Num_Val.
                    aVals = MBString.ConvertToStringArray(fieldData[0]);

                    functionReturnValue = MBString.Str_Num_Val(aVals[1]);

                }
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Copies the value of one column into another for every row of a table, on a connection it
        /// opens itself. All updates run in one transaction and are committed together only after
        /// every row has been written.
        /// </summary>
        public static void Dbs_Upd_Fld_To_Fld(string strTblNme, string strFldSrcNme, string strFldDstNme)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string Query = string.Empty;
                string fields = string.Empty;

                fields = strFldSrcNme.ToLower();
                // _idnum is selected after the source column, so a converted row has the source
                // value at index 1 and the id at index 2.
                fields += ",_idnum";

                //Pull the source field and the _idnum of every record in the table
                Query = "Select " + fields + " from " + strTblNme.ToLower();

                string[] temparry = new string[3];


                var rowData = MiddleMan_Extensions.ReadData(connection, Query);

                var fieldData = rowData.GetFieldData();


                // An empty table opens no transaction.
                if (fieldData.Count > 0)
                {
                    try
                    {

                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            //loop through all the records and copy the source value into the destination field
                            foreach (string aRecord in fieldData)
                            {

                                //Format the row into an array of values
                                temparry = MBString.ConvertToStringArray(aRecord);
                                Dictionary<string, string> whereRecNum = new Dictionary<string, string>();

                                whereRecNum.Add("_idnum", temparry[2]);

                                MiddleMan.IsUpdatedField(transaction, strTblNme, strFldDstNme.ToLower(), temparry[1], whereRecNum, false);
                            }
                            transaction.Commit();
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException ex)
                    {
                        // A SQL error ends the loop before Commit, is logged and shown to the
                        // user, and is not rethrown.
                        Sage.Diagnostics.Log.Exception(ex, "", "");
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when atchmt has at least one row for this table and owner record. The data
        /// field must be exactly 13 characters, a six-character table, a separator and a
        /// six-character field such as "abcdef.ghijkl". Any other length returns false without a
        /// query.
        /// </summary>
        private static bool Dbs_RecordHasAttachment(Connection connection, string dataField, decimal ownerRecord)
        {
            bool hasAtachment = false;
            string tableName = string.Empty;

            if (dataField.Length == 13)
            {
                tableName = dataField.Substring(0, 6);
                string strField = "atchmt.recnum";

                // The count query filters atchmt on the table name (quoted, with a trailing space)
                // and on the owner record number.
                string query = "Select " + strField + " from atchmt where atchmt.tblnme = '" + tableName + " ' and atchmt.tblrec = " + ownerRecord.ToString();

                int f = MiddleMan.Dbs_Qry_Cnt(connection, query);

                if (f > 0)
                {

                    hasAtachment = true;
                }
            }

            return hasAtachment;
        }

        /// <summary>
        /// Loads one bound control from the record's column values. It returns early unless the
        /// first six characters of the control's data field equal recordTable and exactly six
        /// characters follow position 7, so controls bound to other tables are left alone. e
        /// becomes -1 when the control lacks security, and is passed to Dbs_Set_Edt for every
        /// control except picture boxes.
        /// </summary>
        private static void DisplayField(Connection connection, System.Windows.Forms.Control currentControl, string recordTable, ref int GetJob, Form FormX, Dictionary<string, ColumnInfo> ci, decimal recordNumber)
        {
            string strImage = string.Empty;
            string strDsc = string.Empty;
            int i = 0;
            string sDlmVal = string.Empty;
            string sVal = string.Empty;
            string sValx = string.Empty;
            string strFldNme = string.Empty;
            string strTblNme = string.Empty;

            strFldNme = TypeResolver.GetControlDataField(currentControl);
            // Despite its name, strTblNme holds the field part: for "abcdef.ghijkl" it is
            // "ghijkl".
            strTblNme = strFldNme.Substring(Math.Min(strFldNme.Length, 7));

            if (strTblNme.Length != 6 || strFldNme.Substring(0, Math.Min(strFldNme.Length, 6)) != recordTable)
            {
                return;
            }

            MiddleMan.FldPrp FldInf = MiddleMan.Dbs_Get_Prp_New(strFldNme);

            // sValx is the raw value for the field, already blanked for numeric zeros unless the
            // field shows zeros.
            sValx = GetFieldValue(strTblNme, ci, FldInf);

            int e = 0;

            if (currentControl is VbxTextBox)
            {
                VbxTextBox mbTextBox = (VbxTextBox)currentControl;
                if (mbTextBox.HasChangeHistory)
                {
                    mbTextBox.HasChangeHistory = false;
                }

                // The first phsnum text box loads the record's jobnum into GlobalConstants.JobAct.
                // GetJob is reset by reference, so later controls in the same pass skip this read.
                if (strTblNme.ToUpper() == "PHSNUM" && GetJob == -1)
                {

                    GlobalConstants.JobAct = MiddleMan.GetField(connection, recordTable, "jobnum", recordNumber.ToString(), "recnum");
                    GetJob = 0;
                }
                // A numeric field with a related table shows "value - description", with the
                // related table taken from the first six characters of RelFld; value 12 with
                // description Main shows "12 - Main".
                if (FldInf.RelFld.Length != 0 && FldInf.FldTyp == "N" && sValx.Length != 0)
                {
                    sVal = sValx;

                    sDlmVal = FldInf.RelFld.Substring(0, Math.Min(FldInf.RelFld.Length, 6));

                    mbTextBox.Text = sVal + " - " + Dbs_Red_Dsc(connection, sDlmVal, sVal);

                }
                else if (mbTextBox.Multiline && mbTextBox.Visible)
                {
                    // Each '|' is replaced by GlobalConstants.CrtLnf. For "a|b", i is 2 and the
                    // text becomes "a" + CrtLnf + "b", and the loop repeats until no '|' is left.
                    i = sValx.IndexOf('|') + 1;

                    while (i > 0)
                    {
                        sValx = sValx.Substring(0, Math.Min(sValx.Length, i - 1)) + GlobalConstants.CrtLnf + sValx.Substring(i);
                        i = sValx.IndexOf('|') + 1;

                    }
                    mbTextBox.Text = sValx;
                }
                else
                {
                    // Other text boxes are read through their own DataField rather than the
                    // trimmed field name.
                    mbTextBox.Text = GetFieldValue(mbTextBox.DataField, ci, FldInf);

                    // The inactive flag is shown in bold red as "Inactive" when it is "1" and
                    // blank otherwise.
                    if (strTblNme == "inactv")
                    {
                        mbTextBox.Font = GlobalConstants.FormFontBold;
                        mbTextBox.ForeColor = System.Drawing.Color.Red;
                        if (mbTextBox.Text == "1")
                        {
                            mbTextBox.Text = "Inactive";
                        }
                        else
                        {
                            mbTextBox.Text = string.Empty;
                        }
                    }
                    else if (FldInf.FldTyp == "Y")
                    {
                        // Stored Y and N values are shown as Yes and No; any other text is left as
                        // read.
                        if (mbTextBox.Text == "Y")
                        {
                            mbTextBox.Text = "Yes";
                        }
                        if (mbTextBox.Text == "N")
                        {
                            mbTextBox.Text = "No";
                        }

                    }
                }

                // Notes fields switch the form's toolbar images to show whether text is present.
                // The toolbar is found by the field name mbToolBar1 and skipped if the form has
                // none.
                if (strTblNme == "ntetxt" || strTblNme == "altnte")
                {
                    MBToolBar tlService = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(FormX, "mbToolBar1");
                    if (tlService != null)
                    {

                        if (strTblNme == "ntetxt")
                        {
                            tlService.SetNotesImage(mbTextBox.Text.Length > 0);
                        }
                        if (strTblNme == "altnte")
                        {
                            tlService.SetAlertNotesImage(mbTextBox.Text.Length > 0);
                        }
                    }
                }
                // DataChanged is cleared after loading, so the value just shown is not flagged as
                // changed.
                mbTextBox.DataChanged = false;
                if (!mbTextBox.HasSecurity)
                {
                    e = -1;
                }
            }
            else if (currentControl is VbxComboBox)
            {
                VbxComboBox vbxComboBox = (VbxComboBox)currentControl;
                if (vbxComboBox.HasChangeHistory)
                {
                    vbxComboBox.HasChangeHistory = false;
                }

                // Index-valued lists take the stored number directly as SelectedIndex; other lists
                // are matched through Lst_Dft_Cmb.
                if (ListBoxManager.IsListByIndexValue(vbxComboBox.DataField))
                {
                    vbxComboBox.SelectedIndex = (int)MBString.Str_Num_Val(sValx);
                }
                else
                {

                    ListBoxManager.Lst_Dft_Cmb(1, vbxComboBox, sValx);
                }

                vbxComboBox.DataChanged = false;
                if (!vbxComboBox.HasSecurity)
                {
                    e = -1;
                }
            }
            else if (currentControl is VbxCheckBox)
            {
                VbxCheckBox vbxCheckBox = (VbxCheckBox)currentControl;
                if (vbxCheckBox.HasChangeHistory)
                {
                    vbxCheckBox.HasChangeHistory = false;
                }
                // Only "1" checks the box, and any other value, including empty, unchecks it.
                // Check boxes never set e, so they keep e = 0.
                if (sValx == "1")
                {
                    vbxCheckBox.CheckState = CheckState.Checked;
                }
                else
                {
                    vbxCheckBox.CheckState = CheckState.Unchecked;
                }
                vbxCheckBox.DataChanged = false;
            }
            else if (currentControl is VbxPictureBox)
            {
                VbxPictureBox vbxPictureBox = (VbxPictureBox)currentControl;
                FileIO.Fil_Lod_Img(vbxPictureBox, strImage, recordTable);
            }
            else if (currentControl is WpfTextBox)
            {
                WpfTextBox wpfTextbox = (WpfTextBox)currentControl;
                if (wpfTextbox.HasChangeHistory)
                {
                    wpfTextbox.HasChangeHistory = false;
                }

                // Same '|' to line-break conversion as for VbxTextBox.
                if (wpfTextbox.Multiline && wpfTextbox.Visible)
                {
                    i = sValx.IndexOf('|') + 1;
                    while (i > 0)
                    {
                        sValx = sValx.Substring(0, Math.Min(sValx.Length, i - 1)) + GlobalConstants.CrtLnf + sValx.Substring(i);
                        i = sValx.IndexOf('|') + 1;
                    }
                    wpfTextbox.Text = sValx;
                }
                else
                {
                    wpfTextbox.Text = GetFieldValue(wpfTextbox.DataField, ci, FldInf);
                }
                wpfTextbox.DataChanged = false;
                if (!wpfTextbox.HasSecurity)
                {
                    e = -1;
                }
            }

            // Picture boxes get no edit state.
            if (!(currentControl is VbxPictureBox))
            {
                Control control = currentControl;
                Dbs_Set_Edt(e, FldInf, ref control);
            }
        }

        /// <summary>
        /// Looks up the column by the six characters after the first dot of field; with no dot,
        /// IndexOf gives -1 and the first six characters are used. A missing column returns empty.
        /// A numeric value equal to zero is returned empty unless the field's Dsply0 setting is
        /// non-zero.
        /// </summary>
        private static string GetFieldValue(string field, Dictionary<string, ColumnInfo> columns, MiddleMan.FldPrp FldInf)
        {
            string dataValue = string.Empty;
            ColumnInfo colInfo;
            if (columns.TryGetValue(field.Substring(field.IndexOf(".") + 1, 6), out colInfo))
            {
                if (FldInf.FldTyp == "N" && (MBString.Str_Num_Val(colInfo.DataValue) == 0 && FldInf.Dsply0 == 0))
                {
                    dataValue = string.Empty;
                }
                else
                {
                    dataValue = colInfo.DataValue;
                }

            }

            return dataValue;
        }

        #region Employee Contact Phone List

        /// <summary>
        /// Get the list of phone number for contacts 
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="contactTable">table with the phone list</param>
        /// <param name="phoneList">formatted phone list</param>
        /// <param name="phoneListNumberOnly">phone list with only numbers</param>
        public static void GetPhoneLists(Connection connection, string contactTable, ref List<string> phoneList, ref List<string> phoneListNumberOnly)
        {
            //get the phone number only.
            string phoneData = string.Format("{0},{1}", "phnnum", "cllphn");
            // Reads phnnum and cllphn from every row of the contact table, with no filter.
            string phoneQuery = "SELECT " + phoneData + " FROM " + contactTable;

            string[] phoneColumn = new string[3];
            RowData rowDataPhone = MiddleMan_Extensions.ReadData(connection, phoneQuery);
            List<string> fieldDataPhone = rowDataPhone.GetFieldData();

            foreach (string row in fieldDataPhone)
            {
                phoneColumn = MBString.ConvertToStringArray(row);
                // Values shorter than seven characters are skipped. A kept value goes into
                // phoneList as read and into phoneListNumberOnly after FormatPhoneWithOnlyNumbers,
                // so both lists grow in step and share indices. The caller's lists are appended
                // to, not cleared.
                if (phoneColumn[1].Length >= 7)
                {
                    phoneList.Add(phoneColumn[1]);
                    string formattedPhone = MBString.FormatPhoneWithOnlyNumbers(phoneColumn[1]);
                    phoneListNumberOnly.Add(formattedPhone);
                }
                if (phoneColumn[2].Length >= 7)
                {
                    phoneList.Add(phoneColumn[2]);
                    string formattedCell = MBString.FormatPhoneWithOnlyNumbers(phoneColumn[2]);
                    phoneListNumberOnly.Add(formattedCell);
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns true as soon as any job the record points to is one the user may not access;
        /// users not subject to job-level security always get false. The header row is checked
        /// through its own job field, then every line row matching the record number.
        /// </summary>
        public static bool RecordContainsJobRelatedDataWithoutSecurityAccess(Connection connection, string headerTableName, string lineTableName, decimal recordNumber)
        {
            if (GlobalConstants.UserSubjectToJobLevelSecurity)
            {
                string fieldToLookup = string.Empty;
                decimal selectedJobRecNum = 0;

                if (headerTableName.Length > 0)
                {
                    //is the header table in the list of tables related to the job table (one in which we can use job-level security checks?)
                    if (JobSecurity.TablesRelatedToJob.Contains(headerTableName.ToLower()))
                    {
                        // Only tables listed in JobSecurity.TablesRelatedToJob are checked; for
                        // any other table fieldToLookup stays empty and the check is skipped.
                        fieldToLookup = JobSecurity.GetFieldRelatedToJob(headerTableName.ToLower());
                    }

                    //find the job rec num...
                    if (fieldToLookup.Length > 0)
                    {
                        // Reads the job reference from the header row with that recnum.
                        selectedJobRecNum = MBString.Str_Num_Val(MiddleMan.GetField(connection, headerTableName, fieldToLookup, recordNumber.ToString(), "recnum"));

                        //does the user not have access to the job this record points to?
                        if (!JobSecurity.HasAccessToJobRecord(selectedJobRecNum))
                        {
                            return true;
                        }
                    }
                }

                if (lineTableName.Length > 0)
                {
                    // Reset so a field found for the header table is not reused for the line
                    // table.
                    fieldToLookup = string.Empty;
                    //is the line table in the list of tables related to the job table (one in which we can use job-level security checks?)
                    if (JobSecurity.TablesRelatedToJob.Contains(lineTableName.ToLower()))
                    {
                        fieldToLookup = JobSecurity.GetFieldRelatedToJob(lineTableName.ToLower());
                    }

                    //find the job rec nums...
                    if (fieldToLookup.Length > 0)
                    {
                        // Line rows are selected by recnum equal to the record number, and every
                        // returned job is checked.
                        string fieldRange = fieldToLookup;

                        //Pulls all lines that are associated with the parent passed into the method
                        string query = "Select " + fieldRange + " from " + lineTableName + " Where recnum = " + recordNumber.ToString();

                        string[] temparry = new string[2];
                        bool ignoreCase = true;

                        var rowData = MiddleMan_Extensions.ReadData(connection, query, ignoreCase, false);
                        var fieldData = rowData.GetFieldData();

                        //loop through all the records and check the job of each
                        foreach (string aRecord in fieldData)
                        {
                            //Format the row into an array of values
                            temparry = MBString.ConvertToStringArray(aRecord);

                            //does the user not have access to the job this record points to?
                            selectedJobRecNum = MBString.Str_Num_Val(temparry[1]);
                            // One inaccessible job on any line is enough to return true.
                            if (!JobSecurity.HasAccessToJobRecord(selectedJobRecNum))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same header check as the job version, but for payroll security and employee references;
        /// only the header table is examined.
        /// </summary>
        public static bool RecordContainsEmployeeRelatedDataWithoutSecurityAccess(Connection connection, string headerTableName, string lineTableName, decimal recordNumber)
        {
            if (GlobalConstants.UserSubjectToPayrollSecurity)
            {
                string fieldToLookup = string.Empty;
                decimal selectedEmployeeRecNum = 0;

                if (headerTableName.Length > 0)
                {
                    //is the header table in the list of tables related to the employee table (one in which we can use payroll security checks?)
                    if (PayrollSecurity.PayrollTablesRelatedToEmployee.Contains(headerTableName.ToLower()))
                    {
                        fieldToLookup = PayrollSecurity.GetFieldRelatedToEmployee(headerTableName.ToLower());
                    }

                    //find the employee rec num...
                    if (fieldToLookup.Length > 0)
                    {
                        selectedEmployeeRecNum = MBString.Str_Num_Val(MiddleMan.GetField(connection, headerTableName, fieldToLookup, recordNumber.ToString(), "recnum"));

                        //does the user not have access to the employee this record points to?
                        if (!PayrollSecurity.HasAccessToEmployeeRecord(selectedEmployeeRecNum))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public static bool InvoiceAmountOverPO(NorveTor.SQL.Connection connection, decimal vendor, bool isTestingProgramAlert, decimal invoiceTotal, decimal poRecord, decimal poBalance, out string programAlertInfo, string jobText, string phaseText)
        {
            // Not editing a posted transaction, so no previously received amount is added back.
            return InvoiceAmountOverPO(connection, vendor, isTestingProgramAlert, invoiceTotal, poRecord, poBalance, out programAlertInfo, jobText, phaseText, 0, false);
        }

        public static bool InvoiceAmountOverPO(NorveTor.SQL.Connection connection, decimal vendor, bool isTestingProgramAlert, decimal invoiceTotal, decimal poRecord, decimal poBalance, out string programAlertInfo, string jobText, string phaseText, decimal adjustedReceivedToDate, bool isEditingPostedTran)
        {
            bool exceedsPOBalance = false;
            // Wraps the check in a transaction on the given connection and commits it after the
            // transaction-based overload returns.
            using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
            {
                exceedsPOBalance = InvoiceAmountOverPO(transaction, vendor, isTestingProgramAlert, invoiceTotal, poRecord, poBalance, out programAlertInfo, jobText, phaseText, adjustedReceivedToDate, isEditingPostedTran);
                transaction.Commit();
            }
            return exceedsPOBalance;
        }

        public static bool InvoiceAmountOverPO(NorveTor.SQL.Transaction transaction, decimal vendor, bool isTestingProgramAlert, decimal invoiceTotal, decimal poRecord, decimal poBalance, out string programAlertInfo, string jobText, string phaseText)
        {
            // Same defaults as the connection overload, using the caller's transaction.
            return InvoiceAmountOverPO(transaction, vendor, isTestingProgramAlert, invoiceTotal, poRecord, poBalance, out programAlertInfo, jobText, phaseText, 0, false);
        }

        /// <summary>
        /// Checks the invoice against the purchase order's remaining balance with the over-PO
        /// warning setting, as the invoice screens check subcontract lines. Returns true when the
        /// save must stop. programAlertInfo gets the alert record (PO record, job, phase, invoiced,
        /// remaining, variance, tolerance, over tolerance) when the invoice goes over and is saved
        /// anyway, or when only the program alert is being tested.
        /// </summary>
        public static bool InvoiceAmountOverPO(NorveTor.SQL.Transaction transaction, decimal vendor, bool isTestingProgramAlert, decimal invoiceTotal, decimal poRecord, decimal poBalance, out string programAlertInfo, string jobText, string phaseText, decimal adjustedReceivedToDate, bool isEditingPostedTran)
        {
            // Assigned first so every return path leaves the out value set; it stays empty unless
            // an alert record is produced.
            programAlertInfo = string.Empty;

            JobWarnings.WarningMessageType alertLevel = JobWarnings.WarningMessageType.None;
            JobWarnings.WarningToleranceType toleranceType = JobWarnings.WarningToleranceType.None;
            decimal tolerancePercent = 0;
            decimal toleranceAmount = 0;
            decimal maximumToleranceAmount = 0;
            JobWarnings.GetOverBudgetSetting(transaction, JobWarnings.TransactionType.PurchaseOrders, ref alertLevel, ref toleranceType, ref toleranceAmount, ref tolerancePercent, ref maximumToleranceAmount);
            // Only the WarnAndRespond and DontAllow settings lead to a check; any other level lets
            // the save go on.
            if (alertLevel != JobWarnings.WarningMessageType.WarnAndRespond && alertLevel != JobWarnings.WarningMessageType.DontAllow)
            {
                return false;
            }

            // When a posted invoice is edited, what it took from the PO before is given back.
            decimal remaining = poBalance + (isEditingPostedTran ? adjustedReceivedToDate : 0);
            // Example: a balance of 1000, 200 received earlier on a posted invoice being edited,
            // and an invoice of 1300 give remaining 1200, refreshVariance -100 and variance 100. A
            // variance of zero or more means the invoice fits.
            decimal refreshVariance = remaining - invoiceTotal;
            if (refreshVariance >= 0)
            {
                return false;
            }
            decimal variance = Math.Abs(refreshVariance);

            // Percentage tolerance is taken from the purchase order's total.
            string poData = MiddleMan.GetField(transaction, "pchord", "pchttl", poRecord.ToString(), "recnum");
            // The first tab-separated value of the PO's pchttl is taken as its total, so 5 percent
            // of 4000 gives 200.00, rounded to two places.
            decimal percentOfPO = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((tolerancePercent / 100) * MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref poData, "\t")), 2);
            decimal toleranceAllowed = 0.00M;
            bool isOver = false;
            switch (toleranceType)
            {
                // NoTolerance counts any overrun; toleranceAllowed stays 0.
                case JobWarnings.WarningToleranceType.NoTolerance:
                    isOver = true;
                    break;
                case JobWarnings.WarningToleranceType.Fixed:
                    toleranceAllowed = toleranceAmount;
                    isOver = variance > toleranceAmount;
                    break;
                case JobWarnings.WarningToleranceType.Percentage:
                    toleranceAllowed = percentOfPO;
                    isOver = variance > percentOfPO;
                    break;
                case JobWarnings.WarningToleranceType.FixedOrPercentage:
                    // The smaller of the percentage and the maximum amount is allowed: a
                    // percentage of 200 and a maximum of 150 give 150, so a variance of 100 is not
                    // over.
                    toleranceAllowed = percentOfPO < maximumToleranceAmount ? percentOfPO : maximumToleranceAmount;
                    isOver = variance > toleranceAllowed;
                    break;
                // Any other tolerance type leaves isOver false, so the save goes on.
                default:
                    break;
            }
            if (!isOver)
            {
                return false;
            }

            // A blank phase is reported as "0 - None".
            string poPhase = phaseText.Length > 0 ? phaseText : "0 - None";
            // Eight tab-separated values: PO record, job and phase numbers, invoiced amount,
            // remaining, variance, allowed tolerance and the amount over it.
            string alertInfo = poRecord.ToString() + "\t" + MBString.Str_Num_Val(jobText).ToString() + "\t" + MBString.Str_Num_Val(poPhase).ToString() + "\t";
            alertInfo = alertInfo + invoiceTotal.ToString() + "\t" + remaining.ToString() + "\t" + variance.ToString() + "\t" + toleranceAllowed.ToString() + "\t" + (variance - toleranceAllowed).ToString();
            // In testing mode the alert record is returned with no message, and the save is not
            // stopped.
            if (isTestingProgramAlert)
            {
                programAlertInfo = alertInfo;
                return false;
            }

            string messageText = "The invoiced amount exceeds the remaining balance on the purchase order plus the tolerance amount.";
            messageText = messageText + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
            messageText = messageText + "Purchase Order Record:  " + poRecord.ToString() + GlobalConstants.CrtLnf;
            messageText = messageText + "Job:  " + jobText + GlobalConstants.CrtLnf;
            messageText = messageText + "Phase:  " + poPhase + GlobalConstants.CrtLnf;
            messageText = messageText + "Invoiced Amount:  " + MBString.Str_Fmt_Cur(invoiceTotal) + GlobalConstants.CrtLnf;
            messageText = messageText + "PO Remaining:  " + MBString.Str_Fmt_Cur(remaining) + GlobalConstants.CrtLnf;
            messageText = messageText + "Variance:  " + MBString.Str_Fmt_Cur(variance) + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
            messageText = messageText + "Tolerance Amount:  " + MBString.Str_Fmt_Cur(toleranceAllowed) + GlobalConstants.CrtLnf;
            messageText = messageText + "Over Tolerance:  " + MBString.Str_Fmt_Cur(variance - toleranceAllowed) + GlobalConstants.CrtLnf;
            // DontAllow always stops the save after showing the details.
            if (alertLevel == JobWarnings.WarningMessageType.DontAllow)
            {
                MBMessageBox.mbMsgBox("Unable to save. " + messageText);
                return true;
            }
            // No is the default answer; 6 is Yes, which saves the invoice over the PO.
            if (MBMessageBox.mbMsgBox("Warning: " + messageText + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to save anyway?",
                MBMessageBox.mbYesNo + MBMessageBox.mbExclamation + MBMessageBox.mbDefaultButton2) == MBMessageBox.mbYes)
            {
                // Saving anyway hands back the alert record; answering No stops the save.
                programAlertInfo = alertInfo;
                return false;
            }
            return true;
        }
    }
}
