/*
 * Builds three schedule reports that print schlin date lines grouped by a resource: subcontractors
 * from schsub joined to actpay, employees from schemp, and equipment from scheqp. Each method
 * checks the selected fields, sums line widths from the report header, and points column 2 of the
 * selection fields at its table's recnum. It then adds the user's where clause, reads the key rows
 * in sorted order and, for each key row, reads the matching schlin rows filtered on start date.
 * Lines go through Rpt_Usg_Str into RepOut and are finished by Rpt_End_Rpt.
 * PrintingStopLight.IsRed is checked after Application.DoEvents on each key row to cancel, and is
 * also set when a run stops early or finds nothing.
 */
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class SchedulingReports
    {
        /// <summary>
        /// Prints schlin task lines grouped by subcontractor, then job, then optionally phase, and
        /// finishes a separate report output for each subcontractor that printed at least one line.
        /// RptLns is read from index 1: the template printed with job number, name and address, the
        /// phase template, a template printed after either of those, and the task detail template.
        /// Returns without an exception when Rpt_Chk_Scr rejects the fields, and throws
        /// NoRecordsFoundException when every row was read but no group printed anything.
        /// </summary>
        public static void Rpt10010121(string[] RptLns)
        {
            // Slots 1 to 4 receive schlin strdte, findte, phsnum and tskdur in select order; index
            // 0 is never read.
            string[] aRow = new string[5];
            string AllFlds = string.Empty;
            string ClcFlds = string.Empty;
            string WhrFlds = string.Empty;
            string RepOut = string.Empty;
            string RptBdy = string.Empty;
            int LneWdt = 0;
            int SvHdgLn = 0;
            string vWhrCls = string.Empty;
            string wLhsFld = string.Empty;
            int RowNmb = 0;
            string Table = string.Empty;
            string wFlds = string.Empty;
            decimal aCmp;
            decimal lCmp;
            string vSchTsk = string.Empty;
            string vRteTbl = string.Empty;
            string vRteFlds = string.Empty;
            string vSwhr = string.Empty;
            string vSwht = string.Empty;
            string vStmp1 = string.Empty;
            string vWrk1 = string.Empty;
            string vWrk2 = string.Empty;
            string vWrk3 = string.Empty;
            // vJnd is the value array for several Rpt_Usg_Str calls; each call sets only the slots
            // it needs, so the other slots keep values from earlier calls.
            string[] vJnd = new string[11];
            string v2Jnd = string.Empty;
            string v3Jnd = string.Empty;
            string v4Jnd = string.Empty;
            string v5Jnd = string.Empty;
            string v6Jnd = string.Empty;
            string vCljnd = string.Empty;
            int HdrFldCnt = 0;
            string HdrFldLst = string.Empty;
            string WhrPrmLst = string.Empty;
            int TplFgs = 0;
            int WrtFlg = 0;
            string lJb1 = string.Empty;
            string lSpn = string.Empty;
            decimal NewData;
            NewData = 0;
            bool RecsFound = false;
            try
            {
                using (Connection database = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    AllFlds = GlobalValues.AllFld;
                    ClcFlds = StandardReports.Rpt_Fld_Clc();
                    WhrFlds = StandardReports.Rpt_Whr_Fld();
                    AllFlds = AllFlds + ClcFlds + WhrFlds;
                    // Rpt_Chk_Scr checks the combined list of selected, calculated and
                    // where-clause fields; a -1 result sets the stop light and returns quietly
                    // before column 2 of the selection fields has been changed, so nothing needs
                    // restoring.
                    if (StandardReports.Rpt_Chk_Scr(ref AllFlds) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    RepOut = GlobalValues.RptHdr;
                    RptBdy = GlobalValues.RptHdr;
                    // The loop relies on the ref calls to consume RptBdy and ends once it is
                    // empty: each pass adds the number taken with mode 3 and a tab delimiter, then
                    // moves on with mode 2 and CrtLnf. A header giving 40 and 30 yields a width of
                    // 70.
                    while (RptBdy.Length > 0)
                    {
                        LneWdt = (int)(LneWdt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptBdy, "\x0009"))); // 09
                        MBString.Str_Nxt_Str(2, ref RptBdy, GlobalValues.CrtLnf);
                    };
                    // SvHdgLn keeps the width of the header alone, so LneWdt can be reset after
                    // each subcontractor's output is finished.
                    SvHdgLn = LneWdt;
                    //' "subnum,recnum,tsknum,phsnum,vndnme,addrs1,addrs2,ctynme,state_,zipcde"
                    vSchTsk = "select schsub.subnum,schsub.recnum,schsub.tsknum,schsub.phsnum,actpay.vndnme," +
                        "actpay.addrs1,actpay.addrs2,actpay.ctynme,actpay.state_,actpay.zipcde From schsub," +
                        "actpay,schsub inner join actpay on schsub.subnum = actpay.recnum";
                    // Column 2 of the user's selection fields is pointed at schsub.recnum while
                    // the report runs and put back at the end or before an empty result is reported;
                    // any other exception leaves the override in place because the restore is not
                    // in a finally block.
                    wLhsFld = ReportObjects.DataField1[2];
                    wFlds = ReportObjects.DataField2[2];
                    ReportObjects.DataField1[2] = "schsub.recnum";
                    ReportObjects.DataField2[2] = "schsub.recnum";
                    // RepSel is saved here and written back after each Rpt_Whr_Rpt call, so
                    // whatever a call leaves in RepSel is discarded; the schlin filter calls in
                    // the loop reuse this saved value.
                    vRteTbl = GlobalValues.RepSel;
                    // Rpt_Whr_Rpt fills vWhrCls from the given column list; an empty result means
                    // there is no user filter, which the branch below handles.
                    ReportUtilities.Rpt_Whr_Rpt(database, "schsub.subnum,schsub.recnum,schsub.phsnum", ref vWhrCls);
                    GlobalValues.RepSel = vRteTbl;
                    // Rows with subnum 0 are excluded whether or not the user set a filter.
                    if (vWhrCls.Length > 0)
                    {
                        vSchTsk = vSchTsk + " Where " + vWhrCls + " And schsub.subnum <> 0";
                    }
                    else
                    {
                        vSchTsk += " Where schsub.subnum <> 0";
                    }
                    vSchTsk += " order by schsub.subnum,schsub.recnum,schsub.phsnum,schsub.tsknum";
                    // ReadData assigns the result's field names to WhrPrmLst; their count sizes
                    // keyArray and the list is published as GlbFld.
                    RowData scheduleData = database.ReadData(vSchTsk, false, out WhrPrmLst, false, false);
                    List<string> fields = scheduleData.GetFieldData();
                    int row = 0;
                    HdrFldCnt = fields.Count;
                    // One more than the comma count: a list "a,b,c" gives 3, and keyArray gets 4
                    // slots so that values can be read from index 1.
                    TplFgs = MBString.Str_Ins_Cnt(WhrPrmLst, ",") + 1;
                    string[] keyArray = new string[TplFgs + 1];
                    GlobalValues.GlbFld = WhrPrmLst;
                    // HdrFldCnt holds the number of result rows, not fields; with zero rows,
                    // column 2 is restored before NoRecordsFoundException is thrown, and the catch
                    // below logs and rethrows it.
                    if (HdrFldCnt == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        ReportObjects.DataField1[2] = wLhsFld;
                        ReportObjects.DataField2[2] = wFlds;
                        throw new NoRecordsFoundException();
                    }
                    // Each pass starts a subcontractor group at fields[row]; the inner loop
                    // advances row, so this loop ends once the inner loop has used the last row.
                    while (row < fields.Count)
                    {
                        // Re-reads the row the inner loop stopped on, which is the first row of
                        // the next subcontractor.
                        keyArray = MBString.ConvertToStringArray(fields[row]);
                        // DoEvents lets the UI set IsRed; a cancel stops at a group boundary, and
                        // outputs already finished for earlier groups stay finished.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed) break;
                        // GlbDta gets the group's first key row from index 1, with index 0 left
                        // unset; it is not updated for later rows of the same group.
                        GlobalValues.GlbDta = new string[keyArray.GetUpperBound(0) + 1];
                        for (int wi = 1; wi <= keyArray.GetUpperBound(0); wi++)
                        {
                            GlobalValues.GlbDta[wi] = keyArray[wi];
                        }
                        // aCmp and lCmp start equal so the inner loop runs at least once; lCmp
                        // keeps the group's subnum while aCmp takes each next row's. RowNmb 0
                        // means no line has been printed for the group yet.
                        aCmp = MBString.Str_Num_Val(keyArray[1]);
                        lCmp = aCmp;
                        RowNmb = 0;
                        while (aCmp == lCmp)
                        {
                            // Job name and address come from actrec by recnum, and the task name
                            // comes from schtsk by the raw tsknum text, before that text is
                            // rewritten on the next line.
                            vStmp1 = MiddleMan.GetField(database, "actrec", "jobnme", keyArray[2], "recnum");
                            vWrk1 = MiddleMan.GetField(database, "actrec", "addrs1", keyArray[2], "recnum");
                            vWrk2 = MiddleMan.GetField(database, "schtsk", "tsknme", keyArray[3], "recnum");
                            // The tsknum text is replaced by the text of its numeric value; this
                            // form goes into the schlin query and into the printed task number.
                            keyArray[3] = (MBString.Str_Num_Val(keyArray[3])).ToString();
                            v2Jnd = "schlin.strdte,schlin.findte,schlin.phsnum,schlin.tskdur";

                            // Selects the schlin lines for this job, task and phase; recnum and
                            // phsnum also pass through Str_Num_Val, so numbers rather than raw
                            // text go into the SQL.
                            vRteFlds = "Select " + v2Jnd + " from schlin where schlin.recnum = " + MBString.Str_Num_Val(keyArray[2]) +
                                " and schlin.tsknum = " + keyArray[3] + " And schlin.phsnum = " + MBString.Str_Num_Val(keyArray[4]);

                            // The user's filter on schlin.strdte is ANDed in, so only date lines
                            // that pass it are printed; vWhrCls is overwritten, replacing the
                            // schsub clause built earlier.
                            ReportUtilities.Rpt_Whr_Rpt(database, "schlin.strdte", ref vWhrCls);
                            GlobalValues.RepSel = vRteTbl;
                            if (vWhrCls.Length > 0)
                            { vRteFlds = vRteFlds + " And " + vWhrCls; }
                            vRteFlds += " Order By schlin.StrDte";
                            RowData navigationData = database.ReadData(vRteFlds);
                            List<string> navigationFields = navigationData.GetFieldData();
                            foreach (string navigationField in navigationFields)
                            {
                                aRow = MBString.ConvertToStringArray(navigationField);
                                // RowNmb -1 records that this group printed something, which is
                                // checked after the inner loop; WrtFlg records whether a header
                                // was printed for this line.
                                RowNmb = -1;
                                WrtFlg = 0;
                                // lJb1 holds the last job printed in the current output; a new job
                                // prints its header and sets lSpn to a long sentinel, so the phase
                                // test below sees a change.
                                if (lJb1 != keyArray[2])
                                {
                                    vJnd[1] = keyArray[2];
                                    vJnd[2] = vStmp1;
                                    vJnd[3] = vWrk1;
                                    // vJnd slots 1 to 3 carry job number, name and address in the
                                    // order of the field list.
                                    ReportUtilities.Rpt_Usg_Str(database,"schlin*recnum,actrec*jobnme,actrec*addrs1", RptLns[1], vJnd, ref RepOut, ref LneWdt, ref GlobalValues.RptHdr);
                                    lJb1 = keyArray[2];
                                    WrtFlg = -1;
                                    lSpn = "999999999999999";
                                }

                                // Phase headers print only when RptCk1 is 1; otherwise only a new
                                // job leads to the line after the headers.
                                if (GlobalValues.RptCk1 == 1)
                                {
                                    // lSpn and the comparison both use the Str_Num_Val form, so
                                    // phase texts with the same numeric value count as the same
                                    // phase.
                                    if (lSpn != MBString.Str_Num_Val(aRow[3]).ToString())
                                    {
                                        // An empty phase prints as "0   None"; otherwise the name
                                        // comes from jobphs, looked up by phase number and the
                                        // job's recnum.
                                        if (aRow[3].Length == 0)
                                        {
                                            vSwhr = "0   None";
                                        }
                                        else
                                        {
                                            Dictionary<string, string> filter = new Dictionary<string, string>();
                                            filter.Add("phsnum", MBString.Str_Num_Val(aRow[3]).ToString());
                                            filter.Add("recnum", MBString.Str_Num_Val(keyArray[2]).ToString());
                                            vSwhr = aRow[3] + "   " + MiddleMan.GetField(database, "jobphs", "phsnme", filter);
                                        }
                                        vJnd[1] = vSwhr;
                                        // Only vJnd[1] is set for this call.
                                        ReportUtilities.Rpt_Usg_Str(database,"jobphs*phsnme", RptLns[2], vJnd, ref RepOut, ref LneWdt, ref GlobalValues.RptHdr);
                                        lSpn = MBString.Str_Num_Val(aRow[3]).ToString();
                                        WrtFlg = -1;
                                    }
                                }
                                // Printed once after a job or phase header, with keyArray as its
                                // values; Table is never assigned in this method, so the field
                                // list is empty.
                                if (WrtFlg == -1)
                                {
                                    ReportUtilities.Rpt_Usg_Str(database, Table, RptLns[3], keyArray, ref RepOut, ref LneWdt, ref GlobalValues.RptHdr);
                                }
                                // Detail values follow the field list: task number, task name,
                                // duration (aRow[4]), start (aRow[1]) and finish (aRow[2]).
                                vJnd[1] = keyArray[3];
                                vJnd[2] = vWrk2;
                                vJnd[3] = aRow[4];
                                vJnd[4] = aRow[1];
                                vJnd[5] = aRow[2];
                                ReportUtilities.Rpt_Usg_Str(database,"schsub.tsknum,schlin*tsknme,schlin*tskdur,schlin*strdte,schlin*findte", RptLns[4], vJnd, ref RepOut, ref LneWdt, ref GlobalValues.RptHdr);
                            }
                            // Moves to the next schsub row; if its subnum differs, the inner loop
                            // ends with row pointing at it, and once the rows run out an aCmp of
                            // -1 ends the loop.
                            keyArray = new string[TplFgs + 1];
                            row++;
                            if (row < fields.Count)
                            {
                                keyArray = MBString.ConvertToStringArray(fields[row]);
                                aCmp = MBString.Str_Num_Val(keyArray[1]);
                            }
                            else
                            {
                                aCmp = -1;
                            }
                        };
                        // A group that printed lines is finished as its own output; RepOut and
                        // LneWdt go back to the header alone, and lJb1 is cleared so the next
                        // subcontractor starts with a job header even when the job is the same.
                        if (RowNmb != 0)
                        {
                            ReportUtilities.Rpt_End_Rpt(database, ref RepOut);
                            RepOut = GlobalValues.RptHdr;
                            LneWdt = SvHdgLn;
                            lJb1 = "";
                            RecsFound = true;
                        }
                    }
                    // Thrown only if no group printed and every row was read; a cancel breaks out
                    // with row short of the count, so with 3 rows and a cancel at the first group,
                    // row is 0 and no exception follows.
                    if (RecsFound == false && row >= fields.Count)
                    {
                        PrintingStopLight.IsRed = true;
                        ReportObjects.DataField1[2] = wLhsFld;
                        ReportObjects.DataField2[2] = wFlds;
                        throw new NoRecordsFoundException();
                    }

                    // SET PROPERTIES BACK TO ORIGINAL STATE
                    ReportObjects.DataField1[2] = wLhsFld;
                    ReportObjects.DataField2[2] = wFlds;
                }
            }
            catch (CustomErrorException ceError)
            {
                // CustomErrorException and NoRecordsFoundException are logged and rethrown as they
                // are; any other exception is logged and wrapped in a CustomErrorException whose
                // message starts with the method name.
                Log.Exception(ceError,"","");
                throw ceError;
            }
            catch (NoRecordsFoundException noDataError)
            { 
                Log.Exception(noDataError, "", "");
                throw noDataError;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt10010121. " + ex.Message);
            }
        }

        /// <summary>
        /// Prints one line per calendar day of each schlin entry, grouped by employee from schemp,
        /// taking each line's text values from GlobalValues.VarDta in the order named by VarLst.
        /// RptLns[1] is printed with the employee fields, RptLns[2] is the day line, and RptLns[3]
        /// is printed before every employee header except the first. Unlike Rpt10010121, it
        /// finishes a single output at the end, and a cancel skips that finish.
        /// </summary>
        public static void Rpt10010331(string[] RptLns)
        {
            string[] aRow = new string[4];
            string AllFlds = string.Empty;
            string ClcFlds = string.Empty;
            string WhrFlds = string.Empty;
            string RepOut = string.Empty;
            string RptBdy = string.Empty;
            int LneWdt = 0;
            int SvHdgLn = 0;
            string vWhrCls = string.Empty;
            string wLhsFld = string.Empty;
            string wFlds = string.Empty;
            string vSchTsk = string.Empty;
            string vRteTbl = string.Empty;
            string vRteFlds = string.Empty;
            string vSwhr = string.Empty;
            string vSwht = string.Empty;
            string vStmp1 = string.Empty;
            string vWrk1 = string.Empty;
            string vWrk2 = string.Empty;
            string vWrk3 = string.Empty;
            string v2Jnd = string.Empty;
            string v3Jnd = string.Empty;
            string v4Jnd = string.Empty;
            string vEmpId = string.Empty;
            int vwkB1 = 0;
            int vwkE1 = 0;
            int HdrFldCnt = 0;
            int TplFgs = 0;
            try
            {
                using (Connection database = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    AllFlds = GlobalValues.AllFld;
                    ClcFlds = StandardReports.Rpt_Fld_Clc();
                    WhrFlds = StandardReports.Rpt_Whr_Fld();
                    AllFlds = AllFlds + ClcFlds + WhrFlds;
                    if (StandardReports.Rpt_Chk_Scr(ref AllFlds) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    RepOut = GlobalValues.RptHdr;
                    RptBdy = GlobalValues.RptHdr;
                    while (RptBdy.Length > 0)
                    {
                        LneWdt = (int)(LneWdt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptBdy, "\x0009"))); // 09
                        MBString.Str_Nxt_Str(2, ref RptBdy, GlobalValues.CrtLnf);
                    };
                    SvHdgLn = LneWdt;
                    // As used below, keyArray[1] is empnum, [2] recnum (the actrec job key), [3]
                    // tsknum and [4] phsnum.
                    vSchTsk = "select schemp.empnum,schemp.recnum,schemp.tsknum,schemp.phsnum From schemp";

                    wLhsFld = ReportObjects.DataField1[2];
                    wFlds = ReportObjects.DataField2[2];
                    ReportObjects.DataField1[2] = "schemp.recnum";
                    ReportObjects.DataField2[2] = "schemp.recnum";
                    vRteTbl = GlobalValues.RepSel;
                    ReportUtilities.Rpt_Whr_Rpt(database, "schemp.empnum,schemp.recnum,schemp.phsnum", ref vWhrCls);
                    GlobalValues.RepSel = vRteTbl;
                    // BuildNewQuery joins the base select, the user's where clause and the order
                    // by; ordering by empnum keeps each employee's rows together, so an employee's
                    // header prints once.
                    vSchTsk = ReportUtilities.BuildNewQuery(vSchTsk, vWhrCls, " order by schemp.empnum,schemp.recnum,schemp.phsnum,schemp.tsknum");
                    // This value is never read, because ReadData assigns the out parameter and
                    // replaces it.
                    string fieldNamesList = "schemp.empnum,schemp.recnum,schemp.tsknum,schemp.phsnum";
                    RowData scheduleData = database.ReadData(vSchTsk, false, out fieldNamesList, false, false);
                    List<string> fields = scheduleData.GetFieldData();
                    HdrFldCnt = fields.Count;
                    // With no rows, column 2 is restored before NoRecordsFoundException is thrown.
                    if (HdrFldCnt == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        ReportObjects.DataField1[2] = wLhsFld;
                        ReportObjects.DataField2[2] = wFlds;
                        throw new NoRecordsFoundException();
                    }
                   
                    string[] keyArray = new string[5];
                    // Slots 1 to 5 follow VarLst: day, employee name, job, phase, task; index 0 is
                    // not used.
                    GlobalValues.VarDta = new string[6];
                    GlobalValues.VarLst = "taskdate[*],empsname[*],jobsname[*],phasename[*],taskname[*]";
                    // vWrk4 is the field list passed with every day line.
                    string vWrk4 = "schemp.empnum,schemp.recnum,schemp.tsknum,rscprt^tskdte,rscprt^jobnme,rscrpt^phsnme,rscrpt^tskdsc";
                    foreach (string field in fields)
                    {
                        keyArray = MBString.ConvertToStringArray(field);
                        //      Check for Event Cancel each time through the loop
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed) break;
                        // The employee name is the first and last name from employ, joined with
                        // one space and looked up by the raw empnum text.
                        GlobalValues.VarDta[2] = MiddleMan.GetField(database, "employ", "fstnme", keyArray[1], "recnum");
                        GlobalValues.VarDta[2] = GlobalValues.VarDta[2] + " " +
                                                MiddleMan.GetField(database, "employ", "lstnme", keyArray[1], "recnum");
                        GlobalValues.VarDta[3] = keyArray[2] + "   " + MiddleMan.GetField(database, "actrec", "jobnme", keyArray[2], "recnum");
                        // vWrk3 keeps the job number because the day loop clears keyArray[2], and
                        // the phase lookup for later schlin rows of this key row still needs it.
                        vWrk3 = keyArray[2];
                        // The task is looked up by its raw text before keyArray[3] is rewritten to
                        // its numeric form for the query.
                        GlobalValues.VarDta[5] = keyArray[3] + "   " + MiddleMan.GetField(database, "schtsk", "tsknme", keyArray[3], "recnum");
                        keyArray[3] = (MBString.Str_Num_Val(keyArray[3])).ToString();
                        v2Jnd = "schlin.strdte,schlin.findte,schlin.phsnum";

                        vRteFlds = "Select " + v2Jnd + " from schlin where schlin.recnum = " + MBString.Str_Num_Val(keyArray[2]) + " and schlin.tsknum = " + keyArray[3] + " And  schlin.phsnum = " + MBString.Str_Num_Val(keyArray[4]);
                        // The user's start-date filter is ANDed onto the schlin query; vWhrCls is
                        // overwritten each pass.
                        ReportUtilities.Rpt_Whr_Rpt(database, "schlin.strdte", ref vWhrCls);
                        GlobalValues.RepSel = vRteTbl;
                        if (vWhrCls.Length > 0)
                        {
                            vRteFlds = vRteFlds + " And " + vWhrCls;
                        }
                        vRteFlds += " Order By schlin.StrDte";
                        RowData navigationData = database.ReadData(vRteFlds);
                        List<string> navigationFields = navigationData.GetFieldData();
                        vwkB1 = 0;
                        vwkE1 = 0;
                        foreach (string navigationField in navigationFields)
                        {
                            aRow = MBString.ConvertToStringArray(navigationField);
                            // A start or finish that is not a valid date stays 0; a missing start,
                            // or a missing finish below the start, prints no day lines.
                            if (DateUtilities.MBDate.MbIsDate(aRow[1]))
                            {
                                vwkB1 = DateUtilities.MBDate.Date2Num(aRow[1]);
                            }
                            if (DateUtilities.MBDate.MbIsDate(aRow[2]))
                            {
                                vwkE1 = DateUtilities.MBDate.Date2Num(aRow[2]);
                            }
                            // fn_When emp changes:Open
                            if (vEmpId != keyArray[1])
                            {
                                // RptLns[3] closes the previous employee, so the first employee
                                // gets none; headers print only when a schlin row exists, so an
                                // employee without date lines prints nothing.
                                if (vEmpId.Length > 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str(database,"", RptLns[3], keyArray, ref RepOut, ref LneWdt, ref GlobalValues.RptHdr);
                                }
                                ReportUtilities.Rpt_Usg_Str(database,"schemp.empnum,rscrpt^empnme", RptLns[1], keyArray, ref RepOut, ref LneWdt, ref GlobalValues.RptHdr);
                                vEmpId = keyArray[1];

                            }
                            // fn_When emp changes:Close
                            if (aRow[3].Length == 0)
                            {
                                GlobalValues.VarDta[4] = "0   None";
                            }
                            else
                            {
                                Dictionary<string, string> filter = new Dictionary<string, string>();
                                filter.Add("phsnum", MBString.Str_Num_Val(aRow[3]).ToString());
                                filter.Add("recnum", MBString.Str_Num_Val(vWrk3).ToString());
                                GlobalValues.VarDta[4] = aRow[3] + "   " + MiddleMan.GetField(database, "jobphs", "phsnme", filter);
                            }
                            // Prints one line per day from start to finish inclusive: a start on
                            // day n and a finish on day n+2 give three lines, and the first of
                            // them shows the full job, phase and task.
                            while (vwkB1 != 0 && vwkB1 <= vwkE1)
                            {
                                GlobalValues.VarDta[1] = DateUtilities.MBDate.Num2Date(vwkB1);
                                ReportUtilities.Rpt_Usg_Str(database,vWrk4, RptLns[2], keyArray, ref RepOut, ref LneWdt, ref GlobalValues.RptHdr);
                                // After the first day, job and phase read "Continued", the task
                                // name is blank, and keyArray[2] and [3] are cleared so job and
                                // task numbers are not repeated.
                                GlobalValues.VarDta[4] = "Continued";
                                GlobalValues.VarDta[5] = "";
                                GlobalValues.VarDta[3] = "Continued";
                                // These changes last for the rest of this schemp row: a later
                                // schlin row for it still shows "Continued" for the job and a
                                // blank task, since only the phase is rebuilt per schlin row.
                                keyArray[2] = "";
                                keyArray[3] = "";
                                vwkB1 = vwkB1 + 1;
                            }
                            // Clearing both values stops the next schlin row from reusing these
                            // dates when its own are not valid dates.
                            vwkB1 = 0;
                            vwkE1 = 0;
                        };
                        keyArray = new string[5];
                    }
                    // After a cancel the output is not finished, but column 2 is still restored
                    // below.
                    if (!PrintingStopLight.IsRed)
                    {
                        ReportUtilities.Rpt_End_Rpt(database, ref RepOut);
                    }
                    // SET PROPERTIES BACK TO ORIGINAL STATE
                    ReportObjects.DataField1[2] = wLhsFld;
                    ReportObjects.DataField2[2] = wFlds;
                }
            }
            catch (CustomErrorException ceError)
            {
                Log.Exception(ceError, "", "");
                throw ceError;
            }
            catch (NoRecordsFoundException noDataError)
            {
                Log.Exception(noDataError, "", "");
                throw noDataError;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                // Other exceptions are logged and wrapped, with the method name leading the
                // message.
                throw new CustomErrorException("Error in Rpt10010331. " + ex.Message);
            }
        }

        /// <summary>
        /// Same per-day layout as Rpt10010331, grouped by equipment from scheqp instead of
        /// employee: the name comes from eqpmnt, and RptLns[4] rather than RptLns[3] is printed
        /// before each equipment header after the first.
        /// </summary>
        public static void Rpt10010341(string[] RptLns)
        { 
            string[] aRow = new string[4];
            string AllFlds = string.Empty;
            string ClcFlds = string.Empty;
            string WhrFlds = string.Empty;
            string RepOut = string.Empty;
            string RptBdy = string.Empty;
            int LneWdt = 0;
            int SvHdgLn = 0;
            string vWhrCls = string.Empty;
            string wLhsFld = string.Empty;
            string wFlds = string.Empty;
            string vSchTsk = string.Empty;
            string vRteTbl = string.Empty;
            string vRteFlds = string.Empty;
            string vSwhr = string.Empty;
            string vSwht = string.Empty;
            string vStmp1 = string.Empty;
            string vWrk1 = string.Empty;
            string vWrk2 = string.Empty;
            string vWrk3 = string.Empty;
            string v2Jnd = string.Empty;
            string v3Jnd = string.Empty;
            string v4Jnd = string.Empty;
            string vEqpId = string.Empty;
            int vwkB1 = 0;
            int vwkE1 = 0;
            int HdrFldCnt = 0;
            int WhrPrmLst = 0;
            string vWklok = string.Empty;
            string vWkfnm = string.Empty;
            int vfilum = 0;
            int vWrkRec = 0;
            int vWkipt = 0;
            int vWrig = 0;
            int vWrkFld = 0;
            int vfillth = 0;
            int TplFgs = 0;
            try
            {
                using (Connection database = DatabaseConnection.singleton.Database.CreateConnection())
                {
                   AllFlds = GlobalValues.AllFld;
                    ClcFlds = StandardReports.Rpt_Fld_Clc();
                    WhrFlds = StandardReports.Rpt_Whr_Fld();
                    AllFlds = AllFlds + ClcFlds + WhrFlds;
                    if (StandardReports.Rpt_Chk_Scr(ref AllFlds) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    RepOut = GlobalValues.RptHdr;
                    RptBdy = GlobalValues.RptHdr;
                    while (RptBdy.Length > 0)
                    {
                        LneWdt = (int)(LneWdt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptBdy, "\x0009"))); // 09
                        MBString.Str_Nxt_Str(2, ref RptBdy, GlobalValues.CrtLnf);
                    };
                    SvHdgLn = LneWdt;
                    // As used below, keyArray[1] is eqpnum, [2] recnum (the actrec job key), [3]
                    // tsknum and [4] phsnum.
                    vSchTsk = "select scheqp.eqpnum,scheqp.recnum,scheqp.tsknum,scheqp.phsnum From scheqp";

                    wLhsFld = ReportObjects.DataField1[2];
                    wFlds = ReportObjects.DataField2[2];
                    ReportObjects.DataField1[2] = "scheqp.recnum";
                    ReportObjects.DataField2[2] = "scheqp.recnum";
                    vRteTbl = GlobalValues.RepSel;
                    ReportUtilities.Rpt_Whr_Rpt(database, "scheqp.eqpnum,scheqp.recnum,scheqp.phsnum", ref vWhrCls);
                    GlobalValues.RepSel = vRteTbl;
                    // Ordering by eqpnum first keeps each item's rows together, so its header
                    // prints once.
                    vSchTsk = ReportUtilities.BuildNewQuery(vSchTsk, vWhrCls, " order by scheqp.eqpnum,scheqp.recnum,scheqp.phsnum,scheqp.tsknum");
                    string fieldNamesList = "scheqp.eqpnum,scheqp.recnum,scheqp.tsknum,scheqp.phsnum";
                    RowData scheduleData = database.ReadData(vSchTsk, false, out fieldNamesList, false, false);
                    List<string> fields = scheduleData.GetFieldData();
                    HdrFldCnt = fields.Count;
                    if (HdrFldCnt == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        ReportObjects.DataField1[2] = wLhsFld;
                        ReportObjects.DataField2[2] = wFlds;
                        throw new NoRecordsFoundException();
                    }

                    string[] keyArray = new string[5];
                    // Slots 1 to 5 follow VarLst: day, equipment name, job, phase, task.
                    GlobalValues.VarDta = new string[6];
                    GlobalValues.VarLst = "taskdate[*],eqpsname[*],jobsname[*],phasename[*],taskname[*]";
                    string vWrk4 = "scheqp.eqpnum,scheqp.recnum,scheqp.tsknum,rscprt^tskdte,rscprt^jobnme,rscrpt^phsnme,rscrpt^tskdsc";
                    foreach (string field in fields)
                    {
                        keyArray = MBString.ConvertToStringArray(field);
                        //      Check for Event Cancel each time through the loop
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed) break;
                        GlobalValues.VarDta[2] = MiddleMan.GetField(database, "eqpmnt", "eqpnme", keyArray[1], "recnum");
                        GlobalValues.VarDta[3] = keyArray[2] + "   " + MiddleMan.GetField(database, "actrec", "jobnme", keyArray[2], "recnum");
                        // The job number is saved because the day loop clears keyArray[2] and the
                        // phase lookup still needs it.
                        vWrk3 = keyArray[2];
                        GlobalValues.VarDta[5] = keyArray[3] + "   " + MiddleMan.GetField(database, "schtsk", "tsknme", keyArray[3], "recnum");
                        keyArray[3] = (MBString.Str_Num_Val(keyArray[3])).ToString();
                        v2Jnd = "schlin.strdte,schlin.findte,schlin.phsnum";

                        vRteFlds = "Select " + v2Jnd + " from schlin where schlin.recnum = " + MBString.Str_Num_Val(keyArray[2]) + " and schlin.tsknum = " + keyArray[3] + " And schlin.phsnum = " + MBString.Str_Num_Val(keyArray[4]);
                        ReportUtilities.Rpt_Whr_Rpt(database, "schlin.strdte", ref vWhrCls);
                        GlobalValues.RepSel = vRteTbl;
                        if (vWhrCls.Length > 0)
                        {
                            vRteFlds = vRteFlds + " And " + vWhrCls;
                        }
                        vRteFlds += " Order By schlin.StrDte";
                        aRow = new string[4];
                        RowData navigationData = database.ReadData(vRteFlds);
                        List<string> navigationFields = navigationData.GetFieldData();
                        vwkB1 = 0;
                        vwkE1 = 0;
                        foreach(string navigationField in navigationFields)
                        {
                            aRow = StringUtilities.MBString.ConvertToStringArray(navigationField);
                            // A start or finish that is not a valid date stays 0, so such a row
                            // prints no day lines.
                            if (DateUtilities.MBDate.MbIsDate(aRow[1]))
                            {
                                vwkB1 = DateUtilities.MBDate.Date2Num(aRow[1]);
                            }
                            if (DateUtilities.MBDate.MbIsDate(aRow[2]))
                            {
                                vwkE1 = DateUtilities.MBDate.Date2Num(aRow[2]);
                            }
                            if (vEqpId != keyArray[1])
                            {
                                // RptLns[4] closes the previous equipment item; the first item
                                // gets none.
                                if (vEqpId.Length > 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str(database,"", RptLns[4], keyArray, ref RepOut, ref LneWdt, ref GlobalValues.RptHdr);
                                }
                                ReportUtilities.Rpt_Usg_Str(database,"scheqp.eqpnum,rscrpt^eqpnme", RptLns[1], keyArray, ref RepOut, ref LneWdt, ref GlobalValues.RptHdr);
                                vEqpId = keyArray[1];

                            }
                            if (aRow[3].Length == 0)
                            {
                                GlobalValues.VarDta[4] = "0   None";
                            }
                            else
                            {
                                Dictionary<string, string> filter = new Dictionary<string, string>();
                                filter.Add("phsnum", MBString.Str_Num_Val(aRow[3]).ToString());
                                filter.Add("recnum", MBString.Str_Num_Val(vWrk3).ToString());
                                GlobalValues.VarDta[4] = aRow[3] + "   " + MiddleMan.GetField(database, "jobphs", "phsnme", filter);
                            }
                            // One line per day from start to finish inclusive; later days show
                            // "Continued" and cleared job and task numbers, and these stay for the
                            // rest of this scheqp row.
                            while (vwkB1 != 0 && vwkB1 <= vwkE1)
                            {
                                GlobalValues.VarDta[1] = DateUtilities.MBDate.Num2Date(vwkB1);
                                ReportUtilities.Rpt_Usg_Str(database,vWrk4, RptLns[2], keyArray, ref RepOut, ref LneWdt, ref GlobalValues.RptHdr);
                                GlobalValues.VarDta[4] = "Continued";
                                GlobalValues.VarDta[5] = "";
                                GlobalValues.VarDta[3] = "Continued";
                                keyArray[2] = "";
                                keyArray[3] = "";
                                vwkB1 = vwkB1 + 1;
                            }
                            // Reset so the next schlin row cannot reuse these dates.
                            vwkB1 = 0;
                            vwkE1 = 0;
                        };
                        keyArray = new string[5];
                    }
                    // A cancel skips finishing the output; column 2 is restored either way.
                    if (!PrintingStopLight.IsRed)
                    {
                        ReportUtilities.Rpt_End_Rpt(database, ref RepOut);
                    }
                    // SET PROPERTIES BACK TO ORIGINAL STATE
                    ReportObjects.DataField1[2] = wLhsFld;
                    ReportObjects.DataField2[2] = wFlds;
                }
            }
            catch (CustomErrorException ceError)
            {
                Log.Exception(ceError, "", "");
                throw ceError;
            }
            catch (NoRecordsFoundException noDataError)
            {
                Log.Exception(noDataError, "", "");
                throw noDataError;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                // Other exceptions are logged and wrapped in a CustomErrorException that names
                // this method.
                throw new CustomErrorException("Error in Rpt10010341. " + ex.Message);
            }
        }
    }
}
