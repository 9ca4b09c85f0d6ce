/*
 * Keeps stock quantities, cost lots and inventory history in step with inventory postings, audits
 * them, and prints the coded inventory reports. Mov_Inv applies grid lines that move parts between
 * invqty locations and adjusts tkfprt totals and average cost. It hands lot work to Inv_Stock and
 * Inv_Pull, or to Inv_Void_Pull and Inv_Void_Stock, which keep invbal lots and invout consumption
 * rows matched; Inv_Hst records the same lines in invhst, and Rev_Hst turns them back into void
 * lines for Mov_Inv. Inv_Audit rebuilds location quantities from invqty and invhst through
 * CalculatePartQuantities, checks lots, serials and the inventory ledger account, and can post a
 * balancing entry. The report methods share one lazily opened connection that EndReport closes,
 * and point the ReportPrinting criteria boxes at their own columns before putting the saved
 * DataField values back.
 */
using System;
using PeriodHelper = ZalriRix.BusinessLogic.PeriodHelper;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.ReportManager;
using InvPartQtyTotal = ZalriRix.BusinessLogic.InventoryProcessor.InvPartQtyTotal;

namespace ZalriRix.MasterBuilder.Posting
{
    /// <summary>
    /// Every member is static, so the report connection, the drill-down controller and the drill
    /// report file name are shared by all callers of this class.
    /// </summary>
    internal class InventoryProcessor
    {
        // The coded inventory reports read through one connection to the open company: it is
        // opened by the first report call that needs it and closed when the report ends.
        private static NorveTor.SQL.Connection reportConnection;

        /// <summary>
        /// Creates the report connection through the DatabaseConnection singleton on first use. The
        /// getter only tests for null, so EndReport must clear the field after disposing it, or the
        /// next report would be handed a disposed connection.
        /// </summary>
        private static NorveTor.SQL.Connection ReportConnection
        {
            get
            {
                if (reportConnection == null)
                {
                    reportConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection();
                }
                return reportConnection;
            }
        }

        /// <summary>
        /// Ends the current coded report through Rpt_End_Rpt on the shared connection, passing the
        /// running header text by ref. If nothing opened the connection yet, the getter creates one
        /// just for this call.
        /// </summary>
        private static void EndReport(ref string tmp)
        {
            try
            {
                ReportUtilities.Rpt_End_Rpt(ReportConnection, ref tmp);
            }
            finally
            {
                // The finally block disposes and forgets the connection even when Rpt_End_Rpt
                // throws, so the next report starts with a fresh one. Rpt12010441 ends a report
                // per location, so its next location reopens the connection through the getter.
                reportConnection.Dispose();
                reportConnection = null;
            }
        }

        /// <summary>
        /// Controller handed to CodedReportMiracleWorker for drill-down links on printed lines. The
        /// drill-capable reports overwrite it on entry, and their one-argument overloads pass null;
        /// Rpt12010441 neither sets nor reads it.
        /// </summary>
        public static DrillDown.Controller mDrillDownController = null;
        /// <summary>
        /// Report file passed to CodedReportMiracleWorker when a column drills into another report.
        /// Rpt12010421 and Rpt12010431 set one file and Rpt12010351 another; the transaction
        /// reports pass an empty file name instead and leave this field as it was.
        /// </summary>
        public static string mDrillReportRPF = string.Empty;

        /// <summary>
        /// Adds one line's quantity into a 1-based list of per-part totals; slot 0 of Part is never
        /// read or written. A part already in the list has the quantity merged in and
        /// blnConsolidatedParts set to true; a new part is appended one slot past the current upper
        /// bound and the flag is left alone. Part is by ref because Array.Resize replaces the
        /// array.
        /// </summary>
        public static void Consolidate_Part_Qty(decimal curLinePartNum, double dblLinePartQty, ref bool blnConsolidatedParts, ref InvPartQtyTotal[] Part)
        {
            int intArraySize = 0;

            // A zero part number or a zero quantity has nothing to add, so the list and the flag
            // stay unchanged.
            if (curLinePartNum == 0 || dblLinePartQty == 0)
            {
                return;
            }

            int ORDTotCnt = 0;
            
            // Linear search from slot 1 that stops at the first slot holding the same part number.
            // ORDTotCnt stays 0 when no slot matches, which the code below treats as a new part.
            for (int ORDCnt = 1; ORDCnt <= Part.GetUpperBound(0); ORDCnt++)
            {
                if (curLinePartNum == Part[ORDCnt].curPartNum)
                {
                    ORDTotCnt = ORDCnt;
                    
                    break;
                }
            }
            
            if (ORDTotCnt > 0)
            {
                if (dblLinePartQty > 0 || Part[ORDTotCnt].dblPartQty < 0)
                {
                    Part[ORDTotCnt].dblPartQty += dblLinePartQty;
                    blnConsolidatedParts = true;
                }
            }
            else
            {
                // Example: with slots 0 to 2 in use, GetUpperBound gives 2, intArraySize becomes
                // 3, the array grows to length 4 and the new part lands in slot 3. A Part holding
                // only slot 0 gets its first part in slot 1.
                intArraySize = Part.GetUpperBound(0) + 1;
                Array.Resize(ref Part, intArraySize + 1);
                Part[intArraySize].curPartNum = curLinePartNum;
                Part[intArraySize].dblPartQty = dblLinePartQty;
            }
        }
        
        /// <summary>
        /// Sums the open quantity on outstanding order lines for part Prt by walking a query file
        /// sorted by part number, in step with the caller's own part loop, which is also sorted
        /// ascending. Pfn is the last read result and is by ref, so once the file is exhausted
        /// every later call returns 0 at once. PchOrd is 0 when Pfn is already 0 or no row matches
        /// Prt.
        /// </summary>
        private static void GetOrdQty(ref decimal PchOrd, ref int Pfn, string[] FldDtl, ref decimal LstRcd, string QryFil2, int FilNum2, decimal Prt)
        {
            PchOrd = 0;
            if (Pfn != 0)
            {
                while (true)
                {
                    // The order file is sorted ascending by part, so a row with a higher part
                    // number means no more rows for Prt; returning here leaves that row unconsumed
                    // for the caller's next, higher part.
                    if (StringUtilities.MBString.Str_Num_Val(FldDtl[2]) > Prt)
                    {
                        return;
                    }
                    
                    // Rows for lower part numbers fall through and are skipped by the read below;
                    // that covers order lines for parts the caller's own query never returned.
                    if (StringUtilities.MBString.Str_Num_Val(FldDtl[2]) == Prt)
                    {
                        // A line's open quantity is the third field minus the fourth and fifth, in
                        // the query's column order. Example: fields of 100, 40 and 10 add 50 to
                        // PchOrd.
                        PchOrd += StringUtilities.MBString.Str_Num_Val(FldDtl[3]) - StringUtilities.MBString.Str_Num_Val(FldDtl[4]) - StringUtilities.MBString.Str_Num_Val(FldDtl[5]);
                    }
                    
                    // Reads the next order row; a zero result means the file is exhausted, which
                    // also ends every later call through the Pfn test above.
                    Pfn = DBFunctions.Dbs_Nxt_Fil(QryFil2, FilNum2, ref FldDtl);
                    if (Pfn == 0)
                    {
                        break;
                    }
                    // LstRcd follows the first field of each row read. In the report callers this
                    // is currLastRecord, which they reset at the top of each part group, so the
                    // overwrite does not cut their grouping short.
                    LstRcd = StringUtilities.MBString.Str_Num_Val(FldDtl[1]);
                }
                // Reached only after the break on an exhausted file; a return on a higher part
                // skips this, so LstRcd then keeps that row's first field.
                LstRcd = -1m;
            }
        }
        
        /// <summary>
        /// Checks each consolidated part total against the part's stored qtyohn and stops at the
        /// first shortage. Returns true when a shortage was found and shown, false when every
        /// positive total fits; zero and negative totals are not checked. Slot 0 of Part is
        /// skipped, matching Consolidate_Part_Qty.
        /// </summary>
        public static bool Vfy_Total_Qty(bool blnPostArc, InvPartQtyTotal[] Part)
        {
            string strArcMsg = string.Empty;
            string strTemp = string.Empty;
            string strDesc = string.Empty;
            double dblTemp = 0;
            
            if (blnPostArc)
            {
                strArcMsg = " in the archive";
            }
            
            for (int intCnt = 1; intCnt <= Part.GetUpperBound(0); intCnt++)
            {
                if (Part[intCnt].dblPartQty > 0)
                {
                    // One lookup by recnum returns prtnme and qtyohn tab-separated; the two
                    // Str_Nxt_Str calls take them off strTemp in that order.
                    strTemp = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "tkfprt", "prtnme,qtyohn", Part[intCnt].curPartNum.ToString(), "recnum");
                    strDesc = StringUtilities.MBString.Str_Nxt_Str(1, ref strTemp, "\t");
                    dblTemp = (double)StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref strTemp, "\t"));
                    
