/*
 * Builds a daily field report with meetings. It extends the global field list and runs the
 * selection screen, then resolves three custom user-field labels. It reads the selected field
 * report rows and prints, for each row, the RptLns[1] to RptLns[9] lines, with job, phase and
 * employee names looked up by key, followed by one block per linked fdrpmt meeting record. Every
 * print step goes through ReportUtilities.Rpt_Usg_Str on one shared connection, passing rptLns,
 * colPsn and GlobalValues.RptHdr by reference so output builds up in order.
 * PrintingStopLight.IsRed is the shared stop flag: the method sets it on a -1 screen result or
 * when no rows are found, and checks it during printing.
 */
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;


namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Daily field report with meetings
        /// </summary>
        /// <param name="RptLns">
        ///  Report line layouts, RptLns[1] to RptLns[13]
        ///  </param>
        public static void Rpt06110622(string[] RptLns)
        {
            // Parameter slots for the explicit field lists passed to Rpt_Usg_Str, used from index
            // 1; slot 1 lines up with the first listed field, slot 2 with the second, and so on.
            string[] Prm = new string[11];

            string allFld = string.Empty;
            string fldChk = string.Empty;
            string fldClc = string.Empty;
            string orderWhr = string.Empty;

            string tblFlds = string.Empty;
            string rptLns = string.Empty;
            int colCnt = 0;

            string fldStr = string.Empty;
            string errMsg = string.Empty;
            string colVar = string.Empty;
            int glbPsn = 0;
            int fldCnt = 0;
            int colPsn = 0;

            // declare field variables for custom labels
            string tbl = string.Empty;
            string fld1 = string.Empty;
            string fld2 = string.Empty;
            string tbl2 = string.Empty;

            string sqlWhr = string.Empty;
            string sql = string.Empty;

            decimal emp;
            decimal jobNum;
            string jobPhs = string.Empty;
            string emprecs = string.Empty;
            string msg = string.Empty;
            string fstName = string.Empty;
            string lstName = string.Empty;
            string miName = string.Empty;
            decimal recnum;
            string mettyp = string.Empty;


            try
            {
                // The using block disposes the connection on every exit, including the early
                // returns and thrown exceptions.
                using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                {

                    allFld = GlobalValues.AllFld;
                    // Adds columns from actrec, jobphs, employ, fdrpmt and mtgtyp to the global
                    // field list before the calculated and ordering fields are appended.
                    allFld += ",actrec.jobnme,jobphs.phsnme,employ.fstnme,employ.lstnme,employ.midini";
                    allFld += ",fdrpmt.mettyp,fdrpmt.dscrpt,fdrpmt.usrdf1,fdrpmt.presnt,fdrpmt.ntetxt,mtgtyp.dscrpt";

                    fldClc = StandardReports.Rpt_Fld_Clc();
                    orderWhr = StandardReports.Rpt_Whr_Fld();
                    allFld = allFld + fldClc + orderWhr;

                    //Should be called before calling any ReadData or a WhereFields Screen
                    if (StandardReports.Rpt_Chk_Scr(ref allFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    rptLns = GlobalValues.RptHdr;
                    tblFlds = GlobalValues.RptHdr;

                    // Walks the header layout, summing the numeric value Str_Nxt_Str takes with a
                    // tab delimiter for each header line until tblFlds is used up; for example,
                    // values 3 and 5 leave glbPsn at 8.
                    while (tblFlds.Length > 0)
                    {
                        colCnt = (int)(colCnt + MBString.Str_Nxt_Str(3, ref tblFlds, "\t").Str_Num_Val());
                        fldStr = MBString.Str_Nxt_Str(2, ref tblFlds, GlobalValues.CrtLnf);
                    }

                    // Starting column position; colPsn is reset to this value for every printed
                    // row.
                    glbPsn = colCnt;

                    // initialize custom labels

                    GlobalValues.VarDta = new string[7];
                    // The loop below fills VarDta slots 1, 2 and 3, in the same order as the three
                    // names listed here.
                    GlobalValues.VarLst = "PtUsr1[*],PtUsr2[*],MtUsr1[*]";

                    colVar = "fldlib.tblnam,fldlib.fldnme,fldlib.flddsc";

                    tbl = "fldrpt";
                    fld1 = "usrdf1";
                    fld2 = "usrdf2";
                    tbl2 = "fdrpmt";

                    // Picks the field metadata entries for fldrpt.usrdf1, fldrpt.usrdf2 and
                    // fdrpmt.usrdf1, keeping only table name, field name and default description.
                    var relevantFields = MiddleMan.fieldProps
                                        .Where(tableFields => (tableFields.Value.TblNme == tbl && tableFields.Value.FldNme == fld1) ||
                                                              (tableFields.Value.TblNme == tbl && tableFields.Value.FldNme == fld2) ||
                                                              (tableFields.Value.TblNme == tbl2 && tableFields.Value.FldNme == fld1))
                                        .Select(tableFields => (TblNme: tableFields.Value.TblNme,
                                                                FldNme: tableFields.Value.FldNme,
                                                                FldDsc: tableFields.Value.FldDsc
                                                                        ));


                    foreach (var item in relevantFields)
                    {
                        Dictionary<string, string> tableFields = new Dictionary<string, string>();
                        tableFields.Add("tblnam", item.TblNme);
                        tableFields.Add("fldnme", item.FldNme);

                        // Looks up a user-defined description in usrfld keyed by tblnam and
                        // fldnme. An empty result falls back to the metadata FldDsc, so if usrfld
                        // gives no description for fldrpt.usrdf1, VarDta[1] holds that default.
                        var fldCustom = MiddleMan.GetField(cnn, "usrfld", "usrdsc", tableFields);


                        switch (item.TblNme)
                        {
                            case "fldrpt":
                                switch (item.FldNme)
                                {
                                    case "usrdf1":

                                        if (fldCustom == "")
                                        {
                                            GlobalValues.VarDta[1] = item.FldDsc;
                                        }
                                        else
                                        {
                                            GlobalValues.VarDta[1] = fldCustom;
                                        }
                                        break;

                                    case "usrdf2":

                                        if (fldCustom == "")
                                        {
                                            GlobalValues.VarDta[2] = item.FldDsc;
                                        }
                                        else
                                        {
                                            GlobalValues.VarDta[2] = fldCustom;
                                        }
                                        break;

                                    default:
                                        // Handle unexpected field names for "fldrpt"
                                        break;
                                }
                                break;

                            // Only fdrpmt.usrdf1 is selected for this table, so the field name is
                            // not checked here.
                            case "fdrpmt":
                                if (fldCustom == "")
                                {
                                    GlobalValues.VarDta[3] = item.FldDsc;
                                }
                                else
                                {
                                    GlobalValues.VarDta[3] = fldCustom;
                                }
                                break;

                            default:
                                // Handle unexpected table names
                                break;


                        }
                    }

                    sqlWhr = GlobalValues.RptSql;

                    // Runs the report query built by the selection screen. The out fldChk receives
                    // the comma-separated field list that matches the columns of each row.
                    var returnedData = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(cnn, sqlWhr, false, out fldChk, false, false);
                    var retData = returnedData.GetFieldData();
                    colCnt = retData.Count;
                    // Field count is commas plus one, so "a,b,c" gives 3 and rsData is sized 4 to
                    // allow 1-based indexing.
                    fldCnt = MBString.Str_Ins_Cnt(fldChk, ",") + 1;

                    var rsData = new string[fldCnt + 1];
                    GlobalValues.GlbFld = fldChk;

                    // An empty result sets the stop flag and throws NoRecordsFoundException, which
                    // the matching catch below logs and rethrows unchanged.
                    if (colCnt == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    foreach (var rowData in retData)
                    {
                        rsData = rowData.ConvertToStringArray();


                        // Lets pending UI messages run so the stop flag can be set while rows are
                        // printing; when it is set, the method returns without finishing the
                        // report.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // reinitialize print line
                        rptLns = GlobalValues.RptHdr;
                        colPsn = glbPsn;

                        // Record number of the field report row, used later as the key for its
                        // meeting records.
                        recnum = rsData[2].Str_Num_Val();

                        // The first layout line is printed against the full query field list and
                        // row.
                        ReportUtilities.Rpt_Usg_Str(cnn, fldChk, RptLns[1], rsData, ref rptLns, ref colPsn, ref GlobalValues.RptHdr);

                        jobNum = rsData[3].Str_Num_Val();

                        if (jobNum > 0)
                        {
                            // Resolves the job name from actrec by record number, so job 105 named
                            // Plant prints as "105  Plant"; a zero or empty job prints a blank
                            // field.
                            emprecs = MiddleMan.GetField(cnn, "actrec", "jobnme", jobNum.ToString(), "recnum");

                            Prm[1] = rsData[3].Trim() + "  " + emprecs;
                        }
                        else
                        {
                            Prm[1] = "";
                        }

                        Prm[2] = rsData[4];

                        // Prints the job text and rsData[4] under fldrpt.jobnum and fldrpt.tmptur,
                        // matched by position to Prm[1] and Prm[2].
                        ReportUtilities.Rpt_Usg_Str(cnn, "fldrpt.jobnum,fldrpt.tmptur", RptLns[2], Prm, ref rptLns, ref colPsn, ref GlobalValues.RptHdr);

                        jobNum = rsData[3].Str_Num_Val();
                        // A phase lookup needs both a phase number and a job, because jobphs is
                        // keyed by the job's recnum together with phsnum.
                        if ((rsData[5] != "") & jobNum > 0)
                        {
                            Dictionary<string, string> tableFields = new Dictionary<string, string>();
                            tableFields.Add("recnum", jobNum.ToString());
                            tableFields.Add("phsnum",rsData[5]);

                            jobPhs = MiddleMan.GetField(cnn, "jobphs", "phsnme", tableFields);
                            Prm[1] = rsData[5].Trim() + "  " + jobPhs;
                        }
                        else
                        {
                            Prm[1] = "";
                        }

                        Prm[2] = rsData[6];

                        ReportUtilities.Rpt_Usg_Str(cnn, "fldrpt.phsnum,fldrpt.wthcon", RptLns[3], Prm, ref rptLns, ref colPsn, ref GlobalValues.RptHdr);

                        ReportUtilities.Rpt_Usg_Str(cnn, fldChk, RptLns[4], rsData, ref rptLns, ref colPsn, ref GlobalValues.RptHdr);

                        // Employee name lookup returns first, last and middle values joined by
                        // tabs, read off in that order; employee 12 prints as "12  First M Last",
                        // or "12  First Last" with no middle initial.
                        emp = rsData[9].Str_Num_Val();
                        if (emp > 0)
                        {
                            emprecs = MiddleMan.GetField(cnn, "employ", "fstnme,lstnme,midini", emp.ToString(), "recnum");
                            fstName = MBString.Str_Nxt_Str(1, ref emprecs, "\t");
                            lstName = MBString.Str_Nxt_Str(1, ref emprecs, "\t");
                            miName = MBString.Str_Nxt_Str(1, ref emprecs, "\t");
                            if (miName != "")
                            {
                                Prm[1] = rsData[9].Trim() + "  " + fstName + " " + miName + " " + lstName;
                            }
                            else
                            {
                                Prm[1] = rsData[9].Trim() + "  " + fstName + " " + lstName;
                            }

                        }
                        else
                        {
                            Prm[1] = "";
                        }
                        Prm[2] = rsData[10];

                        // Pairs the employee text with rsData[10] under fldrpt.empnum and
                        // fldrpt.usrdf2.
                        ReportUtilities.Rpt_Usg_Str(cnn, "fldrpt.empnum,fldrpt.usrdf2", RptLns[5], Prm, ref rptLns, ref colPsn, ref GlobalValues.RptHdr);

                        ReportUtilities.Rpt_Usg_Str(cnn, fldChk, RptLns[6], rsData, ref rptLns, ref colPsn, ref GlobalValues.RptHdr);

                        // This layout line is printed with an empty field list.
                        ReportUtilities.Rpt_Usg_Str(cnn, "", RptLns[7], rsData, ref rptLns, ref colPsn, ref GlobalValues.RptHdr);

                        ReportUtilities.Rpt_Usg_Str(cnn, fldChk, RptLns[8], rsData, ref rptLns, ref colPsn, ref GlobalValues.RptHdr);

                        ReportUtilities.Rpt_Usg_Str(cnn, fldChk, RptLns[9], rsData, ref rptLns, ref colPsn, ref GlobalValues.RptHdr);

                        fldClc = "fdrpmt.mettyp,fdrpmt.dscrpt,fdrpmt.presnt,fdrpmt.ntetxt,fdrpmt.usrdf1";

                        // Meetings are linked to the field report by recnum. The value is a
                        // decimal, so it is written into the SQL unquoted.
                        sql = "Select " + fldClc + " from fdrpmt Where recnum = " + recnum.ToString();

                        var mtgData = MiddleMan_Extensions.ReadData(cnn, sql);
                        var mtgRecs = mtgData.GetFieldData();

                        // As the code reads it, index 1 holds mettyp, 2 dscrpt, 3 presnt, 4 ntetxt
                        // and 5 usrdf1, following the select list order.
                        string[] rsMeet = new string[6];
                        if (mtgRecs.Count > 0)
                        {
                            // The meeting heading line prints only when the report has at least
                            // one meeting.
                            ReportUtilities.Rpt_Usg_Str(cnn, fldChk, RptLns[10], rsData, ref rptLns, ref colPsn, ref GlobalValues.RptHdr);

                            foreach (var mtg in mtgRecs)
                            {
                                rsMeet = mtg.ConvertToStringArray();
                                decimal recnum2;

                                recnum2 = rsMeet[1].Str_Num_Val();
                                if (recnum2 > 0)
                                {
                                    // The meeting type code is resolved to its mtgtyp description
                                    // and printed as "code  description"; a zero code prints
                                    // blank.
                                    mettyp = MiddleMan.GetField(cnn, "mtgtyp", "dscrpt", recnum2.ToString(), "recnum");
                                    Prm[1] = rsMeet[1].Trim() + "  " + mettyp;
                                }
                                else
                                {
                                    Prm[1] = "";
                                }

                                Prm[2] = rsMeet[2];
                                Prm[3] = rsMeet[5];

                                // Prints type, description and the meeting user field from Prm
                                // slots 1 to 3.
                                ReportUtilities.Rpt_Usg_Str(cnn, "fdrpmt*mtgtyp,fdrpmt*dscrpt,fdrpmt*usrdf1", RptLns[11], Prm, ref rptLns, ref colPsn, ref GlobalValues.RptHdr);

                                // Attendee and note lines print only when their text is non-empty;
                                // each reuses Prm[1] alone.
                                if (rsMeet[3] != "")
                                {
                                    Prm[1] = rsMeet[3];

                                    ReportUtilities.Rpt_Usg_Str(cnn, "fdrpmt*presnt", RptLns[12], Prm, ref rptLns, ref colPsn, ref GlobalValues.RptHdr);
                                }

                                if (rsMeet[4] != "")
                                {
                                    Prm[1] = rsMeet[4];
                                    ReportUtilities.Rpt_Usg_Str(cnn, "fdrpmt*ntetxt", RptLns[13], Prm, ref rptLns, ref colPsn, ref GlobalValues.RptHdr);
                                }
                            }
                        }
                        // Finishes the current row's report output before the next row starts from
                        // a fresh header.
                        ReportUtilities.Rpt_End_Rpt(cnn, ref rptLns);
                    }
                }
            }
            catch (CustomErrorException error)
            {
                Sage.Diagnostics.Log.Exception(error);
                throw error;
            }
            catch (NoRecordsFoundException error2)
            {
                Sage.Diagnostics.Log.Exception(error2);
                throw error2;
            }
            catch (Exception error)
            {
                Sage.Diagnostics.Log.Exception(error);
                // Any other exception is logged and wrapped in a CustomErrorException whose
                // message is prefixed with this method's name.
                throw new CustomErrorException("Error in Rpt06110622. " + error.Message);
            }

        }

        /// <summary>
        /// Forwards to the two-argument Rpt06070421 overload, passing the layout lines and null as
        /// the second argument.
        /// </summary>
        public static void Rpt06070421(string[] RptLns)
        {
            Rpt06070421(RptLns, null);
        }


    }
}
