/*
 * Validates and normalizes what users type into form fields, driven by the FldPrp record that
 * MiddleMan returns for each field. One family of methods checks a finished entry: numbers and
 * record references, social security or insurance numbers, character fields with quick lists,
 * phone numbers, and type-specific checks when leaving a field. Another filters single keystrokes
 * as they arrive. Most methods rewrite the entry in place through a ref TxtStr or the control's
 * Text, and several clear both on rejection. Return codes are not uniform: the Frm_Vld_ methods
 * return -1 to reject and 0 to accept, while Frm_Txt_Qlt and Frm_Vfy_Sel return -1 to accept and 0
 * to reject. Messages go through MBMessageBox unless a skipMessaging overload suppresses them.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Windows.Forms;
using Array = System.Array;
using NorveTor.SQL;
using static ZalriRix.DataAccess.MiddleMan;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using DateFunctions = ZalriRix.MasterBuilder.Utilities.DateFunctions;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.UIManagement
{
    internal partial class FormManager
    {
        /// <summary>
        /// Returns -1 to abort and 0 otherwise, carrying the working value in TxtStr while TextX is
        /// the control itself. Plain numbers are range-checked and formatted by FldDec. Fields with
        /// a RelFld are treated as record references: they are resolved by name or number,
        /// verified, and rendered either as number plus description, or as the number alone with
        /// the description sent out through DscCol when SepDsc is 1.
        /// </summary>
        public static int Frm_Vld_Num(ref string TxtStr, Control TextX, ZalriRix.DataAccess.MiddleMan.FldPrp FldInf, ref string DscCol, bool isCriteriaRow)
        {
            // UDF tables keep a RelFld for lookup choices, but this flag sends them down the plain
            // numeric paths below as if RelFld were empty.
            bool pIsUDFFieldOnTableLookupChoices = IsUDFTableName(FldInf.TblNme);

            // In-line arithmetic is evaluated only when UsrEdt is not 1, the field has decimals
            // other than exactly 3, it is not a record reference and the control holds text.
            // Fields with FldDec 0 or 3 never get calculations here.
            if (FldInf.UsrEdt != 1 && FldInf.FldDec > 0 && FldInf.FldDec != 3 && (FldInf.RelFld.Length == 0 || pIsUDFFieldOnTableLookupChoices) && TextX.Text.Trim().Length > 0)
            {
                string editedText = TextX.Text;
                // The raw control text, not TxtStr, is scanned for an operator. A computed value
                // replaces TxtStr before the range check below, so '10*2.5' is checked and
                // formatted as 25.
                if (MBString.Str_Ins_Tbl(1, editedText, "+-*/") != -1)
                {
                    // IsValidInLineCalculation has already shown its own message and beep when it
                    // returns false.
                    if (!MasterBuilder.UIManagement.FormManager.IsValidInLineCalculation(editedText, ref TxtStr, FldInf))
                        return -1; //ERROR !!!  Aborting current operation
                }
            }

            // One connection serves the name lookup, inactive test, part lookup and record
            // verification. The using block disposes it on every return path inside.
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string recDsc = string.Empty;
                decimal lstRcd = 0;
                decimal lngNmb = 0;
                decimal oldInd = 0;
                string relTbl = string.Empty;
                string frmTyp = string.Empty;

                // A blank entry skips every check and falls through to return 0 with TxtStr
                // unchanged.
                if (TxtStr.Trim().Length > 0)
                {
                    if (FldInf.RelFld == "" || pIsUDFFieldOnTableLookupChoices)
                    {
                        // It's Numeric 
                        if (MBString.Str_Num_Val(TxtStr) < FldInf.LowVal || MBString.Str_Num_Val(TxtStr) > FldInf.HghVal)
                        {
                            MBMessageBox.mbMsgBox("You need to enter a valid number.");
                            return -1; //ERROR !!!  Aborting current operation
                        }
                        // The text is replaced by the parsed value's default string, so the
                        // formatting below always starts from a number.
                        TxtStr = MBString.Str_Num_Val(TxtStr).ToString();

                        // FldDec selects a .NET custom format. 0 gives digits with no grouping or
                        // decimals. 2 gives grouping and two decimals. 3 gives three decimals
                        // without grouping. Any other count gives grouping and that many decimals.
                        // For example, FldDec 2 and 1234.5 give 1,234.50 in a culture using comma
                        // grouping and a period decimal point.
                        switch (FldInf.FldDec)
                        {
                            case 0:
                                frmTyp = "###############";
                                break;
                            case 2:
                                frmTyp = "###,###,###,###,##0.00";
                                break;
                            case 3:
                                frmTyp = "##############0.000";
                                break;
                            default:
                                frmTyp = "###,###,###,###,##0." + new string('0', FldInf.FldDec);
                                break;
                        }

                        // Zero is left as '0': the all-'#' pattern used for FldDec 0 would format
                        // 0 as an empty string, and keeping '0' lets the Dsply0 test below
                        // recognize it.
                        if (TxtStr.Trim() != "0")
                        {
                            decimal toConvert = MBString.Str_Num_Val(TxtStr);
                            TxtStr = toConvert.ToString(frmTyp).Trim();
                        }

                        // With Dsply0 at 0, a zero entry is stored as empty rather than shown.
                        if (FldInf.Dsply0 == 0 && TxtStr.Trim() == "0")
                        {
                            TxtStr = string.Empty;
                        }
                    }
                    else if (FldInf.PckLst == 1 && TextX.Text.IndexOf(',') >= 0)
                    { //check for pick list select and do not verify
                        // A pick-list field whose control text contains a comma keeps that text as
                        // typed, with no lookup or verification.
                        TxtStr = TextX.Text;
                    }
                    else
                    {
                        // Else it's a record Number
                        relTbl = FldInf.RelFld.Substring(0, Math.Min(FldInf.RelFld.Length, 6));
                        // The related table is the first six characters of RelFld, for example
                        // 'lgrsub' from 'lgrsub.recnum'.
                        string temprelTbl = relTbl.ToUpper();
                        if (temprelTbl == "LGRSUB")
                        {
                            // get the ledger control account
                            if (GlobalConstants.CtlAct.Length > 0)
                            {
                                // The current control account is compared with LgrDed entries to
                                // pick the table to search. The tests are separate ifs, so if
                                // several entries hold the same value the last matching test wins.
                                // With no match, or with CtlAct empty, relTbl stays as taken from
                                // RelFld.
                                oldInd = MBString.Str_Num_Val(GlobalConstants.CtlAct);
                                if ((oldInd == ZalriRix.BusinessLogic.LedgerProps.LgrDed[4] || oldInd == ZalriRix.BusinessLogic.LedgerProps.LgrDed[5]) || oldInd == ZalriRix.BusinessLogic.LedgerProps.LgrDed[7])
                                {
                                    relTbl = "eqpmnt";
                                }

                                if (oldInd == ZalriRix.BusinessLogic.LedgerProps.LgrDed[1])
                                {
                                    relTbl = "actrec";
                                }

                                if (oldInd == ZalriRix.BusinessLogic.LedgerProps.LgrDed[2])
                                {
                                    relTbl = "reccln";
                                }

                                if (oldInd == ZalriRix.BusinessLogic.LedgerProps.LgrDed[6])
                                {
                                    relTbl = "actpay";
                                }
                            }
                        }
                        else
                        { // get the control table from old properties for replaced fields
                            // The related field's own properties are read. When that field points
                            // on to another one, the table name is taken from the second RelFld
                            // instead.
                            ZalriRix.DataAccess.MiddleMan.FldPrp tempFinfo = ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(FldInf.RelFld);
                            if (tempFinfo.RelFld.Length > 0)
                            {
                                relTbl = tempFinfo.RelFld.Substring(0, Math.Min(FldInf.RelFld.Length, 6));
                            }
                        }
                        // Part references get their own lookup when the text has no ' - '
                        // separator and Str_Not_Ins returns true against the digits. Other text
                        // goes to the general record path below.
                        if (FldInf.RelFld == "tkfprt.recnum" && TxtStr.IndexOf(" - ") + 1 == 0 && MBString.Str_Not_Ins(0, TxtStr, "1234567890") == true)
                        {
                            // The untrimmed control text is searched and Dbs_Fnd_Prt's result
                            // replaces TxtStr. An empty result skips the inactive test and the
                            // method returns 0 with TxtStr empty.
                            TxtStr = TextX.Text;

                            string originalPartNumber = TxtStr;
                            TxtStr = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Fnd_Prt(TxtStr);
                            if (TxtStr.Length > 0 && isCriteriaRow == false)
                            { // Found a Part.  See if it's inactive and inform user
                                // Only on data-entry rows, a part is refused when TestForInactive
                                // allows the check and the part's inactv column reads 1.
                                // originalPartNumber keeps the user's text for the message.
                                bool testInactive = TestForInactive(connection, TextX, FldInf, relTbl.ToLower());
                                if (testInactive && (MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "tkfprt", "inactv", TxtStr, "recnum")) == 1))
                                {
                                    MBMessageBox.mbMsgBox("Part found for BIN or Alpha Part# " + originalPartNumber + " is inactive and cannot be used.");
                                    TxtStr = string.Empty;
                                    TextX.Text = string.Empty;
                                    return -1;
                                }
                            }
                        }
                        else
                        { // It's a record name 
                            // Text with no space that Str_Not_Ins flags against digits and the
                            // period is resolved as a record name by Dbs_Fnd_Nme. Anything else,
                            // including text already holding a space, is read with Str_Num_Val.
                            if (TxtStr.IndexOf(' ') + 1 == 0 && MBString.Str_Not_Ins(0, TxtStr, "1234567890.") == true)
                            {
                                bool testInactive = TestForInactive(connection, TextX, FldInf, relTbl.ToLower());
                                lngNmb = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Fnd_Nme(connection, relTbl, TxtStr, testInactive, isCriteriaRow);
                            }
                            else
                            {
                                lngNmb = MBString.Str_Num_Val(TxtStr);
                            }
                            // For subcon.recnum, text with ' - ' after its first character and a
                            // ';' after that separator is left exactly as entered, skipping
                            // verification and formatting.
                            if (FldInf.RelFld.ToLower() == "subcon.recnum" && TxtStr.IndexOf(" - ") + 1 > 1 && TxtStr.IndexOf(';') + 1 > TxtStr.IndexOf(" - ") + 1)
                            {
                                // to avoid conflict with CCR999; recnum + ctract; - TABLE_DESCRIPTION, for SUBCON only.                            
                            }
                            else
                            {

                                // Only a positive record number goes on to limit checking,
                                // verification and formatting.
                                if (lngNmb > 0)
                                {
                                    lstRcd = lngNmb;
                                    // relFldDescription is the label chosen from FldDsc, UsrDsc
                                    // and CanDsc, and it is passed to Dbs_Vfy_Rcd.
                                    string relFldDescription = MasterBuilder.Data.DBFunctions.GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc);
                                    bool inactive = false;

                                    if (FldInf.RelFld.Length > 0)
                                    {
                                        // The number is checked against the related field's HghVal
                                        // before any record verification. Over the limit, both the
                                        // text and the control are cleared.
                                        if (ExceedsRelFldMaxValue(FldInf.RelFld, lngNmb))
                                        {
                                            TxtStr = String.Empty;
                                            TextX.Text = String.Empty;
                                            return -1;
                                        }
                                    }

                                    // inactive stays false on criteria rows, so the inactive test
                                    // is requested only for data entry.
                                    if (isCriteriaRow == false)
                                    { // Not a report
                                        inactive = TestForInactive(connection, TextX, FldInf, relTbl.ToLower());
                                    }
                                    // lstRcd and recDsc go in by reference, and the values
                                    // Dbs_Vfy_Rcd leaves in them are what gets formatted below.
                                    // Any nonzero return clears the entry and aborts.
                                    if (MasterBuilder.Data.DBFunctions.Dbs_Vfy_Rcd(connection, relTbl, ref recDsc, ref lstRcd, relFldDescription, inactive) != 0)
                                    {
                                        TxtStr = string.Empty;
                                        TextX.Text = string.Empty;
                                        return -1;
                                    }

                                    // Pick-list fields in the control array named Text1 keep the
                                    // text they already had. All other fields are rewritten as the
                                    // verified number and description.
                                    if (!(FldInf.PckLst == 1 && MasterBuilder.CodePort.ControlArrays.GetControlArrayName(TextX) == "Text1"))
                                    {
                                        int decimals = FldInf.FldDec;
                                        if (decimals == 0)
                                        {
                                            // The number is floored. For example, record 42 with
                                            // description 'Main' becomes '42', with 'Main' sent to
                                            // DscCol when SepDsc is 1, and '42 - Main' otherwise.
                                            if (FldInf.SepDsc == 1)
                                            {
                                                DscCol = recDsc;
                                                TxtStr = Math.Floor(lstRcd).ToString();
                                            }
                                            else
                                            {
                                                TxtStr = Math.Floor(lstRcd).ToString().Trim() + " - " + recDsc;
                                            }
                                        }
                                        else
                                        {
                                            if (FldInf.SepDsc == 1)
                                            {
                                                DscCol = recDsc;
                                                // The pattern has FldDec zeros after the point and
                                                // is passed by ref, as FUsing's signature requires.
                                                string TextXFormat = "###############." + new string('0', FldInf.FldDec);
                                                TxtStr = ZalriRix.ReportManager.ReportUtilities.FUsing(lstRcd.ToString(), ref TextXFormat).Trim();
                                            }
                                            else
                                            {
                                                string TextXFormat = "###############." + new string('0', FldInf.FldDec);
                                                TxtStr = (ZalriRix.ReportManager.ReportUtilities.FUsing(lstRcd.ToString(), ref TextXFormat) + " - " + recDsc).Trim();
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A record number of 0 or less blanks TxtStr but still returns
                                    // 0, so the entry is dropped without an error code.
                                    TxtStr = string.Empty;
                                }
                            }
                        }
                    }

                    // Every non-blank entry that was not rejected ends here, with TxtStr holding
                    // its final text.
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns true only when TextX is a VbxTextBox whose DataChanged is set and whose TabIndex
        /// is not 0, and the field has a RelFld, is not itself named recnum, and refers to a table
        /// that TableHasInactiveColumn accepts. Any other control type gives false. The flag is
        /// handed to the name lookup, the part check and Dbs_Vfy_Rcd.
        /// </summary>
        private static bool TestForInactive(Connection connection, Control TextX, FldPrp FldInf, string relatedTable)
        {
            bool inactive = false;
            if (TextX is ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox)
            {
                ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox sender = (ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox)TextX;
                if (FldInf.RelFld.Length > 0 && sender.DataChanged && sender.TabIndex != 0 && FldInf.FldNme.ToLower() != "recnum" && ZalriRix.DataAccess.MiddleMan.TableHasInactiveColumn(relatedTable.ToLower()))
                {
                    inactive = true;
                }
            }
            return inactive;
        }

        /// <summary>
        /// Reads the related field's properties and returns true, after a message, when its HghVal
        /// is positive and the entry is above it; a HghVal of 0 or less means no limit. For
        /// example, HghVal 99999 with entry 100000 returns true, and the message shows 99,999 in a
        /// comma-grouping culture.
        /// </summary>
        private static bool ExceedsRelFldMaxValue(string relFld, decimal entryValue)
        {
            bool exceeds = false;
            FldPrp relatedFieldInformation = ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(relFld);
            if (relatedFieldInformation.HghVal > 0 && entryValue > relatedFieldInformation.HghVal)
            {
                exceeds = true;
                MBMessageBox.mbMsgBox("Invalid numeric entry. The entry cannot be greater than " + relatedFieldInformation.HghVal.ToString("###,###,##0") + ".");
            }
            return exceeds;
        }

        /// <summary>
        /// Returns -1 for an invalid number and 0 otherwise, and an empty string passes. Dashes are
        /// removed, and exactly nine characters that IsNumeric accepts are required. The US edition
        /// rewrites the number as 3-2-4, so '123456789' becomes '123-45-6789'. The Canadian edition
        /// also requires IsValidCanadianSIN and rewrites as 3-3-3, giving '123-456-789'. Under
        /// other editions a valid entry keeps its typed form, and a malformed one returns -1
        /// without a message.
        /// </summary>
        public static int Frm_Vld_Soc(ref string TxtStr)
        {
            int result = 0;
            bool invalidSin = false;
            if (TxtStr.Length > 0)
            {
                string editedSin = TxtStr.Replace("-", "");
                if (editedSin.Length == 9 && MBString.IsNumeric(editedSin))
                {
                    if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                    {
                        TxtStr = editedSin.Substring(0, 3) + "-" + editedSin.Substring(3, 2) + "-" + editedSin.Substring(5);
                    }
                    else if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    {
                        if (MBString.IsValidCanadianSIN(editedSin))
                        {
                            TxtStr = editedSin.Substring(0, 3) + "-" + editedSin.Substring(3, 3) + "-" + editedSin.Substring(6);
                        }
                        else
                        {
                            invalidSin = true;
                        }
                    }
                }
                else
                {
                    invalidSin = true;
                }
                if (invalidSin)
                {
                    if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                    {
                        MBMessageBox.mbMsgBox("The social security number you entered is not a valid social security number.");
                    }
                    else if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    {
                        MBMessageBox.mbMsgBox("The social insurance number you entered is not a valid social insurance number.");
                    }
                    result = -1;
                }
            }
            return result;
        }

        public static bool IsValidInLineCalculation(string formula, ref string TxtStr, FldPrp FldInf)
        {
            // This overload shows a message and beeps on failure, since it passes skipMessaging as
            // false.
            return IsValidInLineCalculation(formula, ref TxtStr, FldInf, false);
        }

        /// <summary>
        /// Evaluates an arithmetic string with MBString.EvaluateInLineCalc and returns true only
        /// when the result is usable, in which case TxtStr receives the result's default string.
        /// Only the upper limit HghVal is checked, so a result below LowVal still passes here. When
        /// skipMessaging is true, failures make no beep and show no box.
        /// </summary>
        public static bool IsValidInLineCalculation(string formula, ref string TxtStr, FldPrp FldInf, bool skipMessaging)
        {
            bool result = true;
            bool valid = false;
            // The branches below take a false out value as the accept path and a true one as an
            // invalid calculation.
            decimal resultValue = MBString.EvaluateInLineCalc(formula, out valid);
            //If evaluation succeeded
            if (!valid)
            {
                if (resultValue > FldInf.HghVal)
                {
                    result = false;
                    if (!skipMessaging)
                    {
                        SystemSounds.Beep.Play();
                        MBMessageBox.mbMsgBox("The calculated result exceeds the maximum allowed value.");
                    }
                }
                else
                    TxtStr = resultValue.ToString();
            }
            else
            { //Evaluation failed
                result = false;
                if (!skipMessaging)
                {
                    SystemSounds.Beep.Play();
                    MBMessageBox.mbMsgBox("The calculation you entered is not a valid calculation.");
                }
            }
            return result;
        }

        /// <summary>
        /// Trims TxtStr and, when Str_Not_Ins returns false against the digits, reshapes it by
        /// length. Seven characters become '123-4567', ten become '(123) 456-7890', and any other
        /// length is cut to 14 characters. Otherwise the text is returned only trimmed. The result
        /// is written to TxtStr and also returned.
        /// </summary>
        public static string Frm_Fmt_Phn(ref string TxtStr)
        {
            TxtStr = TxtStr.Trim();
            if (MBString.Str_Not_Ins(0, TxtStr, "0123456789") == false)
            {
                switch (TxtStr.Length)
                {
                    case 7:
                        TxtStr = TxtStr.Substring(0, Math.Min(TxtStr.Length, 3)) + "-" + TxtStr.Substring(3);
                        break;
                    case 10:
                        TxtStr = "(" + TxtStr.Substring(0, Math.Min(TxtStr.Length, 3)) + ") " + TxtStr.Substring(3, 3) + "-" + TxtStr.Substring(6, 4);
                        break;
                    default:
                        TxtStr = TxtStr.Substring(0, Math.Min(TxtStr.Length, 14));
                        break;
                }
            }
            return TxtStr;
        }

        public static int Frm_Vld_Chr(ref string TxtStr, ZalriRix.DataAccess.MiddleMan.FldPrp FldInf, string FldNme)
        {
            // This overload shows messages; it is the same as passing skipMessaging as false.
            return Frm_Vld_Chr(ref TxtStr, FldInf, FldNme, false);
        }

        /// <summary>
        /// Returns -1 on rejection and 0 on acceptance. Note that Frm_Txt_Qlt uses the opposite
        /// code, which is why its 0 is mapped to -1 below. FldCse 1 upper-cases the text, 2
        /// lower-cases it, and any other value leaves case alone. The quick-list match runs last,
        /// so it sees the truncated, case-adjusted text.
        /// </summary>
        public static int Frm_Vld_Chr(ref string TxtStr, ZalriRix.DataAccess.MiddleMan.FldPrp FldInf, string FldNme, bool skipMessaging)
        {
            // Length is taken after trimming, so surrounding spaces do not use up FldLen. For
            // example, '  abcdef' with FldLen 4 becomes 'abcd'.
            TxtStr = TxtStr.Trim().Substring(0, Math.Min(TxtStr.Trim().Length, FldInf.FldLen));
            if (TxtStr.IndexOf(" \"") >= 0)
            {
                if (!skipMessaging)
                    MBMessageBox.mbMsgBox("A quote with a preceding space is not allowed.");
                return -1;
            }

            if (TxtStr.IndexOf(" '") >= 0)
            {
                if (!skipMessaging)
                    MBMessageBox.mbMsgBox("An apostrophe with a preceding space is not allowed.");
                return -1;
            }

            string pr = FldInf.SplChk.ToString();

            switch (FldInf.FldCse)
            {
                case 1:
                    TxtStr = TxtStr.ToUpper();
                    break;
                case 2:
                    TxtStr = TxtStr.ToLower();
                    break;
            }

            // Check for quick match
            if (Frm_Txt_Qlt(FldNme, FldInf, ref TxtStr, skipMessaging) == 0)
                return -1;
            return 0;
        }

        public static int Frm_Txt_Qlt(string FldNme, ZalriRix.DataAccess.MiddleMan.FldPrp FldInf, ref string TxtStr)
        {
            // This overload shows the no-match message.
            return Frm_Txt_Qlt(FldNme, FldInf, ref TxtStr, false);
        }

        /// <summary>
        /// Replaces TxtStr with the first quick-list entry that starts with it, ignoring case.
        /// Returns -1 on a match and also when no check applies, meaning empty text or a QwkMtc of
        /// 0. Returns 0 when nothing matches. The list is read from the DtaLin column of the MscTbl
        /// row whose DtaNme equals FldNme upper-cased.
        /// </summary>
        public static int Frm_Txt_Qlt(string FldNme, ZalriRix.DataAccess.MiddleMan.FldPrp FldInf, ref string TxtStr, bool skipMessaging)
        {
            int L3 = 0;
            int L2 = 0;
            string L21 = string.Empty, lineVal = string.Empty, TheId = string.Empty;

            if (TxtStr.Length > 0 && FldInf.QwkMtc != 0)
            {
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    TheId = FldNme.ToUpper();
                    lineVal = GetField(connection, "MscTbl", "DtaLin", TheId, "DtaNme");
                    // Stored entries are separated by CHR165, and turning them into tabs lets
                    // Str_Nxt_Str split them.
                    lineVal = lineVal.Replace(MBString.CHR165, "\t");
                    // The loop ends only on a match or an empty lineVal, so it depends on
                    // Str_Nxt_Str taking each entry out of lineVal through its ref argument.
                    while (lineVal.Length > 0)
                    {
                        L21 = MBString.Str_Nxt_Str(1, ref lineVal, "\t");
                        // This is a prefix test: 'ap' matches 'Apple' but not 'Grape', and the
                        // first matching entry in list order wins.
                        if (L21.ToUpper().IndexOf(TxtStr.ToUpper()) + 1 == 1)
                        {
                            L2 = -1;
                            TxtStr = L21;
                            break;
                        }
                    }
                    // A list with no matching entry, including an empty list, fails with 0.
                    if (L2 == 0)
                    {
                        if (!skipMessaging)
                            MBMessageBox.mbMsgBox("No match found in the quick list!");
                    }
                    else
                        L3 = -1;
                }
            }
            else
                L3 = -1;
            return L3;
        }

        /// <summary>
        /// Key-press filter for a VbxTextBox. KeyAscii set to 0 marks the key as consumed, and
        /// Changes set to -1 marks an edit. Special keys become SendKeys actions: '?' sends F5 to
        /// open the list, Enter sends Tab, and Esc sends Alt+F4. Other keys are checked against the
        /// field's type from Dbs_Get_Prp_New: numeric character filtering and in-line calculation,
        /// plus and minus stepping dates, and a length limit.
        /// </summary>
        public static void Frm_Txt_Lng(ref int Changes, ref int KeyAscii, MasterBuilder.CodePort.Controls.VbxTextBox TextX)
        {
            string S2 = string.Empty;
            FldPrp fldPrp = default(FldPrp);

            // S2 is the trimmed text before this key, and the length tests below add the key to
            // it.
            S2 = TextX.Text.Trim();

            // Backspace is always allowed and always counts as a change.
            if (KeyAscii == 8)
            {
                Changes = -1;
                return;
            }
            // If the field offers no list, '?' leaves the method untouched and Changes is not set.
            if (KeyAscii == 63)
            {
                string tempFldNme = TextX.DataField;
                ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(tempFldNme, ref fldPrp);
                bool isUDFFieldOnTableLookupChoices = ZalriRix.DataAccess.MiddleMan.IsUDFTableName(fldPrp.TblNme);

                string tempTyp = fldPrp.FldTyp;
                if (tempTyp == "C")
                {
                    // Character fields need a quick list and the whole text selected, so '?' can
                    // still be typed inside existing text.
                    if (fldPrp.QwkLst != 0 && TextX.SelectionLength == TextX.Text.Length)
                    {
                        KeyAscii = 0;
                        //Show List
                        System.Windows.Forms.SendKeys.Send("{F5}");
                        return;
                    }
                }
                else
                {
                    // Other types open the list for related fields that are not UDF lookups, or
                    // for the control at index 0 of its array.
                    if ((fldPrp.RelFld.Length > 0 && !isUDFFieldOnTableLookupChoices) || MasterBuilder.CodePort.ControlArrays.GetControlIndex(TextX) == 0)
                    {
                        KeyAscii = 0;
                        //Show List
                        System.Windows.Forms.SendKeys.Send("{F5}");
                        return;
                    }
                }
            }
            else if (KeyAscii == 13)
            { //Enter pressed - do not move to next control if multi-line text box
                // In a multi-line box Enter is left unchanged. Changes is set on neither path.
                if (TextX.Multiline == false)
                {
                    KeyAscii = 0;
                    //Move to next control (this is real ugly, but appears to be the only way to do it)
                    System.Windows.Forms.SendKeys.Send("{TAB}");
                    return;
                }
            }
            else if (KeyAscii == 27)
            {//ESC
                KeyAscii = 0;
                //Close the form
                System.Windows.Forms.SendKeys.Send("%{F4}");
                return;
            }
            else
            {
                string tempFldNme = TextX.DataField;
                ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(tempFldNme, ref fldPrp);
                bool isUDFFieldOnTableLookupChoices = ZalriRix.DataAccess.MiddleMan.IsUDFTableName(fldPrp.TblNme);
                switch (fldPrp.FldTyp)
                {
                    case "N":
                        // Ctrl+Z, Ctrl+X, Ctrl+C and Ctrl+V (26, 24, 3, 22) bypass this filter.
                        // Whole-number fields accept only digits and commas, while decimal fields
                        // also accept the period and the four operators. Any other key beeps and
                        // returns at once.
                        if (KeyAscii != 26 && KeyAscii != 24 && KeyAscii != 3 && KeyAscii != 22 && (fldPrp.RelFld.Length == 0 || isUDFFieldOnTableLookupChoices))
                        {
                            int tempFldDec = fldPrp.FldDec;
                            if (tempFldDec == 0)
                            {
                                string hrx = "0123456789,";
                                char temp = Convert.ToChar(KeyAscii);
                                if (hrx.IndexOf(temp.ToString()) + 1 == 0)
                                {
                                    SystemSounds.Beep.Play();
                                    KeyAscii = 0;
                                    return;
                                }
                            }
                            else
                            {
                                string allowedChars = "0123456789,.*/-+";
                                char temp = Convert.ToChar(KeyAscii);
                                if (allowedChars.IndexOf(temp.ToString()) + 1 == 0)
                                {
                                    SystemSounds.Beep.Play();
                                    KeyAscii = 0;
                                    return;
                                }
                            }
                        }

                        // In a decimal field, operator keys trigger calculation. '*' and '-' count
                        // only when text already exists, so a leading '-' is typed as a sign.
                        if (fldPrp.FldDec > 0 && ((fldPrp.RelFld.Length == 0 || isUDFFieldOnTableLookupChoices)) && (KeyAscii == 41 || (KeyAscii == 42 && TextX.Text.Length > 0) || KeyAscii == 43 || KeyAscii == 47 || (KeyAscii == 45 && TextX.Text.Length > 0)))
                        {
                            // On forms Frm9_5 and Frm9_3 with the caret at the end, the text plus
                            // the operator goes to the Calculator form through
                            // GlobalConstants.ClcTxt. Its answer comes back in ClcPst and is
                            // posted, with an Enter sent, unless its length exceeds HghVal.
                            if (TextX.FindForm().Name == "Frm9_5" || TextX.FindForm().Name == "Frm9_3")
                            {
                                if (TextX.SelectionStart == TextX.Text.Length)
                                {
                                    GlobalConstants.ClcTxt = TextX.Text + System.Convert.ToChar(KeyAscii);
                                    KeyAscii = 0;
                                    Frm_Shw_Frm(MasterBuilder.Forms.Common.Calculator.DefInstance, 1);
                                    if (GlobalConstants.ClcPst.Length > 0 && TextX.Enabled == true)
                                    {
                                        if (GlobalConstants.ClcPst.Length > fldPrp.HghVal)
                                        {
                                            SystemSounds.Beep.Play();
                                            MBMessageBox.mbMsgBox("The entry is too long!");
                                        }
                                        else
                                        {
                                            TextX.Text = GlobalConstants.ClcPst;
                                            System.Windows.Forms.SendKeys.Send("{ENTER}");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Elsewhere, an operator typed when the text already holds one
                                // evaluates the text first and then appends the new operator. For
                                // example, '10+5' followed by '*' becomes '15*'. The key is
                                // consumed even when evaluation fails, and text with no operator
                                // lets the key through.
                                if (MBString.Str_Ins_Tbl(1, S2, "+-*/") > -1)
                                {
                                    if (IsValidInLineCalculation(S2, ref S2, fldPrp))
                                    {
                                        TextX.Text = S2 + System.Convert.ToChar(KeyAscii);
                                        TextX.SelectionStart = TextX.Text.Length;
                                    }
                                    KeyAscii = 0;
                                }
                            }
                        }
                        break;
                    case "D":
                        // Date fields react only when the control's back color differs from the
                        // form's. '+' and '-' then move the date one day forward or back, and an
                        // empty result from AddDays leaves the text unchanged. When the colors
                        // match, the method returns at once, skipping the length check and
                        // Changes.
                        if (TextX.BackColor != TextX.FindForm().BackColor)
                        {
                            if (KeyAscii == 43)
                            {
                                KeyAscii = 0;
                                S2 = ZalriRix.DateUtilities.MBDate.AddDays(S2, 1);
                                if (S2 != string.Empty)
                                {
                                    TextX.Text = S2;
                                }
                            }
                            if (KeyAscii == 45)
                            {
                                KeyAscii = 0;
                                S2 = ZalriRix.DateUtilities.MBDate.AddDays(S2, -1);
                                if (S2 != string.Empty)
                                {
                                    TextX.Text = S2;
                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                        break;
                }

                string tempFldTyp = fldPrp.FldTyp;
                // F and M types get no length limit here. T allows at most 7 characters, and every
                // other type is capped at FldLen. The limit applies only with nothing selected.
                if (tempFldTyp != "F" && tempFldTyp != "M")
                {
                    if (tempFldTyp == "T")
                    {
                        if (TextX.SelectionLength == 0)
                        {
                            if ((S2 + System.Convert.ToChar(KeyAscii)).Length > 7)
                            {
                                SystemSounds.Beep.Play();
                                KeyAscii = 0;
                            }
                        }
                    }
                    else
                    {
                        if (KeyAscii > 0)
                        {
                            int tempKeyAscii = KeyAscii;

                            if (TextX.SelectionLength == 0)
                            {
                                // An over-length key is refused, except in non-related numeric
                                // fields with decimals other than 3 whose text plus the key
                                // contains an operator. This lets a formula run past FldLen before
                                // it is evaluated.
                                if ((S2 + System.Convert.ToChar(KeyAscii)).Length > fldPrp.FldLen)
                                {
                                    bool allowPlus = false;
                                    if (fldPrp.FldTyp == "N" && (fldPrp.RelFld.Length == 0 || isUDFFieldOnTableLookupChoices) && fldPrp.FldDec > 0 && fldPrp.FldDec != 3)
                                    { // Allow functions
                                        if (MBString.Str_Ins_Tbl(1, S2 + System.Convert.ToChar(KeyAscii), "+-*/") > -1)
                                        {
                                            allowPlus = true;
                                        }
                                    }

                                    if (!allowPlus)
                                    {
                                        SystemSounds.Beep.Play();
                                        KeyAscii = 0;
                                    }
                                }
                            }
                        }
                    }
                }

                // Changes is set for every key that reaches this point, including keys just
                // refused by the length limit, whenever the back color differs from the form's.
                if (TextX.BackColor != TextX.FindForm().BackColor)
                {
                    Changes = -1;
                }
            }
        }

        /// <summary>
        /// Runs a type-specific check on the control's text. On success it returns -1 and writes
        /// the normalized text back to the control. On failure it returns 0, mostly after a
        /// message, and puts focus back through Frm_Set_Fcs. Field types without a check pass
        /// unchanged.
        /// </summary>
        public static int Frm_Vfy_Sel(MasterBuilder.CodePort.Controls.VbxTextBox TextX)
        {
            int result = 0;
            string minText = string.Empty;
            string hrText = string.Empty;
            decimal cntr;  // or min
            int ampTm = 0;
            decimal cntr1; // or hours
            int dotCol;
            string amPmStr = string.Empty;
            string holdStr = string.Empty;

            holdStr = TextX.Text;
            string tempStr = TextX.DataField;
            FldPrp tempStr2 = ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(tempStr);
            if (tempStr2.FldTyp == "R")
            {
                holdStr = TextX.Text;
                // Type R is checked by Dte_Chk_Trm on the control itself, and on success the text
                // saved before the call is put back.
                if (DateFunctions.Dte_Chk_Trm(TextX) == 0)
                {
                    Frm_Set_Fcs(TextX);
                    return result;
                }
                else
                {
                    TextX.Text = holdStr;
                }
            }
            else
            {
                if (tempStr2.FldTyp == "C" || tempStr2.FldTyp == "I")
                {
                    holdStr = holdStr.Substring(0, Math.Min(holdStr.Length, tempStr2.FldLen));
                }
                else
                {
                    if (tempStr2.FldTyp == "D")
                    {
                        // An empty result from FormatDate is treated as an invalid date.
                        holdStr = ZalriRix.DateUtilities.MBDate.FormatDate(holdStr);
                        if (holdStr == string.Empty)
                        {
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
                            Frm_Set_Fcs(TextX);
                            return result;
                        }
                    }
                    else
                    {
                        if (tempStr2.FldTyp == "N" || tempStr2.FldTyp == "X")
                        {
                            // Blank numeric entries pass. Otherwise the value must lie between
                            // LowVal and HghVal and pass the Str_Not_Ins test against digits,
                            // comma, period and minus.
                            if (holdStr.Trim().Length > 0)
                            {
                                if (MBString.Str_Num_Val(holdStr) < tempStr2.LowVal || MBString.Str_Num_Val(holdStr) > tempStr2.HghVal)
                                {
                                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to enter a valid number.");
                                    Frm_Set_Fcs(TextX);
                                    return result;
                                }
                                if (MBString.Str_Not_Ins(0, holdStr.Trim(), "1234567890,.-") == true)
                                {
                                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to enter a valid number.");
                                    Frm_Set_Fcs(TextX);
                                    return result;
                                }
                            }
                        }
                        else
                        {
                            if (tempStr2.FldTyp == "S")
                            {
                                holdStr = holdStr.Trim().ToUpper();
                                // The lookup appends a comma so that only whole codes match. The
                                // length-1 test is still needed because a single 'L' is found
                                // inside 'AL,'. An empty entry finds ',' and passes.
                                if ("AL,AK,AR,AZ,CA,CO,CT,DE,DC,FL,GA,HI,ID,IL,IN,IA,KS,KY,LA,ME,MD,MA,MI,MN,MS,MO,MT,NE,NH,NJ,NM,NV,NY,NC,ND,OH,OK,OR,PA,RI,SC,SD,TN,TX,UT,VT,VA,WA,WV,WI,WY,PR,GU,VI,AB,BC,MB,NB,NL,NS,NT,NU,ON,PE,QC,SK,YT,"
                                    .IndexOf(holdStr + ",") + 1 == 0 || holdStr.Length == 1)
                                {
                                    // The US edition rejects any code not in the list. Editions
                                    // other than US and Canada accept it without a message.
                                    if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                                    {
                                        MBMessageBox.mbMsgBox("The state you entered is not a valid state.");
                                        Frm_Set_Fcs(TextX);
                                        return result;
                                    }
                                    else if (MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                    {
                                        // In the Canadian edition, the only accepted codes outside
                                        // the list are US and ZZ, and only in the EMPLOY.TAXSTE or
                                        // PAYREC.TAXSTE fields.
                                        if (TextX.DataField.ToUpper() != "EMPLOY.TAXSTE" && TextX.DataField.ToUpper() != "PAYREC.TAXSTE" || holdStr.ToUpper() != "US" && holdStr.ToUpper() != "ZZ")
                                        {
                                            MBMessageBox.mbMsgBox("The province you entered is not a valid province.");
                                            Frm_Set_Fcs(TextX);
                                            return result;
                                        }                                        
                                    }
                                }
                            }
                            else
                            {
                                if (tempStr2.FldTyp == "T")
                                {
                                    holdStr = holdStr.Trim().ToUpper();
                                    // A trailing AM or PM is set aside, and the text is cut to its
                                    // first five characters before parsing.
                                    if (holdStr.EndsWith("AM") || holdStr.EndsWith("PM"))
                                    {
                                        amPmStr = holdStr.Substring(holdStr.Length - Math.Min(holdStr.Length, 2));
                                        holdStr = holdStr.Substring(0, Math.Min(holdStr.Length, 5));
                                    }
                                    if (holdStr.Length > 0)
                                    {
                                        dotCol = MBString.Str_Ins_Tbl(1, holdStr, ".:");
                                        // With a '.' or ':' separator, the parts on either side
                                        // give the hours and minutes. A minute part beginning with
                                        // '0' sets ampTm, which governs the padding below.
                                        if (dotCol > 0)
                                        {
                                            cntr1 = Math.Floor(MBString.Str_Num_Val(holdStr.Substring(0, Math.Min(holdStr.Length, dotCol - 1))));
                                            if (holdStr.Substring(dotCol).StartsWith("0"))
                                            {
                                                ampTm = -1;
                                            }
                                            cntr = Math.Floor(MBString.Str_Num_Val(holdStr.Substring(dotCol)));
                                        }
                                        else
                                        {
                                            // Without a separator only four characters are
                                            // accepted, read as hours then minutes. For example,
                                            // '1415' gives hours 14 and minutes 15.
                                            if (holdStr.Length == 4)
                                            {
                                                cntr1 = Math.Floor(MBString.Str_Num_Val(holdStr.Substring(0, Math.Min(holdStr.Length, 2))));
                                                if (holdStr.Substring(holdStr.Length - Math.Min(holdStr.Length, 2)).StartsWith("0"))
                                                {
                                                    ampTm = -1;
                                                }
                                                cntr = Math.Floor(MBString.Str_Num_Val(holdStr.Substring(holdStr.Length - Math.Min(holdStr.Length, 2))));
                                            }
                                            else
                                            {
                                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Entry is not a valid time.");
                                                string TextXName = TextX.Name.ToUpper();
                                                // Controls named TEXT2 to TEXT5 are also emptied
                                                // before focus returns.
                                                if (TextXName == "TEXT2" || TextXName == "TEXT3" || TextXName == "TEXT4" || TextXName == "TEXT5")
                                                {
                                                    TextX.Text = "";
                                                }
                                                Frm_Set_Fcs(TextX);
                                                return result;
                                            }
                                        }
                                        // Hours up to 24 pass this test, and 24 later becomes 12
                                        // PM.
                                        if (cntr1 > 24 || cntr > 59 || cntr1 < 0 || cntr < 0)
                                        {
                                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("The time you entered is not a valid time.");
                                            Frm_Set_Fcs(TextX);
                                            return result;
                                        }
                                        // Hours above 12 become PM whatever suffix was typed. With
                                        // no suffix, hours 7 to 11 are AM and the rest are PM. For
                                        // example, '1415' gives '02:15 PM' and '0930' gives '09:30
                                        // AM'.
                                        if (cntr1 > 12)
                                        {
                                            cntr1 = cntr1 - 12;
                                            amPmStr = "PM";
                                        }
                                        else
                                        {
                                            if (amPmStr.Length == 0)
                                            {
                                                if (cntr1 > 6 && cntr1 < 12)
                                                {
                                                    amPmStr = "AM";
                                                }
                                                else
                                                {
                                                    amPmStr = "PM";
                                                }
                                            }
                                        }
                                        hrText = cntr1.ToString();
                                        minText = cntr.ToString();

                                        if (hrText.Length == 1)
                                        {
                                            hrText = '0' + hrText;
                                        }

                                        // A single minute digit counts as tens unless it was typed
                                        // with a leading zero: a minute part '5' becomes '50',
                                        // while '05' stays '05'.
                                        if (minText.Length == 1)
                                        {
                                            if (ampTm == 0)
                                            {
                                                minText = minText + '0';
                                            }
                                            else
                                            {
                                                minText = '0' + minText;
                                            }
                                        }
                                        holdStr = hrText + ':' + minText + ' ' + amPmStr;
                                    }
                                }
                                else
                                {
                                    if (tempStr2.FldTyp == "Y")
                                    {
                                        holdStr = holdStr.Trim().ToUpper();
                                        // Only the first character is tested, so 'yes' passes and
                                        // is stored as 'YES'.
                                        if (holdStr.Substring(0, Math.Min(holdStr.Length, 1)) != "Y" && holdStr.Substring(0, Math.Min(holdStr.Length, 1)) != "N" && holdStr.Substring(0, Math.Min(holdStr.Length, 1)) != "")
                                        {
                                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("The entry needs to be either 'Y' or 'N'.");
                                            Frm_Set_Fcs(TextX);
                                            return result;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reaching here means success, and the normalized text replaces the control's text.
            result = -1;
            TextX.Text = holdStr;
            return result;
        }

        /// <summary>
        /// Each Frm_Vfy_Txt overload fills in one default and forwards to a longer overload:
        /// skipSetCompoundIndex false, editedRecordToVoid 0, controllingAccount empty,
        /// skipRequiredFieldsCheck false.
        /// </summary>
        public static int Frm_Vfy_Txt(Form FormX, decimal RcdNb, decimal VndNum)
        {
            return Frm_Vfy_Txt(FormX, RcdNb, VndNum, false);
        }

        public static int Frm_Vfy_Txt(Form FormX, decimal RcdNb, decimal VndNum, bool skipSetCompoundIndex)
        {
            return Frm_Vfy_Txt(FormX, RcdNb, VndNum, skipSetCompoundIndex, 0);
        }

        public static int Frm_Vfy_Txt(Form FormX, decimal RcdNb, decimal VndNum, bool skipSetCompoundIndex, decimal editedRecordToVoid)
        {
            return Frm_Vfy_Txt(FormX, RcdNb, VndNum, skipSetCompoundIndex, editedRecordToVoid, string.Empty);
        }

        /// <summary>
        /// Takes skipRequiredFieldsCheck while controllingAccount defaults to empty.
        /// </summary>
        public static int Frm_Vfy_Txt(Form FormX, decimal RcdNb, decimal VndNum, bool skipSetCompoundIndex, decimal editedRecordToVoid, bool skipRequiredFieldsCheck)
        {
            return Frm_Vfy_Txt(FormX, RcdNb, VndNum, skipSetCompoundIndex, editedRecordToVoid, string.Empty, skipRequiredFieldsCheck);
        }
        /// <summary>
        /// Takes controllingAccount while skipRequiredFieldsCheck defaults to false.
        /// </summary>
        public static int Frm_Vfy_Txt(Form FormX, decimal RcdNb, decimal VndNum, bool skipSetCompoundIndex, decimal editedRecordToVoid, string controllingAccount)
        {
            return Frm_Vfy_Txt(FormX, RcdNb, VndNum, skipSetCompoundIndex, editedRecordToVoid, controllingAccount, false);
        }

    }
}
