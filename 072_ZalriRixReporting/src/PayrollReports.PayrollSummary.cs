/*
 * Builds a payroll summary report. It prints gross pay, additions by code, deductions, net pay
 * with advances, employer overhead and total payroll cost through the RptLns templates. A first
 * query loads every payded record number into dedArray. Each qualifying payroll row from the
 * GlobalValues.RptSql result then adds its tmcddd amounts into that table's second column. Three
 * later payded queries, filtered by clctyp, walk the table again and print only codes whose totals
 * are nonzero. Each printed total can carry a formula string built from the GUIDs of earlier
 * report lines, and PrintingStopLight.IsRed both signals an aborted run and lets the row loop stop
 * early.
 */
namespace ZalriRix.Reporting
{
    using System;
    using System.Windows.Forms;
    using ZalriRix.DateUtilities;
    using ZalriRix.FileUtilities;
    using ZalriRix.StringUtilities;
    using ZalriRix.ReportManager;
    using ZalriRix.PathUtilities;
    using ZalriRix.DB;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.DrillDown;
    using ZalriRix.NumberUtilities;

    public partial class PayrollReports
	{
		/// <summary>
		/// RptLns is read at indices 1 to 24, and index 0 is never used. Errors leave as
		/// NoRecordsFoundException or CustomErrorException; any other exception is wrapped in a
		/// CustomErrorException whose message starts with the method name.
		/// </summary>
		public static void Rpt05010241(string[] RptLns)
		{
			// Only slots 1 and 2 are filled before each Rpt_Usg_Str call. A slot keeps its old
			// value until it is overwritten.
			string[] fldsarray = new string[21];
			// carray is 1-based and grows by one slot per payded row, so slot 0 stays 0.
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
				// Loads every payded record number, in whatever order the query returns them, as
				// the keys that SchDed later searches.
				rs = CBFunctions.Dbs_Opn_Qry(dbHandle, DataFunctions.GetDataPath(), sq, qryVals, ref qryFlds, ref qryHandle, ref qryWidths, ref qryInfo, ref qryOpt);
				while (rs != 0)
				{
					nDeds++;
					Array.Resize(ref carray, nDeds + 1);
					carray[nDeds] = MBString.Str_Num_Val(qryVals[1]);
					rs = CBFunctions.Dbs_Nxt_Qry(dbHandle, qryVals, qryFlds, qryHandle, qryWidths, qryInfo);
				}
				// Column 0 holds the record number and column 1 the running amount. For example,
				// recnums 10, 20 and 30 give nDeds 3 and rows 1 to 3 holding 10, 20 and 30, while
				// row 0 stays 0.
				decimal[,] dedArray = new decimal[nDeds + 1, 2];
				for (int i = 1; i <= carray.GetUpperBound(0); i++)
				{
					dedArray[i, 0] = carray[i];
				}
				rs = CBFunctions.Dbs_Cls_Qry(ref qryHandle, qryInfo);

				RptLine = GlobalValues.RptHdr;
				hdrRest = GlobalValues.RptHdr;
				// Each pass adds a number taken from hdrRest to ttlWidth, then cuts hdrRest past
				// the next CrtLnf. The loop ends once hdrRest is empty, and ttlWidth is later
				// passed by ref to every Rpt_Usg_Str call.
				while (hdrRest.Length > 0)
				{
					ttlWidth = (int)(ttlWidth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref hdrRest, "\t")));
					MBString.Str_Nxt_Str(2, ref hdrRest, GlobalValues.CrtLnf);
				}

