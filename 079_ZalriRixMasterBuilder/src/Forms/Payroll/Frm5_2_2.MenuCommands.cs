/*
 * Menu and popup command handlers for the Frm5_2_2 form. The two import commands read the employee
 * from Text1[1] and a date range from Text1[2] and Text1[3]. They query source rows, append them
 * to Grid1 after its last used row, and resolve each code to a "code - name" text through
 * MiddleMan.GetField, then re-render and recalculate the grid. The detail and query commands only
 * load GlobalConstants (query text, title, edit and sort flags) and then open a shared GridForm or
 * Queries form, so those globals must be set before the show call. Exit, Print and Recall share
 * one pattern: prompt about unsaved changes, save on Yes, and stop if the record is still changed
 * after the save.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using NorveTor.DataAccess;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.SageOne;
using static ZalriRix.BusinessLogic.Security;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.BusinessObjects.Financials;
using ZalriRix.BusinessObjects.SharedBetweenClientAndServer.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.MemberwiseCopy;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.SageID;
using ZalriRix.StringUtilities;
using ZalriRix.Translations;
using System.ServiceModel;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using System.Data;
using static ZalriRix.BusinessLogic.Payroll;
using ZalriRix.ORM;
using ZalriRix.Messaging;
#endregion

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    internal partial class Frm5_2_2 : VbxForm
    {
		#region Event Handlers

        /// <summary>
        /// Appends daily field report lines for one employee and date range to Grid1, filling the
        /// date, day name, job, phase, cost code, pay group, pay type, amount, absence and note
        /// columns. A message is shown instead when the inputs are incomplete or no rows match.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        public void Mnu_ImpFldRpts_Click(Object eventSender, EventArgs eventArgs)
        {
            // Security Check
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                // A menu item whose Tag names a restricted action stops here; an item with no Tag
                // skips the check entirely.
                return;
            }

            decimal dbl_ResAbsCde = 0;
            string str_ResAbsCde = string.Empty;
            int intPayType = 0;
            string str_PayType = string.Empty;
            decimal dbl_PayGrp = 0;
            string str_PayGrp = string.Empty;
            decimal dbl_CstCde = 0;
            string str_CstCde = string.Empty;
            decimal dbl_PhsNum = 0;
            string str_PhsNum = string.Empty;
            decimal dbl_RecJob = 0;
            string strJobName = string.Empty;
            string str_Qry = string.Empty;
            string str_Fld = string.Empty;
            int int_SelCtl = 0;
            int int_LstRow = 0;
            string mstrWrkDte = string.Empty;
            decimal dblEmpNbr = 0;

            // The import runs only when the employee text is non-blank and both period dates pass
            // MbIsDate; otherwise the else branch tells the user which inputs are required.
            if (!string.IsNullOrWhiteSpace(Text1[1].Text) && MBDate.MbIsDate(Text1[2].Text) 
                && MBDate.MbIsDate(Text1[3].Text))
            {
                dblEmpNbr = Text1[1].Text.Str_Num_Val();
                // The field order fixes the indexes read below: the loop reads these as VFld[1]
                // through VFld[9], from rptdte through ntetxt.
                str_Fld = "fldrpt.rptdte," +
                          "fldrpt.jobnum,fldrpt.phsnum," +
                          "fdrpln.cstcde," +
                          "fdrpln.paygrp,fdrpln.paytyp,fdrpln.hrspce,fdrpln.absnce,fdrpln.ntetxt";
                // Dates are wrapped in # delimiters, and rows are ordered by report date so the
                // imported lines land in the grid chronologically.
                str_Qry = "Select " + str_Fld +
                      " from fdrpln," +
                      "fldrpt,fdrpln " +
                      "inner join fldrpt on fdrpln.recnum = fldrpt.recnum " +
                          "where fldrpt.rptdte >=  #" + Text1[2].Text + "#" +
                      " And fldrpt.rptdte <=  #" + Text1[3].Text + "#" +
                      " And fdrpln.empnum = " + dblEmpNbr +
                          " order by fldrpt.rptdte";

                // Sized 10 so that indexes 1 to 9 are addressable; it is replaced by each row's
                // array inside the loop.
                var VFld = new string[10];

                var queryData = DatabaseConnection.singleton.Database.ReadData(str_Qry).GetFieldData();

                // With no matching rows the grid is left untouched and only the message below is
                // shown.
                if (queryData.Count > 0)
                {
                    // add records at bottom of grid
                    int_SelCtl = GridManager.Fnd_Lst(Grid1);
                    // Writing starts one row past the last used row, so existing entries are kept
                    // and the import is appended after them.
                    int_LstRow = int_SelCtl + 1;
                    foreach (var s in queryData)
                    {
                        VFld = s.ConvertToStringArray();

                        // The grid grows one row at a time, only when the write position passes
                        // its last row. For example, with Rows = 5 and int_LstRow = 5, AddItem
                        // creates row 5 before it is filled.
                        if (int_LstRow > Grid1.Rows - 1)
                        {
                            Grid1.AddItem("", int_LstRow);
                        }


                        // Column 1 gets the raw report date and column 2 the day name derived from
                        // it by Dte_Day_Nme.
                        mstrWrkDte = VFld[1];
                        mstrWrkDte = DateFunctions.Dte_Day_Nme(mstrWrkDte);
                        Grid1.set_TextMatrix(int_LstRow, 1, VFld[1]);
                        Grid1.set_TextMatrix(int_LstRow, 2, mstrWrkDte);
                        dbl_RecJob = VFld[2].Str_Num_Val();

                        // One connection per imported row is shared by all of that row's name
                        // lookups and disposed before the next row.
                        using (var cp = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // job name look up
                            strJobName = MiddleMan.GetField(cp, "actrec", "jobnme", dbl_RecJob.ToString(), "recnum");
                            // Column 5 is written only when a job name is found; otherwise it
                            // keeps whatever it already held.
                            if (strJobName != "") Grid1.set_TextMatrix(int_LstRow, 5, dbl_RecJob.ToString().Trim() + " - " + strJobName);

                            dbl_PhsNum = VFld[3].Str_Num_Val();
                            // Phase names are keyed by both phase and job number, so the lookup
                            // passes a composite key. It is skipped when the phase value is zero
                            // or less, leaving column 9 unchanged.
                            if (dbl_PhsNum > 0)
                            {
                                var phaseKeys = new Dictionary<string, string>();
                                phaseKeys.Add("phsnum", dbl_PhsNum.ToString());
                                phaseKeys.Add("recnum", dbl_RecJob.ToString());
                                str_PhsNum = MiddleMan.GetField(cp, "jobphs", "phsnme", phaseKeys);
                                if (str_PhsNum != "") Grid1.set_TextMatrix(int_LstRow, 9, dbl_PhsNum.ToString().Trim() + " - " + str_PhsNum);
                            }

                            // Cost code and pay group follow the same rule as the job: columns 10
                            // and 12 are written only when a name comes back.
                            dbl_CstCde = VFld[4].Str_Num_Val();
                            str_CstCde = MiddleMan.GetField(cp, "cstcde", "cdenme", dbl_CstCde.ToString(), "recnum");
                            if (str_CstCde != "") Grid1.set_TextMatrix(int_LstRow, 10, dbl_CstCde.ToString().Trim() + " - " + str_CstCde);

                            dbl_PayGrp = VFld[5].Str_Num_Val();
                            str_PayGrp = MiddleMan.GetField(cp, "paygrp", "grpnme", dbl_PayGrp.ToString(), "recnum");
                            if (str_PayGrp != "") Grid1.set_TextMatrix(int_LstRow, 12, dbl_PayGrp.ToString().Trim() + " - " + str_PayGrp);

                            // Unlike the other lookups, column 11 is always written, and it is
                            // cleared to an empty string when no pay type name is found.
                            intPayType = (int)VFld[6].Str_Num_Val();
                            str_PayType = "";
                            string payTypeName = MiddleMan.GetField(cp, "paytyp", "typnme", intPayType.ToString(), "recnum");

                            if (!string.IsNullOrEmpty(payTypeName))
                            {
                                str_PayType = intPayType + " - " + payTypeName;
                            }

                            Grid1.set_TextMatrix(int_LstRow, 11, str_PayType);


                            // Pay type 7 puts the VFld[7] amount into column 16 as currency. Every
                            // other pay type puts it into column 14 and may also set a rate.
                            if (VFld[6].Str_Num_Val() == 7)
                            {
                                Grid1.set_TextMatrix(int_LstRow, 16, VFld[7].Str_Num_Val().Str_Fmt_Cur());
                            }
                            else
                            {
                                decimal sldAmt = VFld[7].Str_Num_Val();
                                Grid1.set_TextMatrix(int_LstRow, 14, sldAmt.Str_Fmt_Cur());
                                // A rate is set only for a positive amount and a nonzero pay type.
                                // The system pay type comes from _payTypes by record number, or 0
                                // via FirstOrDefault when absent, and
                                // DailyFieldReportImportSetPayRte fills the rate for this row.
                                if (sldAmt > 0 && intPayType > 0)
                                {
                                    int sysPayType =
                                        _payTypes.Where(x => x.RecordNumber == intPayType).Select(x => x.SystemPayType)
                                            .FirstOrDefault();
                                    DailyFieldReportImportSetPayRte(cp, sysPayType, int_LstRow);
                                }
                            }

                            // The absence code's name goes to column 19 in the same "code - name"
                            // form, only when found.
                            dbl_ResAbsCde = VFld[8].Str_Num_Val();
                            str_ResAbsCde = MiddleMan.GetField(cp, "empabs", "resabs", dbl_ResAbsCde.ToString(), "recnum");

                            if (str_ResAbsCde != "") Grid1.set_TextMatrix(int_LstRow, 19, dbl_ResAbsCde.ToString().Trim() + " - " + str_ResAbsCde);
                        }

                        // The note text is copied unchanged into column 21 before advancing to the
                        // next grid row.
                        Grid1.set_TextMatrix(int_LstRow, 21, VFld[9]);
                        int_LstRow++;
                    }


                    // After all rows are placed, the grid is re-rendered, focus moves to it,
                    // Changes is set to -1, and Clc_Grid1 runs over the updated grid.
                    GridManager.Grd_Ren(Grid1, 1);
                    FormManager.Frm_Set_Fcs(Grid1);
                    Changes = -1;
                    Clc_Grid1();
                }
                else
                {
                    MBMessageBox.mbMsgBox("There are no Daily Field Reports within the date range for this employee!");
                }
            }
            else
            {
                MBMessageBox.mbMsgBox(
                    "Unable to import. Employee, Period Start date and Period End date are required for this option!");
            }
        }


        /// <summary>
        /// Appends service schedule entries for one employee and date range to Grid1: date and day
        /// name, order number in column 4, job "number - name" in column 5 and the hours value in
        /// column 14. Rows whose invoice status is 5 are excluded. One connection opened up front
        /// serves the query and every job lookup.
        /// </summary>
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        public void Mnu_ImpServ_Click(Object eventSender, EventArgs eventArgs)
        {

            // Security Check
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                // Same Tag-based security gate as the field report import; an untagged item
                // proceeds.
                return;
            }

            using (var cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string strJobName = string.Empty;
                decimal dbl_RecJob = 0;
                string str_Qry = string.Empty;
                string str_Fld = string.Empty;
                int int_SelJob = 0;
                int int_LstRow = 0;

                string mstrWrkDte = string.Empty;
                decimal dblEmpNbr = 0;
                if (!string.IsNullOrWhiteSpace(Text1[1].Text) && MBDate.MbIsDate(Text1[2].Text)
                    && MBDate.MbIsDate(Text1[3].Text))
                {
                    // Service add 10/25/2013
                    dblEmpNbr = Text1[1].Text.Str_Num_Val();
                    // The loop reads these as VFld[1] findte, VFld[2] ordnum, VFld[3] jobnum and
                    // VFld[4] acthrs. Rows are ordered by date, then invoice number.
                    str_Fld = "srvsch.findte,srvinv.ordnum,srvinv.jobnum,srvsch.acthrs";
                    str_Qry = "Select " + str_Fld +
                              " from srvsch,srvinv,srvsch " +
                              "inner join srvinv on srvsch.recnum = srvinv.recnum " +
                              "where srvinv.status <> 5 and " +
                        "srvsch.findte >=  #" + Text1[2].Text + "#" +
                              " And srvsch.findte <=  #" + Text1[3].Text + "#" +
                              " And srvsch.empnum = " + dblEmpNbr +
                              " order by srvsch.findte,srvinv.invnum";

                    var VFld = new string[5];
                    var queryData = cnn.ReadData(str_Qry).GetFieldData();

                    if (queryData.Count > 0)
                    {
                        // add records at bottom of grid
                        int_SelJob = GridManager.Fnd_Lst(Grid1);
                        // As in the field report import, writing starts after the last used row so
                        // existing grid lines are preserved.
                        int_LstRow = int_SelJob + 1;
                        foreach (var s in queryData)
                        {
                            VFld = s.ConvertToStringArray();

                            // Rows are added only when the write position runs past the current
                            // row count.
                            if (int_LstRow > Grid1.Rows - 1)
                            {
                                Grid1.AddItem("", int_LstRow);
                            }


                            mstrWrkDte = VFld[1];
                            mstrWrkDte = DateFunctions.Dte_Day_Nme(mstrWrkDte);
                            Grid1.set_TextMatrix(int_LstRow, 1, VFld[1]);
                            Grid1.set_TextMatrix(int_LstRow, 2, mstrWrkDte);
                            // Service add 10/25/2013 
                            Grid1.set_TextMatrix(int_LstRow, 4, VFld[2]);
                            // job name look up
                            dbl_RecJob = VFld[3].Str_Num_Val();
                            strJobName = MiddleMan.GetField(cnn, "actrec", "jobnme", dbl_RecJob.ToString(), "recnum");
                            if (strJobName != "") Grid1.set_TextMatrix(int_LstRow, 5, dbl_RecJob.ToString().Trim() + " - " + strJobName);

                            // Column 14 receives the value as currency text, the same column the
                            // field report import uses for non-type-7 amounts.
                            Grid1.set_TextMatrix(int_LstRow, 14, VFld[4].Str_Num_Val().Str_Fmt_Cur());

                            int_LstRow++;
                        }

                        // The same finishing sequence as the field report import: re-render,
                        // focus, set Changes, recalculate.
                        GridManager.Grd_Ren(Grid1, 1);
                        FormManager.Frm_Set_Fcs(Grid1);
                        Changes = -1;
                        Clc_Grid1();
                    }
                    else
                    {
                        MBMessageBox.mbMsgBox("There are no Service Orders within the date range for this employee!");
                    }

                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to import. Employee, Period Start date and Period End date are required for this option!");
                } 
            }
        }




        /// <summary>
        /// Popup menu handler. It dispatches first on the selected tab: tab 0 works on Grid1 with
        /// Text2, TimDta and Clc_Grid1, and tab 1 on Grid2 with Text3, ClcDta and Clc_Grid2. It
        /// then dispatches on the clicked item's position in Mnu_Pop. Any other tab index does
        /// nothing.
        /// </summary>
        public void Mnu_Pop_Click(Object eventSender, EventArgs eventArgs)
        {
            int SSTab1Index = SSTab1.SelectedIndex;

            switch (SSTab1Index)
            {
                case 0:
                    #region Case 0

                    // Form is sometimes not completely repainted
                    Grid1.Refresh();
                    // The lookup filter is cleared before each command so a filter from an earlier
                    // lookup never carries over.
                    GlobalConstants.WndSql = "";

                    // Array.IndexOf returns -1 for a sender not in Mnu_Pop, which falls through to
                    // the default branch.
                    switch (Array.IndexOf(Mnu_Pop, eventSender))
                    {
                        case 0:
                            #region Case 0,1 and 3

                            // The lookup source depends on the current column. Column 4 uses the
                            // srvinv table with source 1, and column 9 is filtered on recnum equal
                            // to the numeric value in column 5 of the current row. Every other
                            // column uses source 0 with no filter.
                            switch (Grid1.Col)
                            {
                                case 4:
                                    // Service change 10/24/2013 Wizard Service Order
                                    GlobalConstants.WndTbl = "srvinv";
                                    GlobalConstants.WndSrc = 1;
                                    GlobalConstants.WndSql = "";
                                    break;
                                case 9:
                                    GlobalConstants.WndSql = "recnum = " + Grid1.get_TextMatrix(Grid1.Row, 5).Str_Num_Val();
                                    GlobalConstants.WndSrc = 1;
                                    break;
                                default:
                                    GlobalConstants.WndSql = "";
                                    GlobalConstants.WndSrc = 0;
                                    break;
                            }

                            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);

                            #endregion
                            break;
                        case 1:
                            #region Case 2

                            // Item 1 sends an F6 keystroke, so its effect is whatever the focused
                            // control does with F6.
                            SendKeys.Send("{F6}");
                            break;

                            #endregion
                        case 2:
                            #region Case 3

                            // Item 2 opens the pick list.
                            Pck_Lst();
                            break;

                            #endregion
                        // Items 4, 6, 9 and 10 run through Grd_Btn without the sort map. CtlText
                        // is then copied into TimDta and the grid is recalculated.
                        case 4:
                        case 6:
                        case 9:
                        case 10:
                            #region Case 4 , 6, 9, 10

                            // Item 10 is refused while the grid holds lines hidden by job
                            // security, and the handler returns before any focus change.
                            if (Array.IndexOf(Mnu_Pop, eventSender) == 10 && Grid1.GridHasHiddenSecureData)
                            {
                                MBMessageBox.mbMsgBox("Unable to clear the grid. This transaction has a job reference that you don't have security access to.");
                                return;
                            }

                            GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                            TimDta = Grid1.CtlText;
                            Clc_Grid1();
                            break;

                            #endregion
                        // All remaining items pass sortedEditableGridWithLineNum by reference and
                        // do not recalculate. Afterwards, column 11's alignment is reset to 0.
                        default:
                            GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], ref sortedEditableGridWithLineNum);
                            TimDta = Grid1.CtlText;
                            Grid1.set_ColAlignment(11, 0);
                            break;
                    }

                    // Focus is restored through Grd_Pop_Fcs after every item except the refused
                    // item 10.
                    GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);

                    break;

                #endregion

                case 1:
                    #region Case 1

                    // Form is sometimes not completely repainted
                    Grid2.Refresh();
                    GlobalConstants.WndSql = "";

                    switch (Array.IndexOf(Mnu_Pop, eventSender))
                    {
                        case 0:
                            #region Case 0,1 and 3

                            // Tab 1 does no column-specific lookup setup and always opens the
                            // window with WndSql cleared.
                            GridManager.Grd_Wnd(Grid2, Text3, ref Changes);

                            break;

                        #endregion
                        case 1:
                            #region Case 2

                            SendKeys.Send("{F6}");
                            break;

                        #endregion
                        case 2:
                            #region Case 3

                            Pck_Lst();
                            break;

                        #endregion
                        case 4:
                        case 6:
                        case 9:
                        case 10:
                            #region Case 4 , 6, 9, 10

                            // Same grouping as tab 0, but with no security refusal for item 10,
                            // and Grid2's text goes into ClcDta.
                            GridManager.Grd_Btn(Grid2, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text3, Btn_Gtx[2]);
                            ClcDta = Grid2.CtlText;
                            Clc_Grid2();
                            break;

                        #endregion
                        default:
                            GridManager.Grd_Btn(Grid2, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text3, Btn_Gtx[2], ref sortedEditableGridWithLineNum);
                            ClcDta = Grid2.CtlText;
                            break;
                    }

                    GridManager.Grd_Pop_Fcs(TextPop, Text3, Grid2);

                    break;

                    #endregion
            }

        }

        #region Income Level Detail

        /// <summary>
        /// Shows the tmcdtx rows of the current record (Text1[0]) read-only in a modeless GridForm
        /// titled "Local Income Tax Details". The rows are sorted by locale ascending and wage
        /// total descending, with grid sorting allowed.
        /// </summary>
        public void Mnu_TaxDetail_Click(Object eventSender, EventArgs eventArgs)
        {
            // Security Check
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }

            // Frm_Vld_Rcd must accept Text1[0] first; without a valid record nothing is shown.
            if (!FormManager.Frm_Vld_Rcd(Text1[0])) return;

            GlobalConstants.DlgTxt =
                "Select tmcdtx.locale,tmcdtx.wgettl,tmcdtx.locrte,tmcdtx.loctax,tmcdtx.resloc,tmcdtx.resrte,tmcdtx.effrte,tmcdtx.restax from tmcdtx where recnum = " +
                Text1[0].Text.Str_Num_Val() + " order by tmcdtx.locale ASC,tmcdtx.wgettl DESC Group By tmcdtx.recnum";

            GlobalConstants.DlgTtl = "Local Income Tax Details";
            GlobalConstants.DlgEdt = 0;

            // The query, title, edit flag and sort flag are all set before Frm_Shw_Frm opens the
            // form.
            GlobalConstants.AllowGridSortOnGroupedGrid = true;
            FormManager.Frm_Shw_Frm(null, Modality.MODELESS, "GridForm");
        }

        #endregion

        #region Paygroup Details

        /// <summary>
        /// Shows the tmcdpg paygroup rows of the current record read-only in a modeless GridForm,
        /// ordered by group number.
        /// </summary>
        private void Mnu_PaygroupDetails_Click(Object eventSender, EventArgs eventArgs)
        {
            // Security Check
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }

            if (!FormManager.Frm_Vld_Rcd(Text1[0])) return;
            // Only this detail view also stores the record in PayRec and sets
            // OptionsMenu_DropDownItem to 1 before opening the form.
            GlobalConstants.PayRec = Text1[0].Text;

            GlobalConstants.DlgTxt = "Select tmcdpg.grpnum,tmcdpg.grpnme,tmcdpg.wrkcls,tmcdpg.clslvl,tmcdpg.clsprc,tmcdpg.clscde,tmcdpg.ovrrde,tmcdpg.payrt1,tmcdpg.payrt2,tmcdpg.payrt3,tmcdpg.pcerte from tmcdpg where recnum = " + Text1[0].Text.Str_Num_Val() + " order by tmcdpg.grpnum";

            GlobalConstants.DlgTtl = "Paygroup Details";
            GlobalConstants.DlgEdt = 0;

            GlobalConstants.OptionsMenu_DropDownItem = 1;
            GlobalConstants.AllowGridSortOnGroupedGrid = true;
            FormManager.Frm_Shw_Frm(null, Modality.MODELESS, "GridForm");
        }

        #endregion

        #region Worker's Comp Details

        /// <summary>
        /// Shows the tmcdwc workers' comp rows of the current record read-only in a modeless
        /// GridForm, ordered by code number.
        /// </summary>
        private void Mnu_WorkCompDetails_Click(Object eventSender, EventArgs eventArgs)
        {
            // Security Check
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }

            if (!FormManager.Frm_Vld_Rcd(Text1[0])) return;

            GlobalConstants.DlgTxt = "Select tmcdwc.cdenum,tmcdwc.cdenme,tmcdwc.taxste,tmcdwc.pctrte,tmcdwc.emehrs,tmcdwc.emrhrs,tmcdwc.libins,tmcdwc.expmod,tmcdwc.addmod,tmcdwc.maxwge from tmcdwc where recnum = " + Text1[0].Text.Str_Num_Val() + " order by tmcdwc.cdenum";

            GlobalConstants.DlgTtl = "Workers' Comp Details";
            GlobalConstants.DlgEdt = 0;

            GlobalConstants.AllowGridSortOnGroupedGrid = true;
            FormManager.Frm_Shw_Frm(null, Modality.MODELESS, "GridForm");
        }

        #endregion

        #region Time Queries

        /// <summary>
        /// Opens the Queries form on "TmCdLn" with drill-down enabled.
        /// </summary>
        public void Mnu_TimeQueries_Click(Object eventSender, EventArgs eventArgs)
        {
            // Security Check
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }

            // FndQry is -1 only while the Queries form is shown and is reset to 0 once Frm_Shw_Frm
            // returns.
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = "TmCdLn";
            GlobalConstants.QGrdDrill = 1;

            FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Queries.DefInstance);

            GlobalConstants.FndQry = 0;
        }

        #endregion

        /// <summary>
        /// Shows the eqpcst rows whose payrec matches the current record in a modeless, read-only
        /// GridForm with drill-down. Unlike the detail menus above, it has no Tag security check.
        /// </summary>
        public void Mnu_EquipCosts_Click(Object eventSender, EventArgs eventArgs)
        {
            if (!FormManager.Frm_Vld_Rcd(Text1[0])) return;

            GlobalConstants.DlgTtl = "Equipment Costs";

            GlobalConstants.DlgTxt =
                "Select eqpcst.recnum,eqpcst.eqpnum,eqpcst.cstcde,eqpcst.cstamt,eqpcst.grswge from eqpcst where eqpcst.payrec = " +
                    Text1[0].Text.Str_Num_Val() +
                " order by eqpcst.recnum Group By eqpcst.payrec";

            GlobalConstants.QGrdDrill = 1;

            GlobalConstants.AllowGridSortOnGroupedGrid = true;

            GlobalConstants.DlgEdt = 0;
            FormManager.Frm_Shw_Frm(null, Modality.MODELESS, "GridForm");
        }

        /// <summary>
        /// A Cancel answer keeps the form open. Yes saves first and closes only if IsRecordChanged
        /// then returns 0, which means the save went through. Any other answer closes without
        /// saving.
        /// </summary>
        public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
        {
            var answer = FormManager.Frm_Ext_Msg(IsRecordChanged());
            if (answer == (int)DialogResult.Cancel)
                return;
            if (answer == (int)DialogResult.Yes)
            {
                Mnu_Save_Click(Mnu_Save, eventArgs);
                //if record is still changed it means validation failed
                if (IsRecordChanged() != 0)
                {
                    return;
                }
            }
            Close();
        }

        /// <summary>
        /// Opens the Queries form on this form's own table (ThsFle). FndQry is -1 only while the
        /// form is shown.
        /// </summary>
        public void Mnu_Find_Click(Object eventSender, EventArgs eventArgs)
        {
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;

            FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Queries.DefInstance);

            GlobalConstants.FndQry = 0;
        }

        public void mnu_Help_Click(Object eventSender, EventArgs eventArgs) 
        { 
        }

        /// <summary>
        /// Shows the jobcst rows whose payrec matches the current record in a modeless, read-only
        /// GridForm with drill-down. Like equipment costs, it has no Tag security check.
        /// </summary>
        public void Mnu_JobCosts_Click(Object eventSender, EventArgs eventArgs)
        {
            if (!FormManager.Frm_Vld_Rcd(Text1[0])) return;

            GlobalConstants.DlgTtl = "Job Costs";

            GlobalConstants.DlgTxt = "Select jobcst.recnum,jobcst.jobnum,jobcst.phsnum,jobcst.cstcde,jobcst.cstamt,jobcst.grswge from jobcst where jobcst.payrec = " + Text1[0].Text.Str_Num_Val() + " order by jobcst.recnum Group By jobcst.payrec";
            GlobalConstants.QGrdDrill = 1;

            GlobalConstants.AllowGridSortOnGroupedGrid = true;
            GlobalConstants.DlgEdt = 0;
            FormManager.Frm_Shw_Frm(null, Modality.MODELESS, "GridForm");
        }

        /// <summary>
        /// Focuses the toolbar's btnNew and then runs its click handler, so the menu entry behaves
        /// like pressing that button.
        /// </summary>
        public void Mnu_New_Click(Object eventSender, EventArgs eventArgs)
        {
            // Calls the Click event of the New button
            FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }


        /// <summary>
        /// The note text is captured before the editor runs, so DisplayImportantNote receives the
        /// text as it was before editing. When HideImportantNotesPopUpOnSave is set, the notes
        /// panel is hidden instead.
        /// </summary>
        public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
        {
            string currentNoteText = Text1[33].Text;
            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);

            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(currentNoteText);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        /// <summary>
        /// Pastes the previously copied record (CpyTxt) into the form, then rebuilds the
        /// employee-dependent state in order: employee defaults, pay record combo, ACA hours, grid
        /// totals, drop owner and custom field values.
        /// </summary>
        public void Mnu_Paste_Click(Object eventSender, EventArgs eventArgs)
        {
            // Call the function to paste the previously copied record
            FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);

            // curOrgEmployee is taken from the pasted employee before GetEmployeeDefaults runs.
            curOrgEmployee = Text1[1].Text.Str_Num_Val();

            // Call function to set defaultsd
            GetEmployeeDefaults();
            PayRecCmb_SelectedIndexChanged(PayRecCmb[0], eventArgs);
            
            // Users cannot select their own pay record for this field, so disable it after paste
            PayRecCmb[0].Enabled = false;

            FormManager.Frm_Set_Fcs(Text1[1]);
            SSTab1.SelectedIndex = 0;

            // Text1[31] and Text1[41] are blanked so those values are not carried over from the
            // copied record.
            Text1[31].Text = "";
            Text1[41].Text = "";

            if (GateKeeper.GetProductEdition() == ProductEdition.ACA)
            {
                SetACAHoursVariablesAndTextboxes();
            }

            Clc_Grid1();

            _dropMan.UpdateParentOwner(Text1[1].Text.Str_Num_Val(), Text1[0].Text.Str_Num_Val(), Text1[0].Text);

            // Custom field values from the copied record are copied onto fields with the same
            // TableDotField. Copied fields with no match in the current set are skipped.
            foreach (var udfColumn in _copyUDMan.UDFData)
            {
                UDFObject copyTo = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);

                if (copyTo != null)
                {
                    copyTo.Value = udfColumn.Value;
                }
            }

            // The custom field values are then tied to the current record number from Text1[0].
            _udfMan.UpdateParentRecord(Text1[0].Text.Str_Num_Val());

            // Handle Customer Defined Fields (Bolted)
            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, false);
            }
        }

        /// <summary>
        /// Uses the same save prompt as Exit, because the record must be saved before it can be
        /// printed. It then selects report 5-2-2 for "payrec.recnum,&lt;record&gt;" and opens
        /// ReportPrinting.
        /// </summary>
        public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
        {
            var answer = FormManager.Frm_Ext_Msg(IsRecordChanged());
            if (answer == (int)DialogResult.Cancel)
                return;
            if (answer == (int)DialogResult.Yes)
            {
                // Save the data -- it must exist before it can be printed
                Mnu_Save_Click(Mnu_Save, eventArgs);
                //if record is still changed it means validation failed
                if (IsRecordChanged() != 0)
                {
                    return;
                }
            }

            GlobalConstants.PrtRecNum = "payrec.recnum," + Text1[0].Text;
            GlobalConstants.RptMn1 = 5;
            GlobalConstants.RptMn2 = 2;
            GlobalConstants.RptMn3 = 2;
            FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
        }

        /// <summary>
        /// Uses the same save prompt as Exit, then loads the record returned by Frm_Lst_Rcd (which
        /// takes LstRcd by reference) on a fresh connection and moves to the next tab.
        /// </summary>
        public void Mnu_Recall_Click(Object eventSender, EventArgs eventArgs)
        {
            var answer = FormManager.Frm_Ext_Msg(IsRecordChanged());
            if (answer == (int)DialogResult.Cancel)
                return;
            if (answer == (int) DialogResult.Yes)
            {
                Mnu_Save_Click(Mnu_Save, eventArgs);
                //if record is still changed it means validation failed
                if (IsRecordChanged() != 0)
                {
                    return;
                }
            }

            using (var cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Dsp_Rcd(cnn, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            }
            FormManager.Frm_Nxt_Tab(this);
        }
        #endregion
    }
}
