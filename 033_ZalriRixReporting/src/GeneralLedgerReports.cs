/*
 * Prints the general-ledger financial setup as a report. Rpt01080021 opens one database connection
 * and starts the output from the shared report header, taking its starting line count from that
 * header. It loads setup values through LedgerSetup.GetLedgerSetUp and the AR and AP hold days
 * from lgrset. It then feeds the caller's RptLns template lines, one at a time, to
 * ReportUtilities.Rpt_Usg_Str, each with up to two values. The output text, the line count and
 * GlobalValues.RptHdr pass through every call by reference. The Canada setting swaps some values
 * and moves which template lines carry the closing rows.
 */
using NorveTor.SQL;
using Diagnostics = Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;

namespace ZalriRix.Reporting
{
    public partial class GeneralLedgerReports
    {
        /// <summary>
        /// The drill-down controller of the report that is running; each report sets it when it starts.
        /// </summary>
        public static ZalriRix.DrillDown.Controller mDrillDownController = null;

        /******************************************************************
		Print the financial setup.
		******************************************************************/
		public static void Rpt01080021(string[] RptLns)
		{
			// Slot 0 is never filled, and slots 1 and 2 hold the two values printed on a template
			// line. A fresh array is made before most value rows so that earlier values are not
			// carried over.
			string[] RecordFields = new string[3];
			string RptOut;
			string Rptwork;
			int LineCnt = 0;
			string TstWrk;

			try
			{
				using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					
                    // RptOut starts as the shared header. Rptwork is a scratch copy that the loop
                    // below consumes, so the header string itself is not altered here.
                    RptOut = GlobalValues.RptHdr;
                    Rptwork = GlobalValues.RptHdr;

                    // Walks the header piece by piece and adds the numeric value of each
                    // tab-delimited piece to LineCnt, so the count starts from the totals found in
                    // the header. The text up to GlobalValues.CrtLnf on each pass is skipped.
                    while (Rptwork.Length > 0)
                    {
                        LineCnt = (int)(LineCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Rptwork, "\t")));
                        TstWrk = MBString.Str_Nxt_Str(2, ref Rptwork, GlobalValues.CrtLnf);
                    }
					

					// Sized from GlobalValues.LgrDed and filled by GetLedgerSetUp. Indices up to
					// 25 are read below, so that length must be at least 26.
					decimal[] LgrDftAndLmt = new decimal[GlobalValues.LgrDed.Length];
					string YE_DATE = "";
					int PRDCTR = 0;
					int VfyDteLnk = 0;

					// Filled by GetLedgerSetUp, and only indices 1 to 17 are printed.
					decimal[] CurrencyAmt = new decimal[18];
					decimal[] CurrencyBType = new decimal[18];

					decimal ErnLowLmt = 0;
					decimal ErnHghLmt = 0;
					decimal SocSecLowLmt = 0;
					decimal TxLowMax = 0;
					decimal ACISLowLmt = 0;
					int PrmLimExp = 0;
					decimal HospTaxBrk = 0;
					decimal PrsTaxBrk = 0;
					decimal DepTaxBrk = 0;
					decimal EIChrgBse = 0;

					decimal CAHospTaxBrk = 0;
					int CAPrsTaxBrk = 0;

					LedgerSetup.GetLedgerSetUp(conn, ref LgrDftAndLmt, ref YE_DATE, ref PRDCTR, ref VfyDteLnk, ref CurrencyAmt, ref CurrencyBType, ref ErnLowLmt, ref ErnHghLmt, ref SocSecLowLmt, ref TxLowMax, ref ACISLowLmt, ref PrmLimExp, ref HospTaxBrk, ref PrsTaxBrk, ref DepTaxBrk, ref EIChrgBse, ref CAHospTaxBrk, ref CAPrsTaxBrk);