				// The clause is appended to the shared GlobalValues.RptSql, which is then passed
				// by ref to Dbs_Qry_Fil.
				GlobalValues.RptSql += " Order By payrec.recnum";
				// The leading comma lets the calculated and where fields be appended directly.
				// Rpt_Chk_Scr receives allFlds by ref, and a result of -1 sets the stop light and
				// ends the method without output.
				allFlds = ",payded.recnum,tmcddd.clcnum,tmcddd.amount,payded.recnum,payded.clcnme,payded.clctyp";
				fldClc = StandardReports.Rpt_Fld_Clc();
				whrFld = StandardReports.Rpt_Whr_Fld();
				allFlds = allFlds + fldClc + whrFld;
				if (StandardReports.Rpt_Chk_Scr(ref allFlds) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				// Dbs_Qry_Fil writes the rows to tmpFile and returns their count. recFlds is
				// 1-based: "a,b,c" has 2 commas, so nFlds is 3 and the array length is 4.
				recCount = CBFunctions.Dbs_Qry_Fil("T", dbHandle, DataFunctions.GetDataPath(), ref qryName, ref GlobalValues.RptSql, ref fldNames, ref tmpFile);
				nFlds = MBString.Str_Ins_Cnt(fldNames, ",") + 1;
				string[] recFlds = new string[nFlds + 1];
				// The temporary file is deleted before the throw. The NoRecordsFoundException then
				// passes through the catch below unchanged.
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
					// Pending UI messages run on every row. If IsRed has been set meanwhile, the
					// method returns without writing any totals or calling Rpt_End_Rpt.
					Application.DoEvents();
					if (PrintingStopLight.IsRed)
					{
						return;
					}
					// Only rows whose field 7 is below 4 count. Among them, field 8 equal to 5
					// adds field 4 to advances, and every other value adds field 4 to gross, field
					// 6 to net pay and its tmcddd amounts to dedArray.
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
							// The record number is parsed to a number and turned back into text
							// before it is placed in the SQL.
							sq = "Select " + clcFlds + " from tmcddd Where recnum = " + MBString.Str_Num_Val(recFlds[1]).ToString();
							qryVals = new string[3];
							qryWidths = new int[11];
							qryInfo = new string[11];
							rs = CBFunctions.Dbs_Opn_Qry(dbHandle, DataFunctions.GetDataPath(), sq, qryVals, ref clcFlds, ref qryHandle, ref qryWidths, ref qryInfo, ref qryOpt);
							// Resetting prvClc for each payroll row forces a fresh SchDed search
							// for the first code of that row, unless that code is 0.
							prvClc = 0;
							while (rs != 0)
							{
								clcNum = MBString.Str_Num_Val(qryVals[1]);
								// Consecutive tmcddd rows with the same code reuse the dedIdx
								// found for the previous row.
								if (clcNum != prvClc)
								{
									SchDed(ref dedIdx, dedArray, clcNum);
								}
								if (dedIdx > 0)
								{
									// Amounts are added only when dedIdx is positive. For example,
									// rows (20, 15.00) and (20, 5.00) leave 20.00 in the row
									// holding 20, if SchDed points dedIdx at it.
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
				// GetLastReportGUID must be read right after the call that wrote the line, because
				// later calls replace the value it returns.
				ReportUtilities.Rpt_Usg_Str("payrec*ttlgrs", RptLns[1], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*ttlgrs");
				grossGuid = ReportUtilities.GetLastReportGUID();
				ReportUtilities.Rpt_Usg_Str("", RptLns[2], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);

				// Additions
				qryFlds = "payded.recnum,payded.clcnme";
				// Additions are the payded codes of type 2 or 4, and each is printed under its
				// clcnme.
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
					if (recNum != prvRec)
					{
						SchDed(ref dedIdx, dedArray, clcNum);
					}
					if (dedIdx > 0)
					{
						// Codes with a zero total print no line and get no GUID, so they also fall
						// outside the Sum range.
						if (Math.Abs(dedArray[dedIdx, 1]) > 0)
						{
							fldsarray[1] = qryVals[2];
							fldsarray[2] = MBString.Str_Fmt_Num(dedArray[dedIdx, 1]);
							TtlAdd += dedArray[dedIdx, 1];
							ReportUtilities.Rpt_Usg_Str("payrec*addons,payrec*addamt", RptLns[3], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*addamt");
							// Only the first and last printed GUIDs are kept. The total formula
							// sums the range between them, which assumes the printed lines are
							// contiguous.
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
						// prvRec is updated only when a row was found in dedArray.
						prvRec = recNum;
					}
					rs = CBFunctions.Dbs_Nxt_Qry(dbHandle, qryVals, qryFlds, qryHandle, qryWidths, qryInfo);
				}
				rs = CBFunctions.Dbs_Cls_Qry(ref qryHandle, qryInfo);

				fldsarray[1] = MBString.Str_Fmt_Num(TtlAdd);
				ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, GlobalValues.RptHdr, ref RptLine, ref ttlWidth);
				ReportUtilities.Rpt_Usg_Str("", RptLns[4], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				addTtlFormula = string.Empty;
				// When no addition line was printed, the formula stays empty and only the printed
				// value is used.
				if (firstGuid.Length > 0)
				{
					addTtlFormula = "payrec*addttl" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + firstGuid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastGuid + GlobalValues.CHR167 + ")";
				}
				ReportUtilities.Rpt_Usg_Str("payrec*addttl", RptLns[5], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*addttl", addTtlFormula);
				addTtlGuid = ReportUtilities.GetLastReportGUID();

				// Gross plus additions
				ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, GlobalValues.RptHdr, ref RptLine, ref ttlWidth);
				// The printed figure is computed here, while grsAddFormula expresses the same sum
				// as gross line plus additions-total line.
				fldsarray[1] = MBString.Str_Fmt_Num(TtlGrs + TtlAdd);
				ReportUtilities.Rpt_Usg_Str("", RptLns[6], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				grsAddFormula = "payrec*grsadd" + GlobalValues.CHR164 + GlobalValues.CHR167 + grossGuid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + addTtlGuid + GlobalValues.CHR167;
				ReportUtilities.Rpt_Usg_Str("payrec*grsadd", RptLns[7], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*grsadd", grsAddFormula);
				grsAddGuid = ReportUtilities.GetLastReportGUID();
				ReportUtilities.Rpt_Usg_Str("", RptLns[8], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);

				// Deductions
				ReportUtilities.Rpt_Wid_Orp("9,10", RptLns, GlobalValues.RptHdr, ref RptLine, ref ttlWidth);
				ReportUtilities.Rpt_Usg_Str("", RptLns[9], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				qryFlds = "payded.recnum,payded.clcnme";
				// Type 4 codes also appear in the additions query, so their amounts are counted in
				// both TtlAdd and TtlDed.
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
							ReportUtilities.Rpt_Usg_Str("payrec*dednme,payrec*dedamt", RptLns[10], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*dedamt");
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

				// TtlDed is printed only. Net pay comes from the field 6 totals rather than from
				// gross minus deductions.
				fldsarray[1] = MBString.Str_Fmt_Num(TtlDed);
				ReportUtilities.Rpt_Wid_Orp("11,12,13,14", RptLns, GlobalValues.RptHdr, ref RptLine, ref ttlWidth);
				ReportUtilities.Rpt_Usg_Str("", RptLns[11], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				dedTtlFormula = string.Empty;
				if (firstGuid.Length > 0)
				{
					dedTtlFormula = "payrec*ttlded" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + firstGuid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastGuid + GlobalValues.CHR167 + ")";
				}
				ReportUtilities.Rpt_Usg_Str("payrec*ttlded", RptLns[12], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*ttlded", dedTtlFormula);

				// Net pay and advances
				fldsarray[1] = MBString.Str_Fmt_Num(NetPay);
				ReportUtilities.Rpt_Usg_Str("payrec*netpay", RptLns[13], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*netpay");
				// The GUIDs of the net pay and advance lines are combined in netAdvFormula,
				// mirroring the AmtAdv plus NetPay value printed with it.
				netPayGuid = ReportUtilities.GetLastReportGUID();
				fldsarray[1] = MBString.Str_Fmt_Num(AmtAdv);
				ReportUtilities.Rpt_Usg_Str("payrec*advanc", RptLns[14], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*advanc");
				advancGuid = ReportUtilities.GetLastReportGUID();
				ReportUtilities.Rpt_Usg_Str("", RptLns[15], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				fldsarray[1] = MBString.Str_Fmt_Num(AmtAdv + NetPay);
				netAdvFormula = "payrec*netadv" + GlobalValues.CHR164 + GlobalValues.CHR167 + netPayGuid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + advancGuid + GlobalValues.CHR167;
				ReportUtilities.Rpt_Usg_Str("payrec*netadv", RptLns[16], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*netadv", netAdvFormula);
				ReportUtilities.Rpt_Usg_Str("", RptLns[17], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);

				// Employer overhead
				ReportUtilities.Rpt_Wid_Orp("18,19", RptLns, GlobalValues.RptHdr, ref RptLine, ref ttlWidth);
				ReportUtilities.Rpt_Usg_Str("", RptLns[18], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				qryFlds = "payded.recnum,payded.clcnme";
				// Overhead covers payded types 3 and 7, using the same search, skip-zero and
				// GUID-range steps as the two sections above.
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
							ReportUtilities.Rpt_Usg_Str("payrec*ovrhed,payrec*ovramt", RptLns[19], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*ovramt");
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

				ReportUtilities.Rpt_Usg_Str("", RptLns[20], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				ReportUtilities.Rpt_Wid_Orp("21,22,23,24", RptLns, GlobalValues.RptHdr, ref RptLine, ref ttlWidth);
				fldsarray[1] = MBString.Str_Fmt_Num(TtlOvr);
				ovrTtlFormula = string.Empty;
				if (firstGuid.Length > 0)
				{
					// When no overhead line was printed, ovrTtlFormula stays empty.
					ovrTtlFormula = "payrec*ttlovr" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + firstGuid + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lastGuid + GlobalValues.CHR167 + ")";
				}
				ReportUtilities.Rpt_Usg_Str("payrec*ttlovr", RptLns[21], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*ttlovr", ovrTtlFormula);
				ovrTtlGuid = ReportUtilities.GetLastReportGUID();
				ReportUtilities.Rpt_Usg_Str("", RptLns[22], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);

				// Total payroll cost
				fldsarray[1] = MBString.Str_Fmt_Num(TtlGrs + TtlAdd + TtlOvr);
				// The formula adds the gross-plus-additions line to the overhead total line,
				// matching TtlGrs + TtlAdd + TtlOvr.
				ttlPyrFormula = "payrec*ttlpyr" + GlobalValues.CHR164 + GlobalValues.CHR167 + grsAddGuid + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + ovrTtlGuid + GlobalValues.CHR167;
				ReportUtilities.Rpt_Usg_Str("payrec*ttlpyr", RptLns[23], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr, "payrec*ttlpyr", ttlPyrFormula);
				ReportUtilities.Rpt_Usg_Str("", RptLns[24], fldsarray, ref RptLine, ref ttlWidth, ref GlobalValues.RptHdr);
				// Reached only on a full run; the early return paths skip it.
				ReportUtilities.Rpt_End_Rpt(ref RptLine);
			}
			catch (CustomErrorException cex)
			{
				throw cex;
			}
			catch (NoRecordsFoundException nex)
			{
				throw nex;
			}
			catch (Exception ex)
			{
				// Any other failure is rethrown as a CustomErrorException that carries the
				// original message after the method name.
				throw new CustomErrorException("Error in Rpt05010241. " + ex.Message);
			}
		}
	}
}
