/*
 * Builds a payroll report of hours worked, one section per job, and loads the payroll deduction
 * table into an array. The report method runs one filtered, ordered query. It walks the rows with
 * a shared cursor, grouping them by job, then by position (for pay group 0) or by pay group. Each
 * run of rows goes through Minority_HrsTtl, and Minority_TtlPrt prints it. Each job then prints
 * three sections from the Ttl and Tot arrays: hours, the journey worker/apprentice/trainee
 * breakdown and employee counts. Crt_Red_Ded fills a 1-based array with one entry per deduction
 * row.
 */
using NorveTor.SQL;
using System;
using System.Collections.Generic;
using Sage.Diagnostics;
using Sage.Foundation;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
       

        #region(Reports)


        #region(Rpt05010641)
        /// <summary>
        /// Performs all the work needed to prepare and print the report, one section per job.
        /// </summary>
        static public void Rpt05010641(string[] RptLns)
        {
            // Per-run array handed to Minority_HrsTtl; slot 0 is never read, and it is recreated
            // for each position or pay group run.
            decimal[] JwKnd = new decimal[33];
            // Rows 1 to 4 line up with JwTtl's labels, and columns use the same slot layout as
            // Ttl; recreated for each job.
            decimal[,] Tot = new decimal[5, 33];
            // Job-wide totals; slots 29 and 30 form the hours denominator, and slots 31 and 32
            // receive the percentages computed below.
            decimal[] Ttl = new decimal[33];
            // Values for the print calls, 1-based; the employee-count section fills up to slot 18.
            string[] Fld = new string[23];
            string[] JwTtl = new string[5];
            string Rpt_Usg_Str = String.Empty;
            string H_Fld = String.Empty, H_Whr = String.Empty, H_Str = String.Empty;
            string H_Emp = String.Empty, H_Grp = String.Empty, H_Hld = String.Empty, H_Pst = String.Empty;
            // H_Pge is the page counter, and H_Wch keeps its starting value so it can be restored
            // after each job's report ends.
            int H_Pge = 0;
            string H_Dta = String.Empty;
            string Dta_All = String.Empty;
            int H_Wch = 0; string Dta_Fld = String.Empty;
            int Dta_Cnt = 0, Fld_Cnt = 0;
            decimal Dta_Lne = 0;
            // P_Jb is the job being printed and P_Jb1 is the job of the row under the cursor; -1
            // in P_Jb1 ends every loop for the job, since the query admits only job numbers above
            // 0.
            decimal P_Jb = 0, P_Grp = 0, P_Pst = 0;
            decimal P_Jb1 = 0, P_Grp1 = 0, P_Pst1 = 0;
            string P_Pst1a, P_Str = String.Empty;
            string H_Ttl = String.Empty, H_Sec = String.Empty;

            // CustomErrorException and NoRecordsFoundException are logged and rethrown as they
            // are; any other exception is logged and wrapped with the method name.
            try
            {
                // The using block disposes the connection on every exit, including the early
                // returns.
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    JwTtl[1] = "Journey Workers";
                    JwTtl[2] = "Apprentices";
                    JwTtl[3] = "Trainees";
                    JwTtl[4] = "Job Total";

                    // When RptCk1 is 1, no certification filter is added; otherwise the crtfid
                    // condition is appended to the query below.
                    if (GlobalValues.RptCk1 == 1)
                        H_Str = "";
                    else
                        H_Str = " And UCase$(tmcdln.crtfid) = 'Y '";

                    // The first selection pair whose start value parses above zero sets the range
                    // text; if neither does, "All dates" is used.
                    if (StringUtilities.MBString.Str_Num_Val(ReportObjects.Selection1[1]) > 0)
                        GlobalValues.RepSel = ReportObjects.Selection1[1] + " to " + ReportObjects.Selection2[1];
                    else if (StringUtilities.MBString.Str_Num_Val(ReportObjects.Selection1[2]) > 0)
                        GlobalValues.RepSel = ReportObjects.Selection1[2] + " to " + ReportObjects.Selection2[2];
                    else
                        GlobalValues.RepSel = "All dates";


                    // The filters are joined with "And" when the base SQL already contains WHERE
                    // in any case, and with "Where" otherwise.
                    H_Sec = GlobalValues.RptSql;
                    if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0)
                        H_Sec = H_Sec + " And payrec.status < 4" + H_Str + " And tmcdln.jobnum > 0 And paytyp.systyp < 7 And employ.hertge > 0";
                    else
                        H_Sec = H_Sec + " Where payrec.status < 4" + H_Str + " And tmcdln.jobnum > 0 And paytyp.systyp < 7 And employ.hertge > 0";
                    // This order is required, because the loops detect group breaks by comparing
                    // consecutive rows; ascending paygrp also puts a job's group 0 rows before its
                    // other groups.
                    H_Sec = H_Sec + " Order By tmcdln.jobnum, tmcdln.paygrp, employ.paypst";

                    // ************** Setup header and related variables ***************
                    H_Fld = GlobalValues.AllFld;
                    H_Fld += ",paypst.pstnme,paygrp.wrkcls";  //Add new Work Classification %tsk 505785
                    // The field list gains the computed usage fields and the where fields before
                    // it is checked.
                    Rpt_Usg_Str = StandardReports.Rpt_Fld_Clc();
                    H_Whr = StandardReports.Rpt_Whr_Fld();
                    H_Fld = H_Fld + Rpt_Usg_Str + H_Whr;              // %tsk 552213
                    // A result of -1 sets the stop light and returns before any query runs.
                    if (StandardReports.Rpt_Chk_Scr(ref H_Fld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // H_Hld is the working page header with its section heading filled in, and
                    // H_Emp is a copy consumed by the loop below.
                    H_Hld = GlobalValues.RptHdr;
                    H_Hld = H_Hld.Replace("*SectionHeading", "(Number of Hours Worked)");
                    H_Ttl = GlobalValues.RptHdr;
                    H_Emp = GlobalValues.RptHdr;
                    H_Grp = GlobalValues.RptHdr;
                    // Each pass adds the number taken from H_Emp to H_Pge until H_Emp is empty, so
                    // H_Wch ends with the total page start.
                    while (H_Emp.Length > 0)
                    {
                        H_Pge = (int)(H_Pge + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref H_Emp, "\t")));
                        H_Wch = H_Pge;
                        H_Dta = MBString.Str_Nxt_Str(2, ref H_Emp, GlobalValues.CrtLnf);
                    }

                    // Dta_Fld receives the comma-separated field list for the query.
                    RowData rowData = connection.ReadData(H_Sec, false, out Dta_Fld, false, false);
                    List<string> Fields = rowData.GetFieldData();
                    Dta_Cnt = Fields.Count;
                    // The field count is commas plus one, so "a,b,c" gives 3, and Rec gets one
                    // extra slot for 1-based access.
                    Fld_Cnt = MBString.Str_Ins_Cnt(Dta_Fld, ",") + 1;              // Num of fields in one rec %tsk 134075
                    string[] Rec = new string[Fld_Cnt + 1];              // Setup the srt, Sv1 & Sv2 %tsk 134075
                    // An empty result sets the stop light and throws; the catch below logs the
                    // exception and rethrows it.
                    if (Dta_Cnt == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }


                    // Dta_Ndx is advanced by the inner loops, so this outer loop runs once per job
                    // rather than once per row.
                    int Dta_Ndx = 0;
                    while (Dta_Ndx < Fields.Count)
                    {
                        Rec = MBString.ConvertToStringArray(Fields[Dta_Ndx]);
                        // Lets the UI process pending messages so a cancel can set the stop light,
                        // which is checked next.
                        System.Windows.Forms.Application.DoEvents();

                        if (PrintingStopLight.IsRed)
                            return;

                        // Per-job reset: Rec[1] holds the job, Rec[2] the pay group and Rec[6] the
                        // position.
                        H_Ttl = H_Hld;
                        P_Jb = MBString.Str_Num_Val(Rec[1]);
                        P_Jb1 = P_Jb;
                        Tot = new decimal[5, 33];
                        Ttl = new decimal[33];
                        P_Grp = MBString.Str_Num_Val(Rec[2]);
                        Dta_All = string.Empty;
                        GlobalValues.GlbFld = Dta_Fld;
                        // The job's first row is copied into globals at indexes 1 and up; index 0
                        // stays null.
                        GlobalValues.GlbDta = new string[Rec.GetUpperBound(0) + 1];
                        for (int Fld_Ndx = 1; Fld_Ndx <= Rec.GetUpperBound(0); Fld_Ndx++)
                        {
                            GlobalValues.GlbDta[Fld_Ndx] = Rec[Fld_Ndx];
                        }

                        // Rows in pay group 0 are printed per position. For example, rows
                        // (10,0,3), (10,0,3), (10,0,5), (10,2), (10,4), (11,0) give position
                        // sections 3 and 5, then group sections 2 and 4, and job 11 starts on the
                        // next outer pass.
                        while (P_Grp == 0 && P_Jb1 == P_Jb)
                        {
                            P_Pst1 = MBString.Str_Num_Val(Rec[6]);
                            // The position name is looked up by record number in paypst for the
                            // section label.
                            P_Pst1a = MiddleMan.GetField(connection, "paypst", "pstnme", P_Pst1.ToString(), "recnum");
                            P_Pst = P_Pst1;
                            JwKnd = new decimal[33];
                            H_Pst = "";

                            // Consumes rows while job, group 0 and position all stay the same.
                            while (P_Pst == P_Pst1 && P_Grp == 0 && P_Jb1 == P_Jb)
                            {
                                Minority_HrsTtl(Rec, JwKnd, ref H_Pst);
                                // Rec is replaced with an empty array before the next row is read;
                                // after the last row it stays all nulls.
                                Rec = new string[Rec.GetUpperBound(0) + 1];        // Redimension rec to hold it all %tsk 134075
                                Dta_Ndx++;                                         // Increment the number being dealt with %tsk 134075
                                // At the end of the data, the -1 values stop this loop, the
                                // position loop and the group loop below.
                                if (Dta_Ndx == Dta_Cnt)                          // Are we at the last rec? %tsk 134075
                                {
                                    P_Pst = -1;          // Yes, set to exit the while loop
                                    P_Jb1 = -1;
                                }
                                else
                                {
                                    Rec = MBString.ConvertToStringArray(Fields[Dta_Ndx]);
                                    P_Pst = MBString.Str_Num_Val(Rec[6]);
                                    P_Grp = MBString.Str_Num_Val(Rec[2]);
                                    P_Jb1 = MBString.Str_Num_Val(Rec[1]);
                                }
                            }

                            // H_Str is reused here as the section name; its earlier filter text
                            // has already gone into the query.
                            Fld[1] = P_Pst1a;
                            H_Str = P_Pst1a;
                            // Receives the run's JwKnd together with the job arrays and Dta_All by
                            // reference, and prints the section.
                            Minority_TtlPrt(connection, JwKnd, Fld, Ttl, Tot, H_Str, RptLns, ref H_Hld, ref H_Ttl, ref H_Pge, ref Dta_All);
                        }

                        // Handles the rest of the job's rows, which have a nonzero pay group, one
                        // run per group.
                        while (P_Jb1 == P_Jb)
                        {
                            P_Grp = MBString.Str_Num_Val(Rec[2]);
                            P_Grp1 = P_Grp;
                            JwKnd = new decimal[33];
                            H_Pst = "";
                            while (P_Grp1 == P_Grp && P_Jb1 == P_Jb)
                            {
                                Minority_HrsTtl(Rec, JwKnd, ref H_Pst);
                                Rec = new string[Rec.GetUpperBound(0) + 1];        // Redimension rec to hold it all
                                Dta_Ndx++;                                         // Increment the number being dealt with
                                if (Dta_Ndx == Dta_Cnt)                            // Are we at the last rec?
                                {
                                    P_Grp1 = -1;          // Yes, set to exit the while loop
                                    P_Jb1 = -1;
                                }
                                else
                                {
                                    Rec = MBString.ConvertToStringArray(Fields[Dta_Ndx]);
                                    P_Grp1 = MBString.Str_Num_Val(Rec[2]);
                                    P_Jb1 = MBString.Str_Num_Val(Rec[1]);
                                }
                            }

                            // The lookup returns wrkcls and grpnme separated by a tab; the first
                            // part becomes Fld[1] and the second the section name.
                            P_Str = MiddleMan.GetField(connection, "paygrp", "wrkcls,grpnme", P_Grp.ToString(), "recnum");
                            Fld[1] = MBString.Str_Nxt_Str(1, ref P_Str, "\t");  // Type   %tsk 555585
                            H_Str = MBString.Str_Nxt_Str(1, ref P_Str, "\t");  // Name
                            Minority_TtlPrt(connection, JwKnd, Fld, Ttl, Tot, H_Str, RptLns, ref H_Hld, ref H_Ttl, ref H_Pge, ref Dta_All);
                        }

                        ReportUtilities.Rpt_Wid_Orp(connection, "2,3,4", RptLns, H_Hld, ref H_Ttl, ref H_Pge);
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[7], Fld, ref H_Ttl, ref H_Pge, ref H_Hld);

                        // Percentages are computed only when the denominator is nonzero; otherwise
                        // slots 31 and 32 keep the 0 from the job reset. For example, slots 3 to
                        // 12 summing to 40 with 29+30 equal to 100 (70+30) give 40 and 30.
                        if (Math.Abs(Ttl[29] + Ttl[30]) > 0)
                        {
                            Ttl[31] = 100 * (Ttl[3] + Ttl[4] + Ttl[5] + Ttl[6] + Ttl[7] + Ttl[8] + Ttl[9] + Ttl[10] + Ttl[11] + Ttl[12]) / (Ttl[29] + Ttl[30]);
                            Ttl[32] = 100 * Ttl[30] / (Ttl[29] + Ttl[30]);
                        }

                        // Fld[1] to Fld[10] are set in the order of the ten placeholders named in
                        // the call below.
                        Fld[1] = MBString.Str_Fmt_Num(Ttl[5]);
                        Fld[2] = MBString.Str_Fmt_Num(Ttl[1]);
                        Fld[3] = MBString.Str_Fmt_Num(Ttl[11]);
                        Fld[4] = MBString.Str_Fmt_Num(Ttl[9]);
                        Fld[5] = MBString.Str_Fmt_Num(Ttl[2]);
                        Fld[6] = MBString.Str_Fmt_Num(Ttl[12]);
                        Fld[7] = MBString.Str_Fmt_Num(Ttl[10]);
                        Fld[8] = MBString.Str_Fmt_Num(Ttl[29] + Ttl[30]);	// Total %tsk 59923
                        Fld[9] = MBString.Str_Fmt_Num(Ttl[31]);
                        Fld[10] = MBString.Str_Fmt_Num(Ttl[32]);
                        ReportUtilities.Rpt_Usg_Str(connection, "*tlmhsp,*tlmwht,*tlmnho,*tlmnam,*tlfwht,*tlfnho,*tlfnam,*grttls,*minp,*femp", RptLns[3], Fld, ref H_Ttl, ref H_Pge, ref H_Hld);

                        // The second line fills Fld[1] to Fld[7] for seven placeholders; Fld[8] to
                        // Fld[10] keep their earlier values.
                        Fld[1] = MBString.Str_Fmt_Num(Ttl[6]);
                        Fld[2] = MBString.Str_Fmt_Num(Ttl[3]);
                        Fld[3] = MBString.Str_Fmt_Num(Ttl[7]);
                        Fld[4] = MBString.Str_Fmt_Num(Ttl[13]);
                        Fld[5] = MBString.Str_Fmt_Num(Ttl[4]);
                        Fld[6] = MBString.Str_Fmt_Num(Ttl[8]);
                        Fld[7] = MBString.Str_Fmt_Num(Ttl[14]);
                        ReportUtilities.Rpt_Usg_Str(connection, "*tlfhsp,*tlmblk,*tlmasn,*tlm2rc,*tlfblk,*tlfasn,*tlf2rc", RptLns[4], Fld, ref H_Ttl, ref H_Pge, ref H_Hld);


                        H_Hld = GlobalValues.RptHdr;
                        H_Hld = H_Hld.Replace("*SectionHeading", "(Number of Hours Worked By Journey Workers/Apprentices/Trainees)");
                        // Starts the breakdown section under its own heading before its rows are
                        // printed.
                        ReportUtilities.Rpt_Pge_Fed(connection, -1, H_Hld, ref H_Ttl, ref H_Pge);
                        ReportUtilities.Rpt_Wid_Orp(connection, "5,6,5,6,5,6,7,5,6", RptLns, H_Hld, ref H_Ttl, ref H_Pge);
                        // Prints one pair of lines for each Tot row, labelled from JwTtl; the row
                        // 4 pair is preceded by the RptLns[7] line, which is passed Rec.
                        for (int Jrn_Ndx = 1; Jrn_Ndx <= 4; Jrn_Ndx++)
                        {
                            if (Jrn_Ndx == 4)
                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[7], Rec, ref H_Ttl, ref H_Pge, ref H_Hld);
                            // Uses the same percentage rule as the job totals, applied separately
                            // to each row.
                            if (Math.Abs(Tot[Jrn_Ndx, 29] + Tot[Jrn_Ndx, 30]) > 0)
                            {
                                Tot[Jrn_Ndx, 31] = 100 * (Tot[Jrn_Ndx, 3] + Tot[Jrn_Ndx, 4] + Tot[Jrn_Ndx, 5] + Tot[Jrn_Ndx, 6] + Tot[Jrn_Ndx, 7] + Tot[Jrn_Ndx, 8] + Tot[Jrn_Ndx, 9] + Tot[Jrn_Ndx, 10] + Tot[Jrn_Ndx, 11] + Tot[Jrn_Ndx, 12]) / (Tot[Jrn_Ndx, 29] + Tot[Jrn_Ndx, 30]);
                                Tot[Jrn_Ndx, 32] = 100 * Tot[Jrn_Ndx, 30] / (Tot[Jrn_Ndx, 29] + Tot[Jrn_Ndx, 30]);
                            }

                            // Fld[1] holds the label, so every value sits one slot later than in
                            // the job-total line, matching the eleven placeholders.
                            Fld[1] = JwTtl[Jrn_Ndx];
                            Fld[2] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 5]);
                            Fld[3] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 1]);
                            Fld[4] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 11]);
                            Fld[5] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 9]);
                            Fld[6] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 2]);
                            Fld[7] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 12]);
                            Fld[8] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 10]);
                            Fld[9] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 29] + Tot[Jrn_Ndx, 30]);
                            Fld[10] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 31]);
                            Fld[11] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 32]);
                            ReportUtilities.Rpt_Usg_Str(connection, "*section,*jnmhsp,*jnmwht,*jnmnho,*jnmnam,*jnfwht,*jnfnho,*jnfnam,*grttls,*minp,*femp", RptLns[5], Fld, ref H_Ttl, ref H_Pge, ref H_Hld);

                            Fld[1] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 6]);
                            Fld[2] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 3]);
                            Fld[3] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 7]);
                            Fld[4] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 13]);
                            Fld[5] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 4]);
                            Fld[6] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 8]);
                            Fld[7] = MBString.Str_Fmt_Num(Tot[Jrn_Ndx, 14]);
                            ReportUtilities.Rpt_Usg_Str(connection, "*jnfhsp,*jnmblk,*jnmasn,*jnm2rc,*jnfblk,*jnfasn,*jnf2rc", RptLns[6], Fld, ref H_Ttl, ref H_Pge, ref H_Hld);
                        }

                        // Starts the employee-count section.
                        H_Hld = GlobalValues.RptHdr;
                        H_Hld = H_Hld.Replace("*SectionHeading", "(Number of Employees)");
                        ReportUtilities.Rpt_Pge_Fed(connection, -1, H_Hld, ref H_Ttl, ref H_Pge);



                        // Dta_All was cleared for this job and filled through Minority_TtlPrt;
                        // each line is separated by CrtLnf and holds 18 tab-separated values.
                        if (Dta_All != "")
                        {
                            while (Dta_All.Length > 0)
                            {
                                string Dta = String.Empty;
                                Dta = MBString.Str_Nxt_Str(1, ref Dta_All, GlobalValues.CrtLnf);
                                // The 18 values fill Fld[1] to Fld[18], which fits within the 23
                                // slots.
                                for (int Fld_Ndx = 1; Fld_Ndx <= 18; Fld_Ndx++)
                                {
                                    Fld[Fld_Ndx] = MBString.Str_Nxt_Stx(ref Dta, "\t");
                                }

                                ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3,4", RptLns, H_Hld, ref H_Ttl, ref H_Pge);
                                ReportUtilities.Rpt_Usg_Str(connection, "tmcdln*paygrp,*mhsp,*fhsp,*mwht,*mblk,*mnho,*masn,*mnam,*m2rc,*fwht,*fblk,*fnho,*fasn,*fnam,*f2rc,*ttls,*minp,*femp", RptLns[1], Fld, ref H_Ttl, ref H_Pge, ref H_Hld);
                            }
                        }

                        // Print out job totals
                        ReportUtilities.Rpt_Wid_Orp(connection, "2,3,4", RptLns, H_Hld, ref H_Ttl, ref H_Pge);
                        // Prints the RptLns[7] line before the job's employee totals.
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[7], Fld, ref H_Ttl, ref H_Pge, ref H_Hld);

                        // Sums all fourteen slots from 15 to 28.
                        Dta_Lne = Ttl[19] + Ttl[20] + Ttl[15] + Ttl[17] + Ttl[25] + Ttl[21] + Ttl[23] + Ttl[27] + Ttl[16] + Ttl[18] + Ttl[26] + Ttl[22] + Ttl[24] + Ttl[28];
                        if (Dta_Lne > 0)
                        {
                            // Fld[9] uses slots 17 to 26, and Fld[10] uses the even slots from 16
                            // to 28. For example, even slots totalling 30 out of 100 print 30.
                            Fld[9] = MBString.Str_Fmt_Num(100 * (Ttl[19] + Ttl[17] + Ttl[25] + Ttl[21] + Ttl[23] + Ttl[20] + Ttl[18] + Ttl[26] + Ttl[22] + Ttl[24]) / Dta_Lne);
                            Fld[10] = MBString.Str_Fmt_Num(100 * (Ttl[20] + Ttl[16] + Ttl[18] + Ttl[26] + Ttl[22] + Ttl[24] + Ttl[28]) / Dta_Lne);
                        }
                        else
                        {
                            // With no employees the percentages print blank instead of 0.
                            Fld[9] = "";
                            Fld[10] = "";
                        }

                        // These are set after Fld[9] and Fld[10] and do not overwrite them, so all
                        // ten values reach the line.
                        Fld[1] = MBString.Str_Fmt_Num(Ttl[19]);
                        Fld[2] = MBString.Str_Fmt_Num(Ttl[15]);
                        Fld[3] = MBString.Str_Fmt_Num(Ttl[25]);
                        Fld[4] = MBString.Str_Fmt_Num(Ttl[23]);
                        Fld[5] = MBString.Str_Fmt_Num(Ttl[16]);
                        Fld[6] = MBString.Str_Fmt_Num(Ttl[26]);
                        Fld[7] = MBString.Str_Fmt_Num(Ttl[24]);
                        Fld[8] = MBString.Str_Fmt_Num(Dta_Lne);
                        ReportUtilities.Rpt_Usg_Str(connection, "*tlmhsp,*tlmwht,*tlmnho,*tlmnam,*tlfwht,*tlfnho,*tlfnam,*grttls,*minp,*femp", RptLns[3], Fld, ref H_Ttl, ref H_Pge, ref H_Hld);

                        Fld[1] = MBString.Str_Fmt_Num(Ttl[20]);
                        Fld[2] = MBString.Str_Fmt_Num(Ttl[17]);
                        Fld[3] = MBString.Str_Fmt_Num(Ttl[21]);
                        Fld[4] = MBString.Str_Fmt_Num(Ttl[27]);
                        Fld[5] = MBString.Str_Fmt_Num(Ttl[18]);
                        Fld[6] = MBString.Str_Fmt_Num(Ttl[22]);
                        Fld[7] = MBString.Str_Fmt_Num(Ttl[28]);
                        ReportUtilities.Rpt_Usg_Str(connection, "*tlfhsp,*tlmblk,*tlmasn,*tlm2rc,*tlfblk,*tlfasn,*tlf2rc", RptLns[4], Fld, ref H_Ttl, ref H_Pge, ref H_Hld);

                        // Ends this job's report and resets the page counter so the next job
                        // starts from the same page value.
                        ReportUtilities.Rpt_End_Rpt(connection, ref H_Ttl);
                        H_Pge = H_Wch;

                        // Restores the hours heading for the next job's first section.
                        H_Hld = GlobalValues.RptHdr;
                        H_Hld = H_Hld.Replace("*SectionHeading", "(Number of Hours Worked)");
                    }
                }
            }
            catch (CustomErrorException customErrorException1)
            {
                Log.Exception(customErrorException1, "", "");
                throw customErrorException1;
            }
            catch (NoRecordsFoundException noRecordsFoundException1)
            {
                Log.Exception(noRecordsFoundException1, "", "");
                throw noRecordsFoundException1;
            }
            catch (Exception exception1)
            {
                Log.Exception(exception1, "", "");
                throw new CustomErrorException("Error in Rpt05010641. " + exception1.Message);
            }

        }

        #endregion

        #endregion
        #region(Create Payroll Deduction Array)

        //*_**************************_Crt_Red_Ded_************************_*
        static public void Crt_Red_Ded(Connection connection, ref ClcAry[] ClcPrp, ref int Cnt)
        {
            // Rows are appended from ClcPrp[1] onward, so Cnt equals the number of deduction rows.
            // With no rows, ClcPrp is left as passed and Cnt is 0.
            try
            {
                string H_Sql = string.Empty;
                int Ndx = 0;

                // The field count only sizes the first Rec, which is replaced for each row.
                int H_Fld = MiddleMan.GetFieldCount("payded", true);


                // Ordering by recnum makes array positions follow record number order.
                H_Sql = "Select * From PayDed Order By payded.recnum";

                string[] Rec = new string[H_Fld + 1];
                RowData rows = connection.ReadData(H_Sql);
                List<string> Fields = rows.GetFieldData();
                foreach (string Row in Fields)
                {

                    Rec = MBString.ConvertToStringArray(Row);
                    Ndx += 1;
                    // Array.Resize keeps the existing entries, including index 0, and adds one
                    // slot for each row.
                    Array.Resize(ref ClcPrp, Ndx + 1);
                    // Fields come from fixed column positions; columns 3, 4, 9, 10 and 35 are not
                    // read.
                    ClcPrp[Ndx].RecNum = (int)MBString.Str_Num_Val(Rec[1]);
                    ClcPrp[Ndx].ClcNme = Rec[2];
                    ClcPrp[Ndx].DbtAct = MBString.Str_Num_Val(Rec[5]);
                    ClcPrp[Ndx].DbtShp = MBString.Str_Num_Val(Rec[6]);
                    ClcPrp[Ndx].DbtOvh = MBString.Str_Num_Val(Rec[7]);
                    ClcPrp[Ndx].DbtAdm = MBString.Str_Num_Val(Rec[8]);
                    ClcPrp[Ndx].TaxSte = Rec[11];
                    ClcPrp[Ndx].TaxLoc = (int)MBString.Str_Num_Val(Rec[12]);
                    ClcPrp[Ndx].TaxTyp = (int)MBString.Str_Num_Val(Rec[13]);
                    // A negative tax type is clamped to 0.
                    if (ClcPrp[Ndx].TaxTyp < 0)
                        ClcPrp[Ndx].TaxTyp = 0;
                    ClcPrp[Ndx].ClcTyp = (int)MBString.Str_Num_Val(Rec[14]);
                    ClcPrp[Ndx].ClcMth = (int)MBString.Str_Num_Val(Rec[15]);
                    ClcPrp[Ndx].BsdDed = (int)MBString.Str_Num_Val(Rec[16]);
                    ClcPrp[Ndx].MaxTyp = (int)MBString.Str_Num_Val(Rec[17]);
                    ClcPrp[Ndx].UniNum = (int)MBString.Str_Num_Val(Rec[18]);
                    ClcPrp[Ndx].BnfTyp = (int)MBString.Str_Num_Val(Rec[19]);
                    ClcPrp[Ndx].SscTax = (int)MBString.Str_Num_Val(Rec[20]);
                    ClcPrp[Ndx].MedElnetia = (int)MBString.Str_Num_Val(Rec[21]);
                    ClcPrp[Ndx].FedTax = (int)MBString.Str_Num_Val(Rec[22]);
                    ClcPrp[Ndx].FtaTax = (int)MBString.Str_Num_Val(Rec[23]);
                    ClcPrp[Ndx].SteTax = (int)MBString.Str_Num_Val(Rec[24]);
                    ClcPrp[Ndx].SteUnp = (int)MBString.Str_Num_Val(Rec[25]);
                    ClcPrp[Ndx].SteDsb = (int)MBString.Str_Num_Val(Rec[26]);
                    ClcPrp[Ndx].WkrCmp = (int)MBString.Str_Num_Val(Rec[27]);
                    ClcPrp[Ndx].LibIns = (int)MBString.Str_Num_Val(Rec[28]);
                    ClcPrp[Ndx].LocTax = (int)MBString.Str_Num_Val(Rec[29]);
                    ClcPrp[Ndx].BenOvr = (int)MBString.Str_Num_Val(Rec[30]);
                    ClcPrp[Ndx].DspChk = (int)MBString.Str_Num_Val(Rec[31]);
                    ClcPrp[Ndx].EmpSub = (int)MBString.Str_Num_Val(Rec[32]);
                    ClcPrp[Ndx].ExmDol = MBString.Str_Num_Val(Rec[33]);
                    ClcPrp[Ndx].AddExm = MBString.Str_Num_Val(Rec[34]);
                    ClcPrp[Ndx].DspInc = (int)MBString.Str_Num_Val(Rec[36]);
                }
                // Cnt is set only after every row has loaded; an exception leaves it as passed.
                Cnt = Ndx;

            }
            catch (CustomErrorException customErrorException1)
            {
                Log.Exception(customErrorException1, "", "");
                throw customErrorException1;
            }
            catch (NoRecordsFoundException noRecordsFoundException1)
            {
                Log.Exception(noRecordsFoundException1, "", "");
                throw noRecordsFoundException1;
            }
            catch (Exception exception1)
            {
                // Errors of other types are wrapped with the method name, matching the report
                // method.
                Log.Exception(exception1, "", "");
                throw new CustomErrorException("Error in Crt_Red_Ded. " + exception1.Message);

            }

        }
        #endregion
    }
}
