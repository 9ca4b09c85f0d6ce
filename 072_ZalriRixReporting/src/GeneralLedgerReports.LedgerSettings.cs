using System;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    public class GeneralLedgerReports
    {
        public static void Rpt01080021(string[] RptLns)
        {
            string[] TmpLns = new string[3];
            string RptMsg = String.Empty;
            string AllHdr;
            int TmpInt = 0;

            string AcBkYr = String.Empty;

            try
            {
                RptMsg = GlobalValues.RptHdr;
                AllHdr = GlobalValues.RptHdr;
                // TmpInt starts from the numeric values read from each header line, one
                // tab-delimited field per line, summed. The loop ends only because each pass
                // shortens AllHdr by reading a field and then the rest of the line up to
                // GlobalValues.CrtLnf.
                while (AllHdr.Length > 0)
                {
                    TmpInt = (int)(TmpInt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref AllHdr, "\t")));
                    MBString.Str_Nxt_Str(2, ref AllHdr, GlobalValues.CrtLnf);
                }

                // The two link arrays hold 18 slots so that the loop below can read indexes 1 to
                // 17; index 0 is never read.
                Decimal[] t_lgrded = new Decimal[GlobalValues.LgrDed.Length];
                Decimal[] lnk_lsned = new Decimal[18];
                Decimal[] lnk_onned = new Decimal[18];
                String lgr_yrend = String.Empty;
                int lgr_bkyr = 0;
                int lgr_bkprd = 0;
                Decimal lnk_arsorg = 0;
                Decimal lnk_apsorg = 0;
                Decimal lnk_arned = 0;
                Decimal lnk_apned = 0;
                Decimal inc_amt = 0;
                LedgerSetup.GetLedgerSetUp(ref t_lgrded, ref lgr_yrend, ref lgr_bkyr, ref lgr_bkprd, ref lnk_lsned, ref lnk_onned,
                    ref lnk_arsorg, ref lnk_apsorg, ref lnk_arned, ref lnk_apned, ref inc_amt);

                // The query returns ar_hld and ap_hld as one tab-separated string, so the two
                // parses below must stay in this order.
                String ar_apholds = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgrset", "ar_hld,ap_hld", "", "");
                Decimal ar_hld = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref ar_apholds, "\t"));
                Decimal ap_hld = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref ar_apholds, "\t"));

                for (int i = 1; i <= 3; i++)
                    ReportUtilities.Rpt_Usg_Str(AcBkYr, RptLns[i], TmpLns, ref RptMsg, ref TmpInt, ref GlobalValues.RptHdr);

                TmpLns = new String[3];
                TmpLns[1] = lnk_arsorg.ToString();
                TmpLns[2] = lnk_apsorg.ToString();
                ReportUtilities.Rpt_Usg_Str("msctbl*lgrlow,msctbl*lgrhgh", RptLns[4], TmpLns, ref RptMsg, ref TmpInt, ref GlobalValues.RptHdr);
                // The template line index is offset from the array index by 4. For example, i = 5
                // reads lnk_lsned[1] and lnk_onned[1], and i = 21 reads index 17.
                for (int i = 5; i <= 21; i++)
                {
                    TmpLns = new String[3];
                    TmpLns[1] = lnk_lsned[i - 4].ToString();
                    TmpLns[2] = lnk_onned[i - 4].ToString();
                    ReportUtilities.Rpt_Usg_Str("msctbl*lgrlow,msctbl*lgrhgh", RptLns[i], TmpLns, ref RptMsg, ref TmpInt, ref GlobalValues.RptHdr);
                }

                TmpLns = new String[3];
                for (int i = 22; i <= 23; i++)
                {
                    ReportUtilities.Rpt_Usg_Str(AcBkYr, RptLns[i], TmpLns, ref RptMsg, ref TmpInt, ref GlobalValues.RptHdr);
                }

                // Slots 24 to 47 are each filled below, in a mixed order from t_lgrded. Reading
                // t_lgrded up to index 25 requires GlobalValues.LgrDed to have at least 26
                // entries. Otherwise the index error is rethrown as a CustomErrorException.
                String[] t_lgract = new string[48];
                t_lgract[27] = t_lgrded[1].ToString();
                t_lgract[28] = t_lgrded[2].ToString();
                t_lgract[29] = t_lgrded[3].ToString();
                t_lgract[24] = t_lgrded[4].ToString();
                t_lgract[25] = t_lgrded[5].ToString();
                t_lgract[30] = t_lgrded[6].ToString();
                t_lgract[26] = t_lgrded[7].ToString();
                // In the Canada version the AR hold amount replaces t_lgrded[8], and slot 38
                // likewise takes the AP hold amount.
                if (GlobalValues.IsCanadaVersion)
                    t_lgract[31] = ar_hld.ToString();
                else
                    t_lgract[31] = t_lgrded[8].ToString();
                t_lgract[35] = t_lgrded[9].ToString();
                t_lgract[32] = t_lgrded[10].ToString();
                t_lgract[37] = t_lgrded[11].ToString();
                t_lgract[33] = t_lgrded[12].ToString();
                t_lgract[45] = t_lgrded[14].ToString();
                t_lgract[47] = t_lgrded[16].ToString();
                t_lgract[34] = t_lgrded[17].ToString();
                t_lgract[46] = t_lgrded[20].ToString();
                t_lgract[36] = t_lgrded[21].ToString();
                if (GlobalValues.IsCanadaVersion)
                    t_lgract[38] = ap_hld.ToString();
                else
                    t_lgract[38] = t_lgrded[22].ToString();
                if (GlobalValues.IsCanadaVersion)
                    t_lgract[39] = "";
                else
                    t_lgract[39] = lnk_arned.ToString();
                t_lgract[40] = t_lgrded[23].ToString();
                t_lgract[41] = t_lgrded[24].ToString();
                t_lgract[42] = lnk_apned.ToString();
                t_lgract[43] = t_lgrded[25].ToString();
                t_lgract[44] = inc_amt.ToString();
                for (int i = 24; i <= 35; i++)
                {
                    TmpLns = new String[3];
                    TmpLns[1] = t_lgract[i];
                    TmpLns[2] = t_lgract[i + 12];
                    ReportUtilities.Rpt_Usg_Str("msctbl*lgract,msctbl*lgrac2", RptLns[i], TmpLns, ref RptMsg, ref TmpInt, ref GlobalValues.RptHdr);
                }

                TmpLns = new String[3];
                ReportUtilities.Rpt_Usg_Str(AcBkYr, RptLns[36], TmpLns, ref RptMsg, ref TmpInt, ref GlobalValues.RptHdr);
                TmpLns[1] = lgr_yrend; ;
                TmpLns[2] = lgr_bkyr.ToString();

                ReportUtilities.Rpt_Usg_Str("msctbl*fyrend,msctbl*pstper", RptLns[37], TmpLns, ref RptMsg, ref TmpInt, ref GlobalValues.RptHdr);

                ReportUtilities.Rpt_End_Rpt(ref RptMsg);
            }
            catch (CustomErrorException ex)
            { throw ex; }
            catch (NoRecordsFoundException noEx)
            { throw noEx; }
            catch (Exception ex)
            {
                // Other failures, such as index errors from short arrays, are wrapped with the
                // method name. The two custom exception types pass through unchanged.
                throw new CustomErrorException("Error in Rpt01080021. " + ex.Message);
            }
        }
    }
}
