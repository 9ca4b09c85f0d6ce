/*
 * Static helpers shared by the builder's WinForms forms: they decide whether fields are required
 * or shown, find open forms, line up the visible Btn_View buttons, check that a typed value is
 * unique in its table, and fill in default values. Uniqueness checks build SQL from the
 * "table.field" key, where the first six characters name the table and the last six the field.
 * They run it through the DatabaseConnection singleton and treat any returned row as a conflict.
 * Frm_Set_Prp passes data to the FieldProperties dialog through GlobalConstants.DlgTxt, DlgEdt,
 * DlgRtn and GrdLck, calls Frm_Shw_Frm, then clears the field-library cache and re-reads the
 * field's properties. It then reapplies defaults, labels, tab stops and the status-bar prompt.
 * Frm_Set_Mnu uses the same DlgTxt hand-off to show the dialog for menu-level security.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.Managers;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Localization;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.BpmUtilities;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.MultiWindow;
using ZalriRix.MasterBuilder.MBUtilities;
using ZalriRix.MasterBuilder.Ole;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.SMBDevComponents;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.UIManagement
{
    internal partial class FormManager
    {
        /// <summary>
        /// A field counts as required only when GateKeeper reports its uppercased "table.field" key
        /// as available and either the system flag FldReq or the user flag UsrReq equals 1. A field
        /// that is not available is never required.
        /// </summary>
        public static bool Frm_Chk_Rqd(MiddleMan.FldPrp FldInf, string tableDotField)
        {
            if (!GateKeeper.IsTableDotFieldAvailable(tableDotField.ToUpper()))
                return false;

            return FldInf.FldReq == 1 || FldInf.UsrReq == 1;
        }

        /// <summary>
        /// Forms are matched by caption, not by reference. If two open forms share the active
        /// form's Text, the one that comes first in OpenForms is returned. The result is null when
        /// no form is active.
        /// </summary>
        public static System.Windows.Forms.Form Frm_Get_Active_Form()
        {
            System.Windows.Forms.Form result = null;

            foreach (System.Windows.Forms.Form aForm in System.Windows.Forms.Application.OpenForms)
            {
                if (System.Windows.Forms.Form.ActiveForm != null && aForm.Text == System.Windows.Forms.Form.ActiveForm.Text)
                {
                    result = aForm;
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Hides the button when GateKeeper refuses object type 4 for this button name on this
        /// form. The button's visibility is left as it is otherwise.
        /// </summary>
        private static void Frm_Lod_Btn(System.Windows.Forms.Button ButtonX, System.Windows.Forms.Form FormX)
        {
            int intIdx = 0;
            intIdx = ControlArrays.GetControlIndex(ButtonX);
            if (!GateKeeper.GK_Lod_Obj(4, ButtonX.Name, -1, FormX.Name))
                ButtonX.Visible = false;
        }

        /// <summary>
        /// Finds the form's Btn_View control array by reflection and exits if the form has none. It
        /// then keeps the non-null, visible buttons, sorts them by their current Left and packs
        /// them into a row. Their left-to-right order is kept, and the gaps left by hidden buttons
        /// are closed.
        /// </summary>
        public static void Frm_Set_BtnView_Locations(System.Windows.Forms.Form FormX)
        {

            System.Windows.Forms.Button[] btnHolder = TypeResolver.GetReflectedFieldFromForm<System.Windows.Forms.Button[]>(FormX, "Btn_View");

            if (btnHolder == null) return;

            // Null entries must go first, because the visibility predicate in the next step reads
            // b.Visible and would throw on a null slot.
            System.Windows.Forms.Button[] ButtonsExisting = Array.FindAll(btnHolder, ButtonExistsInArray);
            System.Windows.Forms.Button[] ButtonsToMove = Array.FindAll(ButtonsExisting, ButtonsIsVisible);

            // With no visible button there is nothing to position, and ButtonsToMove[0] below
            // would throw.
            if (ButtonsToMove.Length == 0) return;

            // Bubble Sort Movement
            int sortIndex = 1;

            // Gnome sort on Left. When a pair is out of order it is swapped and the index steps
            // back, but never below 1; otherwise the index advances until it reaches Length.
            // Example with Lefts 50, 10, 30: a swap gives 10, 50, 30; the index moves to 2; a swap
            // gives 10, 30, 50; the index steps back to 1, then climbs to 3 and the loop ends.
            while (sortIndex < ButtonsToMove.GetUpperBound(0) + 1)
            {

                if (ButtonsToMove[sortIndex].Left < ButtonsToMove[sortIndex - 1].Left)
                {
                    System.Windows.Forms.Button Hold = ButtonsToMove[sortIndex];
                    ButtonsToMove[sortIndex] = ButtonsToMove[sortIndex - 1];
                    ButtonsToMove[sortIndex - 1] = Hold;

                    if (sortIndex > 1)
                        sortIndex -= 1;
                }
                else
                {
                    sortIndex += 1;
                }
            }

            // The first button is pinned at x = 3, and each following button starts 4 × dpiFactor
            // pixels after the previous one's right edge. Example with dpiFactor 1 and widths of
            // 75: the buttons land at 3, 82 and 161.
            ButtonsToMove[0].Left = 3;

            // Button placement
            for (int x = 1; x <= ButtonsToMove.GetUpperBound(0); x++)
                ButtonsToMove[x].Left = ButtonsToMove[x - 1].Left + ButtonsToMove[x - 1].Width + (int)(4 * GlobalConstants.dpiFactor);

        }

        private static bool ButtonExistsInArray(System.Windows.Forms.Button b)
        {
            if (b == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only ever called on entries that already passed ButtonExistsInArray, so b is not null
        /// here.
        /// </summary>
        private static bool ButtonsIsVisible(System.Windows.Forms.Button b)
        {
            if (b.Visible)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares Name, not Text, ignoring case through ToLower on both sides. A null formName
        /// throws.
        /// </summary>
        public static bool Frm_Is_Opn(string formName)
        {
            foreach (System.Windows.Forms.Form aForm in System.Windows.Forms.Application.OpenForms)
            {
                if (aForm.Name.ToLower() == formName.ToLower())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal. A null value is
        /// returned as null.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Same check with messages shown. A duplicate makes a message box appear and the method
        /// return false.
        /// </summary>
        public static bool Frm_Vld_Unq(string TxtStr, MiddleMan.FldPrp FldInf, string FldNme, decimal RcdNbr, decimal VndNum, decimal editedRecordToVoid)
        {
            return Frm_Vld_Unq(TxtStr, FldInf, FldNme, RcdNbr, VndNum, editedRecordToVoid, false);
        }

        /// <summary>
        /// Returns true when no other row holds the value and false on a duplicate. Internally,
        /// result means "duplicate found" and is negated at the end. Rows whose RecNum equals
        /// RcdNbr or editedRecordToVoid are left out, so the record being edited never conflicts
        /// with itself. When skipMessaging is false, the first conflicting row's second column is
        /// shown in "Unable to save. Matching &lt;label&gt; on record &lt;value&gt;".
        /// </summary>
        public static bool Frm_Vld_Unq(string TxtStr, MiddleMan.FldPrp FldInf, string FldNme, decimal RcdNbr, decimal VndNum, decimal editedRecordToVoid, bool skipMessaging)
        {
            bool result = false;

            int numNbr = 0;
            string timInv = String.Empty;

            string fldLbl = String.Empty;
            string strSql = String.Empty;
            string recStr = String.Empty;

            int lenFld = 0;

            string tableName = String.Empty;
            string fieldName = String.Empty;

            // For "acrinv.invnum" this gives tableName "acrinv" and fieldName "invnum". A key
            // shorter than six characters is used whole for both.
            tableName = FldNme.Substring( 0, Math.Min( FldNme.Length, 6 ) ).ToLower();
            fieldName = FldNme.Substring(FldNme.Length - Math.Min(FldNme.Length, 6)).ToLower();

            string parentIDNUM = String.Empty;

            // The acrinv family, the srvinv/pchord/subcon family and the acpinv family each get
            // their own SQL. Any other table takes the generic default branch.
            switch (tableName)
            {
                case "acrinv":
                case "acri_u":
                    lenFld = FldInf.FldLen;

                    // The value is padded to the field library's length with Str_Pad_Wrd before it
                    // goes into the comparison literal.
                    recStr = TxtStr.ToString().Str_Pad_Wrd(lenFld);

                    // A _u table is queried joined to its parent, so the full FldNme (table.field)
                    // is needed in Ucase$. The base-table query uses the bare fieldName.
                    if (tableName == "acri_u")
                    {
                        // The where clause needs arcinv because of the self join, otherwise multiple rows will cause matching error on record
                        strSql = "Select acri_u._idnum From acri_u,acrinv,acri_u inner join acrinv on acri_u._idnum = acrinv._idnum Where acrinv.status <> 5 And acrinv.recnum <> " + RcdNbr + " And acrinv.recnum <> " + editedRecordToVoid + " And Ucase$(" + FldNme + ") = '" + EscapeSqlText(recStr) + " '";
                    }
                    else
                    {
                        strSql = "Select recnum From acrinv Where Status <> 5 And RecNum <> " + RcdNbr + " And RecNum <> " + editedRecordToVoid + " And Ucase$(" + fieldName + ") = '" + EscapeSqlText(recStr) + " '";
                    }

                    string[] tmpArr = new string[2];

                    // Any returned row means another record already uses the value.
                    RowData rowData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, strSql, true);

                    List<string> rowDatafields = rowData.GetFieldData();

                    if (rowDatafields.Count > 0)
                    {
                        result = true;

                        fldLbl = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc);

                        // Only the first row is parsed; the loop exists just to take one element
                        // from the list.
                        foreach (String bob in rowDatafields)
                        {
                            tmpArr = MBString.ConvertToStringArray(bob);
                            break;
                        }
                        if (!skipMessaging)
                        {
                            MBMessageBox.mbMsgBox("Unable to save. Matching " + fldLbl + " on record " + tmpArr[0 + 1]);
                        }
                    }

                    // Special Case for Invoice - Make sure this number isn't in use over in Timesheets
                    if ((tableName == "acrinv") && (fieldName == "invnum") && !result)
                    {
                        // Runs only for acrinv.invnum and only when no acrinv duplicate was found.
                        // It asks GetField for timmat's recnum keyed on invnum equal to the padded
                        // value, and a non-empty answer blocks the save with its own message.
                        using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            timInv = MiddleMan.GetField(conn, "timmat", "recnum", recStr, "invnum");
                        }

                        if (timInv.Length > 0)
                        {
                            if (!skipMessaging)
                            {
                                MBMessageBox.mbMsgBox("Unable to save. There is a pending T&M invoice record with this invoice#.");
                            }
                            result = true;
                        }
                    }
                    break;

                case "srvinv":
                case "srvi_u":
                case "pcho_u":
                case "subc_u":
                case "pchord":
                case "subcon":
                    lenFld = FldInf.FldLen;

                    recStr = TxtStr.ToString().Str_Pad_Wrd(lenFld);

                    string parentTable;

                    // The parent table for srvi_u, pcho_u and subc_u comes from
                    // GetUDFParentTableName and is used in the join and in the status and recnum
                    // filters.
                    if (tableName == "srvi_u" || tableName == "pcho_u" || tableName == "subc_u")
                    {
                        //Obtains the name of the parent table (srvinv, pchord, or subcon)
                        parentTable = MiddleMan.GetUDFParentTableName(tableName);
                        // The where clause needs the parentTable because of the self join, otherwise multiple rows will cause matching error on record
                        strSql = "Select " + tableName + "._idnum From " + tableName + "," + parentTable + "," + tableName + " inner join " + parentTable + " on " + tableName + "._idnum  = " + parentTable + "._idnum Where " + parentTable + ".status <> 5 " +
                            "And " + parentTable + ".recnum <> " + RcdNbr + " And " + parentTable + ".recnum <> " + editedRecordToVoid + " And Ucase$(" + FldNme + ") = '" + EscapeSqlText(recStr) + " '";
                    }
                    else
                    {
                        strSql = "Select recnum From " + tableName + " Where Status <> 5 And RecNum <> " + RcdNbr + " And RecNum <> " + editedRecordToVoid + " And Ucase$(" + fieldName + ") = '" + EscapeSqlText(recStr) + " '";
                    }

                    // tmpArr was declared in the acrinv section. Switch-section declarations are
                    // in scope across the whole switch but are only assigned along their own path,
                    // so it must be assigned again here before use.
                    tmpArr = new string[2];

                    var newRowData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, strSql, true);

                    List<string> newRowDatafields = newRowData.GetFieldData();

                    if (newRowDatafields.Count > 0)
                    {
                        result = true;

                        fldLbl = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc);

                        foreach (String bob in newRowDatafields)
                        {
                            tmpArr = MBString.ConvertToStringArray(bob);
                            break;
                        }
                        if (!skipMessaging)
                        {
                            MBMessageBox.mbMsgBox("Unable to save. Matching " + fldLbl + " on record " + tmpArr[0 + 1]);
                        }
                    }
                    break;

                case "acpinv":
                case "acpi_u":

                    using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // Reads actpay's dupchk value for the vendor (VndNum matched against
                        // recnum), converted through Str_Num_Val and then cast to int.
                        numNbr = (int)MBString.Str_Num_Val(MiddleMan.GetField(conn, "actpay", "dupchk", VndNum.ToString(), "recnum"));
                    }

                    // When dupchk is 1, invoice numbers for that vendor are exempt and the value
                    // is accepted without any query. Other fields are still checked.
                    if (numNbr == 1 && fieldName.ToLower().Trim() == "invnum")
                        return true;

                    lenFld = FldInf.FldLen;

                    recStr = TxtStr.ToString().Str_Pad_Wrd(lenFld);

                    if (tableName == "acpi_u")
                    {
                        // The where clause needs acpinv because of the self join, otherwise multiple rows will cause matching error on record
                        strSql = "Select acpi_u._idnum From acpi_u,acpinv,acpi_u inner join acpinv on acpi_u._idnum = acpinv._idnum Where acpinv.vndnum = " + VndNum + " And " +

                                "acpinv.recnum <> " + RcdNbr + " And acpinv.recnum <> " + editedRecordToVoid + " And acpinv.status <> 5 And Ucase$(" + FldNme + ") = '" +

                                EscapeSqlText(recStr) + " '";
                    }
                    else
                    {
                        // Scoped to VndNum, so the same value under a different vendor does not
                        // conflict.
                        strSql = "Select recnum From acpinv Where VndNum = " + VndNum + " And RecNum <> " + RcdNbr + " And RecNum <> " + editedRecordToVoid + " And Status <> 5 And Ucase$(" +

                                fieldName + ") = '" + EscapeSqlText(recStr) + " '";
                    }

                    tmpArr = new string[2];

                    var acpRowData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, strSql, true);

                    List<string> acpRowDatafields = acpRowData.GetFieldData();

                    if (acpRowDatafields.Count > 0)
                    {

                        result = true;

                        fldLbl = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc);

                        foreach (String bob in acpRowDatafields)
                        {
                            tmpArr = MBString.ConvertToStringArray(bob);
                            break;
                        }
                        if (!skipMessaging)
                        {
                            MBMessageBox.mbMsgBox("Unable to save. Matching " + fldLbl + " on record " + tmpArr[0 + 1]);
                        }
                    }

                    break;

                // Any other table. For a custom-field table the parent's _idnum for RcdNbr is
                // looked up first, because custom rows are keyed by _idnum rather than recnum.
                default:
                    using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        bool isUDFTableName = MiddleMan.IsUDFTableName(tableName);

                        if (isUDFTableName)
                        {
                            var parentTableName = MiddleMan.GetUDFParentTableName(tableName);
                            parentIDNUM = MiddleMan.GetField(conn, parentTableName, "_idnum", RcdNbr.ToString(), "recnum");
                        }

                        using (Transaction transaction = conn.BeginTransaction())
                        {
                            // The check runs only if the table has a recnum column or, for a
                            // custom-field table, the parent _idnum was found. Otherwise result
                            // stays false and the value is accepted.
                            if (MiddleMan.FieldExists(tableName, "recnum") || (isUDFTableName && parentIDNUM.Length > 0))
                            {
                                //Fetch the field length from fieldlibrary to avoid truncation for Databas eobject fields
                                lenFld = FldInf.FldLen;
                                string encryptedFieldFilter = String.Empty;
                                Dictionary<string, ColumnInfo> columnsInfo = DataDefs.GetColumnsInfo(tableName, false);
                                ColumnInfo colInfo;
                                var hasEncryptedField = false;

                                // For an encrypted column and input shorter than 24 characters,
                                // the padded value is encrypted with omEncryptEx and compared for
                                // an exact match, without Ucase$. Longer input, or a column
                                // missing from the metadata, falls through to the plain uppercase
                                // comparison.
                                if (columnsInfo.TryGetValue(fieldName.ToLower(), out colInfo) && colInfo.IsEncryptedColumn)
                                {
                                    if (TxtStr.Length < 24)
                                    {
                                        recStr = TxtStr.ToString().Str_Pad_Wrd(lenFld);
                                        recStr = recStr.omEncryptEx();
                                        encryptedFieldFilter = " And " + fieldName + " = '" + EscapeSqlText(recStr) + " '";
                                        hasEncryptedField = true;
                                    }
                                }

                                if (!hasEncryptedField)
                                {
                                    recStr = TxtStr.ToString().Str_Pad_Wrd(lenFld);
                                    encryptedFieldFilter = " And Ucase$(" + fieldName + ") = '" + EscapeSqlText(recStr) + " '";
                                }

                                // Custom-field rows exclude the parent's _idnum. Ordinary tables
                                // exclude only RcdNbr; editedRecordToVoid and status are not
                                // filtered in this branch.
                                if (isUDFTableName)
                                    strSql = "Select _idnum From " + tableName + " Where _idnum <> '" + parentIDNUM + " '" + encryptedFieldFilter;
                                else
                                    strSql = "Select recnum From " + tableName + " Where RecNum <> " + RcdNbr + encryptedFieldFilter;

                                tmpArr = new string[2];

                                // The read happens inside the transaction, which is committed
                                // before the rows are examined.
                                var naRowData = MiddleMan.ReadData(transaction, strSql, true);

                                transaction.Commit();

                                List<string> naRowDatafields = naRowData.GetFieldData();

                                if (naRowDatafields.Count > 0)
                                {
                                    result = true;

                                    fldLbl = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc);

                                    // For ordinary tables the first row is used as is. For
                                    // custom-field tables, element 1 holds an _idnum, so it is
                                    // replaced with the parent row's recnum and the message can
                                    // show a record number.
                                    foreach (String bob in naRowDatafields)
                                    {
                                        tmpArr = MBString.ConvertToStringArray(bob);
                                        if (!isUDFTableName)
                                            break;

                                        //match on parentIDNUM instead of _idnum, but NEVER edit row[1] for programs that aren't using custom fields
                                        var udfTableName = MiddleMan.GetUDFParentTableName(tableName);
                                        tmpArr[1] = MiddleMan.GetField(conn, udfTableName, "recnum", tmpArr[1], "_idnum");
                                        break;
                                    }
                                    if (!skipMessaging)
                                    {
                                        MBMessageBox.mbMsgBox("Unable to save. Matching " + fldLbl + " on record " + tmpArr[0 + 1]);
                                    }
                                }
                            }
                            // This break leaves the switch from inside both using blocks, so the
                            // transaction and connection are disposed on the way out.
                            break;
                        }
                    }
            }
            // Turns "duplicate found" into the caller's "value is valid".
            return !result;
        }

        /// <summary>
        /// Fills the box only when it is empty and its BackColor is SystemColors.Window. Boxes
        /// painted in the form's back colour, which Frm_Set_Prp treats as read-only, are left
        /// empty.
        /// </summary>
        public static void Frm_Dft_Txt(VbxTextBox TextX, string DftStr)
        {
            // This is used when records are added and the default section fields have nothing in them as
            // if they were coming from existing records where a default was lost
            if (TextX.Text.Length == 0 && TextX.BackColor == SystemColors.Window)
            {
                // SelectionLength is set to the default's length, so the inserted text is
                // selected.
                TextX.Text = DftStr;
                TextX.SelectionLength = DftStr.Length;
            }
        }

        /// <summary>
        /// Supervisors see everything. For other users, a control whose data field appears in
        /// GlobalConstants.ScrLst is disabled and blanked. ScrLst is searched with IndexOf, so a
        /// substring match is enough.
        /// </summary>
        public static void Frm_Grp_Fld(System.Windows.Forms.Control TextX)
        {
            // Hide fields based on group
            // Text fields are disabled and their colors hidden

            // Don't even bother checking anything if the user is a Supervisor
            if (Security.IsCurrentUserSupervisor) return;

            // Get the datafield
            string dataField = TypeResolver.GetControlDataField(TextX);

            if (dataField.Length > 0 && GlobalConstants.ScrLst.IndexOf(dataField.ToLower()) >= 0)
            {
                TextX.Enabled = false;

                // A VbxTextBox is masked with space characters and given the form's back colour. A
                // WpfTextBox gets the form's back colour for both text and background, so its text
                // is invisible. Other control types are only disabled.
                if (TextX is VbxTextBox)
                {
                    ((VbxTextBox)TextX).PasswordChar = ' ';
                    ((VbxTextBox)TextX).BackColor = TextX.FindForm().BackColor;
                }
                else if (TextX is WpfTextBox)
                {
                    ((WpfTextBox)TextX).ForeColor = TextX.FindForm().BackColor;
                    ((WpfTextBox)TextX).BackColor = TextX.FindForm().BackColor;
                }
            }
        }

        /// <summary>
        /// Walks the comma-separated FldLst one entry at a time; each entry maps to the next grid
        /// column, starting at column 1. A column is hidden by setting its width to 0. FldLst is a
        /// by-value string parameter, so consuming it through ref does not change the caller's
        /// string.
        /// </summary>
        public static void Frm_Grd_Scr(MBGrid GridX, MiddleMan.FldPrp FldInf, string FldLst)
        {

            string curStr = String.Empty;
            int Col = 0;

            while (FldLst.Length > 0)
            {
                // Str_Nxt_Str removes the first entry from FldLst and returns it, which is what
                // lets the while loop end. Example: "acrinv.invnum,acrinv._idnum" yields invnum
                // for column 1 and _idnum for column 2.
                curStr = MBString.Str_Nxt_Str(1, ref FldLst, "" + ",");
                Col = Col + 1;

                // _idnum key columns are hidden unless gblnQAShowHiddenColumns is set.
                if (curStr.ToLower().EndsWith( "_idnum"))
                {

                    // Hide column if it is a "_idnum" column unless hidden columns are shown for QA
                    if (!GlobalConstants.gblnQAShowHiddenColumns) GridX.set_ColWidth(Col, 0);

                }
                else
                {

                    // Get the field properties information
                    MiddleMan.Dbs_Get_Prp_New(ref curStr, ref FldInf);

                    // Asks GateKeeper about the column, using the last six characters as the field
                    // and the first six as the table, of curStr as Dbs_Get_Prp_New left it. A
                    // refusal hides the column.
                    if (!(GateKeeper.GK_Lod_Obj((short)ObjectType.ObjectColumn, curStr.Substring(curStr.Length - Math.Min(curStr.Length, 6)), 0, curStr.Substring(0, Math.Min(curStr.Length, 6)))))
                    {
                        GridX.set_ColWidth(Col, 0);
                    }

                    // Non-supervisors also lose any column whose key appears in ScrLst, using the
                    // same case-insensitive substring test as Frm_Grp_Fld.
                    if (!Security.IsCurrentUserSupervisor && GlobalConstants.ScrLst.ToLower().IndexOf(curStr.ToLower()) >= 0)
                    {
                        GridX.set_ColWidth(Col, 0);
                    }
                }

            }
        }

        /// <summary>
        /// Each test below is independent and keyed on the end of DataField, so one field could
        /// match several, and the later assignment wins.
        /// </summary>
        private static void Frm_Pst_Dft(VbxTextBox TextX)
        {
            // Post defalutting for Source Number, Posting Date, Entry and User

            int srcNbr = 0; // Int32

            if (TextX.DataField.EndsWith("entdte")) TextX.Text = MBDate.CurDte();
            // usrnme fields get the current user unless the table is remids.
            if (TextX.DataField.EndsWith("usrnme") && !TextX.DataField.StartsWith("remids")) TextX.Text = GlobalConstants.CurUsr;

            // The posting period, year and month-year come from the form's toolbar, found by
            // reflection as mbToolBar1. If the form has no such toolbar, the text is left
            // unchanged.
            if (TextX.DataField.EndsWith("actprd") || TextX.DataField.EndsWith("actper"))
            {
                MBToolBar toolBar = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(TextX.FindForm(), "mbToolBar1");
                if (toolBar != null)
                {
                    TextX.Text = toolBar.GetPostingPeriodFromButton();
                }
            }

            if (TextX.DataField.EndsWith("postyr"))
            {
                MBToolBar toolBar = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(TextX.FindForm(), "mbToolBar1");
                if (toolBar != null)
                {
                    TextX.Text = toolBar.GetPostingYearFromButton();
                }
            }

            // Only the exact key mscfld.postpr uses the month-and-year value. That value needs an
            // open connection.
            if (TextX.DataField == "mscfld.postpr")
            {
                MBToolBar toolBar = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(TextX.FindForm(), "mbToolBar1");
                if (toolBar != null)
                {
                    using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        TextX.Text = toolBar.GetPostingMonthAndYearFromButton(conn);
                    }
                }
            }

            if (TextX.DataField.EndsWith("srcnum"))
            {
                // srcNbr is never changed from 0, so source-number fields get "0".
                TextX.Text = srcNbr.ToString();
            }
        }

        /// <summary>
        /// Without the extra flags, the control is treated as a normal field. Whether the record
        /// already exists is worked out by Frm_Ext_Rcd.
        /// </summary>
        public static void Frm_Set_Prp(System.Windows.Forms.Control TextX)
        {
            Frm_Set_Prp(TextX, false, false, false);
        }

        /// <summary>
        /// The sequence is: collect the field key into DlgTxt and set DlgEdt by control type, then
        /// show the properties dialog. After it, clear DlgRtn and the table's field-library cache
        /// and re-read the properties, so the steps that follow use the values the dialog may have
        /// changed. The re-read depends on the cache being cleared first.
        /// </summary>
        public static void Frm_Set_Prp(System.Windows.Forms.Control TextX, bool isCustomField, bool parentRecordExists, bool isDataControl)
        {
            // The is on which routine is called when a field gets focus

            int rowIndex = 0;
            int xofRowIndex = 0;
            int bgnSizSym = 0;
            string fldLbl = String.Empty;
            int Col = 0;
            string GrdStr = String.Empty;
            string SrtSty = String.Empty;
            MiddleMan.FldPrp FldInf = new MiddleMan.FldPrp();
            var blnExtRec = false; // Boolean
            string curFld = String.Empty;

            // The routine must exit if the parent form is minimized, inorder to
            // avoid the minimized screen offsetting its location by 50 pixels.

            if (TextX.FindForm() != null && TextX.FindForm().WindowState == System.Windows.Forms.FormWindowState.Minimized)
                return;

            // The early return above skips all of this for a minimized form.
            if (TextX is MBGrid)
            {
                //Get grid properties
                MBGrid gridX = (MBGrid)TextX;
                if (gridX != null)
                {
                    // A grid's Tag holds its comma-separated field keys. The entry at the current
                    // Col becomes the key. When the selection spans rows (Row != RowSel), Col = -1
                    // marks that all rows must be recoloured later. A null Tag throws here.
                    SrtSty = gridX.Tag.ToString();
                    GrdStr = MBString.Str_Nxt_Str(gridX.Col, ref SrtSty, "" + ",");
                    GlobalConstants.DlgTxt = GrdStr;
                    if (gridX.Row != gridX.RowSel)
                        Col = -1;
                    GlobalConstants.GrdLck = 0;
                }
            }
            else
            {
                //Get control properties
                curFld = TypeResolver.GetControlDataField(TextX);

                // Get the field properties information
                MiddleMan.Dbs_Get_Prp_New(ref curFld, ref FldInf);
                fldLbl = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc);

                GrdStr = curFld;
                GlobalConstants.DlgTxt = curFld;
                GlobalConstants.GrdLck = -1;

                // An "ND" tag, compared in upper case, sets GlobalConstants.NDFld to -1.
                if (TextX.Tag.ToString().ToUpper() == "ND")
                {
                    GlobalConstants.NDFld = -1;
                }
            }

            //test for a valid field
            if (GlobalConstants.DlgTxt.Length != 13)
            {
                // Only a 13-character key, six for the table, a dot and six for the field as in
                // "acrinv.invnum", is accepted. Anything else clears DlgTxt and returns before the
                // dialog is shown.
                GlobalConstants.DlgTxt = "";
                return;
            }

            //Convert DlgTxt to our string
            curFld = GlobalConstants.DlgTxt;

            //Combo properties
            if (TextX is VbxComboBox)
            {
                // DlgEdt tells the dialog the control type: -1 for a combo, 1 for a checkbox, 0
                // for anything else, which also hands over the current text in DlgRtn. The combo's
                // items are appended to the dialog's Combo1 and its selection is copied across.
                GlobalConstants.DlgEdt = -1;

                for (bgnSizSym = 1; bgnSizSym <= ((VbxComboBox)TextX).Items.Count; bgnSizSym++)
                {
                    ZalriRix.MasterBuilder.Forms.Common.FieldProperties.DefInstance.Combo1.Items.Add(((VbxComboBox)TextX).Items[bgnSizSym - 1].ToString());
                }

                ZalriRix.MasterBuilder.Forms.Common.FieldProperties.DefInstance.Combo1.SelectedIndex = ((VbxComboBox)TextX).SelectedIndex;
            }
            else if (TextX is VbxCheckBox)
            {
                //Checkbox properties
                GlobalConstants.DlgEdt = 1;
            }
            else
            {
                GlobalConstants.DlgEdt = 0;
                GlobalConstants.DlgRtn = TextX.Text;
            }

            var readOnlyField = false;
            if (TextX is VbxTextBox && !isCustomField)
            {
                // A VbxTextBox painted in its form's back colour counts as read-only and later
                // gets no default value. This is captured before the dialog can change anything.
                // Custom fields skip the test.
                readOnlyField = TextX.BackColor == TextX.FindForm().BackColor;
            }
            // Set before the dialog opens, so it applies to this showing.
            FieldProperties.DefInstance.IsDataControlTextbox = isDataControl;

            if (isCustomField)
            {
                Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance, 1);
            }
            else
            {
                Frm_Shw_Frm(FieldProperties.DefInstance, 1);
            }

            // DlgRtn is cleared once the dialog returns. Substring(0, 6) cannot fail because the
            // key was checked to be 13 characters.
            GlobalConstants.DlgRtn = "";
            // Clear the field library cache
            MiddleMan.ClearFieldLibraryCache(curFld.Substring(0, 6), false);
            // Get newly updated display info.
            MiddleMan.Dbs_Get_Prp_New(GrdStr, ref FldInf);

            if (TextX is MBGrid)
            {
                MBGrid gridX = (MBGrid)TextX;

                if (gridX != null)
                {
                    //Gets and sets properties for grid
                    rowIndex = gridX.Row;

                    //Set the colors of the fixed column
                    gridX.ColumnHeaderBackColor = TextX.FindForm().BackColor;

                    string GridColName = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc);
                    // Required columns get a "* " prefix on the header text.
                    if (FldInf.FldReq == 1 || FldInf.UsrReq == 1)
                    {
                        GridColName = "* " + GridColName;
                    }

                    gridX.ColumnHeaderText = GridColName;

                    //Loop the grid entries
                    if (Col == -1)
                    {
                        // For a multi-row selection, redraw is suspended and every row from 1 to
                        // Rows - 1 takes the control's colours. Because this moves Row, the saved
                        // rowIndex is restored before focus is set again.
                        gridX.Redraw = false;
                        for (xofRowIndex = 1; xofRowIndex <= gridX.Rows - 1; xofRowIndex++)
                        {
                            gridX.Row = xofRowIndex;
                            gridX.CellBackColor = TextX.BackColor;
                            gridX.CellForeColor = TextX.ForeColor;
                        }
                        gridX.Redraw = true;
                    }

                    //All else
                    gridX.Row = rowIndex;
                    Frm_Set_Fcs(TextX);
                }
            }
            else
            {
                // Set the tabstop property on to the textbox depending on if it should be read only
                if (FldInf.UsrSkp == 1 || TextX.BackColor == TextX.FindForm().BackColor)
                    TextX.TabStop = false;
                else
                    TextX.TabStop = true;

                //Determine if we are currently editing the values
                //

                // Custom fields use the parent record state passed in by the caller
                if (isCustomField)
                    blnExtRec = parentRecordExists;

                else
                    blnExtRec = Frm_Ext_Rcd(TextX.FindForm());

                // A read-only-looking box, or one with UsrSkp set, has already lost its tab stop.
                // Defaults are applied only when the record is new: Frm_Ext_Rcd returns false, or
                // a custom field's parentRecordExists is false.
                if (!blnExtRec)
                {
                    // Set control properties
                    if (TextX is VbxCheckBox)
                    {
                        //Checkbox checking
                        ((VbxCheckBox)TextX).Checked = Convert.ToBoolean(MBString.Str_Num_Val(FldInf.Defalt));
                    }

                    else if (TextX is VbxTextBox && !readOnlyField)
                    {
                        // Keywords are matched in upper case. TODAY gives the current date, NEXT
                        // takes the next value for the data field from GetNextField, NEXT BY JOB
                        // blanks the box, and NOW gives the short time.
                        string curStr = FldInf.Defalt.ToUpper();

                        switch (curStr)
                        {
                            case "TODAY":
                                TextX.Text = MBDate.CurDte();
                                break;

                            case "NEXT":
                                using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    TextX.Text = MiddleMan.GetNextField(conn, ((VbxTextBox)TextX).DataField);
                                }
                                break;

                            case "NEXT BY JOB":
                                TextX.Text = String.Empty;
                                break;

                            case "NOW":
                                TextX.Text = DateTime.Now.ToShortTimeString();
                                break;

                            default:
                                string defaultUpper = FldInf.Defalt.ToUpper();
                                string firstSixUpper = defaultUpper.Substring(0, Math.Min(FldInf.Defalt.ToUpper().Length, 6));
                                if (firstSixUpper == "TODAY+" || firstSixUpper == "TODAY-")
                                {
                                    // Substring(5) keeps the sign. "TODAY+30" gives "+30" and a
                                    // date 30 days ahead; "TODAY-7" gives a date 7 days back. A
                                    // suffix that is not a number throws, and this code is outside
                                    // the try block below.
                                    double MthCur = Convert.ToDouble(FldInf.Defalt.Substring(5));
                                    TextX.Text = MBDate.FormatDate(DateTime.Today.AddDays(MthCur));
                                }
                                //Initialize if a user edit and the extended record are not true

                                else if (FldInf.UsrEdt != 1 && TextX.Text.Length == 0)
                                {
                                    // A literal default is written only into an empty box, and
                                    // only when UsrEdt is not 1.
                                    TextX.Text = FldInf.Defalt;
                                }
                                break;
                        }
                    }
                }

                // Set control labels
                if (TextX is VbxCheckBox)
                {
                    //Checkbox checking

                    if (FldInf.UsrSkp == 1)
                    {
                        // Checkboxes that are to be skipped are shown greyed.
                        TextX.ForeColor = SystemColors.GrayText;
                    }
                    else
                    {
                        TextX.ForeColor = SystemColors.WindowText;
                    }

                    // The caption is replaced by the field label unless the Tag is exactly "ND".
                    // This test is not trimmed or uppercased, unlike the one in the next branch.
                    if (TextX.Tag.ToString() != "ND")
                    {
                        TextX.Text = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc);
                    }

                    //Mark fields required
                    if (FldInf.FldReq == 1 || FldInf.UsrReq == 1)
                    {
                        // The "* " prefix is added or removed to follow the current required
                        // flags, so repeated calls never stack it.
                        if (!TextX.Text.StartsWith("* ")) TextX.Text = "* " + TextX.Text;
                    }
                    else if (TextX.Text.StartsWith("* "))
                    {
                        TextX.Text = TextX.Text.Substring(2);
                    }
                }
                else if (TextX.Tag.ToString().Trim().ToUpper() != "ND")
                {
                    // Controls from the TEXT2 to TEXT5 control arrays keep their labels as they
                    // are.
                    switch (ControlArrays.GetControlArrayName(TextX).ToUpper())
                    {
                        case "TEXT2":
                        case "TEXT3":
                        case "TEXT4":
                        case "TEXT5":
                            //Do nothing
                            break;
                        default:
                            if (TextX is VbxComboBox || TextX is VbxTextBox)
                            {
                                //All else
                                System.Drawing.Color labelColor = SystemColors.WindowText;

                                //Mark Fields Required
                                if ((FldInf.FldReq == 1 || FldInf.UsrReq == 1) && FldInf.UsrEdt != 1)
                                {
                                    // Required takes precedence over skip: blue when required and
                                    // UsrEdt is not 1, grey when skipped, otherwise normal window
                                    // text.
                                    labelColor = Color.Blue;
                                }
                                //Mark Fields To Be Skipped
                                else if (FldInf.UsrSkp == 1)
                                {
                                    labelColor = SystemColors.GrayText;
                                }

                                string tmpTxt = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc);

                                if (TextX is VbxTextBox)
                                {
                                    ((VbxTextBox)TextX).UpdateDynamicLabel(tmpTxt, labelColor);
                                }
                                else if (TextX is VbxComboBox)
                                {
                                    ((VbxComboBox)TextX).UpdateDynamicLabel(tmpTxt, labelColor);
                                }
                            }
                            break;
                    }
                }
            }

            // Show the prompts required and such up
            try
            {
                // A non-blank user prompt replaces the system prompt.
                string promptString = FldInf.Prompt;
                if (FldInf.UsrPrm.Trim().Length > 0) promptString = FldInf.UsrPrm;

                string selectString = "Entry";
                if (TextX is VbxComboBox) selectString = "Selection";

                string reqString = String.Empty;
                if (FldInf.FldReq == 1 || FldInf.UsrReq == 1)
                {
                    if (promptString.Length > 0)
                    {
                        // The separator is used only when there is a prompt to separate from.
                        // Example for a required text box prompting "Enter invoice": "Enter
                        // invoice   |   * Entry is required".
                        reqString = "   |   * " + selectString + " is required";
                    }
                    else
                    {
                        reqString = " * " + selectString + " is required";
                    }
                }

                // The status strip is found by reflection as StatusBar1. Forms without it get no
                // prompt.
                System.Windows.Forms.StatusStrip statusBar1 = TypeResolver.GetReflectedFieldFromForm<System.Windows.Forms.StatusStrip>(TextX.FindForm(), "StatusBar1");

                if (statusBar1 != null)
                {
                    string promptText = promptString + reqString;
                    if (promptText.Length > 0)
                    {
                        // Ampersands are doubled so they show literally instead of being read as
                        // mnemonic markers. An empty prompt writes two spaces rather than an empty
                        // string.
                        statusBar1.Items[0].Text = promptText.Replace("&", "&&");
                    }
                    else
                    {
                        statusBar1.Items[0].Text = "  ";
                    }
                }

                // Default combos unless this is an existing record; when extRec is true a combo column in the grid was left blank
                // and defaulting an entry would cause trouble when we re-draw the grid
                if (TextX is VbxComboBox && !blnExtRec)
                {
                    // Combos are defaulted only for new records. A required combo whose default is
                    // "0" is left without a default.
                    if ((FldInf.FldReq == 1 || FldInf.UsrReq == 1) && FldInf.Defalt == "0")
                    {
                        //still need a default when required
                    }
                    else
                    {
                        ListBoxManager.Lst_Dft_Cmb(1, (VbxComboBox)TextX, FldInf.Defalt);
                    }
                }
            }
            catch (Exception e)
            {
                // Failures in the prompt and combo-default steps are logged and swallowed. Earlier
                // steps are not protected this way.
                Sage.Diagnostics.Log.Exception(e, "", "");
            }
        }

        /// <summary>
        /// Builds a 6-character DlgTxt from the three menu numbers, each padded to two characters
        /// with Str_Pad_Str. It marks the dialog for menu-level security before showing it.
        /// </summary>
        public static void Frm_Set_Mnu(int Mnu1, int Mnu2, int Mnu3)
        {
            // Formats a dialog string and calls the main dialog screen
            // with the sub-menu scope

            GlobalConstants.DlgTxt = MBString.Str_Pad_Str(Mnu1.ToString(), " ", 2) + MBString.Str_Pad_Str(Mnu2.ToString(), " ", 2) + MBString.Str_Pad_Str(Mnu3.ToString(), " ", 2);
            ZalriRix.MasterBuilder.Forms.Common.FieldProperties.DefInstance.IsMenuLevelSecurity = true;
            Frm_Shw_Frm(FieldProperties.DefInstance, 1);
            // DlgTxt is cleared after the dialog returns, so the key does not carry over into
            // later calls.
            GlobalConstants.DlgTxt = "";
        }
    }
}
