/*
 * Validates the data-entry controls of a Windows Forms form against the field properties looked up
 * for each control's data field, and saves cost type names to the database. Frm_Vfy_Txt may first
 * copy certain numeric control values into GlobalConstants. It then walks every nested control:
 * text boxes get a required check, a type-specific format check, a duplicate record# check and a
 * uniqueness check; spell-checker boxes get a required check and letter-case conversion; combo
 * boxes get a required-selection check. The first failing check shows a message, usually focuses
 * the control, and ends the walk with 0, while a full pass returns -1. HasUDFRequiredFields runs a
 * similar required check over custom fields, and Frm_Cst_Typ writes four cost type names and their
 * field descriptions in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.AppInit.Plugin;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.DRT;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.MultiCurrency;
using ZalriRix.MasterBuilder.SupportingForms.TabbedSelectForm;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;

namespace ZalriRix.MasterBuilder.UIManagement
{
    partial class FormManager
    {

        /// <summary>
        /// Verifies if a form is properly filled out.
        /// </summary>
        /// <param name="FormX">The form to verify</param>
        /// <param name="RcdNb">The record # context of the form where the verification needs to extend</param>
        /// <param name="VndNum">The vendor number used to qualify Vendor parts</param>
        /// <param name="skipSetCompoundIndex">After script transfer, there's a known issue where the global variables
        /// are cleared even though the form has just been verified. Because of this, we need a way to skip
        /// the setting of compound indices in these scenarios with this param.</param>
        /// <param name="controllingAccount">The record's controlling account. 
        /// This is used to qualify the existing record# check for subaccounts.</param>
        public static int Frm_Vfy_Txt(System.Windows.Forms.Form FormX, decimal RcdNb, decimal VndNum, bool skipSetCompoundIndex, decimal editedRecordToVoid, string controllingAccount, bool skipRequiredFieldsCheck)
        {
            // _retValue is never assigned again, so every goto RTRN returns 0, which means a check
            // failed; only a full pass reaches the -1 below.
            int _retValue = default(int);
            string _unqKey = String.Empty;
            string TexTyp = String.Empty;
            string TblDtt = String.Empty;
            string StrNeX = String.Empty;
            // One FldInf is shared by all controls in the loop. Each Dbs_Get_Prp_New call
            // overwrites it with the properties of the current data field.
            MiddleMan.FldPrp FldInf = default(MiddleMan.FldPrp);

            //After script transfer, there's a known issue where the global variables
            //are cleared even though the form has just been verified. Because of this, skip the
            // setting of compound indices in these scenarios
            if (!skipSetCompoundIndex)
            {
                // This runs over the whole form before the validation loop starts, so the global
                // values are already in place when the first field is checked.
                SetCompoundIndexGlobalConstants(FormX, FldInf);
            }

            List<Control> allChidControls = new List<System.Windows.Forms.Control>();
            // Collects controls at every nesting depth, so boxes inside panels or tabs are checked
            // too. Only VbxTextBox, WpfTextBox and VbxComboBox are acted on below; other control
            // types pass through untouched.
            ControlArrays.GetNestedChildControls(FormX, allChidControls);

            foreach (Control crtLtmControl in allChidControls)
            {
                //Get dataField
                string tableDotField = TypeResolver.GetControlDataField(crtLtmControl);

                #region text boxes
                if (crtLtmControl is VbxTextBox)
                {
                    // The trimmed text is the working value. Validators below may rewrite it
                    // through ref, and it is written back to the control once all checks pass.
                    StrNeX = crtLtmControl.Text.ToString().Trim();
                    TblDtt = ((VbxTextBox)crtLtmControl).DataField;

                    // Do Something With The Text Here
                    if (TblDtt.Length > 0)
                    {
                        // Fills FldInf with the properties of TblDtt that every check below reads.
                        MiddleMan.Dbs_Get_Prp_New(ref TblDtt, ref FldInf);

                        //Nothing in control ?
                        if (StrNeX == string.Empty)
                        {
                            //Check only if needed
                            if (skipRequiredFieldsCheck ||
                                (crtLtmControl.Tag != null && crtLtmControl.Tag.ToString() == "SkipRequiredCheck") ||
                                !MissingRequiredField(FldInf, crtLtmControl, TblDtt))
                            {
                                // An empty box passes in three cases: the caller asked to skip
                                // required checks, its Tag is "SkipRequiredCheck", or
                                // MissingRequiredField reports nothing. A passing empty box gets
                                // no further checks. Otherwise the message has already been shown,
                                // and the method only returns 0.
                                continue;
                            }
                            //Good Bye...
                            goto RTRN;
                        }
                        string OlsNem = string.Empty;

                        //Valid Entry

                        string DBS_FLD = StrNeX;
                        // Remembers the DataChanged flag before validation can change the text, so
                        // the flag can be restored below if the value turns out to be effectively
                        // unchanged.
                        bool SmeTst = ((VbxTextBox)crtLtmControl).DataChanged;

                        // Each case runs the validator for the field's type letter; for most, a
                        // nonzero result focuses the control and returns 0. Type letters with no
                        // case here get no format check.
                        switch (FldInf.FldTyp)
                        {
                            case "A":
                                // Bank Check
                                if (Frm_Vld_Bnk(ref StrNeX) != 0)
                                {
                                    Frm_Set_Fcs(crtLtmControl);
                                    goto RTRN;
                                }
                                break;
                            case "B":
                                // Driver Number Check
                                if (Frm_Vld_Drt(StrNeX) != 0)
                                {
                                    Frm_Set_Fcs(crtLtmControl);
                                    goto RTRN;
                                }
                                break;
                            case "C":
                                // Chart Check
                                if (Frm_Vld_Chr(ref StrNeX, FldInf, TblDtt) != 0)
                                {
                                    Frm_Set_Fcs(crtLtmControl);
                                    goto RTRN;
                                }
                                break;
                            case "D":
                                // Date Check
                                if (Frm_Vld_Dte(ref StrNeX) != 0)
                                {
                                    Frm_Set_Fcs(crtLtmControl);
                                    goto RTRN;
                                }
                                break;
                            case "G":
                                // Social Security Number Check
                                if (Frm_Vld_Soc(ref StrNeX) != 0)
                                {
                                    Frm_Set_Fcs(crtLtmControl);
                                    goto RTRN;
                                }
                                break;
                            case "I":
                                //Integer number Check
                                if (MBString.Str_Not_Ins(0, StrNeX, "0123456789"))
                                {
                                    // Rejected when Str_Not_Ins reports a character outside the
                                    // digit string, with a message and focus on the box.
                                    MBMessageBox.mbMsgBox("You need to enter numbers only.");
                                    Frm_Set_Fcs(crtLtmControl);
                                    goto RTRN;
                                }
                                break;
                            case "N":
                                // Number Check                                
                                OlsNem = ((VbxTextBox)crtLtmControl).DataField;

                                // Fields whose names end in one of these six suffixes skip
                                // Frm_Vld_Num. They still reach the uniqueness check after the
                                // switch.
                                if (!OlsNem.EndsWith("actprd")
                                    && !OlsNem.EndsWith("actper")
                                    && !OlsNem.EndsWith("status")
                                    && !OlsNem.EndsWith("srcnum")
                                    && !OlsNem.EndsWith("prvsts")
                                    && !OlsNem.EndsWith("inactv"))  //CR0571 CLEAR Off-Cycle Run
                                {
                                    if (Frm_Vld_Num(ref StrNeX, crtLtmControl, FldInf, ref _unqKey) != 0)
                                    {
                                        Frm_Set_Fcs(crtLtmControl);
                                        goto RTRN;
                                    }
                                }



                                // The duplicate record# check applies only to "...recnum" fields
                                // in text boxes that are enabled, editable and not grid cells.
                                if (OlsNem.EndsWith("recnum") == true && crtLtmControl.Enabled == true && ((VbxTextBox)crtLtmControl).ReadOnly == false && ((VbxTextBox)crtLtmControl).IsGridTextBox == false)  // Only check duplicate record# for regular edit textboxes.
                                {
                                    //if identity field, clear the entered value
                                    string tableName = OlsNem.Substring(0, 6);
                                    // Splits the data field by position, assuming a six-letter
                                    // table name and one separator character: "lgrsub.recnum"
                                    // gives table "lgrsub" and field "recnum".
                                    string fieldName = OlsNem.Substring(7);
                                    bool isIdField = MiddleMan.IsIdentityField(tableName, fieldName);
                                    if (isIdField)
                                    {
                                        // For an identity column the typed value is dropped. The
                                        // empty value is written back below and then goes through
                                        // the required check there.
                                        StrNeX = string.Empty;
                                    }
                                    else
                                    {
                                        Dictionary<string, string> dctKeyPairs = new Dictionary<string, string>();
                                        // A subaccount number is checked within its controlling
                                        // account: for LGRSUB with a non-empty controllingAccount,
                                        // the lookup keys on both ctract and recnum. Every other
                                        // case keys on the field name alone.
                                        if (controllingAccount.Length > 0 && tableName.ToUpper() == "LGRSUB")
                                        {
                                            dctKeyPairs.Add("ctract", controllingAccount);
                                            dctKeyPairs.Add("recnum", StrNeX);
                                        }
                                        else
                                        {
                                            dctKeyPairs.Add(fieldName, StrNeX);
                                        }

                                        using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                                        {
                                            // A match means the typed number already belongs to a
                                            // stored record. The box is cleared, the message is
                                            // shown, and the method returns 0.
                                            if (MiddleMan.RecordExists(conn, tableName, dctKeyPairs) == true)
                                            {
                                                string messageStr = "Unable to save. This record# is an existing record. The record# has been cleared.";
                                                // The copy/new/paste advice is appended for every
                                                // table except LGRSUB and LGRACT.
                                                if (tableName.ToUpper() != "LGRSUB" && tableName.ToUpper() != "LGRACT")
                                                {
                                                    messageStr = messageStr + " Use the copy, new and paste buttons to assign this information to a new record.";
                                                }
                                                crtLtmControl.Text = String.Empty;
                                                MBMessageBox.mbMsgBox(messageStr, 0, "");
                                                goto RTRN;
                                            }
                                        }
                                    }
                                }


                                break;
                            case "P":
                                // Phone Number Check
                                StrNeX = Frm_Fmt_Phn(ref StrNeX);
                                break;
                            case "R":
                                // Read Only Field
                                StrNeX = crtLtmControl.Text;

                                if (DateFunctions.Dte_Chk_Trm(crtLtmControl) == 0)
                                {
                                    goto RTRN;
                                }
                                StrNeX = StrNeX.ToUpper();
                                break;
                            case "S":
                                // State Check
                                if (Frm_Vld_Ste(ref StrNeX, ref FldInf, TblDtt) != 0)
                                {
                                    Frm_Set_Fcs(crtLtmControl);
                                    goto RTRN;
                                }
                                break;
                            case "T":
                                // Time Check
                                if (Frm_Vld_Tim(ref StrNeX) != 0)
                                {
                                    Frm_Set_Fcs(crtLtmControl);
                                    goto RTRN;
                                }
                                break;
                            case "Y":
                                // Yes/No Check
                                if (Frm_Vld_Yes(ref StrNeX) != 0)
                                {
                                    Frm_Set_Fcs(crtLtmControl);
                                    goto RTRN;
                                }
                                break;
                            case "Z":
                                // Postal (Zip) Code Check
                                bool isCanada = false;
                                // The postal code format depends on the product edition; only the
                                // Canada edition passes true.
                                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                    isCanada = true;
                                StrNeX = MBString.FormatPostalCode(StrNeX, isCanada);
                                // Unlike the other validators in this switch, Frm_Txt_Qlt stops
                                // the check when it returns 0.
                                if (Frm_Txt_Qlt(TblDtt, FldInf, ref StrNeX) == 0)
                                {
                                    goto RTRN;
                                }
                                break;
                        }

                        // && binds before ||, so the check runs when UsrUnq is 1, or when UsrUnq
                        // is -1 and ReqUnq is 1. For example, UsrUnq -1 with ReqUnq 0 skips it,
                        // and UsrUnq 0 with ReqUnq 1 also skips it.
                        if (FldInf.UsrUnq == 1 || FldInf.UsrUnq == -1 && FldInf.ReqUnq == 1)
                        {
                            //allow editing of the same record. needed for recurring rates
                            if (!(Frm_Vld_Unq(StrNeX, FldInf, TblDtt, RcdNb, VndNum, editedRecordToVoid)))
                            {
                                Frm_Set_Fcs(crtLtmControl);
                                goto RTRN;
                            }
                        }

                        // Nothing In Control Now?
                        if (StrNeX == string.Empty && crtLtmControl.Text.Length > 0)
                        {
                            // This branch is reached only when a validator emptied a box that had
                            // text. The box is cleared first, and then the required check may stop
                            // the method.
                            crtLtmControl.Text = StrNeX;//always b4 CHK_RQD? - fixed the issue with trans#
                            if (MissingRequiredField(FldInf, crtLtmControl, TblDtt))
                            {
                                goto RTRN;
                            }
                        }

                        //Set it
                        crtLtmControl.Text = StrNeX;

                        //Revert back to original dataChanged, if any?
                        bool DtaChd = DBS_FLD == StrNeX;

                        // DtaChd is true when the value is unchanged. If validation only
                        // reformatted it, the type cases below may still judge it the same. In
                        // that case the DataChanged flag captured before validation is put back,
                        // so a reformat alone does not mark the record as edited.
                        if (!DtaChd)
                        {
                            switch (FldInf.FldTyp)
                            {
                                case "Y":
                                    // Yes/No values count as unchanged when their first characters
                                    // match exactly. Stored "Yes" against typed "Yup" counts as
                                    // unchanged, but "y" against "Yes" does not, because the
                                    // comparison is case-sensitive.
                                    if (StrNeX.Length > 1)
                                    {
                                        //Actually compare only the very 1st letter
                                        DtaChd = DBS_FLD.Substring(0, 1) == StrNeX.Substring(0, 1);
                                    }
                                    break;
                                case "N":

                                    // Doesn't apply globally (temporary fix):
                                    OlsNem = ((VbxTextBox)crtLtmControl).DataField;
                                    if (!OlsNem.EndsWith("actprd")
                                            && !OlsNem.EndsWith("actper")
                                            && !OlsNem.EndsWith("status")
                                            && !OlsNem.EndsWith("srcnum")
                                            && !OlsNem.EndsWith("prvsts")
                                            && !OlsNem.EndsWith("inactv"))  //CR0571 CLEAR Off-Cycle Run
                                    {
                                        // Numeric fields compare by parsed value, so texts that
                                        // differ only in formatting count as unchanged. The six
                                        // excluded suffixes keep the plain string comparison made
                                        // above.
                                        DtaChd = MBString.Str_Num_Val(DBS_FLD) == MBString.Str_Num_Val(StrNeX);
                                    }
                                    break;
                            }

                            //Toggle dataChanged, it alters the record when parentFormSetDefault() is called
                            if (DtaChd)
                            {
                                ((VbxTextBox)crtLtmControl).DataChanged = SmeTst;
                            }
                        }
                    }
                }
                #endregion

                #region spell checker
                else if (crtLtmControl is WpfTextBox)
                {
                    // Spell-checker boxes get only a required check and letter-case conversion,
                    // with no type or uniqueness checks.
                    StrNeX = crtLtmControl.Text.ToString().Trim();
                    TblDtt = ((WpfTextBox)crtLtmControl).DataField;

                    // Do Something With The Text Here
                    if (TblDtt.Length > 0)
                    {
                        MiddleMan.Dbs_Get_Prp_New(ref TblDtt, ref FldInf);

                        // Unlike plain text boxes, an empty required spell-checker box is reported
                        // whatever its control array name, and neither skipRequiredFieldsCheck nor
                        // the Tag is consulted.
                        if (StrNeX == string.Empty && MissingRequiredField_SpellChecker(FldInf, crtLtmControl, TblDtt))
                        {
                            //Good Bye...
                            goto RTRN;
                        }
                    }

                    // This switch runs even when DataField is empty, and then reads whatever
                    // FldInf holds from the last lookup. Case 1 or 2 writes the trimmed, converted
                    // text back; any other value leaves the control text as it was.
                    switch (FldInf.FldCse)
                    {
                        case 1: // Upper Case
                            crtLtmControl.Text = StrNeX.ToUpper();
                            break;
                        case 2: // Lower Case
                            crtLtmControl.Text = StrNeX.ToLower();
                            break;
                        default:
                            // Leave The Way It Is
                            break;
                    }
                }
                #endregion

                #region combo boxes
                else if (crtLtmControl is VbxComboBox)
                {
                    // Only combo boxes with nothing selected are checked; any selection passes.
                    if (((VbxComboBox)crtLtmControl).SelectedIndex == -1)
                    {
                        TblDtt = ((VbxComboBox)crtLtmControl).DataField;
                        if (TblDtt.Length > 0)
                        {
                            MiddleMan.Dbs_Get_Prp_New(TblDtt, ref FldInf);

                            if (Frm_Chk_Rqd(FldInf, TblDtt))
                            {
                                // The field label for the message is chosen from the three
                                // descriptions FldDsc, UsrDsc and CanDsc.
                                TexTyp = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc);

                                MBMessageBox.mbMsgBox("You need to select a '" + TexTyp + "' from the list.");
                                Frm_Set_Fcs(crtLtmControl);
                                goto RTRN;
                            }

                        }
                    }
                }
                #endregion
            }

            allChidControls.Clear();
            // -1 marks a full pass over every control; each early exit above returns 0 instead.
            return -1;

        RTRN:
            return _retValue;
        }


        //This function is used to verify all UDFs in a data entry form.
        //The function does a basic REQUIRED field check.

        public static bool HasUDFRequiredFields(UDFManager _udfMan, decimal parentRecord, out string missingTableDotField)
        {
            // The out value stays empty when no custom field is missing.
            missingTableDotField = string.Empty;
            string CtlNme = string.Empty;
            MiddleMan.FldPrp FldInf = default(MiddleMan.FldPrp);

            // Stops at the first missing required custom field, so only that one field is reported
            // and returned.
            foreach (UDFObject crtUDF in _udfMan.UDFData)
            {
                MiddleMan.Dbs_Get_Prp_New(crtUDF.TableDotField, ref FldInf);

                // Only UsrReq equal to 1 makes a custom field required here; Frm_Chk_Rqd is not
                // used.
                if (FldInf.UsrReq == 1)
                {
                    // A value that is only whitespace counts as missing.
                    if (crtUDF.Value.ToString().Trim().Length == 0)
                    {
                        string fieldDesc = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc);

                        MBMessageBox.mbMsgBox("Unable to save. Missing information in custom field '" + fieldDesc + "'.");

                        missingTableDotField = crtUDF.TableDotField;

                        // Despite the method name, false means a required field is missing and
                        // true means all are filled. The message has already been shown when false
                        // is returned.
                        return false;
                    }
                }
            }

            return true;
        }

        #region "Frm_Vfy_Txt Helpers"


        /// <summary>
        /// Reports the field and focuses the control only when Frm_Chk_Rqd says the field is
        /// required and the control belongs to the control array named TEXT1 (any letter case). For
        /// every other array name it returns false, so the empty box passes.
        /// </summary>
        private static bool MissingRequiredField(MiddleMan.FldPrp FldInf, Control currentControl, string tableDotField)
        {
            bool retValue = false;

            if (Frm_Chk_Rqd(FldInf, tableDotField))
            {
                string TexTyp;
                string crtIdx = ControlArrays.GetControlArrayName(currentControl).ToUpper();

                switch (crtIdx)
                {
                    //Beware! fix hack
                    case "TEXT1":
                        TexTyp = string.Empty;
                        TexTyp = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc);
                        MBMessageBox.mbMsgBox("Unable to save. Missing information in field '" + TexTyp + "'.");
                        Frm_Set_Fcs(currentControl);
                        retValue = true;
                        break;
                }

            }

            return retValue;
        }

        /// <summary>
        /// Same required check and message as MissingRequiredField, but without the TEXT1
        /// restriction.
        /// </summary>
        private static bool MissingRequiredField_SpellChecker(MiddleMan.FldPrp FldInf, Control currentControl, string tableDotField)
        {
            bool retValue = false;

            if (Frm_Chk_Rqd(FldInf, tableDotField))
            {
                string TexTyp = string.Empty;
                TexTyp = DBFunctions.GetUserDefOrLocalizedDataIfExists(FldInf.FldDsc, FldInf.UsrDsc, FldInf.CanDsc);
                MBMessageBox.mbMsgBox("Unable to save. Missing information in field '" + TexTyp + "'.");
                Frm_Set_Fcs(currentControl);
                retValue = true;
            }

            return retValue;
        }
        #endregion



        /// <summary>
        /// Verifies if a form is properly filled out.
        /// </summary>
        /// <param name="FormX">The form to verify</param>
        /// <param name="RcdNb">The record # context of the form where the verification needs to extend</param>

        /// <summary>Frm_Vfy_Txt for a form whose check needs no record number.</summary>
        public static int Frm_Vfy_Txt(System.Windows.Forms.Form FormX)
        {
            // Delegates with record number 0.
            return Frm_Vfy_Txt(FormX, 0);
        }

        public static int Frm_Vfy_Txt(System.Windows.Forms.Form FormX, decimal RcdNb)
        {
            // Fills in vendor number 0 and false for skipSetCompoundIndex, so compound indices are
            // set.
            return Frm_Vfy_Txt(FormX, RcdNb, 0, false);
        }


        #region PAYROLL
        /// <summary>
        /// Copies the numeric value of some text boxes into GlobalConstants, choosing the target by
        /// the field's RelFld. FldInf arrives from the caller and is overwritten by each lookup
        /// here.
        /// </summary>
        private static void SetCompoundIndexGlobalConstants(System.Windows.Forms.Form FormX, MiddleMan.FldPrp FldInf)
        {
            string TblDtt = string.Empty;
            List<Control> allChidControls = new List<System.Windows.Forms.Control>();
            // Walks the same nested controls as the validation loop, but only VbxTextBox fields of
            // type N with a non-empty RelFld can set a value.
            ControlArrays.GetNestedChildControls(FormX, allChidControls);
            foreach (Control crtLtmControl in allChidControls)
            {

                if (crtLtmControl is VbxTextBox)
                {
                    TblDtt = ((VbxTextBox)crtLtmControl).DataField;
                    if (TblDtt.Length > 0)
                    {
                        MiddleMan.Dbs_Get_Prp_New(TblDtt, ref FldInf);
                        if (FldInf.FldTyp == "N")
                        {
                            if (FldInf.RelFld.Length > 0)
                            {
                                // A pick-list field whose text contains a comma is skipped, which
                                // leaves the matching global at its previous value.
                                if (FldInf.PckLst == 1 && crtLtmControl.Text.IndexOf(',') >= 0)
                                {
                                    continue;
                                }

                                // The match ignores case. If several controls share one RelFld,
                                // the last one in control order wins.
                                switch (FldInf.RelFld.ToUpper())
                                {
                                    case "LGRACT.RECNUM":
                                        // Stored as the parsed number turned back into text, so
                                        // the formatting typed in the box is not kept.
                                        GlobalConstants.CtlAct = MBString.Str_Num_Val(crtLtmControl.Text).ToString();
                                        break;

                                    case "ACTREC.RECNUM":
                                        GlobalConstants.JobAct = MBString.Str_Num_Val(crtLtmControl.Text).ToString();
                                        break;

                                    case "RECCLN.RECNUM":
                                        GlobalConstants.ClnLoc = MBString.Str_Num_Val(crtLtmControl.Text).ToString();
                                        // ClnEqp always mirrors ClnLoc.
                                        GlobalConstants.ClnEqp = GlobalConstants.ClnLoc;
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            allChidControls.Clear();
        }

        //CHTASK
        public static void Frm_Cst_Typ(MBGrid GridX)
        {
            // One dictionary is reused for every lookup. It is cleared before each set because
            // Dictionary.Add throws on a key that is already present.
            Dictionary<string, string> dctKeyPairs = new Dictionary<string, string>();

            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    // All updates for the four rows run in one transaction, which is committed
                    // only after the loop finishes.
                    using (Transaction newTransaction = conn.BeginTransaction())
                    {
                        // Grid rows 1 to 4 map to cost type numbers 6 to 9 through I + 5. Row 1
                        // writes record "6" and field names such as "usrcs6", "tp6cst" and
                        // "cs6org"; row 4 uses 9.
                        for (int I = 1; I <= 4; I++)
                        {
                            //cs<new index + 5>org
                            //tp<new index + 5>cst
                            //tp<new index + 5>mrk
                            //tp<new index + 5>sel
                            //usrcs<new index + 5>
                            //requires dctkey1 (csttypes' recnum)

                            MiddleMan.IsUpdatedField(newTransaction, "csttyp", "typnme", GridX.get_TextMatrix(I, 2), (I + 5).ToString(), "recnum", false);

                            //new - does the record exist in usrcsts (it won't!)
                            dctKeyPairs.Clear();
                            // The column-2 text of the row becomes the usrdsc of each usrfld row
                            // keyed by table and field name, across actrec, assemb, bdglin,
                            // prplin, ptotkf, taxdst and timmat.
                            dctKeyPairs.Add("tblnam", "actrec");
                            dctKeyPairs.Add("fldnme", "usrcs" + (I + 5).ToString().Trim());
                            MiddleMan.IsUpdatedRecord(newTransaction, "usrfld", "usrdsc", GridX.get_TextMatrix(I, 2), dctKeyPairs);

                            dctKeyPairs.Clear();
                            dctKeyPairs.Add("tblnam", "assemb");
                            dctKeyPairs.Add("fldnme", "tp" + (I + 5).ToString().Trim() + "cst");
                            MiddleMan.IsUpdatedRecord(newTransaction, "usrfld", "usrdsc", GridX.get_TextMatrix(I, 2), dctKeyPairs);

                            dctKeyPairs.Clear();
                            dctKeyPairs.Add("tblnam", "assemb");
                            dctKeyPairs.Add("fldnme", "tp" + (I + 5).ToString().Trim() + "mrk");
                            MiddleMan.IsUpdatedRecord(newTransaction, "usrfld", "usrdsc", GridX.get_TextMatrix(I, 2), dctKeyPairs);

                            dctKeyPairs.Clear();
                            dctKeyPairs.Add("tblnam", "assemb");
                            dctKeyPairs.Add("fldnme", "tp" + (I + 5).ToString().Trim() + "sel");
                            MiddleMan.IsUpdatedRecord(newTransaction, "usrfld", "usrdsc", GridX.get_TextMatrix(I, 2), dctKeyPairs);

                            dctKeyPairs.Clear();
                            dctKeyPairs.Add("tblnam", "bdglin");
                            dctKeyPairs.Add("fldnme", "usrcs" + (I + 5).ToString().Trim());
                            MiddleMan.IsUpdatedRecord(newTransaction, "usrfld", "usrdsc", GridX.get_TextMatrix(I, 2), dctKeyPairs);

                            dctKeyPairs.Clear();
                            dctKeyPairs.Add("tblnam", "bdglin");
                            dctKeyPairs.Add("fldnme", "cs" + (I + 5).ToString().Trim() + "org");
                            MiddleMan.IsUpdatedRecord(newTransaction, "usrfld", "usrdsc", GridX.get_TextMatrix(I, 2), dctKeyPairs);

                            dctKeyPairs.Clear();
                            dctKeyPairs.Add("tblnam", "prplin");
                            dctKeyPairs.Add("fldnme", "usrcs" + (I + 5).ToString().Trim());
                            MiddleMan.IsUpdatedRecord(newTransaction, "usrfld", "usrdsc", GridX.get_TextMatrix(I, 2), dctKeyPairs);

                            dctKeyPairs.Clear();
                            dctKeyPairs.Add("tblnam", "prplin");
                            dctKeyPairs.Add("fldnme", "cs" + (I + 5).ToString().Trim() + "org");
                            MiddleMan.IsUpdatedRecord(newTransaction, "usrfld", "usrdsc", GridX.get_TextMatrix(I, 2), dctKeyPairs);

                            dctKeyPairs.Clear();
                            dctKeyPairs.Add("tblnam", "ptotkf");
                            dctKeyPairs.Add("fldnme", "cs" + (I + 5).ToString().Trim() + "ovr");
                            MiddleMan.IsUpdatedRecord(newTransaction, "usrfld", "usrdsc", GridX.get_TextMatrix(I, 2), dctKeyPairs);

                            dctKeyPairs.Clear();
                            dctKeyPairs.Add("tblnam", "ptotkf");
                            dctKeyPairs.Add("fldnme", "cs" + (I + 5).ToString().Trim() + "pft");
                            MiddleMan.IsUpdatedRecord(newTransaction, "usrfld", "usrdsc", GridX.get_TextMatrix(I, 2), dctKeyPairs);

                            dctKeyPairs.Clear();
                            dctKeyPairs.Add("tblnam", "taxdst");
                            dctKeyPairs.Add("fldnme", "usrcs" + (I + 5).ToString().Trim());
                            MiddleMan.IsUpdatedRecord(newTransaction, "usrfld", "usrdsc", GridX.get_TextMatrix(I, 2), dctKeyPairs);

                            dctKeyPairs.Clear();
                            dctKeyPairs.Add("tblnam", "timmat");
                            dctKeyPairs.Add("fldnme", "cs" + (I + 5).ToString().Trim() + "hdn");
                            MiddleMan.IsUpdatedRecord(newTransaction, "usrfld", "usrdsc", GridX.get_TextMatrix(I, 2), dctKeyPairs);

                            dctKeyPairs.Clear();
                            dctKeyPairs.Add("tblnam", "timmat");
                            dctKeyPairs.Add("fldnme", "cs" + (I + 5).ToString().Trim() + "shw");
                            MiddleMan.IsUpdatedRecord(newTransaction, "usrfld", "usrdsc", GridX.get_TextMatrix(I, 2), dctKeyPairs);

                            dctKeyPairs.Clear();
                            dctKeyPairs.Add("tblnam", "timmat");
                            dctKeyPairs.Add("fldnme", "cs" + (I + 5).ToString().Trim() + "ovr");
                            MiddleMan.IsUpdatedRecord(newTransaction, "usrfld", "usrdsc", GridX.get_TextMatrix(I, 2), dctKeyPairs);

                            dctKeyPairs.Clear();
                            dctKeyPairs.Add("tblnam", "timmat");
                            dctKeyPairs.Add("fldnme", "cs" + (I + 5).ToString().Trim() + "pft");
                            MiddleMan.IsUpdatedRecord(newTransaction, "usrfld", "usrdsc", GridX.get_TextMatrix(I, 2), dctKeyPairs);
                        }
                        // Reached only when no update threw; an SQLException skips the commit.
                        newTransaction.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException sex)
                {
                    // The error is logged and shown to the user, and the method returns without
                    // committing. Exception types other than SQLException are not caught here.
                    Log.Exception(sex, "", "");
                    MessageStrings.ShowSQLErrorMessage(sex.Message);
                    return;
                }
            }
        }
        #endregion
    }
}
