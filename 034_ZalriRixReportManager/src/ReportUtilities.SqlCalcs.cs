/*
 * Evaluates calculated-field expressions that embed bracketed SQL queries, and filters report
 * lines and adds them to pages. Rpt_Evl_SQL finds each unquoted '[' through FindStartOfQuery and
 * fills '{name}' and '{#...}' placeholders from the current row (names in FldStr, values in
 * FldDta). It runs the query through MiddleMan or, in drill-down mode, CalcProcessing, and writes
 * the typed results back into ClcExp in place of the brackets; its shorter overloads pass a null
 * controller. Rpt_No_Pnt drops lines whose '<~>' cells are empty or zero, and Rpt_Pge_Tst totals
 * line heights, calls Rpt_Pge_Fed, then appends the lines to Tmp.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using NorveTor.SQL;

namespace ZalriRix.ReportManager
{
    public partial class ReportUtilities
    {
        #region Private Routines

        /// <summary>
        /// ClcExp is rewritten in place: each pass replaces one bracketed query with its computed
        /// result and increments TableCount, so the loop ends once no unquoted '[' is left. A '['
        /// with no ']' after it raises CustomErrorException.
        /// </summary>
        private static void Rpt_Evl_SQL(
            Connection connection, ref string ClcExp, string FldStr, string[] FldDta, string calcName, ref Controller drillDownController)
        {

            // Filled by Dbs_Get_Prp_New for each name looked up; only FldTyp is read here.
            MiddleMan.FldPrp SrcPrp = default(MiddleMan.FldPrp); // Field Properties

            int Bgn_Pst = 0; // Begin Position
            int End_Pst = 0; // End Position
            string SrtStr = string.Empty; // Start String
            string EndStr = string.Empty; // End String
            string ExpDta = string.Empty; // Expression Data
            int PosCnt = 0; // Position Count
            int NxtPst = 0;
            string TmpDta = string.Empty; // Temp Data
            int FrmPst = 0; // From Position
            string SvrVar = string.Empty; // Server Variable
            int VarPst = 0; // Variable Position
            string VarFld = string.Empty; // Variable Field
            string FldVal = string.Empty; // Field Value
            string ResTyp = string.Empty; // Result Type
            string CurTyp = string.Empty; // Current Type
            string ResVal = string.Empty; // Result Value
            // Passed to the drill-down helpers so each query in the expression gets its own index,
            // starting at 0.
            int TableCount = 0; // Count of the number of tables found in query
            // Stays null outside drill-down mode.
            CalcFieldData cfd = null;

            //if controller exists in drilldown mode local variables are initalized for calc field processing
            if (drillDownController != null && ClcExp.IndexOf('[') > -1 && ClcExp.ToUpper().IndexOf("IF(") == -1 && ClcExp.ToUpper().IndexOf("CASE(") == -1)
            {
                cfd = drillDownController.FindCalcFieldData(calcName);

                //if class data not found of type calc field attempt to build based on parameters
                if (cfd == null)
                {
                    // When no data exists for calcName it is built from the expression and field
                    // list and looked up again; cfd is read right after, so this build must
                    // register data under calcName.
                    CalcProcessing.BuildGridFormattingForSQL(ClcExp, calcName, drillDownController, FldStr);
                    cfd = drillDownController.FindCalcFieldData(calcName);
                }

                // A non-empty temporary format string becomes the grid format and marks the field
                // as a drillable query field; otherwise drilling is turned off.
                if (cfd.cfTempFormatString.Length > 0)
                {
                    cfd.cfGridFormat = cfd.cfTempFormatString;
                    cfd.cfFieldType = CalcFieldType.eQuery;
                    cfd.cfCanDrill = true;
                }
                else
                {
                    cfd.cfCanDrill = false;
                }
            }
            #region Main Loop

            // look for more NEST SQL Queries
            while (FindStartOfQuery(ClcExp, out Bgn_Pst))
            {

                // A '[' whose second following character is ']' (one character between the
                // brackets) ends the whole evaluation at once, leaving ClcExp and any later
                // brackets unchanged.
                if (ClcExp.Length >= Bgn_Pst + 2)
                {
                    if (ClcExp[Bgn_Pst + 2].ToString() == "]")
                    {
                        return;
                    }
                }

                // Dates are normalised and GlobalValues.CHR163 markers, which earlier passes put
                // around date results, become '#' before positions are taken, since both rewrites
                // can change the length of ClcExp.
                ClcExp = Rpt_Fix_Dte(ClcExp);

                ClcExp = ClcExp.Replace(GlobalValues.CHR163, "#");
                Bgn_Pst = ClcExp.IndexOf('[');
                End_Pst = ClcExp.IndexOf("]", Bgn_Pst);

                if (Bgn_Pst > 0)
                {
                    SrtStr = ClcExp.Substring(0, Math.Min(ClcExp.Length, Bgn_Pst));
                }

                // EndStr is the text after ']'; when ']' is the last character it stays empty, as
                // it is reset at the end of each pass.
                if (End_Pst + 1 < ClcExp.Length)
                {
                    EndStr = ClcExp.Substring(End_Pst + 1);
                }

                if (End_Pst > 0)
                {

                    // ExpDta is the trimmed query between the brackets, e.g. "x[ select a from t
                    // ]y" gives "select a from t".
                    ExpDta = ClcExp.Substring(Bgn_Pst + 1, End_Pst - Bgn_Pst - 1).Trim();

                    // Placeholder scans start six characters past WHERE, i.e. after "WHERE "; with
                    // no WHERE, IndexOf gives -1 and the scan starts at index 5.
                    PosCnt = ExpDta.ToUpper().IndexOf("WHERE") + 6;

                    while ((ExpDta.IndexOf("{", PosCnt) > -1) &&
                            (ExpDta.IndexOf("}", PosCnt) > ExpDta.IndexOf("{", PosCnt)))
                    {

                        // PosCnt moves just past '{' and NxtPst to the last character before '}',
                        // so SvrVar is the text between them; for "{cust}" at index 10, PosCnt is
                        // 11, NxtPst 14 and SvrVar "cust".
                        PosCnt = ExpDta.IndexOf("{", PosCnt) + 1;
                        NxtPst = ExpDta.IndexOf("}", PosCnt) - 1;
                        SvrVar = ExpDta.Substring(PosCnt, NxtPst - PosCnt + 1);

                        // Only names found, lowercased, in FldStr are filled in; others keep their
                        // braces and the scan moves on.
                        if (FldStr.IndexOf(SvrVar.ToLower()) >= 0)
                        {
                            // Str_Ins_Cnt is applied to the part of FldStr before the name, with
                            // ",", and the result plus one indexes FldDta directly.
                            VarPst = StringUtilities.MBString.Str_Ins_Cnt(FldStr.Substring(0, Math.Min(FldStr.Length, FldStr.IndexOf(SvrVar.ToLower()))), ",") + 1;

                            MiddleMan.Dbs_Get_Prp_New(ref SvrVar, ref SrcPrp);

                            FldVal = FldDta[VarPst];

                            string FrmStr = string.Empty;
                            // D values gain '#' on both sides unless they already hold one, and
                            // empty N and X values become "0". M and F pass as they are, and any
                            // other type is wrapped in double quotes unless the character just
                            // before '{' already is one.
                            switch (SrcPrp.FldTyp)
                            {
                                case "D":
                                    if (FldDta[VarPst].IndexOf("#") == -1)
                                    {
                                        FldVal = "#" + FldDta[VarPst] + "#";
                                    }
                                    break;
                                case "N":
                                case "X":
                                    if (FldDta[VarPst].Length == 0)
                                    {
                                        FldVal = "0";
                                    }
                                    break;
                                case "M": break;
                                case "F": break;
                                default:
                                    FldVal = FldDta[VarPst];
                                    if (ExpDta.Substring(PosCnt - 2, 1) != "\"") FrmStr = "\"";
                                    break;
                            }
                            // The CHR163 and CHR164 markers and all commas are stripped, so a
                            // value "1,250" is inserted as 1250.
                            FldVal = FldVal.Replace(GlobalValues.CHR163.ToString(), "");
                            FldVal = FldVal.Replace(GlobalValues.CHR164.ToString(), "");
                            FldVal = FldVal.Replace(",", "");
                            // The '{name}' span is cut out: text before '{' (up to PosCnt - 1) and
                            // after '}' (from NxtPst + 2) is kept with the formatted value
                            // between, so "a={cust}" with value 7 becomes "a=7".
                            ExpDta = ExpDta.Substring(0, Math.Min(ExpDta.Length, PosCnt - 1)) +
                                        FrmStr +
                                        FldVal +
                                        FrmStr +
                                        ExpDta.Substring(NxtPst + 2);
                        }

                        // The next '{' is sought from PosCnt; when none is left the loop ends.
                        PosCnt = ExpDta.IndexOf("{", PosCnt);

                        if (PosCnt == -1)
                            break;
                    }

                    // ****************** search for # - position of begining of a date ******************
                    PosCnt = ExpDta.ToUpper().IndexOf("WHERE") + 6;

                    while ((ExpDta.IndexOf("{#", PosCnt) > 0) &&
                            (ExpDta.IndexOf("}", PosCnt) > ExpDta.IndexOf("{#", PosCnt)))
                    {

                        PosCnt = ExpDta.IndexOf("{#", PosCnt);

                        NxtPst = ExpDta.IndexOf("}", PosCnt);


                        // SvrVar takes the whole placeholder, braces included, before Rpt_Exp_Str
                        // works on it.
                        SvrVar = ExpDta.Substring(PosCnt, NxtPst - PosCnt + 1);

                        // calculates date value from number
                        Rpt_Exp_Str(ref SvrVar);
                        // The number is cast to int and turned into a date by Num2Date, then
                        // wrapped in '#'.
                        int returnValue = (int)StringUtilities.MBString.Str_Num_Val(SvrVar);
                        ExpDta = ExpDta.Substring(0, Math.Min(ExpDta.Length, PosCnt)) +
                                    "#" +
                                    DateUtilities.MBDate.Num2Date(returnValue) +
                                    "#" +
                                    ExpDta.Substring(NxtPst + 1);
                    }

                    // TmpDta is the select list: text from seven characters past SELECT, i.e.
                    // after "SELECT ", up to just before FROM, trimmed; a leading SUM is dropped
                    // and its parentheses are kept.
                    TmpDta = ExpDta.Substring(ExpDta.ToUpper().IndexOf("SELECT") + 7);
                    TmpDta = TmpDta.Substring(0, Math.Min(TmpDta.Length, TmpDta.ToUpper().IndexOf("FROM") + 1 - 2));
                    TmpDta = TmpDta.Trim();
                    if (TmpDta.ToUpper().StartsWith("SUM")) TmpDta = TmpDta.Substring(3);

                    // Field references are found by their '.': each SvrVar is 13 characters, six
                    // before the dot, the dot and six after, like "abcdef.ghijkl"; starting the
                    // search at index 6 keeps FrmPst - 6 from going negative.
                    FrmPst = TmpDta.IndexOf(".", 6);

                    string delimiter = "";

                    while (FrmPst > -1)
                    {

                        SvrVar = TmpDta.Substring(FrmPst - 6, 13).ToLower();
                        MiddleMan.Dbs_Get_Prp_New(ref SvrVar, ref SrcPrp);

                        // Names whose type is a single space are left out; the rest build
                        // comma-separated VarFld and a parallel ResTyp list in the same order.
                        if (SrcPrp.FldTyp != " ")
                        {
                            VarFld = VarFld + delimiter + SvrVar;
                            ResTyp = ResTyp + delimiter + SrcPrp.FldTyp;
                            delimiter = ",";
                        }

                        FrmPst = TmpDta.IndexOf(".", FrmPst + 1);
                    }
                    // In drill-down mode the select list becomes the calc's drill fields for this
                    // TableCount, the where clause is stored in the grid format, and the drill
                    // query runs; otherwise the query selects just the collected fields.
                    if (CalcProcessing.OkToRunDrillDownQuery(drillDownController, cfd))
                    {
                        cfd.SetGridContainsRecnum(ExpDta);
                        ExpDta = "Select " + cfd.GetDrillFieldsList(TableCount) + " " + ExpDta.Substring(ExpDta.ToUpper().IndexOf("FROM"));
                        cfd.cfGridFormat = CalcProcessing.SetWhereClauseInFormat(CalcProcessing.GetDrillDownWhereClause(ExpDta), TableCount, cfd.cfGridFormat);
                        VarFld = cfd.GetDrillFieldsList(TableCount);
                        ResVal = CalcProcessing.Dbs_Qry_Val_Drill(connection, ref VarFld, ref ExpDta, drillDownController, ref calcName, ref TableCount, cfd.GetIgnoreFieldsList(TableCount));
                    }
                    else
                    {
                        ExpDta = "Select " + VarFld + " " + ExpDta.Substring(ExpDta.ToUpper().IndexOf("FROM"));
                        ResVal = MiddleMan.Dbs_Qry_Val(connection, ref VarFld, ref ExpDta);
                    }
                    // Str_Nxt_Stx takes one item at a time from VarFld, the tab-separated ResVal
                    // and ResTyp together, so the three lists must line up; each result replaces
                    // every occurrence of its field in the select list.
                    while (VarFld.Length > 0)
                    {
                        SvrVar = StringUtilities.MBString.Str_Nxt_Stx(ref VarFld, ",");
                        FldVal = StringUtilities.MBString.Str_Nxt_Stx(ref ResVal, "\t").Trim();
                        CurTyp = StringUtilities.MBString.Str_Nxt_Stx(ref ResTyp, ",").Trim();

                        VarPst = TmpDta.ToLower().IndexOf(SvrVar.ToLower()) + 1;

                        // Numbers go in bare, dates between CHR163 (made '#' by the next pass) and
                        // other values between CHR164, which FindStartOfQuery treats as quotes, so
                        // a '[' inside a text result is not taken for a new query.
                        switch (CurTyp)
                        {
                            case "N": break;
                            case "D": FldVal = GlobalValues.CHR163 + FldVal + GlobalValues.CHR163; break;
                            default: FldVal = GlobalValues.CHR164 + FldVal + GlobalValues.CHR164; break;
                        }

                        while (VarPst > 0)
                        {
                            // VarPst is one-based, so the 13 characters from VarPst - 1 to VarPst
                            // + 11 are replaced; a field at index 4 gives VarPst 5, keeping text
                            // through index 3 and resuming at index 17.
                            TmpDta = TmpDta.Substring(0, Math.Min(TmpDta.Length, VarPst - 1)) +
                                        FldVal +
                                        TmpDta.Substring(VarPst + 12);
                            VarPst = TmpDta.ToLower().IndexOf(SvrVar.ToLower()) + 1;
                        }
                    }

                    TmpDta = TmpDta.Trim();
                    // One leading '(' is removed, and a trailing ')' only along with it, so
                    // "SUM(x)" leaves just the result for x.
                    if (TmpDta.StartsWith("(")) 
                    {
                        TmpDta = TmpDta.Substring(1);
                        if (TmpDta.EndsWith(")")) 
                            TmpDta = TmpDta.Substring(0, TmpDta.Length - 1);
                    }

                    // put tmpDta back into ClcExp
                    ClcExp = SrtStr + TmpDta + EndStr;
                    EndStr = "";

                    //increment table count in here - so on each new SQL query the count will increment
                    TableCount++;
                }
                else
                {
                    // Reached when no ']' follows the '['.
                    throw new CustomErrorException(
                        "The following SQL statement in this report is not valid: " + ExpDta);

                }
            }
            #endregion //Main Loop
        }
        /// <summary>
        /// Returns the index of the first '[' not between GlobalValues.CHR164 characters, each of
        /// which toggles the quoted state; BgnPst is -1 and the result false when there is none,
        /// e.g. for an empty string.
        /// </summary>
        private static bool FindStartOfQuery(string clcExp, out int BgnPst)
        {
            int i;
            bool inQuotes = false;
            BgnPst = -1;    // set to bad index

            for (i = 0; i < clcExp.Length; i++)
            {
                if (clcExp[i].ToString() == GlobalValues.CHR164)
                    inQuotes = !inQuotes;
                else if (clcExp[i] == char.Parse("[") && !inQuotes)
                {
                    BgnPst = i;
                    break;
                }
            }

            return BgnPst > -1;
        }

        // overloaded method used by non drilldown calculation code.
        // This basically passes in null object for the controller parameter.
        private static void Rpt_Evl_SQL(Connection connection, ref string ClcExp, string FldStr, string[] FldDta, string calcName)
        {
            Controller drillDownController = null; // initalize to null
            // A ref argument needs an assignable variable, so the null controller is held in a
            // local.
            Rpt_Evl_SQL(connection, ref ClcExp, FldStr, FldDta, calcName, ref drillDownController);
        }

        // overloaded method used by non drilldown calculation code.
        // This method basically passes in an empty calcName and a null controller.
        private static void Rpt_Evl_SQL(Connection connection, ref string ClcExp, string FldStr, string[] FldDta)
        {
            string calcName = string.Empty;
            Controller drillDownController = null; // initalize to null
            Rpt_Evl_SQL(connection, ref ClcExp, FldStr, FldDta, calcName, ref drillDownController);
        }
        #endregion //Private Routines

        #region Public Routines

        /// <summary>
        /// Rebuilds LinFmt line by line, split on GlobalValues.CrtLnf, keeping a line only when
        /// every "&lt;~&gt;" marker sits in a tab-bounded cell, found through Str_Ins_TbB, that is
        /// non-empty and not read as 0 by Str_Num_Val when IsNumeric accepts it. Kept lines each
        /// end with CrtLnf; an empty LinFmt returns empty.
        /// </summary>
        private static string Rpt_No_Pnt(string LinFmt)
        {
            string RepLin = string.Empty;
            string FmtDta = string.Empty; // formated Data
            int Bgn_Stx = 0; // Begein Stuffing
            int Nxt_Stx = 0; // Next Stuffing
            int TbeBgn = 0; // Tab Begin
            int TbeEnd = 0; // Tab End
            string InsDta = string.Empty; // Stuffing Data

            RepLin = LinFmt;
            LinFmt = "";
            while (RepLin.Length > 0)
            {

                FmtDta = StringUtilities.MBString.Str_Nxt_Str(1, ref RepLin, GlobalValues.CrtLnf);
                Bgn_Stx = 0;
                while (FmtDta.IndexOf("<~>", Bgn_Stx) >= 0)
                {

                    Nxt_Stx = FmtDta.IndexOf("<~>", Bgn_Stx);
                    // Bgn_Stx moves one past the marker so the next search finds the following
                    // "<~>".
                    Bgn_Stx = Nxt_Stx + 1;

                    TbeEnd = StringUtilities.MBString.Str_Ins_TbB(Nxt_Stx, FmtDta, "\t");
                    TbeBgn = StringUtilities.MBString.Str_Ins_TbB(TbeEnd - 1, FmtDta, "\t");

                    InsDta = FmtDta.Substring(TbeBgn + 1, TbeEnd - TbeBgn - 1).Trim();

                    // One failing marker drops the whole line and ends its marker scan.
                    if (InsDta.Length == 0)
                    {
                        FmtDta = "";
                        break;
                    }

                    if (StringUtilities.MBString.IsNumeric(InsDta))
                        if (StringUtilities.MBString.Str_Num_Val(InsDta) == 0)
                        {
                            FmtDta = "";
                            break;
                        }
                }

                if (FmtDta.Length != 0)
                    LinFmt = LinFmt + FmtDta + GlobalValues.CrtLnf;

            }

            return LinFmt;
        }
        /// <summary>
        /// For each line of LinFmt, the number Str_Nxt_Str reads at position 3 of its tab-separated
        /// fields is added to LinHgt, which grows from the caller's value. The total goes to
        /// Rpt_Pge_Fed before the lines join Tmp, and TxtHgt then grows by LinHgt + 1; an empty
        /// LinFmt changes nothing.
        /// </summary>
        public static void Rpt_Pge_Tst(Connection connection, string LinFmt, ref int LinHgt, string RptHdr, ref string Tmp,
          ref int TxtHgt, ref bool NoPgeFeed, ref Controller drillDownController)
        {

            string LinDta = string.Empty;
            string LinFed = string.Empty;

            if (LinFmt.Length > 0)
            {

                LinDta = LinFmt;
                while (LinDta.Length > 0)
                {
                    LinHgt = (int)(LinHgt + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref LinDta, "\t")));
                    // The rest of the line up to CrtLnf is consumed, so the next pass starts on
                    // the next line.
                    LinFed = StringUtilities.MBString.Str_Nxt_Str(1, ref LinDta, GlobalValues.CrtLnf);
                }

                // store last paragraph and page when drilldown mode, used in case 
                // that the page breaks and the report gets cutoff.
                if (drillDownController != null)
                {
                    // mstrPageFeedDetail takes Tmp only while mblnPageFeedFired is false, and
                    // mstrPageFeedPage keeps the longest Tmp seen.
                    if (!mblnPageFeedFired)
                        drillDownController.mstrPageFeedDetail = Tmp;

                    if (Tmp.Length > drillDownController.mstrPageFeedPage.Length)
                        drillDownController.mstrPageFeedPage = Tmp;
                }

                Rpt_Pge_Fed(connection, LinHgt, RptHdr, ref Tmp, ref TxtHgt, ref NoPgeFeed);
                TxtHgt = TxtHgt + LinHgt + 1;

                // The last two characters are compared with CrtLnf, so a block already ending with
                // it gets no second one.
                if (LinFmt.Substring(LinFmt.Length - Math.Min(LinFmt.Length, 2)) != GlobalValues.CrtLnf)
                {
                    Tmp = Tmp + LinFmt + GlobalValues.CrtLnf;
                }
                else
                {
                    Tmp = Tmp + LinFmt;
                }
            }
        }

        #endregion // PUBLIC ROUTINES

    }
}
