/*
 * Prices change-order lines, totals them into the change-order header, validates edits against
 * linked subcontracts, and carries approved subcontract-side change amounts into the subcontract
 * line and header records. Every method reads and writes the record through baseDH, which setbase
 * must supply before any other call; defHandler, set through setdef, receives the calls this class
 * does not finish itself. calculateFields runs in a set order: it prices the lines, fills the
 * header, refreshes the subcontract grid rows from their contract lines, opens a transaction, and
 * then pushes amount changes to the contracts. validateObj handles a "Del" verb on its own
 * transaction, reversing approved amounts and committing. After any contract update, tax totals
 * are recomputed for each contract touched, but only in the Canada edition.
 */
using System;
using System.Collections.Generic;
using ZalriRix.API;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.RefreshManager;
using ZalriRix.StringUtilities;
namespace ZalriRix.API
{
    /// <summary>
    /// Implements MBObjStateHandler by doing field calculation, subcontract-aware validation and
    /// subcontract posting itself, and passing the remaining validation to defHandler.
    /// </summary>
    class ChangeOrderHandler : MBObjStateHandler
    {
        /// <summary>
        /// Data handler for the record being edited. It stays null until setbase is called, and
        /// calculateFields and the private helpers use it without a null check.
        /// </summary>
        private mbAPIDataHandler baseDH = null;
        /// <summary>
        /// Fallback handler. validateFields always forwards to it, and validateObj forwards to it
        /// for every verb except "Del" once its own checks pass.
        /// </summary>
        private MBObjStateHandler defHandler;

        /// <summary>
        /// Creates an mbAPIGlobal once, before the class is first used, only for the construction's
        /// side effects; the instance itself is not kept.
        /// </summary>
        static ChangeOrderHandler()
        {
            new mbAPIGlobal();
        }

