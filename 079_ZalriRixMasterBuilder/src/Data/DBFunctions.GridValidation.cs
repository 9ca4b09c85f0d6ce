/*
 * Validates the rows of an editable grid before saving, and builds query definitions for the
 * report wizard. Dbs_Grd_Vld and Dbs_Grd_Vld_Est read the grid's Tag as a comma-separated list of
 * field names, one per column, and look up each field's properties. They check every row of that
 * column by field type. On the first failure they show a message, move the grid cursor to the
 * failing cell, focus the grid and return -1; otherwise they return 0. Dbs_Grd_Vld first calls
 * TestGridFieldForInactive to decide whether referenced records must be checked for an inactive
 * flag. Dbs_Crt_Qry loads query strings into the shared wizard, runs it, and writes the edited
 * strings and the widened table list back through its ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Reporting;

namespace ZalriRix.MasterBuilder.Data
{
    internal partial class DBFunctions
    {
        /// <summary>
        /// Column positions follow Tag entries: the first entry is column 1, the second column 2,
        /// and so on. DupChkCol names the 1-based column whose non-empty values must be unique
        /// across rows. isPostingRecurringTran is passed to TestGridFieldForInactive, where true
        /// makes the inactive-reference checks run.
        /// </summary>
        public static Int32 Dbs_Grd_Vld(ZalriRix.MasterBuilder.UIManagement.MBGrid GridX, Int32 DupChkCol, bool isPostingRecurringTran = false)
        {
            // Holds the result, which stays 0 unless a duplicate or inactive reference is found.
            // Other failures return -1 directly.
            Int32 Dbs_Grd_Vld = 0;
            String Fld;
            Int32 row;
            Int32 col;
            // Used only as a found-text flag while marking blank rows.
            Int32 Dup = 0;
            Int32 LastRow;
            String DsgNme;
            String DsgStr;
            String Stx;
            Dbs_Cbs_Err("Dbs_Grd_Vld");
            DataAccess.MiddleMan.FldPrp Dbs_Fld_Prp;
            Dbs_Fld_Prp = new DataAccess.MiddleMan.FldPrp();
            String Wrng;
            // Seen values are kept tab-delimited, starting with a leading tab, so a lookup of
            // "\t"+value+"\t" matches whole values only. For example, after 12 and 7 the string is
            // "\t12\t7\t", so 1 or 2 do not match but a second 12 does.
            DsgStr = "\t";
            // The Tag is consumed from the front as each field is read, so this local copy shrinks
            // to empty and ends the column loop.
            DsgNme = GridX.Tag.ToString();
            // Only rows 1 through LastRow are validated and scanned for blanks.
            LastRow = GridManager.Fnd_Lst(GridX);
            // UserTag1 is a comma-separated list kept in step with the Tag. An entry of "-1" skips
            // validation of that column. Null is turned into an empty string so that splitting it
            // later works.
            Wrng = GridX.UserTag1;
            if (Wrng == null)
            {
                Wrng = String.Empty;
            }
            // The blank-row scan below covers columns 1 to cols-1. With 5 columns it checks 1..4;
            // if the Tag ends with an _idnum field, it checks 1..3.
            Int32 cols = GridX.Cols;
            if (DsgNme.EndsWith("_idnum"))
            {
                cols = cols - 1;
            }
            // BlnRws[row] == row marks a row with no text in any scanned column. The required
            // checks skip such rows, so wholly empty lines do not block saving. Index 0 is never
            // set.
            Int32[] BlnRws = new Int32[LastRow + 1];
            for (row = 1; row <= LastRow; row++)
            {
                Dup = 0;
                for (col = 1; col < cols; col++)
                {
                    if (GridX.get_TextMatrix(row, col).Length != 0)
                    {
                        Dup = -1;
                        break;
                    }
                }
                if (Dup == 0)
                {
                    BlnRws[row] = row;
                }
            }
            // Reset to 0 because the loop increments before use, which maps the first Tag entry to
            // column 1.
            col = 0;
            using (NorveTor.SQL.Connection dal = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Computed once per call; it gates every inactive-reference lookup in the numeric
                // branch.
                bool HasInactiveParent = TestGridFieldForInactive(dal, GridX, isPostingRecurringTran);
                // These remember the column of an lgract, actrec or reccln reference met earlier
                // in the Tag. A later lgrsub, jobphs/biditm or srvloc/srveqp column then publishes
                // that row's parent value to GlobalConstants before its own lookup. If the parent
                // column comes later or is absent, column 0 is read.
                int lgrIdx = 0;
                int actrecIdx = 0;
                int saveColIdx = 0;
                while (DsgNme.Length > 0)
                {
                    col++;
                    // One entry is taken from each list on every pass, so both lists and col stay
                    // aligned even when the entry is skipped.
                    Fld = MBString.Str_Nxt_Str(1, ref DsgNme, ",");
                    Stx = MBString.Str_Nxt_Stx(ref Wrng, ",");
                    if (Fld.Length == 0 || Fld.ToLower().EndsWith("_idnum") || Stx == "-1")
                    {
                        continue;
                    }
                    // The same FldPrp object is refilled for every field, so all values below
                    // refer to the current column only.
                    DataAccess.MiddleMan.Dbs_Get_Prp_New(ref Fld, ref Dbs_Fld_Prp);
                    // This caption is the field label used in every message for this column.
                    var captionOrDefaultToDataDefCaption = GetUserDefOrLocalizedDataIfExists(Dbs_Fld_Prp.FldDsc, Dbs_Fld_Prp.UsrDsc, Dbs_Fld_Prp.CanDsc);
                    var FieldType = Dbs_Fld_Prp.FldTyp;
                    switch (FieldType)
                    {
                        case "N":
                            for (row = 1; row <= LastRow; row++)
                            {
                                // The range test runs on every row, blank rows included. If an
                                // empty cell fails it, the message says "Missing"; any other text
                                // gets "Not a valid".
                                if (MBString.Str_Num_Val(GridX.get_TextMatrix(row, col)) < Dbs_Fld_Prp.LowVal || MBString.Str_Num_Val(GridX.get_TextMatrix(row, col)) > Dbs_Fld_Prp.HghVal)
                                {
                                    string errTxtTwo = "Unable to save. ";
                                    if (string.IsNullOrEmpty(GridX.get_TextMatrix(row, col)))
                                    {
                                        errTxtTwo += "Missing ";
                                    }
                                    else
                                    {
                                        errTxtTwo += "Not a valid ";
                                    }
                                    MBMessageBox.mbMsgBox(errTxtTwo + captionOrDefaultToDataDefCaption + " on row# " + row);
                                    GridX.Row = row;
                                    GridX.Col = col;
                                    GridManager.Grd_Mak_Col_Vis(GridX);
                                    GridX.MakeCellVisible();
                                    FormManager.Frm_Set_Fcs(GridX);
                                    return -1;
                                }
                                // On a form named BidItems, only the cell at row 1, column 1 is
                                // exempt from the zero-is-missing test. On all other forms every
                                // cell is tested.
                                if (GridX.FindForm().Name != "BidItems" || (GridX.FindForm().Name == "BidItems" && (row > 1 || col > 1)))
                                {
                                    // For numeric fields a zero value counts as missing when the
                                    // field is required and the row is not blank.
                                    if (MBString.Str_Num_Val(GridX.get_TextMatrix(row, col)) == 0 && FormManager.Frm_Chk_Rqd(Dbs_Fld_Prp, Fld) && BlnRws[row] != row)
                                    {
                                        MBMessageBox.mbMsgBox("Unable to save. Missing " + captionOrDefaultToDataDefCaption + " on row# " + row);
                                        GridX.Row = row;
                                        GridX.Col = col;
                                        GridManager.Grd_Mak_Col_Vis(GridX);
                                        GridX.MakeCellVisible();
                                        FormManager.Frm_Set_Fcs(GridX);
                                        return -1;
                                    }
                                }
                                // Numeric duplicates are compared on the cell text exactly as
                                // entered, so "5" and "5.0" are treated as different values.
                                if (col == DupChkCol && GridX.get_TextMatrix(row, DupChkCol).Length != 0)
                                {
                                    if (DsgStr.IndexOf("\t" + GridX.get_TextMatrix(row, DupChkCol) + "\t") >= 0)
                                    {
                                        MBMessageBox.mbMsgBox("Unable to save. Duplicate record in line# " + row);
                                        Dbs_Grd_Vld = -1;
                                        GridX.Row = row;
                                        GridX.Col = DupChkCol;
                                        GridManager.Grd_Mak_Col_Vis(GridX);
                                        GridX.MakeCellVisible();
                                        FormManager.Frm_Set_Fcs(GridX);
                                        return Dbs_Grd_Vld;
                                    }
                                    DsgStr = DsgStr + GridX.get_TextMatrix(row, DupChkCol) + "\t";
                                }
                                // Reference lookups run only when the form calls for them and the
                                // field names a related field. Cells with a value of zero or less
                                // are not looked up.
                                if (HasInactiveParent && Dbs_Fld_Prp.RelFld.Length > 0)
                                {
                                    decimal recnum = MBString.Str_Num_Val(GridX.get_TextMatrix(row, col));
                                    if (recnum > 0)
                                    {
                                        // The related table is the text before the first dot; for
                                        // "actrec.recnum" it is "actrec".
                                        string table = Dbs_Fld_Prp.RelFld.Substring(0, Dbs_Fld_Prp.RelFld.IndexOf("."));
                                        switch (table.ToLower())
                                        {
                                            case "lgract":
                                                lgrIdx = col;
                                                break;
                                            case "actrec":
                                                actrecIdx = col;
                                                break;
                                            case "reccln":
                                                saveColIdx = col;
                                                break;
                                        }
                                        // Only tables that have an inactive column are read. The
                                        // parent indexes above are recorded even for tables
                                        // without one.
                                        if (DataAccess.MiddleMan.TableHasInactiveColumn(table.ToLower()))
                                        {
                                            switch (table.ToLower())
                                            {
                                                case "lgrsub":
                                                    GlobalConstants.CtlAct = (MBString.Str_Num_Val(GridX.get_TextMatrix(row, lgrIdx))).ToString();
                                                    break;
                                                case "jobphs":
                                                case "biditm":
                                                    GlobalConstants.JobAct = (MBString.Str_Num_Val(GridX.get_TextMatrix(row, actrecIdx))).ToString();
                                                    break;
                                                case "srvloc":
                                                case "srveqp":
                                                    GlobalConstants.ClnLoc = (MBString.Str_Num_Val(GridX.get_TextMatrix(row, saveColIdx))).ToString();
                                                    break;
                                            }
                                            bool hasInactiveField;
                                            // Dbs_Red_Dsc returns the record's description and
                                            // sets hasInactiveField.
                                            String StrVal = Dbs_Red_Dsc(dal, table, recnum.ToString(), out hasInactiveField);
                                            // The row is rejected only when a description came
                                            // back, it does not begin with a space, and the
                                            // inactive flag is set.
                                            if (StrVal.Length > 0 && !StrVal.StartsWith(" ") && hasInactiveField)
                                            {
                                                MBMessageBox.mbMsgBox("Unable to save. " + captionOrDefaultToDataDefCaption + " " + recnum.ToString() + ", " + StrVal + ", on row# " + row + " is inactive and cannot be used.");
                                                Dbs_Grd_Vld = -1;
                                                GridX.Row = row;
                                                GridX.Col = col;
                                                GridManager.Grd_Mak_Col_Vis(GridX);
                                                GridX.MakeCellVisible();
                                                FormManager.Frm_Set_Fcs(GridX);
                                                return Dbs_Grd_Vld;
                                            }
                                        }
                                    }
                                }
                            }
                            // Moves on to the next Tag entry, which also means the next column.
                            continue;
                        case "C":
                        case "I":
                            for (row = 1; row <= LastRow; row++)
                            {
                                // The length limit does not apply when UsrEdt is 1.
                                if (Dbs_Fld_Prp.UsrEdt != 1 && GridX.get_TextMatrix(row, col).Length > Dbs_Fld_Prp.FldLen)
                                {
                                    MBMessageBox.mbMsgBox("Unable to save. " + captionOrDefaultToDataDefCaption + " too long on row# " + row);
                                    GridX.Row = row;
                                    GridX.Col = col;
                                    GridManager.Grd_Mak_Col_Vis(GridX);
                                    GridX.MakeCellVisible();
                                    FormManager.Frm_Set_Fcs(GridX);
                                    return -1;
                                }
                                if (col == DupChkCol && GridX.get_TextMatrix(row, DupChkCol).Length != 0)
                                {
                                    // Character duplicates are compared upper-cased, so "ab" and
                                    // "AB" count as the same value.
                                    if (DsgStr.IndexOf("\t" + GridX.get_TextMatrix(row, DupChkCol).ToUpper() + "\t") >= 0)
                                    {
                                        MBMessageBox.mbMsgBox("Unable to save. Duplicate record in line# " + row);
                                        Dbs_Grd_Vld = -1;
                                        GridX.Row = row;
                                        GridX.Col = DupChkCol;
                                        GridManager.Grd_Mak_Col_Vis(GridX);
                                        GridX.MakeCellVisible();
                                        FormManager.Frm_Set_Fcs(GridX);
                                        return Dbs_Grd_Vld;
                                    }
                                    DsgStr = DsgStr + GridX.get_TextMatrix(row, DupChkCol).ToUpper() + "\t";
                                }
                                // An empty required cell fails unless the whole row is blank.
                                if (GridX.get_TextMatrix(row, col).Length == 0 && FormManager.Frm_Chk_Rqd(Dbs_Fld_Prp, Fld) && BlnRws[row] != row)
                                {
                                    MBMessageBox.mbMsgBox("Unable to save. Missing " + captionOrDefaultToDataDefCaption + " on row# " + row);
                                    GridX.Row = row;
                                    GridX.Col = col;
                                    GridManager.Grd_Mak_Col_Vis(GridX);
                                    GridX.MakeCellVisible();
                                    FormManager.Frm_Set_Fcs(GridX);
                                    return -1;
                                }
                            }
                            continue;
                        case "D":
                            for (row = 1; row <= LastRow; row++)
                            {
                                if (GridX.get_TextMatrix(row, col).Length > 0)
                                {
                                    // Non-empty dates must parse with MbIsDate. Empty dates are
                                    // checked only for being required.
                                    if (DateUtilities.MBDate.MbIsDate(GridX.get_TextMatrix(row, col)) == false)
                                    {
                                        MBMessageBox.mbMsgBox("Unable to save. " + captionOrDefaultToDataDefCaption + " on row# " + row + " is not a valid date.");
                                        GridX.Row = row;
                                        GridX.Col = col;
                                        GridManager.Grd_Mak_Col_Vis(GridX);
                                        GridX.MakeCellVisible();
                                        FormManager.Frm_Set_Fcs(GridX);
                                        return -1;
                                    }
                                }
                                else if (FormManager.Frm_Chk_Rqd(Dbs_Fld_Prp, Fld) && BlnRws[row] != row)
                                {
                                    MBMessageBox.mbMsgBox("Unable to save. Missing " + captionOrDefaultToDataDefCaption + " on row# " + row);
                                    GridX.Row = row;
                                    GridX.Col = col;
                                    GridManager.Grd_Mak_Col_Vis(GridX);
                                    GridX.MakeCellVisible();
                                    FormManager.Frm_Set_Fcs(GridX);
                                    return -1;
                                }
                            }
                            continue;
                        default:
                            // Other field types get only the required-and-not-blank check.
                            for (row = 1; row <= LastRow; row++)
                            {
                                if (GridX.get_TextMatrix(row, col).Length == 0 && FormManager.Frm_Chk_Rqd(Dbs_Fld_Prp, Fld) && BlnRws[row] != row)
                                {
                                    MBMessageBox.mbMsgBox("Unable to save. Missing " + captionOrDefaultToDataDefCaption + " on row# " + row);
                                    GridX.Row = row;
                                    GridX.Col = col;
                                    GridManager.Grd_Mak_Col_Vis(GridX);
                                    GridX.MakeCellVisible();
                                    FormManager.Frm_Set_Fcs(GridX);
                                    return -1;
                                }
                            }
                            continue;
                    }
                }
            }
            // Reaching this point means every column passed, so the result is still 0.
            return Dbs_Grd_Vld;
        }

        /// <summary>
        /// Estimating variant of Dbs_Grd_Vld. It has no UserTag1 skip list and no duplicate column.
        /// It reads required status from FldReq/UsrReq instead of Frm_Chk_Rqd. It looks up inactive
        /// references whenever isExistingTakeoff is false. The first failure is stored in Wrng and
        /// shown once, after the connection is closed.
        /// </summary>
        public static Int32 Dbs_Grd_Vld_Est(ZalriRix.MasterBuilder.UIManagement.MBGrid GridX, bool isExistingTakeoff)
        {
            Int32 Dbs_Grd_Vld_Est = 0;
            Decimal DecNum;
            String Fld;
            Int32 row;
            Int32 col;
            Int32 LastRow;
            String DsgNme;
            Boolean blnError = false;
            Dbs_Cbs_Err("Dbs_Grd_Vld");
            DataAccess.MiddleMan.FldPrp Dbs_Fld_Prp;
            Dbs_Fld_Prp = new DataAccess.MiddleMan.FldPrp();
            // Here Wrng holds the pending error message. It is non-empty at the end only if a
            // check failed.
            String Wrng = string.Empty;

            DsgNme = GridX.Tag.ToString();
            LastRow = GridManager.Fnd_Lst(GridX);
            Int32 cols = GridX.Cols;
            if (DsgNme.EndsWith("_idnum"))
            {
                cols = cols - 1;
            }
            // Each row starts marked blank and is cleared as soon as any scanned column has text,
            // giving the same BlnRws[row] == row rule as Dbs_Grd_Vld.
            Int32[] BlnRws = new Int32[LastRow + 1];
            for (row = 1; row <= LastRow; row++)
            {
                BlnRws[row] = row;
                for (col = 1; col < cols; col++)
                {
                    if (GridX.get_TextMatrix(row, col).Length != 0)
                    {
                        BlnRws[row] = 0;
                        break;
                    }
                }
            }
            col = 0;
            using (NorveTor.SQL.Connection dal = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                while (DsgNme.Length > 0)
                {
                    col = col + 1;
                    Fld = MBString.Str_Nxt_Str(1, ref DsgNme, ",");
                    if (Fld.Length == 0 || Fld.ToLower().EndsWith("_idnum"))
                    {
                        continue;
                    }
                    DataAccess.MiddleMan.Dbs_Get_Prp_New(ref Fld, ref Dbs_Fld_Prp);
                    String captionOrDefaultToDataDefCaption = GetUserDefOrLocalizedDataIfExists(Dbs_Fld_Prp.FldDsc, Dbs_Fld_Prp.UsrDsc, Dbs_Fld_Prp.CanDsc);
                    // There is no date branch here, so "D" and "I" fields fall to the default
                    // required-only check.
                    switch (Dbs_Fld_Prp.FldTyp)
                    {
                        case "N":
                            for (row = 1; row <= LastRow; row++)
                            {
                                DecNum = MBString.Str_Num_Val(GridX.get_TextMatrix(row, col));
                                if (DecNum < Dbs_Fld_Prp.LowVal || DecNum > Dbs_Fld_Prp.HghVal)
                                {
                                    Wrng = "Unable to save. The " + captionOrDefaultToDataDefCaption + " on row# " + row + " is not valid.";
                                    blnError = true;
                                    // Breaking here leaves row and col on the failing cell; the
                                    // blnError test below then stops the column loop, and the cell
                                    // is focused after the loop.
                                    break;
                                }
                                if ((Dbs_Fld_Prp.FldReq == 1 || Dbs_Fld_Prp.UsrReq == 1) && DecNum == 0 && BlnRws[row] != row)
                                {
                                    Wrng = "Unable to save. Missing " + captionOrDefaultToDataDefCaption + " on row# " + row;

                                    blnError = true;
                                    break;
                                }
                                // Unlike Dbs_Grd_Vld, no parent values are published to
                                // GlobalConstants before the lookup.
                                if (!isExistingTakeoff && Dbs_Fld_Prp.RelFld.Length > 0)
                                {
                                    decimal recnum = MBString.Str_Num_Val(GridX.get_TextMatrix(row, col));
                                    if (recnum > 0)
                                    {
                                        string table = Dbs_Fld_Prp.RelFld.Substring(0, Dbs_Fld_Prp.RelFld.IndexOf("."));
                                        if (DataAccess.MiddleMan.TableHasInactiveColumn(table.ToLower()))
                                        {
                                            String StrVal = string.Empty;
                                            bool hasInactiveField;
                                            StrVal = Dbs_Red_Dsc(dal, table, recnum.ToString(), out hasInactiveField);
                                            if (StrVal.Length > 0 && !StrVal.StartsWith(" ") && hasInactiveField)
                                            {
                                                Wrng = "Unable to save. The " + captionOrDefaultToDataDefCaption + " " + recnum.ToString() + ", " + StrVal + ", on row# " + row + " is inactive and cannot be used.";
                                                blnError = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            break;

                        case "C":
                            for (row = 1; row <= LastRow; row++)
                            {
                                // There is no UsrEdt exemption here; every C field is held to
                                // FldLen.
                                if (GridX.get_TextMatrix(row, col).Length > Dbs_Fld_Prp.FldLen)
                                {
                                    Wrng = "Unable to save. The " + captionOrDefaultToDataDefCaption + " too long on row# " + row;
                                    blnError = true;
                                    break;
                                }
                                if ((Dbs_Fld_Prp.FldReq == 1 || Dbs_Fld_Prp.UsrReq == 1) && GridX.get_TextMatrix(row, col).Length == 0 && BlnRws[row] != row)
                                {
                                    Wrng = "Unable to save. Missing " + captionOrDefaultToDataDefCaption + " on row# " + row;

                                    blnError = true;
                                    break;
                                }
                            }
                            break;

                        default:
                            for (row = 1; row <= LastRow; row++)
                            {
                                if ((Dbs_Fld_Prp.FldReq == 1 || Dbs_Fld_Prp.UsrReq == 1) && GridX.get_TextMatrix(row, col).Length == 0 && BlnRws[row] != row)
                                {
                                    Wrng = "Unable to save. Missing " + captionOrDefaultToDataDefCaption + " on row# " + row;

                                    blnError = true;
                                    break;
                                }

                            }
                            break;
                    }
                    // Without this, the next column would run and overwrite row, col and possibly
                    // Wrng.
                    if (blnError)
                    {
                        break;
                    }
                }
            }
            // When nothing failed, row and col are left past the grid but are never used.
            if (Wrng.Length > 0)
            {
                MBMessageBox.mbMsgBox(Wrng);
                GridX.Row = row;
                GridX.Col = (short)col;
                GridManager.Grd_Mak_Col_Vis(GridX);
                GridX.MakeCellVisible();
                FormManager.Frm_Set_Fcs(GridX);
                Dbs_Grd_Vld_Est = -1;
            }
            return Dbs_Grd_Vld_Est;
        }

        /// <summary>
        /// Decides whether the grid's referenced records need inactive checks. It scans every
        /// nested control on the grid's form, ignoring grid editor text boxes. The first text box
        /// bound to a field ending in "recnum" decides the result, and the scan stops there. A
        /// "dlypyr.paydte" box seen earlier can also set true; nothing resets the result to false.
        /// </summary>
        private static bool TestGridFieldForInactive(NorveTor.SQL.Connection connection, MBGrid GridX, bool isPostingRecurringTran = false)
        {
            bool result = false;
            List<Control> controls = new List<Control>();
            ControlArrays.GetNestedChildControls(GridX.FindForm(), controls);
            bool foundRecnum = false;

            string fieldName = string.Empty;
            decimal recnum = 0;
            string tableName = string.Empty;

            foreach (Control c in controls)
            {
                if (c is VbxTextBox && !((VbxTextBox)c).IsGridTextBox)
                {
                    fieldName = ((VbxTextBox)c).DataField;
                    if (fieldName.EndsWith("recnum"))
                    {
                        recnum = MBString.Str_Num_Val(c.Text);
                        foundRecnum = true;
                        // An enabled recnum box, or a recurring posting, returns true with no
                        // database lookup.
                        if (c.Enabled || isPostingRecurringTran)
                        {
                            result = true;
                            break;
                        }

                        // Takes the table name before the first dot, lower-cased. For example,
                        // "Actrec.recnum" gives "actrec".
                        tableName = fieldName.ToLower().Substring(0, fieldName.IndexOf("."));
                        switch (tableName)
                        {
                            case "actpay":
                            case "actrec":
                            case "assemb":
                            case "budget":
                            case "cstcmp":
                            case "employ":
                            case "hrscmp":
                            case "ptotkf":
                            case "propsl":
                            case "reccln":
                            case "schedl":
                            case "timmat":
                            case "tkfprt":
                            case "untcmp":
                            case "untprp":
                                // For the listed tables, true only when no row with this recnum
                                // exists yet. Other tables leave the result unchanged.
                                if (!DataAccess.MiddleMan.RecordExists(connection, tableName, recnum.ToString(), "recnum")) result = true;
                                break;
                            default:
                                break;
                        }
                        // Ends the scan, so only the first recnum-bound text box is used.
                        break;
                    }
                    else if (fieldName.ToLower() == "dlypyr.paydte")
                    {
                        // True when no dlypyr row has the date shown in the box.
                        if (!DataAccess.MiddleMan.RecordExists(connection, "dlypyr", c.Text, "paydte")) result = true;
                    }
                }
            }

            controls.Clear();

            // Forms with no recnum box still get checks for grids whose Tag starts with jobcst or
            // eqpcst.
            if (!foundRecnum)
            {
                if (GridX.Tag.ToString().ToLower().StartsWith("jobcst"))
                {
                    result = true;
                }
                else if (GridX.Tag.ToString().ToLower().StartsWith("eqpcst"))
                {
                    result = true; 
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a select over all of a table's fields in field order, sorted by the first field.
        /// C# evaluates left to right, so the full field list is concatenated before Str_Nxt_Str
        /// cuts FldNme. For example, "a,b,c" on tbl gives "Select a,b,c From tbl Order By a".
        /// </summary>
        public static String Dbs_Mak_Qry(String TblNme)
        {
            String FldNme = string.Empty;

            Dbs_Cbs_Err("Dbs_Mak_Qry");

            FldNme = DataAccess.MiddleMan.GetFieldListByFieldOrder(TblNme);
            return "Select " + FldNme + " From " + TblNme + " Order By " +
                ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref FldNme, ",");
        }

        /// <summary>
        /// Round-trips a query definition through the wizard. On Done, the ref strings are rebuilt
        /// from the wizard and TblNme gains the tables the fields come from. On cancel,
        /// GlobalConstants.DlgCnl is -1 and the ref strings keep their input values.
        /// </summary>
        public static void Dbs_Crt_Qry(
            ref String DspStr, ref String GrpStr, ref String SrtStr, ref String SelStr,
            ref String CrtStr, ref String TblNme, Int32 Opr, ref String QryNme, bool isCopy)
        {
            String TxtNme = String.Empty;
            String NxtStr = String.Empty;
            String Cln = String.Empty;
            Int32 DspRow;
            Int32 SrtRow = 0;

            Dbs_Cbs_Err("Dbs_Crt_Qry");

            // The incoming display, group, sort and select lists are stored tab-joined in shared
            // state before the wizard opens, together with DlgLst and the table name.
            GlobalConstants.DlgRtn = DspStr + "\t" +
                GrpStr + "\t" +
                SrtStr + "\t" +
                SelStr + "\t";

            GlobalConstants.DlgLst = -1;
            GlobalConstants.DlgTxt = TblNme;

            // Copies are split because Str_Nxt_Stx consumes its ref argument. GrpStr itself must
            // stay whole for the Contains test below.
            String str = DspStr;
            String str2 = GrpStr;
            String str3 = SrtStr;
            String str4 = SelStr;
            string str5 = CrtStr;
            // CHR165 separators in the criteria are turned into tabs so each block can be split by
            // tab.
            str5 = str5.Replace(ZalriRix.StringUtilities.MBString.CHR165, "\t");


            WizardManager report = WizardManager.DefInstance;

            while (str.Length > 0)
            {
                String txt = MBString.Str_Nxt_Stx(ref str, ",");
                // Display fields that appear in GrpStr are skipped. This is a substring test, so a
                // field whose name lies inside the group string is skipped too.
                if (!GrpStr.Contains(txt) && DataDefs.IsValidField(txt, true))
                    report.DisplayFields.Add(txt);
            }
            DspRow = 0;
            while (str2.Length > 0)
            {
                String txt = MBString.Str_Nxt_Stx(ref str2, ",");
                if (DataDefs.IsValidField(txt, true))
                {
                    // Only the first three valid group fields are kept; any later ones are counted
                    // but dropped.
                    ++DspRow;
                    switch (DspRow)
                    {
                        case 1:
                            report.Group1Field = txt;
                            break;
                        case 2:
                            report.Group2Field = txt;
                            break;
                        case 3:
                            report.Group3Field = txt;
                            break;
                    }
                }
            }

            while (str3.Length > 0)
            {
                String txt = MBString.Str_Nxt_Stx(ref str3, ",");
                if (DataDefs.IsValidField(txt, true))
                    report.SortFields.Add(txt);
            }

            SrtRow = 0;
            // Each valid selection field gets the next index, 1, 2, …, and the criteria block
            // taken from str5 is stored under the same index with a tab re-added.
            while (str4.Length > 0)
            {
                String txt = MBString.Str_Nxt_Stx(ref str4, ",");
                if (DataDefs.IsValidField(txt, true))
                {
                    ++SrtRow;
                    report.SelectFields.Add(SrtRow, txt);

                    String CrtOut;

                    CrtOut = MBString.Str_Rtn_Str(6, ref str5, "\t");
                    CrtOut += "\t";

                    report.CriteriaByIndex.Add(SrtRow, CrtOut);
                }
                else
                {
                    // An invalid field still consumes its criteria block, so later blocks stay
                    // aligned with their fields.
                    var txtThree = MBString.Str_Rtn_Str(6, ref str5, "\t");
                }
            }

            report.PrimaryTable = TblNme;
            report.Type = WizardManager.WizardType.Query;

            // A new query or a copy starts at the naming step, with a copy named "Copy of " plus
            // the old name. An existing query opens at the display-fields step.
            if (QryNme.Length == 0 | isCopy)
            {
                report.IsNewQueryOrAlert = true;
                if (isCopy) report.ReportName = "Copy of " + QryNme;
                report.DisplayStep(WizardManager.WizardStep.Step1_Name);
            }
            else
            {
                report.DisplayStep(WizardManager.WizardStep.Step4_DisplayFields);
            }

            if (report.StepResult == WizardManager.WizardStepResult.Done)
            {
                // The query name is replaced only for new queries or copies.
                if (report.IsNewQueryOrAlert)
                {
                    QryNme = report.ReportName;
                }
                DspStr = string.Empty;
                GrpStr = string.Empty;
                SrtStr = string.Empty;
                SelStr = string.Empty;
                CrtStr = string.Empty;

                foreach (String df in report.DisplayFields)
                {
                    DspStr = DspStr + df + ",";
                }
                // Each join loop leaves one trailing comma, which is removed here.
                if (DspStr.Length > 0) DspStr = DspStr.Remove(DspStr.Length - 1);

                if (report.Group1Field.Length > 0) GrpStr = report.Group1Field;
                if (report.Group2Field.Length > 0) GrpStr = GrpStr + "," + report.Group2Field;
                if (report.Group3Field.Length > 0) GrpStr = GrpStr + "," + report.Group3Field;

                foreach (String sf in report.SortFields)
                {
                    SrtStr = SrtStr + sf + ",";
                }
                if (SrtStr.Length > 0) SrtStr = SrtStr.Remove(SrtStr.Length - 1);

                // Reading keys 1..Count in order rebuilds the list in the order the fields were
                // numbered; missing keys are skipped.
                for (int i = 1; i <= report.SelectFields.Count; i++)
                {
                    String sel = string.Empty;
                    if (report.SelectFields.TryGetValue(i, out sel))
                    {
                        SelStr = SelStr + sel + ",";
                    }
                }
                if (SelStr.Length > 0) SelStr = SelStr.Remove(SelStr.Length - 1);

                // Each criteria block already ends with a tab, so blocks are joined with no extra
                // separator.
                for (int i = 1; i <= report.CriteriaByIndex.Count; i++)
                {
                    String crt = string.Empty;
                    if (report.CriteriaByIndex.TryGetValue(i, out crt))
                    {
                        CrtStr = CrtStr + crt;
                    }
                }
                report.Cancel();
            }
            else
            {
                GlobalConstants.DlgCnl = -1;
                report.Cancel();
                return;
            }
            // Each field's first six characters are treated as its table name and appended if
            // absent from TblNme. For example, "actrec" plus field "jobcst.jobnme" gives
            // "actrec,jobcst". The test is case-insensitive and substring-based.
            Cln = ",";
            str = DspStr;
            while (str.Length != 0)
            {
                String txt = String.Empty;
                txt = MBString.Str_Nxt_Str(1, ref str, ",");
                TxtNme = txt.Substring(0, Math.Min(txt.Length, 6));
                if ((TblNme.ToUpper().IndexOf(TxtNme.ToUpper()) + 1) == 0)
                {
                    TblNme = TblNme + Cln + TxtNme;
                }
            }

            str = GrpStr;
            while (str.Length != 0)
            {
                String txt = String.Empty;
                txt = MBString.Str_Nxt_Str(1, ref str, ",");
                TxtNme = txt.Substring(0, Math.Min(txt.Length, 6));
                if ((TblNme.ToUpper().IndexOf(TxtNme.ToUpper()) + 1) == 0)
                {
                    TblNme = TblNme + Cln + TxtNme;
                }
            }

            str = SrtStr;
            while (str.Length != 0)
            {
                String txt = String.Empty;
                txt = MBString.Str_Nxt_Str(1, ref str, ",");
                TxtNme = txt.Substring(0, Math.Min(txt.Length, 6));
                if ((TblNme.ToUpper().IndexOf(TxtNme.ToUpper()) + 1) == 0)
                {
                    TblNme = TblNme + Cln + TxtNme;
                }
            }

            str = SelStr;
            while (str.Length != 0)
            {
                String txt = String.Empty;
                txt = MBString.Str_Nxt_Str(1, ref str, ",");
                TxtNme = txt.Substring(0, Math.Min(txt.Length, 6));
                if ((TblNme.ToUpper().IndexOf(TxtNme.ToUpper()) + 1) == 0)
                {
                    TblNme = TblNme + Cln + TxtNme;
                }
            }
            // CreateJoinList takes TblNme by ref. A non-empty join list it returns is appended
            // after a comma.
            NxtStr = DataAccess.MiddleMan.CreateJoinList(ref TblNme);
            if (NxtStr.Length != 0)
            {
                TblNme = TblNme + "," + NxtStr;
            }
            // A leading comma appears when TblNme started empty. For example, "" plus "jobcst"
            // first gives ",jobcst", and this line trims it to "jobcst".
            if (TblNme.StartsWith(","))
                TblNme = TblNme.Substring(1);
        }
    }
}
