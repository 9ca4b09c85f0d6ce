/*
 * Computes a project schedule for the task rows of Grid1 and draws exception-day marks on the
 * Gantt picture. Clc_Sch drives the calculation. Vfy_Prd first checks the predecessor relation
 * arrays and loads the dates of predecessors that belong to other jobs or phases. A forward pass
 * over the rows then sets early start and finish from relation types, lags and the fixed,
 * not-before and not-after dates, and a backward pass from the last row upward derives float and
 * late dates. Dates are integer day numbers, stepped one day at a time by the ClcPrd, ClcDur,
 * ClcDte, ClcFlt and ClcAbs helpers against the shared working-day settings and exception lists.
 */
using System;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using System.ServiceModel.Configuration;
using ZalriRix.Messaging;
using System.Drawing;



namespace ZalriRix.MasterBuilder.Forms.Scheduling

{
    partial class Frm10_3 : VbxForm
    {
        /// <summary>
        /// Style and result codes for mbMsgBox, matching the Visual Basic MsgBox values: 36 is
        /// Yes/No buttons (4) plus the question icon (32), 6 is the Yes answer and 64 is the
        /// information icon.
        /// </summary>
        private const int MsgYesNoQuestion = 36;
        private const int MsgResultYes = 6;
        private const int MsgInformation = 64;