        /// <summary>
        /// The first call wins. Later calls are ignored, so the handler stays bound to the first
        /// data handler it was given.
        /// </summary>
        public void setbase(mbAPIDataHandler dh)
        {
            if (this.baseDH == null)
            {
                this.baseDH = dh;
            }
        }
        /// <summary>
        /// Same first-call-wins rule as setbase: once a fallback is stored, later calls cannot
        /// replace it.
        /// </summary>
        public void setdef(MBObjStateHandler def)
        {
            if (this.defHandler == null)
            {
                this.defHandler = def;
            }
        }
        /// <summary>
        /// Returns 10000, after recording it on errHandler, when either line table is missing.
        /// Otherwise it returns 0 after pricing, totalling, stamping approval data and posting to
        /// subcontracts. The outcome of the subcontract posting does not change the return value.
        /// </summary>
        public int calculateFields(mbAPIErrorHandler errHandler)
        {
            mbAPIDataHandler dh = this.baseDH;
            int nError = 0;
            // Both line tables must exist: pmcgln drives the requested price and estimate totals,
            // and sbcgln drives the cost and overhead totals.
            int itmIndex = dh.findLineTable("pmcgln");
            if (itmIndex < 0)
            {
                // The same code, 10000, is used for either missing table, so the caller cannot
                // tell which one was absent.
                nError = 10000;
                errHandler.SetError(nError);
                return nError;
            }
            int cstIndex = dh.findLineTable("sbcgln");
            if (cstIndex < 0)
            {
                nError = 10000;
                errHandler.SetError(nError);
                return nError;
            }
            // Running sum of each pmcgln line's estimated amount times its own overhead
            // percentage; it later becomes prmchg.estovh.
            decimal estOHPrcTtl = 0;
            decimal osrLineEstAmt = 0;

            //work out the owner's sell price
            string nullToken = String.Empty;
            // An empty markup string means "no markup" in the branch selection below; a zero value
            // is also turned into empty.
            string strOHMark = nullToken;
            string strPftMark = nullToken;

            int nLines = dh.get_LinesRowCount(itmIndex);
            // Line numbers are 1-based here. Setting CurrentLine selects the row that the
            // following GetValue and PutValue calls act on.
            for (int nLine = 1; nLine <= nLines; nLine++)
            {
                dh.CurrentLine = nLine;
                osrLineEstAmt = MBString.Str_Num_Val(dh.GetValue("pmcgln.estamt"));
                // Example: an estimated amount of 1000 with an overhead mark of 10 adds 100 to the
                // estimated overhead total.
                estOHPrcTtl += osrLineEstAmt * (MBString.Str_Num_Val(dh.GetValue("pmcgln.ovhmrk")) / 100);

                strOHMark = dh.GetValue("pmcgln.ovhmrk");
                // A zero or non-numeric markup is turned into empty, so a "0" entry and a blank
                // entry pick the same branch.
                if (MBString.Str_Num_Val(strOHMark) == 0)
                {
                    strOHMark = "";
                }
                strPftMark = dh.GetValue("pmcgln.pftmrk");
                if (MBString.Str_Num_Val(strPftMark) == 0)
                {
                    strPftMark = "";
                }
                // With both markups, profit is applied on top of the overhead-inclusive amount.
                // Example: 1000 with 10% overhead and 5% profit gives 1100 + 55 = 1155. When both
                // markups are empty, reqprc is left as it was.
                if (strOHMark != "" && strPftMark != "")
                {
                    dh.PutValue("pmcgln.reqprc", MBString.Str_Fmt_Num(osrLineEstAmt + (osrLineEstAmt * (MBString.Str_Num_Val(strOHMark) / 100)) + ((osrLineEstAmt + (osrLineEstAmt * (MBString.Str_Num_Val(strOHMark) / 100))) * (MBString.Str_Num_Val(strPftMark) / 100))));
                }
                else if (strOHMark == "" && strPftMark != "")
                {
                    // Profit only. Example: 1000 with 5% profit gives a requested price of 1050.
                    dh.PutValue("pmcgln.reqprc", MBString.Str_Fmt_Num(osrLineEstAmt + (osrLineEstAmt * (MBString.Str_Num_Val(strPftMark) / 100))));
                }
                else if (strOHMark != "" && strPftMark == "")
                {
                    // Overhead only. Example: 1000 with 10% overhead gives a requested price of
                    // 1100.
                    dh.PutValue("pmcgln.reqprc", MBString.Str_Fmt_Num(osrLineEstAmt + (osrLineEstAmt * (MBString.Str_Num_Val(strOHMark) / 100))));
                }
            }

            // Only the first pmcgln line's overhead mark is used, and it is applied to every
            // sbcgln line. It stays 0 when there are no owner lines, which makes the overhead
            // amount 0.
            decimal curOvhMark = 0;
            if (nLines > 0)
            {
                dh.CurrentLine = 1;
                curOvhMark = MBString.Str_Num_Val(dh.GetValue("pmcgln.ovhmrk"));
            }
            decimal curActCst = 0;
            decimal rsuOHPrcTtl = 0;
            // nLines is reused, now holding the sbcgln row count, so the loop below walks the cost
            // lines.
            nLines = dh.get_LinesRowCount(cstIndex);
            for (int nLine = 1; nLine <= nLines; nLine++)
            {
                dh.CurrentLine = nLine;
                curActCst = MBString.Str_Num_Val(dh.GetValue("sbcgln.bdgprc"));
                // Example: a budget price of 2000 with a first-line overhead mark of 10 adds 200
                // to the overhead amount.
                rsuOHPrcTtl += curActCst * (MBString.Str_Num_Val(curOvhMark.ToString()) / 100);
            }
            // Header totals come from column totals of the grid, so they cover every row the data
            // handler counts in GetColumnTotal.
            dh.PutValue("prmchg.reqamt", MBString.Str_Fmt_Cur(dh.GetColumnTotal("pmcgln.reqprc")));
            dh.PutValue("prmchg.appamt", MBString.Str_Fmt_Cur(dh.GetColumnTotal("pmcgln.aprprc")));
            dh.PutValue("prmchg.estovh", MBString.Str_Fmt_Cur(estOHPrcTtl));
            dh.PutValue("prmchg.estamt", MBString.Str_Fmt_Cur(dh.GetColumnTotal("pmcgln.estamt")));
            // The requested profit is derived from the values just written back, not from local
            // variables. Example: a requested amount of 1155 minus estimated overhead of 100 minus
            // an estimate of 1000 gives 55.
            dh.PutValue("prmchg.reqpft", MBString.Str_Fmt_Cur(MBString.Str_Num_Val(dh.GetValue("prmchg.reqamt")) - MBString.Str_Num_Val(dh.GetValue("prmchg.estovh")) - MBString.Str_Num_Val(dh.GetValue("prmchg.estamt"))));

            dh.PutValue("prmchg.cstamt", MBString.Str_Fmt_Cur(dh.GetColumnTotal("sbcgln.bdgprc")));
            dh.PutValue("prmchg.ovhamt", MBString.Str_Fmt_Cur(rsuOHPrcTtl));
            // The approved profit is the approved amount minus overhead minus cost. Example: 3000
            // − 200 − 2000 gives 800.
            dh.PutValue("prmchg.pftamt", MBString.Str_Fmt_Cur(MBString.Str_Num_Val(dh.GetValue("prmchg.appamt")) - MBString.Str_Num_Val(dh.GetValue("prmchg.ovhamt")) - MBString.Str_Num_Val(dh.GetValue("prmchg.cstamt"))));

            decimal curMargin = 0;
            // The guard stops a division by zero when nothing is approved; the margin is then
            // stored as 0.
            if (MBString.Str_Num_Val(dh.GetValue("prmchg.appamt")) != 0)
            {
                // The margin is the overhead plus profit, as a percentage of the approved amount,
                // rounded to 2 places. Example: 100 × (200 + 800) / 3000 gives 33.33.
                curMargin = MBNumber.Rnd_Num(100 * (MBString.Str_Num_Val(dh.GetValue("prmchg.ovhamt")) + MBString.Str_Num_Val(dh.GetValue("prmchg.pftamt"))) / MBString.Str_Num_Val(dh.GetValue("prmchg.appamt")), 2);
            }
            else
            {
                curMargin = 0;
            }
            dh.PutValue("prmchg.mrgamt", MBString.Str_Fmt_Cur(curMargin));
            // Status "1" (compared after trimming) triggers approval stamping. An approval date
            // that is already set is kept.
            if (dh.GetValue("prmchg.status").Trim() == "1")
            {
                if (dh.GetValue("prmchg.aprdte").Trim() == "")
                {
                    dh.PutValue("prmchg.aprdte", mbAPIGlobal.CurDte());
                }

                // The period and posting year are stamped only when the record is new (recnum 0)
                // or its stored postyr is still 0. Either way, an already-assigned posting year is
                // not overwritten.
                bool fPutPer = false;
                decimal nRecNum = MBString.Str_Num_Val(dh.GetValue("prmchg.recnum"));
                if (nRecNum == 0)
                {
                    fPutPer = true;
                }
                else
                {
                    // postyr is read from the stored database row, not from the edited values, so
                    // an edit to postyr on screen does not affect this decision.
                    int iPostYr = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "prmchg", "postyr", nRecNum.ToString(), "recnum"));
                    if (iPostYr == 0)
                    {
                        fPutPer = true;
                    }
                }
                if (fPutPer)
                {
                    dh.PutValue("prmchg.actper", mbGlobals.CmpPer().ToString());
                    dh.PutValue("prmchg.postyr", mbGlobals.CurrentFiscalYear().ToString());
                }
            }

