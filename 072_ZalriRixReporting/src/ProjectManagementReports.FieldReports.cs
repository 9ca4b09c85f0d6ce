/*
 * Prints one report entry per record of the main report query: header lines built from the record
 * itself, then the rows of seven detail tables (fdrpln, fdrpsb, fdrpeq, fdrpun, fdrpin, fdrpmt,
 * fdrpor) whose recnum equals the record's second field. Before the record loop it checks the
 * combined field list, sums a value over the header template, and loads user-defined field labels
 * from fldlib into GlobalValues.VarDta. Each output line comes from Rpt_Usg_Str, given a template
 * from RptLns, a comma-separated list of field names and a value array; the code places each value
 * at the index of its name's position, starting at 1. Coded values are shown as the code, two
 * spaces and a name fetched with Dbs_Get_Fld. PrintingStopLight.IsRed is raised when the run stops
 * early, and it is also checked between records.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.PrintingUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;


namespace ZalriRix.Reporting
{
    /// <summary>
    /// Holds the static report routine; Rpt06110621 keeps its working state in locals and in
    /// GlobalValues, where it reads AllFld, RptHdr and RptSql and sets VarDta, VarLst and GlbFld.
    /// </summary>
    public class ProjectManagementReports
    {
        /// <summary>
        /// RptLns is read at indexes 1 through 44 and index 0 is never used, so the caller must
        /// pass at least 45 entries. A shorter array raises IndexOutOfRangeException, which the
        /// last catch turns into a CustomErrorException. Output goes only through Rpt_Usg_Str and
        /// Rpt_End_Rpt, and an early stop is signalled through PrintingStopLight.IsRed rather than
        /// a return value.
        /// </summary>
        public static void Rpt06110621(string[] RptLns)
        {
            // Value buffer reused for every detail line: slot k carries the value for the k-th
            // name in the list passed with it, and slot 0 is unused. Slots past the current list
            // keep whatever an earlier line left there.
            string[] StdSbs = new string[11];
            string AllFld;
            string RptFlds;
            string ChkFlds;
            string RptHdr;
            string RecNum;
            int TtlCnt;
            // Dbs_Qry_Fil fills FFld with the main query's comma-separated field list and FFil
            // with the file that Dbs_Fst_Fil and Dbs_Nxt_Fil later read, and that is deleted when
            // no rows come back.
            string DbPth = string.Empty;
            string FFld = string.Empty;
            string FFil = string.Empty;
            // Ntbs is passed by ref to every open and close call, so all the queries in this
            // method share this one counter.
            int Ntbs = 0;
            string RFld;
            int TFld;
            string RtStr;
            string Whrfld;
            int HdrS;
            // HdrT is the running value passed by ref to every Rpt_Usg_Str call; HdrS keeps its
            // starting total so each record restarts from the same value.
            int HdrT = 0;
            int LstFld;
            int HdrF = 0;
            int FilHdl;
            // RptRtn is never reassigned, so every database call receives 0 here.
            int RptRtn = 0;
            decimal EmpNum;
            string strEmpLNme;
            string strEmpFNme;
            string strEmpMi;
            string strJobNme;
            string strJbsKey;
            decimal CstJob;
            decimal CstCde;
            // Key of the current main record, read from DtaFld[2]; every detail query matches
            // recnum against it.
            decimal dJrpLn;


            string strCstCde;
            string strCstJob;

            int PayTyp;
            decimal PayGrp;
            string strpaygrp;

            decimal VndNum;
            string strVndNum;

            decimal ItmCde;
            string strThiFila;

            string strInpTyp;
            decimal AbsNce;
            string strAbsNce;
            decimal RqsNce;
            string strRqsNce;

            decimal MtgTyp;
            string strMtgTyp;

            string strJrpPln;

            try
            {
                //define all fields
                AllFld = GlobalValues.AllFld;
                // The added table.field names cover the detail tables and the lookup tables whose
                // names get printed, so Rpt_Chk_Scr checks them together with the report's own
                // calculated and where fields.
                AllFld = AllFld + ",actrec.jobnme,jobphs.phsnme,employ.fstnme,employ.lstnme,employ.midini";
                AllFld = AllFld + ",fdrpln.empnum,fdrpln.cstcde,fdrpln.paytyp,fdrpln.paygrp,fdrpln.hrspce,fdrpln.usrdf1,fdrpln.absnce,fdrpln.reqtrn,fdrpln.ntetxt,cstcde.cdenme,paygrp.grpnme,empabs.resabs,trntyp.typnme";
                AllFld = AllFld + ",fdrpsb.vndnum,fdrpsb.arvtim,fdrpsb.levtim,fdrpsb.numemp,fdrpsb.dscrpt,fdrpsb.usrdf1,fdrpsb.ntetxt,actpay.vndnme";
                AllFld = AllFld + ",fdrpeq.eqpnum,fdrpeq.dscrpt,fdrpeq.cstcde,fdrpeq.eqpunt,fdrpeq.oprtim,fdrpeq.stdtim,fdrpeq.idltim,fdrpeq.ntetxt,eqpmnt.eqpnme";
                AllFld = AllFld + ",fdrpun.itmnum,fdrpun.itmcde,fdrpun.untdsc,fdrpun.cmptdy,biditm.itmnme";
                AllFld = AllFld + ",fdrpin.inctyp,fdrpin.inctim,fdrpin.ntetxt,inctyp.dscrpt";
                AllFld = AllFld + ",fdrpmt.mettyp,fdrpmt.dscrpt,fdrpmt.usrdf1,fdrpmt.presnt,fdrpmt.ntetxt,mtgtyp.dscrpt";
                AllFld = AllFld + ",fdrpor.ordnum,fdrpor.ordtyp,fdrpor.dscrpt,fdrpor.usrdf1,fdrpor.ntetxt";
                // The text from Rpt_Fld_Clc and Rpt_Whr_Fld is appended to AllFld as is, with no
                // separator added here.
                RptFlds = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                Whrfld = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                AllFld = AllFld + RptFlds + Whrfld;
                // When Rpt_Chk_Scr returns -1 the report stops before any query runs: IsRed is
                // raised and the method returns without throwing.
                if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }



                RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr;
                // Adds one numeric value per header template line. The loop ends only when RptHdr
                // is empty, so it depends on the two Str_Nxt_Str calls consuming RptHdr through
                // the ref parameter. The total becomes HdrS, the base restored for each record.
                while (RptHdr.Length > 0)
                {
                    HdrT = (int)(HdrT + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptHdr, "\t")));
                    MBString.Str_Nxt_Str(2, ref RptHdr, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                }
                HdrS = HdrT;
                // VarDta gets 7 slots so it can be indexed 1 to 6, in the same order as the names
                // in VarLst: 1 PtUsr1, 2 PtUsr2, 3 LnUsr1, 4 SbUsr1, 5 OrUsr1, 6 MtUsr1. A slot
                // whose label row is not returned stays null.
                ZalriRix.ReportManager.GlobalValues.VarDta = new string[7];
                ZalriRix.ReportManager.GlobalValues.VarLst = "PtUsr1[*],PtUsr2[*],LnUsr1[*],SbUsr1[*],OrUsr1[*],MtUsr1[*]";
                // The column order fixes the ColFld indexes used below: 1 tblnam, 2 fldnme, 3
                // flddsc, 4 usrdsc.
                ChkFlds = "fldlib.tblnam,fldlib.fldnme,fldlib.flddsc,fldlib.usrdsc";

                string HdrName = "fldrpt";
                string LblFld01 = "usrdf1";
                string LblFld02 = "usrdf2";
                string JrnFile01 = "fdrpln";
                string JrnFile02 = "fdrpsb";
                string JrnFile03 = "fdrpor";
                string JrnFile04 = "fdrpmt";
                // Picks label rows for usrdf1 and usrdf2 of fldrpt and for usrdf1 of fdrpln,
                // fdrpsb, fdrpor and fdrpmt. Only fldrpt can return two field names, so the switch
                // below checks fldnme for fldrpt alone.
                string WhrFlds = " Where (tblnam = '" + HdrName + " ' And fldnme = '" + LblFld01 + " ') Or (tblnam = '" + HdrName + " ' And fldnme = '" + LblFld02 + " ') Or (tblnam = '" + JrnFile01 + " ' And fldnme = '" + LblFld01 + " ') Or (tblnam = '" + JrnFile02 + " ' And fldnme = '" + LblFld01 + " ') Or (tblnam = '" + JrnFile03 + " ' And fldnme = '" + LblFld01 + " ') Or (tblnam = '" + JrnFile04 + " ' And fldnme = '" + LblFld01 + " ')";

                //build the firstpass rptsql statement
                RFld = "Select " + ChkFlds + " from fldlib " + WhrFlds;
                int[] HdlFld = new int[2];
                string[] ColFld = new string[5];
                string[] ColDsc = new string[2];
                // The loop treats a nonzero return as a row loaded into ColFld; Dbs_Nxt_Qry loads
                // the next row, and a return of 0 ends the loop.
                LstFld = DB.CBFunctions.Dbs_Opn_Qry(RptRtn, ZalriRix.DB.DataFunctions.GetDataPath(), RFld, ColFld, ref ChkFlds, ref Ntbs, ref HdlFld, ref ColDsc, ref HdrF);
                while (LstFld != 0)
                {
                    //load into flag variables...
                    switch (ColFld[1])
                    {
                        case "fldrpt":
                            switch (ColFld[2])
                            {
                                case "usrdf1":
                                    if (ColFld[4] == "")
                                    {
                                        GlobalValues.VarDta[1] = ColFld[3];
                                    }
                                    else
                                    {
                                        GlobalValues.VarDta[1] = ColFld[4];
                                    }
                                    break;
                                case "usrdf2":
                                    if (ColFld[4] == "")
                                    {
                                        GlobalValues.VarDta[2] = ColFld[3];
                                    }
                                    else
                                    {
                                        GlobalValues.VarDta[2] = ColFld[4];
                                    }
                                    break;
                            }
                            break;
                        case "fdrpln":
                            if (ColFld[4] == "")
                            {
                                GlobalValues.VarDta[3] = ColFld[3];
                            }
                            else
                            {
                                GlobalValues.VarDta[3] = ColFld[4];
                            }
                            break;
                        case "fdrpsb":
                            if (ColFld[4] == "")
                            {
                                GlobalValues.VarDta[4] = ColFld[3];
                            }
                            else
                            {
                                GlobalValues.VarDta[4] = ColFld[4];
                            }
                            break;
                        case "fdrpor":
                            if (ColFld[4] == "")
                            {
                                GlobalValues.VarDta[5] = ColFld[3];
                            }
                            else
                            {
                                GlobalValues.VarDta[5] = ColFld[4];
                            }
                            break;
                        case "fdrpmt":
                            if (ColFld[4] == "")
                            {
                                GlobalValues.VarDta[6] = ColFld[3];
                            }
                            else
                            {
                                GlobalValues.VarDta[6] = ColFld[4];
                            }
                            break;
                    }

                    LstFld = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(RptRtn, ColFld, ChkFlds, Ntbs, HdlFld, ColDsc);
                }
                // The label query is closed before the main query opens.
                LstFld = CBFunctions.Dbs_Cls_Qry(ref Ntbs, ColDsc);

                // Runs GlobalValues.RptSql; a LstFld of 0 from this call is treated as no rows
                // found.
                LstFld = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", RptRtn, ZalriRix.DB.DataFunctions.GetDataPath(), ref DbPth, ref ZalriRix.ReportManager.GlobalValues.RptSql, ref FFld, ref FFil);
                // The field count is the comma count plus one, and DtaFld gets one spare slot so
                // the fields sit at indexes 1 to TtlCnt. For example, "a.x,a.y,a.z" has 2 commas,
                // giving TtlCnt 3 and a 4-slot array.
                TtlCnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(FFld, ",") + 1;
                string[] DtaFld = new string[TtlCnt + 1];
                GlobalValues.GlbFld = FFld;
                // With no rows the file is deleted and IsRed is raised before
                // NoRecordsFoundException is thrown. The matching catch rethrows it, so the caller
                // sees this type and not CustomErrorException.
                if (LstFld == 0)
                {
                    ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(FFil);
                    PrintingStopLight.IsRed = true;
                    throw new ZalriRix.ReportManager.NoRecordsFoundException();
                }
                // Reads the first file record into DtaFld and returns the handle that Dbs_Nxt_Fil
                // uses; the loop runs while the read result is nonzero.
                TFld = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(FFil, out FilHdl, DtaFld);
                while (TFld != 0)
                {
                    // Lets pending window messages run before each record, so a change to
                    // PrintingStopLight.IsRed made during the run is seen here. The method then
                    // returns at once, without Rpt_End_Rpt for this record.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed) return;
                    // The header template and the running value are reset for each record, so
                    // every record starts from the same header state.
                    RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    HdrT = HdrS;
                    // The positional reads below assume the main query's column order: 2 the
                    // record key, 3 the job, 4 tmptur, 5 the phase, 6 wthcon, 9 the employee and
                    // 10 usrdf2, as the paired name lists show.
                    dJrpLn = MBString.Str_Num_Val(DtaFld[2]);
                    //build report header codes...
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[1], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);

                    CstJob = MBString.Str_Num_Val(DtaFld[3]);
                    // A job number above zero is shown with its actrec.jobnme, looked up by
                    // recnum. For DtaFld[3] " 42" the slot becomes "42", two spaces and the name;
                    // zero or below leaves it empty.
                    if (CstJob > 0)
                    {
                        strJobNme = DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "actrec", "jobnme", CstJob.ToString(), "recnum");
                        StdSbs[1] = DtaFld[3].Trim() + "  " + strJobNme;
                    }
                    else StdSbs[1] = "";
                    StdSbs[2] = (string)DtaFld[4];
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fldrpt.jobnum,fldrpt.tmptur", RptLns[2], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                    CstJob = MBString.Str_Num_Val(DtaFld[3]);
                    // A phase name needs both a phase code and a job. The jobphs lookup on phsidx
                    // uses the phase code followed by the job number, each space-padded by
                    // Str_Pad_Str to width 10, which gives a 20-character key.
                    if ((DtaFld[5] != "") && (CstJob > 0))
                    {
                        strJbsKey = DtaFld[5];
                        strCstJob = CstJob.ToString();
                        strJrpPln = MBString.Str_Pad_Str(strJbsKey, " ", 10) + MBString.Str_Pad_Str(strCstJob, " ", 10);
                        strJobNme = DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "jobphs", "phsnme", strJrpPln, "phsidx");
                        StdSbs[1] = DtaFld[5].Trim() + "  " + strJobNme;
                    }
                    else StdSbs[1] = "";
                    StdSbs[2] = (string)DtaFld[6];
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fldrpt.phsnum,fldrpt.wthcon", RptLns[3], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                    // RptLns[4], and RptLns[6], [8] and [9] below, are filled from the whole
                    // record using FFld.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[4], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);

                    // Dbs_Get_Fld returns the three requested columns separated by tabs, taken off
                    // in the requested order: first, last, middle. The middle initial sits between
                    // the first and last names only when present, so employee 17 with
                    // "first\tlast\tM" prints as "17  first M last".
                    EmpNum = MBString.Str_Num_Val(DtaFld[9]);
                    if (EmpNum > 0)
                    {
                        strJobNme = DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "employ", "fstnme,lstnme,midini", EmpNum.ToString(), "recnum");
                        strEmpFNme = MBString.Str_Nxt_Str(1, ref strJobNme, "\t");
                        strEmpLNme = MBString.Str_Nxt_Str(1, ref strJobNme, "\t");
                        strEmpMi = MBString.Str_Nxt_Str(1, ref strJobNme, "\t");
                        if (strEmpMi != "")
                            StdSbs[1] = DtaFld[9].Trim() + "  " + strEmpFNme + " " + strEmpMi + " " + strEmpLNme;
                        else
                            StdSbs[1] = DtaFld[9].Trim() + "  " + strEmpFNme + " " + strEmpLNme;
                    }
                    else StdSbs[1] = "";
                    StdSbs[2] = (string)DtaFld[10];
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fldrpt.empnum,fldrpt.usrdf2", RptLns[5], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[6], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                    // RptLns[7] is printed with an empty field list.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[7], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[8], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[9], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);

                    //RptSQL fdrpln
                    ChkFlds = "fdrpln.empnum,fdrpln.cstcde,fdrpln.paytyp,fdrpln.paygrp,fdrpln.hrspce,fdrpln.usrdf1,fdrpln.absnce,fdrpln.reqtrn,fdrpln.ntetxt";
                    // Detail rows match on recnum equal to the record key, written into the SQL as
                    // its decimal text; a key of 125 gives "Where recnum = 125".
                    RFld = "Select " + ChkFlds + " from fdrpln Where recnum = " + dJrpLn.ToString();
                    // 10 slots for the 9 selected columns, read from index 1 in ChkFlds order.
                    string[] ColFldln = new string[10];
                    int[] HdlFldln = new int[11];
                    string[] ColDscln = new string[11];
                    LstFld = DB.CBFunctions.Dbs_Opn_Qry(RptRtn, DataFunctions.GetDataPath(), RFld, ColFldln, ref ChkFlds, ref Ntbs, ref HdlFldln, ref ColDscln, ref HdrF);
                    // The headings RptLns[10] and [11] print only when there is at least one
                    // fdrpln row for this record.
                    if (LstFld != 0)
                    {
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[10], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[11], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                        while (LstFld != 0)
                        {
                            // Employee numbers are formatted the same way as in the record header.
                            EmpNum = MBString.Str_Num_Val(ColFldln[1]);
                            if (EmpNum > 0)
                            {
                                strJobNme = DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "employ", "fstnme,lstnme,midini", EmpNum.ToString(), "recnum");
                                strEmpFNme = MBString.Str_Nxt_Str(1, ref strJobNme, "\t");
                                strEmpLNme = MBString.Str_Nxt_Str(1, ref strJobNme, "\t");
                                strEmpMi = MBString.Str_Nxt_Str(1, ref strJobNme, "\t");
                                if (strEmpMi != "")
                                    StdSbs[1] = ColFldln[1].Trim() + "  " + strEmpFNme + " " + strEmpMi + " " + strEmpLNme;
                                else
                                    StdSbs[1] = ColFldln[1].Trim() + "  " + strEmpFNme + " " + strEmpLNme;
                            }
                            else StdSbs[1] = "";
                            CstCde = MBString.Str_Num_Val(ColFldln[2]);
                            if (CstCde > 0)
                            {
                                strCstCde = DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "cstcde", "cdenme", CstCde.ToString(), "recnum");
                                StdSbs[2] = ColFldln[2].Trim() + "  " + strCstCde;
                            }
                            else StdSbs[2] = "";
                            // Pay type codes 1 to 9 map to fixed labels, written as the code, two
                            // spaces and the text; any other value, 0 included, prints empty.
                            PayTyp = (int)MBString.Str_Num_Val(ColFldln[3]);
                            switch (PayTyp)
                            {
                                case 1: StdSbs[3] = "1  Regular"; break;
                                case 2: StdSbs[3] = "2  Overtime"; break;
                                case 3: StdSbs[3] = "3  Premium"; break;
                                case 4: StdSbs[3] = "4  Sick"; break;
                                case 5: StdSbs[3] = "5  Vacation"; break;
                                case 6: StdSbs[3] = "6  Holiday"; break;
                                case 7: StdSbs[3] = "7  Piece Pay"; break;
                                case 8: StdSbs[3] = "8  Per Diem"; break;
                                case 9: StdSbs[3] = "9  Misc. Pay"; break;
                                default: StdSbs[3] = ""; break;
                            }
                            PayGrp = MBString.Str_Num_Val(ColFldln[4]);
                            if (PayGrp > 0)
                            {
                                strpaygrp = DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "paygrp", "grpnme", PayGrp.ToString(), "recnum");
                                StdSbs[4] = ColFldln[4].Trim() + "  " + strpaygrp;
                            }
                            else StdSbs[4] = "";
                            StdSbs[5] = ColFldln[5];
                            // StdSbs slots 1 to 5 line up with the five names: employee, cost
                            // code, pay type, pay group, and hrspce as read.
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fdrpln*empnum,fdrpln*cstcde,fdrpln*paytyp,fdrpln*paygrp,fdrpln*hrspce", RptLns[12], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);

                            //extra fields on a separate line
                            if ((ColFldln[6] != "") || (ColFldln[7] != "") || (ColFldln[8] != ""))
                            {
                                StdSbs[1] = ColFldln[6];
                                RqsNce = MBString.Str_Num_Val(ColFldln[7]);
                                if (RqsNce > 0)
                                {
                                    strRqsNce = DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "empabs", "resabs", RqsNce.ToString(), "recnum");
                                    StdSbs[2] = ColFldln[7].Trim() + "  " + strRqsNce;
                                }
                                else StdSbs[2] = "";
                                AbsNce = MBString.Str_Num_Val(ColFldln[8]);
                                if (AbsNce > 0)
                                {
                                    strAbsNce = DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "trntyp", "typnme", AbsNce.ToString(), "recnum");
                                    StdSbs[3] = ColFldln[8].Trim() + "  " + strAbsNce;
                                }
                                else StdSbs[3] = "";
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fdrpln*usrdf1,fdrpln*absnce,fdrpln*reqtrn", RptLns[13], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                            }
                            // The note prints on its own line, only when non-empty. It overwrites
                            // StdSbs[1], so it has to come after the row's main line.
                            if (ColFldln[9] != "")
                            {
                                StdSbs[1] = (string)ColFldln[9];
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fdrpln*ntetxt", RptLns[14], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                            }
                            LstFld = DB.CBFunctions.Dbs_Nxt_Qry(RptRtn, ColFldln, ChkFlds, Ntbs, HdlFldln, ColDscln);
                        }
                        LstFld = CBFunctions.Dbs_Cls_Qry(ref Ntbs, ColDscln);
                    }
                    // RptLns[15] closes the fdrpln section whether or not it had rows.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[15], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);

                    // vendor
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[16], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                    ChkFlds = "fdrpsb.vndnum,fdrpsb.arvtim,fdrpsb.levtim,fdrpsb.numemp,fdrpsb.dscrpt,fdrpsb.usrdf1,fdrpsb.ntetxt";
                    RFld = "Select " + ChkFlds + " from fdrpsb Where recnum = " + dJrpLn.ToString();
                    string[] ColFldsb = new string[8];
                    int[] HdlFldsb = new int[11];
                    string[] ColDscsb = new string[11];
                    LstFld = DB.CBFunctions.Dbs_Opn_Qry(RptRtn, DataFunctions.GetDataPath(), RFld, ColFldsb, ref ChkFlds, ref Ntbs, ref HdlFldsb, ref ColDscsb, ref HdrF);
                    if (LstFld != 0)
                    {
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[17], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                        while (LstFld != 0)
                        {

                            // The vendor number is shown with its actpay.vndnme; arvtim, levtim,
                            // numemp, dscrpt and usrdf1 go to StdSbs 2 to 6 as read.
                            VndNum = MBString.Str_Num_Val(ColFldsb[1]);
                            if (VndNum > 0)
                            {
                                strVndNum = DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "actpay", "vndnme", VndNum.ToString(), "recnum");
                                StdSbs[1] = ColFldsb[1].Trim() + "  " + strVndNum;
                            }
                            else StdSbs[1] = "";
                            StdSbs[2] = ColFldsb[2];
                            StdSbs[3] = ColFldsb[3];
                            StdSbs[4] = ColFldsb[4];
                            StdSbs[5] = ColFldsb[5];
                            StdSbs[6] = ColFldsb[6];
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fdrpsb*vndnum,fdrpsb*arvtim,fdrpsb*levtim,fdrpsb*numemp,fdrpsb*dscrpt,fdrpsb*usrdf1", RptLns[18], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                            if (ColFldsb[7] != "")
                            {
                                StdSbs[1] = (string)ColFldsb[7];
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fdrpsb*ntetxt", RptLns[19], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                            }
                            LstFld = DB.CBFunctions.Dbs_Nxt_Qry(RptRtn, ColFldsb, ChkFlds, Ntbs, HdlFldsb, ColDscsb);
                        }
                        LstFld = CBFunctions.Dbs_Cls_Qry(ref Ntbs, ColDscsb);
                    }
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[20], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);

                    // equipment
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[21], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                    ChkFlds = "fdrpeq.eqpnum,fdrpeq.dscrpt,fdrpeq.cstcde,fdrpeq.eqpunt,fdrpeq.oprtim,fdrpeq.stdtim,fdrpeq.idltim,fdrpeq.ntetxt";
                    RFld = "Select " + ChkFlds + " from fdrpeq Where recnum = " + dJrpLn.ToString();
                    string[] ColFldeq = new string[9];
                    int[] HdlFldeq = new int[11];
                    string[] ColDsceq = new string[11];
                    LstFld = DB.CBFunctions.Dbs_Opn_Qry(RptRtn, DataFunctions.GetDataPath(), RFld, ColFldeq, ref ChkFlds, ref Ntbs, ref HdlFldeq, ref ColDsceq, ref HdrF);
                    if (LstFld != 0)
                    {
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[22], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                        while (LstFld != 0)
                        {
                            // Both the equipment number and the cost code are shown with looked-up
                            // names, eqpmnt.eqpnme and cstcde.cdenme; strCstCde holds each name in
                            // turn.
                            decimal EqpNum = MBString.Str_Num_Val(ColFldeq[1]);
                            if (EqpNum > 0)
                            {
                                strCstCde = DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", EqpNum.ToString(), "recnum");
                                StdSbs[1] = ColFldeq[1].Trim() + "  " + strCstCde;
                            }
                            else StdSbs[1] = "";
                            StdSbs[2] = ColFldeq[2];
                            CstCde = MBString.Str_Num_Val(ColFldeq[3]);
                            if (CstCde > 0)
                            {
                                strCstCde = DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "cstcde", "cdenme", CstCde.ToString(), "recnum");
                                StdSbs[3] = ColFldeq[3].Trim() + "  " + strCstCde;
                            }
                            else StdSbs[3] = "";

                            StdSbs[4] = ColFldeq[4];
                            StdSbs[5] = ColFldeq[5];
                            StdSbs[6] = ColFldeq[6];
                            StdSbs[7] = ColFldeq[7];

                            // The last three names differ from the selected columns: StdSbs 5 to 7
                            // carry oprtim, stdtim and idltim, in that order.
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fdrpeq*eqpnum,fdrpeq*dscrpt,fdrpeq*cstcde,fdrpeq*eqpunt,fdr*oprhrs,fdr*stbhrs,fdr*idlhrs", RptLns[23], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);

                            if (ColFldeq[8] != "")
                            {
                                StdSbs[1] = ColFldeq[8];
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fdrpeq*ntetxt", RptLns[24], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                            }
                            LstFld = DB.CBFunctions.Dbs_Nxt_Qry(RptRtn, ColFldeq, ChkFlds, Ntbs, HdlFldeq, ColDsceq);
                        }
                        LstFld = CBFunctions.Dbs_Cls_Qry(ref Ntbs, ColDsceq);
                    }
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[25], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[26], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                    ChkFlds = "fdrpun.itmnum,fdrpun.itmcde,fdrpun.untdsc,fdrpun.cmptdy";
                    RFld = "Select " + ChkFlds + " from fdrpun Where recnum = " + dJrpLn.ToString();
                    string[] ColFldun = new string[5];
                    int[] HdlFldun = new int[11];
                    string[] ColDscun = new string[11];
                    LstFld = DB.CBFunctions.Dbs_Opn_Qry(RptRtn, DataFunctions.GetDataPath(), RFld, ColFldun, ref ChkFlds, ref Ntbs, ref HdlFldun, ref ColDscun, ref HdrF);
                    if (LstFld != 0)
                    {
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[27], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                        while (LstFld != 0)
                        {
                            // The biditm lookup on itmidx uses itmnum followed by CstJob, each
                            // space-padded to width 10. CstJob still holds DtaFld[3] from this
                            // record, set earlier in the iteration, so this section must stay
                            // after that assignment.
                            ItmCde = MBString.Str_Num_Val(ColFldun[1]);
                            if (ItmCde > 0)
                            {
                                RecNum = ColFldun[1];
                                RtStr = CstJob.ToString();
                                strThiFila = MBString.Str_Pad_Str(RecNum, " ", 10) + MBString.Str_Pad_Str(RtStr, " ", 10);
                                strJbsKey = DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "biditm", "itmnme", strThiFila, "itmidx");
                                StdSbs[1] = ColFldun[1].Trim() + "  " + strJbsKey;
                            }
                            else StdSbs[1] = "";
                            StdSbs[2] = ColFldun[2];
                            StdSbs[3] = ColFldun[3];
                            StdSbs[4] = ColFldun[4];
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fdrpun*itmnum,fdrpun*itmcde,fdrpun*untdsc,fdrpun*cmptdy", RptLns[28], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                            LstFld = DB.CBFunctions.Dbs_Nxt_Qry(RptRtn, ColFldun, ChkFlds, Ntbs, HdlFldun, ColDscun);
                        }
                        LstFld = CBFunctions.Dbs_Cls_Qry(ref Ntbs, ColDscun);
                    }

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[29], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[30], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);

                    ChkFlds = "fdrpin.inctyp,fdrpin.inctim,fdrpin.ntetxt";
                    RFld = "Select " + ChkFlds + " from fdrpin Where recnum = " + dJrpLn.ToString();
                    string[] ColFldin = new string[4];
                    int[] HdlFldin = new int[11];
                    string[] ColDscin = new string[11];
                    LstFld = DB.CBFunctions.Dbs_Opn_Qry(RptRtn, DataFunctions.GetDataPath(), RFld, ColFldin, ref ChkFlds, ref Ntbs, ref HdlFldin, ref ColDscin, ref HdrF);
                    if (LstFld != 0)
                    {
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[31], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                        while (LstFld != 0)
                        {
                            // The incident type is shown with its inctyp.dscrpt. The time goes out
                            // as read, and the note goes on a separate line when present.
                            decimal InpTyp = MBString.Str_Num_Val(ColFldin[1]);
                            if (InpTyp > 0)
                            {
                                strInpTyp = DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "inctyp", "dscrpt", InpTyp.ToString(), "recnum");
                                StdSbs[1] = ColFldin[1].Trim() + "  " + strInpTyp;
                            }
                            else StdSbs[1] = "";
                            // Incident Time
                            StdSbs[2] = ColFldin[2];
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fdrpin*inctyp,fdrpin*inctim", RptLns[32], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                            if (ColFldin[3] != "")
                            {
                                StdSbs[1] = (string)ColFldin[3];
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fdrpin*ntetxt", RptLns[33], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                            }
                            LstFld = DB.CBFunctions.Dbs_Nxt_Qry(RptRtn, ColFldin, ChkFlds, Ntbs, HdlFldin, ColDscin);
                        }
                        LstFld = CBFunctions.Dbs_Cls_Qry(ref Ntbs, ColDscin);
                    }

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[34], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[35], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                    // The column order here differs from the printed names: ColFldmt 1 mettyp, 2
                    // dscrpt, 3 presnt, 4 ntetxt, 5 usrdf1. So the main line takes slots 1, 2 and
                    // 5, while presnt and ntetxt each get their own line only when non-empty.
                    ChkFlds = "fdrpmt.mettyp,fdrpmt.dscrpt,fdrpmt.presnt,fdrpmt.ntetxt,fdrpmt.usrdf1";
                    RFld = "Select " + ChkFlds + " from fdrpmt Where recnum = " + dJrpLn.ToString();
                    string[] ColFldmt = new string[6];
                    int[] HdlFldmt = new int[11];
                    string[] ColDscmt = new string[11];
                    LstFld = DB.CBFunctions.Dbs_Opn_Qry(RptRtn, DataFunctions.GetDataPath(), RFld, ColFldmt, ref ChkFlds, ref Ntbs, ref HdlFldmt, ref ColDscmt, ref HdrF);
                    if (LstFld != 0)
                    {
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[36], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                        while (LstFld != 0)
                        {
                            MtgTyp = MBString.Str_Num_Val(ColFldmt[1]);
                            if (MtgTyp > 0)
                            {
                                strMtgTyp = DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "mtgtyp", "dscrpt", MtgTyp.ToString(), "recnum");
                                StdSbs[1] = ColFldmt[1].Trim() + "  " + strMtgTyp;
                            }
                            else StdSbs[1] = "";
                            StdSbs[2] = ColFldmt[2];
                            StdSbs[3] = ColFldmt[5];
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fdrpmt*mtgtyp,fdrpmt*dscrpt,fdrpmt*usrdf1", RptLns[37], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                            if (ColFldmt[3] != "")
                            {
                                StdSbs[1] = (string)ColFldmt[3];
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fdrpmt*presnt", RptLns[38], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                            }
                            if (ColFldmt[4] != "")
                            {
                                StdSbs[1] = (string)ColFldmt[4];
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fdrpmt*ntetxt", RptLns[39], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                            }
                            LstFld = DB.CBFunctions.Dbs_Nxt_Qry(RptRtn, ColFldmt, ChkFlds, Ntbs, HdlFldmt, ColDscmt);
                        }
                        LstFld = CBFunctions.Dbs_Cls_Qry(ref Ntbs, ColDscmt);
                    }
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[40], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[41], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                    ChkFlds = "fdrpor.ordnum,fdrpor.ordtyp,fdrpor.dscrpt,fdrpor.usrdf1,fdrpor.ntetxt";
                    RFld = "Select " + ChkFlds + " from fdrpor Where recnum = " + dJrpLn.ToString();
                    string[] ColFldor = new string[6];
                    int[] HdlFldor = new int[11];
                    string[] ColDscor = new string[11];
                    LstFld = DB.CBFunctions.Dbs_Opn_Qry(RptRtn, DataFunctions.GetDataPath(), RFld, ColFldor, ref ChkFlds, ref Ntbs, ref HdlFldor, ref ColDscor, ref HdrF);
                    if (LstFld != 0)
                    {
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(FFld, RptLns[42], DtaFld, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                        while (LstFld != 0)
                        {
                            // Order columns are printed as read, with no lookups.
                            StdSbs[1] = ColFldor[1];
                            StdSbs[2] = ColFldor[2];
                            StdSbs[3] = ColFldor[3];
                            StdSbs[4] = ColFldor[4];
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fdrpor*ordnum,fdrpor*ordtyp,fdrpor*dscrpt,fdrpor*usrdf1", RptLns[43], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                            if (ColFldor[5] != "")
                            {
                                StdSbs[1] = (string)ColFldor[5];
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("fdrpor*ntetxt", RptLns[44], StdSbs, ref RptHdr, ref HdrT, ref GlobalValues.RptHdr);
                            }
                            LstFld = DB.CBFunctions.Dbs_Nxt_Qry(RptRtn, ColFldor, ChkFlds, Ntbs, HdlFldor, ColDscor);
                        }
                        LstFld = CBFunctions.Dbs_Cls_Qry(ref Ntbs, ColDscor);
                    }
                    // Ends this record's output. Dbs_Nxt_Fil then overwrites the same DtaFld array
                    // with the next record, and a return of 0 ends the loop.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref RptHdr);
                    TFld = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(FFil, FilHdl, ref DtaFld);
                }
            }
            catch (ZalriRix.ReportManager.CustomErrorException ex)
            { throw ex; }
            catch (ZalriRix.ReportManager.NoRecordsFoundException ex)
            { throw ex; }
            catch (Exception ex)
            {
                // Any other exception, such as an index past the end of RptLns or DtaFld, is
                // wrapped in CustomErrorException with the method name and the original message;
                // the two report exceptions above pass through with their own type.
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt06110621. " + ex.Message);
            }
        }//END_Rpt06110621
    }
}
