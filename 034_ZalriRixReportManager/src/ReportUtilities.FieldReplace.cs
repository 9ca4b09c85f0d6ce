/*
 * Turns report calculation text into values, and checks the SQL statements held in calculation
 * records and where clauses. Rpt_Rpc_Fld and Rpt_Rpc_Var put record field values and report
 * variables into an expression, wrapping dates in CHR163 markers and text in CHR164 markers.
 * Rpt_Exp_Str then works through that marked expression one operator at a time, turning dates into
 * day numbers and replacing each operand span with the result that MBString gives. Rpt_Fld_Chk,
 * InvalidSqlCalcs, GetSqlStatements and SqlCalcsAreValid split tab-separated calculation records
 * to find the fields they use and their bracketed [SELECT ...] statements. The remaining helpers
 * wrap text, pad numbers and total line margins, reading shared state from GlobalValues and
 * ReportObjects.
 */
using NorveTor.SQL;
using ZalriRix.CompanyDataToolkit;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.DataModel;
using ZalriRix.DataAccess.ModuleDetails;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.Foundation;
using ZalriRix.PathUtilities;
using ZalriRix.SMBCommon.CompanyInfo;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging.DTO;
using ZalriRix.Messaging.UI;
using ZalriRix.SMBCommon.AppConstants;
using ZalriRix.SMBCommon.BusinessLogic;
using ZalriRix.SMBCommon.BusinessLogic.SQLStatementBuilder;
using ZalriRix.SMBCommon.Factories;
using ZalriRix.SMBCommon.Logging;
using ZalriRix.SMBCommon.Messaging;
using ZalriRix.SMBCommon.PrintingUtilities;
using ZalriRix.SMBCommon.WindowsAPI;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace ZalriRix.ReportManager
{
    public partial class ReportUtilities
    {



        /// <summary>
        /// Builds the full path of a record's image file. The first six characters of the field
        /// name, compared without case, choose a subfolder under the company Images folder, and the
        /// image file name is appended to it.
        /// </summary>
        private static string Rpt_Img_Pth(string FldNme, string RptImg)
        {
            string RptPth = string.Empty;
            // Example: FldNme "employ.imgfle" gives the prefix "employ", so RptImg "a.jpg" becomes
            // CompanyDataFolderUNC + "Images\Employees\a.jpg". A name shorter than six characters
            // is used whole.
            switch (FldNme.Substring(0, Math.Min(FldNme.Length, 6)).ToLower())
            {
                case "acrinv":
                    RptPth = @"Receivable Invoices\";
                    break;
                case "actrec":
                    RptPth = @"Jobs\";
                    break;
                case "assemb":
                    RptPth = @"Assemblies\";
                    break;
                case "employ":
                    RptPth = @"Employees\";
                    break;
                case "eqpmnt":
                    RptPth = @"Equipment\";
                    break;
                case "tkfprt":
                    RptPth = @"Parts\";
                    break;
                default:
                    // An unknown prefix leaves the image directly in the Images folder.
                    RptPth = "";
                    break;
            }

            return PathHelper.CompanyDataFolderUNC + "Images\\" + RptPth + RptImg;
        }

        /// <summary>
        /// Evaluates the calculation expression in place. Rpt_Vld_Opr finds each operator, and
        /// Rpt_Fnd_Pos gives the operand span around it. The span's dates are turned into numbers,
        /// and the span is reduced by Rpt_Evl_Wrd, MBString.Evaluate or MBString.Compare. The
        /// result is spliced back into ClcExp, and the scan resumes after it. Run it after
        /// Rpt_Rpc_Fld and Rpt_Rpc_Var, whose markers it reads.
        /// </summary>
        private static void Rpt_Exp_Str(ref string ClcExp)
        {
            int EqlLcn, BgnPar = 0, EndPar = 0, BgnPsn;
            int VrBgn = 0, VrEnd = 0, IfsNum;
            string Tmpr, Tmpr2, VrEndWord;
            bool IfsFnd;
            int DtePsn, DteEnd;
            string AdjDta;
            string ChkChr;
            bool Vardon;

            if (ClcExp.Length == 0)
            {
                return;
            }

            ClcExp = ClcExp.Replace(" (", "(");
            // Rpt_Vld_Opr returns the next operator position at or after the start index, and a
            // negative value ends the loop.
            EqlLcn = Rpt_Vld_Opr(ClcExp, 0);
            while (EqlLcn >= 0)
            {
                IfsFnd = false;
                // Rpt_Fnd_Pos sets BgnPar and EndPar to the bounds of the span holding this
                // operator. It also sets IfsFnd when the span belongs to an IF.
                Rpt_Fnd_Pos(EqlLcn, ClcExp, ref BgnPar, ref EndPar, ref IfsFnd);
                // A bound that lands on the operator itself leaves no span to evaluate, so the
                // scan moves one character past the operator.
                if (BgnPar == EqlLcn || EndPar == EqlLcn)
                {
                    BgnPsn = EqlLcn + 1;
                    EqlLcn = Rpt_Vld_Opr(ClcExp, BgnPsn);
                    continue;
                }
                IfsNum = 0;
                // Counts parenthesis depth from BgnPar to decide whether the outer pair encloses
                // the whole span. For "(a)=(b)", depth returns to zero at the first ')' before
                // EndPar, so the whole span is kept. For "(a=b)", depth returns to zero at EndPar,
                // so the outer pair is stripped.
                if (ClcExp[BgnPar].ToString() == "(" && ClcExp[EndPar].ToString() == ")")
                {
                    Vardon = false;
                    for (int k = BgnPar; k <= EndPar; k++)
                    {
                        ChkChr = ClcExp[k].ToString();
                        switch (ChkChr)
                        {
                            case "(":
                                IfsNum++;
                                break;
                            case ")":
                                IfsNum--;
                                if (IfsNum == 0)
                                {
                                    if (k < EndPar)
                                    {
                                        VrBgn = BgnPar;
                                        VrEnd = EndPar;
                                    }
                                    else
                                    {
                                        VrBgn = BgnPar + 1;
                                        VrEnd = EndPar - 1;
                                    }
                                    Vardon = true;
                                }
                                break;
                        }
                        if (Vardon)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    VrBgn = BgnPar;
                    VrEnd = EndPar;
                }
                Tmpr = ClcExp.Substring(VrBgn, VrEnd - VrBgn + 1).Trim();
                if (!IfsFnd)
                {
                    // Even when Rpt_Fnd_Pos set no IF flag, a '(' directly after IF, THEN or ELSE
                    // marks the span as part of an IF statement.
                    if (ClcExp[BgnPar].ToString() == "(")
                    {
                        VrEndWord = "";
                        // Non-space characters are prepended going backwards, so a match happens
                        // only when the letters just before the parenthesis, with spaces ignored,
                        // spell the keyword. For example, "IF (" builds "F" and then "IF".
                        for (int k = BgnPar - 1; k >= 0; k--)
                        {
                            if (ClcExp[k].ToString() != " ")
                            {
                                VrEndWord = ClcExp[k].ToString() + VrEndWord;
                                if ((VrEndWord.ToUpper() == "IF") || (VrEndWord.ToUpper() == "THEN") || (VrEndWord.ToUpper() == "ELSE"))
                                {
                                    IfsFnd = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                // Compare and Fix all the Dates
                DtePsn = Tmpr.IndexOf(GlobalValues.CHR163);
                // Each date sits between a pair of CHR163 markers. A valid date is replaced by its
                // Date2Num value, and the text after it is taken from a fixed 12 characters past
                // the opening marker.
                while (DtePsn >= 0)
                {
                    DteEnd = Tmpr.IndexOf(GlobalValues.CHR163, DtePsn + 1);
                    AdjDta = Tmpr.Substring(DtePsn + 1, DteEnd - DtePsn - 1);
                    if (ZalriRix.DateUtilities.MBDate.MbIsDate(AdjDta))
                    {
                        Tmpr = Tmpr.Substring(0, Math.Min(Tmpr.Length, DtePsn)) + ZalriRix.DateUtilities.MBDate.Date2Num(AdjDta).ToString() + Tmpr.Substring(DtePsn + 12);
                    }
                    else
                    {
                        // When MbIsDate rejects the text between the markers, the whole marked
                        // span, markers included, is dropped.
                        Tmpr = Tmpr.Substring(0, Math.Min(Tmpr.Length, DtePsn)) + Tmpr.Substring(DteEnd + 1);
                    }
                    DtePsn = Tmpr.IndexOf(GlobalValues.CHR163);
                }
                // Text values carry CHR164 markers and go to Rpt_Evl_Wrd. Everything else is
                // handled as numbers.
                if (Tmpr.IndexOf(GlobalValues.CHR164) >= 0)
                {
                    Tmpr2 = Rpt_Evl_Wrd(Tmpr);
                }
                else
                {
                    Tmpr = Tmpr.Replace(GlobalValues.CHR166, string.Empty);
                    // Commas are removed, so a value such as 1,250 reaches the evaluator as 1250.
                    Tmpr = Tmpr.Replace(",", "");
                    // An operator with nothing on one side gets a 0 operand. For example, "=5"
                    // becomes "0=5". An empty span becomes "0", because the first character of an
                    // empty string is "", and "=><".IndexOf("") is 0.
                    if ("=><".IndexOf(Tmpr.Trim().Substring(0, Math.Min(Tmpr.Trim().Length, 1))) >= 0)
                        Tmpr = "0" + Tmpr;
                    if ("=><".IndexOf(Tmpr.Trim().Substring(Tmpr.Trim().Length - Math.Min(Tmpr.Trim().Length, 1))) >= 0)
                        Tmpr = Tmpr + "0";

                    // Empty calls compared with zero become fixed comparisons: "()= 0" becomes the
                    // true "0=0", and "()<> 0" becomes the false "1=0". An empty quoted string
                    // counts as 0.
                    Tmpr = Tmpr.Replace("()= 0", "0=0");
                    Tmpr = Tmpr.Replace("()<> 0", "1=0");
                    Tmpr = Tmpr.Replace("\"\"", "0");

                    // A span in which Str_Ins_Tbl finds an arithmetic sign is computed by
                    // Evaluate. Any other span is treated as a comparison.
                    if (MBString.Str_Ins_Tbl(1, Tmpr, "+-*/") != -1)
                    {
                        Tmpr2 = MBString.Evaluate(ref Tmpr).ToString().Trim();
                    }
                    else
                    {
                        Tmpr2 = MBString.Compare(Tmpr);
                    }
                }
                // A bracketed span outside an IF is replaced together with its parentheses. The
                // scan resumes one character before the end of the inserted result, so an operator
                // that follows right after it is still found.
                if (ClcExp[BgnPar].ToString() == "(" && ClcExp[EndPar].ToString() == ")" && !IfsFnd)
                {
                    ClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, BgnPar)) + Tmpr2 + ClcExp.Substring(EndPar + 1);
                    BgnPsn = VrBgn + Tmpr2.Length - 1;
                    EqlLcn = Rpt_Vld_Opr(ClcExp, BgnPsn);
                    continue;
                }

                // Inside an IF, the characters at BgnPar and EndPar stay and only the text between
                // them is replaced. For example, "IF(3>2)THEN" keeps its parentheses around the
                // comparison result, so the IF keeps its shape.
                if (IfsFnd)
                {
                    ClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, BgnPar + 1)) + Tmpr2 + ClcExp.Substring(EndPar);
                }
                else
                {
                    ClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, BgnPar)) + Tmpr2 + ClcExp.Substring(EndPar + 1);
                }

                BgnPsn = VrBgn + Tmpr2.Length;
                EqlLcn = Rpt_Vld_Opr(ClcExp, BgnPsn);
            }
        }

        /// <summary>
        /// Replaces each field named in the comma-separated FldStr with its value. The i-th name in
        /// FldStr takes FldDta[i], counted from 1, so FldDta[0] is never read. Dates are wrapped in
        /// CHR163, numbers in BrkChr and other text in CHR164, which is how Rpt_Exp_Str later tells
        /// them apart. When a controller is given, the drill-down data is updated as well.
        /// </summary>
        private static void Rpt_Rpc_Fld(ref string ClcExp, string FldStr, string[] FldDta, string BrkChr, string calcName, ref Controller drillDownController)
        {
            // With no data array, the expression is left unchanged.
            if (null == FldDta)
            {
                return;
            }
            DataAccess.MiddleMan.FldPrp VarPrp = new DataAccess.MiddleMan.FldPrp();
            string VarFld;
            int Index;
            string Fld;
            int LclPsn;
            string Typ;
            string RtnStr = string.Empty;

            Index = 0;

            VarFld = FldStr.ToLower();
            // Recs/Fields must be replaced before the Replacement(s) are needed
            if (drillDownController != null)
            {
                CalcProcessing.ReplaceRecnumFields(drillDownController, FldStr, FldDta, calcName);
            }
            while (VarFld.Length > 0)
            {
                // Str_Nxt_Stx takes the next name off VarFld, which is a lower-cased copy. Index
                // then moves to the matching slot in FldDta.
                Fld = MBString.Str_Nxt_Stx(ref VarFld, ",");
                Index++;
                // Both sides are lower-cased, so matching ignores case. LclPsn is one-based, and 0
                // means the field is not present.
                LclPsn = (ClcExp.ToLower().IndexOf(Fld) + 1);
                while (LclPsn > 0)
                {
                    if (FldDta[Index] == null)
                    {
                        FldDta[Index] = "";
                    }
                    // Only names in "table.field" form, with '.' at index 6, have their type
                    // looked up with Dbs_Get_Prp_New. All other names fall through to the text
                    // case.
                    if (Fld.Length >= 7 && Fld[6].ToString() == ".")
                    {
                        DataAccess.MiddleMan.Dbs_Get_Prp_New(ref Fld, ref VarPrp);
                        Typ = VarPrp.FldTyp;
                    }
                    else
                    {
                        Typ = "";
                    }
                    switch (Typ)
                    {
                        case "D":
                            // A blank date becomes an empty pair of CHR163 markers. A value that
                            // already holds a marker is not wrapped a second time.
                            if (FldDta[Index].Length == 0)
                            {
                                RtnStr = GlobalValues.CHR163.ToString() + GlobalValues.CHR163.ToString();
                            }
                            else
                            {
                                if (FldDta[Index].IndexOf(GlobalValues.CHR163) + 1 == 0)
                                {
                                    RtnStr = GlobalValues.CHR163 + FldDta[Index] + GlobalValues.CHR163;
                                }
                            }
                            break;
                        case "N":
                            // A value that Str_Num_Val reads as zero is written as 0, so an empty
                            // numeric field still gives the evaluator an operand.
                            if (MBString.Str_Num_Val(FldDta[Index]) == 0)
                            {
                                RtnStr = BrkChr + "0" + BrkChr;
                            }
                            else
                            {
                                RtnStr = BrkChr + FldDta[Index] + BrkChr;
                            }
                            if (drillDownController != null)
                            {
                                CalcProcessing.ReplaceFieldInCalcFieldData(drillDownController, Fld, FldDta[Index], calcName);
                            }
                            break;
                        default:
                            // Image fields ending in "imgfle" store a bare file name. The name is
                            // expanded by Rpt_Img_Pth to a full path before it is wrapped as text.
                            if (Fld.EndsWith("imgfle"))
                            {
                                if (FldDta[Index].Length == 0)
                                {
                                    RtnStr = GlobalValues.CHR164.ToString() + GlobalValues.CHR164.ToString();
                                }
                                else
                                {
                                    if (FldDta[Index].IndexOf(GlobalValues.CHR164) + 1 == 0)
                                    {
                                        RtnStr = GlobalValues.CHR164 + Rpt_Img_Pth(Fld, FldDta[Index]) + GlobalValues.CHR164;
                                    }
                                }
                            }
                            else
                            {
                                if (FldDta[Index].Length == 0)
                                {
                                    RtnStr = GlobalValues.CHR164.ToString() + GlobalValues.CHR164.ToString();
                                }
                                else
                                {
                                    if (FldDta[Index].IndexOf(GlobalValues.CHR164) + 1 == 0)
                                    {
                                        RtnStr = GlobalValues.CHR164 + FldDta[Index] + GlobalValues.CHR164;
                                    }
                                }
                            }
                            break;
                    }
                    // Splices RtnStr over the field name. Example: ClcExp "acrinv.amount*2", a
                    // numeric value of 150 and an empty BrkChr give LclPsn 1, "" + "150" + "*2",
                    // so the result is "150*2".
                    ClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, LclPsn - 1)) + RtnStr + ClcExp.Substring(LclPsn + Fld.Length - 1);
                    // The next search starts one character into the value just inserted, so the
                    // rest of the expression is searched for further uses of the same field.
                    LclPsn = ClcExp.ToLower().IndexOf(Fld, LclPsn) + 1;
                }
            }
        }

        /// <summary>
        /// Same as the full overload, with no calculation name.
        /// </summary>
        private static void Rpt_Rpc_Fld(ref string ClcExp, string FldStr, string[] FldDta, string BrkChr, ref Controller drillDownController)
        {
            Rpt_Rpc_Fld(ref ClcExp, FldStr, FldDta, BrkChr, string.Empty, ref drillDownController);
        }
        /// <summary>
        /// Same as the full overload, without drill-down updates.
        /// </summary>
        private static void Rpt_Rpc_Fld(ref string ClcExp, string FldStr, string[] FldDta, string BrkChr)
        {
            Controller controller = null;
            Rpt_Rpc_Fld(ref ClcExp, FldStr, FldDta, BrkChr, string.Empty, ref controller);
        }
        /// <summary>
        /// Same as the full overload, with numbers left unwrapped and no drill-down.
        /// </summary>
        private static void Rpt_Rpc_Fld(ref string ClcExp, string FldStr, string[] FldDta)
        {
            Controller controller = null;
            Rpt_Rpc_Fld(ref ClcExp, FldStr, FldDta, string.Empty, string.Empty, ref controller);
        }

        /// <summary>
        /// Replaces each variable tag of the form "{name[T]}" in ClcExp, where T is D, N, P, S or
        /// *. The values come from GlobalValues.VarDta, matched by each name's position in
        /// GlobalValues.VarLst. Tags whose name is not in VarLst are removed.
        /// </summary>
        private static void Rpt_Rpc_Var(ref string ClcExp)
        {
            string FldO = string.Empty;
            int Cnt, Psn, ECt;
            int Psn2;
            string Fld, Pt;
            int Ln1;

            // The period date variable is filled first. When a period and year are selected,
            // prddte is the calendar date of that period; otherwise it stays empty.
            if (ClcExp.IndexOf("{prddte[D]}") >= 0)
            {
                var prddte = string.Empty;

                if (ReportObjects.PeriodYearSelection1.Length > 0)
                {
                    int fiscalPeriod;
                    int fiscalYear;
                    GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out fiscalPeriod, out fiscalYear);
                    DateTime periodDate = GetCalendarDateForPeriod(fiscalYear, fiscalPeriod);
                    prddte = ZalriRix.DateUtilities.MBDate.FormatDate(periodDate);
                }
                if (GlobalValues.VarLst.IndexOf("prddte") >= 0)
                {
                    // The slot number is one more than the count of commas before the name. For
                    // example, VarLst "{a[N]},{prddte[D]}" gives one comma in "{a[N]},{p", so the
                    // value goes to VarDta[2].
                    Cnt = MBString.Str_Ins_Cnt(GlobalValues.VarLst.Substring(0, Math.Min(GlobalValues.VarLst.Length, GlobalValues.VarLst.IndexOf("prddte") + 1)), ",") + 1;
                    // When prddte is the only variable, VarDta is recreated with two slots, so
                    // that slot 1 exists.
                    if (GlobalValues.VarLst == "{prddte[D]}")
                    {
                        GlobalValues.VarDta = new string[2];
                        GlobalValues.VarDta[1] = prddte;
                    }
                    else
                    {
                        GlobalValues.VarDta[Cnt] = prddte;
                    }
                }
            }

            Psn = 1;
            while (ClcExp.IndexOf("[D]") >= 0 || ClcExp.IndexOf("[N]") >= 0 || ClcExp.IndexOf("[P]") >= 0 || ClcExp.IndexOf("[S]") >= 0 || ClcExp.IndexOf("[*]") >= 0)
            {
                // The tag is found from its closing "]}": one past what Str_Ins_TbB returns for
                // '{' is the start of the name, and Psn2 is its '['.
                ECt = ClcExp.IndexOf("]}", Psn);
                Psn = MBString.Str_Ins_TbB(ECt, ClcExp, "{") + 1;
                Psn2 = ClcExp.IndexOf("[", Psn);
                Fld = ClcExp.Substring(Psn, Psn2 - Psn);
                Pt = ClcExp[Psn2 + 1].ToString();
                if (Pt == "P")
                {
                    if (ReportObjects.PeriodYearSelection1.Length > 0)
                    {
                        // A [P] tag with a period and year selected is treated as a period
                        // condition. The nearest "actper" or "actprd" before the tag is taken as
                        // the field being compared.
                        string checkFieldData = ClcExp.Substring(0, Math.Min(ClcExp.Length, Psn - 1));
                        int periodMemberVarStarts = checkFieldData.ToLower().LastIndexOf("actper");
                        if (periodMemberVarStarts == -1)
                        {
                            periodMemberVarStarts = checkFieldData.ToLower().LastIndexOf("actprd");
                        }
                        // Takes the 13-character "table.field" name that ends in actper or actprd.
                        // The text between the field and the tag is the source passed to
                        // GetPeriodYearCriteria.
                        string field = checkFieldData.Substring(periodMemberVarStarts - 7, 13);

                        string source = checkFieldData.Substring(periodMemberVarStarts + 6).Trim();

                        string value = GetPeriodYearCriteria(field, source, ReportObjects.PeriodYearSelection1);
                        // Replaces everything from the field name through "[P]}" (Psn2 + 4) with
                        // the criteria that GetPeriodYearCriteria returns.
                        ClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, periodMemberVarStarts - 7)) + value + ClcExp.Substring(Psn2 + 4);
                    }
                    else
                    {
                        for (Ln1 = 1; Ln1 <= 15; Ln1++)
                        {
                            if (ReportObjects.DataField1[Ln1].EndsWith("actper") && ReportObjects.IsVisible1[Ln1])
                            {
                                ClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, Psn - 1)) + MBString.Str_Num_Val(ReportObjects.Selection1[Ln1]).ToString() + ClcExp.Substring(Psn2 + 4);
                            }
                        }
                    }
                }
                if (GlobalValues.VarLst.IndexOf(Fld) >= 0)
                {
                    Cnt = MBString.Str_Ins_Cnt(GlobalValues.VarLst.Substring(0, Math.Min(GlobalValues.VarLst.Length, GlobalValues.VarLst.IndexOf(Fld) + 1)), ",") + 1;
                    switch (Pt)
                    {
                        case "D":
                            FldO = GlobalValues.CHR163 + GlobalValues.VarDta[Cnt] + GlobalValues.CHR163;
                            break;
                        case "N":
                            FldO = MBString.Str_Num_Val(GlobalValues.VarDta[Cnt]).ToString();
                            break;
                        case "P":
                            // A [P] tag sets no new text, so FldO still holds whatever an earlier
                            // tag in this call set, or empty.
                            break;
                        default:
                            FldO = GlobalValues.CHR164 + GlobalValues.VarDta[Cnt] + GlobalValues.CHR164;
                            break;
                    }
                    if (Fld.Length != 0)
                    {
                        // The length check matters: IndexOf on an empty name always finds 0, so
                        // the loop would never end.
                        while (ClcExp.IndexOf(Fld) >= 0)
                        {
                            // Cuts from the '{' one character before the name to just past "[T]}",
                            // four characters after it. For example, "{qty[N]}" with VarDta value
                            // "7" becomes "7".
                            ClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, ClcExp.IndexOf(Fld) + 1 - 2)) + FldO + ClcExp.Substring(ClcExp.IndexOf(Fld) + 1 + Fld.Length + 3);
                        }
                    }
                }
                else
                {
                    // A variable that is not in VarLst has no value, so its tag is removed.
                    string VarTag = "{" + Fld + "[" + Pt + "]}";
                    ClcExp = ClcExp.Replace(VarTag, string.Empty);
                }
            }
        }

        /// <summary>
        /// Adds up the margin item of each listed report line and passes the total to Rpt_Pge_Fed.
        /// LinNum is a comma-separated list of indexes into RptLns. From each line, Str_Nxt_Str is
        /// called with 3 on its tab-separated items to pick the margin value.
        /// </summary>
        public static void Rpt_Wid_Orp(Connection connection, string LinNum, string[] RptLns,
            string RptHdr, ref string DtlTxt, ref int TxtHgt)
        {
            int CumMrg, RowWid;
            string RptOrp;

            CumMrg = 0;
            while (LinNum.Length > 0)
            {
                RowWid = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref LinNum, ","));
                RptOrp = RptLns[RowWid];
                CumMrg = (int)(CumMrg + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptOrp, "\t")));
            }
            Rpt_Pge_Fed(connection, CumMrg, RptHdr, ref DtlTxt, ref TxtHgt);
        }

        /// <summary>
        /// Wraps Txt to Sze characters per line, breaking at the last Ech character that fits, then
        /// at the last space, and otherwise at exactly Sze characters. When the result has more
        /// than one CrtLnf, only the first two lines are kept, with "..." added.
        /// </summary>
        public static void Rpt_Sze_Txt(int Sze, ref string Txt, string Ech)
        {
            string AdjStr, TmpStr;
            int ECt;
            string Tmpr = string.Empty;

            AdjStr = Txt;
            while (AdjStr.Length > 0)
            {
                TmpStr = MBString.Str_Nxt_Str(1, ref AdjStr, GlobalValues.CrtLnf);
                if (TmpStr.Length > Sze)
                {
                    ECt = TmpStr.Length;
                    // Walks back from the end to the last Ech at a one-based position of Sze or
                    // less. Reaching 1 means no usable break point was found.
                    while (ECt > 1)
                    {
                        if (ECt <= Sze && TmpStr.Substring(ECt - 1)[0] == Ech[0])
                        {
                            break;
                        }
                        ECt--;
                    }
                    if (ECt > 1)
                    {
                        Tmpr = Tmpr + TmpStr.Substring(0, Math.Min(TmpStr.Length, ECt - 1)) + GlobalValues.CrtLnf;
                        // The text before the break is emitted. The remainder after the break goes
                        // back in front of the unread text, joined by Ech, so it is wrapped again.
                        // Example: Sze 10, Ech " " and "hello world again" emit "hello" and
                        // requeue "world again ".
                        AdjStr = TmpStr.Substring(ECt) + Ech + AdjStr;
                    }
                    else
                    {
                        // The fallback search looks for a space at one-based positions Sze down to
                        // 1.
                        for (int k = Sze; k >= 1; k--)
                        {
                            if (TmpStr[k - 1].ToString() == " ")
                            {
                                ECt = k;
                                break;
                            }
                        }
                        // With no space found, ECt is still 1, and the line is broken at Sze.
                        if (ECt > 1 || Sze < 1)
                        {
                            Tmpr = Tmpr + TmpStr.Substring(0, Math.Min(TmpStr.Length, ECt - 1)) + GlobalValues.CrtLnf;
                            AdjStr = TmpStr.Substring(ECt) + Ech + AdjStr;
                        }
                        else
                        {
                            // A hard break cuts exactly Sze characters and requeues the rest.
                            Tmpr = Tmpr + TmpStr.Substring(0, Sze) + GlobalValues.CrtLnf;
                            AdjStr = TmpStr.Substring(Sze) + Ech + AdjStr;
                        }
                    }
                }
                else
                {
                    Tmpr = Tmpr + TmpStr + GlobalValues.CrtLnf;
                }
            }
            // Two lines are kept by splitting on "\r". The second piece ends in "..." to show that
            // text was cut.
            if (MBString.Str_Ins_Cnt(Tmpr, GlobalValues.CrtLnf) > 1)
            {
                Txt = MBString.Str_Nxt_Str(1, ref Tmpr, "\r") + "\r";
                Txt = Txt + MBString.Str_Nxt_Str(1, ref Tmpr, "\r") + "...";
            }
            else
            {
                Txt = Tmpr;
            }
        }

        /// <summary>
        /// Returns the index of the first Detail object on the given row. It returns 0 both when
        /// that object is first in the list and when no object matches.
        /// </summary>
        public static int Rpt_Fnd_Det(int PagNum, List<PageObject> ObjDta)
        {
            int id = 0;
            for (int k = 0; k < ObjDta.Count; k++)
            {
                if (ObjDta[k].Type == PageObject.eElementType.Detail && ObjDta[k].Row == PagNum)
                {
                    id = k;
                    break;
                }
            }
            return id;
        }

        /// <summary>
        /// Formats NumStr with FmtStr after turning every character after the decimal point into
        /// '0', and left-pads with spaces to the format's length. FmtStr is rewritten for the
        /// caller. Example: "#,##0.##" becomes "#,##0.00", and 5 becomes "    5.00".
        /// </summary>
        public static string FUsing(string NumStr, ref string FmtStr)
        {
            string Rslts;
            int DecLoc;

            DecLoc = (FmtStr.IndexOf('.') + 1);
            if (DecLoc > 0)
            {
                FmtStr = FmtStr.Substring(0, Math.Min(FmtStr.Length, DecLoc)) + new String('0', FmtStr.Length - DecLoc);
            }
            Rslts = MBString.Str_Num_Exp(NumStr).ToString(FmtStr);
            if (Rslts.Length < FmtStr.Length)
            {
                Rslts = new String(' ', (FmtStr.Length - Rslts.Length)) + Rslts;
            }
            return Rslts;
        }

        /// <summary>
        /// Collects into FldStr and TblStr, through Rpt_Add_Fld, the database fields that the first
        /// RptObj text and picture objects use. Only fields from tables named in FdTbNm are
        /// collected. Plain fields are added directly. Calculation fields are looked up in ClcFld,
        /// and the fields in their [SELECT ...] statements and expressions are added. Numeric
        /// fields with no format also get a decimal display format.
        /// </summary>
        public static void Rpt_Fld_Chk(List<PageObject> ObjPrp, int RptObj, ref string FldStr, ref string TblStr, string ClcFld, ref string FdTbNm)
        {
            DataAccess.MiddleMan.FldPrp HldPrp = new DataAccess.MiddleMan.FldPrp();
            string HldFld, RptFld, FndTbl, ClcStr, TmpStr, WrkFld;
            StringBuilder ClcFlt = new StringBuilder(); ClcFlt.Append(string.Empty);
            int ECt;
            if (ClcFld.Contains(GlobalValues.CHR165))
            {
                ClcFld = StripOutDisplayedName(ClcFld);
            }
            for (int k = 0; k < RptObj; k++)
            {
                if (ObjPrp[k].Type == PageObject.eElementType.Text || ObjPrp[k].Type == PageObject.eElementType.Picture)
                {
                    // Only 13-character texts can be a "table.field" or calculation name.
                    if (ObjPrp[k].Text.Trim().Length == 13)
                    {
                        HldFld = ObjPrp[k].Text.Trim().ToLower();
                        if (ZalriRix.DataAccess.DataDefs.IsValidField(HldFld))
                        {
                            DataAccess.MiddleMan.Dbs_Get_Prp_New(ref HldFld, ref HldPrp);
                            // For example, a numeric field with two decimals and no format gets
                            // "#,###,###,##0.00". Fields with 3 decimals are left alone.
                            if (HldPrp.FldTyp == "N" && HldPrp.FldDec > 1 && HldPrp.FldDec != 3 && ObjPrp[k].Format == "")
                            {
                                ObjPrp[k].Format = @"#,###,###,##0." + new string('0', HldPrp.FldDec);
                            }
                            FndTbl = HldFld.Substring(0, Math.Min(HldFld.Length, 6)).ToLower();
                            if (FdTbNm.ToLower().IndexOf(FndTbl) >= 0)
                            {
                                Rpt_Add_Fld(HldFld, ref FldStr, ref TblStr);
                            }
                        }
                        else if (HldFld[6].ToString() == "^" || HldFld[6].ToString() == "`")
                        {
                            // Characters '^' and '`' at index 6 mark a calculation field. Its
                            // definition is found in ClcFld by name, ignoring case.
                            if (ClcFld.ToLower().IndexOf(HldFld.ToLower()) >= 0)
                            {
                                // Skips the 13-character name and its separator. The next
                                // tab-separated item is the report field, and the one after it is
                                // the expression.
                                TmpStr = ClcFld.Substring(ClcFld.ToLower().IndexOf(HldFld.ToLower()) + 14);
                                RptFld = MBString.Str_Nxt_Stx(ref TmpStr, "\t");
                                ClcStr = MBString.Str_Nxt_Stx(ref TmpStr, "\t").Trim();
                                ClcFlt = new StringBuilder("");
                                while (ClcStr.ToUpper().IndexOf("[SELECT") >= 0)
                                {
                                    // Text before a [SELECT that starts past the 13th character is
                                    // kept in ClcFlt, so its fields are still scanned after the
                                    // statements.
                                    if (ClcStr.ToUpper().IndexOf("[SELECT") + 1 > 13)
                                    {
                                        ClcFlt.Append(ClcStr.Substring(0, Math.Min(ClcStr.Length, ClcStr.ToUpper().IndexOf("[SELECT"))) + " ");

                                    }
                                    ClcStr = ClcStr.Substring(ClcStr.ToUpper().IndexOf("[SELECT"));
                                    // The statement runs to the first ']'. When that ']' closes a
                                    // three-character tag such as "[D]", the end moves on to the
                                    // next ']', so variable tags inside the statement stay in it.
                                    ECt = ClcStr.IndexOf(']') + 1;
                                    while (ClcStr[ECt - 3].ToString() == "[") ECt = ClcStr.IndexOf("]", Math.Min(ClcStr.Length, ECt)) + 1;
                                    TmpStr = ClcStr.Substring(0, Math.Min(ClcStr.Length, ECt));
                                    Rpt_Sql_Fld(TmpStr, ref HldFld, ref FldStr, ref TblStr, FdTbNm);
                                    ClcStr = ClcStr.Substring(Math.Min(ClcStr.Length, ECt + 1));
                                }
                                if (ClcFlt.ToString().Length > 0)
                                {
                                    ClcStr = ClcStr + ClcFlt.ToString();
                                    ClcFlt = new StringBuilder("");
                                }
                                while (ClcStr.Length > 0)
                                {
                                    // Splits the rest on '.', joining the last six characters
                                    // before each dot with the first six after it. For example,
                                    // "x+acrinv.amount*2" gives "acrinv.amount". That field is
                                    // added when it is valid and its table is in FdTbNm.
                                    WrkFld = MBString.Str_Nxt_Stx(ref ClcStr, ".");
                                    if (WrkFld.Length > 5 && ClcStr.Length > 5)
                                    {
                                        HldFld = WrkFld.Substring(WrkFld.Length - Math.Min(WrkFld.Length, 6)) + "." + ClcStr.Substring(0, Math.Min(ClcStr.Length, 6));
                                        FndTbl = HldFld.Substring(0, Math.Min(HldFld.Length, 6)).ToLower();
                                        if (FdTbNm.ToLower().IndexOf(FndTbl) >= 0 && ZalriRix.DataAccess.DataDefs.IsValidField(HldFld))
                                        {
                                            Rpt_Add_Fld(HldFld, ref FldStr, ref TblStr);
                                        }
                                    }
                                }
                            }//if clcfld.tolo...
                        }// else if hldfld....
                    }// if ( ObjPrp[k]....
                }// if(ObjPrp[k].Type....
            }// for (int k = 0....
        }// Rpt_Fld_Chk..

        /// <summary>
        /// Returns a comma-separated list of calculation fields whose SQL statements fail
        /// IsValidSqlCalc. It checks the text objects' calculations defined in GlobalValues.FrmClc
        /// and, when GlobalValues.RepClc has SQL, the calculations referenced from the report
        /// lines.
        /// </summary>
        public static string InvalidSqlCalcs(List<PageObject> ObjPrp, int RptObj, string[] RptLns)
        {
            string HldFld, FndTbl, ClcStr, TmpStr, ClcTmp, WrkFld, RtnVal;
            StringBuilder NotVldClcs = new StringBuilder(); NotVldClcs.Append(string.Empty);
            string ClcFld;
            HldFld = "";
            FndTbl = "";
            ClcStr = "";
            TmpStr = "";
            ClcTmp = "";
            WrkFld = "";
            RtnVal = "";
            ClcFld = "";

            ClcFld = GlobalValues.FrmClc;
            for (int k = 0; k < RptObj; k++)
            {
                if (ObjPrp[k].Type == PageObject.eElementType.Text && ObjPrp[k].Text.Trim().Length == 13)
                {
                    HldFld = ObjPrp[k].Text.Trim().ToLower();
                    if (HldFld[6].ToString() == "^" || HldFld[6].ToString() == "`")
                    {
                        if (ClcFld.ToLower().IndexOf(HldFld.ToLower()) >= 0)
                        {
                            TmpStr = ClcFld.Substring(ClcFld.ToLower().IndexOf(HldFld.ToLower()) + 14);
                            // As in Rpt_Fld_Chk, the second tab-separated item after the name is
                            // the expression to check.
                            WrkFld = MBString.Str_Nxt_Stx(ref TmpStr, "\t"); ClcStr = MBString.Str_Nxt_Stx(ref TmpStr, "\t").Trim();
                            if (!IsValidSqlCalc(ClcStr))
                            {
                                NotVldClcs.Append(HldFld.Trim() + ", ");
                            }
                        }
                    }
                }
            }

            if (GlobalValues.RepClc.Length > 0)
            {
                // if the custom file is not visual, then we have to scan the RepClc field.
                if (GlobalValues.RepClc.ToLower().IndexOf("[select") > -1)
                {
                    int PrnPsn = 0;
                    string RptStr;
                    string HldVar;
                    string HldFmr;
                    string ClcFmr;
                    int FndFld;

                    // Scan for Use of Custom Database Fields
                    for (int k = 1; k < RptLns.Length; k++)
                    {
                        RptStr = RptLns[k];
                        // Lines that hold "cp^" or "ap^", or that are a 13-character "cmpany"
                        // field name, are skipped.
                        if ((RptStr.ToLower().IndexOf("cp^") < 0) && (RptStr.ToLower().IndexOf("ap^") < 0) &&
                            !(RptStr.Substring(0, Math.Min(RptStr.Length, 6)).ToLower() == "cmpany" &&
                            RptStr.Length == 13))
                        {
                            // Rpt_Fnd_Clc returns the position of the six-character name after a
                            // calculation marker. Seven characters before it is the start of the
                            // 13-character calculation name.
                            PrnPsn = Rpt_Fnd_Clc(RptStr);
                            while (PrnPsn > 0)
                            {
                                HldVar = RptStr.Substring(PrnPsn, 6).Trim().ToLower();
                                HldFmr = RptStr.Substring((PrnPsn - 7), 13).Trim().ToLower();
                                FndFld = GlobalValues.RepClc.ToLower().IndexOf(HldFmr + "\t") + 1;
                                // A match must start RepClc or follow a tab, so a name that only
                                // ends another entry is ignored.
                                if (FndFld > 1)
                                {
                                    if (GlobalValues.RepClc[(FndFld - 2)].ToString() != "\t")
                                    {
                                        FndFld = 0;
                                    }
                                }
                                if (FndFld > 0)
                                {
                                    ClcFmr = GlobalValues.RepClc.Substring((FndFld - 1));
                                    ClcFld = MBString.Str_Nxt_Str(3, ref ClcFmr, "\t");
                                    if (ClcFld.ToLower().IndexOf("[select") > -1)
                                    {
                                        if (!IsValidSqlCalc(ClcFld))
                                        {
                                            NotVldClcs.Append(HldFmr.Trim() + ", ");
                                        }
                                    }
                                }
                                // The reference just checked is overwritten with " replace ", so
                                // the next Rpt_Fnd_Clc call finds the following one.
                                RptStr = (RptStr.Substring(0, Math.Min(RptStr.Length, PrnPsn - 7))) + " replace " + RptStr.Substring(PrnPsn + 6);
                                int lstPsn = 0;
                                lstPsn = PrnPsn;
                                PrnPsn = Rpt_Fnd_Clc(RptStr);
                                // If Rpt_Fnd_Clc returns the same position again, the loop stops
                                // rather than repeat forever.
                                if (lstPsn == PrnPsn) break;
                            }
                        }
                    }
                }
            }
            // Each entry was added with ", ", so after Trim the list still ends in a comma.
            // GetSqlErrorMessage strips that comma.
            RtnVal = NotVldClcs.ToString().Trim();
            return RtnVal;
        }

        /// <summary>
        /// Builds the message for a list from InvalidSqlCalcs. It uses singular or plural wording
        /// from the item count, and says where the names were found. For example, two names found
        /// only in FrmClc give "fields found in the form design have SQL statements that are not
        /// valid: a, b".
        /// </summary>
        public static string GetSqlErrorMessage(string invalidCalcs)
        {
            int icf;
            string ick;
            string ice;
            string msg;
            bool fndFile = false;
            bool fndArea = false;

            icf = 0;
            ick = invalidCalcs;
            while (ick.Length > 0)
            {
                ice = MBString.Str_Nxt_Stx(ref ick, ",").Trim();
                // Names are matched against lower-cased text, and InvalidSqlCalcs stores them
                // lower-cased.
                if (GlobalValues.RepClc.ToLower().IndexOf(ice) > -1)
                {
                    fndFile = true;
                }
                if (GlobalValues.FrmClc.ToLower().IndexOf(ice) > -1)
                {
                    fndArea = true;
                }
                icf++;
            }
            if (icf > 1)
            {
                msg = "fields found ";
            }
            else
            {
                msg = "field found ";
            }



            // A name found in neither place is reported as being in the custom report file.
            if (fndFile && fndArea)
            {
                msg = msg + "in both the custom report file and form design ";
            }
            else if (fndArea)
            {
                msg = msg + "in the form design ";
            }
            else
            {
                msg = msg + "in the custom report file ";
            }

            if (icf > 1)
            {
                msg = msg + "have SQL statements that are not valid: ";
            }
            else
            {
                msg = msg + "has a SQL statement that is not valid: ";
            }

            // remove the trailing comma (,)
            invalidCalcs = invalidCalcs.Substring(0, invalidCalcs.Length - 1).TrimEnd();

            msg = msg + invalidCalcs;
            return msg;
        }


        /// <summary>
        /// Packs one calculation into a record: field, description, the expression with its [SELECT
        /// ...] statements taken out, then each statement, all tab-separated and ended by CHR165.
        /// SqlCalcsAreValid reads this layout. An expression with no statement gives an empty
        /// string.
        /// </summary>
        public static string GetSqlStatements(string calcField, string calcDesc, string calcExpr)
        {
            int ECt;
            StringBuilder HldSlt = new StringBuilder(); HldSlt.Append(string.Empty);
            HldSlt = new StringBuilder("");
            string TmpStr;

            string RtnVal;
            StringBuilder SqlJunk = new StringBuilder(); SqlJunk.Append(string.Empty);
            RtnVal = "";
            TmpStr = "";
            while (calcExpr.ToUpper().IndexOf("[SELECT") >= 0)
            {
                if (calcExpr.ToUpper().IndexOf("[SELECT") + 1 > 13)
                {
                    HldSlt.Append(calcExpr.Substring(0, Math.Min(calcExpr.Length, calcExpr.ToUpper().IndexOf("[SELECT"))) + " ");
                }
                calcExpr = calcExpr.Substring(calcExpr.ToUpper().IndexOf("[SELECT"));
                // As in Rpt_Fld_Chk, a ']' that closes a "[X]" tag extends the statement. The ECt
                // > 2 check keeps the index in range.
                ECt = calcExpr.IndexOf(']') + 1;
                while (ECt > 2 && calcExpr[ECt - 3].ToString() == "[") ECt = calcExpr.IndexOf("]", Math.Min(calcExpr.Length, ECt)) + 1;
                // A statement with no closing ']' takes the rest of the expression.
                if (ECt == 0) ECt = calcExpr.Length;
                TmpStr = TmpStr + calcExpr.Substring(0, Math.Min(calcExpr.Length, ECt)) + "\t";
                calcExpr = calcExpr.Substring(Math.Min(calcExpr.Length, ECt + 1));
            }

            if ((TmpStr.ToString().Length) > 0)
            {
                SqlJunk.Append(calcField + "\t" + calcDesc + "\t" + calcExpr + "\t" + TmpStr + GlobalValues.CHR165);
            }
            RtnVal = SqlJunk.ToString();
            return RtnVal;
        }





        /// <summary>
        /// Checks every statement in a list of CHR165-ended records built by GetSqlStatements, and
        /// returns false if any fails IsValidSqlCalc. Every statement is checked; the loop does not
        /// stop at the first failure.
        /// </summary>
        public static bool SqlCalcsAreValid(string sqlCalcs)
        {
            bool RtnVal;
            string FldNme;
            string FldDsc;
            string FldAtr;
            string CalcExp;

            RtnVal = true;
            while (sqlCalcs.Length > 0)
            {
                string RecStr = MBString.Str_Nxt_Stx(ref sqlCalcs, GlobalValues.CHR165);
                // The third item, read as FldAtr, is the leftover expression in a GetSqlStatements
                // record. Every item after it is a statement.
                FldNme = MBString.Str_Nxt_Stx(ref RecStr, "\t"); FldDsc = MBString.Str_Nxt_Stx(ref RecStr, "\t"); FldAtr = MBString.Str_Nxt_Stx(ref RecStr, "\t");
                while (RecStr.Length > 0)
                {
                    CalcExp = MBString.Str_Nxt_Stx(ref RecStr, "\t");
                    if (!IsValidSqlCalc(CalcExp))
                    {
                        RtnVal = false;
                    }
                }
            }
            return RtnVal;

        }

        /// <summary>
        /// Checks that each valid "table.field" in a where clause uses a table named in
        /// queryTables, which is matched as a substring without case. A name that is not a valid
        /// field but has a custom table prefix is reported through missingCustomField. When there
        /// are several, the last one is kept.
        /// </summary>
        public static bool IsValidWhereClause(string whereClause, string queryTables, out string missingCustomField)
        {
            bool RtnVal;

            string TmpStr;
            string ErrStr;
            string HldFld;
            string WrkFld;
            int Pis;
            int Spc;

            RtnVal = true;
            TmpStr = "";
            ErrStr = "";
            HldFld = "";
            WrkFld = "";
            Pis = 0;
            Spc = 0;

            missingCustomField = string.Empty;
            if (whereClause.Length > 0)
            {
                if (whereClause.Length > 12)
                {
                    // The search starts at index 6, since a field needs six table characters
                    // before its dot.
                    Pis = whereClause.IndexOf(".", 6);
                    while (Pis > 0)
                    {
                        // Takes up to 13 characters starting six before the dot. For example,
                        // "acrinv.amount > 0" gives "acrinv.amount". Near the end of the clause,
                        // the window is shorter.
                        HldFld = whereClause.Substring(Pis - 6, Math.Min(13, (whereClause.Length + 6 - Pis)));
                        if (ZalriRix.DataAccess.DataDefs.IsValidField(HldFld))
                        {
                            if (HldFld.IndexOf(" ", 0) == -1)
                            {
                                WrkFld = HldFld.Substring(0, Math.Min(6, HldFld.Length)).ToLower();
                                if (queryTables.ToLower().IndexOf(WrkFld) == -1)
                                {
                                    RtnVal = false;
                                }
                            }
                        }
                        else
                        {
                            // might be a custom field.
                            if (DataAccess.MiddleMan.IsUDFTableName(HldFld.Substring(0, Math.Min(HldFld.Length, 6)).ToLower()))
                            {
                                missingCustomField = HldFld;
                                RtnVal = false;
                            }
                        }
                        Pis = whereClause.IndexOf(".", Pis + 1);
                    } // Wend
                } // end if
            } // end if

            return RtnVal;
        }

        /// <summary>
        /// Checks every dot-joined name without spaces, not only valid fields. Each table missing
        /// from queryTables is added once to missingTablesInJoin. Each known field followed by an
        /// '@' value is added once to improperSpacingForTableDotFields. A field that ends the
        /// clause also makes the result false.
        /// </summary>
        public static bool IsValidWhereClause(string whereClause, List<string> queryTables,
                                        ref List<string> missingTablesInJoin,
                                        ref List<string> improperSpacingForTableDotFields)
        {
            bool RtnVal;

            string TmpStr;
            string ErrStr;
            string HldFld;
            string WrkFld;
            int Pis;
            int Spc;

            RtnVal = true;
            TmpStr = "";
            ErrStr = "";
            HldFld = "";
            WrkFld = "";
            Pis = 0;
            Spc = 0;

            if (whereClause.Length > 0)
            {
                if (whereClause.Length > 12)
                {

                    Pis = whereClause.IndexOf(".", 6);
                    while (Pis > 0)
                    {
                        HldFld = whereClause.Substring(Pis - 6, Math.Min(13, (whereClause.Length + 6 - Pis)));
                        if (HldFld.IndexOf(" ", 0) == -1)
                        {
                            WrkFld = HldFld.Substring(0, Math.Min(6, HldFld.Length)).ToLower();
                            // The six-character prefix is lower-cased and must equal an entry in
                            // queryTables exactly.
                            if (queryTables.Contains(WrkFld) == false)
                            {
                                RtnVal = false;
                                if (missingTablesInJoin.Contains(WrkFld) == false)
                                {
                                    missingTablesInJoin.Add(WrkFld);
                                }
                            }
                            else
                            {
                                // Pis + 7 is the first character after the six-character field
                                // name, so any following text starts there.
                                if (whereClause.Length > (Pis + 7))
                                {
                                    string followingText = whereClause.Substring(Pis + 7);
                                    if (followingText.TrimStart().Substring(0, 1) == "@")   //need a space after the period used as separator.
                                    {
                                        RtnVal = false;
                                        if (improperSpacingForTableDotFields.Contains(HldFld) == false)
                                        {
                                            improperSpacingForTableDotFields.Add(HldFld);
                                        }
                                    }

                                }
                                else
                                {
                                    // there's nothing after, so it's wrong.
                                    RtnVal = false;
                                }
                            }
                        }
                        Pis = whereClause.IndexOf(".", Pis + 1);
                    } // Wend
                } // end if
            } // end if

            return RtnVal;
        }



    }


}