            // The grid refresh must run first: it copies linref, cost code and cost type from the
            // contract line into each edited row, and UpdateRelatedSubcontractRecord then relies
            // on linref.
            Update_Grid_With_Subcontract_Line_Changes();
            // Opens a transaction over the change-order and subcontract files before the contract
            // records are changed.
            BeginTransaction();
            UpdateRelatedSubcontractRecord(dh);
            // Returns 0 whatever the subcontract posting did; only a missing line table produces a
            // nonzero result.
            return 0;
        }

        /// <summary>
        /// "Mod" rejects a change to the accounting period on a record whose status is 1. "Mod" and
        /// "Add" check each modified, non-deleted sbcgln row against its contract and contract
        /// line. "Del" reverses approved amounts inside its own transaction and returns 0 or 10000
        /// without consulting defHandler. All other paths end in defHandler.validateObj.
        /// </summary>
        public int validateObj(string strVerb, mbAPIErrorHandler eh)
        {
            mbAPIDataHandler dh = this.baseDH;
            int nError = 0;
            int nLineNumber = 0;
            string strCntrctNum = string.Empty;
            string strCntrctLin = string.Empty;
            Decimal nJobNum = 0;
            Decimal nPhsNum = 0;
            Decimal nVndCtc = 0;
            string strQry = string.Empty;
            int nRet = 0;
            int IErrProc = 0;
            int nI = 0;
            string strNames = string.Empty;
            int nError1 = 0;
            if (strVerb == "Mod") // Updating the already posted?
            {
                // Status 1 with a modified actper header field is refused with error 14201.
                if (MBString.Str_Num_Val(dh.GetValue("prmchg.status")) == 1 && dh.get_HeaderFieldModified(dh.findHdrFld("prmchg.actper")))
                {
                    nError1 = 14201;
                    eh.SetError(nError1, "Invalid income account for job");
                    return nError1;
                }
            }
            if (strVerb == "Mod" || strVerb == "Add")
            {
                nJobNum = MBString.Str_Num_Val(dh.GetValue("prmchg.jobnum"));
                nPhsNum = MBString.Str_Num_Val(dh.GetValue("prmchg.phsnum"));
                nLineNumber = dh.findLineTable("sbcgln");
                if (nLineNumber != -1)
                {
                    // The row index is 0-based for get_LinesRowModified, but isRowDeleted and
                    // CurrentLine take the 1-based row, hence nI + 1.
                    for (nI = 0; nI < (dh.get_LinesRowCount(nLineNumber)); nI++)
                    {
                        if (dh.get_LinesRowModified(nLineNumber, nI) && !dh.isRowDeleted(nLineNumber, nI + 1))
                        {
                            dh.CurrentLine = (nI + 1);
                            strCntrctNum = dh.GetValue("sbcgln.vndctc");
                            strCntrctLin = dh.GetValue("sbcgln.ctclin");
                                nVndCtc = MBString.Str_Num_Val(dh.GetValue("sbcgln.vndnum"));
                                // The open-contract check runs only when both the contract number
                                // and the vendor are positive; rows with no contract skip it.
                                if (MBString.Str_Num_Val(strCntrctNum) > 0 && nVndCtc > 0)
                                {
                                    // The contract must match this job, phase and vendor and have
                                    // a status from 3 to 5 inclusive. Numeric parts pass through
                                    // Str_Num_Val before they go into the query text.
                                    strQry = "Select recnum from subcon Where recnum = " + MBString.Str_Num_Val(strCntrctNum).ToString() + " And jobnum = " + nJobNum.ToString() + " And phsnum = " + nPhsNum.ToString() + " And vndnum = " + nVndCtc.ToString() + " And status >= 3 And status <=5";
                                    string[] arQryBuf = new string[2];
                                    string[] arQryTkn = new string[2];
                                    int[] arQryId = new int[2];
                                    nRet = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, strQry, arQryBuf, ref strNames, ref IErrProc, ref arQryId, ref arQryTkn, ref nError);
                                    // A return of 0 from Dbs_Opn_Qry means no matching row, which
                                    // ends validation with 14201. The row number in the message is
                                    // 1-based.
                                    if (nRet == 0)
                                    {
                                        nError1 = 14201;
                                        eh.SetError(nError1, "Subcontract does not have an 'Open' status; or is not for the Vendor, Job and Phase on row# " + (nI+1));
                                        return nError1;
                                    }
                                    // Closes the query handle before the loop moves on to the next
                                    // row.
                                    nRet = CBFunctions.Dbs_Cls_Qry(ref IErrProc, arQryTkn);
                                }
                                // The contract-line check is separate from the vendor check and
                                // needs both a contract number and a line number above 0.
                                if (MBString.Str_Num_Val(strCntrctNum) > 0 && MBString.Str_Num_Val(strCntrctLin) > 0)
                                {
                                    strQry = "Select linref from sbcnln Where recnum = " + MBString.Str_Num_Val(strCntrctNum).ToString() + " and linnum = " + MBString.Str_Num_Val(strCntrctLin).ToString();
                                    string[] arQryBuf = new string[2];
                                    string[] arQryTkn = new string[2];
                                    int[] arQryId = new int[2];
                                    nRet = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, strQry, arQryBuf, ref strNames, ref IErrProc, ref arQryId, ref arQryTkn, ref nError);
                                    if (nRet == 0)
                                    {
                                        // The code returned is read back from eh after SetError,
                                        // rather than passed on as the literal 14051.
                                        eh.SetError(14051, "sbcnln.recnum " + strCntrctNum + " sbcnln.linnum " + strCntrctLin);
                                        nError1 = eh.GetErrorCode();
                                        return nError1;
                                    }
                                    nRet = CBFunctions.Dbs_Cls_Qry(ref IErrProc, arQryTkn);
                                }
                        }
                    }
                }
            }

            // A delete never reaches defHandler: its result depends only on starting and
            // committing the transaction.
            if (strVerb == "Del")
            {
                if (BeginTransaction())
                {
                    List<decimal> subcontractRecordsUpdated = new List<decimal>();
                    // Reverses every approved stored line of this change order against its
                    // contract line, and collects the contract numbers it touched.
                    UpdateDeletedLinesToRelatedSubContract(ref subcontractRecordsUpdated);
                    // Tax totals are recomputed only in the Canada edition, and only when at least
                    // one contract was changed.
                    if (subcontractRecordsUpdated.Count > 0 && Mod_Gate.GetProductEdition() == ProductEdition.Canada)
                    {
                        foreach (decimal curSubcontractRecord in subcontractRecordsUpdated)
                        {
                            UpdateSalesTax(curSubcontractRecord);
                        }
                    }
                    // A successful commit returns 0; a failed commit returns 10000.
                    if (mbAPIdbs.Dbs_CommitTran() == true)
                    {
                        return 0;
                    }
                    else
                    {
                        nError1 = 10000;
                        return nError1;
                    }
                }
                else
                {
                    // 10000 is returned when the transaction could not be started; no contract has
                    // been changed at this point.
                    nError1 = 10000;
                    return nError1;                    
                }
            }
            // Reached for "Mod" and "Add" after every row passes, and for any other verb.
            return defHandler.validateObj(strVerb, eh);
        }
        /// <summary>
        /// Delegates entirely to the fallback handler; this class adds no field rules of its own.
        /// </summary>
        public int validateFields(string strVerb,mbAPIErrorHandler eh)
        {
            return defHandler.validateFields(strVerb,eh);
        }
        /// <summary>
        /// For each modified, non-deleted sbcgln row whose contract number is above the company
        /// ctcrec value and whose contract line number is positive, copies cost code, cost type and
        /// linref from the matching sbcnln row into the grid.
        /// </summary>
        private void Update_Grid_With_Subcontract_Line_Changes()
        {
            int cntrctLindNum = 0;
            string strCntrctNum = string.Empty;
            string strCntrctLin = string.Empty;
            Decimal ctcrec_no = 0;
            // The company ctcrec value is read with empty key arguments. It is the threshold that
            // contract numbers must exceed, and AddLine uses the same threshold.
            ctcrec_no = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "cmpany", "ctcrec", "", ""));
            cntrctLindNum = baseDH.findLineTable("sbcgln");
            if (cntrctLindNum != -1)
            {
                // The row index is 0-based here, and nI + 1 is the 1-based form used by
                // isRowDeleted and CurrentLine.
                for (int nI = 0; (nI <= (baseDH.get_LinesRowCount(cntrctLindNum) - 1)); nI++)
                {
                    if (baseDH.get_LinesRowModified(cntrctLindNum, nI) && !baseDH.isRowDeleted(cntrctLindNum, nI + 1))
                    {
                        baseDH.CurrentLine = (nI + 1);
                        strCntrctNum = baseDH.GetValue("sbcgln.vndctc");
                        strCntrctLin = baseDH.GetValue("sbcgln.ctclin");
                        string strCntrctLinRef = baseDH.GetValue("sbcgln.linref");
                        if (MBString.Str_Num_Val(strCntrctNum) > ctcrec_no && MBString.Str_Num_Val(strCntrctLin) > 0)
                        {
                            string strNcf = string.Empty;
                            int nRet = 0;
                            int IErrProc = 0;
                            int nError = 0;
                            string strErrBuff = string.Empty;
                            strNcf = "Select cstcde,csttyp,linref from sbcnln Where recnum = " + MBString.Str_Num_Val(strCntrctNum).ToString() + " and linnum = " + MBString.Str_Num_Val(strCntrctLin).ToString();
                            // Results are read from index 1 up, so the three selected columns land
                            // in slots 1 to 3 in select order.
                            string[] arBuffer = new string[4];
                            string[] arQryTkn = new string[2];
                            int[] arBufferIndex = new int[2];
                            nRet = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, strNcf, arBuffer, ref strErrBuff, ref IErrProc, ref arBufferIndex, ref arQryTkn, ref nError);
                            // When no contract line matches, the grid row keeps its existing cost
                            // code, cost type and linref.
                            if (nRet != 0)
                            {
                                baseDH.PutValue("sbcgln.cstcde", arBuffer[1]);
                                baseDH.PutValue("sbcgln.csttyp", arBuffer[2]);
                                baseDH.PutValue("sbcgln.linref", arBuffer[3]);
                            }
                            nRet = CBFunctions.Dbs_Cls_Qry(ref IErrProc, arQryTkn);
                        }
                    }
                }
            }

            return;
        }
        /// <summary>
        /// Opens one transaction covering the seven files that the change-order and subcontract
        /// updates write to. Returns false if it cannot be started.
        /// </summary>
        bool BeginTransaction()
        {
            string strArFiles = string.Empty;
            strArFiles = "pmcgat,pmcgln,prmchg,routin,sbcgln,sbcnln,subcon";
            if (mbAPIdbs.Dbs_BeginTran(strArFiles) == false)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// While the change order is open (status below 5), each sbcgln row is compared with its
        /// stored version and the signed difference in approved amount is applied to the linked
        /// contract line and header. A deleted row instead reverses its full approved amount. When
        /// the status is 5 or more, all stored approved amounts are reversed once, on the save that
        /// first moves the record to that status.
        /// </summary>
        private void UpdateRelatedSubcontractRecord(mbAPIDataHandler dh)
        {
            int nError = 0;
            int nLinLin = 0;
            string strNames = string.Empty;
            string strQry = string.Empty;
            string strCntrctLinRef = string.Empty;
            string strCntrctLin = string.Empty;
            decimal curLineAmount = 0;
            string strVal = string.Empty;
            decimal curCurChange = 0;
            decimal curCurBilled = 0;
            decimal newAmount = 0;
            decimal newCntrct = 0;
            decimal newBalance = 0;
            decimal curUpdateAmount = 0;
            decimal curContractRecNum = 0;
            string strValTkn = string.Empty;
            decimal curChgTtl = 0;
            decimal curCtcTtl = 0;
            decimal curBalTtl = 0;
            decimal newChgTtl = 0;
            decimal newCtcTtl = 0;
            decimal newBalTtl = 0;
            string strFldStrng = string.Empty;
            decimal nOldPrc = 0;
            int cntrctLindNum = 0;
            int nQry = 0;
            string strOldLin = string.Empty;
            int nCstSts = 0;
            int cstLineSts = 0;
            string strOldRef = string.Empty;
            decimal curOldContractNum = 0;
            decimal curAmountWork = 0;

            // List of contracts that were updated. Used to update the Sales Tax totals.
            List<decimal> subcontractRecordsUpdated = new List<decimal>();

            cntrctLindNum = dh.findLineTable("sbcgln");
            // The status read here is the edited value, so the save that sets the status to 5 or
            // more takes the else branch.
            if (MBString.Str_Num_Val(dh.GetValue("prmchg.status")) < 5) // Kepp doing the updating as long as the change order isn't closed
            {
                // Walks every row, deleted ones included, because deleted rows still have to
                // reverse what they posted.
                for (int nI = 0; nI < dh.get_LinesRowCount(cntrctLindNum); nI++)
                {
                    dh.CurrentLine = nI + 1;
                    cstLineSts = (int)MBString.Str_Num_Val(dh.GetValue("sbcgln.chgsts")); // Change Status == Approved
                    strCntrctLinRef = dh.GetValue("sbcgln.linref"); // Subcontract Record and Line Link to Change Order
                    curLineAmount = MBString.Str_Num_Val(dh.GetValue("sbcgln.bdgprc")); // Change Order line amt
                    strCntrctLin = dh.GetValue("sbcgln.ctclin");
                    curContractRecNum = MBString.Str_Num_Val(dh.GetValue("sbcgln.vndctc"));
                    // isRowDeleted takes the 1-based row.
                    if (dh.isRowDeleted(cntrctLindNum, nI + 1))
                    {
                        if (strCntrctLinRef.Length > 0 && cstLineSts == 1 && curLineAmount != 0) // Only make updates to contracts when row isn't empty
                        {
                            // A deleted row reverses its whole grid budget price.
                            curUpdateAmount = -curLineAmount;
                            // The contract number and base amount are taken from the stored
                            // contract line found by linref, replacing the grid's vndctc and
                            // bdgprc values.
                            strVal = CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "sbcnln", "recnum,amount,change,billed", strCntrctLinRef, "linref");
                            curContractRecNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strVal, "\t"));
                            curLineAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strVal, "\t"));
                            curCurChange = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strVal, "\t"));
                            curCurBilled = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strVal, "\t"));
                            // Example: amount 5000, change 1000, billed 2000, and a reversal of
                            // 300 give change 700, contract 5700 and remaining 3700.
                            newAmount = curCurChange + curUpdateAmount;
                            newCntrct = curLineAmount + newAmount;
                            newBalance = newCntrct - curCurBilled;
                            strFldStrng = "change\tcntrct\tremain";
                            strVal = newAmount.ToString() + "\t" + newCntrct.ToString() + "\t" + newBalance.ToString();
                            mbAPIdbs.Dbs_Upd_Fld(mbAPIGlobal.DtaPth, "sbcnln", ref strFldStrng, ref strVal, strCntrctLinRef, "linref");
                            // The contract header's change, contract and balance totals each move
                            // by the same signed amount. Example: a change total of 1000 becomes
                            // 700.
                            strValTkn = CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "subcon", "chgttl,ctcttl,balttl", curContractRecNum.ToString(), "recnum");
                            curChgTtl = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strValTkn, "\t"));
                            curCtcTtl = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strValTkn, "\t"));
                            curBalTtl = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strValTkn, "\t"));
                            newChgTtl = curChgTtl + curUpdateAmount;
                            newCtcTtl = curCtcTtl + curUpdateAmount;
                            newBalTtl = curBalTtl + curUpdateAmount;
                            strFldStrng = "chgttl\tctcttl\tbalttl";
                            strVal = newChgTtl.ToString() + "\t" + newCtcTtl.ToString() + "\t" + newBalTtl.ToString();
                            mbAPIdbs.Dbs_Upd_Fld(mbAPIGlobal.DtaPth, "subcon", ref strFldStrng, ref strVal, curContractRecNum.ToString(), "recnum");
                            if (!subcontractRecordsUpdated.Contains(curContractRecNum))
                            {
                                subcontractRecordsUpdated.Add(curContractRecNum);
                            }
                        }
                    }
                    else
                    {
                        // Rows that are neither deleted nor modified are skipped, so saving again
                        // without edits posts nothing twice.
                        if (dh.get_LinesRowModified(cntrctLindNum, nI)) // original line AND new line (modified)
                        {
                            // A linnum means the row is already stored; a blank linnum means the
                            // row is new in this edit.
                            if (dh.GetValue("sbcgln.linnum").Length > 0)   // edit in Sub Cont Line
                            {
                                // Re-reads the stored version of the row to learn what amount,
                                // contract line and approval state were posted last time.
                                strQry = "Select bdgprc,ctclin,chgsts,vndctc,linref from sbcgln Where linnum = " + MBString.Str_Num_Val(dh.GetValue("sbcgln.linnum")).ToString() + " And recnum = " + MBString.Str_Num_Val(dh.GetValue("sbcgln.recnum")).ToString();
                                string[] arBuffer = new string[6];
                                string[] arQryTkn = new string[2];
                                int[] arBufferIndex = new int[2];
                                nQry = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, strQry, arBuffer, ref strNames, ref nLinLin, ref arBufferIndex, ref arQryTkn, ref nError);
                                // These are reset before the lookup, so a row not found reads as
                                // price 0, status 0 and no contract, meaning nothing was posted
                                // before.
                                nOldPrc = 0;
                                strOldLin = string.Empty;
                                nCstSts = 0;
                                curOldContractNum = 0;
                                strOldRef = string.Empty;
                                if (nQry != 0)
                                {
                                    // Slots 1 to 5 hold bdgprc, ctclin, chgsts, vndctc and linref
                                    // in select order.
                                    nOldPrc = MBString.Str_Num_Val(arBuffer[1]);
                                    strOldLin = arBuffer[2];
                                    nCstSts = (int)MBString.Str_Num_Val(arBuffer[3]);
                                    curOldContractNum = MBString.Str_Num_Val(arBuffer[4]);
                                    strOldRef = arBuffer[5];
                                }
                                nQry = CBFunctions.Dbs_Cls_Qry(ref nLinLin, arQryTkn);
                                // Example: a stored price of 400 edited to 500 gives a difference
                                // of 100.
                                curUpdateAmount = curLineAmount - nOldPrc;
                                // Same contract and same contract line: the line is adjusted in
                                // place.
                                if (curOldContractNum == curContractRecNum && strOldLin == strCntrctLin)
                                {
                                    // If the row was approved and still is, only the difference is
                                    // applied. If it is newly approved, the full amount is
                                    // applied. If it is no longer approved, the old price is
                                    // reversed.
                                    if (nCstSts == 1 && cstLineSts == 1)
                                    {
                                        curAmountWork = curUpdateAmount;
                                    }
                                    else if (nCstSts != 1 && cstLineSts == 1)
                                    {
                                        curAmountWork = curLineAmount;
                                    }
                                    else if (nCstSts == 1 && cstLineSts != 1)
                                    {
                                        curAmountWork = -nOldPrc;
                                    }
                                    // Does nothing when the amount is 0 or the row has no linref.
                                    UpdateExistingContractLine(curAmountWork, curContractRecNum, strCntrctLinRef,ref subcontractRecordsUpdated);
                                }
                                else
                                {
                                    // The row now points at a different contract or line, so the
                                    // old link is adjusted using the stored linref and the new
                                    // link using the current one.
                                    if (nCstSts == 1 && cstLineSts == 1)
                                    {
                                        if (MBString.Str_Num_Val(strCntrctLin) > 0)
                                        {
                                            // UPDATE FLOW
                                            curAmountWork = -nOldPrc;
                                            // Example: a row moved from contract A to contract B,
                                            // with an old price of 400 and a new price of 500,
                                            // posts −400 to A and +500 to B.
                                            UpdateExistingContractLine(curAmountWork, curOldContractNum, strOldRef,ref subcontractRecordsUpdated);
                                            curAmountWork = curLineAmount;
                                            UpdateExistingContractLine(curAmountWork, curContractRecNum, strCntrctLinRef,ref subcontractRecordsUpdated);
                                        }
                                        else
                                        {
                                            // ADD FLOW
                                            curAmountWork = -nOldPrc;
                                            UpdateExistingContractLine(curAmountWork, curOldContractNum, strOldRef,ref subcontractRecordsUpdated);
                                            // With no contract line given, a new line is created
                                            // on the new contract, and the grid gets its line
                                            // number and linref.
                                            AddLine(curContractRecNum, dh,ref subcontractRecordsUpdated);
                                        }
                                    }
                                    // Newly approved on a changed link: nothing was posted before,
                                    // so only the new side receives the full amount.
                                    if (nCstSts != 1 && cstLineSts == 1)
                                    {
                                        if (MBString.Str_Num_Val(strCntrctLin) > 0)
                                        {
                                            // UPDATE FLOW
                                            curAmountWork = curLineAmount;
                                            UpdateExistingContractLine(curAmountWork, curContractRecNum, strCntrctLinRef,ref subcontractRecordsUpdated);
                                        }
                                        else
                                        {
                                            // ADD FLOW
                                            AddLine(curContractRecNum, dh,ref subcontractRecordsUpdated);

                                        }
                                    }
                                    if (nCstSts == 1 && cstLineSts != 1)
                                    {
                                        // DELETE FLOW
                                        curAmountWork = -nOldPrc;
                                        // The old price is taken off the old contract line through
                                        // the stored linref; the current link is not touched.
                                        UpdateExistingContractLine(curAmountWork, curOldContractNum, strOldRef,ref subcontractRecordsUpdated);
                                    }

                                }
                            }
                            else // Add in new sub cont line
                            {
                                // A new row affects contracts only when it is approved; unapproved
                                // new rows post nothing.
                                if (cstLineSts == 1)
                                {
                                    if (MBString.Str_Num_Val(strCntrctLin) > 0) // Linked to Existing Contract
                                    {// UPDATE FLOW
                                        // A new approved row adds its full budget price to the
                                        // existing contract line.
                                        UpdateExistingContractLine(curLineAmount, curContractRecNum, strCntrctLinRef,ref subcontractRecordsUpdated);
                                    }
                                    else
                                    {
                                        // ADD FLOW
                                        AddLine(curContractRecNum, dh,ref subcontractRecordsUpdated);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Closing branch: a change order that was never saved (recnum 0) has no stored
                // lines to reverse.
                decimal curChgOrdRec = MBString.Str_Num_Val(dh.GetValue("prmchg.recnum"));
                if (curChgOrdRec > 0)
                {
                    // Checks the stored status. Reversal happens only when the stored record was
                    // still below 5, so re-saving an already closed change order changes nothing.
                    // Example: stored status 3 saved as 5 reverses; stored 5 saved as 5 does not.
                    int nCstSvSts = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "prmchg", "status", curChgOrdRec.ToString(), "recnum"));
                    if (nCstSvSts < 5)
                    {
                        UpdateDeletedLinesToRelatedSubContract(ref subcontractRecordsUpdated);
                    }
                }
            }

            // Recomputes tax totals for every contract changed above, only in the Canada edition.
            if (subcontractRecordsUpdated.Count > 0 && Mod_Gate.GetProductEdition() == ProductEdition.Canada)
            {
                foreach (decimal curSubcontractRecord in subcontractRecordsUpdated)
                {
                    UpdateSalesTax(curSubcontractRecord);
                }
            }

            return;
        }
        /// <summary>
        /// Adds a signed amount to the contract line found by linref and to its contract header
        /// totals. Does nothing when the amount is 0 or the reference is empty. Records the
        /// contract number for the later tax pass.
        /// </summary>
        private void UpdateExistingContractLine(decimal curUpdateAmount, decimal curContractRecNum, string strLineRef, ref List<decimal> subcontractRecordsUpdated)
        {
            string strValTkn = string.Empty;
            decimal curLineAmount = 0;
            decimal curCurChange = 0;
            decimal curCurBilled = 0;
            decimal newAmount = 0;
            decimal newCntrct = 0;
            decimal newBalance = 0;
            decimal curChgTtl = 0;
            decimal curCtcTtl = 0;
            decimal curBalTtl = 0;
            decimal newChgTtl = 0;
            decimal newCtcTtl = 0;
            decimal newBalTtl = 0;
            string strFldStrng = string.Empty;
            string strVal = string.Empty;
            if (curUpdateAmount != 0 && strLineRef.Length > 0)
            {
                // Example: amount 5000, change 0, billed 1000, and +250 give change 250, contract
                // 5250 and remaining 4250.
                strValTkn = CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "sbcnln", "amount,change,billed", strLineRef, "linref");
                curLineAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strValTkn, "\t"));
                curCurChange = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strValTkn, "\t"));
                curCurBilled = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strValTkn, "\t"));
                newAmount = curCurChange + curUpdateAmount;
                newCntrct = curLineAmount + newAmount;
                newBalance = newCntrct - curCurBilled;
                strFldStrng = "change\tcntrct\tremain";
                strVal = newAmount.ToString() + "\t" + newCntrct.ToString() + "\t" + newBalance.ToString();
                mbAPIdbs.Dbs_Upd_Fld(mbAPIGlobal.DtaPth, "sbcnln", ref strFldStrng, ref strVal, strLineRef, "linref");
                // The header is found by the contract number passed in, not by the line's own
                // recnum, so callers must pass the contract that owns strLineRef.
                strValTkn = CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "subcon", "chgttl,ctcttl,balttl", curContractRecNum.ToString(), "recnum");
                curChgTtl = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strValTkn, "\t"));
                curCtcTtl = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strValTkn, "\t"));
                curBalTtl = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strValTkn, "\t"));
                newChgTtl = curChgTtl + curUpdateAmount;
                newCtcTtl = curCtcTtl + curUpdateAmount;
                newBalTtl = curBalTtl + curUpdateAmount;
                strFldStrng = "chgttl\tctcttl\tbalttl";
                strVal = newChgTtl.ToString() + "\t" + newCtcTtl.ToString() + "\t" + newBalTtl.ToString();
                mbAPIdbs.Dbs_Upd_Fld(mbAPIGlobal.DtaPth, "subcon", ref strFldStrng, ref strVal, curContractRecNum.ToString(), "recnum");

                if (!subcontractRecordsUpdated.Contains(curContractRecNum))
                {
                    subcontractRecordsUpdated.Add(curContractRecNum);
                }
            }
        }
        /// <summary>
        /// Appends a new line to the contract when its number is above the company ctcrec value,
        /// and links the current grid row to it. It also raises the contract header totals by the
        /// row's budget price. For numbers at or below ctcrec it does nothing, and the grid row
        /// stays unlinked.
        /// </summary>
        private void AddLine(decimal curContractRecNum, mbAPIDataHandler dh, ref List<decimal> subcontractRecordsUpdated)
        {
            string strQry = string.Empty;
            int nCntrctLinLin = 0;
            int nError = 0;
            int nCntrctLin = 0;
            string strNames = string.Empty;
            decimal curLastLine = 0;
            string strValTkn = string.Empty;
            decimal curChgTtl = 0;
            decimal curCtcTtl = 0;
            decimal curBalTtl = 0;
            decimal newChgTtl = 0;
            decimal newCtcTtl = 0;
            decimal newBalTtl = 0;
            string strFldStrng = string.Empty;
            string strVal = string.Empty;
            string strLinRef = string.Empty;
            decimal curLineAmount = 0;
            decimal bolBase = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "cmpany", "ctcrec", "", ""));
            if (curContractRecNum > bolBase)
            {
                strQry = "Select linnum from sbcnln Where recnum = " + curContractRecNum.ToString() + " Order By linnum";
                string[] arBuffer = new string[2];
                string[] arQryTkn = new string[2];
                int[] arBufferIndex = new int[2];
                nCntrctLinLin = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, strQry, arBuffer, ref strNames, ref nCntrctLin, ref arBufferIndex, ref arQryTkn, ref nError);
                while (nCntrctLinLin != 0)
                {
                    curLastLine = MBString.Str_Num_Val(arBuffer[1]);
                    nCntrctLinLin = CBFunctions.Dbs_Nxt_Qry(0, arBuffer, strNames, nCntrctLin, arBufferIndex, arQryTkn);
                }
                nCntrctLinLin = CBFunctions.Dbs_Cls_Qry(ref nCntrctLin, arQryTkn);
                curLastLine++;
                // The linref is generated once, so the same value goes into the contract line and
                // into the grid row.
                strLinRef = CBFunctions.Create_SubcontractLine_GUID(mbAPIGlobal.DtaPth, null);
                string gstSubject = string.Empty;
                string pstSubject = string.Empty;
                string hstSubject = string.Empty;
                // The subject flags are "Y" or "N" according to the vendor's rates, or empty when
                // the contract has no vendor.
                GetCanadaSalesTaxDefaults(curContractRecNum, out gstSubject, out pstSubject, out hstSubject);
                System.Text.StringBuilder sbLineData = new System.Text.StringBuilder();
                // The record is tab-separated and ends with a carriage return, and its values are
                // positional, so moving or adding one shifts every value after it. The budget
                // price fills three positions and "0" fills two.
                sbLineData.Append(curLastLine.ToString() + "\t");
                sbLineData.Append(dh.GetValue("sbcgln.dscrpt") + "\t");
                sbLineData.Append(dh.GetValue("sbcgln.cstcde") + "\t");
                sbLineData.Append(dh.GetValue("sbcgln.csttyp") + "\t");
                sbLineData.Append("0" + "\t");
                sbLineData.Append(dh.GetValue("sbcgln.bdgprc") + "\t");
                sbLineData.Append(dh.GetValue("sbcgln.bdgprc") + "\t");
                sbLineData.Append(gstSubject + "\t");
                sbLineData.Append(pstSubject + "\t");
                sbLineData.Append(hstSubject + "\t");
                sbLineData.Append("0" + "\t");
                sbLineData.Append(dh.GetValue("sbcgln.bdgprc") + "\t");
                sbLineData.Append(string.Empty + "\t"); // gstamt
                sbLineData.Append(string.Empty + "\t"); // pstamt
                sbLineData.Append(strLinRef + "\r");
                CBFunctions.Dbs_Upd_Str_Single(mbAPIGlobal.DtaPth, "sbcnln", sbLineData.ToString(), curContractRecNum);
                // Writing ctclin and linref back makes later saves treat this row as linked to an
                // existing line rather than adding another.
                dh.PutValue("sbcgln.ctclin", curLastLine.ToString());
                dh.PutValue("sbcgln.linref", strLinRef);
                strValTkn = CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "subcon", "chgttl,ctcttl,balttl", curContractRecNum.ToString(), "recnum");
                curChgTtl = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strValTkn, "\t"));
                curCtcTtl = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strValTkn, "\t"));
                curBalTtl = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strValTkn, "\t"));
                // The header totals grow by the grid row's budget price. Example: a change total
                // of 1000 with a new line of 300 becomes 1300.
                curLineAmount = MBString.Str_Num_Val(dh.GetValue("sbcgln.bdgprc"));
                newChgTtl = curChgTtl + curLineAmount;
                newCtcTtl = curCtcTtl + curLineAmount;
                newBalTtl = curBalTtl + curLineAmount;
                strFldStrng = "chgttl\tctcttl\tbalttl";
                strVal = newChgTtl.ToString() + "\t" + newCtcTtl.ToString() + "\t" + newBalTtl.ToString();
                nCntrctLinLin = mbAPIdbs.Dbs_Upd_Fld(mbAPIGlobal.DtaPth, "subcon", ref strFldStrng, ref strVal, curContractRecNum.ToString(), "recnum");

                if (!subcontractRecordsUpdated.Contains(curContractRecNum))
                {
                    subcontractRecordsUpdated.Add(curContractRecNum);
                }
            }
        }

        /// <summary>
        /// Reverses every stored approved (chgsts 1) sbcgln row of this change order. It reads the
        /// database rather than the grid, so it undoes exactly what earlier saves posted. It is
        /// used both for deletion and for the first save at closed status.
        /// </summary>
        private void UpdateDeletedLinesToRelatedSubContract(ref List<decimal> subcontractRecordsUpdated)
        {
            decimal curChgOrdRec = 0;
            string strQry = string.Empty;
            int nLinLin = 0;
            int nLinNum = 0;
            int nError = 0;
            string strFldStrng = string.Empty;
            string strCntrctLinRef = string.Empty;
            decimal curBdgPrc = 0;
            decimal curCntrctRec = 0;
            decimal curUpdateAmount = 0;
            curChgOrdRec = MBString.Str_Num_Val(baseDH.GetValue("prmchg.recnum"));
            strFldStrng = "bdgprc,linref,vndctc";
            // The change-order recnum comes from baseDH. A value of 0 selects rows with recnum 0.
            strQry = "Select " + strFldStrng + " from sbcgln Where recnum = " + curChgOrdRec.ToString() + " And chgsts = 1";
            string[] arBufferCnl = new string[4];
            string[] arQryTkn = new string[2];
            int[] arBufferClIx = new int[2];
            nLinLin = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, strQry, arBufferCnl, ref strFldStrng, ref nError, ref arBufferClIx, ref arQryTkn, ref nLinNum);
            while (nLinLin != 0)
            {
                // Slots 1 to 3 hold bdgprc, linref and vndctc in the order listed in strFldStrng.
                curBdgPrc = MBString.Str_Num_Val(arBufferCnl[1]);
                curCntrctRec = MBString.Str_Num_Val(arBufferCnl[3]);
                strCntrctLinRef = arBufferCnl[2];

                // Rows with no contract link or a zero price are skipped, matching the early exit
                // in UpdateExistingContractLine.
                if (strCntrctLinRef.Length > 0 && curBdgPrc != 0)
                {
                    curUpdateAmount = -curBdgPrc;
                    UpdateExistingContractLine(curUpdateAmount, curCntrctRec, strCntrctLinRef, ref subcontractRecordsUpdated);
                }

                // Fetches the next row into the same buffer; a return of 0 ends the loop.
                nLinLin = CBFunctions.Dbs_Nxt_Qry(0, arBufferCnl, strFldStrng, nError, arBufferClIx, arQryTkn);
            }
            nLinLin = CBFunctions.Dbs_Cls_Qry(ref nError, arQryTkn);
        }
        
        /// <summary>
        /// Each flag is "Y" when the contract vendor's rate for that tax is above zero and "N"
        /// otherwise. All three stay empty when the contract's vendor number is not positive.
        /// </summary>
        private void GetCanadaSalesTaxDefaults(decimal ContractRecNum, out string gstSubject, out string pstSubject, out string hstSubject)
        {
            gstSubject = string.Empty;
            pstSubject = string.Empty;
            hstSubject = string.Empty;

            // A contract whose vendor number is not positive, for example one not found, leaves
            // all three flags empty.
            decimal vendorNumber = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "subcon", "vndnum", ContractRecNum.ToString(), "recnum"));

            if (vendorNumber > 0)
            {
                decimal gstRate, pstRate, hstRate = 0;
                bool useAlternateSalesTax = false;

                ZalriRix.DB.DataFunctions.GetVendorCanadaSalesTaxRates(mbAPIGlobal.DtaPth, vendorNumber,
                                    out gstRate,
                                    out pstRate,
                                    out hstRate,
                                    out useAlternateSalesTax);

                // GST is Subject if rate is greater than zero
                if (gstRate > 0) { gstSubject = "Y"; }
                else { gstSubject = "N"; }

                // PST is Subject if rate is greater than zero
                if (pstRate > 0) { pstSubject = "Y"; }
                else { pstSubject = "N"; }

                // HST is Subject if rate is greater than zero
                if (hstRate > 0) { hstSubject = "Y"; }
                else { hstSubject = "N"; }
            }
        }

        /// <summary>
        /// Recomputes the contract's GST, PST and HST totals from its lines' contract amounts and
        /// subject flags at the vendor's rates. Each line's tax is rounded to 2 places away from
        /// zero before summing. Skipped entirely when the contract has no positive vendor number.
        /// </summary>
        private void UpdateSalesTax(decimal subcontractRecord)
        {
            decimal vendorNumber = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(mbAPIGlobal.DtaPth, "subcon", "vndnum", subcontractRecord.ToString(), "recnum"));

            if (vendorNumber > 0)
            {
                bool vendorAlternateSalesTax = false;
                decimal gstRate = 0M, pstRate = 0M, hstRate = 0M;
                ZalriRix.DB.DataFunctions.GetVendorCanadaSalesTaxRates(mbAPIGlobal.DtaPth, vendorNumber,
                                    out gstRate,
                                    out pstRate,
                                    out hstRate,
                                    out vendorAlternateSalesTax);

                // The selected columns land in buffer slots 1 to 4 in the order listed here.
                string qry = "sbcnln.cntrct,sbcnln.gstsbj,sbcnln.pstsbj,sbcnln.hstsbj";
                string strQry = "Select " + qry + " from sbcnln,subcon,sbcnln Inner Join subcon On subcon.recnum = sbcnln.recnum Where subcon.recnum = " + subcontractRecord.ToString();
                string[] arBufferSales = new string[5];
                int[] arBufferIndex = new int[3];
                string[] arQryTkn = new string[3];
                int nQry1 = 0, nQryProc = 0, nErrProc = 0;
                nQry1 = CBFunctions.Dbs_Opn_Qry(0, mbAPIGlobal.DtaPth, strQry,
                                arBufferSales, ref qry, ref nQryProc, ref arBufferIndex, ref arQryTkn, ref nErrProc);

                decimal subcontractTotalGST = 0M;
                decimal subcontractTotalPST = 0M;
                decimal subcontractTotalHST = 0M;
                decimal lineAmount;
                bool linegstSubject, linepstSubject, linehstSubject;
                while (nQry1 != 0)
                {
                    lineAmount = MBString.Str_Num_Val(arBufferSales[1]);
                    // The flags are compared after ToUpper, so "y" counts as subject. Any other
                    // value, including empty, means not subject.
                    linegstSubject = arBufferSales[2].ToUpper() == "Y";
                    linepstSubject = arBufferSales[3].ToUpper() == "Y";
                    linehstSubject = arBufferSales[4].ToUpper() == "Y";
                    decimal lineGST = 0M;

                    if (linegstSubject)
                    {
                        // Example: 1234.50 at 5% is 61.725, which rounds away from zero to 61.73.
                        // lineGST stays 0 when the line is not GST-subject, so alternate PST then
                        // uses the line amount alone.
                        lineGST = Math.Round(((lineAmount * gstRate) / 100), 2, MidpointRounding.AwayFromZero);
                        subcontractTotalGST += lineGST;
                    }
                    if (linepstSubject)
                    {
                        if (vendorAlternateSalesTax)
                        {
                            // With the alternate setting, PST is charged on the line amount plus
                            // this line's GST. For example, a line of 100 at 5% GST and 7% PST
                            // gives GST 5.00 and PST 7.35.
                            subcontractTotalPST += Math.Round((((lineAmount + lineGST) * pstRate) / 100), 2, MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            // Standard PST is charged on the line amount only. Example: 100 at 7%
                            // gives 7.00.
                            subcontractTotalPST += Math.Round(((lineAmount * pstRate) / 100), 2, MidpointRounding.AwayFromZero);
                        }
                    }
                    if (linehstSubject)
                    {
                        // HST is figured on the line amount alone. Example: 100 at 13% gives
                        // 13.00.
                        subcontractTotalHST += Math.Round(((lineAmount * hstRate) / 100), 2, MidpointRounding.AwayFromZero);
                    }

                    nQry1 = CBFunctions.Dbs_Nxt_Qry(0, arBufferSales, qry, nQryProc, arBufferIndex, arQryTkn);
                }
                nQry1 = CBFunctions.Dbs_Cls_Qry(ref nQryProc, arQryTkn);

                // Create update string for Subcontract taxes
                string updateStrFlds = "gstamt\tpstamt\thstamt";
                // The sums replace the contract's stored tax amounts rather than being added to
                // them, so repeated runs give the same result.
                string updateValues = subcontractTotalGST.ToString() + "\t" + subcontractTotalPST.ToString() + "\t" + subcontractTotalHST.ToString();
                mbAPIdbs.Dbs_Upd_Fld(mbAPIGlobal.DtaPth, "subcon", ref updateStrFlds, ref updateValues, subcontractRecord.ToString(), "recnum");
            }
        }

        /// <summary>
        /// Always returns false; nothing is published.
        /// </summary>
        public bool publishData()
        {
            bool fRet = false;
            return fRet;
        }
    }
}
