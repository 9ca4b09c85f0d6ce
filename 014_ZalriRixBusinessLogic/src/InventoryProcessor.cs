using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Diagnostics;

namespace ZalriRix.BusinessLogic
{
    /// <summary>
    /// Every member is static and the class holds no instance state; apart from the GrdStp
    /// constant, shared settings are read from LedgerProps, and everything else arrives through
    /// parameters or the database.
    /// </summary>
    public class InventoryProcessor
    {
        /// <summary>
        /// One entry of the 1-based running-total array that Consolidate_Part_Qty builds and
        /// Vfy_Total_Qty checks. Slot 0 is never read by either method, so an array of length 1
        /// stands for an empty list.
        /// </summary>
        public struct InvPartQtyTotal

        {

            /// <summary>
            /// Part number, compared as a decimal against each line's part number and passed as the
            /// recnum key into tkfprt. Zero never gets stored, because Consolidate_Part_Qty returns
            /// early for a zero part number.
            /// </summary>
            public decimal curPartNum;

            /// <summary>
            /// Summed quantity for the part across all lines. It is a double, so it is compared
            /// directly with the double qtyohn that Vfy_Total_Qty reads for the part.
            /// </summary>
            public double dblPartQty;

        }

        /// <summary>
        /// Tab, newline and carriage return. GrdStp[2] is the carriage return that ends each grid
        /// record, the same character ParseStringIntoArray splits records on. The full set is the
        /// second argument to Str_Not_Ins in the loop tests of Mov_Ser, Mov_Inv and Hld_Stk.
        /// </summary>
        private const string GrdStp = "\t\n\r";

        /// <summary>
        /// Dialog form of the check: passes isAPI false and discards the message, so any shortfall
        /// is shown in a message box and only the true or false result reaches the caller.
        /// </summary>
        public static bool Vfy_Total_Qty(Connection connection, Boolean blnPostArc, InvPartQtyTotal[] Part)
        {
            string strMsg = string.Empty;

            return Vfy_Total_Qty(connection, blnPostArc, Part, false, out strMsg);
        }

        /// <summary>
        /// Returns true when some part's total is larger than its stock and false when all fit.
        /// Only entries with a positive total are checked, so net returns or negative totals never
        /// block. The method stops at the first shortfall, so the message names one part only. With
        /// isAPI false the message goes to a dialog with an "Unable to continue." prefix and
        /// failureMessage stays empty.
        /// </summary>
        public static bool Vfy_Total_Qty(Connection connection, Boolean blnPostArc, InvPartQtyTotal[] Part, Boolean isAPI, out string failureMessage)

        {

            string Ardes = String.Empty;

            string PrtDta = String.Empty;

            string PrtNme = String.Empty;

            double CurQty = 0;

            failureMessage = String.Empty;

            // blnPostArc only changes the wording: it inserts the archive phrase after the part
            // name in the message.
            if (blnPostArc)

            {

                Ardes = " in the archive";

            }

            // Starts at 1 because slot 0 of the array is unused. With an array of length 1 the
            // loop runs zero times and the result is false.
            for (var I = 1; I <= Part.GetUpperBound(0); I++)

            {

                if (Part[I].dblPartQty > 0)

            {

                    // Reads prtnme and qtyohn from the tkfprt row whose recnum is this part
                    // number. The tab-separated result is taken apart in that field order by the
                    // two Str_Nxt_Str calls below.
                    PrtDta = MiddleMan.GetField(connection, "tkfprt", "prtnme,qtyohn", Part[I].curPartNum.ToString(), "recnum");

                    PrtNme = MBString.Str_Nxt_Str(1, ref PrtDta, "\t");

                    CurQty = (double)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref PrtDta, "\t"));

                    // Strictly greater, so a total equal to stock passes. Example: a total of 10
                    // against qtyohn 8 returns true with a message saying only 8 item(s) are in
                    // stock, while a total of 8 returns false.
                    if (Part[I].dblPartQty > CurQty)
                    {

                        if (!isAPI)
                            MBMessageBox.mbMsgBox("Unable to continue. Insufficient quantity in stock for Part " + Part[I].curPartNum.ToString().Trim() + " - " + PrtNme + Ardes + ". This part has only " + CurQty.ToString() + " item(s) in stock.");
                        else
                            failureMessage = "Insufficient quantity in stock for Part " + Part[I].curPartNum.ToString().Trim() + " - " + PrtNme + Ardes + ". This part has only " + CurQty.ToString() + " item(s) in stock.";

                        return true;
                    }

                }

            }

