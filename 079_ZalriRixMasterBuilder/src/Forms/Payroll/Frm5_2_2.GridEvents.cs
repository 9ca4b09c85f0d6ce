/*
 * Handles the events of two editable grids on a payroll form and the items of its context menu.
 * Most grid events go to a GridManager routine along with the grid's own editor text box and
 * button: Grid1 always with Text2 and Btn_Gtx[1], Grid2 always with Text3 and Btn_Gtx[2]. When the
 * cursor moves to a Grid1 cell that is empty, a value is built from employee, job, pay group and
 * cost code lookups and handed to GridManager.Grd_Dft. Where a column does not fit the row's pay
 * type, Grd_Prop_Reset is called instead. Grid2 keeps a cell's text on entry in ClcDta and runs
 * Clc_Grid2 when the text has changed. The menu handlers show help, count records, queue a copy of
 * the form with its user-defined fields, open the queries form and save the pay autofill option.
 */
using System;
using System.Linq;
using NorveTor.SQL;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.StringUtilities;
using Control = System.Windows.Forms.Control;
using Diag = Sage.Diagnostics;
using Point = System.Drawing.Point;
using ZalriRix.MasterBuilder.Forms.Common;

///*****************************************************************************
///* Form         : Frm5_2_2
///*
///* Description  : This program handles Time Management.
///*
///* Notes        : EmpDpt, EmpCmp, and EmpGrp may contain data in the format of "XXXX -
///*                YYYYYYY", where "XXXX" is the department recnum, company recnum, or
///*                pay group recnum.
///*
///*                The fields referenced by the above labels "Dpt", "Cmp", and "Grp"
///*                represent data from the employee master record.
///*
///*                The fields referenced by the labels "JobDpt" and "JobGrp"
///*                represent data coming from the job master record, if
///*                applicable.
///*
///*****************************************************************************

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    internal partial class Frm5_2_2 : VbxForm
    {
        #region EventHandlers

        /// <summary>
        /// Set_Disabl_Pop fills Txt by reference first, and that text is then passed by value into
        /// Grd_Mse_Dwn together with the pop-up menu, the clicked point and Grid1's editor pair.
        /// The call order matters: if the two calls were swapped, Grd_Mse_Dwn would receive an
        /// empty string.
        /// </summary>
        private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            string Txt = String.Empty;

            Set_Disabl_Pop(ref Txt);
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, Txt, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        /// <summary>
        /// Mirrors the Grid1 handler, but passes Grid2 with its own editor pair, Text3 and
        /// Btn_Gtx[2]. Mixing the pairs up between the grids would hand one grid the other grid's
        /// editor.
        /// </summary>
        private void Grid2_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            string Txt = String.Empty;

            Set_Disabl_Pop(ref Txt);
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[2], Grid2, Text3, this, Txt, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        /// <summary>
        /// Passes Grid1, its editor text box and its button to Grd_Lfc when focus leaves the grid.
        /// </summary>
        private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }

        //This needs to occur prior to processing arrow/enter/tab keys so that Grd_Dwn can accurately determine when to add rows
        //This is because Grd_Scrl will be executed when the key is pressed instead of after processing the key and determining that a row needs to be added
        private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }


        /// <summary>
        /// Grd_Dwn_Spc sees every key first and receives ClcDta by reference. Then F8 opens
        /// Pck_Lst, but only when the selection is a single cell. Every other key goes to Grd_Dwn,
        /// and after it the security indicator is refreshed if IsShowingSecurity is set. Delete and
        /// Ctrl+X recalculate the grid whichever branch ran.
        /// </summary>
        private void Grid2_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            // rc only receives Grd_Dwn's result by reference; nothing in this handler reads it
            // afterwards.
            var rc = 0;
            GridManager.Grd_Dwn_Spc(ref ClcDta, Grid2, eventArgs.KeyCode, eventArgs.Modifiers);
            // A range selection, such as Col 2 with ColSel 4, fails this test. F8 then goes to
            // Grd_Dwn like any other key.
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.F8 && Grid2.Col == Grid2.ColSel && Grid2.Row == Grid2.RowSel)
            {
                // Show description list of lookup data
                Pck_Lst();
            }
            else
            {
                GridManager.Grd_Dwn(ref rc, 0, ref Changes, Grid2, Text3, eventArgs.KeyCode, eventArgs.Modifiers);
                if (IsShowingSecurity)
                {
                    FormManager.UpdateSecurityIndicator(Grid2);
                }
            }
            // Modifiers must equal Keys.Control exactly, so Ctrl+Shift+X does not trigger the
            // recalculation.
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.Delete || (eventArgs.Modifiers == System.Windows.Forms.Keys.Control && eventArgs.KeyCode == System.Windows.Forms.Keys.X))
            {
                Clc_Grid2();
            }
        }

        //This needs to occur prior to processing arrow/enter/tab keys so that Grd_Dwn can accurately determine when to add rows
        //This is because Grd_Scrl will be executed when the key is pressed instead of after processing the key and determining that a row needs to be added
        private void Grid2_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid2, Btn_Gtx[2], Text3);
        }

        /// <summary>
        /// Status bar item 1 shows the text from GetTextForSumOfSelectedCells each time the
        /// multi-cell selection changes.
        /// </summary>
        private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        /// <summary>
        /// Runs on every row or column change in Grid1. Grd_Chg is always called. The rest runs
        /// only while Grid1.Redraw is true: it refreshes the selection sum, sets the lookup globals
        /// for the column and opens one connection. It then finds the system pay type of the row's
        /// pay type and switches on the current column. Most cases act only on an empty cell, so a
        /// value the user already typed is never overwritten here.
        /// </summary>
        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            var Cde = String.Empty;
            decimal Jb = 0;
            var Ldd = String.Empty;
            var Nme = String.Empty;
            var rc = 0;
            decimal Str = 0;
            decimal Sum = 0;
            decimal At = 0;
            decimal Bt = 0;
            decimal StrTck = 0;
            var WLoc = String.Empty;
            decimal an = 0;
            var xTrm = String.Empty;
            decimal xCmp = 0;
            var xJob = String.Empty;
            var xPrv = String.Empty;
            var xPrnt = String.Empty;
            var xVhc = String.Empty;
            var xMlg = String.Empty;
            decimal jbs = 0;
            var aI = String.Empty;
            var aN = String.Empty;
            decimal bd = 0;
            var bg = String.Empty;
            // Both arrays are sized 4 so that slots 1 to 3 can be indexed directly by the system
            // pay type values 2 and 3 and by rate number 1; slot 0 stays zero.
            var xMulti = new decimal[4];
            var xJrt = new decimal[4];

            // Called before the Redraw test, so Grd_Chg runs even while redraw is switched off.
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);

            // With Redraw false, the status text, the lookup globals and all column defaulting
            // below are skipped.
            if (Grid1.Redraw)
            {
                StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);

                // Column 4 points GlobalConstants.WndTbl at the srvinv table. Any other column
                // clears WndTbl.
                if (Grid1.Col == 4)
                {
                    //Item number lookups
                    GlobalConstants.WndTbl = "srvinv";
                    GlobalConstants.WndSrc = 1;
                    GlobalConstants.WndSql = "";
                }
                else
                {
                    GlobalConstants.WndTbl = "";
                    GlobalConstants.WndSrc = 0;
                }

                // Column 9 with a value in column 5 limits the lookup to that record. For example,
                // if Str_Num_Val of column 5 gives 123, JobAct becomes "123" and WndSql becomes
                // "recnum = 123". In every other case both are cleared.
                if (Grid1.Col == 9 && Grid1.get_TextMatrix(Grid1.Row, 5) != "")
                {
                    GlobalConstants.JobAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5)).ToString();
                    GlobalConstants.WndSql = "recnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5)).ToString();
                    GlobalConstants.WndSrc = 1;
                }
                else
                {
                    GlobalConstants.JobAct = "";
                    GlobalConstants.WndSql = "";
                    GlobalConstants.WndSrc = 0;
                }
                // The connection is shared by every lookup in the switch and is disposed when the
                // event ends.
                using (Connection Mtb = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Column 11 holds the row's pay type. Its number is matched against
                    // RecordNumber in _payTypes, and the first match's SystemPayType is taken.
                    // With no match, FirstOrDefault gives 0, and 0 falls into none of the special
                    // pay type branches below.
                    int x = _payTypes.Where(p => p.RecordNumber == (int) ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 11))).Select(p => p.SystemPayType).FirstOrDefault();
                    switch (Grid1.Col)
                    {
                        // Column 1 is defaulted only when the row's date is empty. Row 1 starts
                        // from the date in Text1[2], keeps it in Cdt and advances it one work day.
                        // Later rows call Dte_Hrs before Hrt and Cdt are read. For example, with
                        // Hrt at 9 and Cdt set, the date moves on; with Hrt at 6, Cdt is reused
                        // unchanged.
                        case 1:
                            if (Grid1.get_TextMatrix(Grid1.Row, 1) == "")
                            {
                                var R = Grid1.Row;

                                if (R == 1)
                                {
                                    Cdt = Text1[2].Text;

                                    var xCpy = DateFunctions.AdvanceToNextWorkDay(Mtb, Cdt, false);//false to always advance by one
                                    GridManager.Grd_Dft(2, Text2, Grid1, xCpy);
                                }
                                else
                                {
                                    Dte_Hrs();

                                    string xCpy;

                                    //true to only advance if at least 8 hours worked
                                    if (Hrt >= 8 && Cdt.Length > 0) 
                                    {
                                        xCpy = DateFunctions.AdvanceToNextWorkDay(Mtb, Cdt, true);
                                    }
                                    //don't advance for less than 8 hours worked
                                    else 
                                    {
                                        xCpy = Cdt;
                                    }

                                    GridManager.Grd_Dft(2, Text2, Grid1, xCpy);
                                }
                            }
                            break;
                        // Once column 1 holds a date, column 2 is overwritten with the name that
                        // Dte_Day_Nme returns for it. Pending window messages are processed first
                        // by DoEvents.
                        case 2:
                            if (Grid1.get_TextMatrix(Grid1.Row, 1) != "")
                            {
                                System.Windows.Forms.Application.DoEvents();
                                Grid1.set_TextMatrix(Grid1.Row, 2, DateFunctions.Dte_Day_Nme(Grid1.get_TextMatrix(Grid1.Row, 1)));
                            }
                            break;
                        // For an empty column 5 with an item code in column 4, GetField reads
                        // srvinv.jobnum keyed on ordnum. If it returns 1024, actrec.jobnme for
                        // recnum 1024 is read, and a string such as "1024 - name" goes to Grd_Dft.
                        // A zero job clears Text2 instead. The Grd_Prop_Reset call below runs
                        // whether or not column 5 was defaulted.
                        case 5:
                            if (Grid1.get_TextMatrix(Grid1.Row, 5) == "" && Grid1.get_TextMatrix(Grid1.Row, 4) != "")
                            {
                                Cde = Grid1.get_TextMatrix(Grid1.Row, 4);
                                Jb = ZalriRix.StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(Mtb, "srvinv", "jobnum", Cde, "ordnum"));
                                if (Jb != 0)
                                {
                                    Ldd = MiddleMan.GetField(Mtb, "actrec", "jobnme", Jb.ToString(), "recnum");
                                    GridManager.Grd_Dft(2, Text2, Grid1, Jb.ToString().Trim() + " - " + Ldd);
                                }
                                else
                                {
                                    Text2.Text = "";
                                }
                            }
                            if (Grid1.get_TextMatrix(Grid1.Row, 6) != "")
                            {
                                GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                            }
                            break;
                        // Column 6 calls Grd_Prop_Reset whenever the row already has a job in
                        // column 5.
                        case 6:
                            if (Grid1.get_TextMatrix(Grid1.Row, 5) != "")
                            {
                                GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                            }
                            break;
                        // For an empty column 7, GetJobDefaults runs first. If LclTax is still
                        // zero afterwards, it falls back to the employee's resident locale or work
                        // locale, depending on useEmpResLocale. That fallback is written to the
                        // LclTax field itself. A positive LclTax becomes "LclTax - loctax.dscrpt";
                        // otherwise JobLcl is cleared and nothing is defaulted.
                        case 7:
                            if (Grid1.get_TextMatrix(Grid1.Row, 7) == "")
                            {
                                GetJobDefaults();

                                if (LclTax == 0)
                                {
                                    if (useEmpResLocale)
                                    {
                                        LclTax = EmpResLocale;
                                    }
                                    else
                                    {
                                        LclTax = EmpWorkLocale;
                                    }
                                }

                                if (LclTax > 0)
                                {
                                    WLoc = MiddleMan.GetField(Mtb, "loctax", "dscrpt", LclTax.ToString(), "recnum");
                                    JobLcl = LclTax.ToString().Trim() + " - " + WLoc;
                                }
                                else
                                {
                                    JobLcl = "";
                                }

                                if (JobLcl != "")
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, JobLcl);
                                }
                            }
                            break;
                        // Without a job in column 5, column 8 gets Grd_Prop_Reset. With a job, an
                        // empty cell and an empty NoCert, "Yes" is defaulted whenever
                        // GetJobDefaults leaves JobCert non-empty.
                        case 8:
                            if (Grid1.get_TextMatrix(Grid1.Row, 5) == "")
                            {
                                GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                            }
                            else if (Grid1.get_TextMatrix(Grid1.Row, 8) == "" && Grid1.get_TextMatrix(Grid1.Row, 5) != "" && NoCert == "")
                            {
                                GetJobDefaults();
                                if (JobCert != "")
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, "Yes");
                                }
                            }
                            break;
                        // Column 9 calls Grd_Prop_Reset when the row has no job in column 5.
                        case 9:
                            if (Grid1.get_TextMatrix(Grid1.Row, 5) == "")
                            {
                                GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                            }
                            break;
                        // Picks the default pay type for an empty column 11 by passing a code to
                        // GetDefaultPayType. A PayRecCmb[0] value of 4 gives code 9. Rows after
                        // the first, for employees with OTExmpt of 0, can get code 2 or 1. Every
                        // other row gets code 1. The codes are passed through as they are and are
                        // not interpreted here.
                        case 11:
                            if (Grid1.get_TextMatrix(Grid1.Row, 11) == "")
                            {
                                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(PayRecCmb[0].Text) == 4)
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, ZalriRix.BusinessLogic.Payroll.GetDefaultPayType(Mtb, 9));
                                }
                                else if (Grid1.Row > 1 && OTExmpt == 0)
                                {
                                    // With the default overtime menu checked and EmpPrd of 1 or 2,
                                    // DefaultOvertimePayType decides between codes 2 and 1 from
                                    // the row's date. If the date is empty, the break leaves the
                                    // whole switch and the cell gets no default.
                                    if (Mnu_DefaultOvertime.Checked && (EmpPrd == 1 || EmpPrd == 2))
                                    {
                                        if (Grid1.get_TextMatrix(Grid1.Row, 1).Length <= 0)
                                            break;

                                        if (DefaultOvertimePayType(Grid1.get_TextMatrix(Grid1.Row, 1)))
                                        {
                                            GridManager.Grd_Dft(2, Text2, Grid1, ZalriRix.BusinessLogic.Payroll.GetDefaultPayType(Mtb, 2));
                                        }
                                        else
                                        {
                                            GridManager.Grd_Dft(2, Text2, Grid1, ZalriRix.BusinessLogic.Payroll.GetDefaultPayType(Mtb, 1));
                                        }
                                    }
                                    else if (Grid1.get_TextMatrix(Grid1.Row, 1) == Cdt)
                                    {
                                        Dte_Hrs();
                                        if (Hrt >= 8)
                                        {
                                            GridManager.Grd_Dft(2, Text2, Grid1, ZalriRix.BusinessLogic.Payroll.GetDefaultPayType(Mtb, 2));
                                        }
                                        else
                                        {
                                            GridManager.Grd_Dft(2, Text2, Grid1, ZalriRix.BusinessLogic.Payroll.GetDefaultPayType(Mtb, 1));
                                        }
                                    }
                                    else
                                    {
                                        GridManager.Grd_Dft(2, Text2, Grid1, ZalriRix.BusinessLogic.Payroll.GetDefaultPayType(Mtb, 1));
                                    }
                                }
                                else
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, ZalriRix.BusinessLogic.Payroll.GetDefaultPayType(Mtb, 1));
                                }
                            }
                            break;
                        // System pay type 9 resets column 12. Otherwise an empty column 12 takes
                        // the job's pay group, then the employee's.
                        case 12:
                            if (x == 9)
                            {
                                GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                            }
                            else if (Grid1.get_TextMatrix(Grid1.Row, 12) == "")
                            {
                                GetJobDefaults();
                                if (JobGrp != "")
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, JobGrp);
                                }
                                else if (EmpGrp != "")
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, EmpGrp);
                                }
                            }
                            break;
                        // System pay type 7 resets column 13. Otherwise Set_Pay_Rte fills it, but
                        // only while column 13 is visible and empty.
                        case 13:
                            if (x == 7)
                            {
                                GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                            }
                            else if (Grid1.get_ColWidth(13) > 0 && Grid1.get_TextMatrix(Grid1.Row, 13) == "")
                            {
                                Set_Pay_Rte(Mtb, x);
                            }
                            break;
                        // Column 14 is filled by Set_Pay_Rte only when column 13 is hidden (width
                        // 0) and Mnu_AutofilPay is checked. As a result, only one of the two rate
                        // columns is ever defaulted for a given width of column 13. System pay
                        // types 8 and 9 reset it.
                        case 14:
                            if (x == 8 || x == 9)
                            {
                                GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                            }
                            else if (Grid1.get_TextMatrix(Grid1.Row, 14) == "" && Mnu_AutofilPay.Checked && Grid1.get_ColWidth(13) == 0)
                            {
                                Set_Pay_Rte(Mtb, x);
                            }
                            break;
                        // Columns 15 and 16 apply only to system pay type 7. For an empty column
                        // 15, a positive JobPcRte wins. Otherwise paygrp.pcerte is read for the
                        // pay group number held in column 12.
                        case 15:
                            if (x != 7)
                            {
                                GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                            }
                            else if (Grid1.get_TextMatrix(Grid1.Row, 15) == "")
                            {
                                GetJobDefaults();
                                if (JobPcRte > 0)
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, JobPcRte.ToString().Trim());
                                }
                                else
                                {
                                    Str = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 12));
                                    Nme = MiddleMan.GetField(Mtb, "paygrp", "pcerte", Str.ToString(), "recnum");
                                    if (Nme != "")
                                    {
                                        GridManager.Grd_Dft(2, Text2, Grid1, Nme.ToString().Trim());
                                    }
                                }
                            }
                            break;
                        case 16:
                            if (x != 7)
                            {
                                GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                            }
                            break;
                        // Defaults the code in column 17. With UseEmpCde equal to 1, the
                        // employee's code is always used. Otherwise the cost code in column 10
                        // supplies cmpcde, cmpcd2 and maxwge (jbs, an and Bt). These come back as
                        // one string that Str_Nxt_Str splits on tabs and consumes through ref Ldd,
                        // so the three calls must stay in this order.
                        case 17:
                            if (Grid1.get_TextMatrix(Grid1.Row, 17) == "")
                            {
                                if (UseEmpCde == 1)
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, EmpCmp);
                                }
                                else
                                {
                                    xCmp = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));
                                    if (xCmp > 0)
                                    {
                                        Ldd = MiddleMan.GetField(Mtb, "cstcde", "cmpcde,cmpcd2,maxwge", xCmp.ToString(), "recnum");
                                        jbs = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Ldd, "\t"));
                                        an = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Ldd, "\t"));
                                        Bt = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Ldd, "\t"));

                                        // When both cmpcd2 and maxwge are set, the row's rate At
                                        // is compared against maxwge. For example, if system pay
                                        // type 1 has a zero column 13 and Text1[7] holds 40, At
                                        // becomes 40. If maxwge is 35, then 40 > 35, so jbs
                                        // switches from cmpcde to cmpcd2.
                                        if (Bt > 0 && an > 0)
                                        {
                                            StrTck = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 12));
                                            At = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 13));

                                            // For system pay types 2 and 3, a rate in column 13
                                            // that equals the employee's multiplied rate for that
                                            // type, but not the pay group's, is replaced by the
                                            // employee's base rate xMulti[1]. Otherwise the pay
                                            // group's first rate is used. If that rate is zero,
                                            // jbs is cleared and rc is set to -1, which also
                                            // blocks the employee code fallback below.
                                            if (x == 2 || x == 3)
                                            {
                                                xMulti[1] = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[7].Text);
                                                xMulti[2] = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[9].Text);
                                                xMulti[3] = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[10].Text);

                                                if (StrTck > 0)
                                                {
                                                    xTrm = MiddleMan.GetField(Mtb, "paygrp", "payrt1,payrt2,payrt3", StrTck.ToString(), "recnum");

                                                    // payrt1 to payrt3 come back tab-separated and are
                                                    // consumed in order by Str_Nxt_Str, filling xJrt
                                                    // slots 1 to 3.
                                                    xJrt[1] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref xTrm, "\t"));
                                                    xJrt[2] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref xTrm, "\t"));
                                                    xJrt[3] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref xTrm, "\t"));

                                                    if (At == xMulti[x] && At != xJrt[x])
                                                    {
                                                        At = xMulti[1];
                                                    }
                                                    else
                                                    {
                                                        At = xJrt[1];

                                                        if (At == 0)
                                                        {
                                                            At = 0;
                                                            jbs = 0;
                                                            rc = -1;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    At = xMulti[1];
                                                }
                                            }
                                            else if (At == 0)
                                            {
                                                At = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[7].Text);
                                            }

                                            if (At > Bt)
                                            {
                                                jbs = an;
                                            }
                                        }
                                        if (jbs > 0)
                                        {
                                            Nme = MiddleMan.GetField(Mtb, "wkrcmp", "cdenme", jbs.ToString(), "recnum");
                                            Cde = jbs.ToString().Trim() + " - " + Nme;
                                        }
                                        else
                                        {
                                            Cde = "";
                                        }
                                    }

                                    // Cde is empty at this point unless a code was built above. In
                                    // that case EmpCmp is used, but only when rc is still 0.
                                    if (Cde != "")
                                    {
                                        GridManager.Grd_Dft(2, Text2, Grid1, Cde);
                                    }
                                    else if (EmpCmp != "" && rc == 0)
                                    {
                                        GridManager.Grd_Dft(2, Text2, Grid1, EmpCmp);
                                    }
                                }
                            }
                            break;
                        // For an empty column 18, the department comes from the job first. Next
                        // comes the cost code's dptnum looked up through dptmnt.dptnme as "number
                        // - name", and last the employee's department. aI stays empty when column
                        // 10 or dptnum is not positive.
                        case 18:
                            if (Grid1.get_TextMatrix(Grid1.Row, 18) == "")
                            {
                                GetJobDefaults();
                                if (JobDpt == "")
                                {
                                    xCmp = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));
                                    if (xCmp > 0)
                                    {
                                        bd = ZalriRix.StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(Mtb, "cstcde", "dptnum", xCmp.ToString(), "recnum"));
                                        if (bd > 0)
                                        {
                                            bg = MiddleMan.GetField(Mtb, "dptmnt", "dptnme", bd.ToString(), "recnum");
                                            aI = bd.ToString().Trim() + " - " + bg;
                                        }
                                    }
                                }

                                if (JobDpt != "")
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, JobDpt);
                                }
                                else if (aI != "")
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, aI);
                                }
                                else if (EmpDpt != "")
                                {
                                    GridManager.Grd_Dft(2, Text2, Grid1, EmpDpt);
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Passes Grid2's button, grid and editor text box to Grd_Col_Sze when a column is resized.
        /// </summary>
        private void Grid2_ColResize(object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[2], Grid2, Text3);
        }

        /// <summary>
        /// Sorts Grid2 through Grd_Srt, which may update sortedEditableGridWithLineNum by
        /// reference. It then clears any multi-cell selection and repaints the current row and the
        /// column headers.
        /// </summary>
        private void Grid2_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Srt(Grid2, false, ref sortedEditableGridWithLineNum);
            Grid2.ClearMultiSelect();
            Grid2.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid2_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid2, Text3);
        }

        /// <summary>
        /// Records the cell's text on entry. Grid2_LeaveCell compares against it to detect an edit,
        /// and it is also the ClcDta passed to Grd_Dwn_Spc on key down.
        /// </summary>
        private void Grid2_EnterCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            ClcDta = Grid2.CtlText;
        }

        /// <summary>
        /// While redraw is on, focus entering Grid2 selects tab index 1 of SSTab1 if that tab is
        /// not already selected, before Grd_Gfc runs.
        /// </summary>
        private void Grid2_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (Grid2.Redraw && SSTab1.SelectedIndex != 1)
            {
                SSTab1.SelectedIndex = 1;
            }
            GridManager.Grd_Gfc(Grid2);
        }

        private void Grid2_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // The typed character is widened to its integer code so that it can be passed by
            // reference to Grd_Prs.
            int KeyAscii = eventArgs.KeyChar;
            GridManager.Grd_Prs(ref KeyAscii, Grid2, Text3, ref Changes, Btn_Gtx[2]);
        }

        /// <summary>
        /// Grd_Lvc runs first. While redraw is on, an edited column 1 is looked up in payded.clctyp
        /// and labelled in column 2, and column 4 is set to "Yes". Any edited cell runs Clc_Grid2.
        /// ClcDta is then reset to the current text, so a second leave without changes does not
        /// recalculate again.
        /// </summary>
        private void Grid2_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            var R = 0;
            var sDed = string.Empty;
            GridManager.Grd_Lvc(Grid2);
            if (Grid2.Redraw)
            {
                var C = Grid2.Col;
                if (C == 1 && ClcDta != Convert.ToString(Grid2.CtlText))
                {
                    sDed = Grid2.get_TextMatrix(Grid2.Row, 1);
                    using (Connection Mtb = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // A clctyp from 1 to 5 picks the label for column 2. A 0 or any other
                        // value leaves column 2 unchanged, but column 4 is still set to "Yes".
                        R = (int) ZalriRix.StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(Mtb, "payded", "clctyp", sDed, "recnum"));
                    }
                    switch (R)
                    {
                        case 1:
                            Grid2.set_TextMatrix(Grid2.Row, 2, "1 - Deduct from Employee");
                            break;
                        case 2:
                            Grid2.set_TextMatrix(Grid2.Row, 2, "2 - Add to Gross");
                            break;
                        case 3:
                            Grid2.set_TextMatrix(Grid2.Row, 2, "3 - Employer Cost");
                            break;
                        case 4:
                            Grid2.set_TextMatrix(Grid2.Row, 2, "4 - Add/Deduct");
                            break;
                        case 5:
                            Grid2.set_TextMatrix(Grid2.Row, 2, "5 - Accrue Hours");
                            break;
                    }
                    Grid2.set_TextMatrix(Grid2.Row, 4, "Yes");
                }

                if (ClcDta != Convert.ToString(Grid2.CtlText))
                {
                    Clc_Grid2();
                }
                ClcDta = Grid2.CtlText;
            }
        }

        /// <summary>
        /// Passes Grid2, its editor text box and its button to Grd_Lfc when focus leaves the grid.
        /// </summary>
        private void Grid2_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid2, Text3, Btn_Gtx[2]);
        }

        private void Grid2_MultiCellSelectionChanged(object Sender, EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid2.GetTextForSumOfSelectedCells(true);

        }

        /// <summary>
        /// Grd_Chg always runs. The selection sum in the status bar is refreshed only while
        /// Grid2.Redraw is true.
        /// </summary>
        private void Grid2_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {

            GridManager.Grd_Chg(Btn_Gtx[2], Text3, Grid2, Text1[0].Enabled);
            if (Grid2.Redraw)
            {
                StatusBar1.Items[1].Text = Grid2.GetTextForSumOfSelectedCells(true);
            }
        }

        #endregion
        #region ContextMenuItemsHandler

       
        /// <summary>
        /// Builds a HelpManager for the RalviZo help system and the product edition reported by
        /// GateKeeper. It shows the topic for HelpContextID, and the manager is disposed when the
        /// using block ends.
        /// </summary>
        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            //Displays context sensitive help
            using (HelpViewer.HelpManager helpManager = new ZalriRix.HelpViewer.HelpManager(
                HelpViewer.HelpSystem.RalviZo, MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }
        }

        /// <summary>
        /// Counts the records of the table named in ThsFle through Dbs_Rcd_Cnt and reports the
        /// result, for example "12 records found.".
        /// </summary>
        public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection Mtb = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int rC = 0;

                rC = DBFunctions.Dbs_Rcd_Cnt(Mtb, ThsFle);
                ZalriRix.Messaging.MBMessageBox.mbMsgBox(rC.ToString() + " records found.");
            }
        }

        /// <summary>
        /// Refuses the copy while Grid1 hides any secure job data. Otherwise it keeps the form text
        /// in CpyTxt and rebuilds _copyUDMan. Each user-defined field is copied into a new
        /// UDFObject, so the queue holds separate objects from those in _udfMan.
        /// </summary>
        public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            if (Grid1.GridHasHiddenSecureData)
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to copy. This transaction has a job reference that you don't have security access to.");
                return;
            }

            CpyTxt = FormManager.Frm_Cpy_Txt(this) ;
            //building copy queue for UDF information
            _copyUDMan = new UDFManager();
            foreach (UDFObject item in _udfMan.UDFData)
            {
                UDFObject tempUDF = new UDFObject(item.TableDotField, item.DisplayOrder, item.Value, item.IsCheckbox);

                _copyUDMan.UDFData.Add(tempUDF);
            }
        }

        /// <summary>
        /// When the menu item carries a Tag and FormActionRestrictedSecurity returns true for it,
        /// nothing happens. Otherwise FndQry, DlgTxt and QGrdDrill are set before the Queries form
        /// is shown. FndQry is put back to 0 once Frm_Shw_Frm returns.
        /// </summary>
        public void Mnu_CalcQueries_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag != null && ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = "TmCdDd";
            GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }

        /// <summary>
        /// Flips Mnu_AutofilPay first, and then stores the new state as "True" or "False" in
        /// MscTbl.dtalin. The row is keyed by dtanme, matched against "AutofilPay" padded to 150
        /// characters by Str_Pad_Wrd. On a SQLException the error is logged and shown, but the menu
        /// stays flipped. That checked state is what column 14 in Grid1_RowColChange reads.
        /// </summary>
        public void Mnu_AutofilPay_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string sData = String.Empty;
            Mnu_AutofilPay.Checked = !Mnu_AutofilPay.Checked;

            sData = "AutofilPay";
            sData = MBString.Str_Pad_Wrd(sData, 150, false);
            using (Connection Mtb = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction Trn = Mtb.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(Trn, "MscTbl", "dtalin", Mnu_AutofilPay.Checked.ToString(), sData, "dtanme");
                        // Commit is reached only when IsUpdatedRecord returns without throwing.
                        Trn.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException ex)
                {
                    Sage.Diagnostics.Log.Exception(ex, "", "");
                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                }
            }
        }
        #endregion
    }
}