                    // Example: a total of 12 against a stored qtyohn of 10 shows the message with
                    // 10 and returns true at once, so later parts are not checked.
                    if (Part[intCnt].dblPartQty > dblTemp)
                    {
                        MBMessageBox.mbMsgBox("Unable to continue: Insufficient quantity in stock for Part " + Part[intCnt].curPartNum.ToString().Trim() + " - " + strDesc + strArcMsg + ".\rThis part has only " + dblTemp.ToString() + " item(s) in stock.");
                        return true;
                    }
                }
            }
            
            return false;
        }
        
        /// <summary>
        /// Rejects a zero inventory line value by showing the message with the part number and
        /// strArcMsg and returning true. Any nonzero value, negative included, returns false
        /// without a message.
        /// </summary>
        public static bool Vfy_Valid_Line_Value(decimal curInvLinValue, decimal curPartNum, string strArcMsg)
        {
            bool blnInvalidFlag = false;
            
            if (curInvLinValue == 0)
            {
                MBMessageBox.mbMsgBox("Unable to save: Invalid inventory quantity" + strArcMsg + " for Part# " + curPartNum.ToString() + ". Open Inventory Audit (menu 12-5), and click the Audit button.");
                blnInvalidFlag = true;
            }
            
            return blnInvalidFlag;
        }
        
        /// <summary>
        /// Takes as much of curQtyBalance as one invbal lot can give. strSort carries the lot as
        /// recnum, a tab, then qtyrmn. The lot's qtyrmn is rewritten with what is left, an invout
        /// row records the quantity taken, and curQtyBalance comes back lowered by that amount,
        /// reaching 0 once the request is covered.
        /// </summary>
        private static void Inv_Pull_Dtl(decimal curPrtNum, string strSort, ref decimal curQtyBalance, int intSrcNum, decimal curLgrRef, bool blnVoid)
        {
            string[] strInvOut = new string[8];
            string strRemain = string.Empty;
            decimal curStock = 0;
            string strBalRec = StringUtilities.MBString.Str_Nxt_Str(1, ref strSort, "\t");
            decimal curInvQty = StringUtilities.MBString.Str_Num_Val(strSort);
            
            // Strictly greater means the lot is emptied and more is still needed from later lots;
            // an equal request goes to the else branch, which also empties the lot. Example:
            // balance 10 against a lot of 4 takes 4, writes qtyrmn 0 and leaves 6; balance 6
            // against a lot of 8 takes 6, writes qtyrmn 2 and leaves 0.
            if (curQtyBalance > curInvQty)
            {
                curQtyBalance = curQtyBalance - curInvQty;
                curStock = curInvQty;
                strRemain = "0";
            }
            else
            {
                curStock = curQtyBalance;
                strRemain = (curInvQty - curStock).ToString();
                curQtyBalance = 0;
            }
            
            // The lot row is found by its recnum; strRemain is written as text, "0" when the lot
            // is emptied.
            DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "invbal", "qtyrmn", strRemain, strBalRec, "recnum");
            
            //Save to InvOut
            strInvOut[1] = strBalRec;
            // Slots 1 to 7 hold the lot recnum, the part, the quantity taken, the current date,
            // the void flag, the source number and the ledger reference. Inv_Void_Pull later finds
            // these rows by part and ledger reference and reads the lot recnum back from the
            // recnum column.
            strInvOut[2] = curPrtNum.ToString();
            strInvOut[3] = curStock.ToString();
            strInvOut[4] = MBDate.CurDte();
            
            // The flag is "1" for an ordinary pull and "2" for one made while voiding, as
            // Inv_Void_Stock does for every pull it starts.
            if (!blnVoid)
            {
                strInvOut[5] = "1";
            }
            else
            {
                strInvOut[5] = "2";
            }
            
            strInvOut[6] = intSrcNum.ToString();
            strInvOut[7] = curLgrRef.ToString();
            CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "invout", strInvOut);
        }
        
        /// <summary>
        /// Creates a new invbal lot for a stocked quantity, except for method 1, which keeps no
        /// lots. Slot 1 is left unset; slots 2 to 9 take the part, the quantity twice, the current
        /// date, a time text, the unit price, the source number and the ledger reference. Inv_Pull
        /// later consumes lots in trndte and trntme order, and Inv_Void_Stock finds them again by
        /// part and ledger reference.
        /// </summary>
        public static void Inv_Stock(int intInvMethod, decimal curPrtNum, decimal curQty, double dblPrc, int intSrcNum, decimal curLgrRef)
        {
            string[] strInvBal = new string[10];
            
            // Inv_Pull, Inv_Void_Pull and Inv_Void_Stock return early for the same method value,
            // so none of the lot methods act under method 1.
            if (intInvMethod == 1)
            {
                return;
            }
            
            strInvBal[2] = curPrtNum.ToString();
            // The same quantity goes into slots 3 and 4. Inv_Void_Stock treats lots whose qtyrmn
            // equals trnqty as untouched, and Inv_Pull_Dtl only ever lowers qtyrmn.
            strInvBal[3] = curQty.ToString();
            strInvBal[4] = curQty.ToString();
            strInvBal[5] = MBDate.CurDte();
            // Hours, minutes and seconds are written one after another with no padding or
            // separator.
            strInvBal[6] = System.DateTime.Now.TimeOfDay.Hours.ToString() + System.DateTime.Now.TimeOfDay.Minutes.ToString() + System.DateTime.Now.TimeOfDay.Seconds.ToString();
            strInvBal[7] = dblPrc.ToString();
            strInvBal[8] = intSrcNum.ToString();
            strInvBal[9] = curLgrRef.ToString();
            
            CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "invbal", strInvBal);
        }
        
        /// <summary>
        /// Undoes the lot consumption recorded for one part and ledger reference: every invout row
        /// found adds its quantity back to the qtyrmn of the lot it names, then those invout rows
        /// are deleted. Returns at once for method 1. Example: an invout row of 3 against a lot
        /// with qtyrmn 2 sets that qtyrmn to 5.
        /// </summary>
        public static void Inv_Void_Pull(int intInvMethod, decimal curPrtNum, decimal curLgrRef)
        {
            int intRcdCnt = 0;
            int intFilNum = 0;
            int intRet = 0;
            decimal curQty = 0;
            
            //Quick exit
            if (intInvMethod == 1)
            {
                return;
            }
            
            string strQryFld = "recnum,trnqty";
            // The same query text is reused for the delete after the loop, so the delete matches
            // the same rows by part and ledger reference.
            string strQry = "Select " + strQryFld + " from invout Where invout.prtnum = " + curPrtNum.ToString() + " and invout.lgrref = " + curLgrRef.ToString();
            string[] strRtnQry = new string[3];
            string[] strData = new string[2];
            int[] intRcd = new int[2];
            
            intRcdCnt = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, strQry, strRtnQry, ref strQryFld, ref intFilNum, ref intRcd, ref strData, ref intRet);
            
            // The loop runs while a row is loaded; strRtnQry[1] is the lot recnum written by
            // Inv_Pull_Dtl and strRtnQry[2] the quantity taken from it.
            while (intRcdCnt != 0)
            {
                // The lot's current qtyrmn is read again for every row, so two invout rows against
                // the same lot both add back in turn.
                curQty = StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "invbal", "qtyrmn", StringUtilities.MBString.Str_Num_Val(strRtnQry[1]).ToString(), "recnum"));
                curQty = curQty + StringUtilities.MBString.Str_Num_Val(strRtnQry[2]);
                
                DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "invbal", "qtyrmn", curQty.ToString(), StringUtilities.MBString.Str_Num_Val(strRtnQry[1]).ToString(), "recnum");
                
                intRcdCnt = CBFunctions.Dbs_Nxt_Qry(0, strRtnQry, strQryFld, intFilNum, intRcd, strData);
            }
            
            // After the query is closed, every invout row matching strQry is deleted with the same
            // condition, so the consumption records go while the restored lot quantities stay.
            intRcdCnt = CBFunctions.Dbs_Cls_Qry(ref intFilNum, strData);
            
            //Clear InvOut file
            CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "invout", strQry);
        }
        
        /// <summary>
        /// Reverses the lots created for a part by one stocking ledger reference. It loads every
        /// invbal lot with this part and reference; if none was consumed they are simply deleted.
        /// Otherwise each lot's remainder is pulled out of that lot and the consumed amount is
        /// pulled from the part's other lots, all as void pulls, so the voided lots end with qtyrmn
        /// 0. Returns at once for method 1.
        /// </summary>
        public static void Inv_Void_Stock(int intInvMethod, decimal curPrtNum, int intSrcNum, decimal curLgrRef)
        {
            int intRcdCnt = 0;
            int intFilNum = 0;
            int intRet = 0;
            string[] strData = new string[2];
            decimal curRet = 0;
            int intBalCnt = 0;
            decimal[] curBalRec = null;
            decimal[] curQtyRmn = null;
            decimal[] curQty = null;
            decimal curTotRmn = 0;
            decimal curTotQty = 0;
            
            //Quick exit
            if (intInvMethod == 1)
            {
                return;
            }
            
            string strQryFld = "recnum,qtyrmn,trnqty";
            // Lots are matched by part and ledger reference. The arrays filled below are 1-based,
            // with slot 0 unused, like the other lists in this class.
            string strQry = "Select " + strQryFld + " from invbal Where invbal.prtnum = " + curPrtNum.ToString() + " and invbal.lgrref = " + curLgrRef.ToString();
            string[] strRtnQry = new string[4];
            string[] strQryData = new string[2];
            int[] intRcd = new int[2];
            
            intRcdCnt = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, strQry, strRtnQry, ref strQryFld, ref intFilNum, ref intRcd, ref strQryData, ref intRet);
            
            while (intRcdCnt != 0)
            {
                // Each row grows the three parallel arrays by one; they start null, and
                // Array.Resize on a null reference creates a new array, so the first row gives
                // length 2.
                intBalCnt++;
                
                Array.Resize(ref curBalRec, intBalCnt + 1);
                Array.Resize(ref curQtyRmn, intBalCnt + 1);
                Array.Resize(ref curQty, intBalCnt + 1);
                curBalRec[intBalCnt] = StringUtilities.MBString.Str_Num_Val(strRtnQry[1]);
                curQtyRmn[intBalCnt] = StringUtilities.MBString.Str_Num_Val(strRtnQry[2]);
                curQty[intBalCnt] = StringUtilities.MBString.Str_Num_Val(strRtnQry[3]);
                // Totals over all matched lots; equal totals mean nothing was taken from any of
                // them.
                curTotRmn = curTotRmn + curQtyRmn[intBalCnt];
                curTotQty = curTotQty + curQty[intBalCnt];
                
                intRcdCnt = CBFunctions.Dbs_Nxt_Qry(0, strRtnQry, strQryFld, intFilNum, intRcd, strQryData);
            }
            
            intRcdCnt = CBFunctions.Dbs_Cls_Qry(ref intFilNum, strQryData);
            
            //Clear InvBal file
            if (curTotRmn == curTotQty)
            {
                // No lot was consumed, so deleting them undoes the stocking completely. With no
                // matching lots both totals are 0, so this branch also covers that case and the
                // delete finds nothing.
                CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "invbal", strQry);
                return;
            }
            
            //Take on what was removed
            for (int intCnt = 1; intCnt <= intBalCnt; intCnt++)
            {
                // Only lots with something left are pulled. Passing the lot's own qtyrmn as the
                // request empties exactly that lot and writes a void invout row for it. Example: a
                // lot with trnqty 10 and qtyrmn 4 has 4 pulled here, and the 6 already consumed is
                // then taken from the part's other lots by the Inv_Pull call below.
                if (curQtyRmn[intCnt] > 0)
                {
                    strData[1] = curBalRec[intCnt].ToString() + "\t" + curQtyRmn[intCnt].ToString();
                    curRet = curQtyRmn[intCnt];
                    Inv_Pull_Dtl(curPrtNum, strData[1], ref curRet, intSrcNum, curLgrRef, true);
                }
            }
            
            //Now deal with what was consumed
            Inv_Pull(intInvMethod, curPrtNum, curTotQty - curTotRmn, intSrcNum, curLgrRef, true);
        }
        
        /// <summary>
        /// Consumes curQty of a part from its invbal lots that still hold stock, lot by lot through
        /// Inv_Pull_Dtl, returning as soon as the request is covered. Method 1 returns at once;
        /// method 2 takes from the newest lot first, any other method from the oldest first. If the
        /// lots hold less than curQty, every lot is emptied and the method returns after the last
        /// one.
        /// </summary>
        public static void Inv_Pull(int intInvMethod, decimal curPrtNum, decimal curQty, int intSrcNum, decimal curLgrRef, bool blnVoid)
        {
            int intRcdCnt = 0;
            int intFilNum = 0;
            int intRet = 0;
            string strQry = string.Empty;
            string strQryFld = string.Empty;
            int intBalCnt = 0;
            string[] strBalRec = new string[1];
            
            //Quick exit
            if (intInvMethod == 1)
            {
                return;
            }
            
            strQryFld = "recnum,qtyrmn";
            // Only lots with qtyrmn above 0, ordered oldest first by trndte then trntme; method 2
            // reverses the walk below rather than the query.
            strQry = "Select " + strQryFld + " from invbal Where invbal.prtnum = " + curPrtNum.ToString() + " And invbal.qtyrmn > 0 Order by invbal.trndte,invbal.trntme";
            string[] strRtnQry = new string[3];
            string[] strData = new string[2];
            int[] intRcd = new int[2];
            
            intRcdCnt = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, strQry, strRtnQry, ref strQryFld, ref intFilNum, ref intRcd, ref strData, ref intRet);
            
            while (intRcdCnt != 0)
            {
                intBalCnt++;
                
                // Each lot is copied into strBalRec as recnum, a tab and qtyrmn, and the query is
                // closed before the first lot is updated. strBalRec starts with length 1, so the
                // lots occupy slots 1 onward.
                Array.Resize(ref strBalRec, intBalCnt + 1);
                strBalRec[intBalCnt] = strRtnQry[1] + "\t" + strRtnQry[2];
                intRcdCnt = CBFunctions.Dbs_Nxt_Qry(0, strRtnQry, strQryFld, intFilNum, intRcd, strData);
            }
            
            intRcdCnt = CBFunctions.Dbs_Cls_Qry(ref intFilNum, strData);
            // curQtyBalance is the part of the request still to take; each Inv_Pull_Dtl call
            // lowers it by that lot's share.
            decimal curQtyBalance = curQty;
            
            // Method 2 walks from the last lot read back to the first. Example: lots of 5 (older)
            // and 3 (newer) and a request of 4: method 2 empties the newer lot and takes 1 from
            // the older, leaving 4 there; any other method takes all 4 from the older lot, leaving
            // 1.
            if (intInvMethod == 2)
            {
                for (intBalCnt = strBalRec.GetUpperBound(0); intBalCnt >= 1; intBalCnt--)
                {
                    Inv_Pull_Dtl(curPrtNum, strBalRec[intBalCnt], ref curQtyBalance, intSrcNum, curLgrRef, blnVoid);
                    
                    if (curQtyBalance == 0)
                    {
                        return;
                    }
                }
            }
            else
            {
                for (intBalCnt = 1; intBalCnt <= strBalRec.GetUpperBound(0); intBalCnt++)
                {
                    Inv_Pull_Dtl(curPrtNum, strBalRec[intBalCnt], ref curQtyBalance, intSrcNum, curLgrRef, blnVoid);
                    
                    if (curQtyBalance == 0)
                    {
                        return;
                    }
                }
            }
        }
        
        /// <summary>
        /// Checks whether a quantity change for a part at a location may be saved, showing messages
        /// and prompts. Returns -1 when it must not; otherwise the value left in RetVfy, which is 0
        /// when no location query ran and otherwise what the last query call returned. A positive
        /// ExtQty is checked against stock at the part and the location; a negative ExtQty with a
        /// ledger reference is checked for the invout records a void needs.
        /// </summary>
        public static int Vfy_Ivt(int intPstArc, decimal ExtQty, decimal PrtNum, decimal LocNum, bool blnInvWarn, int intInvMethod, decimal curLgrRef)
        {
            int RetVfy = 0;
            decimal QtyAvail = 0;
            decimal QtyInLoc = 0;
            int RecStat = 0;
            int RecCnt = 0;
            string QryRd = string.Empty;
            string QryFld = string.Empty;
            string DesQry = string.Empty;
            int intStkItem = 0;
            decimal curQtyOnHand = 0;
            // One lookup returns prtnme, qtyohn and stkitm tab-separated; the three Str_Nxt_Str
            // calls take them in that order.
            string strPart = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "tkfprt", "prtnme,qtyohn,stkitm", PrtNum.ToString(), "recnum");
            
            string strDesc = StringUtilities.MBString.Str_Nxt_Str(1, ref strPart, "\t");
            curQtyOnHand = StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref strPart, "\t"));
            intStkItem = (int)StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref strPart, "\t"));
            
            if (intPstArc != 0)
            {
                DesQry = " in the archive";
            }
            
            // An empty description is taken to mean the lookup found no part, so the change is
            // refused before any stock check.
            if (strDesc.Length == 0)
            {
                MBMessageBox.mbMsgBox("Unable to continue: Inventory cannot be adjusted because Part# " + PrtNum.ToString().Trim() + DesQry + " has been removed from the database.");
                return -1;
            }
            
            // Parts with stkitm 0 are refused with -1 before any quantity check.
            if (intStkItem == 0)
            {
                MBMessageBox.mbMsgBox("Unable to continue: Part# " + PrtNum.ToString().Trim() + DesQry + " is not marked as a stock item in option 9-2.");
                return -1;
            }
            
            // Quantity checks apply only to stock leaving a real location; an ExtQty of 0 or less,
            // or location 0, goes straight to the void check below.
            if (ExtQty > 0 && LocNum > 0)
            {
                QryFld = "qtyohn,qtyavl";
                QryRd = "Select " + QryFld + " From invqty where prtnum = " + PrtNum.ToString() + " And locnum = " + LocNum.ToString();
                string[] QryRdFld = new string[3];
                string[] RdData = new string[2];
                int[] FldAdr = new int[2];
                RetVfy = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, QryRd, QryRdFld, ref QryFld, ref RecCnt, ref FldAdr, ref RdData, ref RecStat);
                
                // With no invqty row for this part and location, QtyInLoc and QtyAvail stay 0, so
                // any outgoing quantity then meets the location prompts below.
                if (RetVfy != 0)
                {
                    QtyInLoc = StringUtilities.MBString.Str_Num_Val(QryRdFld[1]);
                    QtyAvail = StringUtilities.MBString.Str_Num_Val(QryRdFld[2]);
                    RetVfy = CBFunctions.Dbs_Cls_Qry(ref RecCnt, RdData);
                }
                
                // The part-wide qtyohn is a hard limit and is checked before the location
                // warnings. Example: ExtQty 8 with qtyohn 5 is refused whatever the location
                // holds.
                if (ExtQty > curQtyOnHand)
                {
                    MBMessageBox.mbMsgBox("Unable to continue: Insufficient quantity in stock for Part " + PrtNum.ToString().Trim() + " - " + strDesc + DesQry + ".\rThis part has only " + curQtyOnHand.ToString().Trim() + " item(s) in stock.");
                    return -1;
                }
                
                // Location shortfalls only warn, and only when blnInvWarn is set; the user may
                // accept them. Location qtyohn is tested first, and the qtyavl test runs only when
                // the location has enough on hand.
                if (blnInvWarn)
                {
                    if (ExtQty > QtyInLoc)
                    {
                        // A No answer returns -1 at once, skipping the void check below.
                        if (MBMessageBox.mbMsgBox("Warning: Insufficient quantity in stock at Location# " + LocNum.ToString().Trim() + " for Part " + PrtNum.ToString().Trim() + " - " + strDesc + DesQry + ".\rThis location has only " + QtyInLoc.ToString().Trim() + " item(s) in stock.  Do you want to save anyway?", 36, "") == MBMessageBox.mbNo)
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        // A No here sets RetVfy to -1 but still falls through to the void check.
                        // Example: ExtQty 6 with location qtyohn 10 and qtyavl 4 reaches this
                        // prompt; a Yes leaves RetVfy as the close result.
                        if (ExtQty > QtyAvail)
                        {
                            if (MBMessageBox.mbMsgBox("Warning: Insufficient quantity available at Location# " + LocNum.ToString().Trim() + " for Part " + PrtNum.ToString().Trim() + " - " + strDesc + DesQry + ".\rThis location has only " + QtyAvail.ToString().Trim() + " item(s) available.  Do you want to save anyway?", 36, "") == MBMessageBox.mbNo)
                            {
                                RetVfy = -1;
                            }
                        }
                    }
                }
            }
            
            // Only for a negative quantity with a ledger reference under a lot-keeping method:
            // Inv_Void_Pull works from the invout rows for this part and reference, so their
            // absence blocks the void. The overloads below pass 0 for the reference, so this check
            // never runs through them.
            if (curLgrRef > 0 && intInvMethod > 1 && ExtQty < 0 && LocNum > 0)
            {
                QryRd = "Select recnum From invout where prtnum = " + PrtNum.ToString() + " And lgrref = " + curLgrRef.ToString();
                
                if (DBQueryFunctions.Dbs_Qry_Cnt(GlobalConstants.DtaPth, QryRd) == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to void: Missing inventory detail records.");
                    RetVfy = -1;
                }
            }
            
            return RetVfy;
        }
        
        /// <summary>
        /// Same checks without a ledger reference, so the missing-detail check is skipped.
        /// </summary>
        public static int Vfy_Ivt(int intPstArc, decimal ExtQty, decimal PrtNum, decimal LocNum, bool blnInvWarn, int intInvMethod)
        {
            return Vfy_Ivt(intPstArc, ExtQty, PrtNum, LocNum, blnInvWarn, intInvMethod, 0);
        }
        
        /// <summary>
        /// Same checks with method 0 and no ledger reference.
        /// </summary>
        public static int Vfy_Ivt(int intPstArc, decimal ExtQty, decimal PrtNum, decimal LocNum, bool blnInvWarn)
        {
            return Vfy_Ivt(intPstArc, ExtQty, PrtNum, LocNum, blnInvWarn, 0, 0);
        }
        
        /// <summary>
        /// Runs a plain audit: both closing prompts are offered, nothing is repaired, negative
        /// quantities are reported, and the log path is discarded.
        /// </summary>
        public static int Inv_Audit(int inventoryMethod, string offsetAccount, ProgressBar ProgressBar1, Label Label1, Label Label2)
        {
            string errorLog = string.Empty;
            return Inv_Audit(inventoryMethod, offsetAccount, ProgressBar1, Label1, Label2, false, false, out errorLog, false, false);
        }
        
        /// <summary>
        /// Audits inventory in two phases and returns the number of audit errors, or -1 when the
        /// user stops it, the ledger account does not audit, or the log cannot be opened. Phase one
        /// totals the inventory ledger account from its lines; phase two walks every stock part and
        /// writes each discrepancy to a temporary log whose path is returned in errorLog. With
        /// isDoingRepair, CalculatePartQuantities rewrites stored quantities first, so later
        /// comparisons see the repaired values.
        /// </summary>
        public static int Inv_Audit(int inventoryMethod, string offsetAccount, ProgressBar ProgressBar1, Label Label1, Label Label2, bool skipOptionToPrintReport, bool skipOptionalBalancingEntry, out string errorLog, bool isDoingRepair, bool isArchive)
        {
            string[] auditBuffer = new string[11];
            string globalBalanceList = string.Empty;
            string queryFields = string.Empty;
            string query = string.Empty;
            string resultFile = string.Empty;
            int compileCount = 0;
            int recordCount = 0;
            string filePath = string.Empty;
            decimal partTotalQty = 0;
            int queryFileNum = 0;
            int queryRecCnt = 0;
            int queryRetVal = 0;
            int detailRetVal = 0;
            decimal totalQuantitiesInLocations = 0;
            int detailRecCnt = 0;
            string[] partFields = null;
            string[] detailFields = null;
            int[] detailIndex = null;
            string[] detailBuffer = null;
            int detailByteCnt = 0;
            decimal purchaseQuantity = 0;
            int errorCount = 0;
            decimal purchasedQuantityUsed = 0;
            decimal allConsumptions = 0;
            string lineString = string.Empty;
            StringBuilder entText = new StringBuilder();
            decimal invLedAmount = 0;
            decimal endBal = 0;
            int serCount = 0;
            decimal valueOfInventory = 0;
            int serQty = 0;
            int auditFileNum;
            string format;
            GridForm f = null;
            GridPrintIntializer m;
            List<string> read;
            int lineCnt;
            Label2.Visible = true;
            Label2.Enabled = true;
            // An out parameter must be assigned before any return, and filePath is still empty
            // here, so the early returns above the log creation report an empty path.
            errorLog = filePath;
            
            //Set a default cursor
            Cursor.Current = Cursors.Default;
            
            //Init label
            Label1.Text = "Auditing inventory ledger account...";
            Label1.Refresh();
            
            //Clear secondary label
            Label2.Text = "";
            Label2.Refresh();
            
            //Init STOP flag
            GlobalConstants.StpAud = 0;
            
            // The account in LgrDed[3] is looked up: its strbal field seeds endBal and its endbal
            // field becomes invLedAmount, the value the recomputed total must match. StpAud was
            // reset just above, and each loop tests it for -1 after Application.DoEvents lets UI
            // events run.
            globalBalanceList = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "lgract", "strbal,endbal", GlobalConstants.LgrDed[3].ToString(), "recnum");
            endBal = StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref globalBalanceList, "\t"));
            invLedAmount = StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref globalBalanceList, "\t"));
            
            queryFields = "lgtnln.dbtamt,lgtnln.crdamt";
            // Selects every line posted to that account whose transaction has a status below 3;
            // their debits minus credits, added to strbal, must reproduce endbal.
            query = "Select" + queryFields + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract =  " + GlobalConstants.LgrDed[3].ToString() + " And lgrtrn.status < 3";
            partFields = new string[3];
            // The result goes to a temporary query file; recordCount is its row count and drives
            // the progress bar. When no lines match, the whole ledger check is skipped.
            recordCount = DBQueryFunctions.Dbs_Qry_Fil("T", queryFileNum, GlobalConstants.DtaPth, "lgtnln", query, ref queryFields, ref resultFile);
            
            if (recordCount > 0)
            {
                queryRetVal = DBFunctions.Dbs_Fst_Fil(resultFile, ref queryRecCnt, partFields);
                
                while (queryRetVal != 0)
                {
                    Application.DoEvents();
                    
                    // A stop closes the query file and returns -1; no log exists yet at this
                    // point.
                    if (GlobalConstants.StpAud == -1)
                    {
                        Cursor.Current = Cursors.Default;
                        ProgressBar1.Value = 0;
                        ProgressBar1.Refresh();
                        Label1.Text = "PROCESS HALTED BY USER!";
                        Label1.Refresh();
                        Label2.Text = "";
                        Label2.Refresh();
                        Console.Beep();
                        FileIO.KillReader(queryRecCnt, resultFile);
                        
                        return -1;
                    }
                    
                    compileCount++;
                    // Integer percentage: row 3 of 8 gives 300 / 8 = 37.
                    ProgressBar1.Value = 100 * compileCount / recordCount;
                    ProgressBar1.Refresh();
                    // Example: strbal 1000.00 with a debit line of 250.00 and a credit line of
                    // 100.00 ends at 1150.00, which must equal endbal.
                    endBal = endBal + StringUtilities.MBString.Str_Num_Val(partFields[1]) - StringUtilities.MBString.Str_Num_Val(partFields[2]);
                    queryRetVal = DBFunctions.Dbs_Nxt_Fil(resultFile, queryRecCnt, ref partFields);
                }
                
                // A mismatch stops the audit with -1 before any part is examined.
                if (endBal != invLedAmount)
                {
                    MBMessageBox.mbMsgBox("Inventory ledger account does not audit. Solution: Use the Recalculate Balances option in menu 1-6, Period and Fiscal Year Management (exclusive access required).");
                    Cursor.Current = Cursors.Default;
                    return -1;
                }
            }
            
            ProgressBar1.Value = 0;
            // The log is a new uniquely named temporary file; it is deleted at the end when no
            // error was written.
            filePath = FileIO.CreateUniqueFileNameInTempfile(".audinv");
            
            // If the writer cannot be opened, -1 is returned and errorLog still holds the empty
            // path.
            if (!FileIO.OpenWriter(filePath, out auditFileNum))
            {
                Cursor.Current = Cursors.Default;
                return -1;
            }

            // From here on errorLog names the log, including on a user stop.
            errorLog = filePath;
            
            if (isDoingRepair)
            {
                Label1.Text = "Repairing and auditing inventory items...";
            }
            else
            {
                Label1.Text = "Auditing inventory items...";
            }
            
            Label1.Refresh();

            //Clear supp label
            Label2.Text = "";
            Label2.Refresh();
            queryFields = "recnum,qtyohn,prtnme,serinv,avgcst";
            // Only parts with stkitm 1 are audited; partFields receives recnum, qtyohn, prtnme,
            // serinv and avgcst in slots 1 to 5.
            query = "Select " + queryFields + " from tkfprt where stkitm = 1";
            partFields = new string[6];
            recordCount = DBQueryFunctions.Dbs_Qry_Fil("T", queryFileNum, GlobalConstants.DtaPth, "tkfprt", query, ref queryFields, ref resultFile);
            compileCount = 0;
            
            if (recordCount > 0)
            {
                queryRetVal = DBFunctions.Dbs_Fst_Fil(resultFile, ref queryRecCnt, partFields);
                
                while (queryRetVal != 0)
                {
                    Application.DoEvents();
                    
                    if (GlobalConstants.StpAud == -1)
                    {
                        Cursor.Current = Cursors.Default;
                        ProgressBar1.Value = 0;
                        ProgressBar1.Refresh();
                        Label1.Text = "PROCESS HALTED BY USER!";
                        Label1.Refresh();
                        Label2.Text = "";
                        Label2.Refresh();
                        Console.Beep();
                        // A stop here closes both the log writer and the part query file before
                        // returning -1.
                        FileIO.KillWriter(auditFileNum, filePath);
                        FileIO.KillReader(queryRecCnt, resultFile);
                        
                        return -1;
                    }
                    
                    compileCount++;
                    
                    ProgressBar1.Value = 100 * compileCount / recordCount;
                    Label2.Text = "Part# " + partFields[1];
                    ProgressBar1.Refresh();
                    // Computed quantities per location come first. With isDoingRepair this call
                    // also rewrites invqty and the part's qtyohn, so the fresh read of qtyohn
                    // below sees the repaired value, which partFields[2] would not.
                    Dictionary<int, decimal> calculatedQuantities = CalculatePartQuantities(GlobalConstants.DtaPth, StringUtilities.MBString.Str_Num_Val(partFields[1]), isDoingRepair);
                    
                    // Check for negative inventory
                    partTotalQty = StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "tkfprt", "qtyohn", partFields[1], "recnum"));
                    
                    // Negative stock counts as an error except when auditing the archive.
                    if (partTotalQty < 0 && !isArchive)
                    {
                        errorCount++;
                        // The log label is the recnum and part name, cut to 50 characters and
                        // padded to 50 so the value columns line up.
                        auditBuffer[1] = StringUtilities.MBString.Str_Pad_Wrd((partFields[1] + " - " + partFields[3]).Substring(0, Math.Min((partFields[1] + " - " + partFields[3]).Length, 50)), 50, false);
                        format = "##,###,##0.0000";
                        auditBuffer[2] = ReportUtilities.FUsing(partTotalQty.ToString(), ref format);
                        FileIO.PrintLine(auditFileNum, auditBuffer[1] + "  Negative Quantity:           " + auditBuffer[2]);
                        FileIO.PrintLine(auditFileNum, " ");
                    }
                    
                    // serinv 1 marks a serialized part: its quantity must be whole and must equal
                    // the number of invser rows for it.
                    if (StringUtilities.MBString.Str_Num_Val(partFields[4]) == 1)
                    {
                        // The cast to int drops any fraction; a difference means there was one.
                        // Example: 3.5 becomes 3, so 3.5 is logged.
                        serQty = (int)partTotalQty;
                        
                        if (partTotalQty != serQty)
                        {
                            errorCount++;
                            auditBuffer[1] = StringUtilities.MBString.Str_Pad_Wrd((partFields[1] + " - " + partFields[3]).Substring(0, Math.Min((partFields[1] + " - " + partFields[3]).Length, 50)), 50, false);
                            FileIO.PrintLine(auditFileNum, auditBuffer[1] + "  Fractional Quantity for Serialized Part");
                            FileIO.PrintLine(auditFileNum, " ");
                        }
                        
                        // invser rows are counted where their recnum equals the part number.
                        query = "Select recnum from invser Where recnum = " + StringUtilities.MBString.Str_Num_Val(partFields[1]).ToString();
                        serCount = DBQueryFunctions.Dbs_Qry_Cnt(GlobalConstants.DtaPth, query);
                        
                        // Example: qtyohn 4 with 3 invser rows logs both counts. A fractional
                        // quantity is logged by this check too, since no row count can equal it.
                        if (serCount != partTotalQty)
                        {
                            errorCount++;
                            auditBuffer[1] = StringUtilities.MBString.Str_Pad_Wrd((partFields[1] + " - " + partFields[3]).Substring(0, Math.Min((partFields[1] + " - " + partFields[3]).Length, 50)), 50, false);
                            format = "##,###,##0.0000";
                            auditBuffer[2] = ReportUtilities.FUsing(partTotalQty.ToString(), ref format);
                            auditBuffer[3] = ReportUtilities.FUsing(serCount.ToString(), ref format);
                            FileIO.PrintLine(auditFileNum, auditBuffer[1] + "  Serialized Part Quantity:    " + auditBuffer[2]);
                            FileIO.PrintLine(auditFileNum, "                                                    Serial Numbers:              " + auditBuffer[3]);
                            FileIO.PrintLine(auditFileNum, " ");
                        }
                    }
                    
                    // Keyed by location; every invloc location starts at 0, so a location with no
                    // invqty row for this part is still compared with its computed quantity.
                    Dictionary<int, decimal> partQtyInLoc = new Dictionary<int, decimal>();
                    
                    // start every location of the database with zero
                    queryFields = "recnum";
                    query = "Select " + queryFields + " from invloc";
                    detailFields = new string[2];
                    detailIndex = new int[2];
                    detailBuffer = new string[2];
                    detailRetVal = CBFunctions.Dbs_Opn_Qry(queryFileNum, GlobalConstants.DtaPth, query, detailFields, ref queryFields, ref detailRecCnt, ref detailIndex, ref detailBuffer, ref detailByteCnt);
                    
                    while (detailRetVal != 0)
                    {
                        int locationNumber = (int)StringUtilities.MBString.Str_Num_Val(detailFields[1]);
                        
                        // A location number seen twice is added only once.
                        if (!partQtyInLoc.ContainsKey(locationNumber)) { partQtyInLoc.Add(locationNumber, 0); }
                        detailRetVal = CBFunctions.Dbs_Nxt_Qry(0, detailFields, queryFields, detailRecCnt, detailIndex, detailBuffer);
                    }
                    
                    detailRetVal = CBFunctions.Dbs_Cls_Qry(ref detailRecCnt, detailBuffer);
                    
                    // stored quantities of the part by location
                    totalQuantitiesInLocations = 0;
                    queryFields = "locnum,qtyohn";
                    query = "Select " + queryFields + " from invqty where prtnum = " + StringUtilities.MBString.Str_Num_Val(partFields[1]).ToString();
                    detailFields = new string[3];
                    detailIndex = new int[2];
                    detailBuffer = new string[2];
                    detailRetVal = CBFunctions.Dbs_Opn_Qry(queryFileNum, GlobalConstants.DtaPth, query, detailFields, ref queryFields, ref detailRecCnt, ref detailIndex, ref detailBuffer, ref detailByteCnt);
                    
                    while (detailRetVal != 0)
                    {
                        int locationNumber = (int)StringUtilities.MBString.Str_Num_Val(detailFields[1]);
                        decimal locationQty = StringUtilities.MBString.Str_Num_Val(detailFields[2]);
                        // Stored qtyohn replaces the 0 placeholder; the indexer also adds
                        // locations that have invqty rows but no invloc record.
                        // totalQuantitiesInLocations sums every row read.
                        partQtyInLoc[locationNumber] = locationQty;
                        totalQuantitiesInLocations += locationQty;
                        detailRetVal = CBFunctions.Dbs_Nxt_Qry(0, detailFields, queryFields, detailRecCnt, detailIndex, detailBuffer);
                    }
                    
                    detailRetVal = CBFunctions.Dbs_Cls_Qry(ref detailRecCnt, detailBuffer);
                    
                    // Report any differences between the stored and the calculated quantities
                    foreach (KeyValuePair<int, decimal> pair in partQtyInLoc)
                    {
                        // A location absent from the computed set counts as 0. Example: stored 5
                        // at a location with nothing computed logs 5 against 0.
                        int locationNumber = pair.Key;
                        decimal calculatedValue = 0;
                        
                        if (calculatedQuantities.ContainsKey(locationNumber))
                        {
                            calculatedValue = calculatedQuantities[locationNumber];
                        }
                        
                        if (calculatedValue != pair.Value)
                        {
                            errorCount++;
                            auditBuffer[1] = StringUtilities.MBString.Str_Pad_Wrd((partFields[1] + " - " + partFields[3]).Substring(0, Math.Min((partFields[1] + " - " + partFields[3]).Length, 50)), 50, false);
                            auditBuffer[2] = StringUtilities.MBString.Str_Pad_Wrd(locationNumber.ToString(), 3);
                            format = "##,###,##0.0000";
                            auditBuffer[3] = ReportUtilities.FUsing(pair.Value.ToString(), ref format);
                            auditBuffer[4] = ReportUtilities.FUsing(calculatedValue.ToString(), ref format);
                            FileIO.PrintLine(auditFileNum, auditBuffer[1] + "  Location " + auditBuffer[2] + "       Quantity: " + auditBuffer[3]);
                            FileIO.PrintLine(auditFileNum, "                                                                       Audit:    " + auditBuffer[4]);
                            FileIO.PrintLine(auditFileNum, " ");
                        }
                    }
                    
                    // Lot-keeping methods check the part's lots and value stock from them; method
                    // 1 values stock at the average cost instead.
                    if (inventoryMethod > 1)
                    {
                        purchaseQuantity = 0;
                        purchasedQuantityUsed = 0;
                        queryFields = "qtyrmn,trnqty,prtprc";
                        query = "Select " + queryFields + " from invbal where prtnum = " + StringUtilities.MBString.Str_Num_Val(partFields[1]).ToString();
                        detailFields = new string[4];
                        detailIndex = new int[2];
                        detailBuffer = new string[2];
                        detailRetVal = CBFunctions.Dbs_Opn_Qry(queryFileNum, GlobalConstants.DtaPth, query, detailFields, ref queryFields, ref detailRecCnt, ref detailIndex, ref detailBuffer, ref detailByteCnt);
                        
                        while (detailRetVal != 0)
                        {
                            // Each lot adds qtyrmn times prtprc, rounded by Rnd_Num to 2 places
                            // per lot; valueOfInventory runs across all parts and feeds the
                            // balancing prompt at the end. Example: 3 left at 2.333 adds 7.00.
                            valueOfInventory += NumberUtilities.MBNumber.Rnd_Num(StringUtilities.MBString.Str_Num_Val(detailFields[1]) * StringUtilities.MBString.Str_Num_Val(detailFields[3]), 2);
                            purchaseQuantity += StringUtilities.MBString.Str_Num_Val(detailFields[1]);
                            // Quantity used is trnqty minus qtyrmn summed over lots. Example: lots
                            // of 10 with 4 left and 5 with 5 left give purchaseQuantity 9 and used
                            // 6.
                            purchasedQuantityUsed = purchasedQuantityUsed + StringUtilities.MBString.Str_Num_Val(detailFields[2]) - StringUtilities.MBString.Str_Num_Val(detailFields[1]);
                            detailRetVal = CBFunctions.Dbs_Nxt_Qry(0, detailFields, queryFields, detailRecCnt, detailIndex, detailBuffer);
                        }
                        
                        detailRetVal = CBFunctions.Dbs_Cls_Qry(ref detailRecCnt, detailBuffer);
                        // With lots, qtyohn must equal both the location total and the unconsumed
                        // lot total; one log entry shows all three.
                        if (partTotalQty != totalQuantitiesInLocations || partTotalQty != purchaseQuantity)
                        {
                            errorCount++;
                            auditBuffer[1] = StringUtilities.MBString.Str_Pad_Wrd((partFields[1] + " - " + partFields[3]).Substring(0, Math.Min((partFields[1] + " - " + partFields[3]).Length, 50)), 50, false);
                            format = "##,###,##0.0000";
                            auditBuffer[2] = ReportUtilities.FUsing(partTotalQty.ToString(), ref format);
                            auditBuffer[3] = ReportUtilities.FUsing(totalQuantitiesInLocations.ToString(), ref format);
                            auditBuffer[4] = ReportUtilities.FUsing(purchaseQuantity.ToString(), ref format);
                            FileIO.PrintLine(auditFileNum, auditBuffer[1] + "  Part Quantity:               " + auditBuffer[2]);
                            FileIO.PrintLine(auditFileNum, "                                                    Locations Quantity:          " + auditBuffer[3]);
                            FileIO.PrintLine(auditFileNum, "                                                    Purchase Quantity:           " + auditBuffer[4]);
                            FileIO.PrintLine(auditFileNum, " ");
                        }
                    }
                    else
                    {
                        // Without lots the part's value is qtyohn times avgcst, rounded to 2
                        // places.
                        valueOfInventory += NumberUtilities.MBNumber.Rnd_Num(partTotalQty * StringUtilities.MBString.Str_Num_Val(partFields[5]), 2);
                        
                        // Only qtyohn against the location total is checked for method 1.
                        if (partTotalQty != totalQuantitiesInLocations)
                        {
                            errorCount++;
                            auditBuffer[1] = StringUtilities.MBString.Str_Pad_Wrd((partFields[1] + " - " + partFields[3]).Substring(0, Math.Min((partFields[1] + " - " + partFields[3]).Length, 50)), 50, false);
                            format = "##,###,##0.0000";
                            auditBuffer[2] = ReportUtilities.FUsing(partTotalQty.ToString(), ref format);
                            auditBuffer[3] = ReportUtilities.FUsing(totalQuantitiesInLocations.ToString(), ref format);
                            FileIO.PrintLine(auditFileNum, auditBuffer[1] + "  Part Quantity:              " + auditBuffer[2]);
                            FileIO.PrintLine(auditFileNum, "                                                    Locations Quantity:         " + auditBuffer[3]);
                            FileIO.PrintLine(auditFileNum, " ");
                        }
                    }
                    
                    if (inventoryMethod > 1)
                    {
                        allConsumptions = 0;
                        queryFields = "invout.trnqty,invout.recnum,lgrtrn.actprd,lgrtrn.postyr,invout.lgrref";
                        // Every invout row of the part, joined to lgrtrn by its ledger reference,
                        // gives the quantity taken, the lot recnum, the consuming transaction's
                        // period and year, and that reference.
                        query = "Select " + queryFields + " from invout,lgrtrn,invout inner join lgrtrn on invout.lgrref = lgrtrn.lgrrec where invout.prtnum = " + StringUtilities.MBString.Str_Num_Val(partFields[1]).ToString();
                        detailFields = new string[6];
                        detailIndex = new int[3];
                        detailBuffer = new string[3];
                        detailRetVal = CBFunctions.Dbs_Opn_Qry(queryFileNum, GlobalConstants.DtaPth, query, detailFields, ref queryFields, ref detailRecCnt, ref detailIndex, ref detailBuffer, ref detailByteCnt);
                        
                        while (detailRetVal != 0)
                        {
                            allConsumptions += StringUtilities.MBString.Str_Num_Val(detailFields[1]);
                            
                            decimal balanceRecord = StringUtilities.MBString.Str_Num_Val(detailFields[2]);
                            int consumingPeriod = (int)StringUtilities.MBString.Str_Num_Val(detailFields[3]);
                            int consumingYear = (int)StringUtilities.MBString.Str_Num_Val(detailFields[4]);
                            decimal consumingLink = StringUtilities.MBString.Str_Num_Val(detailFields[5]);

                            // Consumptions with no posting year are not compared.
                            if (consumingYear > 0)
                            {
                                // Retrieve the stocking transaction
                                string stockFields = "lgrtrn.actprd,lgrtrn.postyr,invbal.lgrref";
                                // Finds the lot this consumption came from and the period and year
                                // of the transaction that stocked it.
                                string stockQuery = "Select " + stockFields + " from invbal,lgrtrn,invbal inner join lgrtrn on invbal.lgrref = lgrtrn.lgrrec where invbal.recnum = " + balanceRecord.ToString();
                                string[] stockData = new string[4];
                                int[] stockIndex = new int[3];
                                string[] stockBuffer = new string[3];
                                int stockRecCnt = 0;
                                int stockByteCnt = 0;
                                int stockRetVal = CBFunctions.Dbs_Opn_Qry(queryFileNum, GlobalConstants.DtaPth, stockQuery, stockData, ref stockFields, ref stockRecCnt, ref stockIndex, ref stockBuffer, ref stockByteCnt);

                                while (stockRetVal != 0)
                                {
                                    int stockingPeriod = (int)StringUtilities.MBString.Str_Num_Val(stockData[1]);
                                    int stockingYear = (int)StringUtilities.MBString.Str_Num_Val(stockData[2]);
                                    decimal stockingLink = StringUtilities.MBString.Str_Num_Val(stockData[3]);

                                    //Now see if the consumption was posted before the stocking transaction
                                    if (stockingPeriod > 0 && consumingYear < stockingYear)
                                    {
                                        // Logged when the stocking transaction has a period and
                                        // the consumption sits in an earlier fiscal year than the
                                        // stocking. Example: stocked in year 2 and consumed in
                                        // year 1 is an error; an earlier period within the same
                                        // year is not checked.
                                        errorCount++;
                                        auditBuffer[1] = partFields[1] + " - " + partFields[3];
                                        FileIO.PrintLine(auditFileNum, auditBuffer[1]);
                                        FileIO.PrintLine(auditFileNum, "            Inventory consumption is posted to a fiscal year predating the stocking transaction:");
                                        format = "##";
                                        auditBuffer[2] = ReportUtilities.FUsing(stockingPeriod.ToString(), ref format);
                                        auditBuffer[3] = ReportUtilities.FUsing(consumingPeriod.ToString(), ref format);
                                        format = "##########";
                                        auditBuffer[4] = ReportUtilities.FUsing(stockingLink.ToString(), ref format);
                                        auditBuffer[5] = ReportUtilities.FUsing(consumingLink.ToString(), ref format);
                                        FileIO.PrintLine(auditFileNum, "            Stocking  transaction posted to period " + auditBuffer[2] + " of fiscal year " + stockingYear.ToString() + "       Link# " + auditBuffer[4]);
                                        FileIO.PrintLine(auditFileNum, "            Consuming transaction posted to period " + auditBuffer[3] + " of fiscal year " + consumingYear.ToString() + "       Link# " + auditBuffer[5]);
                                        FileIO.PrintLine(auditFileNum, " ");
                                    }

                                    stockRetVal = CBFunctions.Dbs_Nxt_Qry(0, stockData, stockFields, stockRecCnt, stockIndex, stockBuffer);
                                }

                                stockRetVal = CBFunctions.Dbs_Cls_Qry(ref stockRecCnt, stockBuffer);
                            }
                            
                            detailRetVal = CBFunctions.Dbs_Nxt_Qry(0, detailFields, queryFields, detailRecCnt, detailIndex, detailBuffer);
                        }
                        
                        detailRetVal = CBFunctions.Dbs_Cls_Qry(ref detailRecCnt, detailBuffer);
                        // The summed invout quantities must match the consumption implied by the
                        // lots. Example: lots showing 6 used against invout rows totalling 5 logs
                        // both figures.
                        if (purchasedQuantityUsed != allConsumptions)
                        {
                            errorCount++;
                            auditBuffer[1] = StringUtilities.MBString.Str_Pad_Wrd((partFields[1] + " - " + partFields[3]).Substring(0, Math.Min((partFields[1] + " - " + partFields[3]).Length, 50)), 50, false);
                            format = "##,###,##0.0000";
                            auditBuffer[2] = ReportUtilities.FUsing(purchasedQuantityUsed.ToString(), ref format);
                            auditBuffer[3] = ReportUtilities.FUsing(allConsumptions.ToString(), ref format);
                            FileIO.PrintLine(auditFileNum, auditBuffer[1] + "  Purchased Quantity Used:     " + auditBuffer[2]);
                            FileIO.PrintLine(auditFileNum, "                                                    Actual Quantity Used:        " + auditBuffer[3]);
                            FileIO.PrintLine(auditFileNum, " ");
                        }
                    }
                    
                    queryRetVal = DBFunctions.Dbs_Nxt_Fil(resultFile, queryRecCnt, ref partFields);
                }
            }
            
            if (isDoingRepair)
            {
                Label1.Text = "Repair and Audit Complete!";
            }
            else
            {
                Label1.Text = "Audit Complete!";
            }
            
            Label1.Refresh();
            ProgressBar1.Value = 0;
            ProgressBar1.Refresh();
            
            //Set default cursor
            Cursor.Current = Cursors.Default;
            isDoingRepair = false;
            // Closes the log so it can be deleted or read back below.
            FileIO.RemoveWriter(auditFileNum);
            
            //No more audit errors
            if (errorCount == 0)
            {
                // A clean audit leaves no log file behind.
                FileIO.Fil_Kil_Fle(filePath);
            }
            
            // Balancing is offered only after a clean audit; the else branch runs when errors were
            // found or when skipOptionalBalancingEntry is set.
            if (errorCount == 0 && !skipOptionalBalancingEntry)
            {
                // Any difference of a cent or more prompts. Example: ledger 1000.00 against a
                // valuation of 999.99 differs by 0.01 and asks.
                if (Math.Abs(invLedAmount - valueOfInventory) > 0.004m)
                {
                    if (MBMessageBox.mbMsgBox("Your Inventory ledger account has a current balance of " + StringUtilities.MBString.Str_Fmt_Cur(invLedAmount) + ". The total value of all parts in stock is " + StringUtilities.MBString.Str_Fmt_Cur(valueOfInventory) + ". There is a difference of " + StringUtilities.MBString.Str_Fmt_Cur(Math.Abs(invLedAmount - valueOfInventory)) + ". Do you want the program to create an adjusting journal entry in the current period?", 4) == MBMessageBox.mbYes)
                    {
                        // The entry is posted to the current period CmpPer, so period 0 is refused
                        // with a message instead.
                        if (GlobalConstants.CmpPer > 0)
                        {
                            Inv_SaveLedgerAdjustment(valueOfInventory, invLedAmount, offsetAccount);
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Unable to create journal entry: This transaction cannot be posted to period 0. You must change the Current Period in menu 1-8 General Ledger Setup and re-run this audit.");
                        }
                    }
                }
                else
                {
                    Label2.Text = "     No items to report!";
                    Label2.Refresh();
                    Console.Beep();
                }
            }
            else
            {
                Label2.Text = "";
                Label2.Refresh();
                
                //Get the option to print the audit report
                if (!skipOptionToPrintReport)
                {
                    // The error count is shown and the user chooses whether the log is printed;
                    // the log text is loaded into the shared dialog globals and printed through a
                    // GridForm and the ReportPrinting form.
                    if (MBMessageBox.mbMsgBox(errorCount + " audit error(s)" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to print an audit report?", 36, "") == MBMessageBox.mbYes)
                    {
                        GlobalConstants.DlgTtl = "Inventory Audit";
                        entText = new StringBuilder("");
                        // Each log line is joined with a carriage return into the text placed in
                        // DlgDta.
                        read = FileIO.ReadData(filePath);
                        
                        for (lineCnt = 0; lineCnt < read.Count; lineCnt++)
                        {
                            lineString = read[lineCnt];
                            entText.Append(lineString + "\r");
                        }
                        
                        GlobalConstants.DlgDta = entText.ToString();
                        GlobalConstants.DlgTxt = "";
                        // QGrdLog stays -1 while the grid report runs and is put back to 0 after
                        // the grid form closes.
                        GlobalConstants.QGrdLog = -1;
                        GlobalConstants.DlgFmt = " |<    ";
                        f = new GridForm();
                        f.MyOnLoad(null);
                        m = new GridPrintIntializer();
                        m.Init_GridPrinting(f.Grid1);
                        GlobalConstants.GridData = m.GridData;
                        
                        GlobalConstants.RptMn1 = 0;
                        GlobalConstants.RptMn2 = 1;
                        GlobalConstants.RptMn3 = 0;
                        GlobalConstants.CodeRpt = -1;
                        FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, 1);
                        
                        f.Close();
                        f = null;
                        GlobalConstants.QGrdLog = 0;
                    }
                }
            }
            
            return errorCount;
        }
        
        /// <summary>
        /// Recomputes one part's quantity at each of its invqty locations as begqty plus the posted
        /// invhst quantities, those with actprd above 0, and returns that quantity per location.
        /// With isDoingRepair it also writes the results back to invqty and their total to the
        /// part's qtyohn. History for a location with no invqty row is read but left out of the
        /// result.
        /// </summary>
        private static Dictionary<int, decimal> CalculatePartQuantities(string dataPath, decimal partNumber, bool isDoingRepair)
        {
            int currentLocation = 0;
            int nextLocation = 0;

            Dictionary<int, decimal> locationQtyDictionary = new Dictionary<int, decimal>();
            Dictionary<int, decimal> encounteredLocations = new Dictionary<int, decimal>();
            Dictionary<int, decimal> startingLocations = new Dictionary<int, decimal>();
            Dictionary<int, decimal> actualLocationQty = new Dictionary<int, decimal>();
            Dictionary<int, decimal> actualLocationBalances = new Dictionary<int, decimal>();
            int queryCnt = 0;
            int j = 0;
            string[] fieldData = new string[5];
            int[] queryRecordData = new int[2];
            string[] queryData = new string[2];
            string query = "locnum,begqty,qtyohn,qtyavl";
            
            // Ordered by locnum; if a location appears twice, only the first row's values are
            // kept, as the ContainsKey guards below show.
            string queryRead = "Select " + query + " from invqty where prtnum = " + partNumber.ToString() + " order by locnum";
            
            // read the beginning and stored quantities of every location
            int retVal = CBFunctions.Dbs_Opn_Qry(0, dataPath, queryRead, fieldData, ref query, ref j, ref queryRecordData, ref queryData, ref queryCnt);
            
            while (retVal != 0)
            {
                int locationNumber = (int)StringUtilities.MBString.Str_Num_Val(fieldData[1]);
                
                // The five dictionaries share location keys: begqty, history total (0 until
                // filled), computed result, stored qtyohn and stored qtyavl.
                if (!locationQtyDictionary.ContainsKey(locationNumber)) { locationQtyDictionary.Add(locationNumber, StringUtilities.MBString.Str_Num_Val(fieldData[2])); }
                if (!encounteredLocations.ContainsKey(locationNumber)) { encounteredLocations.Add(locationNumber, 0); }
                if (!startingLocations.ContainsKey(locationNumber)) { startingLocations.Add(locationNumber, 0); }
                if (!actualLocationQty.ContainsKey(locationNumber)) { actualLocationQty.Add(locationNumber, StringUtilities.MBString.Str_Num_Val(fieldData[3])); }
                if (!actualLocationBalances.ContainsKey(locationNumber)) { actualLocationBalances.Add(locationNumber, StringUtilities.MBString.Str_Num_Val(fieldData[4])); }
                retVal = CBFunctions.Dbs_Nxt_Qry(0, fieldData, query, j, queryRecordData, queryData);
            }
            
            retVal = CBFunctions.Dbs_Cls_Qry(ref j, queryData);

            int historyCnt = 0;
            int historyRec = 0;
            string[] historyData = new string[3];
            int[] historyRecordData = new int[2];
            string[] historyBuffer = new string[2];
            string query2 = "locnum,prtqty";
            // Ordering by locnum lets the loop below sum each location's rows as one run; history
            // with actprd 0 is excluded by the query.
            string groupedQuery = "Select " + query2 + " from invhst where prtnum = " + partNumber.ToString() + " and actprd > 0 order by locnum";
            int historyRetVal = CBFunctions.Dbs_Opn_Qry(0, dataPath, groupedQuery, historyData, ref query2, ref historyRec, ref historyRecordData, ref historyBuffer, ref historyCnt);
            decimal groupedRecords;

            // total the posted history for each location
            while (historyRetVal != 0)
            {
                groupedRecords = 0;
                currentLocation = (int)StringUtilities.MBString.Str_Num_Val(historyData[1]);
                nextLocation = currentLocation;
                
                // Adds rows while the location stays the same. Each pass reads the next row; at
                // end of file nextLocation becomes -1, which ends this run and, through
                // historyRetVal 0, the outer loop as well.
                while (currentLocation == nextLocation)
                {
                    groupedRecords += StringUtilities.MBString.Str_Num_Val(historyData[2]);
                    historyRetVal = CBFunctions.Dbs_Nxt_Qry(0, historyData, query2, historyRec, historyRecordData, historyBuffer);
                    if (historyRetVal == 0)
                    {
                        nextLocation = -1;
                    }
                    else
                    {
                        nextLocation = (int)StringUtilities.MBString.Str_Num_Val(historyData[1]);
                    }
                }
                
                // Stored after the run; for a location without an invqty row the indexer adds a
                // new key that the result loop never visits.
                encounteredLocations[currentLocation] = groupedRecords;
            }
            
            historyRetVal = CBFunctions.Dbs_Cls_Qry(ref historyRec, historyBuffer);
            decimal sumofValues = 0;
            
            // Write out the results
            foreach (KeyValuePair<int, decimal> pair in locationQtyDictionary)
            {
                // Example: begqty 10 with posted history of +5 and -3 gives 12 for that location,
                // which is also added to sumofValues.
                int locationNumber = pair.Key;
                // combine beginning location qty with history
                startingLocations[locationNumber] = pair.Value + encounteredLocations[locationNumber];
                // sum of all values
                sumofValues = sumofValues + (pair.Value + encounteredLocations[locationNumber]);
                
                if (isDoingRepair)
                {
                    // Repair moves qtyavl by the same amount as qtyohn. Example: computed 12
                    // against stored qtyohn 14 and qtyavl 11 gives a change of -2, so qtyohn
                    // becomes 12 and qtyavl 9.
                    decimal calculatedChange = startingLocations[locationNumber] - actualLocationQty[locationNumber];
                    decimal calculatedAvlQty = actualLocationBalances[locationNumber] + calculatedChange;
                    string updateQuery = "Select prtnum from invqty where prtnum = " + partNumber.ToString() + " and locnum = " + locationNumber.ToString();
                    // Updates through a select on part and location; the two values are given
                    // comma-separated in the order of the field list.
                    DBFunctions.Dbs_Upd_Qry(dataPath, updateQuery, "qtyohn,qtyavl", startingLocations[locationNumber].ToString() + "," + calculatedAvlQty.ToString());
                }
            }
            
            // The part's qtyohn becomes the sum over its invqty locations, so it agrees with the
            // location totals the audit compares next.
            if (isDoingRepair)
            {
                // update the stock on hand value for the inventory item
                DBFunctions.Dbs_Upd_Fld(dataPath, "tkfprt", "qtyohn", sumofValues.ToString(), partNumber.ToString(), "recnum");
            }
            
            // startingLocations holds one entry for each distinct invqty location of the part.
            return startingLocations;
        }
        
        /// <summary>
        /// Posts an inventory audit journal entry that brings the account in LgrDed[3] from
        /// curEndBal to curPartValue against offsetAccount, in the current period CmpPer of the
        /// current fiscal year. The header record is posted first, then the two lines under its
        /// ledger reference, inside one transaction over the ledger tables.
        /// </summary>
        private static void Inv_SaveLedgerAdjustment(decimal curPartValue, decimal curEndBal, string offsetAccount)
        {
            string strLgr = string.Empty;
            decimal curLedgerRef = 0;
            int currFiscalYear;
            // A separate short-lived connection reads only the current fiscal year and is disposed
            // before posting starts.
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                currFiscalYear = PeriodHelper.GetCurrentFiscalYear(connection);
            }

            // The header is a tab-separated list of field names each followed by its value.
            string strTrn = "trnnum\tInv Adj\t";
            strTrn = strTrn + "trndte\t" + MBDate.CurDte() + "\t";
            strTrn = strTrn + "dscrpt\tInventory Audit Adjustment\t";
            strTrn = strTrn + "status\t1\t"; //Posted
            strTrn = strTrn + "srcnum\t24\t"; //Inventory Audit
            strTrn = strTrn + "actprd\t" + GlobalConstants.CmpPer.ToString() + "\t";
            strTrn = strTrn + "postyr\t" + currFiscalYear.ToString() + "\t";
            strTrn = strTrn + "entdte\t" + MBDate.CurDte() + "\t";
            strTrn = strTrn + "ntetxt\tGL Account Balance = " + StringUtilities.MBString.Str_Fmt_Cur(curEndBal) + ". Part Valuation = " + StringUtilities.MBString.Str_Fmt_Cur(curPartValue) + "\t";
            strTrn = strTrn + "usrnme\t" + GlobalConstants.CurUsr + "\t";

            // If the transaction cannot begin, nothing is posted and no message is shown.
            if (!DBFunctions.Dbs_BeginTran("LGRACT,LGRBAL,LGRSUB,LGRTRN,LGTNLN,SUBBAL"))
            {
                return;
            }
            
            // Post 1st record to LgrTrn
            curLedgerRef = DBFunctions.Dbs_Lgr_Rcd(GlobalConstants.DtaPth, strTrn, ref curLedgerRef);

            // Ledger above the part valuation: the difference is debited to the offset and
            // credited to inventory; otherwise the reverse with the absolute difference. Example:
            // ledger 5000.00 and parts 4800.00 give offset Dr 200.00 and inventory Cr 200.00. Each
            // line is description, account, an empty field, then the amount; the extra tab on the
            // credit line puts its amount one column further right.
            if (curEndBal - curPartValue > 0)
            {
                // Dr Offset
                strLgr = "Inventory Audit\t" + offsetAccount + "\t\t" + (curEndBal - curPartValue).ToString() + "\r";
                // Cr Inv
                strLgr = strLgr + "Inventory Audit\t" + GlobalConstants.LgrDed[3].ToString() + "\t\t\t" + (curEndBal - curPartValue).ToString() + "\r";
            }
            else
            {
                //Dr Inv
                strLgr = "Inventory Audit\t" + GlobalConstants.LgrDed[3].ToString() + "\t\t" + System.Math.Abs(curEndBal - curPartValue).ToString() + "\r";
                //Cr Offset
                strLgr = strLgr + "Inventory Audit\t" + offsetAccount + "\t\t\t" + System.Math.Abs(curEndBal - curPartValue).ToString() + "\r";
            }
            
            // Post all LgrSub and LgrTrn records using the 1st record's lgrref
            DBFunctions.Dbs_Lgr_Grd(GlobalConstants.DtaPth, strLgr, curLedgerRef, GlobalConstants.CmpPer, currFiscalYear);

            DBFunctions.Dbs_CommitTran();
        }
        
        /// <summary>
        /// Prints a reorder report for stock parts, one block per part over its invqty locations.
        /// The main query is sorted by part, and outstanding order quantities come from a second
        /// query sorted the same way, consumed in step through GetOrdQty. Each part gets a reorder
        /// quantity, optionally raised to the minimum order or rounded up to the pack size, and
        /// prints unless RptCk2 limits the report to parts with something to reorder.
        /// </summary>
        public static void Rpt12010421(string[] RptLns, DrillDown.Controller drillDownController)
        {
            decimal currLocation = 0;
            decimal curReOrder = 0;
            decimal currOutstandingOrderQty = 0;
            string TmpLine = string.Empty;
            decimal curTotMinStk = 0;
            decimal curTotOnHand = 0;
            decimal curTotAvail = 0;
            decimal curReOrd = 0;
            decimal curPack = 0;
            decimal curMin = 0;
            string strUnit = string.Empty;
            string strDesc = string.Empty;
            string strRecNum = string.Empty;
            decimal currLastRecord = 0;
            decimal curPart = 0;
            int QryFld = 0;
            int ChkRcd = 0;
            int QryFld3 = 0;
            string SelFld = string.Empty;
            string StrTmp2 = string.Empty;
            string strFTrFld2 = string.Empty;
            int QryFld1 = 0;
            int LstRcd = 0;
            int intFldCnt = 0;
            int QryFld2 = 0;
            string strFOr2 = string.Empty;
            string strFTr2 = string.Empty;
            string OpnFil2 = string.Empty;
            int FilNum2 = 0;
            string strWhrFld2 = string.Empty;
            string strClcTxt2 = string.Empty;
            string strAllFld2 = string.Empty;
            string StrRpt = string.Empty;
            string StrTmp = string.Empty;
            string ResTmp = string.Empty;
            string DesFrm = string.Empty;
            string TmpSrt2 = string.Empty;
            string SelFrm2 = string.Empty;
            string TmpSrt = string.Empty;
            string SelFrm = string.Empty;
            int intRow = 0;
            string Hdr = string.Empty;
            string TmpRptHdr = string.Empty;
            string[] Line = new string[11];
            string ExtLne = string.Empty;
            int x2 = 0;
            string RetVal = string.Empty;
            
            // The controller and the drill report file are kept in the static fields so each
            // CodedReportMiracleWorker call below receives them.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "06060222.RPF";
            
            TmpRptHdr = GlobalConstants.RptHdr;
            Hdr = GlobalConstants.RptHdr;

            // intRow starts as the sum of a number taken from each line of the report header and
            // is then passed by ref to every Rpt_Usg_Str call.
            while (Hdr.Length > 0)
            {
                intRow = (int)(intRow + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Hdr, "\t")));
                StringUtilities.MBString.Str_Nxt_Str(2, ref Hdr, GlobalConstants.CrtLnf);
            }
            
            //Determine the report choices and analyze cons part only 
            switch (GlobalConstants.RptOpt)
            {
                // The chosen reorder mode is added to the RepSel caption, after a comma when it
                // already holds text.
                case 1:
                    if (GlobalConstants.RepSel == "")
                    {
                        GlobalConstants.RepSel = "Part Re-order";
                    }
                    else
                    {
                        GlobalConstants.RepSel = GlobalConstants.RepSel + ", Part Re-order";
                    }
                    
                    break;
                case 2:
                    if (GlobalConstants.RepSel == "")
                    {
                        GlobalConstants.RepSel = "Location Re-order";
                    }
                    else
                    {
                        GlobalConstants.RepSel = GlobalConstants.RepSel + ", Location Re-order";
                    }
                    
                    break;
            }
            
            //Build primary qry
            GlobalConstants.RptSql = "Select tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,tkfprt.minord,tkfprt.pkgqty," + "tkfprt.reordr,invqty.locnum,invqty.qtyohn,invqty.qtyavl,invqty.minstk " + "from tkfprt,invqty " + "Left Join tkfprt " + "On invqty.prtnum = tkfprt.recnum " + "Where tkfprt.stkitm <> 0";

            // The DataField of the three criteria pairs is saved here and written back after the
            // report; meanwhile they point at location, part number and part class.
            SelFrm = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField;
            TmpSrt = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField;
            
            SelFrm2 = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField;
            TmpSrt2 = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField;
            
            DesFrm = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[3]).DataField;
            ResTmp = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[3]).DataField;
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = "invqty.locnum";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = "invqty.locnum";
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = "tkfprt.recnum";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = "tkfprt.recnum";
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[3]).DataField = "tkfprt.prtcls";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[3]).DataField = "tkfprt.prtcls";
            
            // RepSel is saved before Rpt_Whr_Rpt and put back after it, so the caption keeps the
            // text built above whatever that call does to it. StrRpt receives the user's criteria
            // as a condition that is ANDed onto the query.
            StrTmp = GlobalConstants.RepSel;
            ReportUtilities.Rpt_Whr_Rpt(ReportConnection, "invqty.locnum,tkfprt.recnum,tkfprt.prtcls", ref StrRpt);
            GlobalConstants.RepSel = StrTmp;
            
            if (StrRpt != "")
            {
                GlobalConstants.RptSql = GlobalConstants.RptSql + " And " + StrRpt;
            }
            
            // Sorting by part number lets the main loop treat consecutive rows as one part and
            // lets GetOrdQty walk the order file in step.
            GlobalConstants.RptSql = GlobalConstants.RptSql + " Order By tkfprt.recnum";
            
            //Build data fld lst
            strAllFld2 = GlobalConstants.AllFld;
            // The field list names every column the report can use, order columns included;
            // Rpt_Chk_Scr checks it, and a -1 result stops printing through StpPrt.
            strAllFld2 = strAllFld2 + ",tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,tkfprt.minord,tkfprt.pkgqty," + "tkfprt.reordr,invqty.locnum,invqty.qtyohn,invqty.qtyavl,invqty.minstk";
            strAllFld2 = strAllFld2 + ",pchord.recnum,pcorln.prtnum,pcorln.linqty,pcorln.rcvdte,pcorln.cancel";

            strClcTxt2 = StandardReports.Rpt_Fld_Clc();
            strWhrFld2 = StandardReports.Rpt_Whr_Fld();
            strAllFld2 = strAllFld2 + strClcTxt2 + strWhrFld2;
            
            // Get the data fields in order and open the file
            if (StandardReports.Rpt_Chk_Scr(ref strAllFld2) == -1)
            {
                GlobalConstants.StpPrt = -1;
            }
            else
            {
                // Runs the main query into a temporary file; strFTr2 receives the field list and
                // strFOr2 the file name. Fld gets one slot more than the field count so fields are
                // indexed from 1.
                QryFld2 = DBQueryFunctions.Dbs_Qry_Fil("T", FilNum2, GlobalConstants.DtaPth, OpnFil2, GlobalConstants.RptSql, ref strFTr2, ref strFOr2);
                intFldCnt = StringUtilities.MBString.Str_Ins_Cnt(strFTr2, ",") + 1;
                string[] Fld = new string[intFldCnt + 1];
                
                // No rows: the temporary file is deleted with any failure ignored, and StpPrt is
                // set so printing stops; EndReport is not called on this path.
                if (QryFld2 == 0)
                {
                    MBMessageBox.mbMsgBox("No matching records found!");
                    
                    try
                    {
                        FileIO.Delete(strFOr2);
                    }
                    catch (Exception)
                    {
                    }
                    GlobalConstants.StpPrt = -1;
                }
                else
                {
                    QryFld1 = DBFunctions.Dbs_Fst_Fil(strFOr2, ref LstRcd, Fld);
                    
                    //Query for outstanding orders
                    strFTrFld2 = "pchord.recnum,pcorln.prtnum,pcorln.linqty,pcorln.rcvdte,pcorln.cancel";
                    // Outstanding orders are purchase order lines whose order has status 1.
                    // Criteria pair 2 is switched to pcorln.prtnum so the part criteria filter
                    // order lines the same way as parts.
                    StrTmp2 = "Select " + strFTrFld2 + " From pchord,pcorln Left Join pchord On pcorln.recnum = pchord.recnum Where pchord.status = 1";

                    ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = "pcorln.prtnum";
                    ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = "pcorln.prtnum";
                    
                    ReportUtilities.Rpt_Whr_Rpt(ReportConnection, "pcorln.prtnum", ref StrRpt);
                    // Restores the caption saved before the first Rpt_Whr_Rpt call.
                    GlobalConstants.RepSel = StrTmp;
                    
                    if (StrRpt != "")
                    {
                        StrTmp2 = StrTmp2 + " And " + StrRpt;
                    }
                    
                    StrTmp2 = StrTmp2 + " Order By pcorln.prtnum";
                    // Second temporary file, sorted by part so it can be merged with the main
                    // file.
                    QryFld3 = DBQueryFunctions.Dbs_Qry_Fil("T", FilNum2, GlobalConstants.DtaPth, OpnFil2, StrTmp2, ref strFTrFld2, ref SelFld);
                    string[] Fld2 = new string[6];
                    
                    // When no orders match, QryFld stays 0 and every GetOrdQty call returns 0.
                    if (QryFld3 > 0)
                    {
                        QryFld = DBFunctions.Dbs_Fst_Fil(SelFld, ref ChkRcd, Fld2);
                    }
                    
                    // Set when the user stops the run; the report is then not ended through
                    // EndReport.
                    bool blnStopped = false;
                    
                    while (QryFld1 != 0)
                    {
                        Application.DoEvents();
                        
                        // StpPrt becomes nonzero when printing is stopped; Application.DoEvents
                        // above lets that happen while the loop runs.
                        if (GlobalConstants.StpPrt != 0)
                        {
                            blnStopped = true;
                            break;
                        }
                        
                        // Part values come from the first row of the part's group: recnum, name,
                        // unit, minord, pkgqty and reordr in slots 1 to 6.
                        curPart = StringUtilities.MBString.Str_Num_Val(Fld[1]);
                        currLastRecord = curPart;
                        strRecNum = Fld[1];
                        strDesc = Fld[2];
                        strUnit = Fld[3];
                        curMin = StringUtilities.MBString.Str_Num_Val(Fld[4]);
                        curPack = StringUtilities.MBString.Str_Num_Val(Fld[5]);
                        curReOrd = StringUtilities.MBString.Str_Num_Val(Fld[6]);
                        curTotAvail = 0;
                        curTotOnHand = 0;
                        curTotMinStk = 0;
                        TmpLine = "";
                        
                        // Collects one part's location rows. Each row adds locnum, qtyohn, qtyavl
                        // and minstk to TmpLine, tab-separated, and adds qtyavl, qtyohn and minstk
                        // to the part totals. Example: locations with qtyavl 4 and 6 give
                        // curTotAvail 10.
                        while (currLastRecord == curPart)
                        {
                            TmpLine = TmpLine + Fld[7] + "\t";
                            TmpLine = TmpLine + Fld[8] + "\t";
                            TmpLine = TmpLine + Fld[9] + "\t";
                            TmpLine = TmpLine + Fld[10] + "\t";
                            curTotAvail = curTotAvail + StringUtilities.MBString.Str_Num_Val(Fld[9]);
                            curTotOnHand = curTotOnHand + StringUtilities.MBString.Str_Num_Val(Fld[8]);
                            curTotMinStk = curTotMinStk + StringUtilities.MBString.Str_Num_Val(Fld[10]);
                            // A fresh array of the same length for each read, so no slot can keep
                            // a value from the previous row.
                            Fld = new string[Fld.GetUpperBound(0) + 1];
                            QryFld1 = DBFunctions.Dbs_Nxt_Fil(strFOr2, LstRcd, ref Fld);
                            if (QryFld1 != 0)
                            {
                                currLastRecord = StringUtilities.MBString.Str_Num_Val(Fld[1]);
                            }
                            else
                            {
                                // End of file ends the group, and the outer loop then ends on
                                // QryFld1 0. GetOrdQty is called next with this part to sum its
                                // outstanding order quantity.
                                currLastRecord = -1;
                            }
                        }
                        
                        //Calc Outstanding
                        GetOrdQty(ref currOutstandingOrderQty, ref QryFld, Fld2, ref currLastRecord, SelFld, ChkRcd, curPart);
                        
                        //Calc min and resupply
                        switch (GlobalConstants.RptOpt)
                        {
                            // Mode 1 uses the part's reordr, mode 2 the summed location minstk;
                            // either way the reorder quantity is that level minus the available
                            // total plus the quantity on order, floored at 0. Example: reordr 50,
                            // 30 available and 10 on order give 30; with 70 available the result
                            // -10 becomes 0.
                            case 1:
                                curReOrder = curReOrd - curTotAvail + currOutstandingOrderQty;
                                if (curReOrder < 0)
                                {
                                    curReOrder = 0;
                                }
                                
                                break;
                            case 2:
                                curReOrd = curTotMinStk;
                                curReOrder = curReOrd - curTotAvail + currOutstandingOrderQty;
                                if (curReOrder < 0)
                                {
                                    curReOrder = 0;
                                }
                                
                                break;
                        }
                        
                        //Print
                        if (GlobalConstants.RptCk2 == 0 || curReOrder > 0)
                        {
                            // Part line; with RptCk2 nonzero only parts with a positive reorder
                            // quantity get here.
                            Line[1] = strRecNum;
                            Line[2] = strDesc;
                            Line[3] = strUnit;
                            
                            ReportUtilities.Rpt_Usg_Str(ReportConnection, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt", RptLns[1], Line, ref TmpRptHdr, ref intRow, ref GlobalConstants.RptHdr);
                            // The printed part line goes to GetBottomDetailRows and then
                            // CodedReportMiracleWorker with the drill-down controller; no drill
                            // column is named for it.
                            ExtLne = DDManager.GetBottomDetailRows(RptLns[1] + GlobalConstants.CrtLnf, TmpRptHdr, ref x2);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], ExtLne, mDrillDownController, ref x2, "", "", "", "", false);
                            
                            // RptCk1 1 adds one detail line per location, taken back out of
                            // TmpLine.
                            if (GlobalConstants.RptCk1 == 1)
                            {
                                while (TmpLine.Length > 0)
                                {
                                    // A fresh Line per location: slot 1 location, 2 its invloc
                                    // name, 3 qtyohn, 4 qtyavl, 6 minstk, with 5 and 7 empty. The
                                    // four Str_Nxt_Str calls read TmpLine in the order it was
                                    // built.
                                    Line = new string[11];
                                    Line[1] = StringUtilities.MBString.Str_Nxt_Str(1, ref TmpLine, "\t");
                                    currLocation = StringUtilities.MBString.Str_Num_Val(Line[1]);
                                    Line[2] = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "invloc", "locnme", currLocation.ToString(), "recnum");
                                    Line[3] = StringUtilities.MBString.Str_Nxt_Str(1, ref TmpLine, "\t");
                                    Line[4] = StringUtilities.MBString.Str_Nxt_Str(1, ref TmpLine, "\t");
                                    Line[6] = StringUtilities.MBString.Str_Nxt_Str(1, ref TmpLine, "\t");

                                    // Detail lines
                                    ReportUtilities.Rpt_Usg_Str(ReportConnection, "invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*qtyord", RptLns[2], Line, ref TmpRptHdr, ref intRow, ref GlobalConstants.RptHdr);
                                }
                            }
                            
                            // With RptCk3 1 the quantity follows order rules: below minord it
                            // becomes minord; otherwise it is rounded up to whole packs when
                            // pkgqty is positive. Example: 30 with minord 40 gives 40, not rounded
                            // to the pack.
                            if (curReOrder > 0 && GlobalConstants.RptCk3 == 1)
                            {
                                if (curReOrder < curMin)
                                {
                                    curReOrder = curMin;
                                }
                                else
                                {
                                    // The floor differs from the quotient only when there is a
                                    // fraction: 30 / 12 = 2.5 becomes (2 + 1) × 12 = 36, while 24
                                    // / 12 = 2 stays 24.
                                    if (curPack > 0 && System.Math.Floor(curReOrder / curPack) != curReOrder / curPack)
                                    {
                                        curReOrder = (System.Math.Floor(curReOrder / curPack) + 1) * curPack;
                                    }
                                }
                            }
                            
                            // Totals line: slots 3 to 7 hold on hand, available, on order, the
                            // reorder level used and the reorder quantity, with slots 1 and 2
                            // blank.
                            Line[1] = "";
                            Line[2] = "";
                            Line[3] = StringUtilities.MBString.Str_Fmt_Qty(curTotOnHand);
                            Line[4] = StringUtilities.MBString.Str_Fmt_Qty(curTotAvail);
                            Line[5] = StringUtilities.MBString.Str_Fmt_Qty(currOutstandingOrderQty);
                            Line[6] = StringUtilities.MBString.Str_Fmt_Qty(curReOrd);
                            Line[7] = StringUtilities.MBString.Str_Fmt_Qty(curReOrder);
                            
                            // Totals line
                            ReportUtilities.Rpt_Usg_Str(ReportConnection, "invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*qtyord", RptLns[2], Line, ref TmpRptHdr, ref intRow, ref GlobalConstants.RptHdr);
                            ExtLne = DDManager.GetBottomDetailRows(RptLns[2] + GlobalConstants.CrtLnf, TmpRptHdr, ref x2);
                            // The on-order column drills into the report file in mDrillReportRPF,
                            // limited to open orders for this part.
                            RetVal = "pchord.status = 1 And pcorln.prtnum = " + strRecNum;
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], ExtLne, mDrillDownController, ref x2, "", "invqty*qtyono", mDrillReportRPF, RetVal, false);
                        }
                    }
                    
                    //End of the report
                    if (!blnStopped)
                    {
                        // Ends the report and closes the shared connection; skipped when the user
                        // stopped the run.
                        EndReport(ref TmpRptHdr);
                    }
                }
            }
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = SelFrm;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = TmpSrt;
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = SelFrm2;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = TmpSrt2;
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[3]).DataField = DesFrm;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[3]).DataField = ResTmp;
        }
        
        /// <summary>
        /// Runs the report with no drill-down controller.
        /// </summary>
        public static void Rpt12010421(string[] RptLns)
        {
            Rpt12010421(RptLns, null);
        }
        
        /// <summary>
        /// Prints, per location, the stock parts whose qtyavl is below minstk, or every part stored
        /// there when RptCk1 is 0. Each location is its own report: header text, row counter and
        /// RepSel caption restart per location, and EndReport closes it, so the next location
        /// reopens the shared connection.
        /// </summary>
        public static void Rpt12010441(string[] RptLns)
        {
            int QryFld = 0;
            int fn2 = 0;
            int intFld = 0;
            string strDesc = string.Empty;
            string strFTrFld2 = string.Empty;
            decimal currOrs = 0;
            int QryFld1 = 0;
            int LstRcd = 0;
            int intFldCnt = 0;
            string strFOr1 = string.Empty;
            string strFTr1 = string.Empty;
            string OpnFil1 = string.Empty;
            int FilNum1 = 0;
            string strFTrFld1 = string.Empty;
            string strClcTxt1 = string.Empty;
            string strAllFld1 = string.Empty;
            string StrRpt = string.Empty;
            string StrTmp = string.Empty;
            string ResTmp = string.Empty;
            string DesFrm = string.Empty;
            string TmpSrt2 = string.Empty;
            string SelFrm2 = string.Empty;
            string TmpSrt = string.Empty;
            string SelFrm = string.Empty;
            int intCol = 0;
            int intRow = 0;
            string Hdr = string.Empty;
            string TmpHdr = string.Empty;
            string[] Buffer = new string[11];
            string[] Fld;

            //Init the header
            TmpHdr = GlobalConstants.RptHdr;
            // The header row count is worked out once and kept in intCol, so each location can
            // restart intRow from it.
            Hdr = GlobalConstants.RptHdr;
            
            while (Hdr.Length > 0)
            {
                intRow = (int)(intRow + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Hdr, "\t")));
                intCol = intRow;
                StringUtilities.MBString.Str_Nxt_Str(2, ref Hdr, GlobalConstants.CrtLnf);
            }
            
            //Build data fld lst
            GlobalConstants.RptSql = "Select invloc.recnum,invloc.locnme from invloc Where recnum > 0";
            // Criteria are saved and remapped as in the other reports; only the location criteria
            // filter the location query, while part and class criteria filter each location's part
            // query.
            SelFrm = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField;
            TmpSrt = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField;
            
            SelFrm2 = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField;
            TmpSrt2 = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField;
            
            DesFrm = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[3]).DataField;
            ResTmp = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[3]).DataField;
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = "invloc.recnum";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = "invloc.recnum";
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = "tkfprt.recnum";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = "tkfprt.recnum";
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[3]).DataField = "tkfprt.prtcls";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[3]).DataField = "tkfprt.prtcls";
            
            // Caption saved around Rpt_Whr_Rpt and put back after it.
            StrTmp = GlobalConstants.RepSel;
            ReportUtilities.Rpt_Whr_Rpt(ReportConnection, "invloc.recnum", ref StrRpt);
            GlobalConstants.RepSel = StrTmp;
            
            if (StrRpt != "")
            {
                GlobalConstants.RptSql = GlobalConstants.RptSql + " And " + StrRpt;
            }

            GlobalConstants.RptSql = GlobalConstants.RptSql + " Order By invloc.recnum";
            
            strAllFld1 = GlobalConstants.AllFld;
            strAllFld1 = strAllFld1 + ",invloc.recnum,invloc.locnme";

            // Fields used by the per-location part query join the list that Rpt_Chk_Scr checks.
            strAllFld1 = strAllFld1 + ",tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.qtyavl,invqty.minstk,invqty.qtyohn";
            strClcTxt1 = StandardReports.Rpt_Fld_Clc();
            strFTrFld1 = StandardReports.Rpt_Whr_Fld();
            strAllFld1 = strAllFld1 + strClcTxt1 + strFTrFld1;

            if (StandardReports.Rpt_Chk_Scr(ref strAllFld1) == -1)
            {
                GlobalConstants.StpPrt = -1;
            }
            else
            {
                // Location query into a temporary file; no rows stops printing through StpPrt.
                QryFld1 = DBQueryFunctions.Dbs_Qry_Fil("T", FilNum1, GlobalConstants.DtaPth, OpnFil1, GlobalConstants.RptSql, ref strFTr1, ref strFOr1);
                intFldCnt = StringUtilities.MBString.Str_Ins_Cnt(strFTr1, ",") + 1;
                Fld = new string[intFldCnt + 1];
                
                if (QryFld1 == 0)
                {
                    MBMessageBox.mbMsgBox("No matching records found!");
                    
                    try
                    {
                        FileIO.Delete(strFOr1);
                    }
                    catch (Exception)
                    {
                    }
                    GlobalConstants.StpPrt = -1;
                }
                else
                {
                    QryFld1 = DBFunctions.Dbs_Fst_Fil(strFOr1, ref LstRcd, Fld);
                    
                    while (QryFld1 != 0)
                    {
                        // Header text and row count restart for each location's report.
                        TmpHdr = GlobalConstants.RptHdr;
                        intRow = intCol;

                        currOrs = StringUtilities.MBString.Str_Num_Val(Fld[1]);
                        // Caption for this location's report, naming its number and name.
                        GlobalConstants.RepSel = "Location# " + currOrs.ToString() + " " + Fld[2];
                        strFTrFld2 = "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.qtyavl,invqty.minstk,invqty.qtyohn";

                        // Parts stored at this location, sorted by part number; strBuf receives
                        // recnum, prtnme, prtunt, qtyavl, minstk and qtyohn in slots 1 to 6.
                        strDesc = "Select " + strFTrFld2 + " from tkfprt,invqty " + "Left Join tkfprt " + "On invqty.prtnum = tkfprt.recnum " + "Where invqty.locnum = " + currOrs.ToString();
                        StrTmp = GlobalConstants.RepSel;

                        // Applies the part and class criteria, with the caption saved and put back
                        // around the call.
                        ReportUtilities.Rpt_Whr_Rpt(ReportConnection, "tkfprt.recnum,tkfprt.prtcls", ref StrRpt);
                        GlobalConstants.RepSel = StrTmp;
                        
                        if (StrRpt != "")
                        {
                            strDesc = strDesc + " And " + StrRpt;
                        }
                        
                        strDesc = strDesc + " Order By tkfprt.recnum";

                        string[] strBuf = new string[7];
                        string[] strBnd = new string[11];
                        int[] intPtr = new int[11];
                        QryFld = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, strDesc, strBuf, ref strFTrFld2, ref intFld, ref intPtr, ref strBnd, ref fn2);
                        
                        while (QryFld != 0)
                        {
                            // A part prints when it is short, or always when RptCk1 is 0; the
                            // print slots reorder the fields to qtyohn, qtyavl and minstk.
                            if (StringUtilities.MBString.Str_Num_Val(strBuf[4]) < StringUtilities.MBString.Str_Num_Val(strBuf[5]) || GlobalConstants.RptCk1 == 0)
                            {
                                Buffer = new string[11];
                                Buffer[1] = strBuf[1];
                                Buffer[2] = strBuf[2];
                                Buffer[3] = strBuf[3];
                                Buffer[4] = strBuf[6];
                                Buffer[5] = strBuf[4];
                                Buffer[6] = strBuf[5];
                                if (StringUtilities.MBString.Str_Num_Val(strBuf[4]) < StringUtilities.MBString.Str_Num_Val(strBuf[5]))
                                {
                                    // Shortfall is minstk minus qtyavl. Example: minstk 20 and
                                    // qtyavl 12 print 8; a part that is not short prints with slot
                                    // 7 empty.
                                    Buffer[7] = StringUtilities.MBString.Str_Fmt_Qty(StringUtilities.MBString.Str_Num_Val(strBuf[5]) - StringUtilities.MBString.Str_Num_Val(strBuf[4]));
                                    ReportUtilities.Rpt_Usg_Str(ReportConnection, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty*qtyonh,invqty*qtyavl,invqty*minstk,invqty*qtystk", RptLns[1], Buffer, ref TmpHdr, ref intRow, ref GlobalConstants.RptHdr);
                                }
                                else
                                {
                                    if (GlobalConstants.RptCk1 == 0)
                                    {
                                        ReportUtilities.Rpt_Usg_Str(ReportConnection, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty*qtyonh,invqty*qtyavl,invqty*minstk,invqty*qtystk", RptLns[1], Buffer, ref TmpHdr, ref intRow, ref GlobalConstants.RptHdr);
                                    }
                                }
                            }
                            
                            QryFld = CBFunctions.Dbs_Nxt_Qry(0, strBuf, strFTrFld2, intFld, intPtr, strBnd);
                        }
                        QryFld = CBFunctions.Dbs_Cls_Qry(ref intFld, strBnd);
                        // Ends this location's report and closes the connection; the next
                        // location's Rpt_Whr_Rpt call opens a new one.
                        EndReport(ref TmpHdr);
                        QryFld1 = DBFunctions.Dbs_Nxt_Fil(strFOr1, LstRcd, ref Fld);
                    }
                }
            }
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = SelFrm;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = TmpSrt;
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = SelFrm2;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = TmpSrt2;
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[3]).DataField = DesFrm;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[3]).DataField = ResTmp;
        }
        
        /// <summary>
        /// Same reorder report as Rpt12010421 with two extra columns on the location and totals
        /// lines: the totals line also shows the pack size and the minimum order, and the reorder
        /// quantity moves to slot 9.
        /// </summary>
        public static void Rpt12010431(string[] RptLns, DrillDown.Controller drillDownController)
        {
            decimal currLocation = 0;
            decimal curReOrder = 0;
            decimal currOutstandingOrderQty = 0;
            string TmpLine = string.Empty;
            decimal curTotMinStk = 0;
            decimal curTotOnHand = 0;
            decimal curTotAvail = 0;
            decimal curReOrd = 0;
            decimal curPack = 0;
            decimal curMin = 0;
            string strUnit = string.Empty;
            string strDesc = string.Empty;
            string strRecNum = string.Empty;
            decimal currLastRecord = 0;
            decimal curPart = 0;
            int QryFld = 0;
            int ChkRcd = 0;
            int QryFld3 = 0;
            string SelFld = string.Empty;
            string StrTmp2 = string.Empty;
            string strFTrFld2 = string.Empty;
            int QryFld1 = 0;
            int LstRcd = 0;
            int intFldCnt = 0;
            int QryFld2 = 0;
            string strFOr2 = string.Empty;
            string strFTr2 = string.Empty;
            string OpnFil2 = string.Empty;
            int FilNum2 = 0;
            string strWhrFld2 = string.Empty;
            string strClcTxt2 = string.Empty;
            string strAllFld2 = string.Empty;
            string StrRpt = string.Empty;
            string StrTmp = string.Empty;
            string ResTmp = string.Empty;
            string DesFrm = string.Empty;
            string TmpSrt2 = string.Empty;
            string SelFrm2 = string.Empty;
            string TmpSrt = string.Empty;
            string SelFrm = string.Empty;
            int intRow = 0;
            string Hdr = string.Empty;
            string TmpRptHdr = string.Empty;
            string[] Line = new string[11];
            string ExtLne = string.Empty;
            int x2 = 0;
            string RetVal = string.Empty;

            // Stores the controller and the drill report file for the CodedReportMiracleWorker
            // calls below.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "06060222.RPF";

            TmpRptHdr = GlobalConstants.RptHdr;
            Hdr = GlobalConstants.RptHdr;
            
            // intRow starts as the sum of a number taken from each header line, as in the other
            // reports.
            while (Hdr.Length > 0)
            {
                intRow = (int)(intRow + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Hdr, "\t")));
                StringUtilities.MBString.Str_Nxt_Str(2, ref Hdr, GlobalConstants.CrtLnf);
            }
            
            //Determine the report choices and analyze cons part only
            switch (GlobalConstants.RptOpt)
            {
                // The reorder mode is added to the RepSel caption, after a comma when it already
                // holds text.
                case 1:
                    if (GlobalConstants.RepSel == "")
                    {
                        GlobalConstants.RepSel = "Part Re-order";
                    }
                    else
                    {
                        GlobalConstants.RepSel = GlobalConstants.RepSel + ", Part Re-order";
                    }
                    
                    break;
                case 2:
                    if (GlobalConstants.RepSel == "")
                    {
                        GlobalConstants.RepSel = "Location Re-order";
                    }
                    else
                    {
                        GlobalConstants.RepSel = GlobalConstants.RepSel + ", Location Re-order";
                    }
                    
                    break;
            }
            
            //Build primary qry
            GlobalConstants.RptSql = "Select tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,tkfprt.minord,tkfprt.pkgqty," + "tkfprt.reordr,invqty.locnum,invqty.qtyohn,invqty.qtyavl,invqty.minstk " + "from tkfprt,invqty " + "Left Join tkfprt " + "On invqty.prtnum = tkfprt.recnum " + "Where tkfprt.stkitm <> 0";
            // Criteria pairs are saved here and restored at the end; meanwhile they point at
            // location, part number and part class.
            SelFrm = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField;
            TmpSrt = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField;

            SelFrm2 = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField;
            TmpSrt2 = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField;
            
            DesFrm = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[3]).DataField;
            ResTmp = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[3]).DataField;
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = "invqty.locnum";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = "invqty.locnum";
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = "tkfprt.recnum";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = "tkfprt.recnum";
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[3]).DataField = "tkfprt.prtcls";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[3]).DataField = "tkfprt.prtcls";
            
            // Caption saved around Rpt_Whr_Rpt and put back; StrRpt receives the user's criteria
            // as an ANDed condition.
            StrTmp = GlobalConstants.RepSel;
            ReportUtilities.Rpt_Whr_Rpt(ReportConnection, "invqty.locnum,tkfprt.recnum,tkfprt.prtcls", ref StrRpt);
            GlobalConstants.RepSel = StrTmp;
            
            if (StrRpt != "")
            {
                GlobalConstants.RptSql = GlobalConstants.RptSql + " And " + StrRpt;
            }
            
            // Sorting by part lets consecutive rows form one part and keeps the order file merge
            // in step.
            GlobalConstants.RptSql = GlobalConstants.RptSql + " Order By tkfprt.recnum";
            
            //Build data fld lst
            strAllFld2 = GlobalConstants.AllFld;
            strAllFld2 = strAllFld2 + ",tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,tkfprt.minord,tkfprt.pkgqty," + "tkfprt.reordr,invqty.locnum,invqty.qtyohn,invqty.qtyavl,invqty.minstk";
            strAllFld2 = strAllFld2 + ",pchord.recnum,pcorln.prtnum,pcorln.linqty,pcorln.rcvdte,pcorln.cancel";
            
            //Chk for data fields
            strClcTxt2 = StandardReports.Rpt_Fld_Clc();
            strWhrFld2 = StandardReports.Rpt_Whr_Fld();
            strAllFld2 = strAllFld2 + strClcTxt2 + strWhrFld2;
            
            // Get the data fields in order and open the file
            if (StandardReports.Rpt_Chk_Scr(ref strAllFld2) == -1)
            {
                GlobalConstants.StpPrt = -1;
            }
            else
            {
                // Main query into a temporary file; Fld is sized so fields are indexed from 1.
                QryFld2 = DBQueryFunctions.Dbs_Qry_Fil("T", FilNum2, GlobalConstants.DtaPth, OpnFil2, GlobalConstants.RptSql, ref strFTr2, ref strFOr2);
                intFldCnt = StringUtilities.MBString.Str_Ins_Cnt(strFTr2, ",") + 1;
                string[] Fld = new string[intFldCnt + 1];

                // No rows: the temporary file is deleted with any failure ignored, and StpPrt
                // stops printing.
                if (QryFld2 == 0)
                {
                    MBMessageBox.mbMsgBox("No matching records found!");
                    try
                    {
                        FileIO.Delete(strFOr2);
                    }
                    catch (Exception)
                    {
                        
                    }
                    GlobalConstants.StpPrt = -1;
                }
                else
                {
                    QryFld1 = DBFunctions.Dbs_Fst_Fil(strFOr2, ref LstRcd, Fld);
                    
                    //Query for outstanding orders
                    strFTrFld2 = "pchord.recnum,pcorln.prtnum,pcorln.linqty,pcorln.rcvdte,pcorln.cancel";

                    // Open orders are lines of orders with status 1; criteria pair 2 is switched
                    // to pcorln.prtnum so the part criteria apply to order lines.
                    StrTmp2 = "Select " + strFTrFld2 + " From pchord,pcorln Left Join pchord On pcorln.recnum = pchord.recnum Where pchord.status = 1";

                    ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = "pcorln.prtnum";
                    ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = "pcorln.prtnum";
                    ReportUtilities.Rpt_Whr_Rpt(ReportConnection, "pcorln.prtnum", ref StrRpt);
                    GlobalConstants.RepSel = StrTmp;
                    
                    if (StrRpt != "")
                    {
                        StrTmp2 = StrTmp2 + " And " + StrRpt;
                    }
                    
                    StrTmp2 = StrTmp2 + " Order By pcorln.prtnum";
                    // Order lines go to a second temporary file sorted by part for GetOrdQty.
                    QryFld3 = DBQueryFunctions.Dbs_Qry_Fil("T", FilNum2, GlobalConstants.DtaPth, OpnFil2, StrTmp2, ref strFTrFld2, ref SelFld);
                    string[] Fld2 = new string[6];
                    
                    if (QryFld3 > 0)
                    {
                        QryFld = DBFunctions.Dbs_Fst_Fil(SelFld, ref ChkRcd, Fld2);
                    }
                    
                    // Set on a user stop; EndReport is then skipped.
                    bool blnStopped = false;
                    
                    while (QryFld1 != 0)
                    {
                        Application.DoEvents();
                        
                        if (GlobalConstants.StpPrt != 0)
                        {
                            blnStopped = true;
                            break;
                        }
                        
                        // Part values come from the first row of the group: recnum, name, unit,
                        // minord, pkgqty and reordr.
                        curPart = StringUtilities.MBString.Str_Num_Val(Fld[1]);
                        currLastRecord = curPart;
                        
                        strRecNum = Fld[1];
                        strDesc = Fld[2];
                        strUnit = Fld[3];
                        curMin = StringUtilities.MBString.Str_Num_Val(Fld[4]);
                        curPack = StringUtilities.MBString.Str_Num_Val(Fld[5]);
                        curReOrd = StringUtilities.MBString.Str_Num_Val(Fld[6]);
                        curTotAvail = 0;
                        curTotOnHand = 0;
                        curTotMinStk = 0;
                        TmpLine = "";

                        // Collects the part's location rows into TmpLine and the three totals,
                        // reading ahead until the part number changes.
                        while (currLastRecord == curPart)
                        {
                            TmpLine = TmpLine + Fld[7] + "\t";
                            TmpLine = TmpLine + Fld[8] + "\t";
                            TmpLine = TmpLine + Fld[9] + "\t";
                            TmpLine = TmpLine + Fld[10] + "\t";
                            curTotAvail = curTotAvail + StringUtilities.MBString.Str_Num_Val(Fld[9]);
                            curTotOnHand = curTotOnHand + StringUtilities.MBString.Str_Num_Val(Fld[8]);
                            curTotMinStk = curTotMinStk + StringUtilities.MBString.Str_Num_Val(Fld[10]);
                            // Fresh array per read so nothing carries over from the previous row.
                            Fld = new string[Fld.GetUpperBound(0) + 1];
                            QryFld1 = DBFunctions.Dbs_Nxt_Fil(strFOr2, LstRcd, ref Fld);
                            if (QryFld1 != 0)
                            {
                                currLastRecord = StringUtilities.MBString.Str_Num_Val(Fld[1]);
                            }
                            else
                            {
                                // End of file ends the group and, through QryFld1 0, the outer
                                // loop.
                                currLastRecord = -1;
                            }
                        }
                        
                        //Calc Outstanding
                        GetOrdQty(ref currOutstandingOrderQty, ref QryFld, Fld2, ref currLastRecord, SelFld, ChkRcd, curPart);
                        
                        //Calc min and resupply
                        switch (GlobalConstants.RptOpt)
                        {
                            // Reorder level minus available plus on order, floored at 0. Example:
                            // reordr 50, 30 available, 10 on order give 30.
                            case 1:
                                curReOrder = curReOrd - curTotAvail + currOutstandingOrderQty;
                                
                                if (curReOrder < 0)
                                {
                                    curReOrder = 0;
                                }
                                
                                break;
                            // Mode 2 replaces the level with the summed location minstk before the
                            // same formula.
                            case 2:
                                curReOrd = curTotMinStk;
                                curReOrder = curReOrd - curTotAvail + currOutstandingOrderQty;

                                if (curReOrder < 0)
                                {
                                    curReOrder = 0;
                                }
                                
                                break;
                        }
                        
                        //Print
                        if (GlobalConstants.RptCk2 == 0 || curReOrder > 0)
                        {
                            // Part line; printed for every part when RptCk2 is 0, otherwise only
                            // with a positive reorder quantity.
                            Line[1] = strRecNum;
                            Line[2] = strDesc;
                            Line[3] = strUnit;
                            ReportUtilities.Rpt_Usg_Str(ReportConnection, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt", RptLns[1], Line, ref TmpRptHdr, ref intRow, ref GlobalConstants.RptHdr);
                            ExtLne = DDManager.GetBottomDetailRows(RptLns[1] + GlobalConstants.CrtLnf, TmpRptHdr, ref x2);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], ExtLne, mDrillDownController, ref x2, "", "", "", "", false);
                            
                            // With RptCk1 1, each location from TmpLine prints as a detail line
                            // with its invloc name; slots 5 and 7 to 9 stay empty.
                            if (GlobalConstants.RptCk1 == 1)
                            {
                                while (TmpLine.Length > 0)
                                {
                                    Line = new string[11];
                                    Line[1] = StringUtilities.MBString.Str_Nxt_Str(1, ref TmpLine, "\t");
                                    currLocation = StringUtilities.MBString.Str_Num_Val(Line[1]);
                                    Line[2] = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "invloc", "locnme", currLocation.ToString(), "recnum");
                                    Line[3] = StringUtilities.MBString.Str_Nxt_Str(1, ref TmpLine, "\t");
                                    Line[4] = StringUtilities.MBString.Str_Nxt_Str(1, ref TmpLine, "\t");
                                    Line[6] = StringUtilities.MBString.Str_Nxt_Str(1, ref TmpLine, "\t");
                                    ReportUtilities.Rpt_Usg_Str(ReportConnection, "invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*pckqty,invqty*minqty,invqty*qtyord", RptLns[2], Line, ref TmpRptHdr, ref intRow, ref GlobalConstants.RptHdr);
                                }
                            }
                            
                            // With RptCk3 1 a positive quantity below minord becomes minord;
                            // otherwise it is rounded up to whole packs when pkgqty is positive.
                            if (curReOrder > 0 && GlobalConstants.RptCk3 == 1)
                            {
                                if (curReOrder < curMin)
                                {
                                    curReOrder = curMin;
                                }
                                else
                                {
                                    // Example: 30 with pkgqty 12 gives 2.5 packs, rounded up to
                                    // 36.
                                    if (curPack > 0 && System.Math.Floor(curReOrder / curPack) != curReOrder / curPack)
                                    {
                                        curReOrder = (System.Math.Floor(curReOrder / curPack) + 1) * curPack;
                                    }
                                }
                            }
                            
                            // Totals line: on hand, available, on order, reorder level, pack size,
                            // minimum order and reorder quantity in slots 3 to 9.
                            Line[1] = "";
                            Line[2] = "";
                            Line[3] = StringUtilities.MBString.Str_Fmt_Qty(curTotOnHand);
                            Line[4] = StringUtilities.MBString.Str_Fmt_Qty(curTotAvail);
                            Line[5] = StringUtilities.MBString.Str_Fmt_Qty(currOutstandingOrderQty);
                            Line[6] = StringUtilities.MBString.Str_Fmt_Qty(curReOrd);
                            Line[7] = StringUtilities.MBString.Str_Fmt_Qty(curPack);
                            Line[8] = StringUtilities.MBString.Str_Fmt_Qty(curMin);
                            Line[9] = StringUtilities.MBString.Str_Fmt_Qty(curReOrder);
                            ReportUtilities.Rpt_Usg_Str(ReportConnection, "invqty*locnum,invqty*locdsc,invqty*qtyonh,invqty*qtyavl,invqty*qtyono,invqty*minstk,invqty*pckqty,invqty*minqty,invqty*qtyord", RptLns[2], Line, ref TmpRptHdr, ref intRow, ref GlobalConstants.RptHdr);
                            ExtLne = DDManager.GetBottomDetailRows(RptLns[2] + GlobalConstants.CrtLnf, TmpRptHdr, ref x2);
                            // The on-order column drills into the report file in mDrillReportRPF,
                            // limited to open orders for this part.
                            RetVal = "pchord.status = 1 And pcorln.prtnum = " + strRecNum;
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], ExtLne, mDrillDownController, ref x2, "", "invqty*qtyono", mDrillReportRPF, RetVal, false);
                        }
                    }
                    
                    // End Of Report
                    if (!blnStopped)
                    {
                        // Ends the report and closes the shared connection unless the user
                        // stopped.
                        EndReport(ref TmpRptHdr);
                    }
                }
            }
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = SelFrm;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = TmpSrt;
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = SelFrm2;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = TmpSrt2;

            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[3]).DataField = DesFrm;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[3]).DataField = ResTmp;
        }
        
        /// <summary>
        /// Runs the report with no drill-down controller.
        /// </summary>
        public static void Rpt12010431(string[] RptLns)
        {
            Rpt12010431(RptLns, null);
        }
        
        /// <summary>
        /// Prints each stock part's quantity history over a period range: a beginning balance line,
        /// one line per invhst movement in the range with a running balance, and a closing line.
        /// The beginning balance is the part's begqty summed over its invqty rows plus every posted
        /// movement before the start period. The history query runs twice per part, once to total
        /// and once to print, and the second run happens only when the first found movements in
        /// range.
        /// </summary>
        public static void Rpt12010341(string[] RptLns, DrillDown.Controller drillDownController)
        {
            string strRetVal = string.Empty;
            decimal curLocNum = 0;
            string strSource = string.Empty;
            int intSrcNum = 0;
            int intFld_2 = 0;
            int intPrd = 0;
            int intQry = 0;
            int QryFld3 = 0;
            int intFld = 0;
            string strEntdte = string.Empty;
            string strCtlact = string.Empty;
            decimal curOrs = 0;
            decimal curRunBal = 0;
            int intCnt = 0;
            decimal curBegBalance = 0;
            decimal currFrst = 0;
            decimal currLastRecord = 0;
            int QryFld2 = 0;
            int LstRcd = 0;
            int strOTr1 = 0;
            int QryFld1 = 0;
            string strFOr1 = string.Empty;
            string strFTr1 = string.Empty;
            string OpnFil1 = string.Empty;
            int FilNum1 = 0;
            decimal curPrd = 0;
            decimal curPer = 0;
            string strWhrFld2 = string.Empty;
            string strClcTxt2 = string.Empty;
            string strAllFld2 = string.Empty;
            string StrRpt = string.Empty;
            string StrTmp = string.Empty;
            string ResTmp = string.Empty;
            string DesFrm = string.Empty;
            string TmpSrt2 = string.Empty;
            string SelFrm2 = string.Empty;
            string TmpSrt = string.Empty;
            string SelFrm = string.Empty;
            int intRow = 0;
            string Hdr = string.Empty;
            string TmpRptHdr = string.Empty;
            string ExtLne = string.Empty;
            int x2 = 0;
            string strDrillTable = string.Empty;
            
            // Stores the controller for the drill links; mDrillReportRPF is not set, since this
            // report passes its own drill tables instead.
            mDrillDownController = drillDownController;
            // Rpt_Vfy_Prd must return 0 for the report to run; any other result returns before any
            // criteria are changed, so nothing needs restoring.
            if (StandardReports.Rpt_Vfy_Prd(0) != 0)
            {
                return;
            }
            
            //Init the header
            string[] BufLne = new string[11];
            TmpRptHdr = GlobalConstants.RptHdr;
            Hdr = GlobalConstants.RptHdr;

            // intRow starts as the sum of a number taken from each header line.
            while (Hdr.Length > 0)
            {
                intRow = (int)(intRow + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Hdr, "\t")));
                StringUtilities.MBString.Str_Nxt_Str(2, ref Hdr, GlobalConstants.CrtLnf);
            }
            
            //Build data fld lst
            GlobalConstants.RptSql = "Select tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.begqty from tkfprt,invqty " + "Left Join tkfprt " + "On invqty.prtnum = tkfprt.recnum " + "Where tkfprt.stkitm <> 0";
            // The criteria pairs are saved here and written back at the end.
            SelFrm = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField;
            TmpSrt = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField;
            
            SelFrm2 = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField;
            TmpSrt2 = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField;
            
            DesFrm = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[3]).DataField;
            ResTmp = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[3]).DataField;
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = "invqty.locnum";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = "invqty.locnum";
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = "tkfprt.recnum";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = "tkfprt.recnum";
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[3]).DataField = "tkfprt.prtcls";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[3]).DataField = "tkfprt.prtcls";
            
            StrTmp = GlobalConstants.RepSel;

            // Caption saved around Rpt_Whr_Rpt and put back; StrRpt holds the location, part and
            // class conditions.
            ReportUtilities.Rpt_Whr_Rpt(ReportConnection, "invqty.locnum,tkfprt.recnum,tkfprt.prtcls", ref StrRpt);
            GlobalConstants.RepSel = StrTmp;
            
            if (StrRpt != "")
            {
                GlobalConstants.RptSql = GlobalConstants.RptSql + " And " + StrRpt;
            }
            
            GlobalConstants.RptSql = GlobalConstants.RptSql + " Order By tkfprt.recnum"; 
            
            //Build data fld lst
            strAllFld2 = GlobalConstants.AllFld;
            strAllFld2 = strAllFld2 + ",tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.begqty";
            // History and location fields used later join the list that Rpt_Chk_Scr checks.
            strAllFld2 = strAllFld2 + ",invhst.actprd,invhst.prtqty,invhst.trnrec,invhst.trnnum,invhst.trndte,invhst.locnum,invhst.srcnum";
            strAllFld2 = strAllFld2 + ",invloc.locnme";
            
            strClcTxt2 = StandardReports.Rpt_Fld_Clc();
            strWhrFld2 = StandardReports.Rpt_Whr_Fld();
            strAllFld2 = strAllFld2 + strClcTxt2 + strWhrFld2;
            
            // Get the data fields in order and open the file
            if (StandardReports.Rpt_Chk_Scr(ref strAllFld2) == -1)
            {
                GlobalConstants.StpPrt = -1;
            }
            else
            {
                //Get the values for the query
                curPer = StringUtilities.MBString.Str_Num_Val(((PeriodCombo)ReportPrinting.DefInstance.FirstCriteria[4]).Text);
                // Period range from the fourth criteria pair; a zero start becomes 1 and a zero
                // end becomes 12.
                curPrd = StringUtilities.MBString.Str_Num_Val(((PeriodCombo)ReportPrinting.DefInstance.SecondCriteria[4]).Text);
                
                if (curPer == 0)
                {
                    curPer = 1;
                }
                
                if (curPrd == 0)
                {
                    curPrd = 12;
                }
                
                // The part query returns one row per invqty location; the grouping below sums
                // their begqty.
                QryFld1 = DBQueryFunctions.Dbs_Qry_Fil("T", FilNum1, GlobalConstants.DtaPth, OpnFil1, GlobalConstants.RptSql, ref strFTr1, ref strFOr1);
                strOTr1 = StringUtilities.MBString.Str_Ins_Cnt(strFTr1, ",") + 1;
                string[] Fld = new string[strOTr1 + 1];
                
                // No rows: the temporary file is deleted with any failure ignored, and StpPrt
                // stops printing.
                if (QryFld1 == 0)
                {
                    MBMessageBox.mbMsgBox("No matching records found!");
                    try
                    {
                        FileIO.Delete(strFOr1);
                    }
                    catch (Exception)
                    {
                        
                    }
                    
                    GlobalConstants.StpPrt = -1;
                }
                else
                {
                    bool blnStopped = false;
                    QryFld2 = DBFunctions.Dbs_Fst_Fil(strFOr1, ref LstRcd, Fld);
                    
                    while (QryFld2 != 0)
                    {
                        Application.DoEvents();
                        
                        // A nonzero StpPrt means the user stopped; EndReport is then skipped.
                        if (GlobalConstants.StpPrt != 0)
                        {
                            blnStopped = true;
                            break;
                        }
                        
                        //Get the part info
                        currLastRecord = StringUtilities.MBString.Str_Num_Val(Fld[1]);
                        // Part header values are taken from the first row of the group.
                        BufLne[1] = Fld[1];
                        BufLne[2] = Fld[2];
                        BufLne[3] = Fld[3];
                        currFrst = currLastRecord;
                        curBegBalance = 0;
                        
                        // Sums begqty over the part's rows. The group continues only while
                        // Dbs_Nxt_Fil returns -1; any other result sets currFrst to -1 and ends
                        // it. Example: rows with begqty 10 and 5 give a starting balance of 15.
                        while (currLastRecord == currFrst)
                        {
                            //Build the starting balance
                            curBegBalance = curBegBalance + StringUtilities.MBString.Str_Num_Val(Fld[4]);
                            // Fresh array per read so no slot keeps a value from the previous row.
                            Fld = new string[Fld.GetUpperBound(0) + 1];
                            QryFld2 = DBFunctions.Dbs_Nxt_Fil(strFOr1, LstRcd, ref Fld);
                            
                            if (QryFld2 == -1)
                            {
                                currFrst = StringUtilities.MBString.Str_Num_Val(Fld[1]);
                            }
                            else
                            {
                                currFrst = -1;
                            }
                        }
                        
                        // intCnt becomes -1 when any movement falls in the range; curRunBal and
                        // curOrs both start at the summed begqty.
                        intCnt = 0;
                        curRunBal = curBegBalance;
                        curOrs = curBegBalance;
                        
                        strCtlact = "invhst.actprd,invhst.prtqty,invhst.trnrec,invhst.trnnum,invhst.trndte,invhst.locnum,invhst.srcnum";
                        // History up to the end period for this part, sorted by lgrrec so the
                        // running balance follows that order.
                        strEntdte = "Select " + strCtlact + " From invhst Where invhst.prtnum = " + currLastRecord.ToString() + " And invhst.actprd <= " + curPrd.ToString();                
                        
                        ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = "invhst.locnum";
                        ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = "invhst.locnum";
                        // Criteria pair 1 was just switched to invhst.locnum, so the location
                        // criteria filter history rows; the caption is put back afterwards.
                        ReportUtilities.Rpt_Whr_Rpt(ReportConnection, "invhst.locnum", ref StrRpt);
                        GlobalConstants.RepSel = StrTmp;
                        
                        if (StrRpt != "")
                        {
                            strEntdte = strEntdte + " And " + StrRpt;
                        }
                        
                        strEntdte = strEntdte + " Order By invhst.lgrrec";
                        
                        string[] strHstFld = new string[8];
                        string[] strHstBuf = new string[2];
                        int[] intHstPtr = new int[2];

                        // First run over the history only totals it; nothing prints yet.
                        intQry = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, strEntdte, strHstFld, ref strCtlact, ref intFld, ref intHstPtr, ref strHstBuf, ref QryFld3);
                        
                        while (intQry != 0)
                        {
                            // Rows with actprd 0 are ignored in both runs.
                            intPrd = (int)StringUtilities.MBString.Str_Num_Val(strHstFld[1]);
                            
                            if (intPrd != 0)
                            {
                                // Rows before the start period move the beginning and running
                                // balances; rows in range add to curOrs and mark the part as
                                // active.
                                if (intPrd < (int)curPer)
                                {
                                    curBegBalance = curBegBalance + StringUtilities.MBString.Str_Num_Val(strHstFld[2]);
                                    curRunBal = curRunBal + StringUtilities.MBString.Str_Num_Val(strHstFld[2]);
                                }
                                else
                                {
                                    // Example: begqty 10, +5 in period 1 and -3 in period 2 with a
                                    // range starting at 2 give a beginning balance of 15, curOrs 7
                                    // and intCnt -1.
                                    curOrs = curOrs + StringUtilities.MBString.Str_Num_Val(strHstFld[2]);
                                    intCnt = -1;
                                }
                            }
                            
                            intQry = CBFunctions.Dbs_Nxt_Qry(0, strHstFld, strCtlact, intFld, intHstPtr, strHstBuf);
                        }
                        
                        intQry = CBFunctions.Dbs_Cls_Qry(ref intFld, strHstBuf);
                        
                        // The -1 and 0 values make the bitwise operators act as logical ones:
                        // print when (there is activity in range or RptCk1 is 0) and (curOrs is
                        // nonzero or RptCk2 is 0).
                        if (((intCnt | (GlobalConstants.RptCk1 == 0 ? -1 : 0)) & (curOrs != 0 || GlobalConstants.RptCk2 == 0 ? -1 : 0)) != 0)
                        {
                            // Beginning balance printed with no decimals.
                            BufLne[4] = StringUtilities.MBString.Str_Fmt_Num(curBegBalance, 0);
                            ReportUtilities.Rpt_Usg_Str(ReportConnection, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst*begbal", RptLns[1], BufLne, ref TmpRptHdr, ref intRow, ref GlobalConstants.RptHdr);
                            ExtLne = DDManager.GetBottomDetailRows(RptLns[1] + GlobalConstants.CrtLnf, TmpRptHdr, ref x2);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], ExtLne, mDrillDownController, ref x2, "", "", "", "", false);
                            // intFld_2 becomes -1 once a detail line prints, which decides the
                            // closing line below.
                            intFld_2 = 0;

                            if (intCnt != 0)
                            {
                                // Second run of the same query; only in-range rows print, each
                                // adding to the running balance. Example continued: the -3 row
                                // prints with a running balance of 12.
                                intQry = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, strEntdte, strHstFld, ref strCtlact, ref intFld, ref intHstPtr, ref strHstBuf, ref QryFld3);
                                
                                while (intQry != 0)
                                {
                                    intPrd = (int)StringUtilities.MBString.Str_Num_Val(strHstFld[1]);
                                    
                                    if (intPrd >= (int)curPer)
                                    {
                                        intFld_2 = -1;
                                        curRunBal = curRunBal + StringUtilities.MBString.Str_Num_Val(strHstFld[2]);
                                        BufLne[1] = strHstFld[3];
                                        // Source numbers 11, 13, 22 and 23 get a label and a drill
                                        // table; any other source prints a blank label and no
                                        // drill link.
                                        intSrcNum = (int)StringUtilities.MBString.Str_Num_Val(strHstFld[7]);
                                        strSource = "";
                                        strDrillTable = "";

                                        switch (intSrcNum)
                                        {
                                            case 11:
                                                strSource = "AP/Inv";
                                                strDrillTable = "acpinv.recnum";
                                                break;
                                            case 13:
                                                strSource = "PO Rcpts";
                                                strDrillTable = "acpinv.recnum";
                                                break;
                                            case 22:
                                                strSource = "Service";
                                                strDrillTable = "srvinv.recnum";
                                                break;
                                            case 23:
                                                strSource = "Invntry";
                                                strDrillTable = "invalc.recnum";
                                                break;
                                        }
                                        
                                        BufLne[2] = strSource;
                                        BufLne[3] = strHstFld[4];
                                        BufLne[4] = strHstFld[5];
                                        curLocNum = StringUtilities.MBString.Str_Num_Val(strHstFld[6]);
                                        // The location name is looked up per line from the history
                                        // row's locnum.
                                        strRetVal = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "invloc", "locnme", curLocNum.ToString(), "recnum");
                                        BufLne[5] = strHstFld[6];
                                        BufLne[6] = strRetVal;
                                        BufLne[7] = strHstFld[2];
                                        // Running balance printed with no decimals after this
                                        // row's quantity is added.
                                        BufLne[8] = StringUtilities.MBString.Str_Fmt_Num(curRunBal, 0);
                                        ReportUtilities.Rpt_Usg_Str(ReportConnection, "invhst*trnrec,invhst*srcnum,invhst*trnnum,invhst*trndte,*locnum,*locdsc,invhst*prtqty,invhst*qtybal", RptLns[2], BufLne, ref TmpRptHdr, ref intRow, ref GlobalConstants.RptHdr);
                                        ExtLne = DDManager.GetBottomDetailRows(RptLns[2] + GlobalConstants.CrtLnf, TmpRptHdr, ref x2);
                                        
                                        // Only lines with a drill table get a drill link, on the
                                        // transaction record column.
                                        if (strDrillTable.Length > 0)
                                        {
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], ExtLne, mDrillDownController, ref x2, strDrillTable, "invhst*trnrec", "", "", false);
                                        }
                                    }
                                    
                                    intQry = CBFunctions.Dbs_Nxt_Qry(0, strHstFld, strCtlact, intFld, intHstPtr, strHstBuf);
                                }
                                
                                intQry = CBFunctions.Dbs_Cls_Qry(ref intFld, strHstBuf);
                            }
                            
                            // Closing line from the third report line, printed only when at least
                            // one detail line printed.
                            if (intFld_2 == -1)
                            {
                                ReportUtilities.Rpt_Usg_Str(ReportConnection, "", RptLns[3], BufLne, ref TmpRptHdr, ref intRow, ref GlobalConstants.RptHdr);
                            }
                        }
                    }
                    
                    // End Of Report
                    if (!blnStopped)
                    {
                        // Ends the report and closes the shared connection unless the user
                        // stopped.
                        EndReport(ref TmpRptHdr);
                    }
                }
            }
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = SelFrm;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = TmpSrt;
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = SelFrm2;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = TmpSrt2;
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[3]).DataField = DesFrm;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[3]).DataField = ResTmp;
        }
        
        /// <summary>
        /// Runs the report with no drill-down controller.
        /// </summary>
        public static void Rpt12010341(string[] RptLns)
        {
            Rpt12010341(RptLns, null);
        }
        
        /// <summary>
        /// Prints one summary line per stock part: the balance forward at the start of a period
        /// range, the change over the range and the ending balance. The forward balance is the
        /// part's summed begqty plus posted movements before the start period; the ending balance
        /// also adds movements up to the end period. Both balance columns can drill into the report
        /// file set in mDrillReportRPF, limited to the part and the period range.
        /// </summary>
        public static void Rpt12010351(string[] RptLns, DrillDown.Controller drillDownController)
        {
            int intPrd = 0;
            int intQry = 0;
            int QryFld3 = 0;
            int intFld = 0;
            string strOFrFld2 = string.Empty;
            string strFFrFld2 = string.Empty;
            decimal curEndQty = 0;
            decimal curBegBalance = 0;
            decimal currFrst = 0;
            decimal currLastRecord = 0;
            int QryFld = 0;
            int LstRcd = 0;
            int strOTr1 = 0;
            int QryFld1 = 0;
            string strFOr1 = string.Empty;
            string strFTr1 = string.Empty;
            string OpnFil1 = string.Empty;
            int FilNum1 = 0;
            decimal curPrd = 0;
            decimal curPer = 0;
            string strWhrFld2 = string.Empty;
            string strClcTxt2 = string.Empty;
            string strAllFld2 = string.Empty;
            string StrRpt = string.Empty;
            string StrTmp = string.Empty;
            string ResTmp = string.Empty;
            string DesFrm = string.Empty;
            string TmpSrt2 = string.Empty;
            string SelFrm2 = string.Empty;
            string TmpSrt = string.Empty;
            string SelFrm = string.Empty;
            int intRow = 0;
            string Hdr = string.Empty;
            string TmpRptHdr = string.Empty;
            string ExtLne = string.Empty;
            int x2 = 0;
            string QryRet = string.Empty;
            
            mDrillDownController = drillDownController;
            mDrillReportRPF = "12010331.RPF";

            // A nonzero Rpt_Vfy_Prd result returns before any criteria are changed.
            if (StandardReports.Rpt_Vfy_Prd(0) != 0)
            {
                return;
            }
            
            //Init the header
            string[] BufLne = new string[11];
            TmpRptHdr = GlobalConstants.RptHdr;
            Hdr = GlobalConstants.RptHdr;
            
            // intRow starts as the sum of a number taken from each header line.
            while (Hdr.Length > 0)
            {
                intRow = (int)(intRow + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Hdr, "\t")));
                StringUtilities.MBString.Str_Nxt_Str(2, ref Hdr, GlobalConstants.CrtLnf);
            }
            
            //Build data fld lst
            GlobalConstants.RptSql = "Select tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.begqty from tkfprt,invqty " + "Left Join tkfprt " + "On invqty.prtnum = tkfprt.recnum " + "Where tkfprt.stkitm <> 0";
            // The criteria pairs are saved here and written back at the end.
            SelFrm = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField;
            TmpSrt = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField;
            
            SelFrm2 = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField;
            TmpSrt2 = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField;
            
            DesFrm = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[3]).DataField;
            ResTmp = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[3]).DataField;
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = "invqty.locnum";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = "invqty.locnum";
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = "tkfprt.recnum";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = "tkfprt.recnum";
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[3]).DataField = "tkfprt.prtcls";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[3]).DataField = "tkfprt.prtcls";
            
            StrTmp = GlobalConstants.RepSel;
            // Caption saved around Rpt_Whr_Rpt and put back.
            ReportUtilities.Rpt_Whr_Rpt(ReportConnection, "invqty.locnum,tkfprt.recnum,tkfprt.prtcls", ref StrRpt);
            
            GlobalConstants.RepSel = StrTmp;
            
            if (StrRpt != "")
            {
                GlobalConstants.RptSql = GlobalConstants.RptSql + " And " + StrRpt;
            }
            
            GlobalConstants.RptSql = GlobalConstants.RptSql + " Order By tkfprt.recnum";
            
            //Build data fld lst
            strAllFld2 = GlobalConstants.AllFld;
            strAllFld2 = strAllFld2 + ",tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invqty.begqty";
            strAllFld2 = strAllFld2 + ",invhst.actprd,invhst.prtqty";
            
            strClcTxt2 = StandardReports.Rpt_Fld_Clc();
            strWhrFld2 = StandardReports.Rpt_Whr_Fld();
            strAllFld2 = strAllFld2 + strClcTxt2 + strWhrFld2;
            
            // Get the data fields in order and open the file
            if (StandardReports.Rpt_Chk_Scr(ref strAllFld2) == -1)
            {
                GlobalConstants.StpPrt = -1;
            }
            else
            {
                //Get the values for the query
                curPer = StringUtilities.MBString.Str_Num_Val(((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[4]).Text);
                // Period range from the fourth criteria pair, read as text boxes here; zero
                // becomes 1 for the start and 12 for the end.
                curPrd = StringUtilities.MBString.Str_Num_Val(((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[4]).Text);
                
                if (curPer == 0)
                {
                    curPer = 1;
                }
                
                if (curPrd == 0)
                {
                    curPrd = 12;
                }
                
                // Part query into a temporary file with one row per invqty location; no rows stops
                // printing.
                QryFld1 = DBQueryFunctions.Dbs_Qry_Fil("T", FilNum1, GlobalConstants.DtaPth, OpnFil1, GlobalConstants.RptSql, ref strFTr1, ref strFOr1);
                strOTr1 = StringUtilities.MBString.Str_Ins_Cnt(strFTr1, ",") + 1;
                string[] Fld = new string[strOTr1 + 1];

                if (QryFld1 == 0)
                {
                    MBMessageBox.mbMsgBox("No matching records found!");
                    try
                    {
                        FileIO.Delete(strFOr1);
                    }
                    catch (Exception)
                    {

                    }
                    
                    GlobalConstants.StpPrt = -1;
                }
                else
                {
                    bool blnStopped = false;
                    QryFld = DBFunctions.Dbs_Fst_Fil(strFOr1, ref LstRcd, Fld);
                    
                    while (QryFld != 0)
                    {
                        Application.DoEvents();
                        
                        // A nonzero StpPrt ends the loop and skips EndReport.
                        if (GlobalConstants.StpPrt != 0)
                        {
                            blnStopped = true;
                            break;
                        }
                        
                        //Get the part info
                        currLastRecord = StringUtilities.MBString.Str_Num_Val(Fld[1]);
                        BufLne[1] = Fld[1];
                        BufLne[2] = Fld[2];
                        BufLne[3] = Fld[3];
                        currFrst = currLastRecord;
                        curBegBalance = 0;
                        
                        // Groups the part's invqty rows and sums their begqty, continuing only
                        // while Dbs_Nxt_Fil returns -1.
                        while (currLastRecord == currFrst)
                        {
                            //Build the starting balance
                            curBegBalance = curBegBalance + StringUtilities.MBString.Str_Num_Val(Fld[4]);
                            Fld = new string[Fld.GetUpperBound(0) + 1];
                            QryFld = DBFunctions.Dbs_Nxt_Fil(strFOr1, LstRcd, ref Fld);
                            
                            if (QryFld == -1)
                            {
                                currFrst = StringUtilities.MBString.Str_Num_Val(Fld[1]);
                            }
                            else
                            {
                                currFrst = -1;
                            }
                        }
                        
                        // The ending quantity starts at the summed begqty and gains every posted
                        // movement up to the end period.
                        curEndQty = curBegBalance;
                        
                        strFFrFld2 = "invhst.actprd,invhst.prtqty";

                        // Posted history up to the end period; pair 1 is switched to invhst.locnum
                        // so the location criteria filter history rows.
                        strOFrFld2 = "Select " + strFFrFld2 + " From invhst Where invhst.prtnum = " + currLastRecord.ToString() + " And invhst.actprd <= " + curPrd.ToString();
                        
                        ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = "invhst.locnum";
                        ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = "invhst.locnum";
                        
                        ReportUtilities.Rpt_Whr_Rpt(ReportConnection, "invhst.locnum", ref StrRpt);
                        GlobalConstants.RepSel = StrTmp;
                        
                        if (StrRpt != "")
                        {
                            strOFrFld2 = strOFrFld2 + " And " + StrRpt;
                        }
                        
                        strOFrFld2 = strOFrFld2 + " Order By invhst.lgrrec";

                        string[] strHstFld = new string[3];
                        string[] strHstBuf = new string[2];
                        int[] intHstPtr = new int[2];

                        intQry = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, strOFrFld2, strHstFld, ref strFFrFld2, ref intFld, ref intHstPtr, ref strHstBuf, ref QryFld3);
                        
                        while (intQry != 0)
                        {
                            intPrd = (int)StringUtilities.MBString.Str_Num_Val(strHstFld[1]);
                            
                            if (intPrd != 0)
                            {
                                // Rows before the start move both balances; rows in range move
                                // only the ending quantity. Example: begqty 10, +5 in period 1, -2
                                // in period 3 and +4 in period 5, range 3 to 6: forward 15, change
                                // 2, ending 17.
                                if (intPrd < (int)curPer)
                                {
                                    curBegBalance = curBegBalance + StringUtilities.MBString.Str_Num_Val(strHstFld[2]);
                                    curEndQty = curEndQty + StringUtilities.MBString.Str_Num_Val(strHstFld[2]);
                                }
                                else
                                {
                                    // Rows in range move only the ending quantity; rows with
                                    // actprd 0 are skipped entirely.
                                    curEndQty = curEndQty + StringUtilities.MBString.Str_Num_Val(strHstFld[2]);
                                }
                            }
                            
                            intQry = CBFunctions.Dbs_Nxt_Qry(0, strHstFld, strFFrFld2, intFld, intHstPtr, strHstBuf);
                        }
                        
                        intQry = CBFunctions.Dbs_Cls_Qry(ref intFld, strHstBuf);
                        
                        // Parts with both balances zero print only when RptCk1 is 0.
                        if (curBegBalance != 0 || curEndQty != 0 || GlobalConstants.RptCk1 == 0)
                        {
                            BufLne[4] = StringUtilities.MBString.Str_Fmt_Num(curBegBalance, 0);
                            // The change column is the ending balance minus the forward balance.
                            BufLne[5] = StringUtilities.MBString.Str_Fmt_Num(curEndQty - curBegBalance, 0);
                            BufLne[6] = StringUtilities.MBString.Str_Fmt_Num(curEndQty, 0);
                            
                            ReportUtilities.Rpt_Usg_Str(ReportConnection, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,tkfprt*balfwd,tkfprt*change,tkfprt*endbal", RptLns[1], BufLne, ref TmpRptHdr, ref intRow, ref GlobalConstants.RptHdr);
                            ExtLne = DDManager.GetBottomDetailRows(RptLns[1] + GlobalConstants.CrtLnf, TmpRptHdr, ref x2);
                            // Line-level drill information is passed with its last argument true,
                            // unlike the column drills below.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], ExtLne, mDrillDownController, ref x2, "", "", "", "", true);
                            
                            // Drill filter: history in the period range for this part, plus the
                            // location condition from Rpt_Whr_Rpt when there is one.
                            QryRet = "invhst.actprd Between " + curPer.ToString() + " And " + curPrd.ToString() + " And tkfprt.recnum = " + currLastRecord.ToString();
                            if (StrRpt.Length > 0)
                            {
                                QryRet = QryRet + " And " + StrRpt;
                            }
                            
                            // Each balance column gets a drill link only when its value is
                            // nonzero.
                            if (curBegBalance != 0)
                            {
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], ExtLne, mDrillDownController, ref x2, "", "tkfprt*balfwd", mDrillReportRPF, QryRet, false);
                            }
                            
                            if (curEndQty != 0)
                            {
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], ExtLne, mDrillDownController, ref x2, "", "tkfprt*endbal", mDrillReportRPF, QryRet, false);
                            }
                        }
                    }
                    
                    // End Of Report
                    if (!blnStopped)
                    {
                        // Ends the report and closes the shared connection unless the user
                        // stopped.
                        EndReport(ref TmpRptHdr);
                    }
                }
            }
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = SelFrm;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = TmpSrt;
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = SelFrm2;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = TmpSrt2;
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[3]).DataField = DesFrm;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[3]).DataField = ResTmp;
        }
        
        /// <summary>
        /// Runs the report with no drill-down controller.
        /// </summary>
        public static void Rpt12010351(string[] RptLns)
        {
            Rpt12010351(RptLns, null);
        }

        /// <summary>
        /// Lists inventory history by ledger transaction: for each lgrrec a transaction line with
        /// its source, date, number and period, followed by one line per part row of that
        /// transaction. Criteria pairs 1 to 4 are pointed at location, part, period and entry date
        /// and their saved DataField values are written back at the end.
        /// </summary>
        public static void Rpt12010321(string[] RptLns, DrillDown.Controller drillDownController)
        {
            decimal curNextRecord = 0;
            decimal currLastRecord = 0;
            int rcdSiz = 0;
            int QryFld = 0;
            int LstRcd = 0;
            int strOTr1 = 0;
            int QryFld1 = 0;
            string strFOr1 = string.Empty;
            string strFTr1 = string.Empty;
            string OpnFil1 = string.Empty;
            int FilNum1 = 0;
            string strWhrFld2 = string.Empty;
            string strClcTxt2 = string.Empty;
            string strAllFld2 = string.Empty;
            string StrRpt = string.Empty;
            string StrTmp = string.Empty;
            string TmpSrt4 = string.Empty;
            string SelFrm4 = string.Empty;
            string ResTmp = string.Empty;
            string DesFrm = string.Empty;
            string TmpSrt2 = string.Empty;
            string SelFrm2 = string.Empty;
            string TmpSrt = string.Empty;
            string SelFrm = string.Empty;
            int intRow = 0;
            string Hdr = string.Empty;
            string TmpRptHdr = string.Empty;
            string ExtLne = string.Empty;
            int x2 = 0;
            string strTrn = string.Empty;
            
            mDrillDownController = drillDownController;
            
            // Rpt_Vfy_Prd receives RptCk1 here; a nonzero result returns before any criteria are
            // changed.
            if (StandardReports.Rpt_Vfy_Prd(GlobalConstants.RptCk1) != 0)
            {
                return;
            }
            
            //Init the header
            string[] Buf = new string[11];
            TmpRptHdr = GlobalConstants.RptHdr;
            Hdr = GlobalConstants.RptHdr;
            
            while (Hdr.Length > 0)
            {
                intRow = (int)(intRow + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Hdr, "\t")));
                StringUtilities.MBString.Str_Nxt_Str(2, ref Hdr, GlobalConstants.CrtLnf);
            }
            
            // With RptCk1 1 the period range is forced to 0 through 0; otherwise an all-zero range
            // is widened to 1 through 12.
            if (GlobalConstants.RptCk1 == 1)
            {
                ((PeriodCombo)ReportPrinting.DefInstance.FirstCriteria[3]).Text = "0";
                ((PeriodCombo)ReportPrinting.DefInstance.SecondCriteria[3]).Text = "0";
            }
            else
            {
                if (((PeriodCombo)ReportPrinting.DefInstance.FirstCriteria[3]).Text == "0" && ((PeriodCombo)ReportPrinting.DefInstance.SecondCriteria[3]).Text == "0")
                {
                    ((PeriodCombo)ReportPrinting.DefInstance.FirstCriteria[3]).Text = "1";
                    ((PeriodCombo)ReportPrinting.DefInstance.SecondCriteria[3]).Text = "12";
                }
            }
            
            //Build data fld lst
            GlobalConstants.RptSql = "Select invhst.trnrec,invhst.trndte,invhst.trnnum,invhst.actprd,invhst.srcnum,invhst.lgrrec," + "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst.prtqty " + "from invhst,tkfprt " + "Left Join invhst " + "On tkfprt.recnum = invhst.prtnum " + "Where tkfprt.stkitm <> 0 And invhst.lgrrec <> 0";
            
            // Four criteria pairs are saved; the third pair is handled as period combos.
            SelFrm = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField;
            TmpSrt = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField;
            
            SelFrm2 = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField;
            TmpSrt2 = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField;
            
            DesFrm = ((PeriodCombo)ReportPrinting.DefInstance.FirstCriteria[3]).DataField;
            ResTmp = ((PeriodCombo)ReportPrinting.DefInstance.SecondCriteria[3]).DataField;

            SelFrm4 = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[4]).DataField;
            TmpSrt4 = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[4]).DataField;
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = "invhst.locnum";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = "invhst.locnum";
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = "tkfprt.recnum";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = "tkfprt.recnum";
            ((PeriodCombo)ReportPrinting.DefInstance.FirstCriteria[3]).DataField = "invhst.actprd";
            ((PeriodCombo)ReportPrinting.DefInstance.SecondCriteria[3]).DataField = "invhst.actprd";
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[4]).DataField = "invhst.entdte";
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[4]).DataField = "invhst.entdte";
            
            StrTmp = GlobalConstants.RepSel;
            // The user's criteria become StrRpt and are ANDed on; the query already requires a
            // stock part and a nonzero lgrrec.
            ReportUtilities.Rpt_Whr_Rpt(ReportConnection, "invqty.locnum,tkfprt.recnum,invhst.actprd,invhst.entdte", ref StrRpt);
            GlobalConstants.RepSel = StrTmp;
            
            if (StrRpt != "")
            {
                GlobalConstants.RptSql = GlobalConstants.RptSql + " And " + StrRpt;
            }
            
            // Sorted by lgrrec so each transaction's part rows are consecutive.
            GlobalConstants.RptSql = GlobalConstants.RptSql + " Order By InvHst.LgrRec";
            
            //Build data fld lst
            strAllFld2 = GlobalConstants.AllFld;
            strAllFld2 = strAllFld2 + ",invhst.trnrec,invhst.trndte,invhst.trnnum,invhst.actprd,invhst.srcnum,invhst.lgrrec," + "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst.prtqty";

            strClcTxt2 = StandardReports.Rpt_Fld_Clc();
            strWhrFld2 = StandardReports.Rpt_Whr_Fld();
            strAllFld2 = strAllFld2 + strClcTxt2 + strWhrFld2;
            
            // Get the data fields in order and open the file
            if (StandardReports.Rpt_Chk_Scr(ref strAllFld2) == -1)
            {
                GlobalConstants.StpPrt = -1;
            }
            else
            {
                // History query into a temporary file; Fld is sized so fields are indexed from 1.
                QryFld1 = DBQueryFunctions.Dbs_Qry_Fil("T", FilNum1, GlobalConstants.DtaPth, OpnFil1, GlobalConstants.RptSql, ref strFTr1, ref strFOr1);
                strOTr1 = StringUtilities.MBString.Str_Ins_Cnt(strFTr1, ",") + 1;
                
                string[] Fld = new string[strOTr1 + 1];
                
                if (QryFld1 == 0)
                {
                    MBMessageBox.mbMsgBox("No matching records found!");
                    
                    try
                    {
                        FileIO.Delete(strFOr1);
                    }
                    catch (Exception)
                    {
                        
                    }
                    
                    GlobalConstants.StpPrt = -1;
                }
                else
                {
                    bool blnStopped = false;
                    QryFld = DBFunctions.Dbs_Fst_Fil(strFOr1, ref LstRcd, Fld);
                    
                    while (QryFld != 0)
                    {
                        Application.DoEvents();
                        
                        // A nonzero StpPrt ends the loop and skips EndReport.
                        if (GlobalConstants.StpPrt != 0)
                        {
                            blnStopped = true;
                            break;
                        }
                        
                        //Get the transaction info
                        Buf[1] = Fld[1];
                        // Row slots: 1 trnrec, 2 trndte, 3 trnnum, 4 actprd, 5 srcnum, 6 lgrrec, 7
                        // to 9 part recnum, name and unit, 10 prtqty.
                        rcdSiz = (int)StringUtilities.MBString.Str_Num_Val(Fld[5]);
                        strTrn = "";
                        
                        // Source numbers 11, 13, 22 and 23 get a label and a drill table; any
                        // other number adds no drill link.
                        switch (rcdSiz)
                        {
                            case 11:
                                Buf[2] = "AP/Inv";
                                strTrn = "acpinv.recnum";
                                break;
                            case 13:
                                Buf[2] = "PO Rcpts";
                                strTrn = "acpinv.recnum";
                                break;
                            case 22:
                                Buf[2] = "Service";
                                strTrn = "srvinv.recnum";
                                break;
                            case 23:
                                Buf[2] = "Inventory";
                                strTrn = "invalc.recnum";
                                break;
                        }
                        
                        // Transaction line slots: 1 trnrec, 2 source label, 3 trndte, 4 trnnum, 5
                        // actprd, matching the print field list below.
                        Buf[3] = Fld[2];
                        Buf[4] = Fld[3];
                        Buf[5] = Fld[4];
                        
                        ReportUtilities.Rpt_Wid_Orp(ReportConnection, "1,2", RptLns, GlobalConstants.RptHdr, ref TmpRptHdr, ref intRow);
                        ReportUtilities.Rpt_Usg_Str(ReportConnection, "invhst*trnrec,invhst*srcnum,invhst*trndte,invhst*trnnum,*period", RptLns[1], Buf, ref TmpRptHdr, ref intRow, ref GlobalConstants.RptHdr);
                        ExtLne = DDManager.GetBottomDetailRows(RptLns[1] + GlobalConstants.CrtLnf, TmpRptHdr, ref x2);
                        
                        // Only transactions with a drill table get a link on their record column.
                        if (strTrn.Length > 0)
                        {
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], ExtLne, mDrillDownController, ref x2, strTrn, "invhst*trnrec", "", "", false);
                        }
                        
                        // Every row sharing this lgrrec prints as a part line under the
                        // transaction; the loop reads ahead and stops when lgrrec changes or the
                        // file ends.
                        currLastRecord = StringUtilities.MBString.Str_Num_Val(Fld[6]);
                        curNextRecord = currLastRecord;
                        
                        while (curNextRecord == currLastRecord)
                        {
                            Buf[1] = Fld[7];
                            Buf[2] = Fld[8];
                            Buf[3] = Fld[9];
                            Buf[4] = Fld[10];
                            
                            // Part line: recnum, name, unit and the quantity moved.
                            ReportUtilities.Rpt_Usg_Str(ReportConnection, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst*prtqty", RptLns[2], Buf, ref TmpRptHdr, ref intRow, ref GlobalConstants.RptHdr);
                            ExtLne = DDManager.GetBottomDetailRows(RptLns[2] + GlobalConstants.CrtLnf, TmpRptHdr, ref x2);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], ExtLne, mDrillDownController, ref x2, "", "", "", "", false);
                            
                            // Get the next record
                            QryFld = DBFunctions.Dbs_Nxt_Fil(strFOr1, LstRcd, ref Fld);

                            // End of file sets -1, which ends the group; the outer loop then ends
                            // on QryFld 0.
                            if (QryFld != 0)
                            {
                                curNextRecord = StringUtilities.MBString.Str_Num_Val(Fld[6]);
                            }
                            else
                            {
                                curNextRecord = -1;
                            }
                        }
                    }
                    
                    // End Of Report
                    if (!blnStopped)
                    {
                        // Ends the report and closes the shared connection unless the user
                        // stopped.
                        EndReport(ref TmpRptHdr);
                    }
                }
            }
            
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = SelFrm;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = TmpSrt;
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = SelFrm2;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = TmpSrt2;
            ((PeriodCombo)ReportPrinting.DefInstance.FirstCriteria[3]).DataField = DesFrm;
            ((PeriodCombo)ReportPrinting.DefInstance.SecondCriteria[3]).DataField = ResTmp;
            ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[4]).DataField = SelFrm4;
            ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[4]).DataField = TmpSrt4;
        }
        
        /// <summary>
        /// Runs the report with no drill-down controller.
        /// </summary>
        public static void Rpt12010321(string[] RptLns)
        {
            Rpt12010321(RptLns, null);
        }
        
        /// <summary>
        /// Lists inventory history grouped by part, then by ledger transaction within the part: a
        /// part line followed by one line per history row with its source, date, number, period and
        /// quantity. When a drill-down is in effect the user criteria are left alone and the
        /// condition in GlobalValues.RepWhr is used instead; the criteria are then neither saved
        /// nor restored.
        /// </summary>
        public static void Rpt12010331(string[] RptLns, DrillDown.Controller drillDownController)
        {
            int rcdSiz = 0;
            decimal curNextRecord = 0;
            decimal currLastRecord = 0;
            int QryFld = 0;
            int LstRcd = 0;
            int strOTr1 = 0;
            int QryFld1 = 0;
            string strFOr1 = string.Empty;
            string strFTr1 = string.Empty;
            string OpnFil1 = string.Empty;
            int FilNum1 = 0;
            string strWhrFld2 = string.Empty;
            string strClcTxt2 = string.Empty;
            string strWhrFld = string.Empty;
            int intRow = 0;
            string Hdr = string.Empty;
            string TmpRptHdr = string.Empty;
            string StrRpt = string.Empty;
            string StrTmp = string.Empty;
            string TmpSrt4 = string.Empty;
            string SelFrm4 = string.Empty;
            string ResTmp = string.Empty;
            string DesFrm = string.Empty;
            string TmpSrt2 = string.Empty;
            string SelFrm2 = string.Empty;
            string TmpSrt = string.Empty;
            string SelFrm = string.Empty;
            string[] BufLne = new string[11];
            string ExtLne = string.Empty;
            int x2 = 0;
            string strTrnNum = string.Empty;
            
            mDrillDownController = drillDownController;

            //Build data fld lst
            GlobalConstants.RptSql = "Select invhst.trnrec,invhst.trndte,invhst.trnnum,invhst.actprd,invhst.srcnum,invhst.lgrrec," + "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst.prtqty " + "from tkfprt,invhst " + "Left Join tkfprt " + "On invhst.prtnum = tkfprt.recnum " + "Where tkfprt.stkitm <> 0 And invhst.lgrrec <> 0";

            // Normal run: validate the periods, adjust the period range and remap the criteria, as
            // Rpt12010321 does.
            if (!DDManager.IsDrillDownInEffect())
            {
                // A nonzero Rpt_Vfy_Prd result returns before any criteria are changed.
                if (StandardReports.Rpt_Vfy_Prd(GlobalConstants.RptCk1) != 0)
                {
                    return;
                }
                
                // RptCk1 1 forces the period range to 0 through 0; an all-zero range otherwise
                // becomes 1 through 12.
                if (GlobalConstants.RptCk1 == 1)
                {
                    ((PeriodCombo)ReportPrinting.DefInstance.FirstCriteria[3]).Text = "0";
                    ((PeriodCombo)ReportPrinting.DefInstance.SecondCriteria[3]).Text = "0";
                }
                else
                {
                    if (((PeriodCombo)ReportPrinting.DefInstance.FirstCriteria[3]).Text == "0" && ((PeriodCombo)ReportPrinting.DefInstance.SecondCriteria[3]).Text == "0")
                    {
                        ((PeriodCombo)ReportPrinting.DefInstance.FirstCriteria[3]).Text = "1";
                        ((PeriodCombo)ReportPrinting.DefInstance.SecondCriteria[3]).Text = "12";
                    }
                }

                // The four criteria pairs are saved here and written back only in a normal run.
                SelFrm = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField;
                TmpSrt = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField;
                SelFrm2 = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField;
                TmpSrt2 = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField;
                DesFrm = ((PeriodCombo)ReportPrinting.DefInstance.FirstCriteria[3]).DataField;
                ResTmp = ((PeriodCombo)ReportPrinting.DefInstance.SecondCriteria[3]).DataField;
                SelFrm4 = ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[4]).DataField;
                TmpSrt4 = ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[4]).DataField;
            
                ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = "invhst.locnum";
                ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = "invhst.locnum";
                ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = "tkfprt.recnum";
                ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = "tkfprt.recnum";
                ((PeriodCombo)ReportPrinting.DefInstance.FirstCriteria[3]).DataField = "invhst.actprd";
                ((PeriodCombo)ReportPrinting.DefInstance.SecondCriteria[3]).DataField = "invhst.actprd";
                ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[4]).DataField = "invhst.entdte";
                ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[4]).DataField = "invhst.entdte";
                // Caption saved around Rpt_Whr_Rpt and put back; StrRpt holds location, part,
                // period and entry date conditions.
                StrTmp = GlobalConstants.RepSel;
                ReportUtilities.Rpt_Whr_Rpt(ReportConnection, "invhst.locnum,tkfprt.recnum,invhst.actprd,invhst.entdte", ref StrRpt);
                GlobalConstants.RepSel = StrTmp;
            
                if (StrRpt != "")
                {
                    GlobalConstants.RptSql = GlobalConstants.RptSql + " And " + StrRpt;
                }
            }
            else
            {
                // Drill-down run: the given condition, when present, is ANDed onto the query as it
                // stands.
                if (GlobalValues.RepWhr != "")
                {
                    GlobalConstants.RptSql = GlobalConstants.RptSql + " And " + GlobalValues.RepWhr;
                }
            }
            
            // Sorting by part, then lgrrec, keeps each part's history together in transaction
            // order.
            GlobalConstants.RptSql = GlobalConstants.RptSql + " Order By tkfprt.recnum,invhst.lgrrec";
            
            //Init the header
            TmpRptHdr = GlobalConstants.RptHdr;
            // intRow starts as the sum of a number taken from each header line, computed after the
            // query is built.
            Hdr = GlobalConstants.RptHdr;
            
            while (Hdr.Length > 0)
            {
                intRow = (int)(intRow + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Hdr, "\t")));
                StringUtilities.MBString.Str_Nxt_Str(2, ref Hdr, GlobalConstants.CrtLnf);
            }
            
            //Build data fld lst
            strWhrFld = GlobalConstants.AllFld;
            // Field list checked by Rpt_Chk_Scr; a -1 result stops printing through StpPrt.
            strWhrFld = strWhrFld + ",invhst.recnum,invhst.trndte,invhst.trnnum,invhst.actprd,invhst.srcnum,invhst.lgrrec," + "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt,invhst.prtqty";

            strClcTxt2 = StandardReports.Rpt_Fld_Clc();
            strWhrFld2 = StandardReports.Rpt_Whr_Fld();
            strWhrFld = strWhrFld + strClcTxt2 + strWhrFld2;
            
            // Get the data fields in order and open the file
            if (StandardReports.Rpt_Chk_Scr(ref strWhrFld) == -1)
            {
                GlobalConstants.StpPrt = -1;
            }
            else
            {
                // History query into a temporary file; no rows deletes it and stops printing.
                QryFld1 = DBQueryFunctions.Dbs_Qry_Fil("T", FilNum1, GlobalConstants.DtaPth, OpnFil1, GlobalConstants.RptSql, ref strFTr1, ref strFOr1);
                strOTr1 = StringUtilities.MBString.Str_Ins_Cnt(strFTr1, ",") + 1;
                string[] Fld = new string[strOTr1 + 1];
                
                if (QryFld1 == 0)
                {
                    MBMessageBox.mbMsgBox("No matching records found!");
                    try
                    {
                        FileIO.Delete(strFOr1);
                    }
                    catch (Exception)
                    {

                    }
                    
                    GlobalConstants.StpPrt = -1;
                }
                else
                {
                    bool blnStopped = false;
                    QryFld = DBFunctions.Dbs_Fst_Fil(strFOr1, ref LstRcd, Fld);
                    
                    while (QryFld != 0)
                    {
                        Application.DoEvents();
                        
                        if (GlobalConstants.StpPrt != 0)
                        {
                            blnStopped = true;
                            break;
                        }
                        
                        //Get the part info
                        BufLne[1] = Fld[7];
                        // Part line values come from slots 7 to 9 of the first row of the group.
                        BufLne[2] = Fld[8];
                        BufLne[3] = Fld[9];
                        
                        // The header and row counter are passed by ref before the part line
                        // prints.
                        ReportUtilities.Rpt_Wid_Orp(ReportConnection, "1,2", RptLns, GlobalConstants.RptHdr, ref TmpRptHdr, ref intRow);
                        ReportUtilities.Rpt_Usg_Str(ReportConnection, "tkfprt.recnum,tkfprt.prtnme,tkfprt.prtunt", RptLns[1], BufLne, ref TmpRptHdr, ref intRow, ref GlobalConstants.RptHdr);
                        ExtLne = DDManager.GetBottomDetailRows(RptLns[1] + GlobalConstants.CrtLnf, TmpRptHdr, ref x2);
                        
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], ExtLne, mDrillDownController, ref x2, "", "", "", "", false);
                        
                        // Every row of the same part prints as a detail line under it; the
                        // read-ahead stops at a new part or the end of the file.
                        currLastRecord = StringUtilities.MBString.Str_Num_Val(Fld[7]);
                        curNextRecord = currLastRecord;
                        
                        while (curNextRecord == currLastRecord)
                        {
                            BufLne[1] = Fld[1];
                            // Source numbers 11, 13, 22 and 23 get a label and a drill table;
                            // others print no drill link.
                            rcdSiz = (int)StringUtilities.MBString.Str_Num_Val(Fld[5]);
                            strTrnNum = "";

                            switch (rcdSiz)
                            {
                                case 11:
                                    BufLne[2] = "AP/Inv";
                                    strTrnNum = "acpinv.recnum";
                                    break;
                                case 13:
                                    BufLne[2] = "PO Rcpts";
                                    strTrnNum = "acpinv.recnum";
                                    break;
                                case 22:
                                    BufLne[2] = "Service";
                                    strTrnNum = "srvinv.recnum";
                                    break;
                                case 23:
                                    BufLne[2] = "Inventory";
                                    strTrnNum = "invalc.recnum";
                                    break;
                            }
                            
                            BufLne[3] = Fld[2];
                            BufLne[4] = Fld[3];
                            BufLne[5] = Fld[4];

                            // Slot 6 takes the row's prtqty.
                            BufLne[6] = Fld[10];

                            ReportUtilities.Rpt_Usg_Str(ReportConnection, "invhst*trnrec,invhst*srcnum,invhst*trndte,invhst*trnnum,*period,invhst*prtqty", RptLns[2], BufLne, ref TmpRptHdr, ref intRow, ref GlobalConstants.RptHdr);
                            ExtLne = DDManager.GetBottomDetailRows(RptLns[2] + GlobalConstants.CrtLnf, TmpRptHdr, ref x2);
                            
                            // Detail lines with a drill table link their record column to the
                            // source document table.
                            if (strTrnNum.Length > 0)
                            {
                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], ExtLne, mDrillDownController, ref x2, strTrnNum, "invhst*trnrec", "", "", false);
                            }
                            
                            // Get the next record
                            QryFld = DBFunctions.Dbs_Nxt_Fil(strFOr1, LstRcd, ref Fld);

                            // End of file sets -1, ending the group; the outer loop ends on QryFld
                            // 0.
                            if (QryFld != 0)
                            {
                                curNextRecord = StringUtilities.MBString.Str_Num_Val(Fld[7]);
                            }
                            else
                            {
                                curNextRecord = -1;
                            }
                        }
                    }
                    
                    // End Of Report
                    if (!blnStopped)
                    {
                        // Ends the report and closes the shared connection unless the user
                        // stopped.
                        EndReport(ref TmpRptHdr);
                    }
                }
            }
            
            // Criteria are written back only in a normal run, matching the save made only then.
            if (!DDManager.IsDrillDownInEffect())
            {
                ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[1]).DataField = SelFrm;
                ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[1]).DataField = TmpSrt;
                ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[2]).DataField = SelFrm2;
                ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[2]).DataField = TmpSrt2;
                ((PeriodCombo)ReportPrinting.DefInstance.FirstCriteria[3]).DataField = DesFrm;
                ((PeriodCombo)ReportPrinting.DefInstance.SecondCriteria[3]).DataField = ResTmp;
                ((VbxTextBox)ReportPrinting.DefInstance.FirstCriteria[4]).DataField = SelFrm4;
                ((VbxTextBox)ReportPrinting.DefInstance.SecondCriteria[4]).DataField = TmpSrt4;
            }
        }
        
        /// <summary>
        /// Runs the report with no drill-down controller.
        /// </summary>
        public static void Rpt12010331(string[] RptLns)
        {
            Rpt12010331(RptLns, null);
        }
        
        /// <summary>
        /// Gives back the quantities held by the invtln lines of one record: those lines are
        /// rebuilt as tab-separated grid text and passed to Hld_Stk with operation 2, which adds
        /// each quantity back to qtyavl at its location.
        /// </summary>
        public static void Rev_Hld(decimal recnum)
        {
            string strInv = string.Empty;
            double curInvPrc = 0;
            decimal curQty = 0;
            string strSrl = string.Empty;
            decimal curDst = 0;
            decimal curLoc = 0;
            decimal curItm = 0;
            int intQry = 0;
            int intFld = 0;
            int intRec = 0;
            string strHdr = string.Empty;
            string strDat = string.Empty;
            string[] bnd = new string[7];
            string[] strBuf = new string[2];
            int[] intPtr = new int[2];
            
            // Field order matches the grid columns Hld_Stk and Mov_Inv read: part, location,
            // destination, serial, quantity and cost.
            strHdr = "prtnum,invloc,dstloc,serial,invqty,invcst";
            strDat = "Select " + strHdr + " From invtln where recnum = " + recnum.ToString();
            intQry = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, strDat, bnd, ref strHdr, ref intRec, ref intPtr, ref strBuf, ref intFld);
            
            while (intQry != 0)
            {
                curItm = StringUtilities.MBString.Str_Num_Val(bnd[1]);
                curLoc = StringUtilities.MBString.Str_Num_Val(bnd[2]);
                curDst = StringUtilities.MBString.Str_Num_Val(bnd[3]);
                strSrl = bnd[4].Trim();
                curQty = StringUtilities.MBString.Str_Num_Val(bnd[5]);
                curInvPrc = (double)StringUtilities.MBString.Str_Num_Val(bnd[6]);
                // One line per invtln row: six tab-separated values ended by a carriage return.
                strInv = strInv + curItm.ToString() + "\t" + curLoc.ToString() + "\t" + curDst.ToString() + "\t" + strSrl + "\t" + curQty.ToString() + "\t" + curInvPrc.ToString() + "\r";
                intQry = CBFunctions.Dbs_Nxt_Qry(0, bnd, strHdr, intRec, intPtr, strBuf);
            }
            
            intQry = CBFunctions.Dbs_Cls_Qry(ref intRec, strBuf);
            // Operation 2 adds the held quantities back to qtyavl.
            InventoryProcessor.Hld_Stk(2, strInv);
        }
        
        /// <summary>
        /// Changes qtyavl at each line's location: operation 1 subtracts the line quantity,
        /// operation 2 adds it back. Lines with location 0 are skipped. With operation 1 and no
        /// invqty row yet, a new invqty row is created holding the negated quantity; operation 2
        /// with no row changes nothing.
        /// </summary>
        public static void Hld_Stk(int Opr, string Igd)
        {
            decimal curTmp = 0;
            int intBck = 0;
            int intFls = 0;
            int intFld = 0;
            int intPtr = 0;
            string strHdr = string.Empty;
            string strDat = string.Empty;
            decimal curQty = 0;
            decimal curLoc = 0;
            decimal curItm = 0;
            int intRec = 0;
            string[] bnd = new string[12];
            
            // Loops while Str_Not_Ins(0, Igd, GrdStp) holds; Grd_Lin receives Igd by ref and fills
            // tmpLinArray with the next line: slot 1 part, 2 location, 5 quantity.
            while (StringUtilities.MBString.Str_Not_Ins(0, Igd, GlobalConstants.GrdStp))
            {
                string[] tmpLinArray = new string[7];
                GridManager.Grd_Lin(ref intRec, ref Igd, tmpLinArray);
                curItm = StringUtilities.MBString.Str_Num_Val(tmpLinArray[1]);
                curLoc = StringUtilities.MBString.Str_Num_Val(tmpLinArray[2]);
                curQty = StringUtilities.MBString.Str_Num_Val(tmpLinArray[5]);
                intBck = 0;
                
                if (curLoc > 0)
                {
                    strDat = "qtyavl";
                    // The select text also serves as the update target below, so the update
                    // reaches the same part and location row.
                    strHdr = "Select " + strDat + " From invqty where prtnum = " + curItm.ToString() + " And locnum = " + curLoc.ToString();
                    string[] strQryFld = new string[2];
                    string[] strQryData = new string[2];
                    int[] intQryPtr = new int[2];
                    intFls = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, strHdr, strQryFld, ref strDat, ref intFld, ref intQryPtr, ref strQryData, ref intPtr);
                    
                    // A found row is closed before it is updated.
                    if (intFls != 0)
                    {
                        intFls = CBFunctions.Dbs_Cls_Qry(ref intFld, strQryData);
                        
                        switch (Opr)
                        {
                            case 1:
                                intBck = -1;
                                // Example: qtyavl 10 with a line of 3 gives 7 for operation 1 and
                                // 13 for operation 2.
                                curTmp = StringUtilities.MBString.Str_Num_Val(strQryFld[1]) - curQty;
                                DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, strHdr, "QtyAvl", curTmp.ToString().Trim());
                                break;
                            case 2:
                                curTmp = StringUtilities.MBString.Str_Num_Val(strQryFld[1]) + curQty;
                                DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, strHdr, "QtyAvl", curTmp.ToString().Trim());
                                break;
                        }
                    }
                    
                    // intBck stays 0 only when no invqty row was found, because operation 1 sets
                    // it to -1 after updating an existing row.
                    if (Opr == 1 && intBck == 0)
                    {
                        // New row: part and location in slots 1 and 2, 0 in slots 3 and 9, and the
                        // negated quantity in slot 4.
                        bnd[1] = curItm.ToString();
                        bnd[2] = curLoc.ToString();
                        bnd[3] = "0";
                        bnd[4] = (-curQty).ToString();
                        bnd[9] = "0";

                        CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "invqty", bnd);
                    }
                }
            }
        }
        
        /// <summary>
        /// Applies grid lines that move a part from a source location to a destination, where
        /// location 0 means outside stock. The source invqty row loses the quantity and the
        /// destination gains it; leaving stock also lowers tkfprt qtyohn and consumes lots, and
        /// entering stock raises qtyohn and creates a lot. With blnVoid the average cost is backed
        /// out on leaving instead of averaged in on entering, and lot work is undone instead of
        /// done. Serial records move last through Mov_Ser.
        /// </summary>
        public static void Mov_Inv(bool blnVoid, int intSrcNum, decimal curLgrRef, string Igd, string RcdDte, int PrdSet)
        {
            double curEndAve = 0;
            double curEndBal = 0;
            double curExtVal = 0;
            double curAveCst = 0;
            double dblPrc = 0;
            string str1 = string.Empty;
            string strIdx = string.Empty;
            string strVal = string.Empty;
            string prt = string.Empty;
            string loc = string.Empty;
            string ser = string.Empty;
            string strSerList = string.Empty;
            string strQryFld = string.Empty;
            // Parts whose stocking was already voided in this call, kept as tab, part, tab
            // entries. Example: after parts 5 and 12 it holds tab 5 tab 12 tab.
            string strVoided = "\t";
            int intBal = 0;
            int intCnt = 0;
            int intFil = 0;
            int intRec = 0;
            string[] strQryRow;
            string[] strQryBuf;
            int[] intQryPtr;
            string[] tmpVar1;
            // The inventory method is read once and passed to every lot call in the loop.
            int intMet = LedgerProcessor.Lgr_Inv_Method();
            decimal curQty = 0;
            decimal curDst = 0;
            decimal curLoc = 0;
            decimal curItm = 0;
            int intRow = 0;
            
            while (StringUtilities.MBString.Str_Not_Ins(0, Igd, GlobalConstants.GrdStp))
            {
                string[] tmpLinArray = new string[7];
                // Line slots: 1 part, 2 source location, 3 destination, 4 serial, 5 quantity, 6
                // unit price.
                GridManager.Grd_Lin(ref intRow, ref Igd, tmpLinArray);
                curItm = StringUtilities.MBString.Str_Num_Val(tmpLinArray[1]);
                curLoc = StringUtilities.MBString.Str_Num_Val(tmpLinArray[2]);
                curDst = StringUtilities.MBString.Str_Num_Val(tmpLinArray[3]);
                ser = tmpLinArray[4].Trim();
                curQty = StringUtilities.MBString.Str_Num_Val(tmpLinArray[5]);
                dblPrc = (double)StringUtilities.MBString.Str_Num_Val(tmpLinArray[6]);
                
                // A line whose source equals its destination moves nothing and is skipped
                // entirely, serial included.
                if (curLoc != curDst)
                {
                    // Serialized lines are collected as part, source, destination and serial for
                    // Mov_Ser after all quantities move.
                    if (ser != "")
                    {
                        strSerList = strSerList + tmpLinArray[1] + "\t" + tmpLinArray[2] + "\t" + tmpLinArray[3] + "\t" + tmpLinArray[4] + "\r";
                    }
                    
                    // Take out of the source location
                    if (curLoc > 0)
                    {
                        // Looks up the source invqty row; strQryRow receives prtnum, qtyohn,
                        // qtyavl and begqty in slots 1 to 4.
                        loc = "Select prtnum,qtyohn,qtyavl,begqty from invqty where PrtNum = " + curItm.ToString() + " And LocNum = " + curLoc.ToString();
                        strQryRow = new string[5];
                        strQryBuf = new string[3];
                        intQryPtr = new int[3];
                        intBal = CBFunctions.Dbs_Opn_Qry(intFil, GlobalConstants.DtaPth, loc, strQryRow, ref strQryFld, ref intCnt, ref intQryPtr, ref strQryBuf, ref intRec);
                        
                        if (intBal != 0)
                        {
                            // Names and values are tab-separated in matching order: qtyohn and
                            // qtyavl drop by the quantity, begqty only when PrdSet is 0, and
                            // LstPck takes RcdDte. Example: qtyohn 10, qtyavl 8, begqty 6,
                            // quantity 3 and PrdSet 0 give 7, 5 and 3.
                            prt = "QtyOhn\tQtyAvl\tbegqty\tLstPck\t";
                            decimal endbal = StringUtilities.MBString.Str_Num_Val(strQryRow[2]) - curQty;
                            strVal = endbal.ToString() + "\t";
                            strVal = strVal + (StringUtilities.MBString.Str_Num_Val(strQryRow[3]) - curQty).ToString() + "\t";
                            
                            if (PrdSet == 0)
                            {
                                strVal = strVal + (StringUtilities.MBString.Str_Num_Val(strQryRow[4]) - curQty).ToString() + "\t";
                            }
                            else
                            {
                                strVal = strVal + StringUtilities.MBString.Str_Num_Val(strQryRow[4]).ToString() + "\t";
                            }
                            
                            strVal = strVal + RcdDte + "\t";
                            // The invidx key is the part padded to 15 characters followed by the
                            // location padded to 6.
                            strIdx = StringUtilities.MBString.Str_Pad_Str(curItm.ToString(), " ", 15) + StringUtilities.MBString.Str_Pad_Str(curLoc.ToString(), " ", 6);
                            
                            DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "invqty", prt, strVal, strIdx, "invidx");
                            intBal = CBFunctions.Dbs_Cls_Qry(ref intCnt, strQryBuf);
                        }
                        else
                        {
                            // No source row: a new one starts at the negated quantity in slots 3
                            // and 4, and in slot 9 when PrdSet is 0; slot 6 takes RcdDte.
                            tmpVar1 = new string[12];
                            tmpVar1[1] = curItm.ToString();
                            tmpVar1[2] = curLoc.ToString();
                            tmpVar1[3] = (-curQty).ToString();
                            tmpVar1[4] = (-curQty).ToString();
                            tmpVar1[6] = RcdDte;

                            if (PrdSet == 0)
                            {
                                tmpVar1[9] = (-curQty).ToString();
                            }
                            else
                            {
                                tmpVar1[9] = "0";
                            }

                            CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "InvQty", tmpVar1);
                        }
                        
                        // Destination 0 takes the quantity out of stock altogether, so the part
                        // record and the lots change too.
                        if (curDst == 0)
                        {
                            str1 = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "tkfprt", "Recnum,AvgCst,QtyOhn", curItm.ToString(), "recnum");
                            
                            if (str1.Length > 0)
                            {
                                // The lookup returns Recnum, AvgCst and QtyOhn; the first
                                // Str_Nxt_Str takes AvgCst and the second QtyOhn, which curEndAve
                                // then holds.
                                curAveCst = (double)StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(2, ref str1, "\t"));
                                curEndAve = (double)StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref str1, "\t"));
                                curEndBal = curAveCst * curEndAve;
                                curExtVal = dblPrc * (double)curQty;
                                
                                // Only a void backs the removed value out of the average: (avg ×
                                // QtyOhn − price × quantity) / (QtyOhn − quantity). Example:
                                // average 11.2 over 25 with 5 removed at 16 gives (280 − 80) / 20
                                // = 10. A removal leaving 0 keeps the old average, and an ordinary
                                // removal never changes it.
                                if (blnVoid && (decimal)curEndAve - curQty != 0)
                                {
                                    curAveCst = (curEndBal - curExtVal) / (curEndAve - (double)curQty);
                                    DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "tkfprt", "AvgCst", curAveCst.ToString(), curItm.ToString(), "recnum");
                                }
                                
                                // QtyOhn drops by the quantity whether or not this is a void.
                                DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "tkfprt", "QtyOhn", ((decimal)curEndAve - curQty).ToString(), curItm.ToString(), "recnum");
                            }
                            
                            // An ordinary removal consumes lots through Inv_Pull; a void runs
                            // Inv_Void_Stock at most once per part in this call, since that call
                            // reverses every lot of the part and ledger reference at once.
                            if (!blnVoid)
                            {
                                InventoryProcessor.Inv_Pull(intMet, curItm, curQty, intSrcNum, curLgrRef, false);
                            }
                            else
                            {
                                if (strVoided.IndexOf("\t" + curItm.ToString() + "\t") < 0)
                                {
                                    InventoryProcessor.Inv_Void_Stock(intMet, curItm, intSrcNum, curLgrRef);
                                    strVoided = strVoided + curItm.ToString() + "\t";
                                }
                            }
                        }
                    }
                    
                    // Put into the destination location
                    if (curDst > 0)
                    {
                        // The destination side mirrors the source side with the quantity added;
                        // lststk takes RcdDte here.
                        loc = "Select prtnum,qtyohn,qtyavl,begqty from invqty where PrtNum = " + curItm.ToString() + " And LocNum = " + curDst.ToString();
                        strQryRow = new string[5];
                        strQryBuf = new string[3];
                        intQryPtr = new int[3];
                        intBal = CBFunctions.Dbs_Opn_Qry(intFil, GlobalConstants.DtaPth, loc, strQryRow, ref strQryFld, ref intCnt, ref intQryPtr, ref strQryBuf, ref intRec);
                        
                        if (intBal != 0)
                        {
                            prt = "qtyohn\tqtyavl\tbegqty\tlststk\t";
                            decimal endbal = StringUtilities.MBString.Str_Num_Val(strQryRow[2]) + curQty;
                            strVal = endbal.ToString() + "\t";
                            strVal = strVal + (StringUtilities.MBString.Str_Num_Val(strQryRow[3]) + curQty).ToString() + "\t";
                            
                            // begqty gains the quantity only when PrdSet is 0.
                            strVal = PrdSet == 0 ? strVal + (StringUtilities.MBString.Str_Num_Val(strQryRow[4]) + curQty).ToString() + "\t" : strVal + StringUtilities.MBString.Str_Num_Val(strQryRow[4]).ToString() + "\t";

                            strVal = strVal + RcdDte + "\t";
                            strIdx = StringUtilities.MBString.Str_Pad_Str(curItm.ToString(), " ", 15) + StringUtilities.MBString.Str_Pad_Str(curDst.ToString(), " ", 6);
                            
                            DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "invqty", prt, strVal, strIdx, "invidx");
                            intBal = CBFunctions.Dbs_Cls_Qry(ref intCnt, strQryBuf);
                        }
                        else
                        {
                            // New destination row starting at the quantity; slot 5 takes RcdDte,
                            // and slot 9 the quantity only when PrdSet is 0.
                            tmpVar1 = new string[12];
                            tmpVar1[1] = curItm.ToString();
                            tmpVar1[2] = curDst.ToString();
                            tmpVar1[3] = curQty.ToString();
                            tmpVar1[4] = curQty.ToString();
                            tmpVar1[5] = RcdDte;
                            tmpVar1[9] = PrdSet == 0 ? curQty.ToString() : "0";

                            CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "InvQty", tmpVar1);
                        }
                        
                        // Source 0 brings the quantity into stock from outside, so the part record
                        // and the lots change too.
                        if (curLoc == 0)
                        {
                            str1 = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "tkfprt", "Recnum,AvgCst,QtyOhn", curItm.ToString(), "recnum");
                            
                            if (str1.Length > 0)
                            {
                                curAveCst = (double)StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(2, ref str1, "\t"));
                                curEndAve = (double)StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(1, ref str1, "\t"));
                                curEndBal = curAveCst * curEndAve;
                                curExtVal = dblPrc * (double)curQty;
                                
                                // Only an ordinary arrival averages the new cost in: (avg × QtyOhn
                                // + price × quantity) / (QtyOhn + quantity). Example: average 10
                                // over 20 plus 5 at 16 gives (200 + 80) / 25 = 11.2. A void
                                // arrival leaves the average unchanged.
                                if (!blnVoid && (double)curQty + curEndAve != 0)
                                {
                                    curAveCst = (curEndBal + curExtVal) / ((double)curQty + curEndAve);
                                    DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "tkfprt", "AvgCst", curAveCst.ToString(), curItm.ToString(), "recnum");
                                }
                                
                                // QtyOhn rises by the quantity whether or not this is a void.
                                DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "tkfprt", "QtyOhn", ((decimal)curEndAve + curQty).ToString(), curItm.ToString(), "recnum");
                            }
                            
                            // An ordinary arrival creates a lot; a void arrival puts back the lot
                            // consumption recorded under the ledger reference.
                            if (!blnVoid)
                            {
                                InventoryProcessor.Inv_Stock(intMet, curItm, curQty, dblPrc, intSrcNum, curLgrRef);
                            }
                            else
                            {
                                InventoryProcessor.Inv_Void_Pull(intMet, curItm, curLgrRef);
                            }
                        }
                    }
                }
            }
            
            // Serial records move after all quantity changes; an empty list does nothing.
            InventoryProcessor.Mov_Ser(strSerList);
        }
        
        /// <summary>
        /// Reverses the inventory history of one ledger record: each invhst row becomes a grid line
        /// moving its quantity back, the rows are deleted, and the lines go to Mov_Inv as a void. A
        /// negative row becomes a move from 0 into its location and a positive row a move from its
        /// location to 0, both with the absolute quantity and the row's price.
        /// </summary>
        public static void Rev_Hst(decimal LgrRec, int intSrcNum, string RcdDte, int PrdSet)
        {
            int intRec = 0;
            string str1 = string.Empty;
            double curVal = 0;
            double curPrc = 0;
            string strSer = string.Empty;
            decimal curLoc = 0;
            decimal curPrt = 0;
            int intSrt = 0;
            int intCnt = 0;
            int intFil = 0;
            int intRet = 0;
            string qur = string.Empty;
            string strQryFld = string.Empty;
            string strQryData = string.Empty;
            // Reads part, location, serial, quantity and price of every invhst row written under
            // this ledger record.
            qur = "Select prtnum,locnum,sernum,prtqty,prtprc from invhst where lgrrec = " + LgrRec.ToString();
            string[] Query = new string[6];
            // The rows are read from a temporary query file while they are deleted from invhst.
            intCnt = DBQueryFunctions.Dbs_Qry_Fil("T", intFil, GlobalConstants.DtaPth, "invhst", qur, ref strQryFld, ref strQryData);
            
            if (intCnt > 0)
            {
                // If the details in the history file were for some reason deleted, don't try to move inventory back
                intRet = DBFunctions.Dbs_Fst_Fil(strQryData, ref intRec, Query);
                
                while (intRet != 0)
                {
                    curPrt = StringUtilities.MBString.Str_Num_Val(Query[1]);
                    curLoc = StringUtilities.MBString.Str_Num_Val(Query[2]);
                    strSer = Query[3];
                    curVal = (double)StringUtilities.MBString.Str_Num_Val(Query[4]);
                    curPrc = (double)StringUtilities.MBString.Str_Num_Val(Query[5]);
                    
                    // Example: a transfer of 4 from location 1 to 2 left rows of -4 at 1 and +4 at
                    // 2; they become moves 0 to 1 and 2 to 0 for 4 each, so Mov_Inv restores both
                    // locations while the part total nets to zero.
                    if (curVal < 0)
                    {
                        str1 = str1 + curPrt.ToString() + "\t0\t" + curLoc.ToString() + "\t" + strSer + "\t" + System.Math.Abs(curVal).ToString() + "\t" + curPrc.ToString() + "\r";
                    }
                    else
                    {
                        str1 = str1 + curPrt.ToString() + "\t" + curLoc.ToString() + "\t0\t" + strSer + "\t" + curVal.ToString() + "\t" + curPrc.ToString() + "\r";
                    }

                    // Deletes by lgrrec on every row read; each delete matches all rows of this
                    // ledger record.
                    DBFunctions.Dbs_Del_Rcd(GlobalConstants.DtaPth, "invhst", LgrRec.ToString(), "lgrrec", -1, intSrt);
                    intRet = DBFunctions.Dbs_Nxt_Fil(strQryData, intRec, ref Query);
                }
                
                // All lines go to Mov_Inv in one call with blnVoid true, using LgrRec as the
                // ledger reference for the lot reversals.
                Mov_Inv(true, intSrcNum, LgrRec, str1, RcdDte, PrdSet);
            }
        }
        
        /// <summary>
        /// Moves serial records for grid lines that name a serial and change location: the invser
        /// row at the source is deleted and a new one dated today is created at the destination.
        /// Location 0 on either side means nothing is removed or added there.
        /// </summary>
        public static void Mov_Ser(string Igd)
        {
            string loc = string.Empty;
            string ser = string.Empty;
            decimal curLoc1 = 0;
            decimal curLoc2 = 0;
            decimal curPart = 0;
            int intRow = 0;
            string SerNum = string.Empty;
            
            // An empty list skips everything.
            if (Igd != "")
            {
                while (StringUtilities.MBString.Str_Not_Ins(0, Igd, GlobalConstants.GrdStp))
                {
                    string[] FldVal = new string[5];
                    GridManager.Grd_Lin(ref intRow, ref Igd, FldVal);
                    // Slots: 1 part, 2 source, 3 destination, 4 serial, the order Mov_Inv
                    // collected them in.
                    curPart = StringUtilities.MBString.Str_Num_Val(FldVal[1]);
                    curLoc2 = StringUtilities.MBString.Str_Num_Val(FldVal[2]);
                    
                    curLoc1 = StringUtilities.MBString.Str_Num_Val(FldVal[3]);
                    ser = FldVal[4].Trim();
                    
                    if (ser.Length > 0 && curLoc2 != curLoc1)
                    {
                        if (curLoc2 > 0)
                        {
                            // The serial is padded to 25 characters and upper-cased, and single
                            // quotes are doubled so it fits inside the quoted SQL literal.
                            SerNum = StringUtilities.MBString.Str_Pad_Wrd(ser, 25, false).ToUpper();
                            loc = "Select recnum from invser Where recnum = " + curPart.ToString() + " And LocNum = " + curLoc2.ToString() + " And Ucase$(SerNum)= '" + SerNum.Replace("'", "''") + " '";
                            DBQueryFunctions.Dbs_Qry_Delete_Record(GlobalConstants.DtaPth, "invser", loc);
                        }
                        
                        if (curLoc1 > 0)
                        {
                            // New invser row: part, destination, the trimmed serial as given, and
                            // the current date.
                            string[] bnd = new string[5];
                            bnd[1] = curPart.ToString();
                            bnd[2] = curLoc1.ToString();
                            bnd[3] = ser;
                            bnd[4] = MBDate.CurDte();

                            CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "InvSer", bnd);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes invhst rows for grid lines with a nonzero quantity: one at the source with
        /// quantity and value negated, one at the destination with them positive; location 0 on
        /// either side gets no row. Slots 2 to 15 hold the ledger reference, part, location, source
        /// number, recnum, transaction number and date, current date, serial, period, quantity,
        /// unit price, value and posting year.
        /// </summary>
        public static void Inv_Hst(string Igd, decimal recnum, decimal LgrRec, int SrcNum, string TrnNum, string TrnDte, int ActPrd, int postingYear)
        {
            decimal curSmv = 0;
            decimal curPsv = 0;
            decimal curExt = 0;
            string str1 = string.Empty;
            decimal curDst = 0;
            decimal curLoc = 0;
            decimal curItm = 0;
            int intRow = 0;
            
            // Runs until Igd is empty; Grd_Lin receives Igd by ref and fills FldVal with the next
            // line.
            while (Igd.Length > 0)
            {
                string[] FldVal = new string[7];
                GridManager.Grd_Lin(ref intRow, ref Igd, FldVal);
                curItm = StringUtilities.MBString.Str_Num_Val(FldVal[1]);
                
                curLoc = StringUtilities.MBString.Str_Num_Val(FldVal[2]);
                curDst = StringUtilities.MBString.Str_Num_Val(FldVal[3]);
                str1 = FldVal[4].Trim();
                curExt = StringUtilities.MBString.Str_Num_Val(FldVal[5]);
                curPsv = StringUtilities.MBString.Str_Num_Val(FldVal[6]);
                // Value is quantity times price, rounded to 2 decimals by formatting and parsing
                // it back. Example: 3 × 1.237 = 3.711 becomes 3.71.
                curSmv = curExt * curPsv;
                curSmv = decimal.Parse(curSmv.ToString("########0.00"));
                
                // Zero-quantity lines write nothing.
                if (System.Math.Abs(curExt) > 0)
                {
                    // One array serves both rows; every slot used is assigned again before the
                    // second insert.
                    string[] bnd = new string[16];
                    
                    // Out of the source location
                    if (curLoc > 0)
                    {
                        bnd[2] = LgrRec.ToString();
                        bnd[3] = curItm.ToString();
                        bnd[4] = curLoc.ToString();
                        bnd[5] = SrcNum.ToString();
                        bnd[6] = recnum.ToString();
                        bnd[7] = TrnNum;
                        bnd[8] = TrnDte;
                        bnd[9] = MBDate.CurDte();
                        bnd[10] = str1;
                        bnd[11] = ActPrd.ToString(); //Transaction batch period
                        // The source row is negated. Example: a move of 4 at 2.50 writes -4 and
                        // -10.00 at the source and 4 and 10.00 at the destination.
                        bnd[12] = (-curExt).ToString();
                        bnd[13] = curPsv.ToString();
                        bnd[14] = (-curSmv).ToString();
                        bnd[15] = postingYear.ToString();
                        CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "InvHst", bnd);
                    }
                    
                    // Into the destination location
                    if (curDst > 0)
                    {
                        bnd[2] = LgrRec.ToString();
                        bnd[3] = curItm.ToString();
                        bnd[4] = curDst.ToString();
                        bnd[5] = SrcNum.ToString();
                        bnd[6] = recnum.ToString();
                        bnd[7] = TrnNum;
                        bnd[8] = TrnDte;
                        bnd[9] = MBDate.CurDte();
                        bnd[10] = str1;
                        bnd[11] = ActPrd.ToString();
                        bnd[12] = curExt.ToString();
                        bnd[13] = curPsv.ToString();
                        bnd[14] = curSmv.ToString();
                        bnd[15] = postingYear.ToString();
                        CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "InvHst", bnd);
                    }
                }
            }
        }
        
        /// <summary>
        /// For inventory method 1 only, stores each stock part's nonzero avgcst in hiscst under the
        /// given fiscal year, with the part recnum and the current date; other methods write
        /// nothing.
        /// </summary>
        public static void SaveYearEndAverageCosts(int fiscalYear)
        {
            if (LedgerProcessor.Lgr_Inv_Method() == 1)
            {
                int intBal = 0;

                int intRow1 = 0;
                int intByt1 = 0;

                string[] V = new string[3];
                string[] strQryData = new string[2];
                int[] intData1 = new int[2];
                string tru = "recnum,avgcst";
                // Only parts with stkitm 1 are read, with recnum and avgcst.
                string trv = "Select " + tru + " From tkfprt where stkitm = 1";
                
                intBal = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, trv, V, ref tru, ref intRow1, ref intData1, ref strQryData, ref intByt1);
                
                while (intBal != 0)
                {
                    // Parts with a zero average cost get no hiscst row.
                    if (StringUtilities.MBString.Str_Num_Val(V[2]) != 0)
                    {
                        string[] tmpVar4 = new string[5];
                        tmpVar4[1] = V[1];
                        tmpVar4[2] = fiscalYear.ToString();
                        tmpVar4[3] = V[2];
                        tmpVar4[4] = MBDate.CurDte();
                        
                        CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "hiscst", tmpVar4);
                    }
                    
                    intBal = CBFunctions.Dbs_Nxt_Qry(0, V, tru, intRow1, intData1, strQryData);
                }
                
                intBal = CBFunctions.Dbs_Cls_Qry(ref intRow1, strQryData);
            }
        }
    }
}
