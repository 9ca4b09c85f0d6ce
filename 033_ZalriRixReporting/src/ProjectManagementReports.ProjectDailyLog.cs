/*
 * Prints a daily log report for each record returned by the report's prepared query. For each
 * record it writes header lines and then sections for labor, subcontractors, equipment, units,
 * inspections, meetings and orders, each filled from a child-table query keyed by that record's
 * number. Before the loop it builds the field list from global report settings, checks it with the
 * standard screen check, totals a line count from the report header, and stores user-defined field
 * captions in GlobalValues.VarDta. All output goes through ReportUtilities.Rpt_Usg_Str, which
 * shares the running state RptCmt, intCmt and GlobalValues.RptHdr by reference. Errors are logged
 * and rethrown, and unexpected ones are wrapped in CustomErrorException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        #region Project Daily Log

        /// <summary>
        /// RptLns holds the layout lines, and the code reads slots 1 through 44, so the array needs
        /// at least 45 entries. Each record of the main query runs the same fixed sequence of
        /// layout lines and ends with Rpt_End_Rpt. Child rows are fetched one section at a time on
        /// the one connection.
        /// </summary>
        public static void Rpt06110621(string[] RptLns)
        {
            // Holds the values for one layout line, from slot 1 up, in the order the field list
            // passed with it names them. It is reused for every line, and only the slots a line
            // sets are rewritten, so any higher slot keeps whatever the previous line left there.
            string[] Tdt = new string[11]; // Temp delimited arr
            string AllFld = string.Empty;  // All fields to fetch
            string clcFld = string.Empty;  // Calculated fields to fetch
            string whrFld = string.Empty;  // Sequencing fields
            string RptCmt = string.Empty;  // Report for comment
            string Cmt01 = string.Empty;   // Report for comment
            int intCmt = 0;                // Calculated comment
            string tmpCmt = string.Empty;  // Report temp comment
            string Cmt03 = string.Empty;   // Report temp comment
            string Vds = string.Empty;
            string GlbFld = string.Empty;         // Global fields for report
            // Counts the lines returned by the main report query. Zero stops the report with
            // NoRecordsFoundException.
            int Recs = 0;                  // Number of records to print
            // This is the line count totalled from the report header. It is copied back into
            // intCmt at the start of every record.
            int scrLns = 0;                // Screen lines per page
            int intCrt = 0;                // Screen lines used

            string Pid = string.Empty;
            string UdfTbl = string.Empty;             // Table with user-defined fields
            string fldClc2 = string.Empty;            // Name of calc fields
            
            string sql = string.Empty;
            string[] s1 = new string[1];
            string[] cLn = new string[1];

            decimal VarCnt = 0;
            string sTxt;

            try
            {
                // The using block disposes the connection on every exit, including the early
                // returns on a red stop light and every exception path.
                using (NorveTor.SQL.Connection myConn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The field list starts from the global list and then has the joined name
                    // columns and the fields of each child table appended, one table per line,
                    // each piece beginning with its own comma.
                    AllFld = GlobalValues.AllFld;
                    AllFld = AllFld + ",actrec.jobnme,jobphs.phsnme,employ.fstnme,employ.lstnme,employ.midini";
                    AllFld = AllFld + ",fdrpln.empnum,fdrpln.cstcde,fdrpln.paytyp,fdrpln.paygrp,fdrpln.hrspce,fdrpln.usrdf1,fdrpln.absnce,fdrpln.reqtrn,fdrpln.ntetxt,cstcde.cdenme,paygrp.grpnme,empabs.resabs,trntyp.typnme";
                    AllFld = AllFld + ",fdrpsb.vndnum,fdrpsb.arvtim,fdrpsb.levtim,fdrpsb.numemp,fdrpsb.dscrpt,fdrpsb.usrdf1,fdrpsb.ntetxt,actpay.vndnme";
                    AllFld = AllFld + ",fdrpeq.eqpnum,fdrpeq.dscrpt,fdrpeq.cstcde,fdrpeq.eqpunt,fdrpeq.oprtim,fdrpeq.stdtim,fdrpeq.idltim,fdrpeq.ntetxt,eqpmnt.eqpnme";
                    AllFld = AllFld + ",fdrpun.itmnum,fdrpun.itmcde,fdrpun.untdsc,fdrpun.cmptdy,biditm.itmnme";
                    AllFld = AllFld + ",fdrpin.inctyp,fdrpin.inctim,fdrpin.ntetxt,inctyp.dscrpt";
                    AllFld = AllFld + ",fdrpmt.mettyp,fdrpmt.dscrpt,fdrpmt.usrdf1,fdrpmt.presnt,fdrpmt.ntetxt,mtgtyp.dscrpt";
                    AllFld = AllFld + ",fdrpor.ordnum,fdrpor.ordtyp,fdrpor.dscrpt,fdrpor.usrdf1,fdrpor.ntetxt";

                    // The calculated and sequencing field strings are appended as returned, with
                    // no separator added here.
                    clcFld = StandardReports.Rpt_Fld_Clc();
                    whrFld = StandardReports.Rpt_Whr_Fld();
                    AllFld = AllFld + clcFld + whrFld;

                    // Rpt_Chk_Scr receives AllFld by reference, so it may change it. A result of
                    // -1 turns the stop light red and leaves without an exception, so the caller
                    // sees a halted print rather than an error.
                    if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }
                    // RptCmt starts as the report header. Rpt_Usg_Str later updates it by
                    // reference, and each record resets it.
                    RptCmt = GlobalValues.RptHdr;
                    Cmt01 = GlobalValues.RptHdr;
                    // Each pass reads a number with Str_Nxt_Str(3, ..., tab) and adds it to
                    // intCmt, then moves on with Str_Nxt_Str(2, ..., CrtLnf). Both calls consume
                    // Cmt01 by reference, and the loop ends only when Cmt01 is empty. For example,
                    // header entries carrying 2 and 3 give scrLns = 5.
                    while (Cmt01.Length > 0)
                    {
                        intCmt = (int)(intCmt + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Cmt01, "\t")));
                        tmpCmt = StringUtilities.MBString.Str_Nxt_Str(2, ref Cmt01, GlobalValues.CrtLnf);
                    }
                    scrLns = intCmt;

                    #region Set variable data

                    // Slots 1 to 6 take the captions of the six user-defined fields, in the same
                    // order as the names in VarLst. Slot 0 is unused. A slot stays null when
                    // fieldProps has no entry for its table and field.
                    GlobalValues.VarDta = new string[7];
                    GlobalValues.VarLst = "PtUsr1[*],PtUsr2[*],LnUsr1[*],SbUsr1[*],OrUsr1[*],MtUsr1[*]";
                    Pid = "fldlib.tblnam,fldlib.fldnme,fldlib.flddsc";
                    string Tbl1 = "fldrpt", Fld1 = "usrdf1", Fld2 = "usrdf2";
                    string Tbl2 = "fdrpln";
                    string Tbl3 = "fdrpsb";
                    string Tbl4 = "fdrpor";
                    string Tbl5 = "fdrpmt";

                    // The query picks the six table and field pairs whose captions the report
                    // shows: usrdf1 and usrdf2 of fldrpt, and usrdf1 of fdrpln, fdrpsb, fdrpor and
                    // fdrpmt. It is deferred and is enumerated once by the loop below.
                    var query = MiddleMan.fieldProps.Where(tableFields =>
                            (tableFields.Value.TblNme == Tbl1 && tableFields.Value.FldNme == Fld1) ||
                            (tableFields.Value.TblNme == Tbl1 && tableFields.Value.FldNme == Fld2) ||
                            (tableFields.Value.TblNme == Tbl2 && tableFields.Value.FldNme == Fld1) ||
                            (tableFields.Value.TblNme == Tbl3 && tableFields.Value.FldNme == Fld1) ||
                            (tableFields.Value.TblNme == Tbl4 && tableFields.Value.FldNme == Fld1) ||
                            (tableFields.Value.TblNme == Tbl5 && tableFields.Value.FldNme == Fld1)
                        ).Select(tableFields =>
                            new
                            {
                                TblNme = tableFields.Value.TblNme,
                                FldNme = tableFields.Value.FldNme,
                                FldDsc = tableFields.Value.FldDsc
                            });
                    foreach (var tableFields in query)
                    {
                        // The custom caption comes from usrfld.usrdsc, keyed by table name and
                        // field name. An empty result falls back to the field's library
                        // description FldDsc.
                        Dictionary<string, string> UsrRec = new Dictionary<string, string>();
                        UsrRec.Add("tblnam", tableFields.TblNme);
                        UsrRec.Add("fldnme", tableFields.FldNme);
                        sTxt = ZalriRix.DataAccess.MiddleMan.GetField(myConn, "usrfld", "usrdsc", UsrRec);
                        // The table name picks the VarDta slot. For fldrpt the field name also
                        // decides between slots 1 and 2, and any other table or field leaves the
                        // slots unchanged.
                        switch (tableFields.TblNme)
                        {
                            case "fldrpt":
                                switch (tableFields.FldNme)
                                {
                                    case "usrdf1":
                                        if (sTxt == "") { GlobalValues.VarDta[1] = tableFields.FldDsc; }
                                        else { GlobalValues.VarDta[1] = sTxt; }
                                        break;
                                    case "usrdf2":
                                        if (sTxt == "") { GlobalValues.VarDta[2] = tableFields.FldDsc; }
                                        else { GlobalValues.VarDta[2] = sTxt; }
                                        break;
                                }
                                break;
                            case "fdrpln":
                                if (sTxt == "") { GlobalValues.VarDta[3] = tableFields.FldDsc; }
                                else { GlobalValues.VarDta[3] = sTxt; }
                                break;
                            case "fdrpsb":
                                if (sTxt == "") { GlobalValues.VarDta[4] = tableFields.FldDsc; }
                                else { GlobalValues.VarDta[4] = sTxt; }
                                break;
                            case "fdrpor":
                                if (sTxt == "") { GlobalValues.VarDta[5] = tableFields.FldDsc; }
                                else { GlobalValues.VarDta[5] = sTxt; }
                                break;
                            case "fdrpmt":
                                if (sTxt == "") { GlobalValues.VarDta[6] = tableFields.FldDsc; }
                                else { GlobalValues.VarDta[6] = sTxt; }
                                break;
                        }
                    }
                    #endregion

                    // Vds comes back as the comma-separated names of the fields the query
                    // returned. It is used both as the field list for full-record layout lines
                    // and, through GlobalValues.GlbFld, by other report code.
                    sql = GlobalValues.RptSql;
                    var result = myConn.ReadData(sql, false, out Vds, false, false);

                    #region SQL Execution
                    IEnumerable<string> resultList = result.GetFieldData();
                    Recs = resultList.Count();
                    // The field count is the number of commas plus one. For example, "a,b,c" has 2
                    // commas, so VarCnt is 3 and s1 is sized to 4, leaving slot 0 unused. The loop
                    // below then replaces s1 with each parsed line.
                    VarCnt = StringUtilities.MBString.Str_Ins_Cnt(Vds, ",") + 1;
                    s1 = new string[(int)VarCnt + 1];
                    GlobalValues.GlbFld = Vds;

                    // With no rows the stop light turns red and NoRecordsFoundException is thrown.
                    // That exception reaches its own catch below, where it is logged and rethrown
                    // unchanged.
                    if (Recs == 0)
                    {
                        // No data found
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    foreach (string delimitedLine in resultList)
                    {
                        // ConvertToStringArray puts the first field at index 1, which is why every
                        // section below reads cLn from 1. In s1, index 2 is the record number and
                        // index 3 is the project number.
                        s1 = StringUtilities.MBString.ConvertToStringArray(delimitedLine);
                        // DoEvents lets the UI handle pending messages, such as a cancel that
                        // turns the stop light red. The check runs once per record, so a cancel
                        // takes effect before the next record starts.
                        Application.DoEvents();
                        if (PrintingUtilities.PrintingStopLight.IsRed) { return; }
                        // Resetting the comment state and the line count from the header makes
                        // each record start its page accounting from the same point.
                        RptCmt = GlobalValues.RptHdr;           //Report header for comment
                        intCmt = scrLns;                        //Screen line calculation
                        // This record number is the key for every child-table query in this
                        // record.
                        decimal recnum = StringUtilities.MBString.Str_Num_Val(s1[2]);
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[1], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr); //Report Page 1 Header

                        #region Header Lines

                        // When the project number is positive, its trimmed text is joined to the
                        // job name with two spaces, for example "42  " followed by actrec.jobnme.
                        // Zero or a negative value leaves the slot empty.
                        decimal prjnum = StringUtilities.MBString.Str_Num_Val(s1[3]);
                        if (prjnum > 0)
                        {
                            string jobname = MiddleMan.GetField(myConn, "actrec", "jobnme", prjnum.ToString(), "recnum");
                            Tdt[1] = s1[3].Trim() + "  " + jobname;
                        }
                        else
                        { Tdt[1] = ""; }
                        Tdt[2] = s1[4];

                        // The field list names the two Tdt slots in order: the job in slot 1 and
                        // the temperature field in slot 2.
                        ReportUtilities.Rpt_Usg_Str(myConn, "fldrpt.jobnum,fldrpt.tmptur", RptLns[2], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);

                        prjnum = StringUtilities.MBString.Str_Num_Val(s1[3]);
                        // A phase is looked up only when both the phase and the project are set,
                        // because jobphs is keyed by the pair recnum and phsnum.
                        if (s1[5] != "" && prjnum > 0)
                        {
                            Dictionary<string, string> ActPhs = new Dictionary<string, string>();
                            ActPhs.Add("recnum", prjnum.ToString());
                            ActPhs.Add("phsnum", s1[5]);
                            string jobphsname = MiddleMan.GetField(myConn, "jobphs", "phsnme", ActPhs);
                            Tdt[1] = s1[5].Trim() + "  " + jobphsname;
                        }
                        else
                        { Tdt[1] = ""; }
                        Tdt[2] = s1[6];

                        ReportUtilities.Rpt_Usg_Str(myConn, "fldrpt.phsnum,fldrpt.wthcon", RptLns[3], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[4], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);

                        // The employee number sits in s1[9], and s1[10] fills the second value on
                        // the same line.
                        decimal empnum = StringUtilities.MBString.Str_Num_Val(s1[9]);
                        if (empnum > 0)
                        {
                            // Asking GetField for several fields yields one string. The code reads
                            // it as tab-separated first name, last name and middle initial, in
                            // that order, each Str_Nxt_Str call consuming one value. For example,
                            // employee 7 prints as "7  first middle last", or as "7  first last"
                            // when there is no middle initial.
                            string fstnme = MiddleMan.GetField(myConn, "employ", "fstnme,lstnme,midini", empnum.ToString(), "recnum");
                            string frstname = StringUtilities.MBString.Str_Nxt_Str(1, ref fstnme, "\t");
                            string lstname = StringUtilities.MBString.Str_Nxt_Str(1, ref fstnme, "\t");
                            string midname = StringUtilities.MBString.Str_Nxt_Str(1, ref fstnme, "\t");
                            if (midname != "")
                            { Tdt[1] = s1[9].Trim() + "  " + frstname + " " + midname + " " + lstname; }
                            else
                            { Tdt[1] = s1[9].Trim() + "  " + frstname + " " + lstname; }
                        }
                        else
                        { Tdt[1] = ""; }
                        Tdt[2] = s1[10];

                        ReportUtilities.Rpt_Usg_Str(myConn, "fldrpt.empnum,fldrpt.usrdf2", RptLns[5], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);

                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[6], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        // This layout line is given an empty field list.
                        ReportUtilities.Rpt_Usg_Str(myConn, "", RptLns[7], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[8], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[9], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        #endregion

                        #region Labor Lines
                        
                        // Labor rows join paytyp so that the pay type's short name arrives as
                        // cLn[10], with no separate lookup.
                        Pid = "fdrpln.empnum,fdrpln.cstcde,fdrpln.paytyp,fdrpln.paygrp,fdrpln.hrspce,fdrpln.usrdf1,fdrpln.absnce,fdrpln.reqtrn,fdrpln.ntetxt,paytyp.shtnme";
                        sql = "Select " + Pid + " from fdrpln,paytyp,fdrpln inner join paytyp on fdrpln.paytyp = paytyp.recnum Where fdrpln.recnum = " + recnum.ToString();
                        cLn = new string[11];
                        var resultlb = myConn.ReadData(sql);
                        IEnumerable<string> resultList1 = resultlb.GetFieldData();
                        // The two labor heading lines print only when the record has labor rows.
                        // The closing line RptLns[15] prints either way.
                        if (resultList1.Count() > 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[10], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[11], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                            foreach (string delimitedLine1 in resultList1)
                            {
                                cLn = StringUtilities.MBString.ConvertToStringArray(delimitedLine1);
                                empnum = StringUtilities.MBString.Str_Num_Val(cLn[1]);
                                if (empnum > 0)
                                {
                                    string fstnme = MiddleMan.GetField(myConn, "employ", "fstnme,lstnme,midini", empnum.ToString(), "recnum");
                                    string frstname = StringUtilities.MBString.Str_Nxt_Str(1, ref fstnme, "\t");
                                    string lstname = StringUtilities.MBString.Str_Nxt_Str(1, ref fstnme, "\t");
                                    string midname = StringUtilities.MBString.Str_Nxt_Str(1, ref fstnme, "\t");
                                    if (midname != "")
                                    { Tdt[1] = cLn[1].Trim() + "  " + frstname + " " + midname + " " + lstname; }
                                    else
                                    { Tdt[1] = cLn[1].Trim() + "  " + frstname + " " + lstname; }
                                }
                                else
                                { Tdt[1] = ""; }

                                // The cost code number becomes "number  cdenme" from cstcde. Zero
                                // leaves slot 2 empty.
                                decimal ctsnum = StringUtilities.MBString.Str_Num_Val(cLn[2]);
                                if (ctsnum > 0)
                                {
                                    string cstcde = MiddleMan.GetField(myConn, "cstcde", "cdenme", ctsnum.ToString(), "recnum");
                                    Tdt[2] = cLn[2].Trim() + "  " + cstcde;
                                }
                                else
                                { Tdt[2] = ""; }

                                // The pay type number is truncated to int, and its text comes from
                                // the joined short name rather than from a lookup.
                                int paytypnum = (int)StringUtilities.MBString.Str_Num_Val(cLn[3]);
                                if (paytypnum > 0)
                                { Tdt[3] = paytypnum.ToString() + "  " + cLn[10]; }
                                else
                                { Tdt[3] = ""; }

                                // The pay group name is looked up in paygrp.grpnme, and the hours
                                // value passes through unchanged in slot 5.
                                decimal paygrp = StringUtilities.MBString.Str_Num_Val(cLn[4]);
                                if (paygrp > 0)
                                {
                                    string grpname = MiddleMan.GetField(myConn, "paygrp", "grpnme", paygrp.ToString(), "recnum");
                                    Tdt[4] = cLn[4].Trim() + "  " + grpname;
                                }
                                else
                                { Tdt[4] = ""; }
                                Tdt[5] = cLn[5];

                                // The field list uses table*field names in the same order as Tdt
                                // slots 1 to 5.
                                ReportUtilities.Rpt_Usg_Str(myConn, "fdrpln*empnum,fdrpln*cstcde,fdrpln*paytyp,fdrpln*paygrp,fdrpln*hrspce", RptLns[12], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);

                                // The second labor line prints only when at least one of usrdf1,
                                // absence or training is non-empty. Its numeric codes are expanded
                                // from empabs.resabs and trntyp.typnme.
                                if (cLn[6] != "" || cLn[7] != "" || cLn[8] != "")
                                {
                                    Tdt[1] = cLn[6];
                                    decimal empabsnum = StringUtilities.MBString.Str_Num_Val(cLn[7]);
                                    if (empabsnum > 0)
                                    {
                                        string empabs = MiddleMan.GetField(myConn, "empabs", "resabs", empabsnum.ToString(), "recnum");
                                        Tdt[2] = cLn[7].Trim() + "  " + empabs;
                                    }
                                    else
                                    { Tdt[2] = ""; }
                                    decimal intnum = StringUtilities.MBString.Str_Num_Val(cLn[8]);
                                    if (intnum > 0)
                                    {
                                        string typnme = MiddleMan.GetField(myConn, "trntyp", "typnme", intnum.ToString(), "recnum");
                                        Tdt[3] = cLn[8].Trim() + "  " + typnme;
                                    }
                                    else
                                    { Tdt[3] = ""; }
                                    ReportUtilities.Rpt_Usg_Str(myConn, "fdrpln*usrdf1,fdrpln*absnce,fdrpln*reqtrn", RptLns[13], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                                }
                                // A note line prints only for a non-empty note, and it reuses Tdt
                                // slot 1.
                                if (cLn[9] != "")
                                {
                                    Tdt[1] = cLn[9];
                                    ReportUtilities.Rpt_Usg_Str(myConn, "fdrpln*ntetxt", RptLns[14], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                                }
                            }
                        }
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[15], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        #endregion

                        #region Subcontractor Lines
                        // The subcontractor opening line prints for every record. The column line
                        // RptLns[17] prints only when rows exist.
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[16], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        Pid = "fdrpsb.vndnum,fdrpsb.arvtim,fdrpsb.levtim,fdrpsb.numemp,fdrpsb.dscrpt,fdrpsb.usrdf1,fdrpsb.ntetxt";
                        // This query selects only the seven subcontractor fields, so cLn[1]
                        // through cLn[7] follow the order in Pid.
                        sql = "Select " + Pid + " from fdrpsb Where recnum = " + recnum.ToString();
                        cLn = new string[8];
                        var resutlsb = myConn.ReadData(sql);
                        IEnumerable<string> resultList2 = resutlsb.GetFieldData();
                        if (resultList2.Count() > 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[17], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                            foreach (string delimitedLine2 in resultList2)
                            {
                                cLn = StringUtilities.MBString.ConvertToStringArray(delimitedLine2);
                                // The vendor number is expanded from actpay.vndnme. Slots 2 to 6
                                // copy the row's remaining fields as they are.
                                decimal subid = StringUtilities.MBString.Str_Num_Val(cLn[1]);
                                if (subid > 0)
                                {
                                    string actpay = MiddleMan.GetField(myConn, "actpay", "vndnme", subid.ToString(), "recnum");
                                    Tdt[1] = cLn[1].Trim() + "  " + actpay;
                                }
                                else
                                { Tdt[1] = ""; }
                                Tdt[2] = cLn[2];
                                Tdt[3] = cLn[3];
                                Tdt[4] = cLn[4];
                                Tdt[5] = cLn[5];
                                Tdt[6] = cLn[6];
                                ReportUtilities.Rpt_Usg_Str(myConn, "fdrpsb*vndnum,fdrpsb*arvtim,fdrpsb*levtim,fdrpsb*numemp,fdrpsb*dscrpt,fdrpsb*usrdf1", RptLns[18], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                                // The note in cLn[7] gets its own line only when it is non-empty.
                                if (cLn[7] != "")
                                {
                                    Tdt[1] = cLn[7];
                                    ReportUtilities.Rpt_Usg_Str(myConn, "fdrpsb*ntetxt", RptLns[19], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                                }
                            }
                        }
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[20], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        #endregion

                        #region Equipment Lines
                        // The equipment opening line always prints. The column line RptLns[22]
                        // prints only when fdrpeq has rows for this record.
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[21], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        Pid = "fdrpeq.eqpnum,fdrpeq.dscrpt,fdrpeq.cstcde,fdrpeq.eqpunt,fdrpeq.oprtim,fdrpeq.stdtim,fdrpeq.idltim,fdrpeq.ntetxt";
                        sql = "Select " + Pid + " from fdrpeq Where recnum = " + recnum.ToString();
                        cLn = new string[9];
                        var resultpe = myConn.ReadData(sql);
                        IEnumerable<string> resultList3 = resultpe.GetFieldData();
                        if (resultList3.Count() > 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[22], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                            foreach (string delimitedLine3 in resultList3)
                            {
                                cLn = StringUtilities.MBString.ConvertToStringArray(delimitedLine3);
                                // The equipment number is expanded from eqpmnt.eqpnme and the cost
                                // code from cstcde.cdenme, and slots 4 to 7 carry the unit and the
                                // three time fields as they are.
                                decimal eqpnum = StringUtilities.MBString.Str_Num_Val(cLn[1]);
                                if (eqpnum > 0)
                                {
                                    string Eqpcode = MiddleMan.GetField(myConn, "eqpmnt", "eqpnme", eqpnum.ToString(), "recnum");
                                    Tdt[1] = cLn[1].Trim() + "  " + Eqpcode;
                                }
                                else
                                { Tdt[1] = ""; }

                                Tdt[2] = cLn[2];
                                decimal ctsnum = StringUtilities.MBString.Str_Num_Val(cLn[3]);
                                if (ctsnum > 0)
                                {
                                    string cstcde = MiddleMan.GetField(myConn, "cstcde", "cdenme", ctsnum.ToString(), "recnum");
                                    Tdt[3] = cLn[3].Trim() + "  " + cstcde;
                                }
                                else
                                { Tdt[3] = ""; }
                                Tdt[4] = cLn[4];
                                Tdt[5] = cLn[5];
                                Tdt[6] = cLn[6];
                                Tdt[7] = cLn[7];
                                // Seven names in the field list match Tdt slots 1 to 7 in order.
                                ReportUtilities.Rpt_Usg_Str(myConn, "fdrpeq*eqpnum,fdrpeq*dscrpt,fdrpeq*cstcde,fdrpeq*eqpunt,fdr*oprhrs,fdr*stbhrs,fdr*idlhrs", RptLns[23], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                                // The note in cLn[8] prints on its own line only when it is
                                // non-empty.
                                if (cLn[8] != "")
                                {
                                    Tdt[1] = cLn[8];
                                    ReportUtilities.Rpt_Usg_Str(myConn, "fdrpeq*ntetxt", RptLns[24], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                                }
                            }
                        }
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[25], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        #endregion

                        #region Unit Lines
                        // The units section follows the same pattern: the opening line always
                        // prints, and RptLns[27] prints only when fdrpun has rows.
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[26], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        Pid = "fdrpun.itmnum,fdrpun.itmcde,fdrpun.untdsc,fdrpun.cmptdy";
                        sql = "Select " + Pid + " from fdrpun Where recnum = " + recnum.ToString();
                        cLn = new string[5];
                        var resultun = myConn.ReadData(sql);
                        IEnumerable<string> resultList4 = resultun.GetFieldData();
                        if (resultList4.Count() > 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[27], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                            foreach (string delimitedLine4 in resultList4)
                            {
                                cLn = StringUtilities.MBString.ConvertToStringArray(delimitedLine4);
                                // Bid items are keyed by item number together with the project
                                // number of the current record, taken from s1[3] above. The name
                                // comes from biditm.itmnme.
                                decimal itemnum = StringUtilities.MBString.Str_Num_Val(cLn[1]);
                                if (itemnum > 0)
                                {
                                    Dictionary<string, string> Bidit = new Dictionary<string, string>();
                                    Bidit.Add("itmnum", itemnum.ToString());
                                    Bidit.Add("recnum", prjnum.ToString());
                                    string Itmnme = MiddleMan.GetField(myConn, "biditm", "itmnme", Bidit);
                                    Tdt[1] = cLn[1].Trim() + "  " + Itmnme;
                                }
                                else
                                { Tdt[1] = ""; }
                                Tdt[2] = cLn[2];
                                Tdt[3] = cLn[3];
                                Tdt[4] = cLn[4];
                                ReportUtilities.Rpt_Usg_Str(myConn, "fdrpun*itmnum,fdrpun*itmcde,fdrpun*untdsc,fdrpun*cmptdy", RptLns[28], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                            }
                        }
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[29], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        #endregion

                        #region Inspection Lines
                        // The inspections section is bracketed by RptLns[30] and RptLns[34], which
                        // always print, while RptLns[31] prints only when rows exist.
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[30], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        Pid = "fdrpin.inctyp,fdrpin.inctim,fdrpin.ntetxt";
                        sql = "Select " + Pid + " from fdrpin Where recnum = " + recnum.ToString();
                        cLn = new string[4];
                        var resultfi = myConn.ReadData(sql);
                        IEnumerable<string> resultList5 = resultfi.GetFieldData();
                        if (resultList5.Count() > 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[31], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                            foreach (string delimitedLine5 in resultList5)
                            {
                                cLn = StringUtilities.MBString.ConvertToStringArray(delimitedLine5);
                                // The inspection type is expanded from inctyp.dscrpt, and the
                                // inspection time passes through in slot 2.
                                decimal inctnum = StringUtilities.MBString.Str_Num_Val(cLn[1]);
                                if (inctnum > 0)
                                {
                                    string inctyp = MiddleMan.GetField(myConn, "inctyp", "dscrpt", inctnum.ToString(), "recnum");
                                    Tdt[1] = cLn[1].Trim() + "  " + inctyp;
                                }
                                else
                                { Tdt[1] = ""; }
                                Tdt[2] = cLn[2];
                                ReportUtilities.Rpt_Usg_Str(myConn, "fdrpin*inctyp,fdrpin*inctim", RptLns[32], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                                // The note in cLn[3] gets its own line only when it is non-empty.
                                if (cLn[3] != "")
                                {
                                    Tdt[1] = cLn[3];
                                    ReportUtilities.Rpt_Usg_Str(myConn, "fdrpin*ntetxt", RptLns[33], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                                }
                            }
                        }
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[34], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        #endregion

                        #region Meeting Lines
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[35], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        // This select order differs from the AllFld order, so cLn[3] is the
                        // attendees field, cLn[4] is the note and cLn[5] is usrdf1.
                        Pid = "fdrpmt.mettyp,fdrpmt.dscrpt,fdrpmt.presnt,fdrpmt.ntetxt,fdrpmt.usrdf1";
                        sql = "Select " + Pid + " from fdrpmt Where recnum = " + recnum.ToString();
                        cLn = new string[6];
                        var resultmt = myConn.ReadData(sql);
                        IEnumerable<string> resultList6 = resultmt.GetFieldData();
                        if (resultList6.Count() > 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[36], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                            foreach (string delimitedLine6 in resultList6)
                            {
                                cLn = StringUtilities.MBString.ConvertToStringArray(delimitedLine6);
                                // The meeting type is expanded from mtgtyp.dscrpt.
                                decimal mtgtnum = StringUtilities.MBString.Str_Num_Val(cLn[1]);
                                if (mtgtnum > 0)
                                {
                                    string mtgtyp = MiddleMan.GetField(myConn, "mtgtyp", "dscrpt", mtgtnum.ToString(), "recnum");
                                    Tdt[1] = cLn[1].Trim() + "  " + mtgtyp;
                                }
                                else
                                { Tdt[1] = ""; }
                                Tdt[2] = cLn[2];
                                // Slot 3 takes usrdf1 from cLn[5], which matches the third name in
                                // the field list below.
                                Tdt[3] = cLn[5];
                                ReportUtilities.Rpt_Usg_Str(myConn, "fdrpmt*mtgtyp,fdrpmt*dscrpt,fdrpmt*usrdf1", RptLns[37], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                                // The attendees line and the note line each print only when their
                                // text is non-empty, and each reuses Tdt slot 1.
                                if (cLn[3] != "")
                                {
                                    Tdt[1] = cLn[3];
                                    ReportUtilities.Rpt_Usg_Str(myConn, "fdrpmt*presnt", RptLns[38], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                                }
                                if (cLn[4] != "")
                                {
                                    Tdt[1] = cLn[4];
                                    ReportUtilities.Rpt_Usg_Str(myConn, "fdrpmt*ntetxt", RptLns[39], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                                }
                            }
                        }
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[40], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        #endregion

                        #region Order Lines
                        // Order rows need no lookups. Their first four fields go straight into Tdt
                        // slots 1 to 4.
                        ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[41], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                        Pid = "fdrpor.ordnum,fdrpor.ordtyp,fdrpor.dscrpt,fdrpor.usrdf1,fdrpor.ntetxt";
                        sql = "Select " + Pid + " from fdrpor Where recnum = " + recnum.ToString();
                        cLn = new string[6];
                        var resultor = myConn.ReadData(sql);
                        IEnumerable<string> resultList7 = resultor.GetFieldData();
                        if (resultList7.Count() > 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(myConn, Vds, RptLns[42], s1, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                            foreach (string delimitedLine7 in resultList7)
                            {
                                cLn = StringUtilities.MBString.ConvertToStringArray(delimitedLine7);
                                Tdt[1] = cLn[1];
                                Tdt[2] = cLn[2];
                                Tdt[3] = cLn[3];
                                Tdt[4] = cLn[4];
                                ReportUtilities.Rpt_Usg_Str(myConn, "fdrpor*ordnum,fdrpor*ordtyp,fdrpor*dscrpt,fdrpor*usrdf1", RptLns[43], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                                // The order note in cLn[5] prints on its own line only when it is
                                // non-empty.
                                if (cLn[5] != "")
                                {
                                    Tdt[1] = cLn[5];
                                    ReportUtilities.Rpt_Usg_Str(myConn, "fdrpor*ntetxt", RptLns[44], Tdt, ref RptCmt, ref intCmt, ref GlobalValues.RptHdr);
                                }
                            }
                        }

                        #endregion

                        // This call closes the current record's output after the orders section,
                        // with the accumulated RptCmt passed by reference.
                        ReportUtilities.Rpt_End_Rpt(myConn, ref RptCmt);
                    }

                    #endregion
                }
            }
            catch (CustomErrorException oCus)
            {
                // CustomErrorException is logged and rethrown as is, so the general handler below
                // never wraps it a second time.
                Log.Exception(oCus, "", "");
                throw oCus;
            }
            catch (NoRecordsFoundException oNrf)
            {
                // This catch also handles the exception thrown above when the main query returns
                // no rows, logging it and passing it on unchanged.
                Log.Exception(oNrf, "", "");
                throw oNrf;
            }
            catch (Exception e)
            {
                // Any other exception is logged and rethrown as a CustomErrorException whose
                // message starts with the method name followed by the original message.
                Log.Exception(e, "", "");
                CustomErrorException newC = new CustomErrorException("Error in Rpt06110621. " + e.Message);
                throw newC;
            }
        }
        #endregion
    }
}
