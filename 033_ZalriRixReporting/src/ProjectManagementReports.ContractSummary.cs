/*
 * Prints a summary for each contract found by the saved report query, skipping contracts with
 * subcon.status 2. For each contract row it prints a heading, the change lines with chgsts 1 and,
 * if chosen, the change lines with chgsts 2 to 4. It then prints the acpinv invoices whose ctcnum
 * matches the contract, and a totals block. Running amounts are kept in decimals, and each printed
 * total line's GUID is wrapped in CHR167 markers so that later total lines can carry formulas
 * referring to it. szAcrHdr and iLns are passed by ref through every ReportUtilities call, and
 * RptCk1, RptCk2 and RptCk3 choose vendor grouping, the open-change section, and whether each
 * contract ends its own report.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using eRowType = ZalriRix.ReportManager.PageObject.eRowType;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// This method reads RptLns directly at indexes 1 through 25. drillDownController is stored
        /// in the static mDrillDownController field before any work starts, so every drill-down
        /// call below can use it.
        /// </summary>
        public static void Rpt06070421(string[] RptLns, Controller drillDownController)
        {
            int iAcrFldCnt;
            int iNblFldCnt;
            int iLns;
            int iRowCountA = 0;
            int iStartChgRow;
            // szCurLin is a scratch row filled at slots 1 to 6 before the Rpt_Usg_Str calls that
            // take it. It lives across loop iterations, so a slot that isn't rewritten keeps its
            // earlier value.
            string[] szCurLin = new string[11]; //"Curlin" 0-10
            string[] szInvFldOrg;
            string[] szAprFldOrg;
            string szNblMod;
            string szNblFld;
            string szFldOff;
            string szNblVal;
            string szAppTmp;
            string szInvTmp;
            string szOrgTmp;
            string szOrgSeq;
            string szAcrSel;
            string szAcrHdr;//"szAcrHdr"
            string szCtcJob;
            string szCtcVen;
            string szVndNme;
            string szConBal;
            string szCtcNum;
            string szApTmpGUID;
            string szAprTtl;
            string szInvGUID;
            decimal dRecNum;
            decimal dLastVen;
            // dPrvVen starts at 0. Under RptCk1 the first contract therefore prints a vendor
            // heading, unless its vendor number is also 0.
            decimal dPrvVen = 0;
            decimal dChrLag = 0;
            decimal dAprTtl;
            decimal dInvTtl;
            decimal dInvTlB;
            decimal dInvTlC;
            // dOpnTtl is reset and summed only inside the first RptCk2 block, and it is read only
            // there and in the matching RptCk2 block further down.
            decimal dOpnTtl = 0;
            mDrillDownController = drillDownController;
            // szHolSel keeps the original selection text so it can be put back after RepSel is
            // rewritten for this report.
            string szHolSel = GlobalValues.RepSel;
            try
            {
                // The using block disposes the connection on every exit, including the early
                // returns and the exceptions.
                using (Connection SQLConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // szAcrHdr is the working header buffer passed by ref to every print call.
                    // szOrgSeq is a second copy that is used up only to count header lines.
                    szAcrHdr = GlobalValues.RptHdr;
                    szOrgSeq = GlobalValues.RptHdr;
                    iLns = 0;
                    // The loop ends only because Str_Nxt_Str shortens szOrgSeq through its ref
                    // argument. Each pass adds the numeric value of a tab-delimited piece to iLns,
                    // then takes text up to the next CrtLnf.
                    while (szOrgSeq.Length != 0)
                    {
                        iLns = (int)(iLns + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref szOrgSeq, "\t")));
                        szNblVal = MBString.Str_Nxt_Str(2, ref szOrgSeq, GlobalValues.CrtLnf);
                    }
                    // iStartChgRow keeps that count so iLns can be set back to it when RptCk3 == 1
                    // starts a fresh report for each contract.
                    iStartChgRow = iLns;
                    // Changes the shared selection caption so the contract-number expression reads
                    // Contract#, then tags the caption as the short form.
                    if (GlobalValues.RepSel.IndexOf("Ucase$(subcon.ctcnum)") > -1)
                    {
                        GlobalValues.RepSel = GlobalValues.RepSel.Replace("Ucase$(subcon.ctcnum)", "Contract#");
                    }
                    GlobalValues.RepSel += ", Short Form";
                    szAcrSel = GlobalValues.RptSql;

                    // ToUpper makes the test case-insensitive, so an existing WHERE clause is
                    // extended with And. Example: "Select ... From subcon" becomes "Select ...
                    // From subcon Where subcon.status <> 2 Order By subcon.recnum". Order By is
                    // added after the filter so that it ends the statement.
                    if (szAcrSel.ToUpper().IndexOf("WHERE") >= 0)
                    {
                        szAcrSel += " And subcon.status <> 2";
                    }
                    else
                    {
                        szAcrSel += " Where subcon.status <> 2";
                    }

                    szAcrSel += " Order By subcon.recnum";
                    // szNblFld lists the contract, change-line, name and invoice columns, plus the
                    // results of Rpt_Fld_Clc and Rpt_Whr_Fld. It is passed by ref to Rpt_Chk_Scr,
                    // and a -1 result turns the stop light red and returns before the main query
                    // runs.
                    szNblFld = GlobalValues.AllFld;
                    szNblFld = szNblFld + ",sbcgln.recnum,sbcgln.chgnum,sbcgln.chgdte,sbcgln.dscrpt,sbcgln.bdgprc,sbcgln.vndctc,sbcgln.chgsts";
                    szNblFld = szNblFld + ",actrec.jobnme,actpay.vndnme";
                    szNblFld = szNblFld + ",acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.invttl,acpinv.amtpad,acpinv.dsctkn,acpinv.ctcnum,acpinv.status,acpinv.invtyp";
                    szNblMod = StandardReports.Rpt_Fld_Clc();
                    szFldOff = StandardReports.Rpt_Whr_Fld();
                    szNblFld = szNblFld + szNblMod + szFldOff;
                    if (StandardReports.Rpt_Chk_Scr(ref szNblFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    // ReadData returns the contract rows and, through szAppTmp, a field list.
                    // iNblFldCnt counts that list's entries as commas plus one, so "a,b,c" gives
                    // 3.
                    RowData myRows = MiddleMan_Extensions.ReadData(SQLConnection, szAcrSel, false, out szAppTmp, false, false);
                    List<string> myFields = myRows.GetFieldData();
                    iAcrFldCnt = myFields.Count;
                    iNblFldCnt = MBString.Str_Ins_Cnt(szAppTmp, ",") + 1;
                    string[] szNblVar = new string[iNblFldCnt + 1];

                    // iAcrFldCnt is the number of rows returned. With none,
                    // NoRecordsFoundException is thrown, and its own catch below logs it and
                    // rethrows it unchanged.
                    if (iAcrFldCnt == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    string[] szRpcLin = new string[2];
                    // Each entry becomes an array read by index. [1] is the contract number, [2]
                    // the contract amount, [3] and [4] the record numbers for the actrec job-name
                    // and actpay vendor-name lookups, [5] the value in the vnddsc column, and [6]
                    // the value matched against sbcgln.vndctc.
                    foreach (string szRow in myFields)
                    {
                        szNblVar = MBString.ConvertToStringArray(szRow);

                        // DoEvents lets the UI handle input during the long loop. A cancel that
                        // sets PrintingStopLight.IsRed is seen here and ends the method without
                        // Rpt_End_Rpt.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        // szCtcVen is later compared with Ucase$(acpinv.ctcnum) in the invoice
                        // query, so here it is upper-cased and padded to 20 characters.
                        szCtcVen = MBString.Str_Pad_Wrd(szNblVar[1], 20).ToUpper();
                        szCurLin[1] = szCtcVen;
                        dRecNum = MBString.Str_Num_Val(szNblVar[3]);
                        dLastVen = MBString.Str_Num_Val(szNblVar[4]);
                        dChrLag = MBString.Str_Num_Val(szNblVar[6]);
                        szCtcJob = MiddleMan.GetField(SQLConnection, "actrec", "jobnme", dRecNum.ToString(), "recnum");
                        szVndNme = MiddleMan.GetField(SQLConnection, "actpay", "vndnme", dLastVen.ToString(), "recnum");
                        szCurLin[2] = dRecNum.ToString().Trim() + " - " + szCtcJob;
                        dAprTtl = MBString.Str_Num_Val(szNblVar[2]);
                        String szGUID = string.Empty;
                        // RptCk1 == 1 puts a vendor heading above a contract whenever its vendor
                        // number differs from the previous row's. Rows come in subcon.recnum
                        // order.
                        if (GlobalValues.RptCk1 == 1)
                        {
                            if (dPrvVen != dLastVen)
                            {
                                szCtcNum = MiddleMan.GetField(SQLConnection, "actpay", "vndnme", dLastVen.ToString(), "recnum");
                                szRpcLin[1] = dLastVen.ToString().Trim() + " - " + szCtcNum;
                                // Rpt_Wid_Orp gets the RptLns indexes that this block prints,
                                // before those lines go out.
                                ReportUtilities.Rpt_Wid_Orp(SQLConnection, "1,3,3,4,5,6", RptLns, GlobalValues.RptHdr, ref szAcrHdr, ref iLns);
                                ReportUtilities.Rpt_Usg_Str(SQLConnection, "subcon*vndnme", RptLns[1], szRpcLin, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                                szConBal = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, szAcrHdr, ref iRowCountA);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], szConBal, mDrillDownController, ref iRowCountA, "actpay.recnum", "subcon*vndnme", "", "", false);
                                ReportUtilities.Rpt_Usg_Str(SQLConnection, szAppTmp, RptLns[3], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                                dPrvVen = dLastVen;
                            }

                            szCurLin[3] = szNblVar[5];
                            szCurLin[4] = szNblVar[2];
                            // The contract line names subcon.cntttl as its total field. Its GUID
                            // is taken right after printing, so szGUID refers to this line and not
                            // to a later one.
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, "subcon.ctcnum,subcon*jobnme,subcon*vnddsc,subcon.cntttl", RptLns[2], szCurLin, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr, "subcon.cntttl");
                            szGUID = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                            szConBal = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, szAcrHdr, ref iRowCountA);
                            // Drill-down links for the contract line: one keyed on subcon.recnum
                            // that also gets the row's column 6 value, and one on actrec.recnum.
                            // Each uses szConBal from GetBottomDetailRows for the line just
                            // printed.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], szConBal, mDrillDownController, ref iRowCountA, "subcon.recnum", "subcon.ctcnum", "", "", false, MBString.Str_Num_Val(szNblVar[6]).ToString());
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], szConBal, mDrillDownController, ref iRowCountA, "actrec.recnum", "subcon*jobnme", "", "", true);
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, szAppTmp, RptLns[3], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                        }
                        else
                        {
                            // Without vendor grouping, the vendor number and name go into the
                            // contract line itself, and a third drill-down link on actpay.recnum
                            // is added for them.
                            szCurLin[3] = dLastVen.ToString().Trim() + " - " + szVndNme;
                            szCurLin[4] = szNblVar[2];
                            ReportUtilities.Rpt_Wid_Orp(SQLConnection, "2,3,4,5,6", RptLns, GlobalValues.RptHdr, ref szAcrHdr, ref iLns);
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, "subcon.ctcnum,subcon*jobnme,subcon*vnddsc,subcon.cntttl", RptLns[2], szCurLin, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr, "subcon.cntttl");
                            szGUID = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                            szConBal = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, szAcrHdr, ref iRowCountA);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], szConBal, mDrillDownController, ref iRowCountA, "subcon.recnum", "subcon.ctcnum", "", "", false, MBString.Str_Num_Val(szNblVar[6]).ToString());
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], szConBal, mDrillDownController, ref iRowCountA, "actrec.recnum", "subcon*jobnme", "", "", true);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], szConBal, mDrillDownController, ref iRowCountA, "actpay.recnum", "subcon*vnddsc", "", "", true);
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, szAppTmp, RptLns[3], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                        }
                        ReportUtilities.Rpt_Usg_Str(SQLConnection, szAppTmp, RptLns[4], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr, eRowType.Table);
                        ReportUtilities.Rpt_Usg_Str(SQLConnection, szAppTmp, RptLns[5], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                        // dInvTtl starts at zero for each contract. It sums the fifth selected
                        // column, sbcgln.bdgprc, over change lines with chgsts 1 and prmchg.status
                        // below 5.
                        dInvTtl = 0;
                        szNblMod = "sbcgln.recnum,sbcgln.chgnum,sbcgln.chgdte,sbcgln.dscrpt,sbcgln.bdgprc";

                        // Change lines are chosen by sbcgln.vndctc equal to dChrLag, the contract
                        // row's column 6 value, so dChrLag is what ties a contract to its change
                        // lines.
                        szAcrSel = "Select " + szNblMod + " From sbcgln" + ",prmchg,sbcgln" + " INNER JOIN prmchg ON " + "sbcgln.recnum = prmchg.recnum"
                        + " Where sbcgln.vndctc = " + dChrLag.ToString() + " And sbcgln.chgsts = 1 And prmchg.status < 5 Order By sbcgln.recnum";
                        szAprFldOrg = new string[6]; //"szAprFldOrg"

                        RowData myChgRows = MiddleMan_Extensions.ReadData(SQLConnection, szAcrSel);

                        foreach (string szChgRow in myChgRows.GetFieldData())
                        {
                            szAprFldOrg = MBString.ConvertToStringArray(szChgRow);

                            // Columns 1 to 5 of each change row go one-to-one into szCurLin slots
                            // 1 to 5, for the five prmchg* fields named in the call.
                            szCurLin[1] = szAprFldOrg[1];
                            szCurLin[2] = szAprFldOrg[2];
                            szCurLin[3] = szAprFldOrg[3];
                            szCurLin[4] = szAprFldOrg[4];
                            szCurLin[5] = szAprFldOrg[5];
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, "prmchg*recnum,prmchg*ordnum,prmchg*chgdte,prmchg*dscrpt,prmchg*chgttl", RptLns[6], szCurLin, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                            szConBal = ReportUtilities.GetBottomDetailRows(RptLns[6] + GlobalValues.CrtLnf, szAcrHdr, ref iRowCountA);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[6], szConBal, mDrillDownController, ref iRowCountA, "prmchg.recnum", "prmchg*recnum", "", "", false);
                            dInvTtl = dInvTtl + MBString.Str_Num_Val(szAprFldOrg[5]);
                        }
                        // Change totals: RptLns[8] shows dInvTtl and saves its GUID as
                        // szApTmpGUID. RptLns[9] then shows dAprTtl + dInvTtl with the formula
                        // szGUID + szApTmpGUID. Example: a 10,000 contract with 1,500 in changes
                        // prints 11,500.
                        ReportUtilities.Rpt_Wid_Orp(SQLConnection, "7,8,9", RptLns, GlobalValues.RptHdr, ref szAcrHdr, ref iLns);
                        ReportUtilities.Rpt_Usg_Str(SQLConnection, szAppTmp, RptLns[7], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                        szCurLin[1] = MBString.Str_Fmt_Cur(dInvTtl);
                        ReportUtilities.Rpt_Usg_Str(SQLConnection, "prmchg*chgttl", RptLns[8], szCurLin, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr, "prmchg*chgttl", eRowType.Detail);
                        szApTmpGUID = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                        szCurLin[1] = MBString.Str_Fmt_Cur(dInvTtl + dAprTtl);
                        szAprTtl = "prmchg*newcon" + GlobalValues.CHR164 + szGUID + "+" + szApTmpGUID; //"szAprTtl"
                        ReportUtilities.Rpt_Usg_Str(SQLConnection, "prmchg*newcon", RptLns[9], szCurLin, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr, "prmchg*newcon", szAprTtl); //"szAprTtl"
                        // szOrgTmp is the GUID of that combined line, and it is the base of every
                        // balance formula further down.
                        szOrgTmp = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                        ReportUtilities.Rpt_Usg_Str(SQLConnection, "", RptLns[13], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                        szInvTmp = string.Empty;
                        // RptCk2 == 1 adds the open-change section: lines with chgsts 2 to 4,
                        // summed into dOpnTtl. Its closing line shows all three amounts added,
                        // with the formula szInvTmp + szOrgTmp. Example: 11,500 plus 500 open
                        // prints 12,000.
                        if (GlobalValues.RptCk2 == 1)
                        {
                            dOpnTtl = 0;
                            ReportUtilities.Rpt_Wid_Orp(SQLConnection, "10,5,6", RptLns, GlobalValues.RptHdr, ref szAcrHdr, ref iLns);
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, szAppTmp, RptLns[10], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr, eRowType.Table);
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, szAppTmp, RptLns[5], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                            szNblMod = "sbcgln.recnum,sbcgln.chgnum,sbcgln.chgdte,sbcgln.dscrpt,sbcgln.bdgprc";
                            szAcrSel = "Select " + szNblMod + " From sbcgln" + ",prmchg,sbcgln" + " INNER JOIN prmchg ON " +
                                "sbcgln.recnum = prmchg.recnum" +
                                " Where sbcgln.vndctc = " + dChrLag.ToString() + " And sbcgln.chgsts Between 2 And 4 And prmchg.status < 5 Order By sbcgln.recnum";
                            szAprFldOrg = new string[6]; //"szAprFldOrg"

                            RowData myOpnRows = MiddleMan_Extensions.ReadData(SQLConnection, szAcrSel);

                            foreach (string szOpnRow in myOpnRows.GetFieldData())
                            {
                                szAprFldOrg = MBString.ConvertToStringArray(szOpnRow);

                                szCurLin[1] = szAprFldOrg[1];
                                szCurLin[2] = szAprFldOrg[2];
                                szCurLin[3] = szAprFldOrg[3];
                                szCurLin[4] = szAprFldOrg[4];
                                szCurLin[5] = szAprFldOrg[5];
                                ReportUtilities.Rpt_Usg_Str(SQLConnection, "prmchg*recnum,prmchg*ordnum,prmchg*chgdte,prmchg*dscrpt,prmchg*chgttl", RptLns[6], szCurLin, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                                szConBal = ReportUtilities.GetBottomDetailRows(RptLns[6] + GlobalValues.CrtLnf, szAcrHdr, ref iRowCountA);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[6], szConBal, mDrillDownController, ref iRowCountA, "prmchg.recnum", "prmchg*recnum", "", "", false);
                                dOpnTtl = dOpnTtl + MBString.Str_Num_Val(szAprFldOrg[5]);
                            }
                            ReportUtilities.Rpt_Wid_Orp(SQLConnection, "7,11,12", RptLns, GlobalValues.RptHdr, ref szAcrHdr, ref iLns);
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, szAppTmp, RptLns[7], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                            szCurLin[1] = MBString.Str_Fmt_Cur(dOpnTtl);
                            // szInvTmp is set only here, so the later acrinv*opncon formula that
                            // uses it is built only under the same RptCk2 switch.
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, "prmchg*opnchg", RptLns[11], szCurLin, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr, "prmchg*opnchg", eRowType.Detail);
                            szInvTmp = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                            szCurLin[1] = MBString.Str_Fmt_Cur(dAprTtl + dInvTtl + dOpnTtl);
                            szAprTtl = "prmchg*opncon" + GlobalValues.CHR164 + szInvTmp + "+" + szOrgTmp;
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, "prmchg*opncon", RptLns[12], szCurLin, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr, "prmchg*opncon", szAprTtl);
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, "", RptLns[13], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                        }
                        ReportUtilities.Rpt_Wid_Orp(SQLConnection, "14,15,16", RptLns, GlobalValues.RptHdr, ref szAcrHdr, ref iLns);
                        ReportUtilities.Rpt_Usg_Str(SQLConnection, "", RptLns[14], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr, eRowType.Table);
                        ReportUtilities.Rpt_Usg_Str(SQLConnection, "", RptLns[15], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                        // Invoice columns by index: [5] is invttl, or subttl on the Canada
                        // version; [6] is invbal; [7] is cmpamt.
                        szNblMod = "acpinv.recnum,acpinv.invnum,acpinv.invdte,acpinv.dscrpt,acpinv.invttl,acpinv.invbal,acpinv.cmpamt";
                        if (GlobalValues.IsCanadaVersion)
                        {
                            szNblMod = szNblMod.Replace("acpinv.invttl", "acpinv.subttl");
                        }

                        // Single quotes in the contract number are doubled so the value stays
                        // inside the SQL string literal. Invoices with status 5 or above, or with
                        // invtyp 2, are left out.
                        szAcrSel = "Select " + szNblMod + " from acpinv" + " Where Ucase$(acpinv.ctcnum) = '" + szCtcVen.Replace("'", "''") + " ' And acpinv.status < 5 and acpinv.invtyp <> 2 order by acpinv.recnum";
                        szInvFldOrg = new string[8]; //"szInvFldOrg"
                        RowData myInvRows = MiddleMan_Extensions.ReadData(SQLConnection, szAcrSel);
                        List<string> myInvFields = myInvRows.GetFieldData();

                        dInvTlB = 0;
                        dInvTlC = 0;
                        foreach (string szInvRow in myInvFields)
                        {
                            szInvFldOrg = MBString.ConvertToStringArray(szInvRow);

                            // Outside the Canada version, the printed invoice amount is invttl
                            // plus cmpamt; on the Canada version it is subttl alone. Example:
                            // invttl 1,000 and cmpamt 50 print 1,050. dInvTlB sums these amounts
                            // and dInvTlC sums invbal.
                            decimal dInvVal = MBString.Str_Num_Val(szInvFldOrg[5]);
                            decimal decimal2 = MBString.Str_Num_Val(szInvFldOrg[7]);
                            decimal dInvVlc = MBString.Str_Num_Val(szInvFldOrg[6]);
                            if (!GlobalValues.IsCanadaVersion)
                            {
                                dInvVal = dInvVal + decimal2;
                            }
                            szCurLin[1] = szInvFldOrg[1];
                            szCurLin[2] = szInvFldOrg[2];
                            szCurLin[3] = szInvFldOrg[3];
                            szCurLin[4] = szInvFldOrg[4];
                            szCurLin[5] = MBString.Str_Fmt_Num(dInvVal);
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, "acrinv*recnum,acrinv*invnum,acrinv*invdte,acrinv*dscrpt,acrinv*amount", RptLns[16], szCurLin, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                            szConBal = ReportUtilities.GetBottomDetailRows(RptLns[16] + GlobalValues.CrtLnf, szAcrHdr, ref iRowCountA);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[16], szConBal, mDrillDownController, ref iRowCountA, "acpinv.recnum", "acrinv*recnum", "", "", false);
                            dInvTlB += dInvVal;
                            dInvTlC += dInvVlc;
                        }
                        ReportUtilities.Rpt_Wid_Orp(SQLConnection, "17,18,19,20", RptLns, GlobalValues.RptHdr, ref szAcrHdr, ref iLns);
                        ReportUtilities.Rpt_Usg_Str(SQLConnection, szAppTmp, RptLns[17], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                        szCurLin[1] = MBString.Str_Fmt_Cur(dInvTlB);
                        ReportUtilities.Rpt_Usg_Str(SQLConnection, "acrinv*ttlinv", RptLns[18], szCurLin, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr, "acrinv*ttlinv", eRowType.Detail);
                        szInvGUID = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                        // Contract balance is dAprTtl + dInvTtl - dInvTlB, carried as the formula
                        // szOrgTmp - szInvGUID. Example: 11,500 less 4,000 invoiced prints 7,500.
                        szCurLin[1] = MBString.Str_Fmt_Cur(dAprTtl + dInvTtl - dInvTlB);
                        szAprTtl = "acrinv*conbal" + GlobalValues.CHR164 + szOrgTmp + "-" + szInvGUID;
                        ReportUtilities.Rpt_Usg_Str(SQLConnection, "acrinv*conbal", RptLns[19], szCurLin, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr, "acrinv*conbal", szAprTtl);
                        // szConBal now holds the balance line's GUID. It is taken here because the
                        // optional RptCk2 line below prints before the summary row reads it.
                        szConBal = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                        if (GlobalValues.RptCk2 == 1)
                        {
                            // The balance including open changes, for example 7,500 + 500 = 8,000,
                            // with the formula szOrgTmp - szInvGUID + szInvTmp.
                            szCurLin[1] = MBString.Str_Fmt_Cur(dAprTtl + dInvTtl - dInvTlB + dOpnTtl);
                            szAprTtl = "acrinv*opncon" + GlobalValues.CHR164 + szOrgTmp + "-" + szInvGUID + "+" + szInvTmp;
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, "acrinv*opncon", RptLns[20], szCurLin, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr, "acrinv*opncon", szAprTtl);
                        }
                        ReportUtilities.Rpt_Usg_Str(SQLConnection, "", RptLns[21], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Wid_Orp(SQLConnection, "22,23,24", RptLns, GlobalValues.RptHdr, ref szAcrHdr, ref iLns);
                        ReportUtilities.Rpt_Usg_Str(SQLConnection, "", RptLns[22], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(SQLConnection, "", RptLns[23], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                        // Summary slots hold the contract amount, the change total, their sum, the
                        // invoiced total, the balance and dInvTlC. The formula string joins name,
                        // CHR164, reference pairs with CHR177. acrinv*outbal gets no pair and is
                        // not in the list of formula fields.
                        szCurLin[1] = MBString.Str_Fmt_Cur(dAprTtl);
                        szCurLin[2] = MBString.Str_Fmt_Cur(dInvTtl);
                        szCurLin[3] = MBString.Str_Fmt_Cur(dAprTtl + dInvTtl);
                        szCurLin[4] = MBString.Str_Fmt_Cur(dInvTlB);
                        szCurLin[5] = MBString.Str_Fmt_Cur(dAprTtl + dInvTtl - dInvTlB);
                        szCurLin[6] = MBString.Str_Fmt_Cur(dInvTlC);
                        szAprTtl = "acrinv*orgcon" + GlobalValues.CHR164 + szGUID; //"szAprTtl"
                        szAprTtl = szAprTtl + GlobalValues.CHR177 + "acrinv*aprchg" + GlobalValues.CHR164 + szApTmpGUID;
                        szAprTtl = szAprTtl + GlobalValues.CHR177 + "acrinv*newcon" + GlobalValues.CHR164 + szOrgTmp;
                        szAprTtl = szAprTtl + GlobalValues.CHR177 + "acrinv*todate" + GlobalValues.CHR164 + szInvGUID;
                        szAprTtl = szAprTtl + GlobalValues.CHR177 + "acrinv*remcon" + GlobalValues.CHR164 + szConBal;
                        ReportUtilities.Rpt_Usg_Str(SQLConnection, "acrinv*orgcon,acrinv*aprchg,acrinv*newcon,acrinv*todate,acrinv*remcon,acrinv*outbal", RptLns[24], szCurLin, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr, "acrinv*orgcon,acrinv*aprchg,acrinv*newcon,acrinv*todate,acrinv*remcon", szAprTtl);
                        // With RptCk3 == 0, RptLns 21, 25 and 21 separate the contracts, and the
                        // report is ended once after the loop. With RptCk3 == 1, each contract
                        // ends its own report, and the header buffer and iLns go back to their
                        // starting values for the next contract.
                        if (GlobalValues.RptCk3 == 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, "", RptLns[21], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, "", RptLns[25], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(SQLConnection, "", RptLns[21], szNblVar, ref szAcrHdr, ref iLns, ref GlobalValues.RptHdr);
                        }
                        // szNblVar is replaced by a blank array of the same length before the next
                        // contract row.
                        szNblVar = new string[szNblVar.GetUpperBound(0) + 1];
                        if (GlobalValues.RptCk3 == 1)
                        {
                            ReportUtilities.Rpt_End_Rpt(SQLConnection, ref szAcrHdr);
                            szAcrHdr = GlobalValues.RptHdr;
                            iLns = iStartChgRow;
                        }
                    }
                    if (GlobalValues.RptCk3 == 0)
                    {
                        ReportUtilities.Rpt_End_Rpt(SQLConnection, ref szAcrHdr);
                    }
                    // RepSel is set back only on this path. The early returns and the exceptions
                    // leave the rewritten caption in GlobalValues.
                    GlobalValues.RepSel = szHolSel;
                }
            }
            catch (CustomErrorException ex)
            {
                // These two exception types are logged and rethrown as they are. Their clauses
                // must come before the general catch, which would otherwise wrap them.
                Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other error is logged and replaced by a CustomErrorException whose message
                // starts with the method name, followed by the original message.
                Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt06070421. " + ex.Message);
            }
        }

        /// <summary>
        /// Forwards to the two-argument Rpt06070431 overload, passing null as the drill-down
        /// controller.
        /// </summary>
        public static void Rpt06070431(string[] RptLns)
        {
            Rpt06070431(RptLns, null);
        }
    }
}