        /// <summary>
        /// Paints a one-cell bar for each exception day of the task in grid row TskLnm that falls
        /// inside the visible chart window. The ref parameters are scratch outputs and keep the
        /// values of the last date drawn. The returned string is the consumed list, so it comes
        /// back empty or null.
        /// </summary>
        private string GoSub_PrtGntExp(int FstDay, int PctWdt, ref int Dtt, ref bool Wrk, ref int Lnt, int TskTop, int TskLnm, ref int ExpDte)
        {
            var BarClr = System.Drawing.Color.White;

            string exceptionDates = string.Empty;
            // Exception entries are matched by the numeric value of the task number in column 1,
            // not by row.
            double taskNumber = (double)MBString.Str_Num_Val(Grid1[TskLnm, 1]);
            // get tasks that have exception
            for (int i = 1; i <= exceptionDays.GetUpperBound(0); i++)
            {
                // exceptionDays and tasksWithExcepDays are parallel arrays used from index 1:
                // entry i marks day exceptionDays[i] as an exception for task
                // tasksWithExcepDays[i]. Matching days are gathered as a tab-separated list.
                if (tasksWithExcepDays[i] == taskNumber)
                    exceptionDates = exceptionDates + exceptionDays[i].ToString().Trim() + "\t";
            }
            // Each pass takes the next tab-delimited token out of exceptionDates through the ref
            // argument, so the loop ends once the list has been used up.
            while (!string.IsNullOrEmpty(exceptionDates))
            {
                ExpDte = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref exceptionDates, "\t"));
                // The window spans PctWdt / SlcSze days from FstDay, inclusive at both ends; with
                // FstDay 100, PctWdt 400 and SlcSze 20, days 100 to 120 are drawn and other days
                // are skipped.
                if ((ExpDte >= FstDay) && (ExpDte <= FstDay + (PctWdt / SlcSze)))
                {
                    // Dtt is the 1-based position of the date inside the space-separated
                    // rowZeroExceptionDates string, or 0 when it is absent; the appended space
                    // lets the last entry match as well.
                    Dtt = (rowZeroExceptionDates + " ").IndexOf(ExpDte.ToString() + " ") + 1;
                    // Lnt is the first index in exceptionDays that holds this date, whichever task
                    // that entry belongs to.
                    Lnt = MBNumber.Sch_Num_Lng(1, exceptionDays, ExpDte, exceptionDays.GetUpperBound(0));
                    Wrk = MBDate.IsWorkingDate(0, ExpDte, Dtt, Lnt, WorkSat, WorkSun);
                    if (Wrk)
                    {
                        // Green marks an exception day that IsWorkingDate treats as working, red
                        // one that it treats as non-working.
                        BarClr = Color.FromArgb(175, 255, 175);
                    }
                    else
                    {
                        BarClr = Color.FromArgb(255, 175, 175);
                    }

                    // Filled rectangle (BF) one slice wide: for ExpDte 105 with FstDay 100 and
                    // SlcSze 20 it runs from x 101 to x 120, and from two pixels below the task
                    // row top down to taskBarHeight below it.
                    Picture1.Line(new System.Drawing.Point((ExpDte - FstDay) * SlcSze + 1, TskTop + 2), new System.Drawing.Point(((ExpDte - FstDay + 1)) * SlcSze, TskTop + taskBarHeight), BarClr, ZalriRix.MasterBuilder.CodePort.Controls.VbxRectangleFlag.BF);
                }

            }
            return exceptionDates;
        }
        /// <summary>
        /// Checks the predecessor relations before scheduling and returns -1 when they can be used,
        /// or 0 after reporting a problem. The lookups below search Acm_Str for a task number
        /// wrapped in tabs, so Vfy_Tsk_Num must leave the grid's task numbers in that form. When it
        /// returns 0, Err holds the row of the duplicate.
        /// </summary>
        public int Vfy_Prd()
        {
            string Acm_Str = string.Empty;
            int Err = 0;
            string pj = string.Empty;
            string pp = string.Empty;
            string colString = string.Empty;
            string queryResult = string.Empty;
            if (Vfy_Tsk_Num(ref Acm_Str, ref Err) == 0)
            {
                MBMessageBox.mbMsgBox("Unable to calculate. Duplicate task# " + Grid1[Err, 1]);
                goto Err_Duplicate;
            }
            // TskNum, PrdJob, PrdPhs, PrdNum, RelTyp and the Prd date arrays are parallel, one
            // relation per index from 1; TskNum is the successor task and PrdNum its predecessor.
            // Entries with TskNum 0 or less are passed over.
            for (int i = 1, loopTo = TskNum.GetUpperBound(0); i <= loopTo; i++)
            {
                if (TskNum[i] > 0.0)
                {
                    TskFnd = 0;

                    // A relation whose successor task is no longer in the grid is dropped by
                    // zeroing TskNum, which makes every later pass skip it.
                    if ((Acm_Str.IndexOf("\t" + MBString.Str_Num_Val(TskNum[i].ToString()).ToString().Trim() + "\t") + 1) == 0)
                    {
                        TskNum[i] = 0.0;
                        goto NxtPrd;
                    }

                    // A nonzero Ths_Job_Phs means the predecessor lies in the job and phase being
                    // scheduled, so it must be one of the grid's tasks; its dates come from the
                    // grid later and nothing is read here.
                    if (Ths_Job_Phs(PrdJob[i], PrdPhs[i]) != 0)
                    {
                        if ((Acm_Str.IndexOf("\t" + PrdNum[i].ToString().Trim() + "\t") + 1) == 0)
                        {
                            Cursor.Current = Cursors.Default;
                            MessageBox.Show("Unable to calculate. Task# " + TskNum[i].ToString("###########.000") + " has lost predecessors.", Application.ProductName);
                            goto Err_Predecessor;
                        }
                        else
                        {
                            goto NxtTsk;
                        }
                    }
                    // Any other predecessor belongs to another job or phase. Its name, start and
                    // finish are read from the schlin table and kept in PrdDsc, PrdSrt and PrdEnd
                    // for both passes of Clc_Sch. Job and phase go through Str_Num_Val, so only
                    // their numeric values reach the query text.
                    pj = MBString.Str_Num_Val(PrdJob[i]).ToString();
                    pp = MBString.Str_Num_Val(PrdPhs[i]).ToString();
                    colString = "tsknme,strdte,findte";
                    queryResult="select " + colString + " from schlin where recnum = " + pj + " and phsnum = " + pp + " and tsknum = " + PrdNum[i].ToString();
                    string[] sQlLin = new string[4];
                    RowData rowData = DatabaseConnection.singleton.Database.ReadData(queryResult,_skipJobSecurity);
                    var queryResultList = rowData.GetFieldData();
                    if (queryResultList.Count > 0)
                    {
                        // Fields 1 to 3 of the converted row hold tsknme, strdte and findte, in
                        // the order of colString; an empty date leaves the stored day number as it
                        // was.
                        sQlLin=MBString.ConvertToStringArray(queryResultList[0]);
                        PrdDsc[i] = sQlLin[1];
                        if (sQlLin[2].Length > 0)
                        {
                            PrdSrt[i] = MBDate.Date2Num(sQlLin[2]);
                        }
                        if (sQlLin[3].Length > 0)
                        {
                            PrdEnd[i] = MBDate.Date2Num(sQlLin[3]);
                        }
                    }
                    else
                    {
                        // A predecessor missing from schlin stops the calculation in the same way
                        // as a lost in-job predecessor.
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show("Unable to calculate. Task# " + TskNum[i].ToString("###########.000") + " has lost predecessors.", Application.ProductName);
                        goto Err_Predecessor;
                    }

                NxtTsk:
                    ;
                    // A relation type of 0 is taken as 1, which Clc_Sch handles as
                    // Finish-To-Start.
                    if (RelTyp[i] == 0)
                    {
                        RelTyp[i] = 1;
                    }
                }

            NxtPrd:
                ;
            }
            // Success; Err_Predecessor falls through to Err_Duplicate, so both failures return 0.
            return -1;
        Err_Predecessor:
        ;
        Err_Duplicate:
            ;
            return 0;
        }
        /// <summary>
        /// Computes early dates, late dates and float for every task row and returns -1, or 0 when
        /// it cannot start. A conflict that the user declines to resolve jumps to SchDone, which
        /// still returns -1 but skips the float pass, the grid update and the totals.
        /// </summary>
        public int Clc_Sch()
        {
            int Clc_SchRet = default;
            int c, Lst = 0;
            double Tsk, PrdFnd;
            int Fls;
            double PrpTsk = 0.0;
            string PrpMsc = string.Empty;
            int TskRwn;
            int NewStr = 0;
            int DteSrc, Typ, Lag, Neg, PrRw = 0, Drt, DteNum, Abs = 0;
            int tyr = 0;
            int Rels, Rel;
            double Prd;
            int ChHld;
            int Lnx, PspLdy, ChSrc;
            int by, cc, cd, cx;
            bool ci;
            int @do, ds, dt, dx;
            int Aft;
            bool PrvRedraw;
            Cursor.Current = Cursors.WaitCursor;
            Clc_SchRet = -1;
            // Per-row work arrays are indexed by grid row and sized to Grid1.Rows; the loops use
            // rows 1 to Lst, so index 0 stays unused.
            TskLin = new double[(Grid1.Rows)];
            TskNme = new string[(Grid1.Rows)];
            FxdDte = new int[(Grid1.Rows)];
            TskDur = new int[(Grid1.Rows)];
            StrDte = new int[(Grid1.Rows)];
            EndDte = new int[(Grid1.Rows)];
            LteStr = new int[(Grid1.Rows)];
            LteEnd = new int[(Grid1.Rows)];
            TskFlt = new int[(Grid1.Rows)];
            OrgStr = new string[(Grid1.Rows)];
            OrgEnd = new string[(Grid1.Rows)];
            FltFlg = new int[(Grid1.Rows)];
            TskFlt = new int[(Grid1.Rows)];

            NotBfr = new int[(Grid1.Rows)];
            NotAft = new int[(Grid1.Rows)];

            // Both are zeroed so that a missing start date can be detected after Vld_Grd_Dta and
            // Look_For_Link; JobEnd then grows to the latest finish during the forward pass.
            JobStr = 0;
            JobEnd = 0;
            sav_grid2();
            // Scheduling runs only if Fnd_Lst finds rows and Vfy_Prd accepts the relations;
            // otherwise control falls through to nogo, which returns 0 and blanks the totals.
            if (GridManager.Fnd_Lst(Grid1) != 0 && Vfy_Prd() != 0)
            {
                if (chk_Cal.CheckState == CheckState.Checked)
                {
                    Get_Cal_Dte();
                }
                // Vld_Grd_Dta receives the fixed, not-before and not-after arrays and Lst by
                // reference. Below, Lst is the last row scheduled, and a zero in these arrays
                // means the row has no such constraint.
                if (Vld_Grd_Dta(FxdDte, NotBfr, NotAft, ref Lst) != 0)
                {
                    if (JobStr == 0)
                    {
                        Look_For_Link();
                        if (JobStr == 0)
                        {
                            Cursor.Current = Cursors.Default;
                            MBMessageBox.mbMsgBox("Unable to calculate. Could not find a starting date for the schedule.");
                            goto nogo;
                        }
                    }
                    // JobDsp starts at the schedule start and is lowered to the earliest task
                    // start, so it ends as the first day the chart needs.
                    JobDsp = JobStr;

                    for (c = 1; c <= Lst; c++)
                    {
                        // Forward pass, top to bottom. Fls holds the latest start that any
                        // relation demands and Lnx the finish that goes with it. Both reset to 0
                        // for each row, and Fls still 0 afterwards means no relation applied.
                        Tsk = TskLin[c];
                        Drt = TskDur[c];
                        if (Tsk <= 0.0)
                        {
                            goto nextT;
                        }

                        Fls = 0;
                        Lnx = 0;

                        // With the Mnu_StartFinish item checked, a task that has no relations is
                        // linked to the nearest earlier row with a task number, passing that row's
                        // column 2 text. Rels is looked up again right after this block, so the
                        // relation list is read after Add_Pred_Rel runs.
                        if (Mnu_StartFinish.Checked && c > 1 && PrpTsk > 0.0)
                        {
                            PrdFnd = Tsk;
                            Rels = MBNumber.Sch_Num_Dbl(1, TskNum, PrdFnd, TskNum.GetUpperBound(0));
                            if (Rels < 1)
                            {
                                Add_Pred_Rel(c, PrpTsk, PrpMsc);
                            }
                        }
                        PrpTsk = Tsk;
                        PrpMsc = Grid1[c, 2];
                        PrdFnd = Tsk;
                        // Sch_Num_Dbl returns the first index from the given start at which TskNum
                        // equals this task, or 0 or less when none is left; toss11 and nextR walk
                        // every relation whose successor is this task.
                        Rels = MBNumber.Sch_Num_Dbl(1, TskNum, PrdFnd, TskNum.GetUpperBound(0));
                    toss11:
                        ;
                        if (Rels <= 0)
                        {
                            goto ConstDone;
                        }

                        Rel = Rels;
                        Prd = PrdNum[Rel];
                        Typ = RelTyp[Rel];
                        Lag = LedLag[Rel];
                        if (Ths_Job_Phs(PrdJob[Rel], PrdPhs[Rel]) != 0)
                        {
                            // Fnd_Prd searches only the rows above c, so an in-job predecessor
                            // placed below its successor gives PrRw 0 and its relation is ignored.
                            Fnd_Prd(c, ref PrRw, Prd, TskLin);
                            if (PrRw <= 0)
                            {
                                goto nextR;
                            }

                            // Neg is the stepping direction for the lag: -1 for a negative lag, 1
                            // otherwise, including a zero lag.
                            Neg = Lag < 0 ? -1 : 1;
                            switch (Typ)
                            {
                                case 1 // Finish-To-Start
                                        :
                                    {
                                        // With a non-negative lag, the start first moves to the
                                        // next working day after the predecessor's finish and then
                                        // |Lag| more working days. If every day is working, a
                                        // finish on day 10 with lag 2 gives 11 and then 13, and
                                        // ClcEnd then finishes a 3-day task on 15.
                                        if (Lag >= 0)
                                        {
                                            DteSrc = EndDte[PrRw];
                                            DteNum = 1;
                                            ClcPrd(ref DteNum,ref DteSrc,Neg, rowZeroExceptionDates, WorkSat, WorkSun);
                                            DteNum = Math.Abs(Lag);
                                        }
                                        else
                                        {
                                            // A negative lag counts back from the day after the
                                            // predecessor's finish: finish 10 with lag -2 starts
                                            // from 11 and steps back two working days, to 9 when
                                            // both days are working.
                                            DteSrc = EndDte[PrRw] + 1;
                                            DteNum = Math.Abs(Lag);
                                        }
                                        ClcPrd(ref DteNum, ref DteSrc, Neg, rowZeroExceptionDates, WorkSat, WorkSun);
                                        // ClcEnd keeps this candidate only if it is later than the
                                        // current Fls, so the most demanding relation wins and Lnx
                                        // holds its finish.
                                        ClcEnd(ref Fls, ref DteSrc, ref DteNum, Drt, ref Neg, ref Lnx, rowZeroExceptionDates, exceptionDays, tasksWithExcepDays, Tsk, WorkSat, WorkSun);
                                        break;
                                    }
                                case 2 // Start-To-Start
                                        :
                                    {
                                        // Start-To-Start: the candidate start is the predecessor's
                                        // start moved |Lag| working days in the lag's direction; a
                                        // zero lag starts on the same day.
                                        DteSrc = StrDte[PrRw];
                                        DteNum = Math.Abs(Lag);
                                        ClcPrd(ref DteNum, ref DteSrc, Neg, rowZeroExceptionDates, WorkSat, WorkSun);
                                        ClcEnd(ref Fls, ref DteSrc, ref DteNum, Drt, ref Neg, ref Lnx, rowZeroExceptionDates, exceptionDays, tasksWithExcepDays, Tsk, WorkSat, WorkSun);
                                        break;
                                    }
                                case 3 // Start-To-Finish
                                        :
                                    {
                                        // This case works backward from a finish. The candidate
                                        // finish is the day before the predecessor's start, moved
                                        // by the lag. ClcStr takes it if it is later than Lnx and
                                        // steps back Drt - 1 working days for the start:
                                        // predecessor start 20, lag 0 and duration 3, with all
                                        // days working, give finish 19 and start 17.
                                        DteSrc = StrDte[PrRw] - 1;
                                        DteNum = Math.Abs(Lag);
                                        ClcPrd(ref DteNum, ref DteSrc, Neg, rowZeroExceptionDates, WorkSat, WorkSun);
                                        ClcStr(ref Lnx, Drt, ref Neg, ref tyr, ref Fls, ref DteNum, ref DteSrc, rowZeroExceptionDates, exceptionDays, tasksWithExcepDays, Tsk, WorkSat, WorkSun);
                                        break;
                                    }
                                case 4 // Finish-To-Finish
                                        :
                                    {
                                        // Finish-To-Finish: the predecessor's finish, moved by the
                                        // lag, is handed to ClcStf together with Lnx, Fls and tyr.
                                        DteSrc = EndDte[PrRw];
                                        DteNum = Math.Abs(Lag);
                                        ClcPrd(ref DteNum, ref DteSrc, Neg, rowZeroExceptionDates, WorkSat, WorkSun);
                                        ClcStf(ref Lnx, ref Fls, ref DteSrc, Drt, ref Neg, ref DteNum, ref tyr, rowZeroExceptionDates, exceptionDays, tasksWithExcepDays, Tsk, WorkSat, WorkSun);
                                        break;
                                    }
                            }
                        }
                        else
                        {
                            // The same four cases for a predecessor in another job or phase. They
                            // use the PrdSrt and PrdEnd day numbers that Vfy_Prd read from schlin
                            // instead of grid rows.
                            Neg = Lag < 0 ? -1 : 1;
                            switch (Typ)
                            {
                                case 1 // Finish-To-Start
                                        :
                                    {
                                        if (Lag >= 0)
                                        {
                                            DteSrc = PrdEnd[Rel];
                                            DteNum = 1;
                                            ClcPrd(ref DteNum, ref DteSrc, Neg, rowZeroExceptionDates, WorkSat, WorkSun);
                                            DteNum = Math.Abs(Lag);
                                        }
                                        else
                                        {
                                            DteSrc = PrdEnd[Rel] + 1;
                                            DteNum = Math.Abs(Lag);
                                        }
                                        ClcPrd(ref DteNum, ref DteSrc, Neg, rowZeroExceptionDates, WorkSat, WorkSun);
                                        ClcEnd(ref Fls, ref DteSrc, ref DteNum, Drt, ref Neg, ref Lnx, rowZeroExceptionDates, exceptionDays, tasksWithExcepDays, Tsk, WorkSat, WorkSun);
                                        break;
                                    }
                                case 2 // Start-To-Start
                                        :
                                    {
                                        DteSrc = PrdSrt[Rel];
                                        DteNum = Math.Abs(Lag);
                                        ClcPrd(ref DteNum, ref DteSrc, Neg, rowZeroExceptionDates, WorkSat, WorkSun);
                                        ClcEnd(ref Fls, ref DteSrc, ref DteNum, Drt, ref Neg, ref Lnx, rowZeroExceptionDates, exceptionDays, tasksWithExcepDays, Tsk, WorkSat, WorkSun);
                                        break;
                                    }
                                case 3 // Start-To-Finish
                                        :
                                    {
                                        DteSrc = PrdSrt[Rel] - 1;
                                        DteNum = Math.Abs(Lag);
                                        ClcPrd(ref DteNum, ref DteSrc, Neg, rowZeroExceptionDates, WorkSat, WorkSun);
                                        ClcStr(ref Lnx, Drt, ref Neg, ref tyr, ref Fls, ref DteNum, ref DteSrc, rowZeroExceptionDates, exceptionDays, tasksWithExcepDays, Tsk, WorkSat, WorkSun);
                                        break;
                                    }
                                case 4 // Finish-To-Finish
                                        :
                                    {
                                        DteSrc = PrdEnd[Rel];
                                        DteNum = Math.Abs(Lag);
                                        ClcPrd(ref DteNum, ref DteSrc, Neg, rowZeroExceptionDates, WorkSat, WorkSun);
                                        ClcStf(ref Lnx, ref Fls, ref DteSrc, Drt, ref Neg, ref DteNum, ref tyr, rowZeroExceptionDates, exceptionDays, tasksWithExcepDays, Tsk, WorkSat, WorkSun);
                                        break;
                                    }
                            }
                        }

                    nextR:
                        ;
                        // The search resumes one index past the current relation, so each matching
                        // relation is visited once.
                        Rels = MBNumber.Sch_Num_Dbl(Rels + 1, TskNum, PrdFnd, TskNum.GetUpperBound(0));
                        goto toss11;

                    ConstDone:
                        ;
                    toss12:
                        ;
                        // A fixed date sets the start outright; it counts as a conflict only when
                        // it is earlier than the start that the relations require.
                        if (FxdDte[c] > 0)
                        {
                            DteSrc = FxdDte[c];
                            if (DteSrc < Fls)
                            {
                                // Yes clears the fixed date in the array and in grid column 5 and
                                // re-runs the constraint checks for this row; No leaves the
                                // schedule partly computed and goes to SchDone.
                                if (MBMessageBox.mbMsgBox("Task# " + Tsk.ToString() + " has a fixed date that conflicts with the schedule.\n\nDo you want to remove this fixed date?", MsgYesNoQuestion) == MsgResultYes)
                                {
                                    FxdDte[c] = 0;
                                    Grid1[c, 5] = "";
                                    goto toss12;
                                }
                                else
                                {
                                    MBMessageBox.mbMsgBox("You will need to resolve this conflict manually and then recompute the schedule.", MsgInformation);
                                    goto SchDone;
                                }
                            }
                            // The finish is found by counting Drt working days from the fixed
                            // start, the start day included when it is working.
                            NewStr = DteSrc;
                            DteNum = Drt;
                            Neg = 1;
                            ClcDur(ref DteNum, rowZeroExceptionDates, ref DteSrc, exceptionDays, tasksWithExcepDays, Tsk, WorkSat, WorkSun, Neg);
                            StrDte[c] = NewStr;
                            EndDte[c] = DteSrc;
                        }
                        else
                        {
                            // Without a relation, the task starts at the later of the schedule
                            // start and its not-before date and is then checked against its
                            // not-after date; with JobStr 100 and NotBfr 105 it starts on 105.
                            if (Fls == 0)
                            {
                                if ((JobStr < NotBfr[c]) && NotBfr[c] != 0)
                                {
                                    NewStr = NotBfr[c];
                                }
                                else
                                {
                                    NewStr = JobStr;
                                }
                                if (NewStr > NotAft[c] && NotAft[c] != 0)
                                {
                                    // Yes clears the not-after date here and in grid column 7 and
                                    // retries, after which the later start is accepted.
                                    if (MBMessageBox.mbMsgBox("Task# " + Tsk.ToString() + " has a Not After date that conflicts with the schedule.\n\nDo you want to remove this Not After date?", MsgYesNoQuestion) == MsgResultYes)
                                    {
                                        NotAft[c] = 0;
                                        Grid1[c, 7] = "";
                                        goto toss12;
                                    }
                                    else
                                    {
                                        MBMessageBox.mbMsgBox("You will need to resolve this conflict manually and then recompute the schedule!", MsgInformation);
                                        goto SchDone;
                                    }
                                }

                                StrDte[c] = NewStr;
                                DteNum = Drt;
                                Neg = 1;
                                DteSrc = NewStr;
                                ClcDur(ref DteNum, rowZeroExceptionDates, ref DteSrc, exceptionDays, tasksWithExcepDays, Tsk, WorkSat, WorkSun, Neg);
                                EndDte[c] = DteSrc;
                            }
                            else
                            {
                                // A not-before date later than the relation-driven start pushes
                                // the start to that date, and the finish is recounted from there
                                // because Lnx belongs to the earlier start.
                                if ((Fls < NotBfr[c]) && NotBfr[c] != 0)
                                {
                                    Fls = NotBfr[c];
                                    NewStr = NotBfr[c];
                                    if (NewStr > NotBfr[c] && NotBfr[c] != 0)
                                    {
                                        if (MBMessageBox.mbMsgBox("Task# " + Tsk.ToString() + " has a Not Before date that conflicts with the schedule.\n\nDo you want to remove this Not Before date?", MsgYesNoQuestion) == MsgResultYes)
                                        {
                                            NotBfr[c] = 0;
                                            Grid1[c, 6] = "";
                                            goto toss12;
                                        }
                                        else
                                        {
                                            MBMessageBox.mbMsgBox("You will need to resolve this conflict manually and then recompute the schedule.", MsgInformation);
                                            goto SchDone;
                                        }
                                    }
                                    StrDte[c] = NewStr;
                                    DteNum = Drt;
                                    Neg = 1;
                                    DteSrc = NewStr;
                                    ClcDur(ref DteNum, rowZeroExceptionDates, ref DteSrc, exceptionDays, tasksWithExcepDays, Tsk, WorkSat, WorkSun, Neg);
                                    EndDte[c] = DteSrc;
                                }
                                else
                                {
                                    // Otherwise the relation-driven start stands, subject to the
                                    // not-after check, and the finish computed with it in Lnx is
                                    // kept.
                                    NewStr = Fls;
                                    if (NewStr > NotAft[c] && NotAft[c] != 0)
                                    {
                                        if (MBMessageBox.mbMsgBox("Task# " + Tsk.ToString() + " has a Not After date that conflicts with the schedule.\n\nDo you want to remove this Not After date?", MsgYesNoQuestion) == MsgResultYes)
                                        {
                                            NotAft[c] = 0;
                                            Grid1[c, 7] = "";
                                            goto toss12;
                                        }
                                        else
                                        {
                                            MBMessageBox.mbMsgBox("You will need to resolve this conflict manually and then recompute the schedule!", MsgInformation);
                                            goto SchDone;
                                        }
                                    }
                                    StrDte[c] = NewStr;
                                    EndDte[c] = Lnx;
                                }
                            }
                        }

                        // JobEnd becomes the latest early finish and JobDsp the earliest start
                        // seen so far.
                        if (JobEnd < EndDte[c])
                        {
                            JobEnd = EndDte[c];
                        }
                        if (JobDsp > NewStr)
                        {
                            JobDsp = NewStr;
                        }

                    nextT:
                        ;
                    }

                    // cx keeps the earliest task start for the totals. JobDsp moves at least ten
                    // days earlier, then back further until Num2Day returns 0, giving the chart's
                    // first displayed day; falling below day 1 aborts the calculation.
                    cx = JobDsp;
                    JobDsp -= 10;
                    while (MBDate.Num2Day(JobDsp) != 0)
                    {
                        JobDsp--;
                        if (JobDsp < 1)
                        {
                            Cursor.Current = Cursors.Default;
                            MBMessageBox.mbMsgBox("Error calculating start date.");
                            goto nogo;
                        }
                    }

                    // Backward pass, bottom to top. In-job predecessors must sit above their
                    // successors, so every successor's float is settled before its predecessors'
                    // rows are reached.
                    for (PspLdy = Lst; PspLdy >= 1; PspLdy--)
                    {
                        Tsk = TskLin[PspLdy];
                        if (Tsk <= 0.0)
                        {
                            goto next12;
                        }

                        // Abs is the number of working days after this task's finish, up to and
                        // including JobEnd: finish 15 and JobEnd 18, with all days working, give
                        // 3.
                        ChSrc = EndDte[PspLdy];
                        cc = JobEnd;
                        ClcAbs(ref Abs, ref ChSrc, cc, rowZeroExceptionDates, WorkSat, WorkSun);
                        Aft = Abs;
                        // TskFlt starts at 0 and is set earlier only by successors, which also set
                        // FltFlg. A task that no successor has reached takes Abs; otherwise it
                        // keeps the smaller of its successor-derived float and Abs.
                        if (Aft < TskFlt[PspLdy])
                        {
                            TskFlt[PspLdy] = Aft;
                        }
                        if (FltFlg[PspLdy] == 0)
                        {
                            TskFlt[PspLdy] = Abs;
                        }
                        // With float, the late start is the (float + 1)th working day counted from
                        // the early start inclusive, and the late finish counts the duration from
                        // there. Start 10, float 3 and duration 3, with all days working, give
                        // late start 13 and late finish 15. Without float the late dates equal the
                        // early ones.
                        if (TskFlt[PspLdy] > 0)
                        {
                            ChSrc = StrDte[PspLdy];
                            DteNum = TskFlt[PspLdy] + 1;
                            Neg = 1;
                            ClcDur(ref DteNum, rowZeroExceptionDates, ref ChSrc, exceptionDays, tasksWithExcepDays, Tsk, WorkSat, WorkSun, Neg);
                            LteStr[PspLdy] = ChSrc;
                            DteNum = TskDur[PspLdy];
                            ClcDur(ref DteNum, rowZeroExceptionDates, ref ChSrc, exceptionDays, tasksWithExcepDays, Tsk, WorkSat, WorkSun, Neg);
                            LteEnd[PspLdy] = ChSrc;
                        }
                        else
                        {
                            LteStr[PspLdy] = StrDte[PspLdy];
                            LteEnd[PspLdy] = EndDte[PspLdy];
                        }
                        // Each relation in which this task is the successor passes float back to
                        // its predecessor.
                        PrdFnd = Tsk;
                        Rels = MBNumber.Sch_Num_Dbl(1, TskNum, PrdFnd, TskNum.GetUpperBound(0));
                    ldd24:
                        ;
                        if (Rels <= 0)
                        {
                            goto next12;
                        }

                        Rel = Rels;
                        Prd = PrdNum[Rel];
                        Typ = RelTyp[Rel];
                        Lag = LedLag[Rel];
                        if (Ths_Job_Phs(PrdJob[Rel], PrdPhs[Rel]) != 0)
                        {
                            Fnd_Prd(PspLdy, ref PrRw, Prd, TskLin);
                            if (PrRw <= 0)
                            {
                                goto nextrel;
                            }

                            Neg = Lag < 0 ? -1 : 1;
                            switch (Typ)
                            {
                                case 1 // Finish-To-Start
                                        :
                                    {
                                        if (Lag >= 0)
                                        {
                                            // For Finish-To-Start, ChSrc first moves to the next
                                            // working day after the predecessor's finish, or to
                                            // the day after it for a negative lag, before ClcFlt
                                            // steps the lag and counts. Predecessor finish 10, lag
                                            // 0 and successor start 15, with all days working,
                                            // give a gap of 4 (days 12 to 15).
                                            ChSrc = EndDte[PrRw];
                                            ChHld = 1;
                                            ClcPrd(ref ChHld, ref ChSrc, Neg, rowZeroExceptionDates, WorkSat, WorkSun);
                                            ChHld = Math.Abs(Lag);
                                        }
                                        else
                                        {
                                            ChSrc = EndDte[PrRw] + 1;
                                            ChHld = Math.Abs(Lag);
                                        }
                                        cc = StrDte[PspLdy];
                                        ChHld = Math.Abs(Lag);
                                        ClcFlt(ref ChHld, Neg, ref Aft, ref ChSrc, cc, rowZeroExceptionDates, WorkSat, WorkSun);
                                        break;
                                    }
                                case 2 // Start-To-Start
                                        :
                                    {
                                        ChSrc = StrDte[PrRw];
                                        cc = StrDte[PspLdy];
                                        ChHld = Math.Abs(Lag);
                                        ClcFlt(ref ChHld, Neg, ref Aft, ref ChSrc, cc, rowZeroExceptionDates, WorkSat, WorkSun);
                                        break;
                                    }
                                case 3 // Start-To-Finish
                                        :
                                    {
                                        ChSrc = StrDte[PrRw];
                                        cc = EndDte[PspLdy];
                                        ChHld = Math.Abs(Lag);
                                        ClcFlt(ref ChHld, Neg, ref Aft, ref ChSrc, cc, rowZeroExceptionDates, WorkSat, WorkSun);
                                        break;
                                    }
                                case 4 // Finish-To-Finish
                                        :
                                    {
                                        ChSrc = EndDte[PrRw];
                                        cc = EndDte[PspLdy];
                                        // Finish-To-Finish steps |Lag + 1| working days from the
                                        // predecessor's finish before counting up to this task's
                                        // finish.
                                        ChHld = Math.Abs(Lag + 1);
                                        ClcFlt(ref ChHld, Neg, ref Aft, ref ChSrc, cc, rowZeroExceptionDates, WorkSat, WorkSun);
                                        break;
                                    }
                            }
                            // Aft is the working-day gap that ClcFlt measured. The predecessor
                            // keeps the smallest Aft plus successor float over all its successors,
                            // and FltFlg marks that a value has been set, so the first one is
                            // taken outright.
                            if (FltFlg[PrRw] == 0 || TskFlt[PrRw] > (Aft + TskFlt[PspLdy]))
                            {
                                TskFlt[PrRw] = Aft + TskFlt[PspLdy];

                            }
                            FltFlg[PrRw] = 1;
                        }
                        else
                        {
                            // A predecessor in another job or phase has no grid row. A relation
                            // whose needed stored date is zero or less is skipped; otherwise
                            // ClcFlt runs on the stored dates.
                            Neg = Lag < 0 ? -1 : 1;

                            switch (Typ)
                            {
                                case 1 // Finish-To-Start
                                        :
                                    {
                                        if (PrdEnd[Rel] <= 0)
                                        {
                                            goto nextrel;
                                        }
                                        if (Lag >= 0)
                                        {
                                            ChSrc = PrdEnd[Rel];
                                            ChHld = 1;
                                            ClcPrd(ref ChHld, ref ChSrc, Neg, rowZeroExceptionDates, WorkSat, WorkSun);
                                            ChHld = Math.Abs(Lag);
                                        }
                                        else
                                        {
                                            ChSrc = PrdEnd[Rel] + 1;
                                            ChHld = Math.Abs(Lag);
                                        }

                                        cc = PrdSrt[Rel];
                                        ChHld = Math.Abs(Lag);
                                        ClcFlt(ref ChHld, Neg, ref Aft, ref ChSrc, cc, rowZeroExceptionDates, WorkSat, WorkSun);
                                        break;
                                    }
                                case 2 // Start-To-Start
                                        :
                                    {
                                        if (PrdSrt[Rel] <= 0)
                                        {
                                            goto nextrel;
                                        }
                                        ChSrc = PrdSrt[Rel];
                                        ChHld = Math.Abs(Lag);
                                        ClcFlt(ref ChHld, Neg, ref Aft, ref ChSrc, cc, rowZeroExceptionDates, WorkSat, WorkSun);

                                        break;
                                    }
                                case 3 // Start-To-Finish
                                        :
                                    {
                                        if (PrdSrt[Rel] <= 0)
                                        {
                                            goto nextrel;
                                        }
                                        ChSrc = PrdSrt[Rel];
                                        cc = PrdEnd[Rel];
                                        ChHld = Math.Abs(Lag);
                                        ClcFlt(ref ChHld, Neg, ref Aft, ref ChSrc, cc, rowZeroExceptionDates, WorkSat, WorkSun);

                                        break;
                                    }
                                case 4 // Finish-To-Finish
                                        :
                                    {
                                        {
                                            if (PrdEnd[Rel] <= 0)
                                            {
                                                goto nextrel;
                                            }
                                            ChSrc = PrdEnd[Rel];
                                            cc = EndDte[PspLdy];
                                            ChHld = Math.Abs(Lag + 1);
                                            ClcFlt(ref ChHld, Neg, ref Aft, ref ChSrc, cc, rowZeroExceptionDates, WorkSat, WorkSun);
                                        }

                                        break;
                                    }
                            }
                        }

                    nextrel:
                        ;
                        // nextrel continues with the next relation in which this task is the
                        // successor.
                        Rels = MBNumber.Sch_Num_Dbl(Rels + 1, TskNum, PrdFnd, TskNum.GetUpperBound(0));
                        goto ldd24;
                    next12:
                        ;
                    }

                    // Redraw is switched off while results are written and then restored to its
                    // previous state. Columns 8 to 11 get early start, early finish, late start
                    // and late finish, and column 12 gets the float. A zero date leaves its cell
                    // unchanged, while a zero float blanks column 12.
                    PrvRedraw = Grid1.Redraw;
                    Grid1.Redraw = false;
                    for (TskRwn = 1; TskRwn <= Lst; TskRwn++)
                    {
                        if (StrDte[TskRwn] != 0)
                        {
                            Grid1[TskRwn, 8] = MBDate.Num2Date(StrDte[TskRwn]);
                        }
                        if (EndDte[TskRwn] != 0)
                        {
                            Grid1[TskRwn, 9] = MBDate.Num2Date(EndDte[TskRwn]);
                        }
                        if (LteStr[TskRwn] != 0)
                        {
                            Grid1[TskRwn, 10] = MBDate.Num2Date(LteStr[TskRwn]);
                        }
                        if (LteEnd[TskRwn] != 0)
                        {
                            Grid1[TskRwn, 11] = MBDate.Num2Date(LteEnd[TskRwn]);
                        }
                        if (TskFlt[TskRwn] != 0)
                        {
                            Grid1[TskRwn, 12] = TskFlt[TskRwn].ToString();
                        }
                        else
                        {
                            Grid1[TskRwn, 12] = "";
                        }
                    }
                    Grid1.Redraw = PrvRedraw;
                    @do = 0;
                    // Totals span from the earliest task start cx to JobEnd: dx counts calendar
                    // days inclusively and @do the days that IsWorkingDate rejects, so cx 100 and
                    // JobEnd 109 with two non-working days give dx 10 and dt 8.
                    dx = (JobEnd - cx) + 1;
                    ds = cx;
                    for (; ds <= JobEnd; ds++)
                    {
                        by = ((rowZeroExceptionDates + " ").IndexOf(ds.ToString() + " ") + 1);
                        // cd is the first exceptionDays entry for the day, whichever task it
                        // belongs to.
                        cd = MBNumber.Sch_Num_Lng(1, exceptionDays, ds, exceptionDays.GetUpperBound(0));
                        ci = MBDate.IsWorkingDate(1, ds, by, cd, WorkSat, WorkSun);
                        if (!ci)
                            @do = @do + 1;
                    }
                    dt = dx - @do;
                    // Text1 boxes 4 to 7 show start date, working days, calendar days and end
                    // date.
                    Text1[4].Text = MBDate.Num2Date(cx);
                    Text1[5].Text = dt.ToString();
                    Text1[6].Text = dx.ToString();
                    Text1[7].Text = MBDate.Num2Date(JobEnd);
                    Changes = -1;
                SchDone:
                    ;
                    Cursor.Current = Cursors.Default;
                    // A WinForms scrollbar's value reaches at most Maximum - LargeChange + 1, so
                    // this maximum lets it reach JobEnd - JobDsp. The span must be positive and
                    // below Int16.MaxValue first.
                    if (JobEnd > JobDsp && JobEnd - JobDsp < Int16.MaxValue)
                    {
                        HScroll1.Maximum = JobEnd - JobDsp + HScroll1.LargeChange - 1;
                    }
                    return Clc_SchRet;
                }
            }
            // nogo returns 0 and blanks the totals, so no earlier figures stay on display.
            nogo:
            ;
            Clc_SchRet = 0;
            Cursor.Current = Cursors.Default;
            Clr_Totals();
            return Clc_SchRet;
        }
        /// <summary>
        /// Moves DteSrc by Inc one day at a time until DteNum working days have been passed and
        /// leaves it on the last one. The starting day is never counted, and DteNum 0 leaves DteSrc
        /// unchanged. Only the general day list in TskZro is consulted, not task-specific
        /// exceptions.
        /// </summary>
        private void ClcPrd(ref int DteNum, ref int DteSrc, int Inc, string TskZro, int WorkSat, int WorkSun)
        {
            int Bfr;
            bool First;

            while (DteNum > 0)
            {
                DteSrc = DteSrc + Inc;
                // Bfr is the 1-based position of the day in the space-separated TskZro list, or 0
                // when absent; IsWorkingDate receives it with no exception index.
                Bfr = (TskZro + " ").IndexOf(DteSrc.ToString() + " ") + 1;
                First = MBDate.IsWorkingDate(0, DteSrc, Bfr, 0, WorkSat, WorkSun);
                if (First)
                {
                    DteNum = DteNum - 1;
                }
            }
        }
        /// <summary>
        /// Counts DteNum working days starting with DteSrc itself and leaves DteSrc on the last one
        /// counted, stepping by Inc; with all days working, start 13 and DteNum 3 end on 15.
        /// </summary>
        private void ClcDur(ref int DteNum, string TskZro, ref int DteSrc, int[] TskDte, double[] DteTsk, double TskNmr, int WorkSat, int WorkSun, int Inc)
        {
            int Bfr, Lnt;
            bool Wrk;

            while (DteNum > 0)
            {
                Bfr = (TskZro + " ").IndexOf(DteSrc.ToString() + " ") + 1;
                // Looks for an exception entry for this day that belongs to task TskNmr.
                // Sch_Num_Lng is called again from the next index until a match for this task
                // turns up or the array end is reached, where Lnt becomes 0.
                Lnt = MBNumber.Sch_Num_Lng(1, TskDte, DteSrc, TskDte.GetUpperBound(0));
                while (Lnt > 0)
                {
                    if (DteTsk[Lnt] == TskNmr)
                    {
                        break;
                    }
                    if (Lnt < TskDte.GetUpperBound(0))
                    {
                        Lnt = MBNumber.Sch_Num_Lng(Lnt + 1, TskDte, DteSrc, TskDte.GetUpperBound(0));
                    }
                    else
                    {
                        Lnt = 0;
                    }
                }
                // A task-specific exception is checked with flag 1 and its index; any other day is
                // checked with flag 0 and no index.
                if (Lnt > 0)
                {
                    Wrk = MBDate.IsWorkingDate(1, DteSrc, Bfr, Lnt, WorkSat, WorkSun);
                    if (Wrk)
                    {
                        DteNum = DteNum - 1;
                    }
                }
                else
                {
                    Wrk = MBDate.IsWorkingDate(0, DteSrc, Bfr, Lnt, WorkSat, WorkSun);
                    if (Wrk)
                    {
                        DteNum = DteNum - 1;
                    }
                }
                // The step happens only while days remain, so DteSrc is never moved past the last
                // counted day.
                if (DteNum > 0)
                {
                    DteSrc = DteSrc + Inc;
                }
            }
        }
        /// <summary>
        /// Accepts DteSrc as the new start only when it is later than NewStr, then counts TskDrt
        /// working days from it to get the finish in NewFin. Inc is set to 1 through the ref, so
        /// the caller's direction variable changes. An earlier candidate leaves every argument
        /// unchanged.
        /// </summary>
        private void ClcEnd(ref int NewStr, ref int DteSrc, ref int DteNum, int TskDrt, ref int Inc, ref int NewFin, string TskZro, int[] TskDte, double[] DteTsk, double TskNmr, int WorkSat, int WorkSun)
        {
            if (NewStr < DteSrc)
            {
                NewStr = DteSrc;
                DteNum = TskDrt;
                Inc = 1;
                ClcDur(ref DteNum, TskZro, ref DteSrc, TskDte, DteTsk, TskNmr, WorkSat, WorkSun, Inc);
                NewFin = DteSrc;
            }
        }
        /// <summary>
        /// Steps DteNum working days from DteSrc in direction Inc, as ClcPrd does, then lets ClcAbs
        /// count the working days from there up to DteEnd into DteFlt.
        /// </summary>
        private void ClcFlt(ref int DteNum, int Inc, ref int DteFlt, ref int DteSrc, int DteEnd, string TskZro, int WorkSat, int WorkSun)
        {
            int Bfr;
            bool First;

            while (DteNum > 0)
            {
                DteSrc = DteSrc + Inc;
                Bfr = (TskZro + " ").IndexOf(DteSrc.ToString() + " ") + 1;
                First = MBDate.IsWorkingDate(0, DteSrc, Bfr, 0, WorkSat, WorkSun);
                if (First)
                {
                    DteNum = DteNum - 1;
                }
            }

            ClcAbs(ref DteFlt, ref DteSrc, DteEnd, TskZro, WorkSat, WorkSun);
        }
        /// <summary>
        /// DteFlt becomes the number of working days after DteSrc up to and including DteEnd, and
        /// DteSrc ends on DteEnd. When DteEnd is not later than DteSrc, the result is 0 and DteSrc
        /// is unchanged.
        /// </summary>
        private void ClcAbs(ref int DteFlt, ref int DteSrc, int DteEnd, string TskZro, int WorkSat, int WorkSun)
        {
            int Bfr;
            bool Wrk;

            DteFlt = 0;
            while (DteSrc < DteEnd)
            {
                DteSrc = DteSrc + 1;
               Bfr = (TskZro + " ").IndexOf(DteSrc.ToString() + " ") + 1;

                Wrk = MBDate.IsWorkingDate(0, DteSrc, Bfr, 0, WorkSat, WorkSun);
                if (Wrk)
                {
                    DteFlt = DteFlt + 1;
                }
            }
        }
        /// <summary>
        /// Accepts DteSrc as the finish only when it is later than NewFin, then steps back TskDrt -
        /// 1 working days to get the start in NewStr, so the finish day plus those days make up the
        /// duration. Inc is set to -1 and TskRow to 0 through the refs.
        /// </summary>
        private void ClcStr(ref int NewFin, int TskDrt, ref int Inc, ref int TskRow, ref int NewStr, ref int DteNum, ref int DteSrc, string TskZro, int[] TskDte, double[] DteTsk, double TskNmr, int WorkSat, int WorkSun)
        {
            if (NewFin < DteSrc)
            {
                NewFin = DteSrc;
                DteNum = TskDrt - 1;
                Inc = -1;
                TskRow = 0;
                ClcDte(ref DteNum, ref DteSrc, TskZro, TskDte, DteTsk, TskNmr, WorkSat, WorkSun, Inc);
                NewStr = DteSrc;
            }
        }
        /// <summary>
        /// Works like ClcDur, task-specific exception lookup included, but steps before testing, so
        /// the starting day is not counted. DteSrc ends on the DteNum-th working day beyond it, and
        /// DteNum 0 leaves it unchanged.
        /// </summary>
        private void ClcDte(ref int DteNum, ref int DteSrc, string TskZro, int[] TskDte, double[] DteTsk, double TskNmr, int WorkSat, int WorkSun, int Inc)
        {
            int Bfr, Lnt;
            bool Wrk;

            while (DteNum > 0)
            {
                DteSrc = DteSrc + Inc;
                Bfr = (TskZro + " ").IndexOf(DteSrc.ToString() + " ") + 1;
                Lnt = MBNumber.Sch_Num_Lng(1, TskDte, DteSrc, TskDte.GetUpperBound(0));
                while (Lnt > 0)
                {
                    if (DteTsk[Lnt] == TskNmr)
                    {
                        break;
                    }
                    if (Lnt < TskDte.GetUpperBound(0))
                    {
                        Lnt = MBNumber.Sch_Num_Lng(Lnt + 1, TskDte, DteSrc, TskDte.GetUpperBound(0));
                    }
                    else
                    {
                        Lnt = 0;
                    }
                }
                if (Lnt > 0)
                {
                    Wrk = MBDate.IsWorkingDate(1, DteSrc, Bfr, Lnt, WorkSat, WorkSun);
                    if (Wrk)
                    {
                        DteNum = DteNum - 1;
                    }
                }
                else
                {
                    Wrk = MBDate.IsWorkingDate(0, DteSrc, Bfr, Lnt, WorkSat, WorkSun);
                    if (Wrk)
                    {
                        DteNum = DteNum - 1;
                    }
                }
            }
        }
        /// <summary>
        /// Blanks the four summary boxes that Clc_Sch fills on success.
        /// </summary>
        private void Clr_Totals()
        {
            Text1[4].Text = "";
            Text1[5].Text = "";
            Text1[6].Text = "";
            Text1[7].Text = "";
        }
        /// <summary>
        /// Searches the rows above Frm, nearest first, for the one whose TskLin equals PrdFnd and
        /// leaves its index in Rwn. When none of rows 1 to Frm - 1 matches, Rwn ends at 0.
        /// </summary>
        public void Fnd_Prd(int Frm, ref int Rwn, double PrdFnd, double[] TskLin)
        {
            Rwn = Frm;
            while (Rwn > 0)
            {
                Rwn = Rwn - 1;
                if (TskLin[Rwn] == PrdFnd)
                {
                    return;
                }
            }
        }
    }
}