					// Get AR and AP hold days from lgrset
					string TmpHldrec = MiddleMan.GetField(conn, "lgrset", "ar_hld,ap_hld", "", "");	
					// The pieces are read in the requested column order, so the first is the AR
					// hold days and the second the AP hold days.
					decimal ArHldDys = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref TmpHldrec, "\t"));
					decimal ApHldDys = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref TmpHldrec, "\t"));

					for (int linecount = 1; linecount <= 3; linecount++)
					{
						ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[linecount], RecordFields, ref RptOut, ref LineCnt, ref GlobalValues.RptHdr);
					}

					RecordFields = new string[3];
					RecordFields[1] = ErnLowLmt.ToString();
					RecordFields[2] = ErnHghLmt.ToString();
					ReportUtilities.Rpt_Usg_Str(conn, "msctbl*lgrlow,msctbl*lgrhgh", RptLns[4], RecordFields, ref RptOut, ref LineCnt, ref GlobalValues.RptHdr);

					for (int linecount = 5; linecount <= 21; linecount++)
					{
						RecordFields = new string[3];
						RecordFields[1] = CurrencyAmt[linecount - 4].ToString();
						RecordFields[2] = CurrencyBType[linecount - 4].ToString();
						ReportUtilities.Rpt_Usg_Str(conn, "msctbl*lgrlow,msctbl*lgrhgh", RptLns[linecount], RecordFields, ref RptOut, ref LineCnt, ref GlobalValues.RptHdr);
					}

					RecordFields = new string[3];

					/////Blank line
					ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[22], RecordFields, ref RptOut, ref LineCnt, ref GlobalValues.RptHdr);

					ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[23], RecordFields, ref RptOut, ref LineCnt, ref GlobalValues.RptHdr);
					// A staging array indexed so that template line n takes dataFields[n] and
					// dataFields[n + 12]. Only slots 24 to 47 are filled.
					string[] dataFields = new string[48];
                    dataFields[27] = LgrDftAndLmt[1].ToString();
                    dataFields[28] = LgrDftAndLmt[2].ToString();
                    dataFields[29] = LgrDftAndLmt[3].ToString();
                    dataFields[24] = LgrDftAndLmt[4].ToString();
                    dataFields[25] = LgrDftAndLmt[5].ToString();
                    dataFields[30] = LgrDftAndLmt[6].ToString();
                    dataFields[26] = LgrDftAndLmt[7].ToString();
                    if (GlobalValues.IsCanadaVersion)
                    {
                        dataFields[31] = ArHldDys.ToString();
                    }
                    else
                    {
                        dataFields[31] = LgrDftAndLmt[8].ToString();
                    }
                    dataFields[35] = LgrDftAndLmt[9].ToString();
                    dataFields[32] = LgrDftAndLmt[10].ToString();
                    dataFields[37] = LgrDftAndLmt[11].ToString();
                    dataFields[33] = LgrDftAndLmt[12].ToString();
                    dataFields[45] = LgrDftAndLmt[14].ToString();
                    dataFields[47] = LgrDftAndLmt[16].ToString();
                    dataFields[34] = LgrDftAndLmt[17].ToString();
                    dataFields[46] = LgrDftAndLmt[20].ToString();
                    dataFields[36] = LgrDftAndLmt[21].ToString();
                    if (GlobalValues.IsCanadaVersion)
                    {
                        dataFields[38] = ApHldDys.ToString();
                    }
                    else
                    {
                        dataFields[38] = LgrDftAndLmt[22].ToString();
                    }
                    if (GlobalValues.IsCanadaVersion)
                    {
                        dataFields[39] = "";
                    }
                    else
                    {
                        dataFields[39] = SocSecLowLmt.ToString();
                    }
                    dataFields[40] = LgrDftAndLmt[23].ToString();
                    dataFields[41] = LgrDftAndLmt[24].ToString();
                    dataFields[42] = TxLowMax.ToString();
                    dataFields[43] = LgrDftAndLmt[25].ToString();
                    dataFields[44] = ACISLowLmt.ToString();

                    for (int linecount = 24; linecount <= 35; linecount++)
					{
						RecordFields = new string[3];
						RecordFields[1] = dataFields[linecount];
						RecordFields[2] = dataFields[linecount + 12];
						ReportUtilities.Rpt_Usg_Str(conn, "msctbl*lgract,msctbl*lgrac2", RptLns[linecount], RecordFields, ref RptOut, ref LineCnt, ref GlobalValues.RptHdr);
					}

					RecordFields = new string[3];
					
					if (GlobalValues.IsCanadaVersion)
					{
						// Blank line
						ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[36], RecordFields, ref RptOut, ref LineCnt, ref GlobalValues.RptHdr);

						RecordFields[1] = YE_DATE;
						RecordFields[2] = PRDCTR.ToString();
						ReportUtilities.Rpt_Usg_Str(conn, "msctbl*fyrend,msctbl*pstper", RptLns[37], RecordFields, ref RptOut, ref LineCnt, ref GlobalValues.RptHdr);

						string TempBool = string.Empty;
						// A value of 1 prints YES, and any other value, including 0, prints NO.
						if (VfyDteLnk == 1)
						{
							TempBool = "YES";
						}
						else
						{
							TempBool = "NO";
						}

						RecordFields[1] = TempBool;

						TempBool = string.Empty;
						if (PrmLimExp == 1)
						{
							TempBool = "YES";
						}
						else
						{
							TempBool = "NO";
						}

						RecordFields[2] = TempBool;
						ReportUtilities.Rpt_Usg_Str(conn, "msctbl*vfydte,msctbl*reqexp", RptLns[38], RecordFields, ref RptOut, ref LineCnt, ref GlobalValues.RptHdr);
					}
					else
					{
						RecordFields[1] = HospTaxBrk.ToString();
						RecordFields[2] = PrsTaxBrk.ToString();

						ReportUtilities.Rpt_Usg_Str(conn, "msctbl*lgract,msctbl*lgrac2", RptLns[36], RecordFields, ref RptOut, ref LineCnt, ref GlobalValues.RptHdr);

						RecordFields[1] = DepTaxBrk.ToString();
						RecordFields[2] = EIChrgBse.ToString();

						ReportUtilities.Rpt_Usg_Str(conn, "msctbl*lgract,msctbl*lgrac2", RptLns[37], RecordFields, ref RptOut, ref LineCnt, ref GlobalValues.RptHdr);

                        RecordFields[1] = CAHospTaxBrk.ToString();
                        RecordFields[2] = string.Empty;

						ReportUtilities.Rpt_Usg_Str(conn, "msctbl*lgract,msctbl*lgrac2", RptLns[38], RecordFields, ref RptOut, ref LineCnt, ref GlobalValues.RptHdr);

						// Blank line
						ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[39], RecordFields, ref RptOut, ref LineCnt, ref GlobalValues.RptHdr);

						RecordFields[1] = YE_DATE;
						RecordFields[2] = PRDCTR.ToString();
						ReportUtilities.Rpt_Usg_Str(conn, "msctbl*fyrend,msctbl*pstper", RptLns[40], RecordFields, ref RptOut, ref LineCnt, ref GlobalValues.RptHdr);

						string TempBool = string.Empty;
						// Same mapping as the Canada branch: 1 prints YES and anything else prints
						// NO, for both flags.
						if (VfyDteLnk == 1)
						{
							TempBool = "YES";
						}
						else
						{
							TempBool = "NO";
						}

						RecordFields[1] = TempBool;

						TempBool = string.Empty;
						if (PrmLimExp == 1)
						{
							TempBool = "YES";
						}
						else
						{
							TempBool = "NO";
						}

						RecordFields[2] = TempBool;
						ReportUtilities.Rpt_Usg_Str(conn, "msctbl*vfydte,msctbl*reqexp", RptLns[41], RecordFields, ref RptOut, ref LineCnt, ref GlobalValues.RptHdr);
					}
					
                    // Called inside the using block, so the connection is still open while the
                    // report is finished.
                    ReportUtilities.Rpt_End_Rpt(conn, ref RptOut);
				}

			}
			catch (CustomErrorException ex)
			{
				// Known error types are logged and rethrown as they are, so callers can still tell
				// them apart.
				Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
				throw ex;
			}
			catch (NoRecordsFoundException ex)
			{
				Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
				throw ex;
			}
			catch (Exception ex)
			{
				// Any other exception is logged and wrapped in a CustomErrorException whose
				// message names this method. Only the original message text is carried over.
				Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
				throw new CustomErrorException("Error in Rpt01080021. " + ex.Message);
			}
		}
    }
}
