using NorveTor.SQL;
using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
	public partial class PayableReports
	{
		/// <summary>
		/// Checks Report - Preprinted AP Checks - 3 up: the checks of 04030522, selected, numbered
		/// and posted the same way, three to a page with no stub.
		/// </summary>
		public static void Rpt04030521(string[] RptLns)
		{
			Prt_AP_Chk(RptLns, 3);
		}

		/// <summary>
		/// Lays out one check of a page that holds ChkPge of them: the check's face (LinFmt, with the
		/// check's variables and its last invoice row) at the top of its share of the detail band,
		/// Ln_Bot / ChkPge high. After the page's last check the page goes out; otherwise a blank
		/// row fills the space down to the next check. For example, Ln_Bot 900 gives each check
		/// 300: a face row 120 high takes 121 (a row adds its height plus one), and a blank row of
		/// 178 brings the page position to 300.
		/// </summary>
		private static void Rpt_Nxt_Chk(Connection conn, string FldLst, string LinFmt, int ChkPge, int Ln_Bot, ref int ChkPos, ref string ChkBgn, ref int ChkLyr)
		{
			ReportUtilities.Rpt_Usg_Str(conn, FldLst, LinFmt, GlobalValues.GlbDta, ref ChkBgn, ref ChkLyr, ref GlobalValues.RptHdr);
			ChkPos++;
			int Gap = ChkPos % ChkPge * (Ln_Bot / ChkPge) - ChkLyr - 1;
			if (ChkPos % ChkPge == 0)
			{
				ChkLyr = 0;
				ReportUtilities.Rpt_New_Pge(conn, ref ChkBgn, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
			}
			else if (Gap > 0)
			{
				// The face's own row name and type, with no cells.
				string[] Row = LinFmt.Split('\t');
				ReportUtilities.Rpt_Usg_Str(conn, "", Row[0] + "\t" + Row[1] + "\t" + Gap + "\t", GlobalValues.GlbDta, ref ChkBgn, ref ChkLyr, ref GlobalValues.RptHdr);
			}
		}
	}
}
