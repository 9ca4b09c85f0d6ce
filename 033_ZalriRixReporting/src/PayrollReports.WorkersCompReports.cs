using ZalriRix.DateUtilities;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Windows.Forms;
using System.Linq;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
		/// <summary>
		/// Builds the payroll check register: totals gross, net and advances from the selected pay
		/// records, then lists additions, deductions and overhead with formula-linked subtotals.
		/// RptLns is read from index 1 through 24.
		/// </summary>
		public static void Rpt05010241(string[] RptLns)
		{
		    using Connection connection = DatabaseConnection.singleton.Database.CreateConnection();
			string[] fldsarray = new string[21];
			decimal[] carray = new decimal[0];
			string allFlds = string.Empty;
			string fldClc = string.Empty;
			string whrFld = string.Empty;
			string RptLine = string.Empty;
			string hdrRest = string.Empty;
			int ttlWidth = 0;
			int dbHandle = 0;
			string qryName = string.Empty;
			string tmpFile = string.Empty;
			int recCount = 0;
			string fldNames = string.Empty;
			int nFlds = 0;
			int filPos = 0;
			int filStat = 0;
			string qryFlds = string.Empty;
			string sq = string.Empty;
			int qryHandle = 0;
			int qryOpt = 0;
			int rs = 0;
			int nDeds = 0;
			decimal AmtAdv = 0.00M;
			decimal TtlGrs = 0.00M;
			decimal NetPay = 0.00M;
			string clcFlds = string.Empty;
			decimal prvClc = 0.00M;
			decimal clcNum = 0.00M;
			int dedIdx = 0;
			decimal prvRec = 0.00M;
			decimal recNum = 0.00M;
			decimal TtlAdd = 0.00M;
			decimal TtlDed = 0.00M;
			decimal TtlOvr = 0.00M;

			try
			{
				qryFlds = "payded.recnum";
				sq = "Select " + qryFlds + " from payded";
				int[] qryWidths = new int[11];
				string[] qryVals = new string[2];
				string[] qryInfo = new string[11];
				rs = CBFunctions.Dbs_Opn_Qry(dbHandle, DataFunctions.GetDataPath(), sq, qryVals, ref qryFlds, ref qryHandle, ref qryWidths, ref qryInfo, ref qryOpt);
				while (rs != 0)
				{
					nDeds++;
					Array.Resize(ref carray, nDeds + 1);
					carray[nDeds] = MBString.Str_Num_Val(qryVals[1]);
					rs = CBFunctions.Dbs_Nxt_Qry(dbHandle, qryVals, qryFlds, qryHandle, qryWidths, qryInfo);
				}
				// Column 0 holds each payded recnum in query order and column 1 accumulates its
				// amount. Row 0 stays unused so that a dedIdx of 0 can mean "not found".
				decimal[,] dedArray = new decimal[nDeds + 1, 2];
				for (int i = 1; i <= carray.GetUpperBound(0); i++)
				{
					dedArray[i, 0] = carray[i];
				}
				rs = CBFunctions.Dbs_Cls_Qry(ref qryHandle, qryInfo);

				RptLine = GlobalValues.RptHdr;
				hdrRest = GlobalValues.RptHdr;
				while (hdrRest.Length > 0)
				{
					// Sums the third tab-separated field of each header line to get the total
					// report width.
					ttlWidth = (int)(ttlWidth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref hdrRest, "\t")));
					MBString.Str_Nxt_Str(2, ref hdrRest, GlobalValues.CrtLnf);
				}

				// Pay records are read in recnum order.
				GlobalValues.RptSql += " Order By payrec.recnum";
				allFlds = ",payded.recnum,tmcddd.clcnum,tmcddd.amount,payded.recnum,payded.clcnme,payded.clctyp";
				fldClc = StandardReports.Rpt_Fld_Clc();
				whrFld = StandardReports.Rpt_Whr_Fld();
				allFlds = allFlds + fldClc + whrFld;
				// A return of -1 stops the report before any query file is built.
				if (StandardReports.Rpt_Chk_Scr(ref allFlds) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				recCount = CBFunctions.Dbs_Qry_Fil("T", dbHandle, DataFunctions.GetDataPath(), ref qryName, ref GlobalValues.RptSql, ref fldNames, ref tmpFile);
				nFlds = MBString.Str_Ins_Cnt(fldNames, ",") + 1;
				string[] recFlds = new string[nFlds + 1];
				// Removes the empty temp file before signalling that no records were found.
				if (recCount == 0)
				{
					MBFile.Fil_Kil_Fle(tmpFile);
					PrintingStopLight.IsRed = true;
					throw new NoRecordsFoundException();
				}

				string grossGuid;
				bool isFirst;
				string firstGuid, lastGuid, addTtlFormula, addTtlGuid, grsAddFormula, grsAddGuid, dedTtlFormula, netPayGuid, advancGuid, netAdvFormula, ovrTtlFormula, ovrTtlGuid, ttlPyrFormula;

				filStat = DataFunctions.Dbs_Fst_Fil(tmpFile, out filPos, recFlds);
				while (filStat != 0)
				{
					// Keeps the form responsive during the read and lets a user cancel by setting
					// the stop light to red. A cancelled run returns without ending the report.
					Application.DoEvents();
					if (PrintingStopLight.IsRed)
					{
						return;
					}
					// Only records whose field 7 is below 4 are counted. Among them, a field 8
					// value of 5 adds field 4 to advances only. Every other record adds to gross
					// and net, and its tmcddd amounts are added into dedArray.
					if (MBString.Str_Num_Val(recFlds[7]) < 4)
					{
						if (MBString.Str_Num_Val(recFlds[8]) == 5)
						{
							AmtAdv += MBString.Str_Num_Val(recFlds[4]);
						}
						else
						{
							TtlGrs += MBString.Str_Num_Val(recFlds[4]);
							NetPay += MBString.Str_Num_Val(recFlds[6]);
							clcFlds = "tmcddd.clcnum,tmcddd.amount";
							sq = "Select " + clcFlds + " from tmcddd Where recnum = " + MBString.Str_Num_Val(recFlds[1]).ToString();
							qryVals = new string[3];
							qryWidths = new int[11];
							qryInfo = new string[11];
							rs = CBFunctions.Dbs_Opn_Qry(dbHandle, DataFunctions.GetDataPath(), sq, qryVals, ref clcFlds, ref qryHandle, ref qryWidths, ref qryInfo, ref qryOpt);
							// This is reset per pay record so the first tmcddd row always triggers
							// a lookup, even if its clcnum matches the last one from the previous
							// record.
							prvClc = 0;
							while (rs != 0)
							{
								clcNum = MBString.Str_Num_Val(qryVals[1]);
								if (clcNum != prvClc)
								{
									// The lookup runs only when clcnum changes from the previous
									// row. Consecutive rows with the same clcnum reuse the last
									// dedIdx and add into the same slot.
									SchDed(ref dedIdx, dedArray, clcNum);
								}
								// Amounts whose clcnum has no payded row are skipped, because
								// dedIdx stays 0 in that case.
								if (dedIdx > 0)
								{
									dedArray[dedIdx, 1] += MBString.Str_Num_Val(qryVals[2]);
								}
								prvClc = clcNum;
								rs = CBFunctions.Dbs_Nxt_Qry(dbHandle, qryVals, clcFlds, qryHandle, qryWidths, qryInfo);
							}
							rs = CBFunctions.Dbs_Cls_Qry(ref qryHandle, qryInfo);
						}
					}
					filStat = DataFunctions.Dbs_Nxt_Fil(tmpFile, filPos, ref recFlds);
				}

				// Gross pay
				fldsarray[1] = MBString.Str_Fmt_Num(TtlGrs);
				ReportUtilities.Rpt_Usg_Str(connection, "payrec*ttlgrs", RptLns[1], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*ttlgrs");
				// The GUID of the gross line is kept so the gross-plus-additions formula can
				// reference it.
				grossGuid = ReportUtilities.GetLastReportGUID();
				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);

				// Additions
				qryFlds = "payded.recnum,payded.clcnme";
				sq = "Select " + qryFlds + " from payded Where clctyp = 2 or clctyp = 4 Order by recnum";
				qryVals = new string[3];
				qryWidths = new int[11];
				qryInfo = new string[11];
				rs = CBFunctions.Dbs_Opn_Qry(dbHandle, DataFunctions.GetDataPath(), sq, qryVals, ref qryFlds, ref qryHandle, ref qryWidths, ref qryInfo, ref qryOpt);
				prvRec = 0;
				isFirst = true;
				firstGuid = string.Empty;
				lastGuid = string.Empty;
				while (rs != 0)
				{
					recNum = MBString.Str_Num_Val(qryVals[1]);
					clcNum = recNum;
					// Each payded recnum is looked up once. prvRec only advances when a match is
					// found, so an unmatched recnum is searched again on its next row.
					if (recNum != prvRec)
					{
						SchDed(ref dedIdx, dedArray, clcNum);
					}
					if (dedIdx > 0)
					{
						// Items with a zero accumulated amount are left off the report. They also
						// stay out of the Sum range, because the first and last GUIDs come only
						// from printed lines.
						if (Math.Abs(dedArray[dedIdx, 1]) > 0)
						{
							fldsarray[1] = qryVals[2];
							fldsarray[2] = MBString.Str_Fmt_Num(dedArray[dedIdx, 1]);
							TtlAdd += dedArray[dedIdx, 1];
							ReportUtilities.Rpt_Usg_Str(connection, "payrec*addons,payrec*addamt", RptLns[3], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*addamt");
							// The first printed line's GUID starts the Sum range and every later
							// printed line moves its end. For example, printed lines A, B and C
							// give Sum(A..C).
							if (isFirst)
							{
								firstGuid = ReportUtilities.GetLastReportGUID();
								lastGuid = firstGuid;
								isFirst = false;
							}
							else
							{
								lastGuid = ReportUtilities.GetLastReportGUID();
							}
						}
						prvRec = recNum;
					}
					rs = CBFunctions.Dbs_Nxt_Qry(dbHandle, qryVals, qryFlds, qryHandle, qryWidths, qryInfo);
				}
				rs = CBFunctions.Dbs_Cls_Qry(ref qryHandle, qryInfo);

				fldsarray[1] = MBString.Str_Fmt_Num(TtlAdd);
				ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, GlobalValues.RptHdr, ref RptLine, ref ttlWidth);
				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				addTtlFormula = string.Empty;
				// If no addition line was printed, the formula stays empty and the subtotal keeps
				// only its computed value.
				if (firstGuid.Length > 0)
				{
					// Builds a range formula over the printed addition lines, with CHR167 wrapping
					// each GUID and CHR164 separating the field key from the expression.
					addTtlFormula = "payrec*addttl" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + firstGuid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastGuid + GlobalValues.CHR167 + ")";
				}
				ReportUtilities.Rpt_Usg_Str(connection, "payrec*addttl", RptLns[5], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*addttl", addTtlFormula);
				addTtlGuid = ReportUtilities.GetLastReportGUID();

				// Gross plus additions
				ReportUtilities.Rpt_Wid_Orp(connection, "6,7", RptLns, GlobalValues.RptHdr, ref RptLine, ref ttlWidth);
				// The printed value and the formula should agree. For example, gross 1000.00 plus
				// additions 150.00 prints 1150.00, and the formula links the gross line to the
				// additions subtotal.
				fldsarray[1] = MBString.Str_Fmt_Num(TtlGrs + TtlAdd);
				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				grsAddFormula = "payrec*grsadd" + GlobalValues.CHR164 + GlobalValues.CHR167 + grossGuid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + addTtlGuid + GlobalValues.CHR167;
				ReportUtilities.Rpt_Usg_Str(connection, "payrec*grsadd", RptLns[7], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*grsadd", grsAddFormula);
				grsAddGuid = ReportUtilities.GetLastReportGUID();
				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);

				// Deductions
				ReportUtilities.Rpt_Wid_Orp(connection, "9,10", RptLns, GlobalValues.RptHdr, ref RptLine, ref ttlWidth);
				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[9], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				qryFlds = "payded.recnum,payded.clcnme";
				// A clctyp of 4 also appears in the additions query, so those items print in both
				// sections and count toward both TtlAdd and TtlDed.
				sq = "Select " + qryFlds + " from payded Where clctyp = 1 or clctyp = 4 Or clctyp = 6 Order by recnum";
				qryVals = new string[3];
				qryWidths = new int[11];
				qryInfo = new string[11];
				rs = CBFunctions.Dbs_Opn_Qry(dbHandle, DataFunctions.GetDataPath(), sq, qryVals, ref qryFlds, ref qryHandle, ref qryWidths, ref qryInfo, ref qryOpt);
				prvRec = 0;
				isFirst = true;
				firstGuid = string.Empty;
				lastGuid = string.Empty;
				while (rs != 0)
				{
					recNum = MBString.Str_Num_Val(qryVals[1]);
					clcNum = recNum;
					if (recNum != prvRec)
					{
						SchDed(ref dedIdx, dedArray, clcNum);
					}
					if (dedIdx > 0)
					{
						if (Math.Abs(dedArray[dedIdx, 1]) > 0)
						{
							fldsarray[1] = qryVals[2];
							fldsarray[2] = MBString.Str_Fmt_Num(dedArray[dedIdx, 1]);
							TtlDed += dedArray[dedIdx, 1];
							ReportUtilities.Rpt_Usg_Str(connection, "payrec*dednme,payrec*dedamt", RptLns[10], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*dedamt");
							if (isFirst)
							{
								firstGuid = ReportUtilities.GetLastReportGUID();
								lastGuid = firstGuid;
								isFirst = false;
							}
							else
							{
								lastGuid = ReportUtilities.GetLastReportGUID();
							}
						}
						prvRec = recNum;
					}
					rs = CBFunctions.Dbs_Nxt_Qry(dbHandle, qryVals, qryFlds, qryHandle, qryWidths, qryInfo);
				}
				rs = CBFunctions.Dbs_Cls_Qry(ref qryHandle, qryInfo);

				fldsarray[1] = MBString.Str_Fmt_Num(TtlDed);
				ReportUtilities.Rpt_Wid_Orp(connection, "11,12,13,14", RptLns, GlobalValues.RptHdr, ref RptLine, ref ttlWidth);
				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[11], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				dedTtlFormula = string.Empty;
				// If no deduction line was printed, the total has no formula.
				if (firstGuid.Length > 0)
				{
					dedTtlFormula = "payrec*ttlded" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + firstGuid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastGuid + GlobalValues.CHR167 + ")";
				}
				// The deductions total GUID is not captured because no later formula refers to it.
				ReportUtilities.Rpt_Usg_Str(connection, "payrec*ttlded", RptLns[12], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*ttlded", dedTtlFormula);

				// Net pay and advances
				fldsarray[1] = MBString.Str_Fmt_Num(NetPay);
				ReportUtilities.Rpt_Usg_Str(connection, "payrec*netpay", RptLns[13], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*netpay");
				netPayGuid = ReportUtilities.GetLastReportGUID();
				fldsarray[1] = MBString.Str_Fmt_Num(AmtAdv);
				ReportUtilities.Rpt_Usg_Str(connection, "payrec*advanc", RptLns[14], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*advanc");
				advancGuid = ReportUtilities.GetLastReportGUID();
				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[15], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				// Net pay plus advances. For example, a net of 800.00 and advances of 50.00 print
				// 850.00.
				fldsarray[1] = MBString.Str_Fmt_Num(AmtAdv + NetPay);
				netAdvFormula = "payrec*netadv" + GlobalValues.CHR164 + GlobalValues.CHR167 + netPayGuid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + advancGuid + GlobalValues.CHR167;
				ReportUtilities.Rpt_Usg_Str(connection, "payrec*netadv", RptLns[16], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*netadv", netAdvFormula);
				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[17], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);

				// Employer overhead
				ReportUtilities.Rpt_Wid_Orp(connection, "18,19", RptLns, GlobalValues.RptHdr, ref RptLine, ref ttlWidth);
				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[18], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				qryFlds = "payded.recnum,payded.clcnme";
				sq = "Select " + qryFlds + " from payded Where clctyp = 3 or clctyp = 7 Order by recnum";
				qryVals = new string[3];
				qryWidths = new int[11];
				qryInfo = new string[11];
				rs = CBFunctions.Dbs_Opn_Qry(dbHandle, DataFunctions.GetDataPath(), sq, qryVals, ref qryFlds, ref qryHandle, ref qryWidths, ref qryInfo, ref qryOpt);
				prvRec = 0;
				isFirst = true;
				firstGuid = string.Empty;
				lastGuid = string.Empty;
				while (rs != 0)
				{
					recNum = MBString.Str_Num_Val(qryVals[1]);
					clcNum = recNum;
					if (recNum != prvRec)
					{
						SchDed(ref dedIdx, dedArray, clcNum);
					}
					if (dedIdx > 0)
					{
						if (Math.Abs(dedArray[dedIdx, 1]) > 0)
						{
							fldsarray[1] = qryVals[2];
							fldsarray[2] = MBString.Str_Fmt_Num(dedArray[dedIdx, 1]);
							TtlOvr += dedArray[dedIdx, 1];
							ReportUtilities.Rpt_Usg_Str(connection, "payrec*ovrhed,payrec*ovramt", RptLns[19], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*ovramt");
							if (isFirst)
							{
								firstGuid = ReportUtilities.GetLastReportGUID();
								lastGuid = firstGuid;
								isFirst = false;
							}
							else
							{
								lastGuid = ReportUtilities.GetLastReportGUID();
							}
						}
						prvRec = recNum;
					}
					rs = CBFunctions.Dbs_Nxt_Qry(dbHandle, qryVals, qryFlds, qryHandle, qryWidths, qryInfo);
				}
				rs = CBFunctions.Dbs_Cls_Qry(ref qryHandle, qryInfo);

				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[20], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				ReportUtilities.Rpt_Wid_Orp(connection, "21,22,23,24", RptLns, GlobalValues.RptHdr, ref RptLine, ref ttlWidth);
				fldsarray[1] = MBString.Str_Fmt_Num(TtlOvr);
				ovrTtlFormula = string.Empty;
				// If no overhead line was printed, the total has no formula.
				if (firstGuid.Length > 0)
				{
					ovrTtlFormula = "payrec*ttlovr" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + firstGuid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastGuid + GlobalValues.CHR167 + ")";
				}
				ReportUtilities.Rpt_Usg_Str(connection, "payrec*ttlovr", RptLns[21], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*ttlovr", ovrTtlFormula);
				ovrTtlGuid = ReportUtilities.GetLastReportGUID();
				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[22], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);

				// Total payroll cost
				fldsarray[1] = MBString.Str_Fmt_Num(TtlGrs + TtlAdd + TtlOvr);
				// This formula chains two subtotal lines, so the gross-plus-additions and overhead
				// GUIDs must still be the ones captured above when it is built.
				ttlPyrFormula = "payrec*ttlpyr" + GlobalValues.CHR164 + GlobalValues.CHR167 + grsAddGuid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + ovrTtlGuid + GlobalValues.CHR167;
				ReportUtilities.Rpt_Usg_Str(connection, "payrec*ttlpyr", RptLns[23], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*ttlpyr", ttlPyrFormula);
				ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[24], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				// The report is only ended on the normal path. A cancelled or empty run leaves it
				// open.
				ReportUtilities.Rpt_End_Rpt(connection, ref RptLine);
			}
			catch (CustomErrorException cex)
			{
				// Errors already wrapped are rethrown as they are, so the message is not wrapped
				// twice.
				throw cex;
			}
			catch (NoRecordsFoundException nex)
			{
				throw nex;
			}
			catch (Exception ex)
			{
				// Any other failure is wrapped with this report's name added to its message.
				throw new CustomErrorException("Error in Rpt05010241. " + ex.Message);
			}
		}

        /// <summary>
        /// Builds the certified payroll report: one block per job listing each pay record with
        /// taxes, allowances, demographics and hours, then job subtotals, then grand totals across
        /// all jobs. Any failure other than the two report exceptions is rethrown as
        /// CustomErrorException carrying this method's name.
        /// </summary>
        public static void Rpt05010621(string[] RptLns)
        {
            using Connection connection = DatabaseConnection.singleton.Database.CreateConnection();
            // TtlRpt holds the hours and fringe subtotals for the current job and is reset at the
            // start of each job; TmpRpt holds grand totals that run across all jobs. Index 0 is
            // never used; slots start at 1.
            decimal[] TtlRpt = new decimal[11];
            int[] Hdr = new int[11];
            string[] Foo = new string[2];
            string[] all = new string[11];
            decimal[] Alw = new decimal[11];
            string[] Fds = new string[21];
            PayrollReports.ClcAry[] Clc = null;
            decimal[] TmpRpt = new decimal[11];
            int payampCnt = 0;
            try
            {
                string rptstr = string.Empty;
                string wrkStr = string.Empty;
                string sGbaStr = string.Empty;
                string rptWhr = string.Empty;
                int wid = 0;
                string hld = string.Empty;
                int aa = 0;
                int dbaSts = 0;
                string qryFld = string.Empty;
                string Wrk1 = string.Empty;
                string RetWh = string.Empty;
                string TtlJob = string.Empty;
                int tbl = 0;
                string RetFm = string.Empty;
                int PayLft = 0;
                int flds = 0;
                decimal newJob = 0;
                decimal curJob = 0;
                int linTyp = 0;
                decimal empEmpNum = new decimal();
                decimal payHld = new decimal();
                decimal fedClc = new decimal();
                string qrySql = string.Empty;
                string rtn = string.Empty;
                int sts = 0;
                int rtnRws = 0;
                int qry = 0;
                string fedAlw = string.Empty;
                decimal wrkHld = new decimal();
                string TaxWkd = string.Empty;
                decimal steClc = new decimal();
                string steAlw = string.Empty;
                decimal fcaHld = new decimal();
                decimal fedHld = new decimal();
                decimal staHld = new decimal();
                decimal dedHld = new decimal();
                decimal wcvHld = new decimal();
                decimal alwHld = new decimal();
                decimal othHld = new decimal();
                int clcCnt = 0;
                int TrcCur = 0;
                int swa1 = 0;
                string curRep = string.Empty;
                decimal totMin = new decimal();
                decimal totHrs = new decimal();
                int j = 0;
                int k = 0;
                int num1 = 0;
                // Loads the deduction calculation table once; Tax_Clc reads it for every pay
                // record below.
                Crt_Red_Ded(connection, ref Clc, ref payampCnt);
                if (GlobalValues.RptCk1 == 1)
                {
                    rptstr = "";
                }
                else
                {
                    // Without the report option set, only time card lines flagged as certified are
                    // included.
                    rptstr = " And UCase$(tmcdLn.crtfid) = 'Y '";
                }
                if (MBString.Str_Num_Val(ReportObjects.Selection1[1]) > 0)
                {
                    GlobalValues.RepSel = ReportObjects.Selection1[1] + " to " + ReportObjects.Selection2[1];
                }
                else if (MBString.Str_Num_Val(ReportObjects.Selection1[2]) > 0)
                {
                    GlobalValues.RepSel = ReportObjects.Selection1[2] + " to " + ReportObjects.Selection2[2];
                }
                else
                {
                    GlobalValues.RepSel = "All dates";
                }
                // Appends the status and job filters with Where or And depending on whether the
                // base query already has a where clause. Only pay records with status 2 or 3 and
                // lines with a positive job number are reported.
                if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0)
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " And (payrec.status = 2 or payrec.status = 3)" + rptstr + " And tmcdln.jobnum > 0";
                }
                else
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where (payrec.status = 2 or payrec.status = 3)" + rptstr + " And tmcdln.jobnum > 0";
                }
                // The job-first ordering matters: the loop below groups rows by comparing
                // consecutive job numbers, so a different order would split one job into several
                // blocks.
                GlobalValues.RptSql += " Order By tmcdln.jobnum, payrec.recnum, tmcdln.linnum";
                sGbaStr = GlobalValues.AllFld;
                // Extra fields are added to the field list so the screen check below accepts them;
                // the hours and rate fields are added only when hours on other jobs are requested.
                sGbaStr += ",empqtd.allows,loctax.inctax,payrec.taxste,payded.recnum";
                if (GlobalValues.RptCk2 == 1)
                {
                    sGbaStr += ",tmcdln.hrswrk,tmcdln.payrte";
                }
                sGbaStr += ",paygrp.wrkcls,employ.paypst,.paypst.pstnme";
                sGbaStr += ",paygrp.payrt3,paygrp.payrt2,paygrp.payrt1,paygrp.ovrrde,benfit.dednum,benfit.dedrte,payded.clctyp,payded.clcmth,employ.payrt3,employ.payrt2,employ.payrt1,payded.bnftyp,empqtd.clcnum,empqtd.dedrte";
                wrkStr = StandardReports.Rpt_Fld_Clc();
                rptWhr = StandardReports.Rpt_Whr_Fld();
                sGbaStr = sGbaStr + wrkStr + rptWhr;
                // A result of -1 stops the report and sets the stop light so printing does not go
                // on.
                if (StandardReports.Rpt_Chk_Scr(ref sGbaStr) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                hld = GlobalValues.RptHdr;
                string xHld = GlobalValues.RptHdr;
                // Adds up the third tab-separated value of each header line to get the total
                // width, and keeps it in aa so each job block can start again from the same width.
                while (xHld.Length > 0)
                {
                    wid = (int)(wid + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref xHld, "\t")));
                    aa = wid;
                    MBString.Str_Nxt_Str(2, ref xHld, GlobalValues.CrtLnf);
                }
                PayLft = CBFunctions.Dbs_Qry_Fil("T", dbaSts, DataFunctions.GetDataPath(), ref qryFld, ref GlobalValues.RptSql, ref RetFm, ref RetWh);
                flds = MBString.Str_Ins_Cnt(RetFm, ",") + 1;
                string[] slcArr = new string[flds + 1];
                // An empty result deletes the temporary result file before reporting that no
                // records were found.
                if (PayLft == 0)
                {
                    MBFile.Fil_Kil_Fle(RetWh);
                    PrintingStopLight.IsRed = true;
                    throw new ReportManager.NoRecordsFoundException();
                }
                // The slcArr indexes used below follow the field order in RetFm, which starts at
                // 1; for example 21 is read as the job number, 15 as the pay record, 16 as the
                // employee and 29 as the job name.
                tbl = DataFunctions.Dbs_Fst_Fil(RetWh, out swa1, slcArr);
                int[] SubArr = new int[0];
                // Outer loop: one pass per job. tbl becomes 0 once the result rows run out.
                while (tbl != 0)
                {
                    // Lets the form process events so a cancel through the stop light is seen
                    // during long runs.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    newJob = MBString.Str_Num_Val(slcArr[21]);
                    curJob = newJob;
                    TtlRpt = new decimal[11];                    
                    if (linTyp == 0) linTyp = 1;
                    TtlJob = slcArr[29];
                    // The job name placeholder in the page objects is swapped for this job's name,
                    // and put back after the job's subtotal so the next job can find it.
                    for (int z = 0; z < GlobalValues.ObjDta.Count; z++)
                    {
                        if (GlobalValues.ObjDta[z].Text == "AR*jobnme")
                        {
                            GlobalValues.ObjDta[z].Text = TtlJob;
                            break;
                        }
                    }
                    GlobalValues.GlbFld = RetFm;
                    // Copies the current row to the global data, leaving index 0 empty to match
                    // the 1-based layout.
                    GlobalValues.GlbDta = new string[slcArr.GetUpperBound(0) + 1];
                    for (int z = 1; z <= slcArr.GetUpperBound(0); z++)
                    {
                        GlobalValues.GlbDta[z] = slcArr[z];
                    }
                    // Inner loop: one pass per pay record in this job. Certified_PrtLns advances
                    // the rows and changes curJob once a row from another job turns up.
                    while (curJob == newJob)
                    {
                        payHld = MBString.Str_Num_Val(slcArr[15]);
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3,4,5,6,7,8,9,10,11,12,13", RptLns, GlobalValues.RptHdr, ref hld, ref wid);
                        empEmpNum = MBString.Str_Num_Val(slcArr[16]);
                        // Reads the tax type field of payded record 5 and uses it as the federal
                        // calculation number when looking up the employee's federal allowances.
                        fedClc = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "recnum", "5", "taxtyp"));
                        qrySql = "Select allows from empqtd where empqtd.recnum = " + empEmpNum.ToString() + " And empqtd.clcnum = " + fedClc.ToString();
                        Hdr = new int[11];
                        Foo = new string[2];
                        all = new string[11];
                        qry = CBFunctions.Dbs_Opn_Qry(dbaSts, DataFunctions.GetDataPath(), qrySql, Foo, ref rtn, ref sts, ref Hdr, ref all, ref rtnRws);
                        if (qry != 0)
                        {
                            fedAlw = Foo[1];
                            qry = CBFunctions.Dbs_Cls_Qry(ref sts, all);
                        }
                        else
                        {
                            fedAlw = "";
                        }
                        wrkHld = MBString.Str_Num_Val(slcArr[14]);
                        TaxWkd = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "loctax", "inctax", wrkHld.ToString(), "recnum");
                        // When the work tax lookup gives nothing, the tax state on the pay record
                        // is used instead.
                        if (TaxWkd == "")
                        {
                            TaxWkd = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payrec", "taxste", payHld.ToString(), "recnum");
                        }
                        // Single quotes are doubled so a tax code that contains a quote cannot
                        // break the SQL text. Type 7 is the state calculation looked up here.
                        qrySql = "Select recnum from payded where UCase$(payded.taxste) = '" + (TaxWkd ?? string.Empty).Replace("'", "''") + " ' And payded.taxtyp = 7";
                        Hdr = new int[11];
                        Foo = new string[2];
                        all = new string[11];
                        qry = CBFunctions.Dbs_Opn_Qry(dbaSts, DataFunctions.GetDataPath(), qrySql, Foo, ref rtn, ref sts, ref Hdr, ref all, ref rtnRws);
                        if (qry != 0)
                        {
                            steClc = MBString.Str_Num_Val(Foo[1]);
                            qry = CBFunctions.Dbs_Cls_Qry(ref sts, all);
                        }
                        else
                        {
                            // With no state calculation found, 0 is used, so the allowance query
                            // below returns nothing and steAlw stays empty.
                            steClc = 0;
                        }
                        qrySql = "Select allows from empqtd where empqtd.recnum = " + empEmpNum.ToString() + " And empqtd.clcnum = " + steClc.ToString();
                        Hdr = new int[11];
                        Foo = new string[2];
                        all = new string[11];
                        qry = CBFunctions.Dbs_Opn_Qry(dbaSts, DataFunctions.GetDataPath(), qrySql, Foo, ref rtn, ref sts, ref Hdr, ref all, ref rtnRws);
                        if (qry != 0)
                        {
                            steAlw = Foo[1];
                            qry = CBFunctions.Dbs_Cls_Qry(ref sts, all);
                        }
                        else
                        {
                            steAlw = "";
                        }
                        Fds[1] = slcArr[1];
                        Fds[2] = slcArr[27];
                        Fds[3] = slcArr[2];
                        Fds[4] = slcArr[3];
                        // A missing allowance value prints as the number Str_Num_Val gives for
                        // empty text instead of as blank.
                        Fds[5] = MBString.Str_Num_Val(fedAlw).ToString();
                        Fds[6] = MBString.Str_Num_Val(steAlw).ToString();
                        ReportUtilities.Rpt_Usg_Str(connection, "payrec.chknum,payrec*chkdte,payrec.strprd,payrec.payprd,payrec*fedalw,payrec*stealw", RptLns[1], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                        // With option 3 off, the social security number is blanked. With option 4
                        // on, only its last four characters are kept, for example "123-45-6789"
                        // becomes "XXX-XX-6789". The length check prevents Substring from failing
                        // on short values.
                        if (GlobalValues.RptCk3 == 0)
                        {
                            slcArr[4] = "";
                        }
                        else if (GlobalValues.RptCk4 == 1 && slcArr[4].Length > 3)
                        {
                            slcArr[4] = "XXX-XX-" + slcArr[4].Substring(slcArr[4].Length - 4);
                        }
                        ReportUtilities.Rpt_Usg_Str(connection, RetFm, RptLns[2], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                        if (slcArr[8] == "")
                        {
                            Fds[1] = slcArr[7] + " " + slcArr[9];
                        }
                        else
                        {
                            Fds[1] = slcArr[7] + " " + slcArr[8] + " " + slcArr[9];
                        }
                        Tax_Clc(connection, payHld, Clc, ref fcaHld, ref fedHld, ref staHld, ref dedHld, ref wcvHld, clcCnt, ref alwHld, ref othHld);
                        Fds[2] = MBString.Str_Fmt_Cur(fcaHld);
                        Fds[3] = MBString.Str_Fmt_Cur(fedHld);
                        Fds[4] = MBString.Str_Fmt_Cur(staHld);
                        Fds[5] = MBString.Str_Fmt_Cur(dedHld);
                        // Workers' comp and the other withholding print together in one column;
                        // the grand total in TmpRpt[6] adds them the same way.
                        Fds[6] = MBString.Str_Fmt_Cur(wcvHld + othHld);
                        ReportUtilities.Rpt_Usg_Str(connection, "employ*empnme,payrec*fcatax,payrec*fedtax,payrec*stetax,payrec*sditax,payrec*othtax", RptLns[3], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                        // Option 5 hides personal details: address, city and state line, and
                        // phone.
                        if (GlobalValues.RptCk5 == 1)
                        {
                            slcArr[5] = string.Empty;
                        }
                        ReportUtilities.Rpt_Usg_Str(connection, RetFm, RptLns[4], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                        Fds[1] = slcArr[10] + " " + slcArr[11] + " " + slcArr[12];
                        if (GlobalValues.RptCk5 == 1)
                        {
                            Fds[1] = string.Empty;
                        }
                        Fds[2] = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(slcArr[17]));
                        Fds[3] = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(slcArr[18]));
                        Fds[4] = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(slcArr[19]));
                        Fds[5] = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(slcArr[20]));
                        ReportUtilities.Rpt_Usg_Str(connection, "employ*ctyste,payrec*ttlwge,payrec*addons,payrec*deduct,payrec*ttlnet", RptLns[5], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);

                        // The pay record number is truncated to int so it can be matched against
                        // SubArr.
                        int i = (int)payHld;
                        num1 = i;
                        // Grand totals count each pay record only once. The first record since the
                        // start adds to them directly. Later records add only when Sch_Num_Lng
                        // does not find their number among those already added, and are then
                        // recorded in SubArr. Gross pay is wages plus add-ons, for example 1000 +
                        // 50 gives 1050.
                        if (linTyp == 1)
                        {
                            System.Array.Resize(ref SubArr, linTyp + 1);
                            SubArr[linTyp] = i;
                            linTyp++;
                            TmpRpt[1] = (TmpRpt[1] + MBString.Str_Num_Val(slcArr[17])) + MBString.Str_Num_Val(slcArr[18]);
                            TmpRpt[2] += fcaHld;
                            TmpRpt[3] += fedHld;
                            TmpRpt[4] += staHld;
                            TmpRpt[5] += dedHld;
                            TmpRpt[6] += wcvHld + othHld;
                            TmpRpt[7] += MBString.Str_Num_Val(slcArr[20]);
                        }
                        else
                        {
                            System.Array.Resize(ref SubArr, linTyp + 1);
                            num1 = MBNumber.Sch_Num_Lng(1, SubArr, i, linTyp);
                            if (num1 == 0)
                            {
                                SubArr[linTyp] = i;
                                linTyp++;
                                TmpRpt[1] = (TmpRpt[1] + MBString.Str_Num_Val(slcArr[17])) + MBString.Str_Num_Val(slcArr[18]);
                                TmpRpt[2] += fcaHld;
                                TmpRpt[3] += fedHld;
                                TmpRpt[4] += staHld;
                                TmpRpt[5] += dedHld;
                                TmpRpt[6] += wcvHld + othHld;
                                TmpRpt[7] += MBString.Str_Num_Val(slcArr[20]);
                            }
                        }

                        if (GlobalValues.RptCk5 == 1)
                        {
                            slcArr[6] = string.Empty;
                            Fds[1] = string.Empty;
                        }
                        else
                        {
                            Fds[1] = "Phone:";
                        }
                        Fds[2] = slcArr[6];
                        Fds[3] = string.Empty;
                        // Ethnicity codes 1 to 7 map to labels; any other code leaves the column
                        // blank.
                        TrcCur = (int)MBString.Str_Num_Val(slcArr[13]);
                        switch (TrcCur) //Race...
                        {
                            case 1:
                                Fds[3] = "White (not Hispanic/Latino)";
                                break;
                            case 2:
                                Fds[3] = "Black/African American";
                                break;
                            case 3:
                                Fds[3] = "Hispanic/Latino (any race)";
                                break;
                            case 4:
                                Fds[3] = "Asian";
                                break;
                            case 5:
                                Fds[3] = "American Indian/Alaska Native";
                                break;
                            case 6:
                                Fds[3] = "Native Hawaiian/Pacific Islander";
                                break;
                            case 7:
                                Fds[3] = "Two or more races";
                                break;
                        }
                        // Gender code 1 prints Male; every other value, empty included, prints
                        // Female.
                        if ((int)MBString.Str_Num_Val(slcArr[28]) == 1)
                        {
                            Fds[4] = "Male";
                        }
                        else
                        {
                            Fds[4] = "Female";
                        }
                        ReportUtilities.Rpt_Usg_Str(connection, "Phone:,employ.phnnum,employ*hritge,employ*gender", RptLns[6], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(connection, RetFm, RptLns[7], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(connection, RetFm, RptLns[8], Fds, ref hld, ref wid, ref GlobalValues.RptHdr, PageObject.eRowType.RowTypAlw);
                        // Alw is refilled by Certified_PrtLns with hours and fringe amounts in
                        // slots 1 to 6 for this pay record, and those slots also feed the job
                        // subtotal.
                        Alw = new decimal[11];
                        // This call prints the time lines and reads ahead through the result rows,
                        // updating slcArr, tbl and curJob. This is what ends the inner loop.
                        Certified_PrtLns(connection, ref curJob, payHld, newJob, Fds, ref slcArr, empEmpNum, Alw, RptLns, ref hld, ref wid, ref GlobalValues.RptHdr, ref RetWh, ref swa1, ref tbl);
                        for (j = 1; j <= 6; j++)
                        {
                            Fds[j] = MBString.Str_Fmt_Num(Alw[j]);
                            TtlRpt[j] += Alw[j];
                        }
                        ReportUtilities.Rpt_Usg_Str(connection, "ttl*hours,ttl*base,ttl*vacton,ttl*penson,ttl*health,ttl*other", RptLns[10], Fds, ref hld, ref wid, ref GlobalValues.RptHdr, PageObject.eRowType.RowTypGrandTtlLn);
                        if (GlobalValues.RptCk2 == 1)
                        {
                            rtn = "tmcdln.hrswrk,tmcdln.payrte";
                            qrySql = "Select " + rtn + " From tmcdln,payrec,tmcdln Inner Join payrec On tmcdln.recnum = payrec.recnum Where (payrec.status = 2 Or payrec.status = 3)";
                            // RepSel is saved and restored because building the date filter
                            // overwrites it, and the saved value is the page heading.
                            curRep = GlobalValues.RepSel;
                            ReportUtilities.Rpt_Whr_Rpt(connection, "payrec.payprd,tmcdln.dtewrk", ref Wrk1);
                            GlobalValues.RepSel = curRep;
                            if (Wrk1 == "")
                            {
                                // Hours on other jobs: the employee's lines on every job except
                                // this one, within the same date range when one is set.
                                qrySql = qrySql + " And payrec.empnum = " + empEmpNum.ToString() + " And tmcdln.jobnum <> " + newJob.ToString() + " Order by payrec.recnum";
                            }
                            else
                            {
                                qrySql = qrySql + " And payrec.empnum = " + empEmpNum.ToString() + " And tmcdln.jobnum <> " + newJob.ToString() + " And " + Wrk1 + " Order by payrec.recnum";
                            }
                            Foo = new string[3];
                            Hdr = new int[11];
                            all = new string[11];
                            qry = CBFunctions.Dbs_Opn_Qry(dbaSts, DataFunctions.GetDataPath(), qrySql, Foo, ref rtn, ref sts, ref Hdr, ref all, ref rtnRws);
                            while (qry != 0)
                            {
                                // totMin adds up hours, and totHrs adds up hours times rate; for
                                // example 8 h at 25 plus 4 h at 30 gives 12 and 320. Both are
                                // reset after printing so the next record starts at zero.
                                totMin = totMin + MBString.Str_Num_Val(Foo[1]);
                                totHrs = totHrs + (MBString.Str_Num_Val(Foo[1]) * MBString.Str_Num_Val(Foo[2]));
                                qry = CBFunctions.Dbs_Nxt_Qry(dbaSts, Foo, rtn, sts, Hdr, all);
                            }
                            qry = CBFunctions.Dbs_Cls_Qry(ref sts, all);
                            Fds[1] = MBString.Str_Fmt_Num(totMin);
                            Fds[2] = MBString.Str_Fmt_Num(totHrs);
                            ReportUtilities.Rpt_Usg_Str(connection, "ttl*hours,ttl*base", RptLns[11], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                            totMin = 0;
                            totHrs = 0;
                        }
                        ReportUtilities.Rpt_Usg_Str(connection, RetFm, RptLns[12], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                    }     //slice data

                    ReportUtilities.Rpt_Usg_Str(connection, RetFm, RptLns[13], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                    for (k = 1; k <= 6; k++)
                    {
                        Fds[k] = MBString.Str_Fmt_Num(TtlRpt[k]);
                    }
                    ReportUtilities.Rpt_Usg_Str(connection, "ttl*hours,ttl*base,ttl*vacton,ttl*penson,ttl*health,ttl*other", RptLns[14], Fds, ref hld, ref wid, ref GlobalValues.RptHdr, PageObject.eRowType.RowTypSubttlLn);
                    ReportManager.ReportUtilities.Rpt_End_Rpt(connection, ref hld);
                    // Width is reset to the starting value so each job's block lays out the same
                    // way.
                    wid = aa;
                    for (j = 0; j < GlobalValues.ObjDta.Count; j++)
                    {
                        if (GlobalValues.ObjDta[j].Text == TtlJob)
                        {
                            GlobalValues.ObjDta[j].Text = "AR*jobnme";
                            break;
                        }
                    }
                }	//outer while

                // The grand total section starts at zero width, and every job name placeholder and
                // mail label is relabelled as all jobs.
                wid = 0;
                for (k = 0; k <= GlobalValues.ObjDta.Count - 1; k++)
                {
                    if (GlobalValues.ObjDta[k].Text == "AR*jobnme" || GlobalValues.ObjDta[k].Text == "actrec^mallbl") GlobalValues.ObjDta[k].Text = "All Jobs";
                }
                GlobalValues.RepSel = "Payroll Total For All Jobs";
                // These lines print from slcArr as it was left by the last row read.
                ReportUtilities.Rpt_Usg_Str(connection, RetFm, RptLns[15], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(connection, RetFm, RptLns[16], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(connection, RetFm, RptLns[17], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(connection, RetFm, RptLns[18], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(connection, RetFm, RptLns[19], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                Fds[1] = MBString.Str_Fmt_Cur(TmpRpt[1]);
                ReportUtilities.Rpt_Usg_Str(connection, "payrec*ttlwge", RptLns[20], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                Fds[1] = MBString.Str_Fmt_Cur(TmpRpt[2]);
                ReportUtilities.Rpt_Usg_Str(connection, "payrec*ttlfica", RptLns[21], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                Fds[1] = MBString.Str_Fmt_Cur(TmpRpt[3]);
                ReportUtilities.Rpt_Usg_Str(connection, "payrec*ttlfed", RptLns[22], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                Fds[1] = MBString.Str_Fmt_Cur(TmpRpt[4]);
                ReportUtilities.Rpt_Usg_Str(connection, "payrec*ttlste", RptLns[23], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                Fds[1] = MBString.Str_Fmt_Cur(TmpRpt[5]);
                ReportUtilities.Rpt_Usg_Str(connection, "payrec*ttlsdi", RptLns[24], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                Fds[1] = MBString.Str_Fmt_Cur(TmpRpt[6]);
                ReportUtilities.Rpt_Usg_Str(connection, "payrec*ttloth", RptLns[25], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[26], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                Fds[1] = MBString.Str_Fmt_Cur(TmpRpt[7]);
                ReportUtilities.Rpt_Usg_Str(connection, "payrec*netpay", RptLns[27], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                ReportManager.ReportUtilities.Rpt_End_Rpt(connection, ref hld);
            }
            catch (ReportManager.CustomErrorException ex)
            {
                // Report exceptions are passed on as they are so they do not get wrapped by the
                // general handler below.
                throw ex;
            }
            catch (ReportManager.NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ReportManager.CustomErrorException("Error in Rpt05010621. " + ex.Message);
            }
        }

		/// <summary>
		/// Builds the workers' compensation report from pay records, one row per pay record and
		/// compensation code. RptCk1 = 1 prints totals only (detail lines are printed only when it
		/// is 0). RptCk2 = 1 groups rows by job and prints a subtotal at each job change. On
		/// cancel, the method returns without printing totals.
		/// </summary>
		public static void Rpt05010541(string[] RptLns, Controller Controller)
		{
		    using Connection connection = DatabaseConnection.singleton.Database.CreateConnection();
			string Rpt_Rec_Col = string.Empty;
			string Rpt_Hdr = string.Empty;
			string Scr_Fld = string.Empty;
			string Tbn = string.Empty;
			string Fld_Put = string.Empty;
			string Sve_Sql = string.Empty;
			string Rpt_Fld_Pst = string.Empty;
			string Rpt_Tbl_Put = string.Empty;
			string Rpt_Mth_Put = string.Empty;
			string Rpt_Whr_Put = string.Empty;
			string Rpt_Fld_Put = string.Empty;
			string Rpt_Tbl_Nme = string.Empty;
			string Sel_Ste = string.Empty;
			decimal Emp_From = 0.0m;
			decimal Emp_Thru = 0.0m;
			decimal z_Emp = 0.0m;
			decimal Cmp_Num = 0.0m;
			decimal Cmp1 = 0.0m;
			decimal Grs_Pay = 0.0m;
			decimal Job_Num = 0.0m;
			decimal Nxt_Emp = 0.0m;
			int Lin_Len = 0;
			int dbf_Cmp = 0;
			int ch1 = 0;
			int ch2 = 0;
			int Subtotal_Ln = 0;
			int RltCnt = 0;
			int Fld_Cnt = 0;
			decimal Svg_Emp = 0.0m;
			string jbnbr = string.Empty;
			string Jbn_Nme = string.Empty;
			string Txt_Str = string.Empty;
			string Tax_Ste = string.Empty;
			decimal Ttl_Tme = 0.0m;
			decimal Nbr_Dcn = 0.0m;
			int Nxt_Col = 0;
			int RePnt = 0;
			int Rec_Fnd = 0;
			int Lin_Fnd = 0;
			int Ins_Pnt = 0;
			int Row_Cnt = 0;

			bool Cmp_Fnd = false;
			decimal Cde_Num = 0.0m;
            string[] Arr_Imp = new string[11];
			string txtitm = string.Empty;
			int Rpt_Cnt = 0;

			mController = Controller;
			try
			{
                ReportManager.GlobalValues.RptHdr = ReportManager.GlobalValues.ResetReportHdr;
				Rpt_Hdr = ReportManager.GlobalValues.RptHdr;
				Rpt_Fld_Put = ReportManager.GlobalValues.RptHdr;
				// The line length is the sum of the third tab field of each header line. Each
				// header line ends at CrtLnf.
				while (Rpt_Fld_Put.Length > 0)
				{
                    Lin_Len = (int)(Lin_Len + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Rpt_Fld_Put, "\t")));
					StringUtilities.MBString.Str_Nxt_Str(2, ref Rpt_Fld_Put, ReportManager.GlobalValues.CrtLnf);
				}
				// Kept so Lin_Len can be reset after each job subtotal.
				Subtotal_Ln = Lin_Len;
				Rec_Fnd = 0;
				Rpt_Rec_Col = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
                if (ReportManager.GlobalValues.RptCk2 == 1)
				{
					Rpt_Rec_Col +=",tmcdln.jobnum";
				}

                // Rpt_Whr_Rpt may rewrite RepSel, so it is saved here and restored after the call.
                Rpt_Fld_Put = ReportManager.GlobalValues.RepSel;
				ReportManager.ReportUtilities.Rpt_Whr_Rpt(connection, "payrec.empnum,payrec.payprd,payrec.chkdte", ref Rpt_Whr_Put);
                ReportManager.GlobalValues.RepSel = Rpt_Fld_Put;
                if (ReportManager.GlobalValues.RptCk2 == 1)
				{
					// Rpt_Fld_Put keeps the selection text ending in ",Job#". The job number and
					// name are appended to it for each row.
					ReportManager.GlobalValues.RepSel += ",Job#";
					Rpt_Fld_Put = ReportManager.GlobalValues.RepSel;
				}
				if (Rpt_Whr_Put == "")
				{
                    if (ReportManager.GlobalValues.RptCk2 == 0)
					{
                        ReportManager.GlobalValues.RptSql = "Select " + Rpt_Rec_Col + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
					}
					else
					{
                        ReportManager.GlobalValues.RptSql = "Select " + Rpt_Rec_Col + " from payrec,tmcdln,payrec Left Join tmcdln On payrec.recnum = tmcdln.recnum Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
					}
				}
                else if (ReportManager.GlobalValues.RptCk2 == 0)
				{
                    ReportManager.GlobalValues.RptSql = "Select " + Rpt_Rec_Col + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + Rpt_Whr_Put;
				}
				else
				{
                    ReportManager.GlobalValues.RptSql = "Select " + Rpt_Rec_Col + " from payrec,tmcdln,payrec Left Join tmcdln On payrec.recnum = tmcdln.recnum Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + Rpt_Whr_Put;
				}
				if (ReportManager.GlobalValues.RptCk1 == 1)
				{
                    if (ReportManager.GlobalValues.RptCk2 == 0)
					{
                        ReportManager.GlobalValues.RptSql += " Order By payrec.empnum, payrec.recnum";
					}
					else
					{
                        // Job must be the first sort key. The subtotal logic below only detects a
                        // job change between adjacent rows, so any other order splits one job into
                        // several subtotals.
                        ReportManager.GlobalValues.RptSql += " Order By tmcdln.jobnum,payrec.empnum, payrec.recnum";
					}
				}
                else if (ReportManager.GlobalValues.RptCk2 == 0)
				{
                    ReportManager.GlobalValues.RptSql += " Order By payrec.recnum";
				}
				else
				{
                    ReportManager.GlobalValues.RptSql += " Order By tmcdln.jobnum,payrec.recnum";
				}
                Rpt_Tbl_Nme = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
				Rpt_Tbl_Nme +=",wkrcmp.recnum,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme";
                Rpt_Tbl_Nme +=",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge";
				Rpt_Fld_Pst = ReportManager.StandardReports.Rpt_Fld_Clc();
				Rpt_Mth_Put = ReportManager.StandardReports.Rpt_Whr_Fld();
				Rpt_Tbl_Nme = Rpt_Tbl_Nme + Rpt_Fld_Pst + Rpt_Mth_Put;
				if (ReportManager.StandardReports.Rpt_Chk_Scr(ref Rpt_Tbl_Nme) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

                Emp_From = StringUtilities.MBString.Str_Num_Val(ReportManager.ReportObjects.Selection1[5]);
                Emp_Thru = StringUtilities.MBString.Str_Num_Val(ReportManager.ReportObjects.Selection2[5]);

				// If only the start of the range is given, the range is that single value.
				if (Emp_From > 0 && Emp_Thru == 0)
				{
					Emp_Thru = Emp_From;
				}
                Sel_Ste = ReportManager.ReportObjects.Selection1[4].ToUpper();
				Rec_Fnd = DB.CBFunctions.Dbs_Qry_Fil("T", dbf_Cmp, DataFunctions.GetDataPath(), ref Scr_Fld, ref ReportManager.GlobalValues.RptSql, ref Rpt_Rec_Col, ref Sve_Sql);
				// The number of selected columns is the comma count plus one. Fld_Prt gets one
				// extra slot because fields are read 1-based.
				Ins_Pnt = StringUtilities.MBString.Str_Ins_Cnt(Rpt_Rec_Col, ",") + 1;
				string[] Fld_Prt = new string[Ins_Pnt + 1];
				// With no rows, the temporary result file is removed before the exception is
				// thrown.
				if (Rec_Fnd == 0)
				{
					FileUtilities.MBFile.Fil_Kil_Fle(Sve_Sql);
					PrintingStopLight.IsRed = true;
					throw new ReportManager.NoRecordsFoundException();

				}
				Rpt_Tbl_Put = "wkrcmp.recnum";
				Fld_Put = "Select " + Rpt_Tbl_Put + " from wkrcmp";
				int[] Arr_Int = new int[11];

				string[] Arr_Lng = new string[2];
				string[] Arr_Bln = new string[11];
				// First pass over wkrcmp only counts codes so the arrays below can be sized. Index
				// 0 of each array is reserved for totals.
				Rec_Fnd = DB.CBFunctions.Dbs_Opn_Qry(dbf_Cmp, DataFunctions.GetDataPath(), Fld_Put, Arr_Lng, ref Rpt_Tbl_Put, ref Nxt_Col, ref Arr_Int, ref Arr_Bln, ref RePnt);
				while ((Rec_Fnd != 0))
				{
					Fld_Cnt += 1;
					Rec_Fnd = DB.CBFunctions.Dbs_Nxt_Qry(dbf_Cmp, Arr_Lng, Rpt_Tbl_Put, Nxt_Col, Arr_Int, Arr_Bln);
				}
				Rec_Fnd = DB.CBFunctions.Dbs_Cls_Qry(ref Nxt_Col, Arr_Bln);
                int[] Fld_Chk = new int[Fld_Cnt + 1];
                decimal[] Fld_Nxt = new decimal[Fld_Cnt + 1];
                decimal[] Fld_Pfx = new decimal[Fld_Cnt + 1];
                decimal[] Fld_Ctg = new decimal[Fld_Cnt + 1];
                decimal[] Fld_Tbl = new decimal[Fld_Cnt + 1];
                decimal[] Fld_Des = new decimal[Fld_Cnt + 1];
                decimal[] Fld_Typ = new decimal[Fld_Cnt + 1];
                decimal[] Fld_Sfx = new decimal[Fld_Cnt + 1];
                decimal[] Fld_Tip = new decimal[Fld_Cnt + 1];
                decimal[] Fld_Ovt = new decimal[Fld_Cnt + 1];
				Fld_Cnt = 0;

				Arr_Lng = new string[2];
				Arr_Int = new int[11];
				Arr_Bln = new string[11];
				// Second pass fills Fld_Chk with the code record numbers, in the same order as the
				// first pass.
				Rec_Fnd = DB.CBFunctions.Dbs_Opn_Qry(dbf_Cmp, DataFunctions.GetDataPath(), Fld_Put, Arr_Lng, ref Rpt_Tbl_Put, ref Nxt_Col, ref Arr_Int, ref Arr_Bln, ref RePnt);
				while ((Rec_Fnd != 0))
				{
					Fld_Cnt += 1;
					Fld_Chk[Fld_Cnt] = (int) StringUtilities.MBString.Str_Num_Val(Arr_Lng[1]);
					Rec_Fnd = DB.CBFunctions.Dbs_Nxt_Qry(dbf_Cmp, Arr_Lng, Rpt_Tbl_Put, Nxt_Col, Arr_Int, Arr_Bln);
				}
				Rec_Fnd = DB.CBFunctions.Dbs_Cls_Qry(ref Nxt_Col, Arr_Bln);

				RltCnt = DataFunctions.Dbs_Fst_Fil(Sve_Sql, out Row_Cnt, Fld_Prt);
				while ((RltCnt != 0))
				{
                    // Lets the UI process a cancel, which sets PrintingStopLight to red.
                    Application.DoEvents();
					if (PrintingStopLight.IsRed)
					{
						return;
					}
                    if (ReportManager.GlobalValues.RptCk2 == 1)
					{
						// Column 8 (tmcdln.jobnum) exists only when job grouping is on.
						Nbr_Dcn = StringUtilities.MBString.Str_Num_Val(Fld_Prt[8]);
						if (Nbr_Dcn > 0)
						{
							ReportManager.GlobalValues.RepSel = Rpt_Fld_Put + " " + Nbr_Dcn.ToString() + " - " + DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", Nbr_Dcn.ToString(), "recnum");
						}
						else
						{
                            ReportManager.GlobalValues.RepSel = Rpt_Fld_Put + " 0 - None";
						}
					}
					Svg_Emp = StringUtilities.MBString.Str_Num_Val(Fld_Prt[1]);
					Cmp_Num = StringUtilities.MBString.Str_Num_Val(Fld_Prt[2]);
					Tbn = Sel_Ste;
					// Column 6 is payrec.salary. A nonzero value makes Vfy_Cmp_Ttl run on this
					// record.
					Cmp1 = StringUtilities.MBString.Str_Num_Val(Fld_Prt[6]);
					Grs_Pay = StringUtilities.MBString.Str_Num_Val(Fld_Prt[7]);
					Ttl_Tme = 0.0m;
					Tax_Ste = Fld_Prt[5].Trim().ToUpper();
                    if (ReportManager.GlobalValues.RptCk2 == 0)
                    {
                        Rpt_Tbl_Put = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.hrswrk,tmcdln.paytyp";
                        Fld_Put = "Select " + Rpt_Tbl_Put + " from tmcdLn Where recnum = " + Cmp_Num.ToString();
                    }
                    else if (z_Emp != StringUtilities.MBString.Str_Num_Val(Fld_Prt[2]) || Nxt_Emp != StringUtilities.MBString.Str_Num_Val(Fld_Prt[8]))
					{
						Rpt_Tbl_Put = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.hrswrk,tmcdln.paytyp";
						Fld_Put = "Select " + Rpt_Tbl_Put + " from tmcdLn Where recnum = " + Cmp_Num.ToString()+ " And jobnum = " + Nbr_Dcn.ToString();
						Cmp_Fnd = false;
					}
					else
					{
						Cmp_Fnd = true;
					}
					if (! Cmp_Fnd)
					{
						Lin_Fnd = 0;
						// Per-record accumulators start at zero for each pay record. The subtotal
						// arrays are left untouched.
						Fld_Tbl = new decimal[Fld_Cnt + 1];
						Fld_Des = new decimal[Fld_Cnt + 1];
						Fld_Typ = new decimal[Fld_Cnt + 1];
						Fld_Sfx = new decimal[Fld_Cnt + 1];

						Arr_Lng = new string[7];
						Arr_Int = new int[2];
						Arr_Bln = new string[2];
						Rec_Fnd = DB.CBFunctions.Dbs_Opn_Qry(dbf_Cmp, DataFunctions.GetDataPath(), Fld_Put, Arr_Lng, ref Rpt_Tbl_Put, ref Nxt_Col, ref Arr_Int, ref Arr_Bln, ref RePnt);

						while ((Rec_Fnd != 0))
						{
							Cde_Num = StringUtilities.MBString.Str_Num_Val(Arr_Lng[1]);
							Nbr_Dcn = StringUtilities.MBString.Str_Num_Val(Arr_Lng[2]);
							if (Cde_Num > 0)
							{
								// Emp_From/Emp_Thru bound the job number of each time-card line. 0
								// and 0 means no job filter.
								if ((Nbr_Dcn >= Emp_From && Nbr_Dcn <= Emp_Thru)||(Emp_From==0&&Emp_Thru==0)) 
								{
                                    Txt_Str = DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", Cde_Num.ToString(), "recnum");
									ch1 = (int) Cde_Num;
									// Fld_Chk holds every wkrcmp record number, 1-based. A result
									// of 0 means the code on the time-card line has no wkrcmp row.
									// The open query is closed before the report is aborted.
									ch2 = NumberUtilities.MBNumber.Sch_Num_Lng(0, Fld_Chk, ch1, Fld_Chk.GetUpperBound(0));
									if (ch2 > 0)
									{
										// An empty state selection accepts every compensation
										// code's tax state.
										if (Txt_Str.ToUpper() == Tbn || string.IsNullOrEmpty(Tbn))
										{
											Lin_Fnd = - 1;
											Fld_Tbl[ch2] += StringUtilities.MBString.Str_Num_Val(Arr_Lng[3]);
											Fld_Des[ch2] += StringUtilities.MBString.Str_Num_Val(Arr_Lng[4]);
											// Only pay types 1 through 7 add hours (column 5) to
											// Fld_Typ. Gross (column 3) and subject wages (column
											// 4) are added for every pay type.
											switch ((int) StringUtilities.MBString.Str_Num_Val(Arr_Lng[6]))
											{
												case 1:
												case 2:
												case 3:
												case 4:
												case 5:
												case 6:
												case 7:
													Fld_Typ[ch2] += StringUtilities.MBString.Str_Num_Val(Arr_Lng[5]);
													break;
											}
											// Ttl_Tme is the total of column 3 over the accepted
											// lines. It is passed to Vfy_Cmp_Ttl.
											Ttl_Tme += StringUtilities.MBString.Str_Num_Val(Arr_Lng[3]);
										}
									}
									else
									{
										PrintingStopLight.IsRed = true;
										Rec_Fnd = DB.CBFunctions.Dbs_Cls_Qry(ref Nxt_Col, Arr_Bln);
                                        throw new ReportManager.CustomErrorException("Warning: Missing compensation code#" + Cde_Num.ToString() + ". Enter this comp code and re-run report.");
									}
								}
							}
							Rec_Fnd = DB.CBFunctions.Dbs_Nxt_Qry(dbf_Cmp, Arr_Lng, Rpt_Tbl_Put, Nxt_Col, Arr_Int, Arr_Bln);
						}
						Rec_Fnd = DB.CBFunctions.Dbs_Cls_Qry(ref Nxt_Col, Arr_Bln);
                        if (Cmp1 != 0)
						{
							Vfy_Cmp_Ttl(connection, Emp_From, Emp_Thru, Tax_Ste, Tbn, Cmp_Num, ref Grs_Pay, Ttl_Tme, Svg_Emp, ref Lin_Fnd, Fld_Chk, Fld_Tbl, Fld_Des);
						}
						// Lin_Fnd is nonzero when at least one line passed the filters or
						// Vfy_Cmp_Ttl set it. Otherwise the pay record prints nothing.
						if (Lin_Fnd != 0)
						{
                            if (ReportManager.GlobalValues.RptCk1 == 0)
							{
								Arr_Imp[1] = Fld_Prt[2];
								Arr_Imp[2] = Fld_Prt[3];
								Arr_Imp[3] = Fld_Prt[4];
                                jbnbr = DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", Svg_Emp.ToString(), "recnum");
								Txt_Str = StringUtilities.MBString.Str_Nxt_Str(1, ref jbnbr, "\t");
								Tax_Ste = StringUtilities.MBString.Str_Nxt_Str(1, ref jbnbr, "\t");
								Jbn_Nme = StringUtilities.MBString.Str_Nxt_Str(1, ref jbnbr, "\t");
                                // The middle initial is left out when empty, to avoid a double
                                // space.
                                if (string.IsNullOrEmpty(Tax_Ste))
								{
									jbnbr = Txt_Str + " " + Jbn_Nme;
								}
								else
								{
									jbnbr = Txt_Str + " " + Tax_Ste + " " + Jbn_Nme;
								}
								Arr_Imp[4] = jbnbr;
								
								ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "1,2", RptLns, ReportManager.GlobalValues.RptHdr, ref Rpt_Hdr, ref Lin_Len);
								ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], Arr_Imp, ref Rpt_Hdr, ref Lin_Len, ref ReportManager.GlobalValues.RptHdr);
								
								txtitm = ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ReportManager.GlobalValues.CrtLnf, Rpt_Hdr, ref Rpt_Cnt);
								ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], txtitm, mController, ref Rpt_Cnt,"","","","", false);
							}
							for (int i = 1; i <= Fld_Cnt; i++)
							{
								// A code is printed when it has nonzero gross or subject wages, or
								// a nonzero Fld_Sfx left from an earlier step.
								if (((Math.Abs(Fld_Tbl[i]) > 0 || Math.Abs(Fld_Des[i]) > 0?-1:0) | (int) Math.Abs(Fld_Sfx[i])) != 0)
								{
                                    Txt_Str = DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", Fld_Chk[i].ToString(), "recnum");
									Txt_Str = Fld_Chk[i].ToString().Trim() + "   " + Txt_Str;
									// Overtime is gross minus subject wages, for example 1000.00
									// gross and 900.00 subject gives 100.00 overtime.
									Fld_Sfx[i] = Fld_Tbl[i] - Fld_Des[i];
                                    if (ReportManager.GlobalValues.RptCk1 == 0)
									{
										Arr_Imp[1] = Txt_Str;
										Arr_Imp[2] = StringUtilities.MBString.Str_Fmt_Num( Fld_Typ[i]);
										Arr_Imp[3] = StringUtilities.MBString.Str_Fmt_Num( Fld_Tbl[i]);
										Arr_Imp[4] = StringUtilities.MBString.Str_Fmt_Num( Fld_Sfx[i]);
										Arr_Imp[5] = StringUtilities.MBString.Str_Fmt_Num( Fld_Des[i]);
										ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "payrec*cmpnme,payrec*ttlhrs,payrec*cmpwge,payrec*ovrtme,payrec*sbjwge", RptLns[2], Arr_Imp, ref Rpt_Hdr, ref Lin_Len, ref ReportManager.GlobalValues.RptHdr);
										txtitm = ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + ReportManager.GlobalValues.CrtLnf, Rpt_Hdr, ref Rpt_Cnt);
										ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], txtitm, mController, ref Rpt_Cnt,"wkrcmp.recnum","payrec*cmpnme","","",false);
									}
									
									// Slot i accumulates the per-code subtotal and slot 0 the
									// overall total. Cmp_Rpt_Ttl receives both.
									Fld_Nxt[i] += Fld_Tbl[i];
									Fld_Pfx[i] += Fld_Sfx[i];
									Fld_Ctg[i] += Fld_Des[i];
									Fld_Nxt[0] += Fld_Tbl[i];
									Fld_Pfx[0] += Fld_Sfx[i];
									Fld_Ctg[0] += Fld_Des[i];
									Fld_Tip[i] += Fld_Typ[i];
									Fld_Tip[0] += Fld_Typ[i];
									Fld_Ovt[i] += Fld_Sfx[i];
									Fld_Ovt[0] += Fld_Sfx[i];
								}
							}
							if (ReportManager.GlobalValues.RptCk1 == 0)
							{
								ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], Fld_Prt, ref Rpt_Hdr, ref Lin_Len, ref ReportManager.GlobalValues.RptHdr);
							}
						}
					}
                    if (ReportManager.GlobalValues.RptCk2 == 1)
					{
						// Remembers this row's record number and job for the duplicate check on
						// the next row.
						z_Emp = StringUtilities.MBString.Str_Num_Val(Fld_Prt[2]);
						Nxt_Emp = StringUtilities.MBString.Str_Num_Val(Fld_Prt[8]);
					}
					// A fresh array ensures that fields missing from the next row are not left
					// over from this one.
					Fld_Prt = new string[Fld_Prt.GetUpperBound(0) + 1];
					RltCnt = DataFunctions.Dbs_Nxt_Fil(Sve_Sql, Row_Cnt, ref Fld_Prt);
                    if (ReportManager.GlobalValues.RptCk2 == 1)
					{
						Job_Num = StringUtilities.MBString.Str_Num_Val(Fld_Prt[8]);
						// At the end of the data, Fld_Prt is blank, so job 0 is compared. Job_Num
						// = -1 records that the subtotal for the last job was already printed, so
						// the block after the loop skips it.
						if (Job_Num != Nbr_Dcn)
						{

							if ((Nbr_Dcn >= Emp_From && Nbr_Dcn <= Emp_Thru)||(Emp_From==0&&Emp_Thru==0))
							{
								Job_Num = -1;
								Cmp_Rpt_Ttl(connection, Arr_Imp, RptLns, ref Fld_Prt, ref Rpt_Hdr, ref Lin_Len, ref Fld_Nxt, ref Fld_Pfx, ref Fld_Ctg, Fld_Cnt, Fld_Chk, ref Fld_Tbl, ref Fld_Des, ref Fld_Sfx, ref Fld_Typ, ref Fld_Tip, ref Fld_Ovt);
								// After a subtotal, the header and line length go back to their
								// starting state for the next job.
								Rpt_Hdr = ReportManager.GlobalValues.RptHdr;
								Lin_Len = Subtotal_Ln;
							}
						}
					}
				}
                // This catches the final job when no change was seen after the last row, for
                // example when the last job number is 0.
                if (ReportManager.GlobalValues.RptCk2 == 1 && Job_Num != -1)
				{
					if ((Nbr_Dcn >= Emp_From && Nbr_Dcn <= Emp_Thru)||(Emp_From==0&&Emp_Thru==0))
					{
						Cmp_Rpt_Ttl(connection, Arr_Imp, RptLns, ref Fld_Prt, ref Rpt_Hdr, ref Lin_Len, ref Fld_Nxt, ref Fld_Pfx, ref Fld_Ctg, Fld_Cnt, Fld_Chk, ref Fld_Tbl, ref Fld_Des, ref Fld_Sfx, ref Fld_Typ, ref Fld_Tip, ref Fld_Ovt);
					}
				}
                // Without job grouping, one set of totals is printed after all rows.
                if (ReportManager.GlobalValues.RptCk2 == 0)
				{
					Cmp_Rpt_Ttl(connection, Arr_Imp, RptLns, ref Fld_Prt, ref Rpt_Hdr, ref Lin_Len, ref Fld_Nxt, ref Fld_Pfx, ref Fld_Ctg, Fld_Cnt, Fld_Chk, ref Fld_Tbl, ref Fld_Des, ref Fld_Sfx, ref Fld_Typ, ref Fld_Tip, ref Fld_Ovt);
				}
			}
            catch (ReportManager.CustomErrorException epc)
            {
                throw epc;
            }
            catch (ReportManager.NoRecordsFoundException enf)
			{
				throw enf;
            }
			catch (Exception exc)
            {
                // Any other failure is reported as a CustomErrorException carrying the original
                // message.
                throw new ReportManager.CustomErrorException("Error in Rpt05010541" + ". " + exc.Message);
			}
		}

        public static void Rpt05010542(string[] RptLns, Controller Controller)
        {
            using Connection connection = DatabaseConnection.singleton.Database.CreateConnection();
            string[] SubStr = new string[11];
            string Tmp_Rpt = String.Empty;
            string Rpt_Hdr = String.Empty;
            int Max_Wrd = 0;
            string Wkr_Cte_Fls = String.Empty;
            string Clc_Fld = String.Empty;
            string Clc_Whr = String.Empty;
            string Tmp_Pth = String.Empty;
            string Rpt_Fls = String.Empty;
            string Tmp_Fil = String.Empty;
            int Qry_Cnt = 0;
            int Fld_Cnt = 0;
            int Fil_Num = 0;
            int Fil_Ret = 0;
            string Str_Buf = String.Empty;
            string Qry_Fld = String.Empty;
            string Qry_Sql = String.Empty;
            int wrkcmprecnum = 0;
            int Qry_Opt = 0;
            int Qry_Ret = 0;
            string Fst_Nme = String.Empty;
            string Mid_Ini = String.Empty;
            string Lst_Nme = String.Empty;
            int Cmp_Cnt = 0;
            decimal Max_Wge = new decimal(0);
            decimal Max_Typ = new decimal(0);
            string Sav_Sel = String.Empty;
            int Dte_Typ = 0;
            string Beg_Dte = String.Empty;
            decimal Job_Beg = new decimal(0);
            decimal Job_End = new decimal(0);
            decimal Emp_Num = new decimal(0);
            decimal Nxt_Emp = new decimal(0);
            decimal Emp_Wge = new decimal(0);
            decimal Emp_Ttl = new decimal(0);
            int Emp_Fnd = 0;
            decimal Rec_Num = new decimal(0);
            decimal Tcd_Wge = new decimal(0);
            string Rec_Ste = String.Empty;
            decimal Rec_Sal = new decimal(0);
            decimal Hrs_Wrk = new decimal(0);
            int In_Rng = 0;
            int Pay_Typ = 0;
            decimal Cmp_Cde = new decimal(0);
            decimal Job_Num = new decimal(0);
            string Cmp_Ste = String.Empty;
            int Cmp_Idx = 0;
            decimal Emp_Cmp = new decimal(0);
            decimal Grs_Pay = new decimal(0);
            decimal Clc_Num = new decimal(0);
            int Clc_Typ = 0;
            decimal Dft_Cmp = new decimal(0);
            string Emp_Nme = String.Empty;
            string Lin_Lst = String.Empty;
            decimal Mod_Amt = new decimal(0);
            decimal Wge_Ttl = new decimal(0);
            decimal Cmp_Ttl = new decimal(0);
            decimal Grd_Ttl = new decimal(0);
            try
            {
            Qry_Fld = "wkrcmp.recnum"; 
            Qry_Sql = "Select " + Qry_Fld + " from wkrcmp"; 
            string[] Qry_Ary = new string[2];
            int[] Qry_Typ = new int[11];
            string[] Qry_Nme = new string[11];
            // First pass only counts the comp code rows so the arrays can be sized; the second
            // pass over the same query fills them. Both passes must see the same rows or the fill
            // will overrun.
            Qry_Ret = CBFunctions.Dbs_Opn_Qry(Convert.ToInt16(0), DataFunctions.GetDataPath(), Qry_Sql, Qry_Ary, ref Qry_Fld, ref wrkcmprecnum, ref Qry_Typ, ref Qry_Nme, ref Qry_Opt);
            while (Qry_Ret != 0)
            {
                Cmp_Cnt++;
                Qry_Ret = CBFunctions.Dbs_Nxt_Qry(0, Qry_Ary, Qry_Fld, wrkcmprecnum, Qry_Typ, Qry_Nme);
            }
            Qry_Ret = CBFunctions.Dbs_Cls_Qry(ref wrkcmprecnum, Qry_Nme);
            // These arrays are 1-based: slot 0 is never used, and Sch_Num_Cur below searches
            // indices 1 to Length-1. A result of 0 means the code was not found.
            decimal[] Cmp_Cds = new decimal[Cmp_Cnt + 1];
            decimal[] Cmp_Wgs = new decimal[Cmp_Cnt + 1];
            decimal[] Emp_Wgs = new decimal[Cmp_Cnt + 1];
            // The counter is reset so the second pass can reuse it as the write index, ending at
            // the same count.
            Cmp_Cnt = 0; Qry_Ary = new string[2];
            Qry_Typ = new int[11]; Qry_Nme = new string[11];
            Qry_Ret = CBFunctions.Dbs_Opn_Qry(Convert.ToInt16(0), DataFunctions.GetDataPath(), Qry_Sql, Qry_Ary, ref Qry_Fld, ref wrkcmprecnum, ref Qry_Typ, ref Qry_Nme, ref Qry_Opt);
            while (Qry_Ret != 0)
            {
                Cmp_Cnt++;
                Cmp_Cds[Cmp_Cnt] = StringUtilities.MBString.Str_Num_Val(Qry_Ary[1]);
                Qry_Ret = CBFunctions.Dbs_Nxt_Qry(0, Qry_Ary, Qry_Fld, wrkcmprecnum, Qry_Typ, Qry_Nme);
            }
            Qry_Ret = CBFunctions.Dbs_Cls_Qry(ref wrkcmprecnum, Qry_Nme);
            Qry_Fld = "payded.dftmax,payded.maxtyp"; 
            // The wage cap is read from the workers comp calculation (taxtyp 11) for this state.
            // If no row matches, Max_Wge stays 0 and the checks below stop the report.
            Qry_Sql = "Select " + Qry_Fld + " from payded where payded.taxtyp = 11 and Ucase$(payded.taxste) = 'NV '"; 
            Qry_Ary = new string[3];
            Qry_Typ = new int[11]; Qry_Nme = new string[11];
            Qry_Ret = CBFunctions.Dbs_Opn_Qry(Convert.ToInt16(0), DataFunctions.GetDataPath(), Qry_Sql, Qry_Ary, ref Qry_Fld, ref wrkcmprecnum, ref Qry_Typ, ref Qry_Nme, ref Qry_Opt);
            if (Qry_Ret != 0)
            {
                Max_Wge = StringUtilities.MBString.Str_Num_Val(Qry_Ary[1]);
                Max_Typ = StringUtilities.MBString.Str_Num_Val(Qry_Ary[2]);
            }
            Qry_Ret = CBFunctions.Dbs_Cls_Qry(ref wrkcmprecnum, Qry_Nme);
            // ** Nevada maximum must be max wages only
            if (Max_Typ == 0 || Max_Typ >= 5)
            {
                PrintingStopLight.IsRed = true;
                throw new CustomErrorException("Cannot run the Nevada Workers Comp report because the Nevada workers comp calculation must have the maximum set to wages and not dollars!.");
            }
            if (Max_Wge == 0)
            {
                PrintingStopLight.IsRed = true;
                throw new CustomErrorException("No Nevada workers comp maximum found! (Nevada workers comp calculation must have the maximum wages in the default maximum to run this report.");
            }
            Tmp_Rpt = GlobalValues.RptHdr; Rpt_Hdr = GlobalValues.RptHdr; 
            // Adds up the width values from the third tab field of each header line, giving the
            // starting Max_Wrd used by the layout calls.
            while (Rpt_Hdr.Length > 0)
            {
                Max_Wrd = (int)(Max_Wrd + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref Rpt_Hdr, "\t")));
                StringUtilities.MBString.Str_Nxt_Str(2, ref Rpt_Hdr, GlobalValues.CrtLnf);
            }
            Rpt_Fls = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay,payrec.chkdte"; 
            Sav_Sel = GlobalValues.RepSel;
            ReportUtilities.Rpt_Whr_Rpt(connection, "payrec.empnum", ref Str_Buf);
            if (Str_Buf.Length > 0) Str_Buf = " And " + Str_Buf;
            GlobalValues.RepSel = Sav_Sel;
            // A payroll period date takes precedence over a check date. Only the upper bound goes
            // into the SQL. The lower bound (Beg_Dte) is tested per record, so earlier wages still
            // count toward the cap but are not reported.
            if (ReportObjects.Selection2[2].Trim() != "")
            {
                Dte_Typ = 1;
                Beg_Dte = ReportObjects.Selection1[2];
                Str_Buf = Str_Buf + " And payrec.payprd <= #" + Rpt_Sel_Dte(ReportObjects.Selection2[2]) + "#";
            }
            else if (ReportObjects.Selection2[3].Trim() != "")
            {
                Dte_Typ = 2;
                Beg_Dte = ReportObjects.Selection1[3];
                Str_Buf = Str_Buf + " And payrec.chkdte <= #" + Rpt_Sel_Dte(ReportObjects.Selection2[3]) + "#";
            }
            if (Str_Buf == "")
            {
                // Records come ordered by employee so the loop below can group them by watching
                // for a change of empnum.
                GlobalValues.RptSql = "Select " + Rpt_Fls + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 Order By payrec.empnum, payrec.recnum";
            }
            else
            {
                GlobalValues.RptSql = "Select " + Rpt_Fls + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 " + Str_Buf + " Order By payrec.empnum, payrec.recnum";
            }
            Wkr_Cte_Fls = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay,payrec.chkdte"; 
            Wkr_Cte_Fls = Wkr_Cte_Fls + ",wkrcmp.recnum,payded.dftmax,payded.maxtyp,payded.taxtyp,payded.taxste"; 
            Wkr_Cte_Fls = Wkr_Cte_Fls + ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces"; 
            Wkr_Cte_Fls = Wkr_Cte_Fls + ",wkrcmp.taxste,employ.wrkcmp,tmcddd.clcnum,tmcddd.amount,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme,wkrcmp.expmod,wkrcmp.addmod"; 
            Clc_Fld = StandardReports.Rpt_Fld_Clc(); Clc_Whr = StandardReports.Rpt_Whr_Fld(); Wkr_Cte_Fls = Wkr_Cte_Fls + Clc_Fld + Clc_Whr; 
            if (StandardReports.Rpt_Chk_Scr(ref Wkr_Cte_Fls) == -1) { PrintingStopLight.IsRed = true; return; }
            // Rpt_Fls is passed by ref, and its comma count after this call sets the size of the
            // row buffer.
            Qry_Cnt = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref Tmp_Pth, ref GlobalValues.RptSql, ref Rpt_Fls, ref Tmp_Fil);
            Fld_Cnt = StringUtilities.MBString.Str_Ins_Cnt(Rpt_Fls, ",") + 1; 
            string[] wagStr = new string[(Fld_Cnt + 1)];
            // Removes the empty temp file before signalling that there are no records.
            if (Qry_Cnt == 0) { MBFile.Fil_Kil_Fle(Tmp_Fil); PrintingStopLight.IsRed = true; throw new NoRecordsFoundException(); }
            Fil_Ret = DataFunctions.Dbs_Fst_Fil(Tmp_Fil, out Fil_Num, wagStr);
            while (Fil_Ret != 0)
            {
                Application.DoEvents();
                // DoEvents lets a stop request set the stop light while a long run is in progress.
                // When it is red, the loop exits without printing totals.
                if (PrintingStopLight.IsRed) return; Emp_Num = StringUtilities.MBString.Str_Num_Val(wagStr[1]); Nxt_Emp = Emp_Num;
                
                // Cap tracking restarts for each employee. Emp_Wge is wages counted toward the
                // cap, including out-of-range wages. Emp_Wgs holds only the reported, in-range
                // wages per code index.
                Emp_Wgs = new decimal[Cmp_Cnt + 1]; Emp_Wge = 0;
                Emp_Ttl = 0; 
                Emp_Fnd = 0;
                while (Nxt_Emp == Emp_Num)
                {
                    // Once the cap is reached, the employee's remaining records are skipped but
                    // still read, so the group ends properly.
                    if (Emp_Wge < Max_Wge)
                    {
                        Rec_Num = StringUtilities.MBString.Str_Num_Val(wagStr[2]); Tcd_Wge = 0; Rec_Ste = wagStr[5]; Rec_Sal = StringUtilities.MBString.Str_Num_Val(wagStr[6]); Hrs_Wrk = 0; 
                        In_Rng = 0;
                        // In_Rng is -1 when the record's period or check date is on or after the
                        // begin date, or when no date selection is in use. A blank date leaves it
                        // 0.
                        switch (Dte_Typ)
                        {
                            case 0: 
                                In_Rng = -1; break;
                            case 1: 
                                if (wagStr[4].Length > 0) if (MBDate.Date2Num(wagStr[4]) >= MBDate.Date2Num(Beg_Dte)) In_Rng = -1; break;
                            case 2: 
                                if (wagStr[8].Length > 0) if (MBDate.Date2Num(wagStr[8]) >= MBDate.Date2Num(Beg_Dte)) In_Rng = -1; break;
                        }
                        Qry_Fld = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.paytyp,tmcdln.hrswrk"; 
                        Qry_Sql = "Select " + Qry_Fld + " from tmcdLn Where recnum = " + Rec_Num.ToString(); 
                        Qry_Ary = new string[7];
                        Qry_Typ = new int[2]; Qry_Nme = new string[2];
                        Qry_Ret = CBFunctions.Dbs_Opn_Qry(Convert.ToInt16(0), DataFunctions.GetDataPath(), Qry_Sql, Qry_Ary, ref Qry_Fld, ref wrkcmprecnum, ref Qry_Typ, ref Qry_Nme, ref Qry_Opt);
                        // The first pass over the time card lines only totals hours for pay types
                        // 1 to 6. The query is then reopened for the wage pass, so the order of
                        // the two passes does not matter.
                        if (Qry_Ret == -1)
                        {
                            while (Qry_Ret != 0)
                            {
                                Pay_Typ = (int)StringUtilities.MBString.Str_Num_Val(Qry_Ary[5]);
                                if (Pay_Typ >= 1 && Pay_Typ <= 6)
                                {
                                    Hrs_Wrk = Hrs_Wrk + StringUtilities.MBString.Str_Num_Val(Qry_Ary[6]);
                                }
                                Qry_Ret = CBFunctions.Dbs_Nxt_Qry(0, Qry_Ary, Qry_Fld, wrkcmprecnum, Qry_Typ, Qry_Nme);
                            }
                            Qry_Ret = CBFunctions.Dbs_Cls_Qry(ref wrkcmprecnum, Qry_Nme);
                        }
                        Qry_Ary = new string[7];
                        Qry_Typ = new int[2]; Qry_Nme = new string[2];
                        Qry_Ret = CBFunctions.Dbs_Opn_Qry(Convert.ToInt16(0), DataFunctions.GetDataPath(), Qry_Sql, Qry_Ary, ref Qry_Fld, ref wrkcmprecnum, ref Qry_Typ, ref Qry_Nme, ref Qry_Opt);
                        while (Qry_Ret != 0)
                        {
                            Cmp_Cde = StringUtilities.MBString.Str_Num_Val(Qry_Ary[1]); Job_Num = StringUtilities.MBString.Str_Num_Val(Qry_Ary[2]);
                            if (Cmp_Cde > 0)
                            {
                                // Every nonzero comp code on a line must exist in wkrcmp. A
                                // missing code aborts the whole report rather than dropping the
                                // wages.
                                Cmp_Ste = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", Cmp_Cde.ToString(), "recnum"); Cmp_Idx = NumberUtilities.MBNumber.Sch_Num_Cur(1, Cmp_Cds, Cmp_Cde, Cmp_Cds.Length - 1);
                                if (Cmp_Idx > 0)
                                {
                                    if (Cmp_Ste == "NV" && Emp_Wge < Max_Wge)
                                    {
                                        if ((In_Rng == -1) && ((Job_Num >= Job_Beg && Job_Num <= Job_End) || (Job_Beg == 0 && Job_End == 0)))
                                        {
                                            // A line that crosses the cap is split. For example,
                                            // with a cap of 36000, 35000 already counted and a
                                            // 2000 line, only 1000 is reported and Emp_Wge becomes
                                            // 36000.
                                            if (Emp_Wge + StringUtilities.MBString.Str_Num_Val(Qry_Ary[3]) > Max_Wge)
                                            {
                                                Emp_Fnd = -1; Emp_Wgs[Cmp_Idx] = Emp_Wgs[Cmp_Idx] + Max_Wge - Emp_Wge; Emp_Wge = Max_Wge;
                                            }
                                            else
                                            {
                                                Emp_Fnd = -1; Emp_Wgs[Cmp_Idx] = Emp_Wgs[Cmp_Idx] + StringUtilities.MBString.Str_Num_Val(Qry_Ary[3]); Emp_Wge = Emp_Wge + StringUtilities.MBString.Str_Num_Val(Qry_Ary[3]);
                                            }
                                        }
                                        else if (Emp_Wge + StringUtilities.MBString.Str_Num_Val(Qry_Ary[3]) > Max_Wge)
                                        {
                                            Emp_Wge = Max_Wge;
                                        }
                                        else
                                        {
                                            Emp_Wge = Emp_Wge + StringUtilities.MBString.Str_Num_Val(Qry_Ary[3]);
                                        }
                                        // Tcd_Wge takes the full line amount even when capped. It
                                        // is compared with adjusted gross later to find wages not
                                        // covered by time card lines.
                                        Tcd_Wge = Tcd_Wge + StringUtilities.MBString.Str_Num_Val(Qry_Ary[3]);
                                    }
                                }
                                else
                                {
                                    PrintingStopLight.IsRed = true; Qry_Ret = CBFunctions.Dbs_Cls_Qry(ref wrkcmprecnum, Qry_Nme);
                                    throw new CustomErrorException("Warning: Missing compensation code#" + Cmp_Cde.ToString() + ". Enter this comp code and re-run report.");
                                }
                            }
                            Qry_Ret = CBFunctions.Dbs_Nxt_Qry(0, Qry_Ary, Qry_Fld, wrkcmprecnum, Qry_Typ, Qry_Nme);
                        }
                        Qry_Ret = CBFunctions.Dbs_Cls_Qry(ref wrkcmprecnum, Qry_Nme);
                        // A salaried NV check with no hours goes to the employee's default comp
                        // code. This applies only when no job range is set.
                        if (Hrs_Wrk == 0 && Rec_Sal != 0 && Rec_Ste == "NV" && Job_Beg == 0)
                        {
                            Emp_Cmp = StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "wrkcmp", Emp_Num.ToString(), "recnum")); Cmp_Idx = NumberUtilities.MBNumber.Sch_Num_Cur(1, Cmp_Cds, Emp_Cmp, Cmp_Cds.Length - 1);
                            if (Cmp_Idx > 0)
                            {
                                Cmp_Cde = Cmp_Cds[Cmp_Idx]; Cmp_Ste = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", Cmp_Cde.ToString(), "recnum");
                                if (Cmp_Ste == "NV" && Emp_Wge < Max_Wge)
                                {
                                    if (In_Rng != 0)
                                    {
                                        if (Emp_Wge + Rec_Sal > Max_Wge)
                                        {
                                            Emp_Fnd = -1; Emp_Wgs[Cmp_Idx] = Emp_Wgs[Cmp_Idx] + Max_Wge - Emp_Wge; Emp_Wge = Max_Wge;
                                        }
                                        else
                                        {
                                            Emp_Fnd = -1; Emp_Wgs[Cmp_Idx] = Emp_Wgs[Cmp_Idx] + Rec_Sal; Emp_Wge = Emp_Wge + Rec_Sal;
                                        }
                                    }
                                    else if (Emp_Wge + Rec_Sal > Max_Wge)
                                    {
                                        Emp_Wge = Max_Wge;
                                    }
                                    else
                                    {
                                        Emp_Wge = Emp_Wge + Rec_Sal;
                                    }
                                }
                                // The salary is added to Tcd_Wge whenever the default code exists,
                                // even when its state is not NV, so the gross check below does not
                                // count the salary twice.
                                Tcd_Wge = Tcd_Wge + Rec_Sal;
                            }
                        }
                        if (Rec_Ste == "NV" && Emp_Wge < Max_Wge)
                        {
                            // The adjusted gross starts from payrec.grspay. Calc type 1 amounts
                            // are subtracted when their wkrcmp flag is 0, and types 2 to 4 are
                            // added when it is nonzero. Other types leave gross unchanged.
                            Qry_Fld = "tmcddd.clcnum,tmcddd.amount"; Qry_Sql = "Select " + Qry_Fld + " From tmcddd Where recnum = " + StringUtilities.MBString.Str_Num_Val(wagStr[2]).ToString(); 
                            Qry_Ary = new string[3];
                            Qry_Typ = new int[11]; Qry_Nme = new string[11];
                            Qry_Ret = CBFunctions.Dbs_Opn_Qry(Convert.ToInt16(0), DataFunctions.GetDataPath(), Qry_Sql, Qry_Ary, ref Qry_Fld, ref wrkcmprecnum, ref Qry_Typ, ref Qry_Nme, ref Qry_Opt);
                            Grs_Pay = StringUtilities.MBString.Str_Num_Val(wagStr[7]);
                            while (Qry_Ret != 0)
                            {
                                Clc_Num = StringUtilities.MBString.Str_Num_Val(Qry_Ary[1]);
                                Clc_Typ = (int)StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clctyp", Clc_Num.ToString(), "recnum"));
                                switch (Clc_Typ)
                                {
                                    case 1:
                                        if (StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "wkrcmp", Clc_Num.ToString(), "recnum")) == 0)
                                        {
                                            Grs_Pay = Grs_Pay - StringUtilities.MBString.Str_Num_Val(Qry_Ary[2]);
                                        }
                                        break;
                                    case 2: case 3: case 4:
                                        if (StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "wkrcmp", Clc_Num.ToString(), "recnum")) != 0)
                                        {
                                            Grs_Pay = Grs_Pay + StringUtilities.MBString.Str_Num_Val(Qry_Ary[2]);
                                        }
                                        break;
                                }
                                Qry_Ret = CBFunctions.Dbs_Nxt_Qry(0, Qry_Ary, Qry_Fld, wrkcmprecnum, Qry_Typ, Qry_Nme);
                            }
                            Qry_Ret = CBFunctions.Dbs_Cls_Qry(ref wrkcmprecnum, Qry_Nme);
                            // Any gap of half a cent or more between adjusted gross and time card
                            // wages goes to the default code. For example, gross 1000 with 800 on
                            // lines puts 200 there.
                            if (Math.Abs(Grs_Pay - Tcd_Wge) >= 0.005m)
                            {
                                Dft_Cmp = StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "wrkcmp", Emp_Num.ToString(), "recnum")); Cmp_Ste = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", Dft_Cmp.ToString(), "recnum");
                                if (Cmp_Ste == "NV")
                                {
                                    Cmp_Idx = NumberUtilities.MBNumber.Sch_Num_Cur(1, Cmp_Cds, Dft_Cmp, Cmp_Cds.Length - 1);
                                    if (Cmp_Idx > 0)
                                    {
                                        // Each term is -1 or 0, so the bitwise AND is nonzero only
                                        // when the record is in range and no job range is set.
                                        if ((In_Rng & (Job_Beg == 0 ? -1 : 0) & (Job_End == 0 ? -1 : 0)) != 0)
                                        {
                                            if (Emp_Wge + Grs_Pay - Tcd_Wge > Max_Wge)
                                            {
                                                Emp_Fnd = -1; Emp_Wgs[Cmp_Idx] = Emp_Wgs[Cmp_Idx] + Max_Wge - Emp_Wge; Emp_Wge = Max_Wge;
                                            }
                                            else
                                            {
                                                Emp_Fnd = -1; Emp_Wgs[Cmp_Idx] = Emp_Wgs[Cmp_Idx] + Grs_Pay - Tcd_Wge; Emp_Wge = Emp_Wge + Grs_Pay - Tcd_Wge;
                                            }
                                        }
                                        else
                                        {
                                            // The gap may be negative, which lowers Emp_Wge. No
                                            // cap check is made on this path.
                                            Emp_Wge = Emp_Wge + Grs_Pay - Tcd_Wge;
                                        }
                                    }
                                    else
                                    {
                                        PrintingStopLight.IsRed = true; throw new CustomErrorException("Warning: Missing compensation code#" + Dft_Cmp.ToString() + ". Enter this comp code and re-run report.");
                                    }
                                }
                            }
                        }
                    }
                    // A fresh buffer of the same size is used for each row read.
                    wagStr = new string[wagStr.GetUpperBound(0) + 1];
                    // -1 at end of file ends the employee loop, because it never matches a
                    // record's empnum.
                    Fil_Ret = DataFunctions.Dbs_Nxt_Fil(Tmp_Fil, Fil_Num, ref wagStr); if (Fil_Ret != 0) Nxt_Emp = StringUtilities.MBString.Str_Num_Val(wagStr[1]); else Nxt_Emp = -1;
                }
                // Employees with no in-range NV wages print nothing and add nothing to the code
                // totals.
                if (Emp_Fnd != 0)
                {
                    // RptCk1 nonzero suppresses employee detail. Code totals still accumulate
                    // below.
                    if (GlobalValues.RptCk1 == 0)
                    {
                        SubStr[1] = Emp_Num.ToString();
                        Emp_Nme = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", Emp_Num.ToString(), "recnum"); Fst_Nme = StringUtilities.MBString.Str_Nxt_Str(1, ref Emp_Nme, "\t");
                        Mid_Ini = StringUtilities.MBString.Str_Nxt_Str(1, ref Emp_Nme, "\t"); Lst_Nme = StringUtilities.MBString.Str_Nxt_Str(1, ref Emp_Nme, "\t");
                        if (Mid_Ini != "")
                        {
                            SubStr[2] = Fst_Nme + " " + Mid_Ini + " " + Lst_Nme;
                        }
                        else
                        {
                            SubStr[2] = Fst_Nme + " " + Lst_Nme;
                        }
                        ReportUtilities.Rpt_Wid_Orp(connection, "1,2", RptLns, GlobalValues.RptHdr, ref Tmp_Rpt, ref Max_Wrd);
                        ReportUtilities.Rpt_Usg_Str(connection, "payrec*empnum,payrec*empnme", RptLns[1], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
                    }
                    for (int Idx = 1; Idx <= Cmp_Cnt; Idx++)
                    {
                        if (Math.Abs(Emp_Wgs[Idx]) > 0)
                        {
                            // Cmp_Wgs is updated whether or not detail prints. Emp_Ttl is only
                            // kept for the detail line.
                            Cmp_Wgs[Idx] = Cmp_Wgs[Idx] + Emp_Wgs[Idx];
                            if (GlobalValues.RptCk1 == 0)
                            {
                                Cmp_Cde = Cmp_Cds[Idx]; SubStr[1] = Cmp_Cde.ToString().Trim();
                                SubStr[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", Cmp_Cde.ToString(), "recnum");
                                SubStr[3] = StringUtilities.MBString.Str_Fmt_Num(Emp_Wgs[Idx]);
                                ReportUtilities.Rpt_Usg_Str(connection, "payrec*cmpnum,payrec*cmpnme,payrec*sbjwge", RptLns[2], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
                                Emp_Ttl = Emp_Ttl + Emp_Wgs[Idx];
                            }
                        }
                    }
                    if (GlobalValues.RptCk1 == 0)
                    {
                        SubStr[1] = StringUtilities.MBString.Str_Fmt_Num(Emp_Ttl);
                        ReportUtilities.Rpt_Wid_Orp(connection, "3,4", RptLns, GlobalValues.RptHdr, ref Tmp_Rpt, ref Max_Wrd);
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(connection, "payrec*sbjwge", RptLns[4], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
                    }
                }
            }
            if (GlobalValues.RptCk1 == 0)
            {
                // The layout list needs one "9" per code that will print, so it must use the same
                // nonzero test as the summary loop below.
                Lin_Lst = "6,7,8";
                for (int Idx = 1; Idx <= Cmp_Cnt; Idx++)
                {
                    if (Cmp_Wgs[Idx] != 0) Lin_Lst = Lin_Lst + ",9";
                }
                Lin_Lst = Lin_Lst + ",10,11"; ReportUtilities.Rpt_Wid_Orp(connection, Lin_Lst, RptLns, GlobalValues.RptHdr, ref Tmp_Rpt, ref Max_Wrd);
            }
            ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr); ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[7], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr); ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
            for (int Idx = 1; Idx <= Cmp_Cnt; Idx++)
            {
                if (Cmp_Wgs[Idx] != 0)
                {
                    Cmp_Cde = Cmp_Cds[Idx]; SubStr[1] = Cmp_Cde.ToString().Trim();
                    SubStr[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", Cmp_Cde.ToString(), "recnum");
                    SubStr[3] = StringUtilities.MBString.Str_Fmt_Num(Cmp_Wgs[Idx]);
                    SubStr[4] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "pctrte", Cmp_Cde.ToString(), "recnum");
                    // The premium is the rate as a percent of subject wages, rounded to cents. For
                    // example, a rate of 2.5 on 10000 gives 250.00.
                    SubStr[5] = StringUtilities.MBString.Str_Fmt_Num(NumberUtilities.MBNumber.Rnd_Num(StringUtilities.MBString.Str_Num_Val(SubStr[4]) * Cmp_Wgs[Idx] / 100, 2));
                    SubStr[6] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "expmod", Cmp_Cde.ToString(), "recnum");
                    SubStr[7] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "addmod", Cmp_Cde.ToString(), "recnum");
                    // The additional modifier applies only on top of a positive experience
                    // modifier. For example, 250 × 0.9 = 225.00, then × 1.1 = 247.50. When the
                    // experience modifier is not positive, the premium is used unchanged and the
                    // additional modifier is ignored.
                    if (StringUtilities.MBString.Str_Num_Val(SubStr[6]) > 0)
                    {
                        if (StringUtilities.MBString.Str_Num_Val(SubStr[7]) > 0)
                        {
                            Mod_Amt = NumberUtilities.MBNumber.Rnd_Num(StringUtilities.MBString.Str_Num_Val(SubStr[6]) * StringUtilities.MBString.Str_Num_Val(SubStr[5]), 2);
                            SubStr[8] = StringUtilities.MBString.Str_Fmt_Num(NumberUtilities.MBNumber.Rnd_Num(StringUtilities.MBString.Str_Num_Val(SubStr[7]) * Mod_Amt, 2));
                        }
                        else
                        {
                            SubStr[8] = StringUtilities.MBString.Str_Fmt_Num(NumberUtilities.MBNumber.Rnd_Num(StringUtilities.MBString.Str_Num_Val(SubStr[6]) * StringUtilities.MBString.Str_Num_Val(SubStr[5]), 2));
                        }
                    }
                    else
                    {
                        SubStr[8] = SubStr[5];
                    }
                    // The totals parse the formatted strings back, so they sum the rounded,
                    // displayed amounts.
                    Wge_Ttl = Wge_Ttl + Cmp_Wgs[Idx]; Cmp_Ttl = Cmp_Ttl + StringUtilities.MBString.Str_Num_Val(SubStr[5]); Grd_Ttl = Grd_Ttl + StringUtilities.MBString.Str_Num_Val(SubStr[8]);
                    ReportUtilities.Rpt_Usg_Str(connection, "payrec*cmpnum,payrec*cmpnme,payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*modamt,payrec*addmod,payrec*cmpttl", RptLns[9], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
                }
            }
            SubStr[1] = StringUtilities.MBString.Str_Fmt_Cur(Wge_Ttl);
            SubStr[2] = StringUtilities.MBString.Str_Fmt_Cur(Cmp_Ttl);
            SubStr[3] = StringUtilities.MBString.Str_Fmt_Cur(Grd_Ttl);
            ReportUtilities.Rpt_Usg_Str(connection, "payrec*sbjwge,payrec*cmpamt,payrec*cmpttl", RptLns[10], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
            ReportUtilities.Rpt_Usg_Str(connection, "payrec*sbjwge,payrec*cmpamt,payrec*cmpttl", RptLns[11], SubStr, ref Tmp_Rpt, ref Max_Wrd, ref GlobalValues.RptHdr);
            ReportUtilities.Rpt_End_Rpt(connection, ref Tmp_Rpt);
            }
            catch (CustomErrorException Exceptn)
            {
                throw Exceptn;
            }
            catch (NoRecordsFoundException Exceptn)
            {
                throw Exceptn;
            }
            catch (Exception Exceptn)
            {
                throw new CustomErrorException("Error in Rpt05010582. " + Exceptn.Message);
            }
            return;
        }

        public static void Rpt05010544(string[] RptLns, Controller Controller)
        {
            using Connection connection = DatabaseConnection.singleton.Database.CreateConnection();

            #region Variable Dimensioning
            string[] Cns_Fls = new string[11];
            string RptTtl = string.Empty;
            string RptWrk = string.Empty;
            int RptLne = 0;
            string RdxNbr = string.Empty;
            string RptFld = string.Empty;
            string RptSrt = string.Empty;
            string ClcFls = string.Empty;
            string FlgStr = string.Empty;
            int RptFlc = 0;
            int RtnVal = 0;
            string FldNme = string.Empty;
            int QryCod = 0;
            int QryRtn = 0;
            int QryHdl = 0;
            int FlcQty = 0;
            int CmpQty = 0;
            string QrySql = string.Empty;
            string Emp_Rlf = string.Empty;
            string Str_One = string.Empty;
            string Str_Two = string.Empty;
            string Str_Trp = string.Empty;
            decimal StrRpt = 0;
            decimal EndRpt = 0;
            string RptTax = string.Empty;
            int QryFlc = 0;
            decimal RecQsk = 0;
            decimal RecQpr = 0;
            string RptTaS = string.Empty;
            decimal EmpSal = 0;
            decimal CmpSus = 0;
            string TaxCde = string.Empty;
            int Wkr_Cmp = 0;
            string DmyStr = string.Empty;
            string TopLns = string.Empty;
            decimal ExpMod = 0;
            decimal TrsSum = 0;
            decimal TaStSm = 0;
            decimal TaxAmt = 0;
            decimal Cmp_Rcd = 0;
            decimal RlsCmp = 0;
            decimal StrTkn = 0;
            decimal EndTkn = 0;
            string TlxRgn = string.Empty;
            int Tax_Rec = 0;
            int CmpInx = 0;
            decimal CmpGrs = 0;
            int FldQty = 0;
            int BotLns = 0;

            #endregion

            mController = Controller;

            try
            {

            GlobalValues.RptHdr = GlobalValues.ResetReportHdr;

            RptTtl = GlobalValues.RptHdr;
            RptWrk = GlobalValues.RptHdr;

            while (RptWrk.Length > 0)
            {
                // Each header line carries its line count in the third tab field. Summing those
                // counts gives the number of lines the header uses, which page breaks need.
                RptLne = (int)(RptLne + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref RptWrk, "\t")));
                ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref RptWrk, GlobalValues.CrtLnf);
            }

            /// This sets up the where statements //
            RdxNbr = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";

            RptWrk = GlobalValues.RepSel;

            ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(connection, "payrec.empnum,payrec.payprd,payrec.chkdte", ref RptSrt);

            GlobalValues.RepSel = RptWrk;

            // Retrieve the records and fill the report control values //
            if (RptSrt == "")
            {
                // Only posted records (status 2 or 3) are read, and pay type 5 records are left
                // out. Any selection criteria are added after these filters.
                GlobalValues.RptSql = "Select " + RdxNbr + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
            }
            else
            {
                GlobalValues.RptSql = "Select " + RdxNbr + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + RptSrt;
            }

            // RptCk1 of 1 gives the summary form. Records are grouped by employee and no
            // per-employee detail is printed. RptCk1 of 0 prints the detail lines.
            if (GlobalValues.RptCk1 == 1)
            {
                GlobalValues.RptSql = GlobalValues.RptSql + " Order By payrec.empnum, payrec.recnum";
            }
            else
            {
                GlobalValues.RptSql = GlobalValues.RptSql + " Order By payrec.recnum";
            }

            /// Final check on the query scripts //
            RptFld = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
            RptFld = RptFld + ",wkrcmp.recnum,wkrcmp.cdenme,wkrcmp.emehrs,wkrcmp.emrhrs,wkrcmp.pctrte";
            RptFld = RptFld + ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces,wkrcmp.taxste,tmcddd.clcnum,tmcddd.amount";
            RptFld = RptFld + ",employ.fstnme,employ.midini,employ.lstnme";

            ClcFls = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
            RptSrt = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();

            RptFld = RptFld + ClcFls + RptSrt;

            if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref RptFld) == -1)
            {
                PrintingUtilities.PrintingStopLight.IsRed = true;
                return;
            }

            StrRpt = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection1[5]);
            EndRpt = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.ReportObjects.Selection2[5]);
            // A start value with no end value selects that single value only. For example, 120 to
            // 0 becomes 120 to 120. If both are 0, every value is selected.
            if (StrRpt > 0 && EndRpt == 0)
            {
                EndRpt = StrRpt;
            }
            RptTax = ZalriRix.ReportManager.ReportObjects.Selection1[4].ToUpper();

            QryCod = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", QryFlc, ZalriRix.DB.DataFunctions.GetDataPath(), ref FlgStr, ref GlobalValues.RptSql, ref RdxNbr, ref FldNme);

            // RdxNbr is passed by ref to the query call, so the count uses the field list that
            // comes back. The array is 1-based, so it gets one extra slot.
            FldQty = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(RdxNbr, ",") + 1;

            string[] FldAry = new string[FldQty + 1];

            // A zero result means the query returned no rows. The temporary result file is deleted
            // before the report stops.
            if (QryCod == 0)
            {
                ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(FldNme);
                PrintingUtilities.PrintingStopLight.IsRed = true;
                throw new NoRecordsFoundException();
            }

            // Load Wkrcmp Into an Array For Faster Access //
            RdxNbr = "wkrcmp.recnum";
            QrySql = "Select " + RdxNbr + " from wkrcmp";
            int[] FldLen = new int[11];
            string[] FldDat = new string[2];
            string[] FldStr = new string[11];

            // Test Record Count //
            QryRtn = CBFunctions.Dbs_Opn_Qry(QryFlc, DataFunctions.GetDataPath(), QrySql, FldDat, ref RdxNbr, ref QryHdl, ref FldLen, ref FldStr, ref FlcQty);

            // The first pass over wkrcmp only counts codes so the arrays can be sized. The second
            // pass fills them. Slot 0 is not a code. In TaStTl and TrsTtl, slot 0 holds the
            // company totals.
            while (QryRtn != 0)
            {
                CmpQty++;
                QryRtn = CBFunctions.Dbs_Nxt_Qry(QryFlc, FldDat, RdxNbr, QryHdl, FldLen, FldStr);
            }

            QryRtn = CBFunctions.Dbs_Cls_Qry(ref QryHdl, FldStr);

            int[] CmpCde_Array = new int[CmpQty + 1];
            decimal[] TaStTl = new decimal[CmpQty + 1];
            decimal[] TrsTtl = new decimal[CmpQty + 1];
            decimal[] FlyTte_Array = new decimal[CmpQty + 1];
            decimal[] FcaTte_Array = new decimal[CmpQty + 1];
            decimal[] SdiTte_Array = new decimal[CmpQty + 1];

            // The count is reset so the second pass can reuse it as the 1-based index of each code
            // it stores.
            CmpQty = 0;

            // Fill The Comp Code Array //
            FldDat = new string[2];
            FldLen = new int[11];
            FldStr = new string[11];

            QryRtn = CBFunctions.Dbs_Opn_Qry(QryFlc, DataFunctions.GetDataPath(), QrySql, FldDat, ref RdxNbr, ref QryHdl, ref FldLen, ref FldStr, ref FlcQty);

            while (QryRtn != 0)
            {
                CmpQty++;
                CmpCde_Array[CmpQty] = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[1]);
                QryRtn = CBFunctions.Dbs_Nxt_Qry(QryFlc, FldDat, RdxNbr, QryHdl, FldLen, FldStr);
            }

            QryRtn = CBFunctions.Dbs_Cls_Qry(ref QryHdl, FldStr);

            RtnVal = DataFunctions.Dbs_Fst_Fil(FldNme, out RptFlc, FldAry);

            while (RtnVal != 0)
            {
                System.Windows.Forms.Application.DoEvents();

                if (PrintingUtilities.PrintingStopLight.IsRed)
                {
                    return;
                }

                // Reads Data From The Query Associated To The Employees Payroll Record Entries (Filled Into Payrec Array) //
                RecQsk = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldAry[1]);
                RecQpr = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldAry[2]);
                RptTaS = RptTax;

                EmpSal = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldAry[6]);
                CmpSus = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldAry[7]);

                CmpGrs = 0;
                TaxCde = FldAry[5].Trim().ToUpper();

                RdxNbr = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.paytyp,tmcdln.hrswrk";
                // Column order for the lines: 1 cmpcde, 2 jobnum, 3 cmpgrs, 4 cmpwge, 5 paytyp, 6
                // hrswrk.
                QrySql = "Select " + RdxNbr + " from tmcdLn Where recnum = " + RecQpr.ToString();

                Wkr_Cmp = 0;

                // LookUps Compensation Codes //
                FlyTte_Array = new decimal[CmpQty + 1];
                FcaTte_Array = new decimal[CmpQty + 1];
                SdiTte_Array = new decimal[CmpQty + 1];

                FldDat = new string[7];
                FldLen = new int[2];
                FldStr = new string[2];

                QryRtn = CBFunctions.Dbs_Opn_Qry(QryFlc, DataFunctions.GetDataPath(), QrySql, FldDat, ref RdxNbr, ref QryHdl, ref FldLen, ref FldStr, ref FlcQty);

                for (; QryRtn != 0; QryRtn = CBFunctions.Dbs_Nxt_Qry(QryFlc, FldDat, RdxNbr, QryHdl, FldLen, FldStr))
                {
                    RlsCmp = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[1]);
                    Cmp_Rcd = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[2]);

                    // Lines with no compensation code contribute nothing.
                    if (RlsCmp > 0)
                    {
                        // The job number must fall inside the selected range. A range of 0 to 0
                        // accepts every job.
                        if ((Cmp_Rcd >= StrRpt && Cmp_Rcd <= EndRpt) || (StrRpt == 0 && EndRpt == 0))
                        {
                            if ((RlsCmp >= StrTkn && RlsCmp <= EndTkn) || (StrTkn == 0 && EndTkn == 0))
                            {
                                TlxRgn = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(ZalriRix.DB.DataFunctions.GetDataPath(), "wkrcmp", "taxste", RlsCmp.ToString(), "recnum");

                                Tax_Rec = (int)RlsCmp;

                                // Sch_Num_Lng returns the slot of the code in CmpCde_Array. A
                                // result greater than 0 means the code was found.
                                CmpInx = ZalriRix.NumberUtilities.MBNumber.Sch_Num_Lng(0, CmpCde_Array, Tax_Rec, CmpCde_Array.GetUpperBound(0));

                                if (CmpInx > 0)
                                {
                                    // When a tax state is selected, lines whose code belongs to
                                    // another state are skipped. An empty selection keeps all
                                    // states.
                                    if (TlxRgn.ToUpper() != RptTaS && RptTaS != "")
                                    {
                                        continue;
                                    }

                                    // Nonzero marks this pay record as having at least one line to
                                    // print.
                                    Wkr_Cmp = -1;

                                    FlyTte_Array[CmpInx] += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[3]);
                                    FcaTte_Array[CmpInx] += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[4]);
                                    CmpGrs += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[3]);

                                    // Hours are added only for pay types 1 to 7. Other pay types
                                    // add wages but no hours. SdiTte holds hours, FcaTte holds
                                    // wages and FlyTte holds gross.
                                    switch ((int)ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[5]))
                                    {
                                        case 1:
                                        case 2:
                                        case 3:
                                        case 4:
                                        case 5:
                                        case 6:
                                        case 7:
                                            SdiTte_Array[CmpInx] += ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDat[6]);
                                            break;
                                    }

                                    continue;
                                }

                                // A code missing from wkrcmp stops the whole report. The open
                                // query is closed before the exception is thrown.
                                PrintingUtilities.PrintingStopLight.IsRed = true;
                                QryRtn = CBFunctions.Dbs_Cls_Qry(ref QryHdl, FldStr);
                                throw new CustomErrorException("Warning: Missing compensation code#" + RlsCmp.ToString() + ". Enter this comp code and re-run report.");
                            }
                        }
                    }
                }

                QryRtn = CBFunctions.Dbs_Cls_Qry(ref QryHdl, FldStr);

                // Salaried records are passed to Vfy_Cmp_Ttl along with the per-code arrays and
                // Wkr_Cmp. That call may add to the arrays and mark the record printable.
                if (EmpSal != 0)
                {
                    Vfy_Cmp_Ttl(connection, StrRpt, EndRpt, TaxCde, RptTaS, RecQpr, ref CmpSus, CmpGrs, RecQsk, ref Wkr_Cmp, CmpCde_Array, FlyTte_Array, FcaTte_Array);
                }

                /// Determines if we should print the employee or not //
                if (Wkr_Cmp != 0)
                {
                    /// Print Employee Header //
                    if (GlobalValues.RptCk1 == 0)
                    {
                        Cns_Fls[1] = FldAry[2];
                        Cns_Fls[2] = FldAry[3];
                        Cns_Fls[3] = FldAry[4];

                        Emp_Rlf = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", RecQsk.ToString(), "recnum");

                        Str_One = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Emp_Rlf, "\t");
                        Str_Two = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Emp_Rlf, "\t");
                        Str_Trp = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Emp_Rlf, "\t");

                        // An empty middle initial is dropped so no double space appears. For
                        // example, "Ann", "", "Lee" gives "Ann Lee".
                        if (Str_Two == "")
                        {
                            Emp_Rlf = Str_One + " " + Str_Trp;
                        }
                        else
                        {
                            Emp_Rlf = Str_One + " " + Str_Two + " " + Str_Trp;
                        }

                        Cns_Fls[4] = Emp_Rlf;

                        ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "1,2", RptLns, GlobalValues.RptHdr, ref RptTtl, ref RptLne);

                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], Cns_Fls, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);

                        RptWrk = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptTtl, ref BotLns);

                        // Embedded Drilldown
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], RptWrk, mController, ref BotLns, string.Empty, string.Empty, string.Empty, string.Empty, false);
                    }

                    /// Print Comp Code Transactions //
                    for (int i = 1; i <= CmpQty; i++)
                    {
                        // A code is printed only if it has gross or hours on this record. Company
                        // totals are added here in both report forms, even when no detail is
                        // printed.
                        if (FlyTte_Array[i] != 0 || SdiTte_Array[i] != 0)
                        {
                            DmyStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", CmpCde_Array[i].ToString(), "recnum");
                            DmyStr = CmpCde_Array[i].ToString().Trim() + "   " + DmyStr;

                            // Print Comp Hours And Comp Wages //
                            if (GlobalValues.RptCk1 == 0)
                            {
                                Cns_Fls[1] = DmyStr;
                                Cns_Fls[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(SdiTte_Array[i]);
                                Cns_Fls[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(FcaTte_Array[i]);

                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "payrec*cmpnme,payrec*cmphrs,payrec*cmpwge", RptLns[2], Cns_Fls, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);

                                RptWrk = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptTtl, ref BotLns);

                                // Embedded Drilldown
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], RptWrk, mController, ref BotLns, "wkrcmp.recnum", "payrec*cmpnme", string.Empty, string.Empty, false);
                            }

                            // Accumulates Employee And Company Totals //
                            TaStTl[i] += FcaTte_Array[i];
                            // Slot 0 collects the company-wide wages across all codes.
                            TaStTl[0] += FcaTte_Array[i];

                            TrsTtl[i] += SdiTte_Array[i];
                            TrsTtl[0] += SdiTte_Array[i];
                        }
                    }

                    if (GlobalValues.RptCk1 == 0)
                    {
                        // Print A Blank Line To Seperate Multiple Employees
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[3], FldAry, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);
                    }
                }

                // A new array is used so fields left unfilled by the next read cannot carry values
                // over from this record.
                FldAry = new string[FldAry.GetUpperBound(0) + 1];

                /// Go Read The Next Payroll Record
                RtnVal = DataFunctions.Dbs_Nxt_Fil(FldNme, RptFlc, ref FldAry);
            }

            /// Print The Totals
            if (GlobalValues.RptCk1 == 0)
            {
                Cns_Fls[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TrsTtl[0]);
                Cns_Fls[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TaStTl[0]);

                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, GlobalValues.RptHdr, ref RptTtl, ref RptLne);

                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[4], FldAry, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "payrec*cmphrs,payrec*cmpwge", RptLns[5], Cns_Fls, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);
            }

            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[3], FldAry, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);

            // TopLns lists the layout lines that must stay together on a page. One "9" is added
            // for each code line that will print, so the whole summary block is measured.
            TopLns = "6,7,8";

            for (int i = 1; i <= CmpQty; i++)
            {
                // This test must match the one in the printing loop below, or the space reserved
                // will differ from the lines printed.
                if (TaStTl[i] != 0 || TrsTtl[i] != 0)
                {
                    TopLns = TopLns + ",9";
                }
            }

            TopLns = TopLns + ",10,11";

            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, TopLns, RptLns, GlobalValues.RptHdr, ref RptTtl, ref RptLne);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[6], FldAry, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[7], FldAry, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[8], FldAry, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);

            for (int i = 1; i <= CmpQty; i++)
            {
                if (TaStTl[i] != 0 || TrsTtl[i] != 0)
                {
                    DmyStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", CmpCde_Array[i].ToString(), "recnum");
                    DmyStr = CmpCde_Array[i].ToString().Trim() + "   " + DmyStr;

                    Cns_Fls[1] = DmyStr;
                    Cns_Fls[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TrsTtl[i]);
                    Cns_Fls[3] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "emehrs", CmpCde_Array[i].ToString(), "recnum");
                    Cns_Fls[4] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "emrhrs", CmpCde_Array[i].ToString(), "recnum");
                    Cns_Fls[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TaStTl[i]);

                    ExpMod = ZalriRix.StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "expmod", CmpCde_Array[i].ToString(), "recnum"));
                    decimal RptPct = ZalriRix.StringUtilities.MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "pctrte", CmpCde_Array[i].ToString(), "recnum"));
                    // The experience modifier is applied only when it is positive. A zero or
                    // missing modifier leaves the rate unchanged. For example, a rate of 2.5 with
                    // a modifier of 0.9 gives 2.250.
                    if (ExpMod > 0)
                    {
                        RptPct = RptPct * ExpMod;
                    }
                    Cns_Fls[6] = RptPct.ToString("##0.000");

                    // Premium is hours times the sum of the employee and employer hourly rates,
                    // plus wages times the percentage rate over 100, rounded to cents. The rate
                    // used is the one already formatted to three decimals. For example, 100 hours
                    // at 0.10 + 0.20, plus 2000 at 2.250%, gives 30 + 45 = 75.00.
                    Cns_Fls[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ZalriRix.NumberUtilities.MBNumber.Rnd_Num(TrsTtl[i] * (ZalriRix.StringUtilities.MBString.Str_Num_Val(Cns_Fls[3]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Cns_Fls[4])) + TaStTl[i] * ZalriRix.StringUtilities.MBString.Str_Num_Val(Cns_Fls[6]) / 100, 2));

                    TrsSum += TrsTtl[i];
                    TaStSm += TaStTl[i];
                    // The total is summed from the rounded amounts as printed, so the total line
                    // matches the column.
                    TaxAmt += ZalriRix.StringUtilities.MBString.Str_Num_Val(Cns_Fls[7]);

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "payrec*cmpnme,payrec*cmphrs,payrec*empcmp,payrec*emplyr,payrec*cmpwge,payrec*cmprte,payrec*cmpamt", RptLns[9], Cns_Fls, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);
                }
            }

            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[10], FldAry, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);

            Cns_Fls[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TrsSum);
            Cns_Fls[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TaStSm);
            Cns_Fls[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TaxAmt);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "payrec*cmphrs,payrec*cmpwge,payrec*ttlcmp", RptLns[11], Cns_Fls, ref RptTtl, ref RptLne, ref GlobalValues.RptHdr);

            ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(connection, ref RptTtl);
            }
            catch (CustomErrorException CexEpn)
            {
                // The report's own exceptions pass through unchanged. Any other exception is
                // wrapped with its message.
                throw (CexEpn);
            }
            catch (NoRecordsFoundException NfrEpn)
            {
                throw (NfrEpn);
            }
            catch (Exception ExcEpn)
            {
                throw new CustomErrorException("Error in Rpt02040021. " + ExcEpn.Message);
            }
        }

        /// <summary>
        /// Builds the payroll register by taxing district. Each selected check gets its comp-code
        /// totals, which roll into report-wide totals and a closing summary. A
        /// NoRecordsFoundException or CustomErrorException is rethrown unchanged; any other
        /// exception is wrapped in a CustomErrorException.
        /// </summary>
        public static void Rpt05010545( string[] RptLns, Controller Controller )
        {
            using Connection connection = DatabaseConnection.singleton.Database.CreateConnection();
            string[] TmpStr = new string[11];
            string RptAry = string.Empty;
            string TotStr = string.Empty;
            int RptLnCnt = 0;
            string Val = string.Empty;
            var VndNum = string.Empty;
            string Typ = string.Empty;
            string Chk = string.Empty;
            string LdtEmp = string.Empty;
            string TmpSel = string.Empty;
            int Pth = 0;
            string GetFld = string.Empty;
            string AllFld = string.Empty;
            string RptFil = string.Empty;
            int Cnt = 0;
            int i = 0;
            int EmpRec = 0;
            int FilRec = 0;
            int DtlLnCnt = 0;
            int rc = 0;
            decimal F1 = 0;
            decimal F2 = 0;
            string WagKlm = string.Empty;
            int nCmp = 0;
            decimal c1 = 0;
            decimal c2 = 0;
            decimal CrtRec = 0;
            string StaEmp = string.Empty;
            int jj = 0;
            decimal CmpRec = 0;
            int CmpKey = 0;
            int RcdNum = 0;
            string QryFmt = string.Empty;
            decimal BegAmt = 0;
            decimal EndAmt = 0;
            decimal CmpAmt = 0;

            // REPORT 5(1&10) - PAYROLL REGISTER BY TAXING DISTRICT
            mController = Controller;
            try
            {
                GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
                // RESET REPORT HEADER STRING
                RptAry = GlobalValues.RptHdr;
                TotStr = GlobalValues.RptHdr;
                // Sums the line counts that lead each header entry. Each entry's count is the
                // third tab-separated field, and entries are separated by GlobalValues.CrtLnf.
                while (TotStr.Length > 0)
                {
                    RptLnCnt = (int)(RptLnCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TotStr, "\t")));
                    MBString.Str_Nxt_Str(2, ref TotStr, GlobalValues.CrtLnf);
                }
                AllFld = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
                // Rpt_Whr_Rpt may change GlobalValues.RepSel, so the saved value is put back
                // afterwards.
                string SaveSel = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt(connection,  "payrec.empnum,payrec.payprd,payrec.chkdte", ref Val );
                GlobalValues.RepSel = SaveSel;
                // Status 2 through 3 and paytyp other than 5 always apply. Any user selection is
                // added to these with And.
                if (Val == "")
                {
                    GlobalValues.RptSql = string.Concat("Select " , AllFld , " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5");
                }
                else
                {
                    GlobalValues.RptSql = string.Concat("Select " , AllFld , " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5" , " And " , Val);
                }

                // When RptCk1 is 1, records are ordered by employee and no per-check detail is
                // printed; only the summary at the end appears. When RptCk1 is 0, records follow
                // record-number order and every check is printed.
                if (GlobalValues.RptCk1 == 1)
                {
                    GlobalValues.RptSql += " Order By payrec.empnum, payrec.recnum";
                }
                else
                {
                    GlobalValues.RptSql += " Order By payrec.recnum";
                }
                GetFld = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
                GetFld += ",wkrcmp.recnum,wkrcmp.cdenme,wkrcmp.emehrs,wkrcmp.emrhrs";
                GetFld += ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces,wkrcmp.taxste,tmcddd.clcnum,tmcddd.amount";
                GetFld += ",employ.fstnme,employ.midini,employ.lstnme";
                TotStr = StandardReports.Rpt_Fld_Clc(); // GET "CALC" FIELDS
                TmpSel = StandardReports.Rpt_Whr_Fld(); // GET QUERY SELECT FIELDS
                // CHK SCREEN FIELDS FOR ERROR
                GetFld = GetFld + TotStr + TmpSel;
                // A value of -1 means the report fields failed validation. The stop light is set
                // so that printing stops quietly with no exception.
                if (StandardReports.Rpt_Chk_Scr(ref GetFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                F1 = MBString.Str_Num_Val(ReportObjects.Selection1[5]);
                F2 = MBString.Str_Num_Val(ReportObjects.Selection2[5]);
                // If only the lower selection bound is given, the upper bound is set to match. For
                // example, F1 = 12 with F2 blank filters for job 12 only. When both are 0 the job
                // filter is off.
                if (F1 > 0 && F2 == 0)
                {
                    F2 = F1;
                }
                WagKlm = ReportObjects.Selection1[4].ToUpper();

                Pth = DB.CBFunctions.Dbs_Qry_Fil( "T", RcdNum, DataFunctions.GetDataPath(), ref QryFmt, ref GlobalValues.RptSql, ref AllFld, ref RptFil);
                // Cnt comes from the field list that Dbs_Qry_Fil passes back, so the RcdFld buffer
                // fits one returned record. It is 1-based, so slot 0 goes unused.
                Cnt = MBString.Str_Ins_Cnt(AllFld, ",") + 1;
                string[] RcdFld = new string[Cnt + 1];
                // An empty result has its temporary file deleted before NoRecordsFoundException is
                // thrown.
                if (Pth == 0)
                {
                    // NO SELECTION RETURNED
                    FileUtilities.MBFile.Fil_Kil_Fle( RptFil);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                GetFld = "wkrcmp.recnum";
                AllFld = "Select " + GetFld + " from wkrcmp";
                // the workers compensation codes

                int[] aSwkCmp = new int[10 + 1];
                string[] aSwkCmpLst = new string[1 + 1];
                string[] aByeSwkCmp = new string[10 + 1];
                // First pass over wkrcmp only counts rows into nCmp so the total arrays can be
                // sized. The second pass below reruns the same query to fill aIswkCmp, so both
                // passes must return the same row count and order.
                rc = CBFunctions.Dbs_Opn_Qry( RcdNum, DataFunctions.GetDataPath(), AllFld, aSwkCmpLst, ref GetFld, ref EmpRec, ref aSwkCmp, ref aByeSwkCmp, ref Pth);
                while (rc != 0)
                {
                    nCmp += 1;
                    rc = CBFunctions.Dbs_Nxt_Qry( RcdNum, aSwkCmpLst, GetFld, EmpRec, aSwkCmp, aByeSwkCmp);
                }
                rc = CBFunctions.Dbs_Cls_Qry( ref EmpRec, aByeSwkCmp);
                // Arrays are sized nCmp + 1. Slots 1..nCmp hold one comp code each, and slot 0 of
                // aDchkTotal and aDempHrsTotal holds the grand total across all codes.
                decimal[] aDchkTotal = new decimal[nCmp + 1];
                int[] aIswkCmp = new int[nCmp + 1];
                decimal[] aDempHrsTotal = new decimal[nCmp + 1];
                decimal[] aDcmpGrsTotal = new decimal[nCmp + 1];
                decimal[] aDcmpWgeTotal = new decimal[nCmp + 1];
                decimal[] aDcmpHrsTotal = new decimal[nCmp + 1];
                // nCmp is reset so that the second pass refills aIswkCmp from slot 1. The buffers
                // are reallocated because the first pass left them holding its data.
                nCmp = 0;
                aSwkCmpLst = new string[1 + 1];
                aSwkCmp = new int[10 + 1];
                aByeSwkCmp = new string[10 + 1];
                rc = CBFunctions.Dbs_Opn_Qry( RcdNum, DataFunctions.GetDataPath(), AllFld, aSwkCmpLst, ref GetFld, ref EmpRec, ref aSwkCmp, ref aByeSwkCmp, ref Pth);
                while (rc != 0)
                {
                    nCmp += 1;
                    aIswkCmp[nCmp] = (int)MBString.Str_Num_Val(aSwkCmpLst[1]);
                    //WorkerComp
                    rc = CBFunctions.Dbs_Nxt_Qry( RcdNum, aSwkCmpLst, GetFld, EmpRec, aSwkCmp, aByeSwkCmp);
                }
                rc = CBFunctions.Dbs_Cls_Qry( ref EmpRec, aByeSwkCmp);
                Pth = DataFunctions.Dbs_Fst_Fil(RptFil, out FilRec, RcdFld);
                while (Pth != 0)
                {
                    // Keeps the UI responsive so the user can press cancel. Once IsRed is set, the
                    // method returns with the report unfinished.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    // PAYREC.EMPNUM
                    decimal empNum = MBString.Str_Num_Val(RcdFld[1]);
                    // PAYREC.RECNUM
                    decimal recNum = MBString.Str_Num_Val(RcdFld[2]);
                    // SELECTED TAXING DISTRICT
                    VndNum = WagKlm;
                    // PAYREC.SALARY
                    decimal cyc = MBString.Str_Num_Val(RcdFld[6]);
                    // PAYREC.GRSPAY
                    decimal grsPay = MBString.Str_Num_Val(RcdFld[7]);
                    decimal wkrCmpSubtotal = 0;
                    // PAYREC.TAXSTE
                    Typ = RcdFld[5].Trim().ToUpper();
                    // INITIALIZE THE WKRCMP SQL TO CALC CMPGRS
                    GetFld = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.paytyp,tmcdln.hrswrk";
                    AllFld = "Select " + GetFld + " from tmcdLn Where recnum = " + recNum.ToString();
                    // ZERO OUT THE TOTALS CMPGRS, COMPWGE
                    aDcmpGrsTotal = new decimal[nCmp + 1];
                    aDcmpWgeTotal = new decimal[nCmp + 1];
                    aDcmpHrsTotal = new decimal[nCmp + 1];
                    // the tmcddd subtotals
                    string[] aSswkData = new string[6 + 1];
                    int iFund = 0;
                    aSwkCmp = new int[1 + 1];
                    aByeSwkCmp = new string[1 + 1];
                    rc = CBFunctions.Dbs_Opn_Qry( RcdNum, DataFunctions.GetDataPath(), AllFld, aSswkData, ref GetFld, ref EmpRec, ref aSwkCmp, ref aByeSwkCmp, ref Pth);
                    while (rc != 0)
                    {
                        // values from the subquery
                        CrtRec = MBString.Str_Num_Val(aSswkData[1]);
                        CmpRec = MBString.Str_Num_Val(aSswkData[2]);
                        if ((CrtRec > 0))
                        {
                            if ((CmpRec >= F1 && CmpRec <= F2 || (F1 == 0 && F2 == 0)))
                            {
                                // c1 and c2 are never set in this method and stay 0, so this
                                // condition always passes.
                                if ((CrtRec >= c1 && CrtRec <= c2 || (c1 == 0 && c2 == 0)))
                                {
                                    // VALIDATE DISTRICT
                                    StaEmp = CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "wkrcmp", "taxste", CrtRec.ToString(), "recnum");
                                    jj = (int)CrtRec;
                                    // CmpKey is used as an index into the per-check total arrays,
                                    // so it must be the slot in aIswkCmp whose entry equals the
                                    // code. A result of 0 or less means the tmcdln line names a
                                    // comp code that is not in wkrcmp.
                                    CmpKey = NumberUtilities.MBNumber.Sch_Num_Lng(0, aIswkCmp, jj, aIswkCmp.GetUpperBound(0));
                                    if (CmpKey > 0)
                                    {
                                        if ((StaEmp.ToUpper() == VndNum || VndNum == ""))
                                        {
                                            // iFund is set nonzero once any line of this check
                                            // falls within the district and job filters. Only such
                                            // checks are printed and added to the totals.
                                            // Vfy_Cmp_Ttl may also change it through its ref
                                            // parameter.
                                            iFund = -1;
                                            // AFFIRMATIVE RETURN THE EMP IS IN THIS DISTRICT AND HAS TMCDLNOR WKR COMP RECORDS
                                            aDcmpGrsTotal[CmpKey] += MBString.Str_Num_Val(aSswkData[3]);
                                            // SUBTOTALING FIELD
                                            aDcmpWgeTotal[CmpKey] += MBString.Str_Num_Val(aSswkData[4]);
                                            // SUBTOTALING FIELD
                                            wkrCmpSubtotal += MBString.Str_Num_Val(aSswkData[3]);
                                            // Pay types 1 through 7 add to the hours total. Any
                                            // other pay type adds wages but not hours.
                                            switch ((int)MBString.Str_Num_Val(aSswkData[5]))
                                            {
                                                case 1:
                                                case 2:
                                                case 3:
                                                case 4:
                                                case 5:
                                                case 6:
                                                case 7: // NORMAL HOURS, AND ALL TYPES OF OVERTIME
                                                        // SUBTOTALING FIELD
                                                    aDcmpHrsTotal[CmpKey] += MBString.Str_Num_Val(aSswkData[6]);
                                                    break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        PrintingStopLight.IsRed = true;
                                        // TELLS PRINT TO STOP
                                        rc = CBFunctions.Dbs_Cls_Qry( ref EmpRec, aByeSwkCmp);
                                        // need to close the query before throwing
                                        throw new ZalriRix.ReportManager.CustomErrorException("Warning: Missing compensation code#" + CrtRec.ToString() + ". Enter this comp code and re-run report.");
                                    }
                                }
                            }
                        }
                        rc = CBFunctions.Dbs_Nxt_Qry( RcdNum, aSswkData, GetFld, EmpRec, aSwkCmp, aByeSwkCmp);
                    }
                    rc = CBFunctions.Dbs_Cls_Qry( ref EmpRec, aByeSwkCmp);
                    // WAGE BALANCING (TO BE DONE BEFORE RELATION CHECK)
                    if (cyc != 0)
                    {
                        // if there is a variance in the comp codes total versus the gross pay difference
                        Vfy_Cmp_Ttl(connection, F1, F2, Typ, VndNum, recNum, ref grsPay, wkrCmpSubtotal, empNum, ref iFund, aIswkCmp, aDcmpGrsTotal, aDcmpWgeTotal);
                    }
                    if (iFund != 0)
                    {
                        // AT LEAST ONE RECORD WRITTEN THIS CHECK
                        if (GlobalValues.RptCk1 == 0)
                        {
                            // SUMMARY INFORMATION
                            TmpStr[1] = RcdFld[2];
                            TmpStr[2] = RcdFld[3];
                            TmpStr[3] = RcdFld[4];
                            // GET EMPLOYEE NAME
                            LdtEmp = CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", empNum.ToString(), "recnum");
                            // VndNum and Typ are overwritten here with name parts. This is
                            // harmless only because VndNum is reset from WagKlm and Typ is reread
                            // from RcdFld at the top of each loop pass.
                            VndNum = MBString.Str_Nxt_Str(1, ref LdtEmp, "\t");
                            Chk = MBString.Str_Nxt_Str(1, ref LdtEmp, "\t");
                            Typ = MBString.Str_Nxt_Str(1, ref LdtEmp, "\t");
                            // Without a middle initial the name is "first last", with a single
                            // space between parts.
                            if (Chk == "")
                            {
                                LdtEmp = VndNum + " " + Typ;
                            }
                            else
                            {
                                LdtEmp = VndNum + " " + Chk + " " + Typ;
                            }
                            TmpStr[4] = LdtEmp;
                            ReportUtilities.Rpt_Wid_Orp(connection,  "1,2", RptLns, GlobalValues.RptHdr, ref RptAry, ref RptLnCnt);
                            ReportUtilities.Rpt_Usg_Str(connection,  "payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme" , RptLns[1] , TmpStr , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                            // prnt emp info
                            string crtLnfBottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptAry, ref DtlLnCnt);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], crtLnfBottomDetailRows, mController, ref DtlLnCnt, "", "", "", "", false);
                        }
                        for (i = 1; i <= nCmp; i++)
                        {
                            // Codes with neither wages nor hours on this check are skipped, so a
                            // check prints only the codes it used.
                            if ((aDcmpGrsTotal[i] != 0 || aDcmpHrsTotal[i] != 0))
                            {
                                Typ = CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "wkrcmp", "cdenme", aIswkCmp[i].ToString(), "recnum");
                                Typ = aIswkCmp[i].ToString().Trim() + "   " + Typ;
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    TmpStr[1] = Typ;
                                    TmpStr[2] = MBString.Str_Fmt_Cur( aDcmpGrsTotal[i]);
                                    TmpStr[3] = MBString.Str_Fmt_Cur( aDcmpHrsTotal[i]);
                                    var payrecCmpnmeCmpwgeCmphrs = "payrec*cmpnme,payrec*cmpwge,payrec*cmphrs";

                                    ReportUtilities.Rpt_Usg_Str(connection, payrecCmpnmeCmpwgeCmphrs, RptLns[2], TmpStr, ref RptAry, ref RptLnCnt, ref GlobalValues.RptHdr);
                                    // prnt codes

                                    string chkcodeRptLnfBottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptAry, ref DtlLnCnt);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], chkcodeRptLnfBottomDetailRows, mController, ref DtlLnCnt, "wkrcmp.recnum", "payrec*cmpnme", "", "", false);
                                }
                                // TOTAL THE WKR COMP RECORDS CMPGRS
                                aDchkTotal[i] += aDcmpGrsTotal[i];
                                aDchkTotal[0] += aDcmpGrsTotal[i];
                                // TOTAL THE WKR COMP RECORDS HOURS
                                aDempHrsTotal[i] += aDcmpHrsTotal[i];
                                aDempHrsTotal[0] += aDcmpHrsTotal[i];
                            }
                        }
                        if (GlobalValues.RptCk1 == 0)
                        {
                            // EPR TOTALS FOLLOW
                            ReportUtilities.Rpt_Usg_Str(connection,  "" , RptLns[3] , RcdFld , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                        }
                    }
                    // RcdFld is replaced with a fresh array of the same size so that fields from
                    // the previous record cannot carry over when the next one is read.
                    RcdFld = new string[RcdFld.GetUpperBound(0) + 1];
                    Pth = DataFunctions.Dbs_Nxt_Fil(RptFil, FilRec, ref RcdFld);
                }
                if (GlobalValues.RptCk1 == 0)
                {
                    TmpStr[1] = MBString.Str_Fmt_Cur( aDchkTotal[0]);
                    TmpStr[2] = MBString.Str_Fmt_Cur( aDempHrsTotal[0]);
                    ReportUtilities.Rpt_Wid_Orp(connection,  "4,5", RptLns, GlobalValues.RptHdr, ref RptAry, ref RptLnCnt);
                    ReportUtilities.Rpt_Usg_Str(connection,  "" , RptLns[4] , RcdFld , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                    ReportUtilities.Rpt_Usg_Str(connection,  "payrec*cmpwge,payrec*cmphrs" , RptLns[5] , TmpStr , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                }
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], RcdFld, ref RptAry, ref RptLnCnt, ref GlobalValues.RptHdr);
                // The list of report lines to keep together is built with line 9 repeated once for
                // each code that will print. For example, two active codes give "6,7,8,9,9,10,11".
                WagKlm = "6,7,8";
                for (i = 1; i <= nCmp; i++)
                {
                    if ((aDchkTotal[i] != 0 || aDempHrsTotal[i] != 0))
                    {
                        WagKlm += ",9";
                    }
                }
                WagKlm += ",10,11";
                ReportUtilities.Rpt_Wid_Orp(connection,  WagKlm, RptLns, GlobalValues.RptHdr, ref RptAry, ref RptLnCnt);
                ReportUtilities.Rpt_Usg_Str(connection,  "" , RptLns[6] , RcdFld , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                ReportUtilities.Rpt_Usg_Str(connection,  "" , RptLns[7] , RcdFld , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                ReportUtilities.Rpt_Usg_Str(connection,  "" , RptLns[8] , RcdFld , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                // SET COLUMN LABELS
                // ASSIGN DATA TO HEADINGS BY CODE.
                for (i = 1; i <= nCmp; i++)
                {
                    if ((aDchkTotal[i] != 0 || aDempHrsTotal[i] != 0))
                    {
                        // GET WKRCOMP DESCRIPTION
                        Typ = CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "wkrcmp", "cdenme", aIswkCmp[i].ToString(), "recnum");
                        Typ = aIswkCmp[i].ToString().Trim() + "   " + Typ;
                        // PUT THE DESCRIPTION INTO STRING ARRAY
                        TmpStr[1] = Typ;
                        TmpStr[2] = MBString.Str_Fmt_Cur( aDchkTotal[i]);
                        TmpStr[3] = MBString.Str_Fmt_Cur( aDempHrsTotal[i]);
                        TmpStr[4] = CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "wkrcmp", "emehrs", aIswkCmp[i].ToString(), "recnum");
                        TmpStr[5] = CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "wkrcmp", "emrhrs", aIswkCmp[i].ToString(), "recnum");
                        // The comp amount is total hours times the sum of the employee and
                        // employer rates, rounded to 2 places. For example, 40 hours at rates 0.50
                        // and 1.25 gives 70.00.
                        TmpStr[6] = MBString.Str_Fmt_Cur(NumberUtilities.MBNumber.Rnd_Num((aDempHrsTotal[i]) * (MBString.Str_Num_Val(TmpStr[4]) + MBString.Str_Num_Val(TmpStr[5])), 2));
                        StaEmp = "payrec*cmpnme,payrec*cmpwge,payrec*cmphrs,payrec*empcmp,payrec*emplyr,payrec*cmpamt";
                        // EndAmt sums hours and BegAmt sums wages. The names do not match what
                        // they hold.
                        EndAmt += aDempHrsTotal[i];
                        BegAmt += aDchkTotal[i];
                        // The grand comp amount adds the rounded per-code values, so it matches
                        // the sum of the printed lines.
                        CmpAmt += MBString.Str_Num_Val(TmpStr[6]);
                        // PRINT THE CODES
                        ReportUtilities.Rpt_Usg_Str(connection,  StaEmp , RptLns[9] , TmpStr , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                    }
                }
                // HARD LINE
                ReportUtilities.Rpt_Usg_Str(connection,  "" , RptLns[10] , RcdFld , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                // FORMAT TOTAL DOLLAR AMOUNTS
                TmpStr[1] = MBString.Str_Fmt_Cur( BegAmt);
                TmpStr[2] = MBString.Str_Fmt_Cur( EndAmt);
                TmpStr[3] = MBString.Str_Fmt_Cur( CmpAmt);
                ReportUtilities.Rpt_Usg_Str(connection,  "payrec*cmpwge,payrec*cmphrs,payrec*ttlcmp" , RptLns[11] , TmpStr , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                ReportUtilities.Rpt_End_Rpt(connection, ref RptAry);
            }
            catch (Exception e)
            {
                if (e is ZalriRix.ReportManager.NoRecordsFoundException)
                {
                    throw e;
                }
                if (e is ZalriRix.ReportManager.CustomErrorException)
                {
                    throw e;
                }
                // Wraps unexpected errors with the report name so the user sees where the failure
                // happened.
                throw new ZalriRix.ReportManager.CustomErrorException("Error in " + "Rpt05010596" + ". " + e.Message);
            }
        }

        /// <summary>
        /// This prints the time-card detail lines for one pay record (Rcd) and job (Job), reading
        /// ahead through the query file until either value changes. On return, FldDta and Rfi hold
        /// the first row of the next group, and Ljb holds its job, or -1 at end of file.
        /// </summary>
        private static void Certified_PrtLns(Connection connection, ref decimal Ljb, decimal Rcd, decimal Job, string[] St, ref string[] FldDta, decimal EmpNum, decimal[] RcdTtl, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref string QryFil, ref int FilNum, ref int Rfi)
        {
            decimal XRte = 0;
            decimal XBas = 0;
            decimal XVac = 0;
            decimal XPen = 0;
            decimal XHlt = 0;
            decimal XOth = 0;
            decimal XTmn = 0;
            decimal XTmx = 0;
            decimal XFct = 0;
            decimal XRat = 0;
            decimal XCls = 0;
            decimal XPst = 0;

            int XTyp;
            decimal XPaj = Rcd;
            Ljb = Job;
            while (XPaj == Rcd && Ljb == Job)
            {
                St[1] = FldDta[23];
                XTyp = (int)MBString.Str_Num_Val(FldDta[24]);
                XCls = MBString.Str_Num_Val(FldDta[25]);

                // A work class of zero or less falls back to the employee's pay position name for
                // the trade column.
                if (XCls > 0)
                {
                    St[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paygrp", "wrkcls", XCls.ToString(), "recnum");
                }
                else
                {
                    XPst = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "paypst", EmpNum.ToString(), "recnum"));
                    St[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paypst", "pstnme", XPst.ToString(), "recnum");
                }

                Ben_Rte(connection, XCls, XTyp, EmpNum, ref XRte, ref XBas, ref XVac, ref XPen, ref XHlt, ref XOth, ref XTmn, ref XTmx, ref XFct, ref XRat);

                switch (XTyp)
                {
                    case 1: //Regular
                    case 4: //Shift
                    case 5: //On Call
                    case 6: //Standby
                        St[3] = "Reg";
                        St[4] = FldDta[22];
                        St[5] = FldDta[26];
                        // The amount is field 26 times field 22. For example, 8 hours at 25.00
                        // gives 200.00. Both the hours and the amount go into RcdTtl[1] and
                        // RcdTtl[2].
                        St[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[26]) * MBString.Str_Num_Val(FldDta[22]));
                        RcdTtl[1] += MBString.Str_Num_Val(St[4]);
                        RcdTtl[2] += MBString.Str_Num_Val(St[6]);
                        break;
                    case 2: //Overtime
                        St[3] = "Ovt";
                        St[4] = FldDta[22];
                        St[5] = FldDta[26];
                        St[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[26]) * MBString.Str_Num_Val(FldDta[22]));
                        RcdTtl[1] += MBString.Str_Num_Val(St[4]);
                        RcdTtl[2] += MBString.Str_Num_Val(St[6]);
                        break;
                    case 3: //Premium
                        St[3] = "Prem";
                        St[4] = FldDta[22];
                        St[5] = FldDta[26];
                        St[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[26]) * MBString.Str_Num_Val(FldDta[22]));
                        RcdTtl[1] += MBString.Str_Num_Val(St[4]);
                        RcdTtl[2] += MBString.Str_Num_Val(St[6]);
                        break;
                    // Per diem and misc rows carry only an amount. There are no hours, so
                    // RcdTtl[1] is unchanged.
                    case 8: //per diem
                        St[3] = "Diem";
                        St[6] = FldDta[26];
                        RcdTtl[2] += MBString.Str_Num_Val(St[6]);
                        break;
                    case 9: //misc
                        St[3] = "Misc";
                        St[6] = FldDta[26];
                        RcdTtl[2] += MBString.Str_Num_Val(St[6]);
                        break;
                }

                // Type codes not listed in either switch produce no line, but the reader still
                // moves on to the next row.
                switch (XTyp)
                {
                    case 1: //reg
                    case 2: //ovt
                    case 3: //prem
                    case 4: //shift
                    case 5: //on call
                    case 6: //standby
                        // Option 2 prints the per-unit benefit rates without adding them to any
                        // totals. Option 1 multiplies each rate by the hours and accumulates the
                        // results in RcdTtl[3..6]. For example, a rate of 1.50 over 8 hours gives
                        // 12.00.
                        switch (GlobalValues.RptOpt)
                        {
                            case 2: //units
                                St[7] = MBString.Str_Fmt_Num(XRte);
                                St[8] = MBString.Str_Fmt_Num(XVac);
                                St[9] = MBString.Str_Fmt_Num(XBas);
                                St[10] = MBString.Str_Fmt_Num(XPen);
                                break;
                            case 1: //value
                                St[7] = MBString.Str_Fmt_Num(XRte * MBString.Str_Num_Val(FldDta[22]));
                                St[8] = MBString.Str_Fmt_Num(XVac * MBString.Str_Num_Val(FldDta[22]));
                                St[9] = MBString.Str_Fmt_Num(XBas * MBString.Str_Num_Val(FldDta[22]));
                                St[10] = MBString.Str_Fmt_Num(XPen * MBString.Str_Num_Val(FldDta[22]));
                                RcdTtl[3] += MBString.Str_Num_Val(St[7]);
                                RcdTtl[4] += MBString.Str_Num_Val(St[8]);
                                RcdTtl[5] += MBString.Str_Num_Val(St[9]);
                                RcdTtl[6] += MBString.Str_Num_Val(St[10]);
                                break;
                        }
                        ReportUtilities.Rpt_Usg_Str(connection, "tmcdln*paydte,tmcdln*trade,tmcdln*type,tmc*hours,tmc*rate,tmc*base,tmc*vacton,tmc*penson,tmc*health,tmc*other", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        break;
                    case 8: //per diem
                    case 9: //misc
                        // Hours, rate and all benefit columns are cleared so values from an
                        // earlier hourly row are not printed on this line.
                        St[4] = "";
                        St[5] = "";
                        for (int ndx = 7; ndx <= 10; ndx++)
                        {
                            St[ndx] = "";
                        }
                        ReportUtilities.Rpt_Usg_Str(connection, "tmcdln*paydte,tmcdln*trade,tmcdln*type,tmc*hours,tmc*rate,tmc*base,tmc*vacton,tmc*penson,tmc*health,tmc*other", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        break;
                }
                FldDta = new string[FldDta.GetUpperBound(0) + 1];
                Rfi = DataFunctions.Dbs_Nxt_Fil(QryFil, FilNum, ref FldDta);

                // At end of file both keys are set to -1, which cannot match a record or job
                // number, so the loop ends.
                if (Rfi == 0)
                {
                    XPaj = -1;
                    Ljb = -1;
                }
                else
                {
                    XPaj = MBString.Str_Num_Val(FldDta[15]);
                    Ljb = MBString.Str_Num_Val(FldDta[21]);
                }
            }
        }

        /// <summary>
        /// Strips any '#' characters because the value is placed inside a #...# date literal in the
        /// SQL. An unparsable date stops printing and raises an error.
        /// </summary>
        private static string Rpt_Sel_Dte(string Dte_Txt)
        {
            string Dte_Val = Dte_Txt.Replace("#", "");
            DateTime Dte_Chk;
            if (!DateTime.TryParse(Dte_Val, out Dte_Chk))
            {
                PrintingStopLight.IsRed = true;
                throw new CustomErrorException("Invalid selection date: " + Dte_Val.Trim());
            }
            return Dte_Val;
        }
    }
}