            return false;
        }

        /// <summary>
        /// Adds one line's part and quantity into the 1-based running-total array. For a part
        /// already present, the quantity is added when the line quantity is positive or the stored
        /// total is already negative, and blnConsolidatedParts is then set. A negative line against
        /// a total of zero or more changes nothing. A part not yet present gets a new slot at the
        /// end, and the flag is not set for that case.
        /// </summary>
        public static void Consolidate_Part_Qty(decimal curLinePartNum, double dblLinePartQty, ref Boolean blnConsolidatedParts, ref InvPartQtyTotal[] Part)

        {

            int Upper = 0;

            // A zero part number or a zero quantity returns at once, leaving both the array and
            // the flag as they were.
            if (curLinePartNum == 0 || dblLinePartQty == 0)

            {

                return;

            }

            int partnum = 0;



            // Linear search from slot 1; the first match wins. Parts are appended only when no
            // match is found, so each part holds at most one slot.
            for (var I = 1; I <= Part.GetUpperBound(0); I++)

            {

                if (curLinePartNum == Part[I].curPartNum)

                {

                    partnum = I;

                    break;

                }

            }



            if (partnum > 0)

            {

                // Example: the slot holds part 5 with 2.0. A line (5, 3.0) makes it 5.0 and sets
                // the flag. A later line (5, -1.0) against that 5.0 fails both tests and is
                // dropped without any change.
                if ((dblLinePartQty > 0) || (Part[partnum].dblPartQty < 0))

                {

                    Part[partnum].dblPartQty = Part[partnum].dblPartQty + dblLinePartQty;

                    blnConsolidatedParts = true;

                    return;

                }

            }

            else

            {

                // Example: with slots 0 to 2 the upper bound is 2, so Upper is 3, the array grows
                // to length 4 and the new part goes into slot 3. Array.Resize puts a new array in
                // place of the old one, which is why Part is passed by ref.
                Upper = (Part.GetUpperBound(0) + 1);

                Array.Resize(ref Part, Upper + 1);

                Part[Upper].curPartNum = curLinePartNum;

                Part[Upper].dblPartQty = dblLinePartQty;

            }

        }
        /// <summary>
        /// Returns true and fills apiErrorMessage only when the line value is exactly zero. Any
        /// other value, negative ones included, passes with an empty message. The message is built
        /// in both modes and is also shown in a dialog when isAPI is false.
        /// </summary>
        public static bool Vfy_Valid_Line_Value(bool isAPI, out string apiErrorMessage, decimal curInvLinValue, decimal curPartNum)

        {

            var blnError = false;

            apiErrorMessage = String.Empty;

            if (curInvLinValue == 0)
            {
                apiErrorMessage = "Unable to save: Invalid inventory quantity for Part# " + curPartNum.ToString() + ". Open Inventory Audit (menu 12-5), and click the Audit button.";

                if (!isAPI)
                    MBMessageBox.mbMsgBox(apiErrorMessage);

                blnError = true;
            }



            return blnError;

        }


        /// <summary>
        /// Overload without a ledger reference. It passes curLgrRef 0, so the invout check at the
        /// end of the full overload never applies.
        /// </summary>
        public static int Vfy_Ivt(Connection connection, bool isAPI, out string apiErrorMessage, decimal ExtQty, decimal PrtNum, decimal LocNum, bool blnInvWarn, int intInvMethod)
        {
            return Vfy_Ivt(connection, isAPI, out apiErrorMessage, ExtQty, PrtNum, LocNum, blnInvWarn, intInvMethod, 0);
        }


        /// <summary>
        /// Overload that passes inventory method 0 and ledger reference 0. Both values keep the
        /// invout check at the end of the full overload from running.
        /// </summary>
        public static int Vfy_Ivt(Connection connection, bool isAPI, out string apiErrorMessage, decimal ExtQty, decimal PrtNum, decimal LocNum, bool blnInvWarn)

        {

            return Vfy_Ivt(connection, isAPI, out apiErrorMessage, ExtQty, PrtNum, LocNum, blnInvWarn, 0, 0);

        }

        /// <summary>
        /// Returns 0 to allow the save and -1 to stop it. Checks run in order: the part has a name,
        /// the part is a stock item, then, for a positive quantity at a real location, the
        /// part-wide stock limit and the optional location warnings. Last comes the invout check
        /// for a negative quantity with a ledger reference. Warnings appear only in dialog mode;
        /// with isAPI true they are skipped and the result stays 0.
        /// </summary>
        public static int Vfy_Ivt(Connection connection, bool isAPI, out string apiErrorMessage, decimal ExtQty, decimal PrtNum, decimal LocNum, bool blnInvWarn, int intInvMethod, decimal curLgrRef)

        {

            var retVal = 0;

            decimal curQty;
            curQty = 0;

            decimal curRmnQty;

            curRmnQty = 0;

            string Dta = String.Empty;

            string FldNms = String.Empty;

            int stkitm = 0;

            decimal qtyohn;

            qtyohn = 0;

            string prtnme = String.Empty;

            string RwsDta = String.Empty;

            // Reads prtnme, qtyohn and stkitm for PrtNum, taken apart below in that order. qtyohn
            // here is the part-wide figure from tkfprt, not a location figure.
            RwsDta = MiddleMan.GetField(connection, "tkfprt", "prtnme,qtyohn,stkitm", PrtNum.ToString(), "recnum");

            prtnme = MBString.Str_Nxt_Str(1, ref RwsDta, "\t");

            qtyohn = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RwsDta, "\t"));

            stkitm = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref RwsDta, "\t"));

            apiErrorMessage = String.Empty;

            // An empty prtnme returns -1 with the removed-part message, before stkitm or any
            // quantity is looked at.
            if (prtnme.Length == 0)
            {
                apiErrorMessage = "Inventory cannot be adjusted because Part# " + PrtNum.ToString().Trim() + " has been removed from the database.";

                if (!isAPI)
                    MBMessageBox.mbMsgBox("Unable to continue. " + apiErrorMessage);

                return -1;
            }

            else if (stkitm == 0)
            {
                // stkitm 0 blocks every quantity for the part, positive or negative, and it also
                // skips the invout check at the end.
                apiErrorMessage = "Part# " + PrtNum.ToString().Trim() + " is not marked as a stock item in option 9-2.";

                if (!isAPI)
                    MBMessageBox.mbMsgBox("Unable to continue. " + apiErrorMessage);

                return -1;
            }

            else if ((ExtQty > 0) && (LocNum > 0))
            {

                // Only a positive quantity at a location above 0 reaches the stock tests. A zero
                // or negative quantity, or LocNum 0, goes straight to the invout check below.
                FldNms = "qtyohn,qtyavl";

                // Asks for qtyohn and qtyavl of this part at this location; only the first
                // returned row is used.
                Dta = "Select " + FldNms + " From invqty where prtnum = " + PrtNum.ToString() + " And locnum = " + LocNum.ToString();

                // In the converted row, qtyohn sits at index 1 and qtyavl at index 2. When invqty
                // has no row for this part and location, both stay 0, so any positive quantity
                // raises the location warning below.
                string[] InRws =  new string[3];

                RowData rwsInvqty = MiddleMan.ReadData(connection, Dta);
                List<string> lstGetValues = rwsInvqty.GetFieldData();

                if (lstGetValues.Count > 0)
                {
                    InRws = MBString.ConvertToStringArray(lstGetValues[0]);

                    curQty = MBString.Str_Num_Val(InRws[1]);

                    curRmnQty = MBString.Str_Num_Val(InRws[2]);
                }


                // The hard limit uses the part-wide qtyohn from tkfprt. Example: ExtQty 5 with
                // part qtyohn 20 passes here even when the location holds only 3, and the location
                // warning below then fires if blnInvWarn is set.
                if (ExtQty > qtyohn)
                {
                    apiErrorMessage = "Insufficient quantity in stock for Part " + PrtNum.ToString().Trim() + " - " + prtnme + ". This part has only " + qtyohn.ToString().Trim() + " item(s) in stock.";

                    if (!isAPI)
                        MBMessageBox.mbMsgBox("Unable to continue. " + apiErrorMessage);

                    return -1;
                }

                else if (blnInvWarn)

                {

                    // The on-hand warning comes first, and the availability warning is looked at
                    // only when the location has enough on hand. Example: location qtyohn 10,
                    // qtyavl 4 and ExtQty 6 skip the first test and warn that only 4 are
                    // available.
                    if (ExtQty > curQty)
                    {

                        // The && stops at !isAPI, so in API mode no dialog appears and the warning
                        // is ignored. Choosing Yes continues with retVal 0, and No returns -1 at
                        // once.
                        if (!isAPI && MBMessageBox.mbMsgBox("Warning: Insufficient quantity in stock at Location# " + LocNum.ToString().Trim() + " for Part " + PrtNum.ToString().Trim() + " - " + prtnme + ". This location has only " + curQty.ToString().Trim() + " item(s) in stock.\n\nDo you want to save anyway?", CommandButtons.YesNo | (int)MessageBoxIcon.Question, "") == DialogResults.No)
                        {
                            retVal = -1;

                            return retVal;
                        }

                    }

                    else if (ExtQty > curRmnQty)
                    {

                        if (!isAPI && MBMessageBox.mbMsgBox("Warning: Insufficient quantity available at Location# " + LocNum.ToString().Trim() + " for Part " + PrtNum.ToString().Trim() + " - " + prtnme + ". This location has only " + curRmnQty.ToString().Trim() + " item(s) available.\n\nDo you want to save anyway?", CommandButtons.YesNo | (int)MessageBoxIcon.Question, "") == DialogResults.No)
                        {
                            retVal = -1;

                            return retVal;
                        }

                    }

                }

            }

            // Covers a negative quantity at a location with a ledger reference under a method
            // above 1. At least one invout row must exist for this part and reference, and invout
            // is the table Inv_Void_Pull reads back when a pull is voided. With none, retVal
            // becomes -1 and the message is set, shown in a dialog only when isAPI is false.
            if (curLgrRef > 0 && intInvMethod > 1 && ExtQty < 0 && LocNum > 0)
            {

                Dta = "Select recnum From invout where prtnum = " + PrtNum.ToString() + " And lgrref = " + curLgrRef.ToString();

                if (MiddleMan.Dbs_Qry_Cnt(connection, Dta) == 0)
                {
                    apiErrorMessage = "Unable to void: Missing inventory detail records.";

                    if (!isAPI)
                        MBMessageBox.mbMsgBox(apiErrorMessage);

                    retVal = -1;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Takes the first record off Clp and stores its tab-separated fields in Lin from index 1;
        /// Lin[0] is never written. A record runs up to the first carriage return. Clp is cut after
        /// that carriage return, or emptied when there is none, so repeated calls walk through a
        /// whole grid. Lin needs more slots than the record has fields, or the array index throws.
        /// </summary>
        public static void ParseStringIntoArray(ref string Clp, string[] Lin)
        {
            int cnt = 0;

            string tmpStr = String.Empty;

            // IndexOf gives -1 when there is no carriage return, making idx 0. Otherwise idx is
            // the position just after the carriage return and idx - 1 is the record length.
            // Example: a carriage return at position 5 gives idx 6, a five-character record, and
            // Clp then starts at position 6.
            int idx = Clp.IndexOf("\r") + 1;

            if (idx > 0)
            {
                tmpStr = Clp.Substring(0, Math.Min(Clp.Length, idx - 1));
                Clp = Clp.Substring(idx);
            }

            else
            {
                tmpStr = Clp;
                Clp = "";
            }

            // Fields are cut one tab at a time into Lin[1], Lin[2] and onward. Example: a, tab,
            // tab, b gives Lin[1] a, Lin[2] an empty string and Lin[3] b. A tab at the very end
            // adds no empty field, since the loop stops once tmpStr is empty. Slots not reached
            // keep their old value, null in a fresh array, and an empty record leaves Lin
            // untouched.
            while (tmpStr.Length > 0)
            {
                cnt = cnt + 1;
                idx = tmpStr.IndexOf("\t") + 1;

                if (idx > 0)
                {
                    Lin[cnt] = tmpStr.Substring(0, Math.Min(tmpStr.Length, idx - 1));
                    tmpStr = tmpStr.Substring(idx);
                }

                else
                {
                    Lin[cnt] = tmpStr;
                    tmpStr = "";
                }
            }
        }

        /// <summary>
        /// Writes invhst rows for each grid record with a nonzero quantity: one for the source
        /// location with the quantity and extended price negated, one for the destination as given.
        /// A transfer between two locations gives a pair that nets to zero, a receipt from 0 only
        /// the destination row, and an issue to 0 only the source row. Igd is a value parameter, so
        /// taking records off it does not change the caller's string.
        /// </summary>
        public static void Inv_Hst(Transaction transaction, String Igd, decimal recnum, decimal LgrRec, int SrcNum, String TrnNum, String TrnDte, Int32 ActPrd, int postingYear)

        {

            decimal extprc;

            extprc = 0;

            decimal prtprc;
            prtprc = 0;

            decimal prtqty;
            prtqty = 0;

            String sernum = String.Empty;

            decimal toLocNum;
            toLocNum = 0;

            decimal fromLocNum;
            fromLocNum = 0;

            decimal intPrtNum;
            intPrtNum = 0;

            // Each ParseStringIntoArray call removes at least one whole record, or all of what is
            // left, so Igd keeps getting shorter and the loop ends.
            while (Igd.Length > 0)

            {
                // Seven slots hold six fields at index 1 to 6: part, from location, to location,
                // serial, quantity and price.
                String[] invLin = new String[7];

                ParseStringIntoArray(ref Igd, invLin);

                intPrtNum = MBString.Str_Num_Val(invLin[1]);

                fromLocNum = MBString.Str_Num_Val(invLin[2]);

                toLocNum = MBString.Str_Num_Val(invLin[3]);

                sernum = invLin[4].Trim();

                prtqty = MBString.Str_Num_Val(invLin[5]);

                prtprc = MBString.Str_Num_Val(invLin[6]);

                // Rounds the extended price to two decimals by formatting it with a fixed pattern
                // and parsing it back. Example: quantity 3 at price 1.234 gives 3.702, stored as
                // 3.70; the source-location row then records -3 and -3.70.
                extprc = decimal.Parse((prtqty * prtprc).ToString("########0.00"));

                var putInTo = String.Empty;

                // Zero-quantity records write no history here, so every invhst row from this
                // method has a nonzero prtqty.
                if (Math.Abs(prtqty) > 0)

                {

                    string[] InsFlds = new string[16];



                    // Source row. entdte is the current date from MBDate.CurDte, while trndte is
                    // the document date passed in as TrnDte.
                    if (fromLocNum > 0)

                    {

                        List<RecordDataInfo> listHstData = new List<RecordDataInfo>();

                        listHstData.Add(new RecordDataInfo("lgrrec", LgrRec.ToString()));

                        listHstData.Add(new RecordDataInfo("prtnum", intPrtNum.ToString()));

                        listHstData.Add(new RecordDataInfo("locnum", fromLocNum.ToString()));

                        listHstData.Add(new RecordDataInfo("srcnum", SrcNum.ToString()));

                        listHstData.Add(new RecordDataInfo("trnrec", recnum.ToString()));

                        listHstData.Add(new RecordDataInfo("trnnum", TrnNum));

                        listHstData.Add(new RecordDataInfo("trndte", TrnDte));

                        listHstData.Add(new RecordDataInfo("entdte", MBDate.CurDte()));

                        listHstData.Add(new RecordDataInfo("sernum", sernum));

                        listHstData.Add(new RecordDataInfo("actprd", ActPrd.ToString()));

                        // Negated because CalculatePartQuantities sums prtqty per location on top
                        // of begqty, so this row lowers the source location's computed quantity by
                        // the amount moved.
                        listHstData.Add(new RecordDataInfo("prtqty", (-prtqty).ToString()));

                        listHstData.Add(new RecordDataInfo("prtprc", (prtprc).ToString()));

                        // extprc is negated too, matching the negated quantity, while prtprc stays
                        // positive.
                        listHstData.Add(new RecordDataInfo("extprc", (-extprc).ToString()));

                        listHstData.Add(new RecordDataInfo("postyr", postingYear.ToString()));

                        MiddleMan.AddNewParentRecord(transaction, "invhst", listHstData, out putInTo);
                    }

                    // Destination row. It carries the same ledger, source, transaction and period
                    // fields as the source row, so a transfer's two rows can be reversed together
                    // by Rev_Hst through their shared lgrrec.
                    if (toLocNum > 0)

                    {
                        List<RecordDataInfo> listHstData = new List<RecordDataInfo>();

                        listHstData.Add(new RecordDataInfo("lgrrec", LgrRec.ToString()));

                        listHstData.Add(new RecordDataInfo("prtnum", intPrtNum.ToString()));

                        listHstData.Add(new RecordDataInfo("locnum", toLocNum.ToString()));

                        listHstData.Add(new RecordDataInfo("srcnum", SrcNum.ToString()));

                        listHstData.Add(new RecordDataInfo("trnrec", recnum.ToString()));

                        listHstData.Add(new RecordDataInfo("trnnum", TrnNum));

                        listHstData.Add(new RecordDataInfo("trndte", TrnDte));

                        listHstData.Add(new RecordDataInfo("entdte", MBDate.CurDte()));

                        listHstData.Add(new RecordDataInfo("sernum", sernum));

                        listHstData.Add(new RecordDataInfo("actprd", ActPrd.ToString()));

                        // Positive quantity, which raises the destination location's computed
                        // quantity in CalculatePartQuantities.
                        listHstData.Add(new RecordDataInfo("prtqty", prtqty.ToString()));

                        listHstData.Add(new RecordDataInfo("prtprc", prtprc.ToString()));

                        listHstData.Add(new RecordDataInfo("extprc", extprc.ToString()));

                        listHstData.Add(new RecordDataInfo("postyr", postingYear.ToString()));

                        MiddleMan.AddNewParentRecord(transaction, "invhst", listHstData, out putInTo);

                    }

                }

            }

        }

        /// <summary>
        /// Moves serial rows between locations for each grid record that has a serial and two
        /// different locations. The invser row at the source is deleted and a new one is added at
        /// the destination. A source of 0 only adds and a destination of 0 only deletes, and only
        /// the first four fields (part, from, to, serial) are used.
        /// </summary>
        public static void Mov_Ser(Transaction transaction, String Igd)

        {

            string Dta = String.Empty;

            string Sernum = String.Empty;
            decimal FriLoc;
            FriLoc = 0;

            decimal ToLoc;
            ToLoc = 0;

            decimal PrtNum;
            PrtNum = 0;

            string tmpSer = String.Empty;

            // An empty grid skips the loop at once. Otherwise the loop keeps going while
            // Str_Not_Ins, given Igd and GrdStp, returns true, and each pass takes one record off
            // Igd.
            if (Igd != "")

            {
                while (MBString.Str_Not_Ins(0, Igd, GrdStp))

                {
                    string[] strFlds = new string[5];

                    ParseStringIntoArray(ref Igd, strFlds);

                    PrtNum = MBString.Str_Num_Val(strFlds[1]);

                    FriLoc = MBString.Str_Num_Val(strFlds[2]);

                    ToLoc = MBString.Str_Num_Val(strFlds[3]);

                    Sernum = strFlds[4].Trim();

                    // Records without a serial, or whose two locations are equal, are passed over
                    // without any database change.
                    if (!String.IsNullOrEmpty(Sernum) && FriLoc != ToLoc)

                    {

                        if (FriLoc > 0)

                        {

                            // Runs the serial through Str_Pad_Wrd with width 30 and upper-cases it
                            // before it goes into the delete query. Single quotes are doubled so
                            // that a quote inside the serial stays inside the SQL literal.
                            tmpSer = MBString.Str_Pad_Wrd(Sernum, 30, false).ToUpper();

                            Dta = "Select recnum from invser Where recnum = " + PrtNum.ToString() + " And LocNum = " + FriLoc.ToString() + " And Ucase$(SerNum)= '" + tmpSer.Replace("'", "''") + " '";

                            MiddleMan.DeleteRecords(transaction, Dta);

                        }

                        if (ToLoc > 0)

                        {
                            List<RecordDataInfo> listNewInvSerData = new List<RecordDataInfo>();

                            // _idref is copied from the part's tkfprt _idnum and recnum holds the
                            // part number, so each invser row is tied to its part. stkdte records
                            // the current date from MBDate.CurDte.
                            listNewInvSerData.Add(new RecordDataInfo("_idref", MiddleMan.GetField(transaction, "tkfprt", "_idnum", PrtNum.ToString(), "recnum")));

                            listNewInvSerData.Add(new RecordDataInfo("recnum", PrtNum.ToString()));

                            listNewInvSerData.Add(new RecordDataInfo("locnum", ToLoc.ToString()));

                            listNewInvSerData.Add(new RecordDataInfo("sernum", Sernum.ToString()));

                            listNewInvSerData.Add(new RecordDataInfo("stkdte", MBDate.CurDte()));

                            MiddleMan.AddNewChildRecord(transaction, "invser", listNewInvSerData);

                        }

                    }

                }

            }

        }

        /// <summary>
        /// Reverses every invhst row stored under LgrRec. It builds a grid that moves each row's
        /// quantity back, deletes the history rows, and sends the grid through Mov_Inv as a void,
        /// so location counts, tkfprt totals, cost layers and serials are put back. A ledger
        /// reference with no history rows changes nothing and does not call Mov_Inv.
        /// </summary>
        public static void Rev_Hst(Transaction transaction, decimal LgrRec, int intSrcNum, string RcdDte, int PrdSet)

        {
            string revInv = String.Empty;

            double Avgcst = 0;

            double totprc = 0;

            string getValue = String.Empty;
            decimal intLocNum;
            intLocNum = 0;

            decimal intPrtNum;
            intPrtNum = 0;

            string sernum = String.Empty;

            string Dta = String.Empty;

            Dta = "Select prtnum,locnum,sernum,prtqty,prtprc from invhst where lgrrec = " + LgrRec.ToString();

            String[] Row = new String[6];

            RowData rwsInvhst = MiddleMan.ReadData(transaction, Dta);
            List<string> lstGetValues = rwsInvhst.GetFieldData();

            if (lstGetValues.Count > 0)
            {
                foreach (string row in lstGetValues)
                {
                    // Row[1] to Row[5] follow the select list: prtnum, locnum, sernum, prtqty and
                    // prtprc. totprc receives prtqty and Avgcst receives prtprc.
                    Row = MBString.ConvertToStringArray(row);

                    intPrtNum = MBString.Str_Num_Val(Row[1]);

                    intLocNum = MBString.Str_Num_Val(Row[2]);

                    sernum = Row[3];

                    totprc = (double)MBString.Str_Num_Val(Row[4]);

                    Avgcst = (double)MBString.Str_Num_Val(Row[5]);

                    // A negative history quantity means stock left locnum, so the reversal brings
                    // it back from 0 to locnum with the absolute quantity. A positive one means
                    // stock arrived, so the reversal moves it from locnum to 0. Example: prtqty -3
                    // at location 2 becomes the record part, 0, 2, serial, 3, price, while prtqty
                    // 4 becomes part, 2, 0, serial, 4, price.
                    if (totprc < 0)
                    {
                        revInv = revInv + intPrtNum.ToString() + "\t0\t" + intLocNum.ToString() + "\t" + sernum + "\t" + Math.Abs(totprc).ToString() + "\t" + Avgcst.ToString() + GrdStp[2];
                    }

                    else
                    {
                        revInv = revInv + intPrtNum.ToString() + "\t" + intLocNum.ToString() + "\t0\t" + sernum + "\t" + totprc.ToString() + "\t" + Avgcst.ToString() + GrdStp[2];
                    }

                    // Deletes by lgrrec alone, so the first pass removes every history row for
                    // this reference. The rows were already read into lstGetValues, so the loop
                    // still visits each of them.
                    Dictionary<string, string> tableToDeleteFrom = new Dictionary<string, string>();
                    tableToDeleteFrom.Add("lgrrec", LgrRec.ToString());
                    MiddleMan.DeleteRecord(transaction, "invhst", tableToDeleteFrom);
                }

                // Runs once after the loop with blnVoid true. Mov_Inv then recomputes average cost
                // only when stock leaves, and calls Inv_Void_Stock and Inv_Void_Pull where a
                // normal posting would call Inv_Pull and Inv_Stock.
                Mov_Inv(transaction, true, intSrcNum, LgrRec, revInv, RcdDte, PrdSet);
            }
        }

        /// <summary>
        /// Applies a grid of movements. For each record with two different locations, the source
        /// invqty row is lowered and the destination raised, and a row is created where none exists
        /// yet. When one side is 0, tkfprt QtyOhn and the cost layers change as well: a source of 0
        /// brings stock in, a destination of 0 takes it out. blnVoid switches the layer calls to
        /// their void forms and changes which side recomputes AvgCst.
        /// </summary>
        public static void Mov_Inv(Transaction transaction, Boolean blnVoid, int intSrcNum, decimal curLgrRef, String Igd, String RcdDte, int PrdSet)

        {

            double invCst = 0;

            double invVal = 0;

            double newVal = 0;

            double oldCst = 0;

            double oldQty = 0;

            string invCost = String.Empty;

            string getValue = String.Empty;

            string invCstNew = String.Empty;

            string invCstOld = String.Empty;

            string[] Row;

            string strLocNum = String.Empty;

            string Igd2 = String.Empty;

            string sernum = String.Empty;

            double prtcst = 0;

            decimal intPrtNum;
            intPrtNum = 0;

            string tmpSer = String.Empty;

            decimal FriLoc;
            FriLoc = 0;

            decimal ToLoc;
            ToLoc = 0;

            decimal curQty;
            curQty = 0;

            // Holds the parts already handed to Inv_Void_Stock in this call, as numbers separated
            // by tabs. It starts with a tab so that every part can be searched for as tab, number,
            // tab.
            string vdrstr = "\t";

            // The value from GL.Lgr_Inv_Method is read once per call and passed to every layer
            // routine below; each of them returns at once when it is 1.
            int intInvMethod = GL.Lgr_Inv_Method(transaction);

            while (MBString.Str_Not_Ins(0, Igd, GrdStp))
            {
                string[] strFlds = new string[7];

                ParseStringIntoArray(ref Igd, strFlds);

                intPrtNum = MBString.Str_Num_Val(strFlds[1]);

                FriLoc = MBString.Str_Num_Val(strFlds[2]);

                ToLoc = MBString.Str_Num_Val(strFlds[3]);

                sernum = strFlds[4].Trim();

                curQty = MBString.Str_Num_Val(strFlds[5]);

                // Fields 5 and 6 are the quantity and unit cost; the cost is only used where
                // AvgCst is recomputed and when a new layer is stocked.
                prtcst = (double)MBString.Str_Num_Val(strFlds[6]);

                // Records whose two locations are equal, including both 0, are ignored entirely:
                // no counts, totals, layers or serials change for them.
                if (FriLoc != ToLoc)
                {
                    // Keeps the first four fields of serial-bearing records, each ending in a
                    // carriage return so that Mov_Ser can split them again with
                    // ParseStringIntoArray.
                    if (sernum != "")
                        Igd2 = Igd2 + strFlds[1] + "\t" + strFlds[2] + "\t" + strFlds[3] + "\t" + strFlds[4] + "\r";

                    if (FriLoc > 0)
                    {
                        strLocNum = "Select prtnum,qtyohn,qtyavl,begqty from invqty where PrtNum = " + intPrtNum.ToString() + " And LocNum = " + FriLoc.ToString();

                        Row = new string[5];

                        RowData rwsInvqty = MiddleMan.ReadData(transaction, strLocNum);
                        List<string> lstGetValues = rwsInvqty.GetFieldData();

                        if (lstGetValues.Count > 0)
                        {
                            Row = MBString.ConvertToStringArray(lstGetValues[0]);

                            // Row[2] to Row[4] are qtyohn, qtyavl and begqty, with Row[1] being
                            // prtnum. On-hand and available both drop by the moved quantity.
                            // Example: qtyohn 10, qtyavl 8 and a move of 3 give 7 and 5.
                            string oldOhn = (MBString.Str_Num_Val(Row[2]) - curQty).ToString();

                            string oldAvl = (MBString.Str_Num_Val(Row[3]) - curQty).ToString();
                            string oldBeg = string.Empty;
                            // begqty follows the movement only when PrdSet is 0; with any other
                            // PrdSet it is written back as it was. The same rule holds for new
                            // rows and for the destination side.
                            if (PrdSet == 0)
                            {
                                oldBeg = (MBString.Str_Num_Val(Row[4]) - curQty).ToString();
                            }
                            else
                            {
                                oldBeg = MBString.Str_Num_Val(Row[4]).ToString();
                            }

                            List<RecordDataInfo> listInvqtyField = new List<RecordDataInfo>();

                            listInvqtyField.Add(new RecordDataInfo("qtyohn", oldOhn));

                            listInvqtyField.Add(new RecordDataInfo("qtyavl", oldAvl));

                            listInvqtyField.Add(new RecordDataInfo("begqty", oldBeg));

                            // The source side stamps lstpck with RcdDte, and the destination side
                            // stamps lststk instead.
                            listInvqtyField.Add(new RecordDataInfo("lstpck", RcdDte));

                            Dictionary<string, string> searchDict = new Dictionary<string, string>();

                            searchDict.Add("prtnum", intPrtNum.ToString());

                            searchDict.Add("locnum", FriLoc.ToString());

                            MiddleMan.IsUpdatedField(transaction, "invqty", listInvqtyField, searchDict, false);
                        }

                        else
                        {
                            // No invqty row yet at the source: one is created holding the negated
                            // quantity, so the location's count goes below zero and the move still
                            // goes through.
                            List<RecordDataInfo> listNewData = new List<RecordDataInfo>();

                            listNewData.Add(new RecordDataInfo("_idref", MiddleMan.GetField(transaction, "tkfprt", "_idnum", intPrtNum.ToString(), "recnum")));

                            listNewData.Add(new RecordDataInfo("prtnum", intPrtNum.ToString()));

                            listNewData.Add(new RecordDataInfo("locnum", FriLoc.ToString()));

                            listNewData.Add(new RecordDataInfo("qtyohn", (-curQty).ToString()));

                            listNewData.Add(new RecordDataInfo("qtyavl", (-curQty).ToString()));

                            listNewData.Add(new RecordDataInfo("lstpck", RcdDte));

                            string curBeg = string.Empty;

                            if (PrdSet == 0)
                            {
                                curBeg = (-curQty).ToString();
                            }
                            else
                            {
                                curBeg = "0";
                            }

                            listNewData.Add(new RecordDataInfo("begqty", curBeg));

                            MiddleMan.AddNewChildRecord(transaction, "invqty", listNewData);

                        }
                        // A destination of 0 means the quantity leaves stock altogether, so tkfprt
                        // and the layers follow. A move between two real locations skips this
                        // block.
                        if (ToLoc == 0)
                        {
                            // Reads Recnum, AvgCst and QtyOhn. Str_Nxt_Str with 2 is used to reach
                            // AvgCst, and the next call with 1 to reach QtyOhn. If the part has no
                            // tkfprt row, the empty result skips both updates.
                            invCost = MiddleMan.GetField(transaction, "tkfprt", "Recnum,AvgCst,QtyOhn", intPrtNum.ToString(), "recnum");

                            if (invCost.Length > 0)
                            {
                                invCst = (double)MBString.Str_Num_Val(MBString.Str_Nxt_Str(2, ref invCost, "\t"));

                                oldQty = (double)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref invCost, "\t"));

                                invVal = invCst * oldQty;

                                newVal = prtcst * (double)curQty;

                                // Only a void recomputes the average here, by taking this record's
                                // value out of the stock value. Example: 10 on hand at 5.00 is
                                // 50.00; voiding a receipt of 4 at 6.00 gives (50 - 24) / (10 - 4)
                                // = 4.3333. A normal issue leaves AvgCst as it is, and a void that
                                // would bring the quantity to zero skips the division.
                                if (blnVoid && ((decimal)oldQty - curQty) != 0)

                                {
                                    invCst = ((invVal - newVal) / ((double)oldQty - (double)curQty));

                                    MiddleMan.IsUpdatedField(transaction, "tkfprt", "AvgCst", invCst.ToString(), intPrtNum.ToString(), "recnum", false);
                                }

                                // QtyOhn drops by the moved quantity in both modes; in the example
                                // above it goes from 10 to 6.
                                MiddleMan.IsUpdatedField(transaction, "tkfprt", "QtyOhn", ((decimal)oldQty - curQty).ToString(), intPrtNum.ToString(), "recnum", false);
                            }

                            // A normal issue uses up cost layers through Inv_Pull. A void undoes
                            // the stock layers that curLgrRef created, through Inv_Void_Stock.
                            if (!blnVoid)
                            {
                                Inv_Pull(transaction, intInvMethod, intPrtNum, curQty, intSrcNum, curLgrRef, false);
                            }

                            else

                            {

                                // Inv_Void_Stock handles every invbal row of the part under
                                // curLgrRef at once, so it runs only the first time the part
                                // appears in this grid. Example: after part 12, vdrstr holds tab
                                // 12 tab; a second record for 12 is skipped, while part 1 searches
                                // for tab 1 tab, is not found, and runs.
                                if (vdrstr.IndexOf("\t" + intPrtNum.ToString() + "\t") == -1)
                                {
                                    Inv_Void_Stock(transaction, intInvMethod, intPrtNum, intSrcNum, curLgrRef);

                                    vdrstr = vdrstr + intPrtNum.ToString() + "\t";
                                }

                            }
                        }
                    }


                    // Mirror of the source side: adds the quantity to on-hand and available, moves
                    // begqty under the same PrdSet rule and stamps lststk. Example: qtyohn 4 and
                    // qtyavl 4 with 3 arriving give 7 and 7.
                    if (ToLoc > 0)
                    {
                        strLocNum = "Select prtnum,qtyohn,qtyavl,begqty from invqty where PrtNum = " + intPrtNum.ToString() + " And LocNum = " + ToLoc.ToString();
                        Row = new string[5];

                        RowData InvqtyRow = MiddleMan.ReadData(transaction, strLocNum);
                        List<string> lstInvqtyRows = InvqtyRow.GetFieldData();

                        if (lstInvqtyRows.Count > 0)
                        {
                            Row = MBString.ConvertToStringArray(lstInvqtyRows[0]);

                            string oldOhn = (MBString.Str_Num_Val(Row[2]) + curQty).ToString();

                            string oldAvl = (MBString.Str_Num_Val(Row[3]) + curQty).ToString();
                            string oldBeg = string.Empty;

                            if (PrdSet == 0)
                            {
                                oldBeg = (MBString.Str_Num_Val(Row[4]) + curQty).ToString();
                            }
                            else
                            {
                                oldBeg = MBString.Str_Num_Val(Row[4]).ToString();
                            }
                            List<RecordDataInfo> listInvqtyField = new List<RecordDataInfo>();

                            listInvqtyField.Add(new RecordDataInfo("qtyohn", oldOhn));

                            listInvqtyField.Add(new RecordDataInfo("qtyavl", oldAvl));

                            listInvqtyField.Add(new RecordDataInfo("begqty", oldBeg));

                            listInvqtyField.Add(new RecordDataInfo("lststk", RcdDte));

                            Dictionary<string, string> searchDict = new Dictionary<string, string>();

                            searchDict.Add("prtnum", intPrtNum.ToString());

                            searchDict.Add("locnum", ToLoc.ToString());

                            MiddleMan.IsUpdatedField(transaction, "invqty", listInvqtyField, searchDict, false);

                        }
                        else
                        {
                            // A new destination row starts with on-hand and available equal to the
                            // moved quantity, and with begqty equal to it only when PrdSet is 0.
                            List<RecordDataInfo> listNewData = new List<RecordDataInfo>();

                            listNewData.Add(new RecordDataInfo("_idref", MiddleMan.GetField(transaction, "tkfprt", "_idnum", intPrtNum.ToString(), "recnum")));

                            listNewData.Add(new RecordDataInfo("prtnum", intPrtNum.ToString()));

                            listNewData.Add(new RecordDataInfo("locnum", ToLoc.ToString()));

                            listNewData.Add(new RecordDataInfo("qtyohn", curQty.ToString()));

                            listNewData.Add(new RecordDataInfo("qtyavl", curQty.ToString()));

                            listNewData.Add(new RecordDataInfo("lststk", RcdDte));
                            string curBeg = string.Empty;

                            if (PrdSet == 0)
                            {
                                curBeg = curQty.ToString();
                            }
                            else
                            {
                                curBeg = "0";
                            }

                            listNewData.Add(new RecordDataInfo("begqty", curBeg));

                            MiddleMan.AddNewChildRecord(transaction, "invqty", listNewData);


                        }

                        // A source of 0 means stock comes in from outside, so the part totals and
                        // layers follow. As on the issue side, a move between two real locations
                        // skips this block.
                        if (FriLoc == 0)

                        {
                            invCost = MiddleMan.GetField(transaction, "tkfprt", "Recnum,AvgCst,QtyOhn", intPrtNum.ToString(), "recnum");

                            if (invCost.Length > 0)

                            {
                                // oldCst receives QtyOhn here and is then copied into oldQty, so
                                // both hold the quantity, not a cost.
                                invCst = (double)MBString.Str_Num_Val(MBString.Str_Nxt_Str(2, ref invCost, "\t"));

                                oldCst = Convert.ToDouble(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref invCost, "\t")));

                                oldQty = oldCst;

                                invVal = invCst * oldQty;

                                newVal = prtcst * (double)curQty;

                                // A normal receipt blends its cost into the average. Example: 10
                                // on hand at 5.00 plus 4 received at 6.00 gives (50 + 24) / 14 =
                                // 5.2857. A void skips this, and so does a receipt that would
                                // leave the total at zero.
                                if (!blnVoid && ((double)curQty + oldCst) != 0)

                                {
                                    invCst = ((invVal + newVal) / ((double)curQty + oldCst));

                                    MiddleMan.IsUpdatedField(transaction, "tkfprt", "AvgCst", invCst.ToString(), intPrtNum.ToString(), "recnum", false);
                                }

                                // QtyOhn rises by the moved quantity in both modes; in the example
                                // above it goes from 10 to 14.
                                MiddleMan.IsUpdatedField(transaction, "tkfprt", "QtyOhn", ((decimal)oldQty + curQty).ToString(), intPrtNum.ToString(), "recnum", false);
                            }

                            // A normal receipt adds an invbal layer through Inv_Stock. A void
                            // gives back to the layers what curLgrRef took from them, through
                            // Inv_Void_Pull.
                            if (!blnVoid)
                            {
                                Inv_Stock(transaction, intInvMethod, intPrtNum, curQty, prtcst, intSrcNum, curLgrRef);
                            }
                            else
                            {
                                Inv_Void_Pull(transaction, intInvMethod, intPrtNum, curLgrRef);
                            }
                        }
                    }
                }
            }
            // Runs after all quantity work, with only the records that carry a serial; an empty
            // Igd2 makes Mov_Ser return without doing anything.
            Mov_Ser(transaction, Igd2);
        }

        /// <summary>
        /// Takes curQty of a part from its invbal layers that still have qtyrmn above 0, writing
        /// one invout row for each layer it touches. Method 1 does nothing. Method 2 takes from the
        /// newest layer, last in trndte then trntme order, backward; any other method takes the
        /// oldest first. If the layers hold less than curQty, the loop ends with curBal still above
        /// 0 and nothing more is written.
        /// </summary>
        public static void Inv_Pull(Transaction transaction, int intInvMethod, decimal curPrtNum, decimal curQty, int intSrcNum, decimal curLgrRef, Boolean blnVoid)

        {

            string Dta = String.Empty;

            string FldNms = String.Empty;

            int Ndx = 0;
            string[] Sel = new string[1];

            if (intInvMethod == 1)

            {

                return;

            }

            FldNms = "recnum,qtyrmn";

            // Sorted oldest first by date and then time; that order is what lets the two loops
            // below read it either forward or backward.
            Dta = "Select " + FldNms + " from invbal Where invbal.prtnum = " + curPrtNum.ToString() + " And invbal.qtyrmn > 0 Order by invbal.trndte,invbal.trntme";
            string[] Row = new string[3];

            RowData invbal = MiddleMan.ReadData(transaction, Dta);
            List<string> lstRows = invbal.GetFieldData();

            decimal curBal;

            // Stores each layer as recnum, tab, qtyrmn in Sel[1] onward, keeping the ascending
            // order; Sel[0] stays unused. Array.Resize grows the array by one slot for each row.
            foreach (string row in lstRows)
            {
                Row = MBString.ConvertToStringArray(row);

                Ndx = Ndx + 1;

                Array.Resize(ref Sel, Ndx + 1);

                Sel[Ndx] = Row[1] + "\t" + Row[2];

            }


            // curBal is passed by ref to Inv_Pull_Dtl, which lowers it by what each layer gives;
            // the loops stop once it reaches 0.
            curBal = curQty;

            // Example with layer A (older, 5 left), layer B (newer, 10 left) and curQty 7. Method
            // 2 takes 7 from B and leaves it 3. Any other method takes 5 from A and then 2 from B,
            // leaving B at 8.
            if (intInvMethod == 2)

            {
                for (var I = Sel.GetUpperBound(0); I >= 1; I--)
                {
                    Inv_Pull_Dtl(transaction, curPrtNum, Sel[I], ref curBal, intSrcNum, curLgrRef, blnVoid);

                    if (curBal == 0)
                    {
                        return;
                    }
                }
            }
            else
            {
                for (var I = 1; I <= Sel.GetUpperBound(0); I++)
                {
                    Inv_Pull_Dtl(transaction, curPrtNum, Sel[I], ref curBal, intSrcNum, curLgrRef, blnVoid);

                    if (curBal == 0)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Takes as much of curQtyBalance as one layer allows. When the balance is larger, the
        /// layer is emptied and the balance reduced; otherwise the balance is used up and the layer
        /// keeps the rest. Example: balance 7 against a layer of 5 leaves balance 2 and qtyrmn 0,
        /// and balance 2 against a layer of 10 leaves balance 0 and qtyrmn 8. Equal values take the
        /// second branch and both end at 0.
        /// </summary>
        private static void Inv_Pull_Dtl(Transaction transaction, decimal curPrtNum, String strSort, ref decimal curQtyBalance, int intSrcNum, decimal curLgrRef, Boolean blnVoid)

        {

            String[] Fld = new String[8];

            string strRmnQty = string.Empty;

            decimal trnqty;
            trnqty = 0;

            string curRcdNum = MBString.Str_Nxt_Str(1, ref strSort, "\t");

            // curQty here is the layer's remaining quantity taken from strSort, not the amount
            // being pulled.
            decimal curQty = MBString.Str_Num_Val(strSort);

            if (curQtyBalance > curQty)

            {

                curQtyBalance = curQtyBalance - curQty;

                trnqty = curQty;

                strRmnQty = "0";
            }

            else

            {
                trnqty = curQtyBalance;

                strRmnQty = (curQty - trnqty).ToString();
                curQtyBalance = 0;
            }

            // The layer's new qtyrmn is written before the invout row is added. Both use the same
            // recnum, which is how invout rows point back to their layer for Inv_Void_Pull and for
            // the audit.
            MiddleMan.IsUpdatedField(transaction, "invbal", "qtyrmn", strRmnQty, curRcdNum, "recnum", false);

            var trntyp = String.Empty;

            // trntyp is 1 for normal consumption and 2 for consumption done while voiding.
            if (!blnVoid)

            {
                trntyp = "1";
            }

            else

            {
                trntyp = "2";
            }

            List<RecordDataInfo> listInvOutData = new List<RecordDataInfo>();

            // _idref comes from the layer's invbal _idnum, so each invout row is a child of the
            // layer it drew from, and lgrref ties it to the transaction that caused the pull.
            listInvOutData.Add(new RecordDataInfo("_idref", MiddleMan.GetField(transaction, "invbal", "_idnum", curRcdNum, "recnum")));

            listInvOutData.Add(new RecordDataInfo("recnum", curRcdNum));

            listInvOutData.Add(new RecordDataInfo("prtnum", curPrtNum.ToString()));

            listInvOutData.Add(new RecordDataInfo("trnqty", trnqty.ToString()));

            // The invout trndte is the current date from MBDate.CurDte, not the document date.
            listInvOutData.Add(new RecordDataInfo("trndte", MBDate.CurDte()));

            listInvOutData.Add(new RecordDataInfo("trntyp", trntyp));

            listInvOutData.Add(new RecordDataInfo("srcnum", intSrcNum.ToString()));

            listInvOutData.Add(new RecordDataInfo("lgrref", curLgrRef.ToString()));

            MiddleMan.AddNewChildRecord(transaction, "invout", listInvOutData);
        }

        /// <summary>
        /// Undoes the invbal layers that curLgrRef created for a part. If none of their quantity
        /// has been used, the rows are deleted. Otherwise each layer's remaining quantity is pulled
        /// out of it as a void, and the quantity already used from them is pulled from the part's
        /// other layers through Inv_Pull, so the total removed still equals what the layers first
        /// held. Method 1 does nothing.
        /// </summary>
        public static void Inv_Void_Stock(Transaction transaction, int intInvMethod, decimal curPrtNum, int intSrcNum, decimal curLgrRef)

        {

            String[] chgFld =  new String[2];

            decimal curBal;
            curBal = 0;

            int iNdx = 0;

            Decimal[] prvQty = null;

            Decimal[] prvRmn = null;

            Decimal[] prvTrn = null;

            decimal sumRmn;
            sumRmn = 0;

            decimal sumTrn;
            sumTrn = 0;

            if (intInvMethod == 1)

            {
                return;
            }

            string SelFlds = "recnum,qtyrmn,trnqty";

            // Selects this part's layers stocked under curLgrRef. The same select is reused as the
            // delete criteria below.
            string strSelect = "Select " + SelFlds + " from invbal Where invbal.prtnum = " + curPrtNum.ToString() + " and invbal.lgrref = " + curLgrRef.ToString();
            String[] invRow = new String[4];

            RowData data = MiddleMan.ReadData(transaction, strSelect);
            List<string> lstRows = data.GetFieldData();

            foreach (string curRow in lstRows)
            {
                invRow = MBString.ConvertToStringArray(curRow);

                iNdx = iNdx + 1;

                // prvQty holds recnum despite its name, prvRmn holds qtyrmn and prvTrn holds
                // trnqty, all from index 1. Array.Resize on the null arrays creates them on the
                // first row.
                Array.Resize(ref prvQty, iNdx + 1);

                Array.Resize(ref prvRmn, iNdx + 1);

                Array.Resize(ref prvTrn, iNdx + 1);

                prvQty[iNdx] = Convert.ToDecimal(MBString.Str_Num_Val(invRow[1]));

                prvRmn[iNdx] = Convert.ToDecimal(MBString.Str_Num_Val(invRow[2]));

                prvTrn[iNdx] = Convert.ToDecimal(MBString.Str_Num_Val(invRow[3]));

                sumRmn = sumRmn + prvRmn[iNdx];

                sumTrn = sumTrn + prvTrn[iNdx];

            }

            // Equal sums mean nothing was used, and the layers are deleted outright. This is also
            // true when there are no rows, since both sums are 0 and the delete matches nothing.
            // Example: one layer of 10 with 10 left is simply deleted.
            if (sumRmn == sumTrn)
            {
                MiddleMan.DeleteRecords(transaction, strSelect);
                return;
            }

            // Example: one layer of 10 with 4 left. The loop pulls 4 from it, leaving 0, with
            // trntyp 2. Inv_Pull then takes 10 - 4 = 6 more from the part's other layers that
            // still have stock, in the method's order.
            for (var I = 1; I <= iNdx; I++)
            {
                if (prvRmn[I] > 0)
                {
                    chgFld[1] = prvQty[I].ToString() + "\t" + prvRmn[I].ToString();

                    curBal = prvRmn[I];

                    // curBal equals the layer's remaining quantity, so Inv_Pull_Dtl always empties
                    // the layer and writes an invout row for it.
                    Inv_Pull_Dtl(transaction, curPrtNum, chgFld[1], ref curBal, intSrcNum, curLgrRef, true);
                }
            }

            Inv_Pull(transaction, intInvMethod, curPrtNum, sumTrn - sumRmn, intSrcNum, curLgrRef, true);
        }

        /// <summary>
        /// Adds one invbal layer for curQty at unit price dblPrc, with trnqty and qtyrmn both set
        /// to curQty so that the layer starts untouched. srcnum and lgrref record where it came
        /// from, which Inv_Void_Stock uses to find it again. Method 1 does nothing.
        /// </summary>
        public static void Inv_Stock(Transaction transaction, int intInvMethod, decimal curPrtNum, decimal curQty, double dblPrc, int intSrcNum, decimal curLgrRef)

        {

            string[] Fld = new string[10];

            if (intInvMethod == 1)

            {

                return;

            }

            // The hour, minute and second are joined, each padded to two digits. Example: 9:05:07
            // gives "090507". Inv_Pull orders layers by trndte and then trntme.
            string TrnTme = DateTime.Now.ToString("HHmmss");

            List<RecordDataInfo> listInvBal = new List<RecordDataInfo>();

            listInvBal.Add(new RecordDataInfo("prtnum", curPrtNum.ToString()));

            listInvBal.Add(new RecordDataInfo("trnqty", curQty.ToString()));

            listInvBal.Add(new RecordDataInfo("qtyrmn", curQty.ToString()));

            listInvBal.Add(new RecordDataInfo("trndte", MBDate.CurDte()));

            listInvBal.Add(new RecordDataInfo("trntme", TrnTme));

            // prtprc is the unit cost that the audit multiplies by qtyrmn when it values stock
            // under layer methods.
            listInvBal.Add(new RecordDataInfo("prtprc", dblPrc.ToString()));

            listInvBal.Add(new RecordDataInfo("srcnum", intSrcNum.ToString()));

            listInvBal.Add(new RecordDataInfo("lgrref", curLgrRef.ToString()));

            string invRef = String.Empty;

            MiddleMan.AddNewParentRecord(transaction, "invbal", listInvBal, out invRef);
        }

        /// <summary>
        /// Undoes the pulls made under curLgrRef for a part. Each invout row's trnqty is added back
        /// to the qtyrmn of the invbal row it names through invout.recnum, and the invout rows are
        /// then deleted. Example: a layer with qtyrmn 2 and an invout row of 3 ends at 5. Method 1
        /// does nothing.
        /// </summary>
        public static void Inv_Void_Pull(Transaction transaction, int intInvMethod, decimal curPrtNum, decimal curLgrRef)

        {

            decimal curAmt;
            curAmt = 0;

            if (intInvMethod == 1)

            {
                return;
            }

            string SelFlds = "recnum,trnqty";

            string strSelect = "Select " + SelFlds + " from invout Where invout.prtnum = " + curPrtNum.ToString() + " and invout.lgrref = " + curLgrRef.ToString();
            string[] invRow = new string[3];

            RowData data = MiddleMan.ReadData(transaction, strSelect);
            List<string> lstRows = data.GetFieldData();

            foreach (string curRow in lstRows)
            {
                invRow = MBString.ConvertToStringArray(curRow);

                // Reads the layer's current qtyrmn just before adding to it, so two invout rows
                // against the same layer both count. Example: qtyrmn 2 with rows of 3 and 1 goes
                // to 5 and then 6.
                curAmt = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "invbal", "qtyrmn", MBString.Str_Num_Val(invRow[1]).ToString(), "recnum"));

                curAmt = curAmt + MBString.Str_Num_Val(invRow[2]);

                MiddleMan.IsUpdatedField(transaction, "invbal", "qtyrmn", curAmt.ToString(), MBString.Str_Num_Val(invRow[1]).ToString(), "recnum", false);
            }

            // Uses the same select as the read and runs only after every layer has been restored,
            // so the rows are read before they are removed.
            MiddleMan.DeleteRecords(transaction, strSelect);
        }

        /// <summary>
        /// Changes only qtyavl at each record's location: Opr 1 subtracts the record's quantity and
        /// Opr 2 adds it back. The fields used are part (1), location (2) and quantity (5), and
        /// records with location 0 or below are skipped. With no invqty row, Opr 1 creates one
        /// holding qtyohn 0, begqty 0 and the negated quantity as qtyavl, while Opr 2 does nothing.
        /// </summary>
        public static void Hld_Stk(Transaction transaction, Int32 Opr, String Igd)

        {

            decimal curAmt;
            curAmt = 0;

            int blnRnd = 0;

            decimal curBal;
            curBal = 0;

            string strBal = String.Empty;

            string strLocNum = String.Empty;

            decimal nwkQty;
            nwkQty = 0;

            decimal curLocNum;
            curLocNum = 0;

            decimal curPrtNum;
            curPrtNum = 0;

            decimal curQty;
            curQty = 0;

            string[] Row = new string[12];

            while (MBString.Str_Not_Ins(0, Igd, GrdStp))

            {
                string[] curStr = new string[7];

                ParseStringIntoArray(ref Igd, curStr);

                curPrtNum = MBString.Str_Num_Val(curStr[1]);

                curLocNum = MBString.Str_Num_Val(curStr[2]);

                curQty = MBString.Str_Num_Val(curStr[5]);

                if (curLocNum > 0)

                {

                    // blnRnd is reset for each record and set to -1 only when an existing row is
                    // updated under Opr 1, so the insert below runs only when the location had no
                    // row.
                    blnRnd = 0;

                    strLocNum = "qtyavl";

                    strBal = "Select " + strLocNum + " From invqty where prtnum = " + curPrtNum.ToString() + " And locnum = " + curLocNum.ToString();
                    string[] invRow = new string[2];

                    RowData data = MiddleMan.ReadData(transaction, strBal);
                    List<string> lstRows = data.GetFieldData();

                    if (lstRows.Count > 0)
                    {
                        Dictionary<string, string> searchDict = new Dictionary<string, string>();

                        searchDict.Add("prtnum", curPrtNum.ToString());

                        searchDict.Add("locnum", curLocNum.ToString());

                        invRow = MBString.ConvertToStringArray(lstRows[0]);

                        curAmt = MBString.Str_Num_Val(invRow[1]);

                        // Example: qtyavl 8 and a quantity of 3 give 5 under Opr 1 and 11 under
                        // Opr 2. Only the values 1 and 2 have cases.
                        switch (Opr)

                        {

                            case 1:

                                blnRnd = -1;

                                nwkQty = MBString.Str_Num_Val(invRow[1]) - curQty;
                                break;


                            case 2:

                                nwkQty = MBString.Str_Num_Val(invRow[1]) + curQty;
                                break;

                        }

                        List<RecordDataInfo> dataInvqty = new List<RecordDataInfo>();

                        // Writes the trimmed new value. Only qtyavl is changed; qtyohn and begqty
                        // stay as they are.
                        dataInvqty.Add(new RecordDataInfo("qtyavl", nwkQty.ToString().Trim()));

                        MiddleMan.IsUpdatedField(transaction, "invqty", dataInvqty, searchDict, false);
                    }

                    if ((Opr == 1) && blnRnd == 0)

                    {

                        List<RecordDataInfo> dataInvqty = new List<RecordDataInfo>();

                        dataInvqty.Add(new RecordDataInfo("_idref", MiddleMan.GetField(transaction, "tkfprt", "_idnum", curPrtNum.ToString(), "recnum")));

                        dataInvqty.Add(new RecordDataInfo("prtnum", curPrtNum.ToString()));

                        dataInvqty.Add(new RecordDataInfo("locnum", curLocNum.ToString()));

                        dataInvqty.Add(new RecordDataInfo("qtyohn", "0"));

                        dataInvqty.Add(new RecordDataInfo("qtyavl", (-curQty).ToString()));

                        dataInvqty.Add(new RecordDataInfo("begqty", "0"));

                        MiddleMan.AddNewChildRecord(transaction, "invqty", dataInvqty);

                    }

                }

            }

        }

        /// <summary>
        /// Rebuilds a grid from the invtln rows under recnum and passes it to Hld_Stk with Opr 2,
        /// which adds each line's quantity back to qtyavl at its location.
        /// </summary>
        public static void Rev_Hld(Transaction transaction, decimal recnum)

        {

            string curStr = String.Empty;

            double curCst = 0;

            decimal curSer;
            curSer = 0;

            decimal FriLoc;
            FriLoc = 0;

            decimal ToLoc;
            ToLoc = 0;

            decimal curQty;
            curQty = 0;

            string sernum = String.Empty;

            string Dta = String.Empty;

            string FldNms = String.Empty;

            FldNms = "prtnum,invloc,dstloc,serial,invqty,invcst";

            Dta = "Select " + FldNms + " From invtln where recnum = " + recnum.ToString();
            string[] Row = new string[7];

            RowData data = MiddleMan.ReadData(transaction, Dta);
            List<string> lstRows = data.GetFieldData();

            foreach (string curRow in lstRows)
            {
                // The local names do not match the columns they receive: FriLoc gets prtnum, ToLoc
                // gets invloc, curSer gets dstloc, sernum gets serial, curQty gets invqty and
                // curCst gets invcst. The record is built in that same order, so Hld_Stk reads
                // prtnum as the part, invloc as the location and invqty as the quantity.
                Row = MBString.ConvertToStringArray(curRow);

                FriLoc = MBString.Str_Num_Val(Row[1]);

                ToLoc = MBString.Str_Num_Val(Row[2]);

                curSer = MBString.Str_Num_Val(Row[3]);

                sernum = Row[4].Trim();

                curQty = MBString.Str_Num_Val(Row[5]);

                curCst = (double)MBString.Str_Num_Val(Row[6]);

                curStr = curStr + FriLoc.ToString() + "\t" + ToLoc.ToString() + "\t" + curSer.ToString() + "\t" + sernum + "\t" + curQty.ToString() + "\t" + curCst.ToString() + "\r";
            }

            Hld_Stk(transaction, 2, curStr);
        }

        /// <summary>
        /// For method 1 only, stores one hiscst row for each stock part (stkitm 1) with a nonzero
        /// avgcst, holding the part, fiscalYear, its avgcst and the current date. Any other method
        /// writes nothing.
        /// </summary>
        public static void SaveYearEndAverageCosts(Transaction transaction, int fiscalYear)
        {

            if (GL.Lgr_Inv_Method(transaction) == 1)

            {
                String[] Fld = new String[4];

                string SelFlds = "recnum,avgcst,_idnum";

                string strSelect = "Select " + SelFlds + " From tkfprt where stkitm = 1";

                RowData tempData = MiddleMan.ReadData(transaction, strSelect);
                List<string> lstTempRows = tempData.GetFieldData();

                foreach (string curRow in lstTempRows)
                {
                    Fld = MBString.ConvertToStringArray(curRow);

                    // Fld[1] to Fld[3] are recnum, avgcst and _idnum. A zero avgcst is skipped, so
                    // no hiscst row is stored with a zero cost.
                    if (MBString.Str_Num_Val(Fld[2]) != 0)

                    {
                        List<RecordDataInfo> dataHisCst = new List<RecordDataInfo>();

                        dataHisCst.Add(new RecordDataInfo("_idref", Fld[3]));

                        string[] sP = new string[5];

                        dataHisCst.Add(new RecordDataInfo("recnum", Fld[1]));

                        dataHisCst.Add(new RecordDataInfo("fsclyr", fiscalYear.ToString()));

                        dataHisCst.Add(new RecordDataInfo("avgcst", Fld[2]));

                        dataHisCst.Add(new RecordDataInfo("valdte", MBDate.CurDte()));

                        // Setting _idref to the part's _idnum ties each hiscst row to its tkfprt
                        // row as a child.
                        MiddleMan.AddNewChildRecord(transaction, "hiscst", dataHisCst);
                    }

                }

            }

        }

        /// <summary>
        /// Audits inventory against the ledger account and against itself, showing progress in the
        /// given controls, and returns the number of problems found. It returns -1 when the user
        /// halts it, when the ledger account does not balance, or when the log file cannot be
        /// opened. Problems go to a temporary file whose path is given in errorLog. When no problem
        /// is found and the ledger balance differs from the computed stock value by more than
        /// 0.004, the user is offered an adjusting entry.
        /// </summary>
        public static int Inv_Audit(Connection connection, int inventoryMethod, string offsetAccount, ProgressBar ProgressBar1, Label Label1, Label Label2, bool skipOptionalBalancingEntry, out string errorLog, bool isDoingRepair, bool isArchive)
        {

            string[] Fld = new string[11];

            string FldNms = String.Empty;

            string Dta = String.Empty;

            string strSelect = String.Empty;

            int cnt = 0;

            int join = 0;

            string Btarra = String.Empty;

            decimal PrtQty;
            PrtQty = 0;

            decimal qtyavl;
            qtyavl = 0;

            string[] PrtRow = null;

            string[] InvRow = null;

            decimal sumOhnPrt;
            sumOhnPrt = 0;

            int errCnt = 0;

            string tmpStr = String.Empty;

            decimal sumLgA;
            sumLgA = 0;

            decimal sumLgQ;
            sumLgQ = 0;

            int invalidPart = 0;

            decimal sumIst;
            sumIst = 0;

            decimal sumObl;
            sumObl = 0;

            string strLgIst = String.Empty;

            decimal curLgA;
            curLgA = 0;

            decimal curLgQ;
            curLgQ = 0;

            // errorLog stays empty until the log file opens, so the early -1 returns hand back an
            // empty path.
            errorLog = Btarra;

            Cursor.Current = Cursors.Default;

            Label2.Visible = true;

            Label2.Enabled = true;

            Label1.Text = "Auditing inventory ledger account...";

            Label1.Refresh();

            Label2.Text = "";

            Label2.Refresh();

            // Cleared before the loops, which check it after each Application.DoEvents; DoEvents
            // lets pending window messages run while the audit is working.
            LedgerProps.StopAudit = false;
            // Reads strbal and endbal of the ledger account LedgerProps.LgrDed[3]. curLgA starts
            // at strbal, and curLgQ keeps endbal both for the balance check and for the final
            // value comparison.
            strLgIst = MiddleMan.GetField(connection, "lgract", "strbal,endbal", LedgerProps.LgrDed[3].ToString(), "recnum");

            curLgA = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strLgIst, "\t"));

            curLgQ = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strLgIst, "\t"));

            FldNms = "lgtnln.dbtamt,lgtnln.crdamt";

            // Debit and credit amounts of every line posted to that account, taken from
            // transactions with status 1 or 2.
            Dta = "Select " + FldNms + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract =  " + LedgerProps.LgrDed[3].ToString() + " And (lgrtrn.status = 1 or lgrtrn.status = 2)";

            InvRow = new string[3];

            RowData data = MiddleMan_Extensions.ReadData(connection, Dta);
            List<string> lstRows = data.GetFieldData();
            cnt = lstRows.Count;

            int fileNum;

            // With no such lines the balance check is skipped, even if strbal and endbal differ.
            if (cnt > 0)
            {
                foreach (string row in lstRows)
                {
                    InvRow = MBString.ConvertToStringArray(row);

                    Application.DoEvents();

                    if (LedgerProps.StopAudit)

                    {

                        Cursor.Current = Cursors.Default;

                        ProgressBar1.Value = 0;

                        ProgressBar1.Refresh();

                        Label1.Text = "PROCESS HALTED BY USER!";

                        Label1.Refresh();

                        Label2.Text = "";

                        Label2.Refresh();

                        System.Media.SystemSounds.Beep.Play();

                        return -1;
                    }

                    join++;

                    // Integer percent. Example: row 1 of 3 shows 33 and row 3 of 3 shows 100.
                    ProgressBar1.Value = 100 * join / cnt;

                    ProgressBar1.Refresh();

                    // Each line adds debit minus credit. Example: strbal 1000 with a 200 debit and
                    // a 50 credit gives 1150, which must equal endbal for the audit to continue.
                    curLgA = curLgA + MBString.Str_Num_Val(InvRow[1]) - MBString.Str_Num_Val(InvRow[2]);

                }

                if (curLgA != curLgQ)

                {

                    // Stops before any part is audited and before the log file exists, so errorLog
                    // is still empty for this -1.
                    MBMessageBox.mbMsgBox("Inventory ledger account does not audit.\n\nSolution: Use the Recalculate Balances option in menu 1-6, Period and Fiscal Year Management (exclusive access required).");

                    Cursor.Current = Cursors.Default;

                    return -1;

                }

            }

            ProgressBar1.Value = 0;

            // A new, uniquely named file in the temp folder with the extension .audinv; it is
            // deleted at the end if no problem was found.
            Btarra = MBFile.CreateUniqueFileNameInTempfile(".audinv");

            if (!MBFile.OpenWriter(Btarra, out fileNum))

            {

                Cursor.Current = Cursors.Default;

                return -1;
            }

            errorLog = Btarra;

            if (isDoingRepair)
            {
                Label1.Text = "Repairing and auditing inventory items...";
            }

            else
            {
                Label1.Text = "Auditing inventory items...";
            }

            Label1.Refresh();

            Label2.Text = "";

            Label2.Refresh();

            FldNms = "recnum,qtyohn,prtnme,serinv,avgcst";

            // Only stock items are audited. The fields are recnum (1), qtyohn (2), prtnme (3),
            // serinv (4) and avgcst (5).
            Dta = "Select " + FldNms + " from tkfprt where stkitm = 1";
            PrtRow = new String[6];

            data = null;
            lstRows.Clear();
            data = MiddleMan_Extensions.ReadData(connection, Dta);
            lstRows = data.GetFieldData();

            join = 0;
            cnt = lstRows.Count;

            if (cnt > 0)
            {
                foreach (string row in lstRows)
                {
                    PrtRow = MBString.ConvertToStringArray(row);

                    Application.DoEvents();

                    if (LedgerProps.StopAudit)
                    {
                        Cursor.Current = Cursors.Default;
                        ProgressBar1.Value = 0;
                        ProgressBar1.Refresh();
                        Label1.Text = "PROCESS HALTED BY USER!";
                        Label1.Refresh();
                        Label2.Text = "";
                        Label2.Refresh();
                        System.Media.SystemSounds.Beep.Play();
                        // A halt during the parts loop passes the writer and path to KillWriter
                        // before returning -1, rather than keeping a partly written log.
                        MBFile.KillWriter(fileNum, Btarra);
                        return -1;
                    }

                    join++;

                    ProgressBar1.Value = 100 * join / cnt;

                    Label2.Text = "Part# " + PrtRow[1];

                    ProgressBar1.Refresh();

                    // Computes per-location quantities from begqty plus posted history. With
                    // isDoingRepair it also writes them, which is why tkfprt qtyohn is read again
                    // on the next line rather than taken from PrtRow[2].
                    Dictionary<int, decimal> qtyOhn = CalculatePartQuantities(connection, MBString.Str_Num_Val(PrtRow[1]), isDoingRepair);

                    PrtQty = MBString.Str_Num_Val(MiddleMan.GetField(connection, "tkfprt", "qtyohn", PrtRow[1], "recnum"));

                    // Negative part quantities are reported, except when isArchive is set.
                    if (PrtQty < 0 && !isArchive)

                    {

                        errCnt = errCnt + 1;

                        // The part number and name are cut to 50 characters and padded to 50 so
                        // that the report columns line up; most report lines below start with the
                        // same prefix.
                        Fld[1] = MBString.Str_Pad_Wrd((PrtRow[1] + " - " + PrtRow[3]).Substring(0, Math.Min((PrtRow[1] + " - " + PrtRow[3]).Length, 50)), 50, false);

                        Fld[2] = PrtQty.ToString("##,###,##0.0000").PadLeft(15);

                        MBFile.PrintLine(fileNum, Fld[1] + "  Negative Quantity:           " + Fld[2]);

                        MBFile.PrintLine(fileNum, " ");

                    }

                    // serinv 1 marks a serialized part: its quantity has to be a whole number and
                    // has to match the number of invser rows for the part.
                    if (MBString.Str_Num_Val(PrtRow[4]) == 1)

                    {



                        // The cast drops the fraction: 2.5 becomes 2, which differs from 2.5, so
                        // the part is reported, while 3.0 passes.
                        invalidPart = (int)PrtQty;
                        if (PrtQty != invalidPart)

                        {

                            errCnt = errCnt + 1;

                            Fld[1] = MBString.Str_Pad_Wrd((PrtRow[1] + " - " + PrtRow[3]).Substring(0, Math.Min((PrtRow[1] + " - " + PrtRow[3]).Length, 50)), 50, false);

                            MBFile.PrintLine(fileNum, Fld[1] + "  Fractional Quantity for Serialized Part");

                            MBFile.PrintLine(fileNum, " ");

                        }


                        Dta = "Select recnum from invser Where recnum = " + MBString.Str_Num_Val(PrtRow[1]).ToString();

                        // invalidPart is reused as the count of invser rows whose recnum is this
                        // part. Example: qtyohn 3 with 2 serial rows is reported with both
                        // numbers.
                        invalidPart = MiddleMan.Dbs_Qry_Cnt(connection, Dta);

                        if (invalidPart != PrtQty)

                        {

                            errCnt = errCnt + 1;

                            Fld[1] = MBString.Str_Pad_Wrd((PrtRow[1] + " - " + PrtRow[3]).Substring(0, Math.Min((PrtRow[1] + " - " + PrtRow[3]).Length, 50)), 50, false);

                            Fld[2] = PrtQty.ToString("##,###,##0.0000").PadLeft(15);

                            Fld[3] = invalidPart.ToString("##,###,##0.0000").PadLeft(15);

                            MBFile.PrintLine(fileNum, Fld[1] + "  Serialized Part Quantity:    " + Fld[2]);

                            MBFile.PrintLine(fileNum, "                                                    Serial Numbers:              " + Fld[3]);

                            MBFile.PrintLine(fileNum, " ");

                        }

                    }

                    // Every location in invloc starts at 0, and invqty rows then overwrite their
                    // location's value. The indexer also adds any location that is in invqty but
                    // not in invloc.
                    Dictionary<int, decimal> invLocQt = new Dictionary<int, decimal>();

                    string[] sP = new string[2];

                    FldNms = "recnum";

                    Dta = "Select " + FldNms + " from invloc";

                    RowData invloc = MiddleMan_Extensions.ReadData(connection, Dta);
                    List<string> lstLocTemp = invloc.GetFieldData();

                    foreach (string locTemp in lstLocTemp)
                    {
                        sP = MBString.ConvertToStringArray(locTemp);

                        invalidPart = (int)MBString.Str_Num_Val(sP[1]);

                        if (!invLocQt.ContainsKey(invalidPart))
                        {
                            invLocQt.Add(invalidPart, 0);
                        }

                    }

                    sumOhnPrt = 0;

                    FldNms = "locnum,qtyohn";

                    Dta = "Select " + FldNms + " from invqty where prtnum = " + MBString.Str_Num_Val(PrtRow[1]).ToString();
                    sP = new String[3];
                    RowData invqty = MiddleMan_Extensions.ReadData(connection, Dta);
                    List<string> lstRow = invqty.GetFieldData();

                    foreach (string invqtyRow in lstRow)
                    {
                        sP = MBString.ConvertToStringArray(invqtyRow);

                        invalidPart = (int)MBString.Str_Num_Val(sP[1]);

                        decimal locQty = MBString.Str_Num_Val(sP[2]);

                        invLocQt[invalidPart] = locQty;

                        // sumOhnPrt is the total of qtyohn over all of the part's invqty rows,
                        // compared below with the part-level quantity.
                        sumOhnPrt = sumOhnPrt + locQty;

                    }



                    foreach (KeyValuePair<int, decimal> prtQt in invLocQt)
                    {

                        int locNum = prtQt.Key;

                        decimal qty = prtQt.Value;
                        qtyavl = 0;

                        // qtyOhn has keys only for locations with an invqty row, so any other
                        // location is measured against 0 and, holding 0 itself, passes.
                        if (qtyOhn.ContainsKey(locNum))
                        {
                            qtyavl = qtyOhn[locNum];
                        }

                        // Example: invqty holds 7 at location 2 while begqty plus history gives 6.
                        // Both numbers are written, the stored one as Quantity and the computed
                        // one as Audit.
                        if (qtyavl != qty)

                        {

                            errCnt = errCnt + 1;

                            Fld[1] = MBString.Str_Pad_Wrd((PrtRow[1] + " - " + PrtRow[3]).Substring(0, Math.Min((PrtRow[1] + " - " + PrtRow[3]).Length, 50)), 50, false);

                            Fld[2] = MBString.Str_Pad_Wrd(locNum.ToString(), 3);

                            Fld[3] = prtQt.Value.ToString("##,###,##0.0000").PadLeft(15);

                            Fld[4] = qtyavl.ToString("##,###,##0.0000").PadLeft(15);

                            MBFile.PrintLine(fileNum, Fld[1] + "  Location " + Fld[2] + "       Quantity: " + Fld[3]);

                            MBFile.PrintLine(fileNum, "                                                                       Audit:    " + Fld[4]);

                            MBFile.PrintLine(fileNum, " ");

                        }

                    }

                    // Layer methods: the part quantity must equal both the invqty location total
                    // and the total qtyrmn over the part's invbal layers.
                    if (inventoryMethod > 1)

                    {

                        // sumLgQ and sumLgA are reset for each part. sumIst is not, so it adds up
                        // the stock value of every part for the ledger comparison at the end.
                        sumLgQ = 0;

                        sumLgA = 0;

                        FldNms = "qtyrmn,trnqty,prtprc";

                        Dta = "Select " + FldNms + " from invbal where prtnum = " + MBString.Str_Num_Val(PrtRow[1]).ToString();
                        sP = new String[4];
                        RowData invbal = MiddleMan_Extensions.ReadData(connection, Dta);
                        List<string> invbalRows = invbal.GetFieldData();

                        foreach (string invRow in invbalRows)
                        {
                            sP = MBString.ConvertToStringArray(invRow);

                            // Each layer's value is qtyrmn times prtprc, rounded to two decimals
                            // by Rnd_Num. Example: 3 left at 2.341 adds 7.02.
                            sumIst = sumIst + MBNumber.Rnd_Num(MBString.Str_Num_Val(sP[1]) * MBString.Str_Num_Val(sP[3]), 2);

                            sumLgQ = sumLgQ + MBString.Str_Num_Val(sP[1]);

                            // trnqty minus qtyrmn is how much of the layer has been used. Example:
                            // 10 stocked with 4 left adds 6.
                            sumLgA = sumLgA + MBString.Str_Num_Val(sP[2]) - MBString.Str_Num_Val(sP[1]);

                        }

                        // Example: qtyohn 12, location total 12 and layer total 11 is reported
                        // with all three numbers.
                        if (PrtQty != sumOhnPrt || PrtQty != sumLgQ)
                        {

                            errCnt = errCnt + 1;

                            Fld[1] = MBString.Str_Pad_Wrd((PrtRow[1] + " - " + PrtRow[3]).Substring(0, Math.Min((PrtRow[1] + " - " + PrtRow[3]).Length, 50)), 50, false);

                            Fld[2] = PrtQty.ToString("##,###,##0.0000").PadLeft(15);

                            Fld[3] = sumOhnPrt.ToString("##,###,##0.0000").PadLeft(15);

                            Fld[4] = sumLgQ.ToString("##,###,##0.0000").PadLeft(15);

                            MBFile.PrintLine(fileNum, Fld[1] + "  Part Quantity:               " + Fld[2]);

                            MBFile.PrintLine(fileNum, "                                                    Locations Quantity:          " + Fld[3]);

                            MBFile.PrintLine(fileNum, "                                                    Purchase Quantity:           " + Fld[4]);

                            MBFile.PrintLine(fileNum, " ");

                        }

                    }

                    else

                    {

                        // Method 1: the part's value is qtyohn times avgcst, rounded to two
                        // decimals, and no layer check is made.
                        sumIst = sumIst + MBNumber.Rnd_Num(PrtQty * MBString.Str_Num_Val(PrtRow[5]), 2);


                        if (PrtQty != sumOhnPrt)
                        {

                            errCnt = errCnt + 1;

                            Fld[1] = MBString.Str_Pad_Wrd((PrtRow[1] + " - " + PrtRow[3]).Substring(0, Math.Min((PrtRow[1] + " - " + PrtRow[3]).Length, 50)), 50, false);

                            Fld[2] = PrtQty.ToString("##,###,##0.0000").PadLeft(15);

                            Fld[3] = sumOhnPrt.ToString("##,###,##0.0000").PadLeft(15);

                            MBFile.PrintLine(fileNum, Fld[1] + "  Part Quantity:              " + Fld[2]);

                            MBFile.PrintLine(fileNum, "                                                    Locations Quantity:         " + Fld[3]);

                            MBFile.PrintLine(fileNum, " ");

                        }

                    }

                    // Usage checks for layer methods. Each invout row's fiscal year is compared
                    // with that of the layer it drew from, and the total used according to invout
                    // must equal the total used according to the layers.
                    if (inventoryMethod > 1)

                    {

                        sumObl = 0;

                        FldNms = "invout.trnqty,invout.recnum,lgrtrn.actprd,lgrtrn.postyr,invout.lgrref";

                        Dta = "Select " + FldNms + " from invout,lgrtrn,invout inner join lgrtrn on invout.lgrref = lgrtrn.lgrrec where invout.prtnum = " + MBString.Str_Num_Val(PrtRow[1]).ToString();
                        sP = new String[6];
                        RowData invout = MiddleMan_Extensions.ReadData(connection, Dta);
                        List<string> invoutList = invout.GetFieldData();

                        foreach (string invRow in invoutList)
                        {
                            sP = MBString.ConvertToStringArray(invRow);

                            // sP holds trnqty, the layer's recnum, the using transaction's actprd
                            // and postyr, and its lgrref.
                            sumObl = sumObl + MBString.Str_Num_Val(sP[1]);

                            decimal invbalRecnum = MBString.Str_Num_Val(sP[2]);

                            int invPeriod = (int)MBString.Str_Num_Val(sP[3]);

                            int invPostYear = (int)MBString.Str_Num_Val(sP[4]);

                            decimal invLink = MBString.Str_Num_Val(sP[5]);

                            // Rows whose using transaction has postyr 0 or below are not checked
                            // for year order.
                            if (invPostYear > 0)
                            {
                                string balFlds = "lgrtrn.actprd,lgrtrn.postyr,invbal.lgrref";

                                string balSelect = "Select " + balFlds + " from invbal,lgrtrn,invbal inner join lgrtrn on invbal.lgrref = lgrtrn.lgrrec where invbal.recnum = " + invbalRecnum.ToString();
                                string[] balFld = new String[4];

                                RowData invbalProdYear = MiddleMan_Extensions.ReadData(connection, balSelect);
                                List<string> invbalList = invbalProdYear.GetFieldData();

                                foreach (string balRow in invbalList)
                                {
                                    balFld = MBString.ConvertToStringArray(balRow);

                                    int stockPeriod = (int)MBString.Str_Num_Val(balFld[1]);

                                    int iLgrFsclYr = (int)MBString.Str_Num_Val(balFld[2]);

                                    decimal curLink = MBString.Str_Num_Val(balFld[3]);

                                    // Reported when the stocking transaction has a period above 0
                                    // and the using one lies in an earlier fiscal year. Example:
                                    // stocked in fiscal year Y and used in Y - 1. Both link
                                    // numbers are printed so the two transactions can be found.
                                    if (stockPeriod > 0 && invPostYear < iLgrFsclYr)

                                    {
                                        errCnt = errCnt + 1;

                                        // This report line is the full number and name, not cut or
                                        // padded like the other part prefixes.
                                        Fld[1] = PrtRow[1] + " - " + PrtRow[3];

                                        MBFile.PrintLine(fileNum, Fld[1]);

                                        MBFile.PrintLine(fileNum, "            Inventory consumption is posted to a fiscal year predating the stocking transaction:");

                                        Fld[2] = stockPeriod.ToString("##").PadLeft(2);

                                        Fld[3] = invPeriod.ToString("##").PadLeft(2);

                                        Fld[4] = curLink.ToString("##########").PadLeft(10);

                                        Fld[5] = invLink.ToString("##########").PadLeft(10);

                                        MBFile.PrintLine(fileNum, "            Stocking  transaction posted to period " + Fld[2] + " of fiscal year " + iLgrFsclYr.ToString() + "       Link# " + Fld[4]);

                                        MBFile.PrintLine(fileNum, "            Consuming transaction posted to period " + Fld[3] + " of fiscal year " + invPostYear.ToString() + "       Link# " + Fld[5]);

                                        MBFile.PrintLine(fileNum, " ");

                                    }

                                }
                            }

                        }

                        // Example: a layer of 10 with 4 left counts 6 used. invout rows of 2 and 4
                        // total 6 and pass, while rows of 2 and 3 total 5 and are reported.
                        if (sumLgA != sumObl)

                        {

                            errCnt = errCnt + 1;

                            Fld[1] = MBString.Str_Pad_Wrd((PrtRow[1] + " - " + PrtRow[3]).Substring(0, Math.Min((PrtRow[1] + " - " + PrtRow[3]).Length, 50)), 50, false);

                            Fld[2] = sumLgA.ToString("##,###,##0.0000").PadLeft(15);

                            Fld[3] = sumObl.ToString("##,###,##0.0000").PadLeft(15);

                            MBFile.PrintLine(fileNum, Fld[1] + "  Purchased Quantity Used:     " + Fld[2]);

                            MBFile.PrintLine(fileNum, "                                                    Actual Quantity Used:        " + Fld[3]);

                            MBFile.PrintLine(fileNum, " ");

                        }
                    }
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

            Cursor.Current = Cursors.Default;

            isDoingRepair = false;

            // RemoveWriter closes the log in both outcomes. With errCnt 0 the file is then
            // deleted, though errorLog still holds its path.
            MBFile.RemoveWriter(fileNum);

            if (errCnt == 0)

            {
                MBFile.Fil_Kil_Fle(Btarra);
            }

            // Only a clean audit offers the adjustment. The 0.004 limit passes differences below a
            // cent: 0.003 goes unmentioned, while 0.01 brings up the prompt.
            if (errCnt == 0 && !skipOptionalBalancingEntry && Math.Abs(curLgQ - sumIst) > 0.004M)

            {

                int postingYear;
                int postingPeriod;

                // The current setting is LedgerProps.DefaultPeriod together with the current
                // fiscal year from PeriodHelper.
                int existingPostingPeriod = LedgerProps.DefaultPeriod;

                int existingPostingYear = PeriodHelper.GetCurrentFiscalYear(connection);

                // When today's date falls in a different period of an available fiscal year that
                // is not locked, the user gets Yes for that period, No for the current one, or
                // Cancel. Otherwise the prompt offers only Yes or No for the current period.
                bool canSetPostingPeriodFromDate = CanSetPostingPeriodAndYearFromDateForAdjustment(connection, existingPostingPeriod, existingPostingYear, out postingPeriod, out postingYear);

                string strMsg = GetAdjustmentMessage(curLgQ, sumIst, canSetPostingPeriodFromDate, existingPostingPeriod, existingPostingYear, postingPeriod, postingYear);

                if (canSetPostingPeriodFromDate)

                {

                    int useDatePeriod = 0;
                    int useDateYear = 0;
                    int btnResult = MBMessageBox.mbMsgBox(strMsg, CommandButtons.YesNoCancel);

                    bool userCancelled = false;
                    // Yes posts to the date-based period, No to the current default period, and
                    // any other result cancels without posting.
                    if (btnResult == DialogResults.Yes)

                    {
                        useDatePeriod = postingPeriod;
                        useDateYear = postingYear;
                    }

                    else if (btnResult == DialogResults.No)

                    {
                        useDatePeriod = existingPostingPeriod;
                        useDateYear = existingPostingYear;
                    }
                    else
                    {
                        userCancelled = true;
                    }

                    if (!userCancelled)
                    {
                        try
                        {
                            // The adjustment runs in its own transaction and is committed at once.
                            // An SQLException is logged and shown, and the returned errCnt stays
                            // 0.
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                Inv_SaveLedgerAdjustment(transaction, useDateYear, useDatePeriod, sumIst, curLgQ, offsetAccount);
                                transaction.Commit();
                            }
                        }
                        catch (SQLException sqlError)
                        {
                            Log.Exception(sqlError);
                            MBMessageBox.mbMsgBox("Unable to create journal entry: " + sqlError.Message);
                        }
                    }
                }


                else if (MBMessageBox.mbMsgBox(strMsg, CommandButtons.YesNo) == DialogResults.Yes)
                {
                    // Period 0 cannot take the entry, so the user is told to change the current
                    // period and run the audit again.
                    if (LedgerProps.DefaultPeriod > 0)
                    {
                        try
                        {
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                Inv_SaveLedgerAdjustment(transaction, existingPostingYear, LedgerProps.DefaultPeriod, sumIst, curLgQ, offsetAccount);

                                transaction.Commit();
                            }
                        }
                        catch (SQLException sqlError)
                        {
                            Log.Exception(sqlError);
                            MBMessageBox.mbMsgBox("Unable to create journal entry: " + sqlError.Message);
                        }
                    }

                    else
                    {
                        MBMessageBox.mbMsgBox("Unable to create journal entry: This transaction cannot be posted to period 0. You need to change the Current Period in menu 1-8 General Ledger Setup and re-run this audit.");
                    }
                }
            }

            return errCnt;

        }

        /// <summary>
        /// Same audit as the Connection overload, but every read and write goes through the given
        /// transaction. Repairs and the adjusting entry are not committed here, and no try or catch
        /// surrounds the adjustment, so an SQLException reaches the caller.
        /// </summary>
        public static int Inv_Audit(Transaction transaction, int inventoryMethod, string offsetAccount, ProgressBar ProgressBar1, Label Label1, Label Label2, bool skipOptionalBalancingEntry, out string errorLog, bool isDoingRepair, bool isArchive)
        {

            string[] Fld = new string[11];

            string FldNms = String.Empty;

            string Dta = String.Empty;

            string strSelect = String.Empty;

            int cnt = 0;

            int join = 0;

            string Btarra = String.Empty;

            decimal PrtQty;
            PrtQty = 0;

            decimal qtyavl;
            qtyavl = 0;

            string[] PrtRow = null;

            string[] InvRow = null;

            decimal sumOhnPrt;
            sumOhnPrt = 0;

            int errCnt = 0;

            string tmpStr = String.Empty;

            decimal sumLgA;
            sumLgA = 0;

            decimal sumLgQ;
            sumLgQ = 0;

            int invalidPart = 0;

            decimal sumIst;
            sumIst = 0;

            decimal sumObl;
            sumObl = 0;

            string strLgIst = String.Empty;

            decimal curLgA;
            curLgA = 0;

            decimal curLgQ;
            curLgQ = 0;

            errorLog = Btarra;

            Cursor.Current = Cursors.Default;

            Label2.Visible = true;

            Label2.Enabled = true;

            Label1.Text = "Auditing inventory ledger account...";

            Label1.Refresh();

            Label2.Text = "";

            Label2.Refresh();

            // Cleared here as in the other overload, so a stop request left from an earlier run
            // does not halt this one at once.
            LedgerProps.StopAudit = false;
            strLgIst = MiddleMan.GetField(transaction, "lgract", "strbal,endbal", LedgerProps.LgrDed[3].ToString(), "recnum");

            curLgA = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strLgIst, "\t"));

            curLgQ = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strLgIst, "\t"));

            FldNms = "lgtnln.dbtamt,lgtnln.crdamt";

            Dta = "Select " + FldNms + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract =  " + LedgerProps.LgrDed[3].ToString() + " And (lgrtrn.status = 1 or lgrtrn.status = 2)";

            InvRow = new string[3];
            RowData data = MiddleMan.ReadData(transaction, Dta);
            List<string> lstRows = data.GetFieldData();

            cnt = lstRows.Count;

            int fileNum;

            if (cnt > 0)
            {
                foreach (string row in lstRows)
                {
                    InvRow = MBString.ConvertToStringArray(row);

                    Application.DoEvents();

                    if (LedgerProps.StopAudit)

                    {

                        Cursor.Current = Cursors.Default;

                        ProgressBar1.Value = 0;

                        ProgressBar1.Refresh();

                        Label1.Text = "PROCESS HALTED BY USER!";

                        Label1.Refresh();

                        Label2.Text = "";

                        Label2.Refresh();

                        System.Media.SystemSounds.Beep.Play();

                        return -1;
                    }
                    join++;

                    ProgressBar1.Value = 100 * join / cnt;

                    ProgressBar1.Refresh();

                    // The same debit-minus-credit running balance, which has to end equal to
                    // endbal.
                    curLgA = curLgA + MBString.Str_Num_Val(InvRow[1]) - MBString.Str_Num_Val(InvRow[2]);

                }

                if (curLgA != curLgQ)

                {

                    MBMessageBox.mbMsgBox("Inventory ledger account does not audit.\n\nSolution: Use the Recalculate Balances option in menu 1-6, Period and Fiscal Year Management (exclusive access required).");

                    Cursor.Current = Cursors.Default;

                    return -1;

                }

            }

            ProgressBar1.Value = 0;

            Btarra = MBFile.CreateUniqueFileNameInTempfile(".audinv");

            if (!MBFile.OpenWriter(Btarra, out fileNum))

            {

                Cursor.Current = Cursors.Default;

                return -1;
            }

            errorLog = Btarra;

            if (isDoingRepair)
            {
                Label1.Text = "Repairing and auditing inventory items...";
            }

            else
            {
                Label1.Text = "Auditing inventory items...";
            }

            Label1.Refresh();

            Label2.Text = "";

            Label2.Refresh();

            FldNms = "recnum,qtyohn,prtnme,serinv,avgcst";

            Dta = "Select " + FldNms + " from tkfprt where stkitm = 1";
            PrtRow = new String[6];

            data = null;
            lstRows.Clear();
            data = MiddleMan.ReadData(transaction, Dta);
            lstRows = data.GetFieldData();

            join = 0;
            cnt = lstRows.Count;

            if (cnt > 0)
            {
                foreach (string row in lstRows)
                {
                    PrtRow = MBString.ConvertToStringArray(row);

                    Application.DoEvents();

                    if (LedgerProps.StopAudit)
                    {
                        Cursor.Current = Cursors.Default;
                        ProgressBar1.Value = 0;
                        ProgressBar1.Refresh();
                        Label1.Text = "PROCESS HALTED BY USER!";
                        Label1.Refresh();
                        Label2.Text = "";
                        Label2.Refresh();
                        System.Media.SystemSounds.Beep.Play();
                        MBFile.KillWriter(fileNum, Btarra);
                        return -1;
                    }

                    join++;

                    ProgressBar1.Value = 100 * join / cnt;

                    Label2.Text = "Part# " + PrtRow[1];

                    ProgressBar1.Refresh();

                    // Passes the caller's transaction, so any repair writes become part of it.
                    Dictionary<int, decimal> qtyOhn = CalculatePartQuantities(transaction, MBString.Str_Num_Val(PrtRow[1]), isDoingRepair);

                    PrtQty = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "tkfprt", "qtyohn", PrtRow[1], "recnum"));

                    if (PrtQty < 0 && !isArchive)

                    {

                        errCnt = errCnt + 1;

                        Fld[1] = MBString.Str_Pad_Wrd((PrtRow[1] + " - " + PrtRow[3]).Substring(0, Math.Min((PrtRow[1] + " - " + PrtRow[3]).Length, 50)), 50, false);

                        Fld[2] = PrtQty.ToString("##,###,##0.0000").PadLeft(15);

                        MBFile.PrintLine(fileNum, Fld[1] + "  Negative Quantity:           " + Fld[2]);

                        MBFile.PrintLine(fileNum, " ");

                    }

                    if (MBString.Str_Num_Val(PrtRow[4]) == 1)

                    {



                        invalidPart = (int)PrtQty;
                        if (PrtQty != invalidPart)

                        {

                            errCnt = errCnt + 1;

                            Fld[1] = MBString.Str_Pad_Wrd((PrtRow[1] + " - " + PrtRow[3]).Substring(0, Math.Min((PrtRow[1] + " - " + PrtRow[3]).Length, 50)), 50, false);

                            MBFile.PrintLine(fileNum, Fld[1] + "  Fractional Quantity for Serialized Part");

                            MBFile.PrintLine(fileNum, " ");

                        }


                        Dta = "Select recnum from invser Where recnum = " + MBString.Str_Num_Val(PrtRow[1]).ToString();

                        // Counts invser rows for the part inside the transaction; the extra false
                        // argument is handed on to Dbs_Qry_Cnt.
                        invalidPart = MiddleMan.Dbs_Qry_Cnt(transaction, Dta, false);

                        if (invalidPart != PrtQty)

                        {

                            errCnt = errCnt + 1;

                            Fld[1] = MBString.Str_Pad_Wrd((PrtRow[1] + " - " + PrtRow[3]).Substring(0, Math.Min((PrtRow[1] + " - " + PrtRow[3]).Length, 50)), 50, false);

                            Fld[2] = PrtQty.ToString("##,###,##0.0000").PadLeft(15);

                            Fld[3] = invalidPart.ToString("##,###,##0.0000").PadLeft(15);

                            MBFile.PrintLine(fileNum, Fld[1] + "  Serialized Part Quantity:    " + Fld[2]);

                            MBFile.PrintLine(fileNum, "                                                    Serial Numbers:              " + Fld[3]);

                            MBFile.PrintLine(fileNum, " ");

                        }

                    }

                    Dictionary<int, decimal> invLocQt = new Dictionary<int, decimal>();

                    string[] sP = new string[2];

                    FldNms = "recnum";

                    Dta = "Select " + FldNms + " from invloc";

                    RowData invloc = MiddleMan.ReadData(transaction, Dta);
                    List<string> lstLocTemp = invloc.GetFieldData();

                    foreach (string locTemp in lstLocTemp)
                    {
                        sP = MBString.ConvertToStringArray(locTemp);

                        invalidPart = (int)MBString.Str_Num_Val(sP[1]);

                        if (!invLocQt.ContainsKey(invalidPart))
                        {
                            invLocQt.Add(invalidPart, 0);
                        }

                    }

                    sumOhnPrt = 0;

                    FldNms = "locnum,qtyohn";
                    Dta = "Select " + FldNms + " from invqty where prtnum = " + MBString.Str_Num_Val(PrtRow[1]).ToString();
                    sP = new String[3];
                    RowData invqty = MiddleMan.ReadData(transaction, Dta);
                    List<string> lstRow = invqty.GetFieldData();
                    foreach (string invqtyRow in lstRow)
                    {
                        sP = MBString.ConvertToStringArray(invqtyRow);

                        invalidPart = (int)MBString.Str_Num_Val(sP[1]);

                        decimal locQty = MBString.Str_Num_Val(sP[2]);

                        invLocQt[invalidPart] = locQty;

                        sumOhnPrt = sumOhnPrt + locQty;

                    }



                    foreach (KeyValuePair<int, decimal> prtQt in invLocQt)
                    {

                        int locNum = prtQt.Key;

                        decimal qty = prtQt.Value;
                        qtyavl = 0;

                        if (qtyOhn.ContainsKey(locNum))
                        {
                            qtyavl = qtyOhn[locNum];
                        }



                        if (qtyavl != qty)

                        {

                            errCnt = errCnt + 1;

                            Fld[1] = MBString.Str_Pad_Wrd((PrtRow[1] + " - " + PrtRow[3]).Substring(0, Math.Min((PrtRow[1] + " - " + PrtRow[3]).Length, 50)), 50, false);

                            Fld[2] = MBString.Str_Pad_Wrd(locNum.ToString(), 3);


                            Fld[3] = prtQt.Value.ToString("##,###,##0.0000").PadLeft(15);

                            Fld[4] = qtyavl.ToString("##,###,##0.0000").PadLeft(15);

                            MBFile.PrintLine(fileNum, Fld[1] + "  Location " + Fld[2] + "       Quantity: " + Fld[3]);

                            MBFile.PrintLine(fileNum, "                                                                       Audit:    " + Fld[4]);

                            MBFile.PrintLine(fileNum, " ");

                        }

                    }

                    if (inventoryMethod > 1)

                    {

                        sumLgQ = 0;

                        sumLgA = 0;

                        FldNms = "qtyrmn,trnqty,prtprc";

                        Dta = "Select " + FldNms + " from invbal where prtnum = " + MBString.Str_Num_Val(PrtRow[1]).ToString();
                        sP = new String[4];
                        RowData invbal = MiddleMan.ReadData(transaction, Dta);
                        List<string> invbalRows = invbal.GetFieldData();

                        foreach (string invRow in invbalRows)
                        {
                            sP = MBString.ConvertToStringArray(invRow);

                            // Layer value rounded to cents and added to the total for all parts.
                            sumIst = sumIst + MBNumber.Rnd_Num(MBString.Str_Num_Val(sP[1]) * MBString.Str_Num_Val(sP[3]), 2);

                            sumLgQ = sumLgQ + MBString.Str_Num_Val(sP[1]);

                            sumLgA = sumLgA + MBString.Str_Num_Val(sP[2]) - MBString.Str_Num_Val(sP[1]);

                        }

                        if (PrtQty != sumOhnPrt || PrtQty != sumLgQ)
                        {

                            errCnt = errCnt + 1;

                            Fld[1] = MBString.Str_Pad_Wrd((PrtRow[1] + " - " + PrtRow[3]).Substring(0, Math.Min((PrtRow[1] + " - " + PrtRow[3]).Length, 50)), 50, false);

                            Fld[2] = PrtQty.ToString("##,###,##0.0000").PadLeft(15);

                            Fld[3] = sumOhnPrt.ToString("##,###,##0.0000").PadLeft(15);

                            Fld[4] = sumLgQ.ToString("##,###,##0.0000").PadLeft(15);

                            MBFile.PrintLine(fileNum, Fld[1] + "  Part Quantity:               " + Fld[2]);

                            MBFile.PrintLine(fileNum, "                                                    Locations Quantity:          " + Fld[3]);

                            MBFile.PrintLine(fileNum, "                                                    Purchase Quantity:           " + Fld[4]);

                            MBFile.PrintLine(fileNum, " ");

                        }

                    }

                    else

                    {

                        sumIst = sumIst + MBNumber.Rnd_Num(PrtQty * MBString.Str_Num_Val(PrtRow[5]), 2);


                        if (PrtQty != sumOhnPrt)
                        {

                            errCnt = errCnt + 1;

                            Fld[1] = MBString.Str_Pad_Wrd((PrtRow[1] + " - " + PrtRow[3]).Substring(0, Math.Min((PrtRow[1] + " - " + PrtRow[3]).Length, 50)), 50, false);

                            Fld[2] = PrtQty.ToString("##,###,##0.0000").PadLeft(15);

                            Fld[3] = sumOhnPrt.ToString("##,###,##0.0000").PadLeft(15);

                            MBFile.PrintLine(fileNum, Fld[1] + "  Part Quantity:              " + Fld[2]);

                            MBFile.PrintLine(fileNum, "                                                    Locations Quantity:         " + Fld[3]);

                            MBFile.PrintLine(fileNum, " ");

                        }

                    }

                    if (inventoryMethod > 1)

                    {

                        sumObl = 0;

                        FldNms = "invout.trnqty,invout.recnum,lgrtrn.actprd,lgrtrn.postyr,invout.lgrref";

                        Dta = "Select " + FldNms + " from invout,lgrtrn,invout inner join lgrtrn on invout.lgrref = lgrtrn.lgrrec where invout.prtnum = " + MBString.Str_Num_Val(PrtRow[1]).ToString();
                        sP = new String[6];
                        RowData invout = MiddleMan.ReadData(transaction, Dta);
                        List<string> invoutList = invout.GetFieldData();

                        foreach (string invRow in invoutList)
                        {
                            sP = MBString.ConvertToStringArray(invRow);

                            sumObl = sumObl + MBString.Str_Num_Val(sP[1]);

                            decimal invbalRecnum = MBString.Str_Num_Val(sP[2]);

                            int invPeriod = (int)MBString.Str_Num_Val(sP[3]);

                            int invPostYear = (int)MBString.Str_Num_Val(sP[4]);

                            decimal invLink = MBString.Str_Num_Val(sP[5]);

                            if (invPostYear > 0)
                            {
                                string balFlds = "lgrtrn.actprd,lgrtrn.postyr,invbal.lgrref";

                                string balSelect = "Select " + balFlds + " from invbal,lgrtrn,invbal inner join lgrtrn on invbal.lgrref = lgrtrn.lgrrec where invbal.recnum = " + invbalRecnum.ToString();
                                string[] balFld = new String[4];

                                RowData invbalProdYear = MiddleMan.ReadData(transaction, balSelect);
                                List<string> invbalList = invbalProdYear.GetFieldData();

                                foreach (string balRow in invbalList)
                                {
                                    balFld = MBString.ConvertToStringArray(balRow);

                                    int stockPeriod = (int)MBString.Str_Num_Val(balFld[1]);

                                    int iLgrFsclYr = (int)MBString.Str_Num_Val(balFld[2]);

                                    decimal curLink = MBString.Str_Num_Val(balFld[3]);

                                    if (stockPeriod > 0 && invPostYear < iLgrFsclYr)

                                    {
                                        errCnt = errCnt + 1;

                                        Fld[1] = PrtRow[1] + " - " + PrtRow[3];

                                        MBFile.PrintLine(fileNum, Fld[1]);

                                        MBFile.PrintLine(fileNum, "            Inventory consumption is posted to a fiscal year predating the stocking transaction:");

                                        Fld[2] = stockPeriod.ToString("##").PadLeft(2);

                                        Fld[3] = invPeriod.ToString("##").PadLeft(2);

                                        Fld[4] = curLink.ToString("##########").PadLeft(10);

                                        Fld[5] = invLink.ToString("##########").PadLeft(10);

                                        MBFile.PrintLine(fileNum, "            Stocking  transaction posted to period " + Fld[2] + " of fiscal year " + iLgrFsclYr.ToString() + "       Link# " + Fld[4]);

                                        MBFile.PrintLine(fileNum, "            Consuming transaction posted to period " + Fld[3] + " of fiscal year " + invPostYear.ToString() + "       Link# " + Fld[5]);

                                        MBFile.PrintLine(fileNum, " ");

                                    }

                                }
                            }

                        }

                        if (sumLgA != sumObl)

                        {

                            errCnt = errCnt + 1;

                            Fld[1] = MBString.Str_Pad_Wrd((PrtRow[1] + " - " + PrtRow[3]).Substring(0, Math.Min((PrtRow[1] + " - " + PrtRow[3]).Length, 50)), 50, false);

                            Fld[2] = sumLgA.ToString("##,###,##0.0000").PadLeft(15);

                            Fld[3] = sumObl.ToString("##,###,##0.0000").PadLeft(15);

                            MBFile.PrintLine(fileNum, Fld[1] + "  Purchased Quantity Used:     " + Fld[2]);

                            MBFile.PrintLine(fileNum, "                                                    Actual Quantity Used:        " + Fld[3]);

                            MBFile.PrintLine(fileNum, " ");

                        }
                    }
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

            Cursor.Current = Cursors.Default;

            isDoingRepair = false;

            MBFile.RemoveWriter(fileNum);

            if (errCnt == 0)

            {
                MBFile.Fil_Kil_Fle(Btarra);
            }

            // Same conditions as the Connection overload: no problems, the entry not skipped, and
            // a difference above 0.004.
            if (errCnt == 0 && !skipOptionalBalancingEntry && Math.Abs(curLgQ - sumIst) > 0.004M)

            {

                int postingYear;
                int postingPeriod;

                int existingPostingPeriod = LedgerProps.DefaultPeriod;

                int existingPostingYear = PeriodHelper.GetCurrentFiscalYear(transaction);

                bool canSetPostingPeriodFromDate = CanSetPostingPeriodAndYearFromDateForAdjustment(transaction, existingPostingPeriod, existingPostingYear, out postingPeriod, out postingYear);

                string strMsg = GetAdjustmentMessage(curLgQ, sumIst, canSetPostingPeriodFromDate, existingPostingPeriod, existingPostingYear, postingPeriod, postingYear);

                if (canSetPostingPeriodFromDate)

                {

                    int useDatePeriod = 0;
                    int useDateYear = 0;
                    int btnResult = MBMessageBox.mbMsgBox(strMsg, CommandButtons.YesNoCancel);

                    bool userCancelled = false;
                    if (btnResult == DialogResults.Yes)
                    {
                        useDatePeriod = postingPeriod;
                        useDateYear = postingYear;
                    }
                    else if (btnResult == DialogResults.No)
                    {
                        useDatePeriod = existingPostingPeriod;
                        useDateYear = existingPostingYear;
                    }
                    else
                    {
                        userCancelled = true;
                    }

                    if (!userCancelled)
                    {
                        // Written into the caller's transaction, with no commit and no catch here.
                        Inv_SaveLedgerAdjustment(transaction, useDateYear, useDatePeriod, sumIst, curLgQ, offsetAccount);
                    }
                }


                else if (MBMessageBox.mbMsgBox(strMsg, CommandButtons.YesNo) == DialogResults.Yes)

                {

                    if (LedgerProps.DefaultPeriod > 0)

                    {
                        Inv_SaveLedgerAdjustment(transaction, existingPostingYear, LedgerProps.DefaultPeriod, sumIst, curLgQ, offsetAccount);
                    }

                    else

                    {
                        MBMessageBox.mbMsgBox("Unable to create journal entry: This transaction cannot be posted to period 0. You need to change the Current Period in menu 1-8 General Ledger Setup and re-run this audit.");
                    }
                }
            }

            return errCnt;

        }

        /// <summary>
        /// Recomputes each location's quantity for a part as begqty plus the total prtqty of invhst
        /// rows with actprd above 0, keyed by location number, for locations that have an invqty
        /// row. Example: begqty 5 with history of +3 and -2 at location 1 gives 6. With
        /// isDoingRepair it writes the results to invqty and tkfprt in a transaction it opens and
        /// commits itself.
        /// </summary>
        private static Dictionary<int, decimal> CalculatePartQuantities(Connection connection, decimal partNumber, bool isDoingRepair)

        {

            int prevLoc = 0;

            int currentLoc = 0;

            Dictionary<int, decimal> qtyBeg = new Dictionary<int, decimal>();
            Dictionary<int, decimal> trnQty = new Dictionary<int, decimal>();
            Dictionary<int, decimal> qtyOhn = new Dictionary<int, decimal>();
            Dictionary<int, decimal> qtyAvl = new Dictionary<int, decimal>();
            Dictionary<int, decimal> qtyAuditAvl = new Dictionary<int, decimal>();

            string[] Row = new string[5];

            // Fields land at Row[1] to Row[4] as locnum, begqty, qtyohn and qtyavl. Despite their
            // names, qtyAvl stores the stored qtyohn and qtyAuditAvl the stored qtyavl.
            string quantityFields = "locnum,begqty,qtyohn,qtyavl";
            string quantityQuery = "Select " + quantityFields + " from invqty where prtnum = " + partNumber.ToString() + " order by locnum";
            RowData qtyData = MiddleMan_Extensions.ReadData(connection, quantityQuery);
            List<string> lstPartQty = qtyData.GetFieldData();

            foreach (string qtyRow in lstPartQty)
            {
                Row = MBString.ConvertToStringArray(qtyRow);

                int iLoc = (int)MBString.Str_Num_Val(Row[1]);

                // If invqty has two rows for one location, only the first is kept in each
                // dictionary.
                if (!qtyBeg.ContainsKey(iLoc))
                {
                    qtyBeg.Add(iLoc, MBString.Str_Num_Val(Row[2]));
                }

                if (!trnQty.ContainsKey(iLoc))
                {
                    trnQty.Add(iLoc, 0);
                }

                if (!qtyOhn.ContainsKey(iLoc))
                {
                    qtyOhn.Add(iLoc, 0);
                }

                if (!qtyAvl.ContainsKey(iLoc))
                {
                    qtyAvl.Add(iLoc, MBString.Str_Num_Val(Row[3]));
                }

                if (!qtyAuditAvl.ContainsKey(iLoc))
                {
                    qtyAuditAvl.Add(iLoc, MBString.Str_Num_Val(Row[4]));
                }

            }

            qtyData = null;

            lstPartQty.Clear();

            Row = new string[3];

            string invHstFields = "locnum,prtqty";

            // Sorted by locnum so that rows for one location sit next to each other and can be
            // added up in one run.
            string invHstQuery = "Select " + invHstFields + " from invhst where prtnum = " + partNumber.ToString() + " and actprd > 0 order by locnum";

            qtyData = MiddleMan_Extensions.ReadData(connection, invHstQuery);
            lstPartQty = qtyData.GetFieldData();
            int idx = 0;
            // Each outer pass adds up one run of equal locnum values. The inner loop reads ahead
            // and stops when the location changes or the list ends, where prevLoc is set to -1 to
            // close the run. Example: rows (1, 3), (1, -2) and (4, 5) give location 1 a total of 1
            // and location 4 a total of 5.
            while (idx < lstPartQty.Count)
            {
                Row = MBString.ConvertToStringArray(lstPartQty[idx]);
                decimal TmpTrn;
                TmpTrn = 0;

                currentLoc = (int)MBString.Str_Num_Val(Row[1]);

                prevLoc = currentLoc;

                while (currentLoc == prevLoc)
                {
                    TmpTrn = TmpTrn + MBString.Str_Num_Val(Row[2]);

                    idx++;

                    if (idx == lstPartQty.Count)
                    {
                        prevLoc = -1;
                    }

                    else
                    {
                        Row = MBString.ConvertToStringArray(lstPartQty[idx]);

                        prevLoc = (int)MBString.Str_Num_Val(Row[1]);
                    }

                }

                // A location with history but no invqty row is added to trnQty, but the loops
                // below go over qtyBeg, so it is left out of the result.
                trnQty[currentLoc] = TmpTrn;

            }

            decimal qtyTotal;
            qtyTotal = 0;

            if (isDoingRepair)
            {
                try
                {
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        foreach (KeyValuePair<int, decimal> qtyts in qtyBeg)
                        {
                            int Lcs = qtyts.Key;

                            qtyOhn[Lcs] = qtyts.Value + trnQty[Lcs];

                            qtyTotal = qtyTotal + qtyts.Value + trnQty[Lcs];

                            // The change in on-hand is carried into available, so the amount held
                            // back stays the same. Example: stored qtyohn 10 and qtyavl 7 with 12
                            // computed gives a change of 2 and a new qtyavl of 9.
                            decimal qtyCalAvl = qtyOhn[Lcs] - qtyAvl[Lcs];

                            decimal qtyNewAvl = qtyAuditAvl[Lcs] + qtyCalAvl;

                            List<RecordDataInfo> listInvqtyUpdateFields = new List<RecordDataInfo>();

                            listInvqtyUpdateFields.Add(new RecordDataInfo("qtyohn", qtyOhn[Lcs].ToString()));

                            listInvqtyUpdateFields.Add(new RecordDataInfo("qtyavl", qtyNewAvl.ToString()));

                            Dictionary<string, string> searchDictionary = new Dictionary<string, string>();

                            searchDictionary.Add("prtnum", partNumber.ToString());

                            searchDictionary.Add("locnum", Lcs.ToString());

                            MiddleMan.IsUpdatedField(transaction, "invqty", listInvqtyUpdateFields, searchDictionary, false);

                        }

                        // tkfprt qtyohn becomes the total over the locations that have invqty
                        // rows.
                        MiddleMan.IsUpdatedField(transaction, "tkfprt", "qtyohn", qtyTotal.ToString(), partNumber.ToString(), "recnum", false);

                        transaction.Commit();
                    }
                }
                catch (SQLException sqlError)
                {
                    // On SQLException the error is logged and shown. Commit was not reached, yet
                    // the dictionary is still returned with the computed values.
                    Log.Exception(sqlError);
                    MBMessageBox.mbMsgBox("Unable to update Quantity On Hand for Part# " + partNumber.ToString() + ": " + sqlError.Message);
                }
            }
            else
            {
                // Audit only: the same per-location result is computed without writing anything.
                foreach (KeyValuePair<int, decimal> qtyts in qtyBeg)
                {
                    int Lcs = qtyts.Key;
                    qtyOhn[Lcs] = qtyts.Value + trnQty[Lcs];
                }
            }

            return qtyOhn;
        }

        /// <summary>
        /// Same computation as the Connection overload, but the repair writes go into the caller's
        /// transaction, with no commit and no catch.
        /// </summary>
        private static Dictionary<int, decimal> CalculatePartQuantities(Transaction transaction, decimal partNumber, bool isDoingRepair)

        {

            int prevLoc = 0;

            int currentLoc = 0;
            Dictionary<int, decimal> qtyBeg = new Dictionary<int, decimal>();
            Dictionary<int, decimal> trnQty = new Dictionary<int, decimal>();
            Dictionary<int, decimal> qtyOhn = new Dictionary<int, decimal>();
            Dictionary<int, decimal> qtyAvl = new Dictionary<int, decimal>();
            Dictionary<int, decimal> qtyAuditAvl = new Dictionary<int, decimal>();

            string[] Row = new string[5];

            string quantityFields = "locnum,begqty,qtyohn,qtyavl";
            string quantityQuery = "Select " + quantityFields + " from invqty where prtnum = " + partNumber.ToString() + " order by locnum";
            RowData qtyData = MiddleMan.ReadData(transaction, quantityQuery);
            List<string> lstPartQty = qtyData.GetFieldData();

            foreach (string qtyRow in lstPartQty)
            {
                Row = MBString.ConvertToStringArray(qtyRow);

                int iLoc = (int)MBString.Str_Num_Val(Row[1]);

                if (!qtyBeg.ContainsKey(iLoc))
                {
                    qtyBeg.Add(iLoc, MBString.Str_Num_Val(Row[2]));
                }

                if (!trnQty.ContainsKey(iLoc))
                {
                    trnQty.Add(iLoc, 0);
                }

                if (!qtyOhn.ContainsKey(iLoc))
                {
                    qtyOhn.Add(iLoc, 0);
                }

                if (!qtyAvl.ContainsKey(iLoc))
                {
                    qtyAvl.Add(iLoc, MBString.Str_Num_Val(Row[3]));
                }

                if (!qtyAuditAvl.ContainsKey(iLoc))
                {
                    qtyAuditAvl.Add(iLoc, MBString.Str_Num_Val(Row[4]));
                }

            }

            qtyData = null;

            lstPartQty.Clear();

            Row = new string[3];

            string invHstFields = "locnum,prtqty";

            string invHstQuery = "Select " + invHstFields + " from invhst where prtnum = " + partNumber.ToString() + " and actprd > 0 order by locnum";

            qtyData = MiddleMan.ReadData(transaction, invHstQuery);
            lstPartQty = qtyData.GetFieldData();
            int idx = 0;
            while (idx < lstPartQty.Count)
            {
                Row = MBString.ConvertToStringArray(lstPartQty[idx]);
                decimal TmpTrn;
                TmpTrn = 0;

                currentLoc = (int)MBString.Str_Num_Val(Row[1]);

                prevLoc = currentLoc;

                while (currentLoc == prevLoc)
                {
                    TmpTrn = TmpTrn + MBString.Str_Num_Val(Row[2]);

                    idx++;

                    if (idx == lstPartQty.Count)
                    {
                        prevLoc = -1;
                    }

                    else
                    {
                        Row = MBString.ConvertToStringArray(lstPartQty[idx]);

                        prevLoc = (int)MBString.Str_Num_Val(Row[1]);
                    }

                }

                trnQty[currentLoc] = TmpTrn;

            }

            decimal qtyTotal;
            qtyTotal = 0;

            if (isDoingRepair)
            {
                foreach (KeyValuePair<int, decimal> qtyts in qtyBeg)
                {
                    int Lcs = qtyts.Key;

                    qtyOhn[Lcs] = qtyts.Value + trnQty[Lcs];

                    qtyTotal = qtyTotal + qtyts.Value + trnQty[Lcs];

                    decimal qtyCalAvl = qtyOhn[Lcs] - qtyAvl[Lcs];

                    decimal qtyNewAvl = qtyAuditAvl[Lcs] + qtyCalAvl;

                    List<RecordDataInfo> listInvqtyUpdateFields = new List<RecordDataInfo>();

                    listInvqtyUpdateFields.Add(new RecordDataInfo("qtyohn", qtyOhn[Lcs].ToString()));

                    listInvqtyUpdateFields.Add(new RecordDataInfo("qtyavl", qtyNewAvl.ToString()));

                    Dictionary<string, string> searchDictionary = new Dictionary<string, string>();

                    searchDictionary.Add("prtnum", partNumber.ToString());

                    searchDictionary.Add("locnum", Lcs.ToString());

                    MiddleMan.IsUpdatedField(transaction, "invqty", listInvqtyUpdateFields, searchDictionary, false);

                }

                MiddleMan.IsUpdatedField(transaction, "tkfprt", "qtyohn", qtyTotal.ToString(), partNumber.ToString(), "recnum", false);
            }
            else
            {
                foreach (KeyValuePair<int, decimal> qtyts in qtyBeg)
                {
                    int Lcs = qtyts.Key;
                    qtyOhn[Lcs] = qtyts.Value + trnQty[Lcs];
                }
            }

            return qtyOhn;
        }

        /// <summary>
        /// Builds the ledger header as alternating field names and values, separated by tabs:
        /// trnnum Inv Adj, the current date as trndte and entdte, a description, status 1, srcnum
        /// 24, the posting period and year, a note with both amounts, and the current user. The
        /// header is then passed on with the amounts.
        /// </summary>
        private static void Inv_SaveLedgerAdjustment(Transaction transaction, int postingYear, int postingPeriod, decimal curPartValue, decimal curEndBal, string offsetAccount)

        {

            var strLgr = "trnnum\tInv Adj\t";

            strLgr = strLgr + "trndte\t" + MBDate.CurDte() + "\t";

            strLgr += "dscrpt\tInventory Audit Adjustment\t";

            strLgr += "status\t1\t";

            strLgr += "srcnum\t24\t";

            strLgr = strLgr + "actprd\t" + postingPeriod.ToString() + "\t";

            strLgr = strLgr + "postyr\t" + postingYear.ToString() + "\t";

            strLgr = strLgr + "entdte\t" + MBDate.CurDte() + "\t";

            strLgr = strLgr + "ntetxt\tGL Account Balance = " + MBString.Str_Fmt_Cur(curEndBal) + ". Part Valuation = " + MBString.Str_Fmt_Cur(curPartValue) + "\t";

            strLgr = strLgr + "usrnme\t" + LedgerProps.CurrentUser + "\t";



            SaveInventoryLedgerAdjustment(transaction, strLgr, curPartValue, curEndBal, offsetAccount, postingYear, postingPeriod);

        }

        /// <summary>
        /// Passes the header to GL.Dbs_Lgr_Rcd, whose result becomes invLgrRef and whose out value
        /// becomes strGrdAdj. It then builds two journal lines of equal amount between
        /// offsetAccount and LedgerProps.LgrDed[3] and passes them, with those values, to
        /// GL.Dbs_Lgr_Grd.
        /// </summary>
        private static void SaveInventoryLedgerAdjustment(Transaction transaction, string strLgrDta, decimal curPartValue, decimal curEndBal, string offsetAccount, int postingYear, int postingPeriod)

        {

            decimal curTtl;
            curTtl = 0;

            string strJRN = String.Empty;

            string strGrdAdj = String.Empty;

            decimal invLgrRef = GL.Dbs_Lgr_Rcd(transaction, strLgrDta, ref curTtl, out strGrdAdj);

            // When the ledger balance is above the stock value, the first line is for
            // offsetAccount and the second for the inventory account; otherwise the accounts swap
            // and the absolute difference is used. On the second line the amount sits one tab
            // further, in the next column. Example: balance 1000 and value 950 put 50 on
            // offsetAccount in the first amount column and 50 on the inventory account in the
            // next.
            if (curEndBal - curPartValue > 0)

            {

                strJRN = "Inventory Audit\t" + offsetAccount + "\t\t" + (curEndBal - curPartValue).ToString() + GrdStp[2];

                strJRN = strJRN + "Inventory Audit\t" + LedgerProps.LgrDed[3].ToString() + "\t\t\t" + (curEndBal - curPartValue).ToString() + GrdStp[2];
            }

            else

            {

                strJRN = "Inventory Audit\t" + LedgerProps.LgrDed[3].ToString() + "\t\t" + Math.Abs(curEndBal - curPartValue).ToString() + GrdStp[2];

                strJRN = strJRN + "Inventory Audit\t" + offsetAccount + "\t\t\t" + Math.Abs(curEndBal - curPartValue).ToString() + GrdStp[2];

            }


            GL.Dbs_Lgr_Grd(transaction, strGrdAdj, strJRN, invLgrRef, postingPeriod, postingYear, LedgerProps.LgrDed);
        }

        /// <summary>
        /// Chooses between the current posting period and the period for today's date. The outputs
        /// start at the existing values and the result is false unless lgrset prddte is 1 and the
        /// date's period differs from the existing one, lies in an available fiscal year and is not
        /// locked. Only then do the outputs change and true is returned. A date inside the current
        /// period returns false, which keeps the simpler Yes/No prompt.
        /// </summary>
        private static bool CanSetPostingPeriodAndYearFromDateForAdjustment(Transaction transaction, int existingPostingPeriod, int existingPostingYear, out int postingPeriod, out int postingYear)
        {
            postingYear = existingPostingYear;
            postingPeriod = existingPostingPeriod;
            bool canSetPeriodAndYearFromDate = false;

            bool periodsAreMonthly = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgrset", "prddte", "", "")) == 1;
            if (periodsAreMonthly)
            {
                int periodFromCurrentDate = -1;
                int yearFromCurrentDate = -1;

                // The -1 defaults remain when no period is found for the date, and the year test
                // below then ends the search with false.
                PeriodHelper.GetPostingPeriodFromDate(transaction, MBDate.CurDte(), out periodFromCurrentDate, out yearFromCurrentDate, true);

                if (yearFromCurrentDate > -1)
                {
                    if (periodFromCurrentDate != postingPeriod ||
                        yearFromCurrentDate != postingYear)
                    {
                        List<int> fiscalYears = PeriodHelper.GetAvailableFiscalYears(transaction, false);

                        if (fiscalYears.Contains(yearFromCurrentDate))
                        {
                            if (!PeriodHelper.Is_Period_Locked(transaction, periodFromCurrentDate, yearFromCurrentDate))
                            {
                                postingPeriod = periodFromCurrentDate;
                                postingYear = yearFromCurrentDate;
                                canSetPeriodAndYearFromDate = true;
                            }
                        }
                    }
                }

            }
            return canSetPeriodAndYearFromDate;
        }

        /// <summary>
        /// Runs the transaction version inside a transaction from BeginNoopTransaction and commits
        /// it, so that code holding only a connection can make the same checks.
        /// </summary>
        private static bool CanSetPostingPeriodAndYearFromDateForAdjustment(Connection connection, int existingPostingPeriod, int existingPostingYear, out int postingPeriod, out int postingYear)
        {
            bool canSetPeriodAndYearFromDate;
            using (Transaction transaction = connection.BeginNoopTransaction("", false))
            {
                canSetPeriodAndYearFromDate = CanSetPostingPeriodAndYearFromDateForAdjustment(transaction, existingPostingPeriod, existingPostingYear, out postingPeriod, out postingYear);
                transaction.Commit();
            }
            return canSetPeriodAndYearFromDate;
        }

        /// <summary>
        /// Builds the prompt with the balance, the stock value and their absolute difference, each
        /// formatted by Str_Fmt_Cur. With a date-based period it names that period and year and
        /// explains No and Cancel in paragraphs separated by two CrtLnf values. Otherwise it asks
        /// only about the current period, to match the Yes/No box.
        /// </summary>
        private static string GetAdjustmentMessage(decimal balance, decimal partValue, bool canSetPostingPeriodFromDate, int existingPostingPeriod, int existingPostingYear, int newPostingPeriod, int newPostingYear)
        {
            var strMsg = "Your Inventory ledger account has a current balance of " + MBString.Str_Fmt_Cur(balance) + ". The total value of all parts in stock is " + MBString.Str_Fmt_Cur(partValue) + ". There is a difference of " + MBString.Str_Fmt_Cur(Math.Abs(balance - partValue)) + ".\n\nDo you want the program to create an adjusting journal entry in ";



            if (canSetPostingPeriodFromDate)
            {
                strMsg = strMsg + "period " + newPostingPeriod.ToString() + " of fiscal year " + newPostingYear.ToString() + ", based on today's date?";

                strMsg = strMsg + LedgerProps.CrtLnf + LedgerProps.CrtLnf + "Click No if you want to post to the current period " + existingPostingPeriod.ToString() + " of fiscal year " + existingPostingYear.ToString() + ".";

                strMsg = strMsg + LedgerProps.CrtLnf + LedgerProps.CrtLnf + "Click Cancel if you do not want to post an adjustment.";

            }

            else

            {

                strMsg = strMsg + "the current period?";

            }

            return strMsg;
        }
    }
}
