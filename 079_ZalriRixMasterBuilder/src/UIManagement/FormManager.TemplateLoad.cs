/*
 * Fills a form from a saved template and checks or reformats one field's text when it loses focus.
 * Frm_Lod_Tmp fetches the template string for a template/form pair and walks every nested control.
 * For each control it finds the control's data field inside the string and parses the value after
 * it. Grids read their own Begin~…EndGrid block of row, column and value tokens. Reference values
 * in text boxes and grids pass job and employee security checks before their descriptions are
 * looked up. Frm_Txt_Lfc picks a Frm_Vld_* helper by field type; the shown helpers return 0 on
 * success and -1 on failure.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DataAccess.JobCost;

namespace ZalriRix.MasterBuilder.UIManagement
{
    internal partial class FormManager
    {
        /// <summary>
        /// Loads template TmpNme for form FormNme into FormX, its grids and the user-defined fields
        /// in udfMan (skipped when null). On success Changes is set to -1 and EntDta receives the
        /// last grid's Text. A failed job or employee security check clears the form through
        /// Frm_Clr_Frm and returns early, so Changes comes only from that call. If the template
        /// record can't be found, a message is shown and nothing is filled.
        /// </summary>
        public static void Frm_Lod_Tmp(System.Windows.Forms.Form FormX, string FormNme, string TmpNme, ref int Changes, ref string EntDta, UDFManager udfMan)
        {
            // The connection is disposed on every exit path, including the early security returns
            // inside the control loop.
            using (NorveTor.SQL.Connection c = DatabaseConnection.singleton.Database.CreateConnection())
            {

                string BatStp = string.Empty;
                string EmpStr = string.Empty;
                string NxtMth = string.Empty;
                string dbs_str = string.Empty;
                // Holds 1-based search positions: IndexOf(...) + 1, so 0 means "not found" and the
                // Substring calls subtract 1 again.
                int TxtSpt;
                int IRow = 0;
                string Fin = string.Empty;
                string IOObj;
                int CurRow = 0;
                string hld_prb = string.Empty;
                string prb = string.Empty;
                string PrbRow = string.Empty;
                string EmpNme = string.Empty;
                string STPLLON;
                int CltStp = 0;
                // Set to -1 when a grid's saved column list differs from the grid's current Tag;
                // checked after the loop to show the resave hint.
                int tmpnm_byln = 0;
                string hld_prp;
                string tmpnm_btyp = string.Empty;
                string hldfld = string.Empty;
                string RelDsc = string.Empty;
                string tmpnty_byld2;
                MiddleMan.FldPrp FldInf;
                bool isEmpRelateToJobRec = false;

                // FldInf is refilled by each Dbs_Get_Prp_New call, so its values always describe
                // the most recently looked-up field.
                FldInf = default(MiddleMan.FldPrp);
                // The lookup key is "TmpNme~FormNme", padded to 150 characters to match the stored
                // dtanme key.
                Fin = TmpNme + "~" + FormNme;
                Fin = MBString.Str_Pad_Wrd(Fin, 150);
                // Looks up DtaLin in tmplte using the padded key against dtanme. An empty result
                // is treated below as a missing template.
                tmpnty_byld2 = MiddleMan.GetField(c, "tmplte", "DtaLin", Fin, "dtanme");
                // Turns every CHR165 into CHRTAB before any searching or token parsing of the
                // template text.
                tmpnty_byld2 = tmpnty_byld2.Replace(MBString.CHR165, MBString.CHRTAB);
                // Employee payroll security is checked only on these two forms; job security is
                // checked on every form.
                isEmpRelateToJobRec = FormNme == "M5M5M1" || FormNme == "M5M2M2";

                if ((tmpnty_byld2.Length > 0))
                {
                    IOObj = tmpnty_byld2;
                    // When the template holds a ".jobnum" field, JobAct is set from its value
                    // before any control is filled. Adding 7 skips the seven characters of
                    // ".jobnum" itself.
                    TxtSpt = IOObj.IndexOf(".jobnum") + 1;
                    if ((TxtSpt > 0))
                    {
                        IOObj = IOObj.Substring(TxtSpt + 7 - 1);
                        GlobalConstants.JobAct = MBString.Str_Nxt_Str(2, ref IOObj);
                    }

                    // Collects controls at every nesting depth, so fields inside containers are
                    // filled too. The list is cleared on each exit path that leaves the loop.
                    System.Collections.Generic.List<Control> allControls = new System.Collections.Generic.List<Control>();
                    ControlArrays.GetNestedChildControls(FormX, allControls);
                    foreach (Control conX in allControls)
                    {
                        if (conX is VbxTextBox)
                        {
                            STPLLON = conX.Name.ToUpper();
                            // These four text boxes are never filled from a template, whatever
                            // their data field.
                            if (STPLLON != "TEXT2" && STPLLON != "TEXT3" && STPLLON != "TEXT4" && STPLLON != "TEXT5")
                            {
                                Fin = ((VbxTextBox)conX).DataField;
                                if ((Fin.Length > 0))
                                {
                                    // This is a plain substring search for the data field name, so
                                    // the first place the name appears decides which value is
                                    // read.
                                    TxtSpt = tmpnty_byld2.IndexOf(Fin) + 1;
                                    if ((TxtSpt > 0))
                                    {
                                        // Data fields ending in "lgrrec" are skipped, so those
                                        // boxes keep whatever they already showed.
                                        if (!Fin.EndsWith("lgrrec"))
                                        {
                                            // Skips 13 characters from the start of the match. The
                                            // offset assumes the data field name is exactly that
                                            // long, as the Substring(7) below also assumes for its
                                            // table prefix.
                                            IOObj = tmpnty_byld2.Substring(TxtSpt + 13 - 1);
                                            IOObj = MBString.Str_Nxt_Str(2, ref IOObj);
                                            if (((VbxTextBox)conX).Multiline)
                                            {
                                                // Multiline text is stored with "|" in place of line
                                                // breaks; it is turned back into CrtLnf here.
                                                IOObj = IOObj.Replace("|", GlobalConstants.CrtLnf);
                                            }
                                            conX.Text = IOObj;
                                            MiddleMan.Dbs_Get_Prp_New(Fin, ref FldInf);

                                            // A numeric field with a related field holds a record
                                            // number. It is shown as "number - description" rather
                                            // than the raw number.
                                            if ((FldInf.FldTyp == "N") && (FldInf.RelFld.Length > 0))
                                            {
                                                EmpStr = IOObj;

                                                // Don't evaluate against an empty field.
                                                if (FldInf.RelFld.ToLower() == "actrec.recnum" && EmpStr.Length > 0 && !JobSecurity.HasAccessToJobRecord(MBString.Str_Num_Val(EmpStr)))
                                                {
                                                    MBMessageBox.mbMsgBox("Unable to use this template. You don't have security access to the job on this template record.");
                                                    Frm_Clr_Frm(FormX, ref Changes);
                                                    return;
                                                }
                                                if (isEmpRelateToJobRec && FldInf.RelFld.ToLower() == "employ.recnum" && EmpStr.Length > 0 && !PayrollSecurity.HasAccessToEmployeeRecord(MBString.Str_Num_Val(EmpStr)))
                                                {
                                                    EmpNme = MiddleMan.GetField(c, "employ", "fstnme,lstnme", EmpStr, "recnum");
                                                    EmpNme = EmpStr + " - " + MBString.Str_Nxt_Stx(ref EmpNme) + " " + MBString.Str_Nxt_Stx(ref EmpNme);
                                                    MBMessageBox.mbMsgBox("Unable to use this template. You need Payroll Admin access to enter information for employee " + EmpNme + " used in this template.");
                                                    Frm_Clr_Frm(FormX, ref Changes);
                                                    return;
                                                }

                                                // The first six characters of RelFld name the table
                                                // used for the description. For example, RelFld
                                                // "actrec.recnum" reads from "actrec", and a value
                                                // of 1042 with description "Main Office" shows "1042
                                                // - Main Office".
                                                EmpStr = DBFunctions.Dbs_Red_Dsc(c, FldInf.RelFld.Substring(0, System.Math.Min(FldInf.RelFld.Length, 6)), EmpStr);
                                                if (EmpStr.Length == 0)
                                                {
                                                    // No description means the referenced record isn't
                                                    // found, so the box is blanked instead of showing a
                                                    // stale number.
                                                    conX.Text = string.Empty;
                                                }
                                                else
                                                {
                                                    conX.Text = IOObj + " - " + EmpStr;
                                                }
                                            }
                                            else
                                            {
                                                // Drops the first seven characters of the data
                                                // field, the table name and dot, leaving only the
                                                // field part compared below.
                                                Fin = ((VbxTextBox)conX).DataField.Substring(7);
                                                Frm_Pst_Dft((VbxTextBox)conX);
                                                if (Fin == "ntetxt")
                                                {
                                                    // The toolbar is read by reflection from a field
                                                    // named mbToolBar1. Forms without one get a null and
                                                    // the notes image is left alone.
                                                    MBToolBar tb = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(FormX, "mbToolBar1");
                                                    if ((conX.Text.Length > 0))
                                                    {
                                                        if (tb != null)
                                                        {
                                                            tb.SetNotesImage(true);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (tb != null)
                                                        {
                                                            tb.SetNotesImage(false);
                                                        }
                                                    }
                                                }

                                                // Alert notes get the same toolbar treatment as
                                                // ordinary notes, through SetAlertNotesImage
                                                // instead.
                                                if (Fin == "altnte")
                                                {
                                                    MBToolBar tb = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(FormX, "mbToolBar1");
                                                    if ((conX.Text.Length > 0))
                                                    {
                                                        if (tb != null)
                                                        {
                                                            tb.SetAlertNotesImage(true);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (tb != null)
                                                        {
                                                            tb.SetAlertNotesImage(false);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // WPF text boxes always turn "|" back into line breaks, with no Multiline
                        // check and no reference-field lookup.
                        if (conX is WpfTextBox)
                        {
                            Fin = ((WpfTextBox)conX).DataField;
                            if ((Fin.Length > 0))
                            {
                                TxtSpt = tmpnty_byld2.IndexOf(Fin) + 1;
                                if ((TxtSpt > 0))
                                {
                                    IOObj = tmpnty_byld2.Substring(TxtSpt + 13 - 1);
                                    IOObj = MBString.Str_Nxt_Str(2, ref IOObj);
                                    IOObj = IOObj.Replace("|", GlobalConstants.CrtLnf);
                                    conX.Text = IOObj;
                                }
                            }
                        }
                        if (conX is VbxComboBox)
                        {
                            Fin = ((VbxComboBox)conX).DataField;
                            if ((Fin.Length > 0))
                            {
                                TxtSpt = tmpnty_byld2.IndexOf(Fin) + 1;
                                if ((TxtSpt > 0))
                                {
                                    IOObj = tmpnty_byld2.Substring(TxtSpt + 13 - 1);
                                    IOObj = MBString.Str_Nxt_Str(2, ref IOObj);
                                    // Combo boxes don't take the text directly; Lst_Dft_Cmb
                                    // selects the saved value in the list.
                                    ListBoxManager.Lst_Dft_Cmb(1, (VbxComboBox)conX, IOObj);
                                }
                            }
                        }
                        // A check box is checked if its data field appears anywhere in the
                        // template. Nothing here ever unchecks one, so boxes missing from the
                        // template keep their current state.
                        if (conX is VbxCheckBox)
                        {
                            Fin = ((VbxCheckBox)conX).DataField;
                            if ((Fin.Length > 0))
                            {
                                TxtSpt = tmpnty_byld2.IndexOf(Fin) + 1;
                                if ((TxtSpt > 0))
                                {
                                    ((VbxCheckBox)conX).CheckState = CheckState.Checked;
                                }
                            }
                        }
                        // A grid's values are stored as a block that starts at "Begin~" plus the
                        // grid name and is read token by token up to "EndGrid".
                        if (conX is MBGrid)
                        {
                            // Grid

                            MBGrid gridtmp;
                            MBGrid cond = (MBGrid)conX;
                            if (cond != null)
                            {
                                gridtmp = cond;
                                // Redraw stays off while cells are filled and is turned back on at
                                // every exit, including the security returns.
                                gridtmp.Redraw = false;
                                hld_prb = string.Empty;
                                hld_prp = "Begin~" + gridtmp.Name;
                                CurRow = tmpnty_byld2.IndexOf(hld_prp) + 1;
                                if ((CurRow > 0))
                                {
                                    IOObj = tmpnty_byld2.Substring(CurRow - 1);
                                    // The first token is the Begin marker itself. The second,
                                    // BatStp, is the comma-separated list of column data fields as
                                    // they were when the template was saved.
                                    hld_prp = MBString.Str_Nxt_Str(1, ref IOObj);
                                    BatStp = MBString.Str_Nxt_Str(1, ref IOObj);
                                    NxtMth = BatStp;
                                    prb = string.Empty;
                                    IRow = 0;
                                    // Walks the saved column list. It collects columns with a
                                    // related field into prb, as tab-separated column numbers, and
                                    // notes the column with SepDsc == 1 in CltStp.
                                    while ((NxtMth.Length > 0))
                                    {
                                        IRow = IRow + 1;
                                        dbs_str = MBString.Str_Nxt_Str(1, ref NxtMth, ",");
                                        // When the grid's current Tag column list differs from the
                                        // saved list (ignoring case), each saved field is mapped
                                        // to its current position and the conversion flag is
                                        // raised.
                                        if (gridtmp.Tag.ToString().ToUpper() != BatStp.ToUpper())
                                        {
                                            tmpnm_byln = -1;
                                            IRow = MBString.Str_Ins_Col(gridtmp.Tag.ToString(), dbs_str);
                                        }
                                        MiddleMan.Dbs_Get_Prp_New(dbs_str, ref FldInf);
                                        if (FldInf.RelFld.Length > 0)
                                        {
                                            prb = prb + IRow.ToString().TrimStart(Array.Empty<char>()) + MBString.CHRTAB;
                                        }
                                        if ((FldInf.SepDsc == 1))
                                        {
                                            CltStp = IRow;
                                        }
                                    }
                                    // The rest of the block is a series of records: row number,
                                    // column number, then one value token. Each record consumes
                                    // its value token, even for dropped columns, so the next read
                                    // lands on the next row number.
                                    while ((IOObj.Length > 0))
                                    {
                                        PrbRow = MBString.Str_Nxt_Str(1, ref IOObj);
                                        if (PrbRow == "EndGrid")
                                        {
                                            break;
                                        }
                                        CurRow = (int)MBString.Str_Num_Val(PrbRow);
                                        // A row number equal to Rows means the grid needs one more
                                        // row. The new row's first column is labeled with its
                                        // number; e.g. with Rows = 3, row 3 is added and Rows
                                        // becomes 4.
                                        if ((CurRow == gridtmp.Rows))
                                        {
                                            gridtmp.Rows = gridtmp.Rows + 1;
                                            gridtmp.set_TextMatrix(CurRow, 0, CurRow.ToString());
                                        }
                                        IRow = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref IOObj));
                                        // When the column layout has changed, the saved column
                                        // number is turned back into its field name from BatStp,
                                        // then into that field's current column. A result of 0 or
                                        // less means the field no longer exists.
                                        if (Convert.ToString(gridtmp.Tag).ToUpper() != BatStp.ToUpper())
                                        {
                                            NxtMth = BatStp;
                                            hld_prb = MBString.Str_Nxt_Str(IRow, ref NxtMth, ",");
                                            IRow = MBString.Str_Ins_Col(gridtmp.Tag.ToString(), hld_prb);
                                        }
                                        if ((IRow > 0))
                                        {
                                            // The value is handled as a reference (security check
                                            // plus description lookup) when Str_Sch_Str on prb
                                            // returns -1 and the column isn't the CltStp column.
                                            // Otherwise the raw token goes straight into the cell.
                                            if (MBString.Str_Sch_Str(prb, IRow.ToString().TrimStart(Array.Empty<char>())) == -1 && (CltStp != IRow))
                                            {
                                                EmpStr = MBString.Str_Nxt_Str(1, ref IOObj).Trim();
                                                // Under conversion, hld_prb already holds this
                                                // column's field name; without conversion the name
                                                // is the IRow-th entry of the saved list.
                                                if (hld_prb.Length > 0)
                                                {
                                                    EmpNme = hld_prb;
                                                }
                                                else
                                                {
                                                    NxtMth = BatStp;
                                                    EmpNme = MBString.Str_Nxt_Str(IRow, ref NxtMth, ",");
                                                }
                                                MiddleMan.Dbs_Get_Prp_New(EmpNme, ref FldInf);

                                                if (FldInf.RelFld.ToLower() == "actrec.recnum" && EmpStr.Length > 0 && !JobSecurity.HasAccessToJobRecord(MBString.Str_Num_Val(EmpStr)))
                                                {
                                                    MBMessageBox.mbMsgBox("Unable to use this template. You don't have security access to a job on this template record.");
                                                    // Same outcome as a failed job check in a text box,
                                                    // except the control list is cleared and grid redraw
                                                    // is restored before returning.
                                                    allControls.Clear();
                                                    Frm_Clr_Frm(FormX, ref Changes);
                                                    gridtmp.Redraw = true;
                                                    return;
                                                }
                                                if (isEmpRelateToJobRec && FldInf.RelFld.ToLower() == "employ.recnum" && EmpStr.Length > 0 && !PayrollSecurity.HasAccessToEmployeeRecord(MBString.Str_Num_Val(EmpStr)))
                                                {
                                                    EmpNme = MiddleMan.GetField(c, "employ", "fstnme,lstnme", EmpStr, "recnum");
                                                    EmpNme = EmpStr + " - " + MBString.Str_Nxt_Stx(ref EmpNme) + " " + MBString.Str_Nxt_Stx(ref EmpNme);
                                                    MBMessageBox.mbMsgBox("Unable to use this template. You need Payroll Admin access to enter information for employee " + EmpNme + " used in this template.");
                                                    allControls.Clear();
                                                    Frm_Clr_Frm(FormX, ref Changes);
                                                    gridtmp.Redraw = true;
                                                    return;
                                                }
                                                if (FldInf.RelFld.StartsWith("lgrsub"))
                                                {
                                                    // A field related to lgrsub sets CtlAct from the
                                                    // number already in the column to its left, in the
                                                    // same row.
                                                    GlobalConstants.CtlAct = MBString.Str_Num_Val(gridtmp.get_TextMatrix(CurRow, IRow - 1)).ToString();
                                                }
                                                hldfld = EmpStr;
                                                RelDsc = DBFunctions.Dbs_Red_Dsc(c, FldInf.RelFld.Substring(0, System.Math.Min(FldInf.RelFld.Length, 6)), hldfld);
                                                // Unlike text boxes, a cell is left untouched when
                                                // no description is found, rather than being
                                                // blanked.
                                                if (RelDsc.Length > 0)
                                                {
                                                    gridtmp.set_TextMatrix(CurRow, IRow, EmpStr + " - " + RelDsc);
                                                }
                                            }
                                            else
                                            {
                                                gridtmp.set_TextMatrix(CurRow, IRow, MBString.Str_Nxt_Str(1, ref IOObj));
                                            }
                                        }
                                        else
                                        {
                                            // The value of a column that no longer exists is read
                                            // and thrown away, keeping the token stream aligned.
                                            tmpnm_btyp = MBString.Str_Nxt_Str(1, ref IOObj);
                                        }
                                    }
                                    gridtmp.set_ColAlignment(0, 0);
                                    // With several grids on the form, EntDta ends up holding the
                                    // Text of the last grid that had a template block.
                                    EntDta = gridtmp.Text;
                                }
                                gridtmp.Redraw = true;
                            }
                        }
                    }
                    allControls.Clear();

                    if (udfMan != null)
                    {
                        // User-defined fields use the same lookup as text boxes: find
                        // TableDotField, skip 13 characters, take the value token.
                        foreach (UDFObject udfObj in udfMan.UDFData)
                        {
                            TxtSpt = tmpnty_byld2.IndexOf(udfObj.TableDotField) + 1;
                            if ((TxtSpt > 0))
                            {
                                IOObj = tmpnty_byld2.Substring(TxtSpt + 13 - 1);
                                IOObj = MBString.Str_Nxt_Str(2, ref IOObj);
                                udfObj.Value = IOObj;
                            }
                        }
                    }

                    if ((tmpnm_byln == -1))
                    {
                        MBMessageBox.mbMsgBox("Structural changes have been made to the grid database after this template was created. The program can 'convert' this template when it is being loaded, but it will load faster if conversion isn't required. Simply resave this template to adjust it to the current grid database structure.");
                    }
                    // Changes is set to -1 once the template has loaded; the early security
                    // returns never reach this line.
                    Changes = -1;
                }
                else
                {
                    MBMessageBox.mbMsgBox("Template record no longer exists!");
                }
            }

        }
        /// <summary>
        /// Convenience overload that throws away the grid text normally returned through EntDta.
        /// </summary>
        public static void Frm_Lod_Tmp(System.Windows.Forms.Form FormX, string FormNme, string TmpNme, ref int Changes)
        {
            string dummy = string.Empty;
            Frm_Lod_Tmp(FormX, FormNme, TmpNme, ref Changes, ref dummy);
        }

        /// <summary>
        /// Same as the overload above, but also fills the user-defined fields in udfMan.
        /// </summary>
        public static void Frm_Lod_Tmp(System.Windows.Forms.Form FormX, string FormNme, string TmpNme, ref int Changes, UDFManager udfMan)
        {
            string dummy = string.Empty;
            Frm_Lod_Tmp(FormX, FormNme, TmpNme, ref Changes, ref dummy, udfMan);
        }

        /// <summary>
        /// Checks the control only when its form is the active one, with no criteria-row handling.
        /// </summary>
        public static int Frm_Txt_Lfc(System.Windows.Forms.Control TextX)
        {
            return Frm_Txt_Lfc(TextX, false);
        }

        public static int Frm_Txt_Lfc(System.Windows.Forms.Control TextX, bool justDoIt)
        {
            return Frm_Txt_Lfc(TextX, justDoIt, false);
        }

        /// <summary>
        /// Checks and reformats TextX's text by the field type of its data field. The work runs
        /// only when the control's form has the same caption as the active form, or when justDoIt
        /// is set. It returns -1 when it finishes, and 0 when it doesn't run or stops early. Failed
        /// checks put focus back on the control before returning.
        /// </summary>
        public static int Frm_Txt_Lfc(System.Windows.Forms.Control TextX, bool justDoIt, bool isCriteriaRow)
        {

            Int32 Rt = 0;
            string chk_str = string.Empty;
            int hldwdt;
            int hldhgt;
            string fldNme = string.Empty;
            string TxtStr = string.Empty;

            // Forms are matched by caption text, not by reference, so two open forms with the same
            // caption both count as active.
            if (((System.Windows.Forms.Form.ActiveForm != null) && TextX.FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text) | justDoIt)
            {
                string txtConFld = TypeResolver.GetControlDataField(TextX);
                MiddleMan.FldPrp FldInf = MiddleMan.Dbs_Get_Prp_New(txtConFld);
                TxtStr = TextX.Text;
                fldNme = txtConFld;
                // The starting text and DataChanged flag are kept so DataChanged can be restored
                // if only formatting changes.
                string OldTxt = TxtStr;
                bool OldDtaCha = false;

                if (TextX is VbxTextBox)
                {
                    OldDtaCha = ((VbxTextBox)TextX).DataChanged;
                }
                else if (TextX is WpfTextBox)
                {
                    OldDtaCha = ((WpfTextBox)TextX).DataChanged;
                }
                else if (TextX is VbxComboBox)
                {
                    OldDtaCha = ((VbxComboBox)TextX).DataChanged;
                }

                // Postal codes are forced to upper case only in the United States edition.
                bool forceUpperCase = true;
                if (GateKeeper.GetProductEdition() != BusinessLogic.ProductEdition.UnitedStates)
                    forceUpperCase = false;


                switch (FldInf.FldTyp)
                {
                    case "A":
                        // Each validator returns nonzero on failure. The control then keeps focus
                        // and the reformatted text is not written back.
                        if (Frm_Vld_Bnk(ref TxtStr) != 0)
                        {
                            Frm_Set_Fcs(TextX);
                            return Rt;
                        }

                        break;
                    case "B":
                        if (Frm_Vld_Drt(TxtStr) != 0)
                        {
                            Frm_Set_Fcs(TextX);
                            return Rt;
                        }

                        break;
                    case "C":
                        if (Frm_Vld_Chr(ref TxtStr, FldInf, fldNme) != 0)
                        {
                            Frm_Set_Fcs(TextX);
                            return Rt;
                        }

                        break;
                    case "D":
                        if (Frm_Vld_Dte(ref TxtStr)!= 0)
                        {
                            Frm_Set_Fcs(TextX);
                            return Rt;
                        }

                        break;
                    case "F":
                        // An empty file name is accepted without checks, but it also skips the
                        // picture update and returns 0.
                        if ((TxtStr.Trim().Length > 0))
                        {
                            if (!FileIO.Exist(TxtStr))
                            {
                                MBMessageBox.mbMsgBox("The file name is not valid.");
                                Frm_Set_Fcs(TextX);
                                return Rt;
                            }
                        }
                        else
                        {
                            return Rt;
                        }

                        // Searches the whole form for a PictureBox bound to the same data field
                        // and shows the chosen file in it.
                        List<Control> allControls = new List<Control>();
                        ControlArrays.GetNestedChildControls(TextX.FindForm(), allControls);
                        foreach (Control conX in allControls)
                        {
                            if (conX is PictureBox)
                            {
                                String PicCon = TypeResolver.GetControlDataField(conX);
                                if (PicCon == txtConFld)
                                {
                                    try
                                    {
                                        VbxPictureBox img = new VbxPictureBox();
                                        img.Image = System.Drawing.Image.FromFile(TxtStr);
                                        // The picture may reach the form's right edge less 120
                                        // twips, and down to the text box's top less 30 twips.
                                        hldwdt = TextX.FindForm().Width - conX.Left - (int)NumberUtilities.MBNumber.TwipsToPixelsX(120d);
                                        hldhgt = TextX.Top - conX.Top - (int)NumberUtilities.MBNumber.TwipsToPixelsY(30d);
                                        // Picks the limiting side and keeps the image's
                                        // proportions, using integer division. For example, a
                                        // 400×200 space and an 800×600 image give 200*800/600 =
                                        // 266; since 400 > 266 the picture becomes 266×200.
                                        if ((hldwdt > ((hldhgt * img.Width) / img.Height)))
                                        {
                                            hldwdt = (hldhgt * img.Width) / img.Height;
                                        }
                                        else
                                        {
                                            hldhgt = (hldwdt * img.Height) / img.Width;
                                        }
                                        conX.SetBounds(conX.Left, conX.Top, hldwdt, hldhgt);
                                        ((PictureBox)conX).Image = img.Image;
                                    }
                                    catch (Exception ex)
                                    {
                                        // A file that can't be loaded as an image is only logged.
                                        // The text is still accepted.
                                        Sage.Diagnostics.Log.Exception(ex, "", "");
                                    }

                                    break;
                                }
                            }
                        }
                        allControls.Clear();

                        break;
                    case "G":
                        if (Frm_Vld_Soc(ref TxtStr)!= 0)
                        {
                            Frm_Set_Fcs(TextX);
                            return Rt;
                        }

                        break;
                    case "I":
                        if (MBString.Str_Not_Ins(0, TxtStr, "0123456789"))
                        {
                            MBMessageBox.mbMsgBox("You need to enter numbers only.");
                            Frm_Set_Fcs(TextX);
                            return Rt;
                        }

                        break;
                    case "M":
                        // FldCse 1 forces upper case and 2 forces lower case; any other value
                        // leaves the text as typed.
                        switch (FldInf.FldCse)
                        {
                            case 1:
                                TxtStr = TxtStr.ToUpper();
                                break;
                            case 2:
                                TxtStr = TxtStr.ToLower();
                                break;
                        }
                        break;
                    // Types N and X share numeric checks. isCriteriaRow is passed through to
                    // Frm_Vld_Num.
                    case "N": // Number text box
                    case "X":
                        if (Frm_Vld_Num(ref TxtStr, TextX, FldInf, ref chk_str, isCriteriaRow) != 0)
                        {
                            Frm_Set_Fcs(TextX);
                            return Rt;
                        }

                        break;
                    case "P":
                        TxtStr = Frm_Fmt_Phn(ref TxtStr);
                        break;
                    case "R":
                        // Re-reads the control's text before the term check, because Dte_Chk_Trm
                        // works on the control itself. A result of 0 stops without upper-casing.
                        TxtStr = TextX.Text;

                        if (DateFunctions.Dte_Chk_Trm(TextX) == 0)
                            return Rt;
                            
                        TxtStr = TxtStr.ToUpper();
                        break;
                    case "S":
                        if (Frm_Vld_Ste(ref TxtStr, ref FldInf, fldNme) != 0)
                        {
                            Frm_Set_Fcs(TextX);
                            return Rt;
                        }

                        break;
                    case "T":
                        if (Frm_Vld_Tim(ref TxtStr)!= 0)
                        {
                            Frm_Set_Fcs(TextX);
                            return Rt;
                        }

                        break;
                    case "Y":
                        if (Frm_Vld_Yes(ref TxtStr)!= 0)
                        {
                            Frm_Set_Fcs(TextX);
                            return Rt;
                        }
                        break;
                    case "Z":
                        TxtStr = MBString.FormatPostalCode(TxtStr, forceUpperCase);
                        // Here Frm_Txt_Qlt signals failure with 0, the opposite of the Frm_Vld_*
                        // helpers above, and returns without refocusing.
                        if (Frm_Txt_Qlt(txtConFld, FldInf, ref TxtStr)== 0)
                            return Rt;

                        break;
                }

                // The text is written back only when it changed, so an unchanged control isn't
                // assigned again.
                if (TextX.Text != TxtStr)
                {
                    TextX.Text = TxtStr;

                }

                bool DtaNoChg = OldTxt == TxtStr;

                if (!DtaNoChg)
                {
                    // Some changes are formatting only. For Y, typing "Y" becomes "Yes" with the
                    // same first letter; the compare is case-sensitive, so "y" still counts as a
                    // change. For N, "1000" and "1000.00" have equal numeric values.
                    switch (FldInf.FldTyp)
                    {
                        case "Y":
                            if (TxtStr.Length > 1)
                            {
                                DtaNoChg = OldTxt.Substring(0, 1) == TxtStr.Substring(0, 1);
                            }
                            break;
                        case "N":
                            DtaNoChg = MBString.Str_Num_Val(OldTxt) == MBString.Str_Num_Val(TxtStr);
                            break;
                    }

                    // When the change is only formatting, the control's earlier DataChanged value
                    // is put back, so reformatting alone doesn't mark the record as edited.
                    if (DtaNoChg)
                    {
                        if (TextX is VbxTextBox)
                        {
                            ((VbxTextBox)TextX).DataChanged = OldDtaCha;
                        }
                        else if (TextX is WpfTextBox)
                        {
                            ((WpfTextBox)TextX).DataChanged = OldDtaCha;
                        }
                        else if (TextX is VbxComboBox)
                        {
                            ((VbxComboBox)TextX).DataChanged = OldDtaCha;
                        }
                    }
                }
                Rt = -1;
            }

            return Rt;
        }

        /// <summary>
        /// Checks that a bank account number, after trimming, holds only digits. An empty value
        /// passes. On failure TxtStr is emptied and -1 is returned.
        /// </summary>
        public static int Frm_Vld_Bnk(ref string TxtStr)
        {
            int Rt =0;
            if (TxtStr.Length > 0)
            {
                if (MBString.Str_Not_Ins(0, TxtStr.Trim(), "1234567890"))
                {
                    TxtStr = string.Empty;
                    MBMessageBox.mbMsgBox("The bank account number you entered is not valid. You need to enter numbers only, with no punctuation.");
                    Rt = -1;
                }
            }
            return Rt;
        }

        /// <summary>
        /// Parses a time entry and rewrites it as "hh:mm AM" or "hh:mm PM". An empty entry passes
        /// unchanged. Hours outside 1–24 or minutes above 59 are rejected with -1.
        /// </summary>
        public static int Frm_Vld_Tim(ref string TimStr)
        {

            string pmam = string.Empty;
            string hr = string.Empty;
            decimal mn;
            mn = default(decimal);
            decimal hrs;
            hrs = default(decimal);
            int crcl = 0;
            string TimTyp = string.Empty;

            TimStr = TimStr.Trim().ToUpper();

            if (TimStr.Length > 0)
            {
                // An AM/PM suffix is taken off first and kept as the default meridiem. It can
                // still be overridden below when hours are 13–24.
                if (TimStr.EndsWith("AM") || TimStr.EndsWith("PM"))
                {
                    TimTyp = TimStr.Substring(TimStr.Length - System.Math.Min(TimStr.Length, 2));
                    TimStr = TimStr.Substring(0, TimStr.Length - 2).Trim();
                }

                // With a '.' or ':' separator, hours come from the text before it and minutes from
                // the text after it.
                crcl = MBString.Str_Ins_Tbl(0, TimStr, ".:");
                if ((crcl > 0))
                {
                    hrs = Math.Floor(MBString.Str_Num_Val(TimStr.Substring(0, System.Math.Min(TimStr.Length, crcl))));
                    mn = Math.Floor(MBString.Str_Num_Val(TimStr.Substring(crcl + 1)));
                }
                else
                {
                    // Without a separator, four characters are read as hhmm; for example "1430"
                    // gives 14 hours and 30 minutes. Any other length reads up to two characters
                    // as hours, with zero minutes.
                    if ((TimStr.Length == 4))
                    {
                        hrs = Math.Floor(MBString.Str_Num_Val(TimStr.Substring(0, System.Math.Min(TimStr.Length, 2))));
                        mn = Math.Floor(MBString.Str_Num_Val(TimStr.Substring(TimStr.Length - System.Math.Min(TimStr.Length, 2))));
                    }
                    else
                    {
                        hrs = Math.Floor(MBString.Str_Num_Val(TimStr.Substring(0, System.Math.Min(TimStr.Length, 2))));
                        mn = 0;
                    }
                }
                if ((hrs > 24) || (mn > 59) || (hrs <= 0) || (mn < 0))
                {
                    MBMessageBox.mbMsgBox("The time you entere is not a valid time.");
                    return -1;
                }
                else
                {
                    // Hour 24 becomes 12 AM and hours 13–23 are moved to PM; e.g. 14:30 becomes
                    // "02:30 PM".
                    if ((hrs == 24))
                    {
                        hrs = 12;
                        TimTyp = "AM";
                    }
                    else
                    {
                        if ((hrs > 12))
                        {
                            hrs = hrs - 12;
                            TimTyp = "PM";
                        }
                        else
                        {
                            if (TimTyp.Length == 0)
                            {
                                // Without a suffix, hours 7–11 are taken as AM and the rest as PM.
                                // So "9" gives "09:00 AM", while "3" and "12" give "03:00 PM" and
                                // "12:00 PM".
                                if ((hrs > 6) && (hrs < 12))
                                {
                                    TimTyp = "AM";
                                }
                                else
                                {
                                    TimTyp = "PM";
                                }
                            }
                        }
                    }

                    hr = hrs.ToString();
                    pmam = mn.ToString();

                    // Single-digit hours and minutes get a leading zero, so 9 hours 5 minutes
                    // becomes "09:05".
                    if ((hr.Length == 1))
                    {
                        hr = "0" + hr;
                    }

                    if ((pmam.Length == 1))
                    {
                        pmam = "0" + pmam;
                    }

                    TimStr = hr + ":" + pmam + " " + TimTyp;
                }

            }
            return 0;
        }

        /// <summary>
        /// Normalizes a yes/no entry. Anything starting with Y (after trimming and upper-casing)
        /// becomes "Yes", anything starting with N becomes "No", and empty stays empty. Any other
        /// entry shows a message and returns -1.
        /// </summary>
        public static int Frm_Vld_Yes(ref string TxtStr)
        {
            // For Y and N types

            TxtStr = TxtStr.Trim().ToUpper();
            if (TxtStr.StartsWith("Y"))
            {
                TxtStr = "Yes";
            }
            else
            {
                if (TxtStr.StartsWith("N"))
                {
                    TxtStr = "No";
                }
                else
                {
                    if (TxtStr.Length > 0)
                    {
                        MBMessageBox.mbMsgBox("The entry needs to be either 'Y' or 'N'.");
                        return -1;
                    }
                }
            }

            return 0;
        }

        public static int Frm_Vld_Dte(ref string TxtStr)
        {
            return Frm_Vld_Dte(ref TxtStr, false);
        }

        /// <summary>
        /// Checks and reformats a date through MBDate.ValidateAndFormat. The formatted text
        /// replaces the input only on success. An empty value passes, and skipMessaging suppresses
        /// the error message.
        /// </summary>
        public static int Frm_Vld_Dte(ref string TxtStr, bool skipMessaging)
        {
            string dte_fmt = string.Empty;

            if (TxtStr.Length > 0)
            {
                if (!DateUtilities.MBDate.ValidateAndFormat(TxtStr, out dte_fmt))
                {
                    if (!skipMessaging)
                    {
                        MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
                    }

                    return -1;
                }
                else
                {
                    TxtStr = dte_fmt;
                }
            }

            return 0;
        }

        public static int Frm_Vld_Ste(ref string TxtStr, ref MiddleMan.FldPrp FldInf, string FldNme)
        {
            return Frm_Vld_Ste(ref TxtStr, ref FldInf, FldNme, false);
        }

        /// <summary>
        /// Checks a two-letter US state or Canadian province code against one combined list, in
        /// every product edition. Codes that pass the list still go through Frm_Txt_Qlt. It returns
        /// -1 on failure.
        /// </summary>
        public static int Frm_Vld_Ste(ref string TxtStr, ref MiddleMan.FldPrp FldInf, string FldNme, bool skipMessaging)
        {
            // For state cody

            TxtStr = TxtStr.Trim().ToUpper();
            // The list is searched for the entry followed by a comma. A single letter would match
            // the end of a code (e.g. "K," inside "AK,"), so one-letter entries are rejected
            // separately. An empty entry matches the first comma and goes on to Frm_Txt_Qlt.
            if (("AL,AK,AR,AZ,CA,CO,CT,DE,DC,FL,GA,HI,ID,IL,IN,IA,KS,KY,LA,ME,MD,MA,MI,MN,MS,MO,MT,NE,NH,NJ,NM,NV,NY,NC,ND,OH,OK,OR,PA,RI,SC,SD,TN,TX,UT,VT,VA,WA,WV,WI,WY,PR,GU,VI,AB,BC,MB,NB,NL,NS,NT,NU,ON,PE,QC,SK,YT,".IndexOf(TxtStr + ",") + 1) == 0 || TxtStr.Length == 1)
            {
                // Only the message depends on the edition. In editions other than United States
                // and Canada a bad code is rejected without any message.
                if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.UnitedStates)
                {
                    if (!skipMessaging)
                    {
                        MBMessageBox.mbMsgBox("The state you entered is not a valid state.");
                    }
                }
                else if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
                {
                    // In the Canadian edition, tax-state fields on employ and payrec also accept
                    // "US" and "ZZ", and CA_TAX.PRVABR accepts "ZZ". These pass without reaching
                    // Frm_Txt_Qlt.
                    if ((((FldNme.ToUpper() == "EMPLOY.TAXSTE" | FldNme.ToUpper() == "PAYREC.TAXSTE") & (TxtStr.ToUpper() == "US" | TxtStr.ToUpper() == "ZZ")) | (FldNme.ToUpper() == "CA_TAX.PRVABR" & TxtStr.ToUpper() == "ZZ")))
                    {
                        return 0;
                    }
                    if (!skipMessaging)
                    {
                        MBMessageBox.mbMsgBox("The province you entered is not a valid province.");
                    }
                }
                return -1;
            }
            else
            {
                // Frm_Txt_Qlt returns 0 on failure, which is turned into this method's -1.
                if (Frm_Txt_Qlt(FldNme, FldInf, ref TxtStr, skipMessaging)== 0)
                {
                    return -1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Checks a non-empty routing number with Frm_Vfy_Rou; an empty value passes. Unlike the
        /// other helpers, the text is taken by value and never reformatted.
        /// </summary>
        public static int Frm_Vld_Drt(string TxtStr)
        {
            int Rt = 0;

            if ((TxtStr.Length > 0))
            {
                if (!Frm_Vfy_Rou(TxtStr))
                {
                    MBMessageBox.mbMsgBox("The routing number you entered is not a valid routing number.");
                    Rt = -1;
                }
            }

            return Rt;
        }

        /// <summary>
        /// Numeric check for a normal entry row; isCriteriaRow is passed as false.
        /// </summary>
        public static int Frm_Vld_Num(ref string TxtStr, System.Windows.Forms.Control TextX, MiddleMan.FldPrp FldInf, ref string DscCol)
        {
            return Frm_Vld_Num(ref TxtStr, TextX, FldInf, ref DscCol, false);
        }
    }
}
