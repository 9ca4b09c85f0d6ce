using ZalriRix.PathUtilities;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;
using System;

namespace ZalriRix.Reporting{
    public partial class ProjectManagementReports{
        /// <summary>
        /// RptLns holds line templates at indices 1 to 13, and index 0 is never read. The method
        /// returns early, without an exception, when the field check fails or IsRed is found set
        /// between records.
        /// </summary>
        public static void Rpt06110622(string[] RptLns){
            string[] StrAry = new string[11];
            string StrFld = "";
            string StrClc = "";
            string StrWhr = "";
            string StrHdr = "";
            string StrRem = "";
            int IntWth = 0;
            int SndPgm = 0;
            string StrTmp = "";
            string StrFldLst = "";
            string StrFil = "";
            int RecCnt = 0;
            int FldCnt = 0;
            int FilHdl = 0;
            int FilSts = 0;
            int HdrWth = 0;
            string StrQryFld = "";
            string StrTbl1 = "";
            string StrFld1 = "";
            string StrFld2 = "";
            string StrTbl2 = "";
            string StrLibWhr = "";
            string StrSql = "";
            int QryHdl = 0;
            int QryCnt = 0;
            int QrySts = 0;
            decimal RptNum = 0;
            decimal JobNum = 0;
            string StrJob = "";
            string StrKey = "";
            string StrPhs = "";
            decimal EmpNum = 0;
            string StrEmp = "";
            string StrFnm = "";
            string StrLnm = "";
            string StrIni = "";
            decimal MtgTyp = 0;
            string StrMtg = "";
            string[] FldDta;
            try{
                StrFld = GlobalValues.AllFld;
                // Adds the joined name columns and the fdrpmt meeting columns to the global field
                // list.
                StrFld = StrFld + ",actrec.jobnme,jobphs.phsnme,employ.fstnme,employ.lstnme,employ.midini";
                StrFld = StrFld + ",fdrpmt.mettyp,fdrpmt.dscrpt,fdrpmt.usrdf1,fdrpmt.presnt,fdrpmt.ntetxt,mtgtyp.dscrpt";
                StrClc = StandardReports.Rpt_Fld_Clc();

                StrWhr = StandardReports.Rpt_Whr_Fld();
                // Calculated and where fields go last, after the joined columns.
                StrFld = StrFld + StrClc + StrWhr;
                // A result of -1 stops the report by setting IsRed and returning, so no query is
                // run.
                if (StandardReports.Rpt_Chk_Scr(ref StrFld) == -1){
                    PrintingStopLight.IsRed = true;
                    return;
                }
                StrHdr = GlobalValues.RptHdr;
                StrRem = GlobalValues.RptHdr;
                // Each pass adds the number read by Str_Nxt_Str(3, ..., tab) to IntWth and then
                // moves past the next CrtLnf. The loop ends when the remaining header text is
                // empty. For example, values 40 and 35 give a HdrWth of 75.
                while (StrRem.Length > 0){
                    IntWth = (int) ( (decimal) IntWth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref StrRem, "\t")));
                    MBString.Str_Nxt_Str(2, ref StrRem, GlobalValues.CrtLnf);
                }
                HdrWth = IntWth;
                // Slots 1 to 3 receive the labels for the three names in VarLst. Slot 0 and slots
                // 4 to 6 are left unset here.
                GlobalValues.VarDta = new string[6 + 1];
                GlobalValues.VarLst = "PtUsr1[*],PtUsr2[*],MtUsr1[*]";
                StrQryFld = "fldlib.tblnam,fldlib.fldnme,fldlib.flddsc,fldlib.usrdsc";
                StrTbl1 = "fldrpt";
                StrFld1 = "usrdf1";
                StrFld2 = "usrdf2";
                StrTbl2 = "fdrpmt";
                StrLibWhr = " Where (tblnam = '" + StrTbl1 + " ' And fldnme = '" + StrFld1 + " ') Or (tblnam = '" + StrTbl1 + " ' And fldnme = '" + StrFld2 + " ') Or (tblnam = '" + StrTbl2 + " ' And fldnme = '" + StrFld1 + " ')";
                StrSql = "Select " + StrQryFld + " from fldlib " + StrLibWhr;
                int[] IntAry = new int[2];
                string[] QryDta = new string[4 + 1];
                string[] CtlLst = new string[1 + 1];
                // A nonzero status means a row was loaded into QryDta. QryDta slots 1 to 4 follow
                // the order of StrQryFld: tblnam, fldnme, flddsc, usrdsc.
                QrySts = CBFunctions.Dbs_Opn_Qry(SndPgm, DataFunctions.GetDataPath(), StrSql, QryDta, ref StrQryFld, ref QryHdl, ref IntAry, ref CtlLst, ref QryCnt);
                while (QrySts != 0){                   
                    // fldrpt.usrdf1 goes to slot 1, fldrpt.usrdf2 to slot 2 and fdrpmt.usrdf1 to
                    // slot 3. For each, usrdsc is used when it is non-empty and flddsc otherwise.
                    if (QryDta[1] == StrTbl1){
                        if (QryDta[2] == StrFld1){
                            if (QryDta[4] == ""){
                                GlobalValues.VarDta[1] = QryDta[3];
                            }else{
                                GlobalValues.VarDta[1] = QryDta[4];
                            }
                        }else if (QryDta[2] == StrFld2){
                            if (QryDta[4] == ""){
                                GlobalValues.VarDta[2] = QryDta[3];
                            }else{
                                GlobalValues.VarDta[2] = QryDta[4];
                            }
                        }
                    }else if (QryDta[1] == StrTbl2){
                        if (QryDta[4] == ""){
                            GlobalValues.VarDta[3] = QryDta[3];
                        }else{
                            GlobalValues.VarDta[3] = QryDta[4];
                        }
                    }
                    QrySts = CBFunctions.Dbs_Nxt_Qry(SndPgm, QryDta, StrQryFld, QryHdl, IntAry, CtlLst);
                }
                QrySts = CBFunctions.Dbs_Cls_Qry(ref QryHdl, CtlLst);
                // Runs GlobalValues.RptSql into file StrFil, returning the record count and the
                // comma-separated field list.
                RecCnt = CBFunctions.Dbs_Qry_Fil("T", SndPgm, DataFunctions.GetDataPath(), ref StrTmp, ref GlobalValues.RptSql, ref StrFldLst, ref StrFil);
                // The field count is the comma count plus one, so "a,b,c" gives 3. FldDta gets one
                // extra slot because the data starts at index 1.
                FldCnt = MBString.Str_Ins_Cnt(StrFldLst, ",") + 1;
                FldDta = new string[FldCnt + 1];
                GlobalValues.GlbFld = StrFldLst;
                // With no records, the temporary file is deleted and IsRed is set before the
                // exception is thrown. The exception passes out unchanged through its own catch
                // clause.
                if (RecCnt == 0){
                    MBFile.Fil_Kil_Fle(StrFil);
                    PrintingStopLight.IsRed = true;
                    throw new ZalriRix.ReportManager.NoRecordsFoundException();
                }
                FilSts = DataFunctions.Dbs_Fst_Fil(StrFil, out FilHdl, FldDta);
                while (FilSts != 0){
                    // Lets the UI process pending events so that IsRed can be set during the run,
                    // and the next check ends the loop.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed){
                        return;
                    }
                    // The header text and width are reset per record, since the output calls below
                    // update them by reference.
                    StrHdr = GlobalValues.RptHdr;
                    IntWth = HdrWth;
                    // Kept for the fdrpmt query, which selects meeting rows whose recnum equals
                    // this value.
                    RptNum = MBString.Str_Num_Val(FldDta[2]);
                    ReportUtilities.Rpt_Usg_Str(StrFldLst, RptLns[1], FldDta, ref StrHdr, ref IntWth, ref GlobalValues.RptHdr);
                    JobNum = MBString.Str_Num_Val(FldDta[3]);
                    if (JobNum > 0){
                        StrJob = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", JobNum.ToString(), "recnum");
                        // For example, a FldDta[3] of " 1205" prints as "1205  " followed by the
                        // job name found by recnum in actrec.
                        StrAry[1] = FldDta[3].Trim() + "  " + StrJob;
                    }else{
                        StrAry[1] = "";
                    }
                    StrAry[2] = FldDta[4];
                    ReportUtilities.Rpt_Usg_Str("fldrpt.jobnum,fldrpt.tmptur", RptLns[2], StrAry, ref StrHdr, ref IntWth, ref GlobalValues.RptHdr);
                    JobNum = MBString.Str_Num_Val(FldDta[3]);
                    if (FldDta[5] != "" && JobNum > 0){
                        // The jobphs key joins the phase and the job number, each padded to ten
                        // characters with spaces, and is looked up through phsidx. Both parts must
                        // be present, or the phase slot is left blank.
                        StrKey = MBString.Str_Pad_Str(FldDta[5], " ", 10) + MBString.Str_Pad_Str(JobNum.ToString(), " ", 10);
                        StrPhs = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "jobphs", "phsnme", StrKey, "phsidx");
                        StrAry[1] = FldDta[5].Trim() + "  " + StrPhs;
                    }else{
                        StrAry[1] = "";
                    }
                    StrAry[2] = FldDta[6];
                    ReportUtilities.Rpt_Usg_Str("fldrpt.phsnum,fldrpt.wthcon", RptLns[3], StrAry, ref StrHdr, ref IntWth, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(StrFldLst, RptLns[4], FldDta, ref StrHdr, ref IntWth, ref GlobalValues.RptHdr);
                    EmpNum = MBString.Str_Num_Val(FldDta[9]);
                    if (EmpNum > 0){
                        // Returns first name, last name and middle initial separated by tabs. The
                        // three Str_Nxt_Str calls take them in that order.
                        StrEmp = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,lstnme,midini", EmpNum.ToString(), "recnum");
                        StrFnm = MBString.Str_Nxt_Str(1, ref StrEmp, "\t");
                        StrLnm = MBString.Str_Nxt_Str(1, ref StrEmp, "\t");
                        StrIni = MBString.Str_Nxt_Str(1, ref StrEmp, "\t");
                        // The middle initial is placed between the first and last names only when
                        // it is non-empty.
                        if (StrIni != ""){
                            StrAry[1] = FldDta[9].Trim() + "  " + StrFnm + " " + StrIni + " " + StrLnm;
                        }else{
                            StrAry[1] = FldDta[9].Trim() + "  " + StrFnm + " " + StrLnm;
                        }
                    }else{
                        StrAry[1] = "";
                    }
                    StrAry[2] = FldDta[10];
                    ReportUtilities.Rpt_Usg_Str("fldrpt.empnum,fldrpt.usrdf2", RptLns[5], StrAry, ref StrHdr, ref IntWth, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(StrFldLst, RptLns[6], FldDta, ref StrHdr, ref IntWth, ref GlobalValues.RptHdr);
                    // Passed an empty field list, unlike the lines around it.
                    ReportUtilities.Rpt_Usg_Str("", RptLns[7], FldDta, ref StrHdr, ref IntWth, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(StrFldLst, RptLns[8], FldDta, ref StrHdr, ref IntWth, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(StrFldLst, RptLns[9], FldDta, ref StrHdr, ref IntWth, ref GlobalValues.RptHdr);
                    StrQryFld = "fdrpmt.mettyp,fdrpmt.dscrpt,fdrpmt.presnt,fdrpmt.ntetxt,fdrpmt.usrdf1";
                    StrSql = "Select " + StrQryFld + " from fdrpmt Where recnum = " + RptNum.ToString();
                    // New buffers for each record. MtgDta slots 1 to 5 follow the order of
                    // StrQryFld: mettyp, dscrpt, presnt, ntetxt, usrdf1.
                    var MtgDta = new string[5 + 1];
                    var MtgAry = new int[10 + 1];
                    var MtgCtl = new string[10 + 1];
                    QrySts = CBFunctions.Dbs_Opn_Qry(SndPgm, DataFunctions.GetDataPath(), StrSql, MtgDta, ref StrQryFld, ref QryHdl, ref MtgAry, ref MtgCtl, ref QryCnt);
                    if (QrySts != 0){
                        // The meeting heading line is printed once, and only when at least one
                        // fdrpmt row matched.
                        ReportUtilities.Rpt_Usg_Str(StrFldLst, RptLns[10], FldDta, ref StrHdr, ref IntWth, ref GlobalValues.RptHdr);
                        while (QrySts != 0){
                            MtgTyp = MBString.Str_Num_Val(MtgDta[1]);
                            if (MtgTyp > 0){
                                // A meeting type of zero or less leaves the type slot blank
                                // instead of looking it up.
                                StrMtg = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "mtgtyp", "dscrpt", MtgTyp.ToString(), "recnum");
                                StrAry[1] = MtgDta[1].Trim() + "  " + StrMtg;
                            }else{
                                StrAry[1] = "";
                            }
                            StrAry[2] = MtgDta[2];
                            // Slot 3 takes usrdf1, which is the fifth query column.
                            StrAry[3] = MtgDta[5];
                            ReportUtilities.Rpt_Usg_Str("fdrpmt*mtgtyp,fdrpmt*dscrpt,fdrpmt*usrdf1", RptLns[11], StrAry, ref StrHdr, ref IntWth, ref GlobalValues.RptHdr);
                            // The presenter line and the note line are each skipped when their
                            // value is empty.
                            if (MtgDta[3] != ""){
                                StrAry[1] = MtgDta[3];
                                ReportUtilities.Rpt_Usg_Str("fdrpmt*presnt", RptLns[12], StrAry, ref StrHdr, ref IntWth, ref GlobalValues.RptHdr);
                            }
                            if (MtgDta[4] != ""){
                                StrAry[1] = MtgDta[4];
                                ReportUtilities.Rpt_Usg_Str("fdrpmt*ntetxt", RptLns[13], StrAry, ref StrHdr, ref IntWth, ref GlobalValues.RptHdr);
                            }
                            QrySts = CBFunctions.Dbs_Nxt_Qry(SndPgm, MtgDta, StrQryFld, QryHdl, MtgAry, MtgCtl);
                        }
                    }
                    // The meeting query is closed after each record, whether or not it returned
                    // rows, before the record's block is ended.
                    QrySts = CBFunctions.Dbs_Cls_Qry(ref QryHdl, MtgCtl);
                    ReportUtilities.Rpt_End_Rpt(ref StrHdr);
                    // A status of zero ends the record loop.
                    FilSts = DataFunctions.Dbs_Nxt_Fil(StrFil, FilHdl, ref FldDta);
                }
            }catch (CustomErrorException ce) {
                // Custom errors and the no-records exception are rethrown as they are. Any other
                // exception is wrapped with the method name added to its message.
                throw ce;
            } catch (NoRecordsFoundException nfe){
                throw nfe;
            }catch (Exception ex) {
                throw new CustomErrorException("Error in Rpt06110622. " + ex.Message);
            }
        }
        public static void Rpt06070421(string[] RptLns){
            // Passes null as the second argument to the two-parameter overload.
            Rpt06070421(RptLns, null);
        }
    }
}
