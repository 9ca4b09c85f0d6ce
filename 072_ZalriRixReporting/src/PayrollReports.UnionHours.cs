/*
 * Builds a union hours report: for each selected union, it sums regular, overtime and premium
 * time-card hours per employee and per pay group, prints one row per employee, then prints a
 * grand-total row. It then prices each pay group's positive-rate benefit deductions against those
 * sums and ends with the union's deduction total. Data flows from the union result file into three
 * nested passes (pay group IDs, time-card lines, benefit rows), using 1-based arrays indexed in
 * parallel with the employee and group ID lists. GlobalValues carries the report header, selection
 * text and SQL between these steps. Every loop yields to the UI with DoEvents and stops when
 * PrintingStopLight.IsRed is set.
 */
using System;
using System.Text;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
		public static void Rpt05010736(string[] RptLns)
		{
			int[] PDQAttLst = new int[11];
			string[] PDQSubLst = new string[7];
			string[] PDQTmpFlg = new string[11];

			int[] PRQAttLst = new int[11];
			string[] PRQSubLst = new string[7];
			string[] PRQTmpFlg = new string[11];
			string[] RptUsg = new string[11];

			decimal[] EMP = new decimal[1];
			decimal[] REG = new decimal[1];
			decimal[] OVT = new decimal[1];
			decimal[] PRM = new decimal[1];
			decimal[] GOT = new decimal[1];
			decimal[] GRG = new decimal[1];
			decimal[] GPM = new decimal[1];

			int[] RCN = new int[1];
			decimal[] RTE = new decimal[1];

			string RF2 = String.Empty;
			string RF3 = String.Empty;
			string RFF = String.Empty;
			string RHF = String.Empty;
			string RHF2 = String.Empty;
			int RHN = 0;
			int INT1 = 0;
			string RSB = String.Empty;
			int RDC = 0;
			string snk = String.Empty;
			int RDN = 0;
			int lPCg = 0;
			int endGrp = 0;
			int rdbPag = 0;
			string RF1 = String.Empty;
			string RCN1 = String.Empty;
			string sdn = String.Empty;
			string dsn = String.Empty;
			string RDF = String.Empty;
			int RCD = 0;
			int RPC = 0;
			int RcC1 = 0;
			int CTR = 0;
			decimal val1 = 0;
			StringBuilder sel = new StringBuilder(String.Empty);
			string QRY = String.Empty;
			int grpCnt = 0;
			string pdqStt = String.Empty;
			int PRQHnd = 0;
			int tTyp = 0;
			decimal d1 = 0;
			decimal d2 = 0;
			decimal d3 = 0;
			decimal empNum = 0;
			int grpNum = 0;
			int grpIdx = 0;
			int empIdx = 0;
			decimal hrsWrk = 0;
			decimal payRte = 0;
			int payTyp = 0;
			string rFld0 = String.Empty;
			string fld1 = String.Empty;
			string fld2 = String.Empty;
			string fld3 = String.Empty;
			string fld4 = String.Empty;
			string fld5 = String.Empty;
			string rFlg2 = String.Empty;
			decimal dTtl = 0;
			string benFld = String.Empty;
			int PDQHnd = 0;
			int dedRec = 0;
			decimal q1 = 0;
			decimal q2 = 0;
			decimal d8 = 0;
			try
			{
				#region Header

				// RHF is the header text that gets written through, and RHF2 is a copy that the
				// loop below consumes.
				RHF = GlobalValues.RptHdr;
				RHF2 = GlobalValues.RptHdr;

				// Walks the header line by line, adding a number read from each line's
				// tab-separated fields to RHN. The total is kept in rdbPag so that each union
				// restarts its header count from the same value.
				while (RHF2.Length > 0)
				{
					RHN = (int)(RHN + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RHF2, "\t")));
					MBString.Str_Nxt_Str(2, ref RHF2, GlobalValues.CrtLnf);
				}

				rdbPag = RHN;

				#endregion

				#region Batch Table

				GlobalValues.RptSql = "Select payuni.recnum From PayUni";

				// Any screen criteria on the union record number are applied, and the unions come
				// out in record-number order.
				ReportUtilities.Rpt_Whr_Rpt("payuni.recnum", ref RF1);

				if (RF1 != "")
				{
					GlobalValues.RptSql = GlobalValues.RptSql + " Where " + RF1;
				}

				GlobalValues.RptSql = GlobalValues.RptSql + " Order By payuni.recnum";

				// These are the column names the report may use, plus the calculated and criteria
				// fields appended below. They are checked together against the screen selection.
				RF2 = "payded.recnum,payuni.recnum,payuni.uninme,employ.recnum,paygrp.recnum,TmCdLn.PayGrp,PayRec.EmpNum,PayRec.PayPrd,TmCdLn.PayTyp,TmCdLn.HrsWrk,TmCdLn.PayRte";
				RF2 = RF2 + ",employ.lstnme,employ.fstnme,employ.midini,employ.socsec,benfit.dednum,benfit.dedrte";

				RF3 = StandardReports.Rpt_Fld_Clc();
				RFF = StandardReports.Rpt_Whr_Fld();

				RF2 += RF3 + RFF;

				//Check for all fields from the selection criteria on the screen
				int retVal = StandardReports.Rpt_Chk_Scr(ref RF2);

				// A return of -1 stops the report quietly, with the stop light set and no
				// exception thrown.
				if (retVal == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				RDF = "payuni";
				RDC = CBFunctions.Dbs_Qry_Fil("T", INT1, DataFunctions.GetDataPath(), ref RDF, ref GlobalValues.RptSql, ref snk, ref RSB);

				// snk holds the comma-separated field list for the union result file. For example,
				// two commas give 3 fields, so tmp1 gets 4 slots and can be read 1-based.
				RDN = MBString.Str_Ins_Cnt(snk, ",") + 1;
				string[] tmp1 = new string[RDN + 1];

				// If no union matched, the result file is deleted before NoRecordsFoundException
				// is raised.
				if (RDC == 0)
				{
					MBFile.Fil_Kil_Fle(RSB);
					PrintingStopLight.IsRed = true;
					throw new NoRecordsFoundException();
				}

				#endregion

				#region Employee Records

				RCN1 = "employ.recnum";
				sdn = "Select " + RCN1 + " From Employ";

				ReportUtilities.Rpt_Whr_Rpt("employ.paypst", ref RF1);

				if (RF1 != "")
				{
					sdn = sdn + " Where " + RF1;
				}

				// The employees are sorted by last name and then first name. Rows later print in
				// EMP index order, so this sort sets the report's row order.
				sdn = sdn + " Order By employ.lstnme, employ.fstnme";
				string[] tmp2 = new string[2];
				RDF = "employ";
				RCD = CBFunctions.Dbs_Qry_Fil("T", INT1, DataFunctions.GetDataPath(), ref RDF, ref sdn, ref RCN1, ref dsn);

				if (RCD > 0)
				{
					// Slot 0 is left unused so EMP[1..RCD] line up with the REG/OVT/PRM slots that
					// the printing loop walks.
					EMP = new decimal[RCD + 1];

					RcC1 = DataFunctions.Dbs_Fst_Fil(dsn, out RPC, tmp2);
					CTR = 0;

					while (RcC1 != 0)
					{
						System.Windows.Forms.Application.DoEvents();
						if (PrintingStopLight.IsRed)
						{
							return;
						}

						CTR++;
						EMP[CTR] = MBString.Str_Num_Val(tmp2[1]);

						RcC1 = DataFunctions.Dbs_Nxt_Fil(dsn, RPC, ref tmp2);
					}
				}

				#endregion

				endGrp = DataFunctions.Dbs_Fst_Fil(RSB, out lPCg, tmp1);

				while (endGrp != 0)
				{
					// The hour arrays are reallocated for each union so that one union's totals
					// never carry into the next.
					REG = new decimal[RCD + 1];
					OVT = new decimal[RCD + 1];
					PRM = new decimal[RCD + 1];
					System.Windows.Forms.Application.DoEvents();

					if (PrintingStopLight.IsRed)
					{
						return;
					}

					RHF = GlobalValues.RptHdr;
					RHN = rdbPag;

					// tmp1[1] is the union record number from the current row of the union result
					// file.
					val1 = MBString.Str_Num_Val(tmp1[1]);

					// The selection text starts with the union name and a space, followed by the
					// current criteria text. It is stored back in GlobalValues.RepSel.
					sel = new StringBuilder(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payuni", "uninme", val1.ToString(), "recnum") + " ");

					#region Pay Group Table

					ReportUtilities.Rpt_Whr_Rpt("payuni.recnum,employ.paypst,paygrp.recnum,payrec.payprd,payrec.chkdte", ref RF1);
					sel.Append(GlobalValues.RepSel);

					RCN1 = "paygrp.recnum";

					QRY = "Select " + RCN1 + " From PayGrp Where PayGrp.UniNum =" + val1.ToString();

					ReportUtilities.Rpt_Whr_Rpt("paygrp.recnum", ref RF1);

					GlobalValues.RepSel = sel.ToString();

					if (RF1 != "")
					{
						QRY = QRY + " And " + RF1;
					}

					QRY = QRY + " Order By paygrp.recnum";
					tmp2 = new string[2];
					RDF = "PayGrp";
					// Pay group record numbers for this union are loaded into RCN[1..grpCnt] in
					// ascending order. The GRG/GOT/GPM/RTE totals share the same indexes.
					grpCnt = CBFunctions.Dbs_Qry_Fil("T", INT1, DataFunctions.GetDataPath(), ref RDF, ref QRY, ref RCN1, ref dsn);

					if (grpCnt > 0)
					{
						RCN = new int[grpCnt + 1];
						GRG = new decimal[grpCnt + 1];
						GOT = new decimal[grpCnt + 1];
						GPM = new decimal[grpCnt + 1];
						RTE = new decimal[grpCnt + 1];
						System.Windows.Forms.Application.DoEvents();

						RDC = DataFunctions.Dbs_Fst_Fil(dsn, out RPC, tmp2);
						CTR = 0;

						while (RDC != 0)
						{
							System.Windows.Forms.Application.DoEvents();
							if (PrintingStopLight.IsRed)
							{
								return;
							}

							CTR++;
							RCN[CTR] = (int)MBString.Str_Num_Val(tmp2[1]);

							RDC = DataFunctions.Dbs_Nxt_Fil(dsn, RPC, ref tmp2);
						}

						#endregion

						#region Time Card Query

						pdqStt = "TmCdLn.PayGrp,PayRec.EmpNum,PayRec.PayPrd,TmCdLn.PayTyp,TmCdLn.HrsWrk,TmCdLn.PayRte";

						// The query keeps time-card lines whose pay record status is 2 or 3 and
						// whose pay group belongs to this union. The screen criteria on group, pay
						// period and check date are added below.
						sdn = "Select " + pdqStt + " From TmCdLn,PayGrp,PayRec,TmCdLn Inner Join PayGrp On TmCdLn.PayGrp = PayGrp.Recnum,TmCdLn Inner Join PayRec On TmCdLn.RecNum = PayRec.RecNum Where PayRec.Status between 2 and 3 And PayGrp.UniNum =" + val1.ToString();

						ReportUtilities.Rpt_Whr_Rpt("paygrp.recnum,payrec.payprd,payrec.chkdte", ref RF1);

						GlobalValues.RepSel = sel.ToString();

						if (RF1 != "")
						{
							sdn = sdn + " And " + RF1;
						}

						RDC = CBFunctions.Dbs_Opn_Qry(INT1, DataFunctions.GetDataPath(), sdn, PRQSubLst, ref pdqStt, ref PRQHnd, ref PRQAttLst, ref PRQTmpFlg, ref tTyp);

						if (RDC != 0)
						{
							// These are the union's grand totals of regular, overtime and premium
							// hours, reset for each union.
							d1 = 0;
							d2 = 0;
							d3 = 0;

							while (RDC != 0)
							{
								System.Windows.Forms.Application.DoEvents();
								if (PrintingStopLight.IsRed)
								{
									return;
								}

								empNum = MBString.Str_Num_Val(PRQSubLst[2]);
								grpNum = (int)MBString.Str_Num_Val(PRQSubLst[1]);
								// Both lookups search from index 0 to the upper bound. Only the
								// employee index is tested, and a result of 0 leaves the line
								// uncounted, because slot 0 never holds an ID.
								grpIdx = MBNumber.Sch_Num_Lng(0, RCN, grpNum, RCN.GetUpperBound(0));
								empIdx = MBNumber.Sch_Num_Cur(0, EMP, empNum, EMP.GetUpperBound(0));

								if (empIdx > 0)
								{
									hrsWrk = MBString.Str_Num_Val(PRQSubLst[5]);
									payRte = MBString.Str_Num_Val(PRQSubLst[6]);
									payTyp = (int)MBString.Str_Num_Val(PRQSubLst[4]);

									// Pay types 1, 4, 5 and 6 count as regular, 2 as overtime and
									// 3 as premium; any other type is skipped. RTE adds hours ×
									// rate for all three kinds. For example, 8 hours at 20 plus 2
									// hours at 30 gives an RTE of 220.
									switch (payTyp)
									{
										case 1:
										case 4:
										case 5:
										case 6:
											REG[empIdx] += hrsWrk;
											GRG[grpIdx] += hrsWrk;
											RTE[grpIdx] += hrsWrk * payRte;
											break;
										case 2:
											OVT[empIdx] += hrsWrk;
											GOT[grpIdx] += hrsWrk;
											RTE[grpIdx] += hrsWrk * payRte;
											break;
										case 3:
											PRM[empIdx] += hrsWrk;
											GPM[grpIdx] += hrsWrk;
											RTE[grpIdx] += hrsWrk * payRte;
											break;
										default:
											break;
									}
								}

								RDC = CBFunctions.Dbs_Nxt_Qry(INT1, PRQSubLst, pdqStt, PRQHnd, PRQAttLst, PRQTmpFlg);
							}

							// The time-card query handle is closed before printing starts, so the
							// benefit query below can reuse the query machinery.
							RDC = CBFunctions.Dbs_Cls_Qry(ref PRQHnd, PRQTmpFlg);

							#endregion

							CTR = 1;
							while (CTR <= RCD)
							{
								System.Windows.Forms.Application.DoEvents();
								if (PrintingStopLight.IsRed)
								{
									return;
								}

								// Only employees with some nonzero hour total get a row. Everyone
								// else in EMP is skipped.
								if (System.Math.Abs(REG[CTR]) > 0 || System.Math.Abs(OVT[CTR]) > 0 || System.Math.Abs(PRM[CTR]) > 0)
								{
									// One lookup returns all four fields. Successive Str_Nxt_Str
									// calls on rFld0 then split them, in the requested order, into
									// last name, first name, middle initial and social number.
									rFld0 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "lstnme,fstnme,midini,socsec", EMP[CTR].ToString(), "recnum");
									fld1 = MBString.Str_Nxt_Str(1, ref rFld0, "\t");
									fld2 = MBString.Str_Nxt_Str(1, ref rFld0, "\t");
									fld3 = MBString.Str_Nxt_Str(1, ref rFld0, "\t");
									fld4 = MBString.Str_Nxt_Str(1, ref rFld0, "\t");

									fld5 = fld1.Trim() + ", " + fld2 + " " + fld3;
									RptUsg[1] = fld5;

									// When RptCk1 is 1 and the number is longer than 3 characters,
									// only its last 3 characters (Canada) or last 4 characters are
									// shown after a masked prefix.
									if (GlobalValues.RptCk1 == 1)
									{
										if (fld4.Length > 3)
										{
											if (GlobalValues.IsCanadaVersion)
												fld4 = "XXX-XXX-" + fld4.Substring(fld4.Length - 3);  //CDN SSN format in reports
											else
												fld4 = "XXX-XX-" + fld4.Substring(fld4.Length - 4);
										}
									}

									RptUsg[2] = fld4;
									RptUsg[3] = MBString.Str_Fmt_Num(REG[CTR]);
									RptUsg[4] = MBString.Str_Fmt_Num(OVT[CTR]);
									RptUsg[5] = MBString.Str_Fmt_Num(PRM[CTR]);
									RptUsg[6] = MBString.Str_Fmt_Num(REG[CTR] + OVT[CTR] + PRM[CTR]);

									// Builds the formula descriptor that ties the totals column to
									// regular + overtime + premium hours. The parts are joined by
									// the CHR164/CHR167 separator characters.
									rFlg2 =
										"payrec*totals" + GlobalValues.CHR164 + GlobalValues.CHR167 +
										"payrec.reghrs" +							//Regular Hours
										GlobalValues.CHR167 + "+" + GlobalValues.CHR167 +				//  +
										"payrec.ovthrs" +							//Overtime Hours
										GlobalValues.CHR167 + "+" + GlobalValues.CHR167 +				//  +
										"payrec.prmhrs" +							//Premium Hours
										GlobalValues.CHR167 +
										"";

									ReportUtilities.Rpt_Usg_Str("employ*empnme,employ.socsec,payrec.reghrs,payrec.ovthrs,payrec.prmhrs,payrec*totals",
										RptLns[1], RptUsg, ref RHF, ref RHN, ref GlobalValues.RptHdr, "payrec.reghrs,payrec.ovthrs,payrec.prmhrs,payrec*totals", rFlg2);

									d1 += REG[CTR];
									d2 += OVT[CTR];
									d3 += PRM[CTR];
								}

								CTR++;
							}
							// Rpt_Wid_Orp is given line indexes 2 and 3 before those lines are
							// printed.
							ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref RHF, ref RHN);
							ReportUtilities.Rpt_Usg_Str("", RptLns[2], RptUsg, ref RHF, ref RHN, ref GlobalValues.RptHdr);
							// The hour totals are printed before the deduction loop reuses d1 as a
							// rate. That reuse makes this order necessary.
							RptUsg[1] = MBString.Str_Fmt_Num(d1);
							RptUsg[2] = MBString.Str_Fmt_Num(d2);
							RptUsg[3] = MBString.Str_Fmt_Num(d3);
							RptUsg[4] = MBString.Str_Fmt_Num(d1 + d2 + d3);
							ReportUtilities.Rpt_Usg_Str("payrec*regttl,payrec*ovtttl,payrec*prmttl,payrec*ttlhrs",
								RptLns[3], RptUsg, ref RHF, ref RHN, ref GlobalValues.RptHdr, PageObject.eRowType.BoxRows);

							ReportUtilities.Rpt_Usg_Str("", RptLns[4], RptUsg, ref RHF, ref RHN, ref GlobalValues.RptHdr);
							dTtl = 0;
							CTR = 1;
							// Deductions are priced per pay group, using the group's hour sums and
							// the RTE wage total.
							while (CTR <= grpCnt)
							{
								System.Windows.Forms.Application.DoEvents();
								if (PrintingStopLight.IsRed)
								{
									return;
								}

								// A group with no hours is skipped, so it gets no benefit query
								// and prints no heading.
								if (System.Math.Abs(GRG[CTR]) > 0 || System.Math.Abs(GOT[CTR]) > 0 || System.Math.Abs(GPM[CTR]) > 0)
								{
									benFld = "benfit.dednum,benfit.dedrte";
									// Only benefit lines with a positive deduction rate are read,
									// in deduction-number order, for the current group.
									QRY = "Select " + benFld + " From Benfit Where PayGrp = " + RCN[CTR].ToString() + " And DedRte > 0" + " Order By DedNum";
									dedRec = CBFunctions.Dbs_Opn_Qry(INT1, DataFunctions.GetDataPath(), QRY, PDQSubLst, ref benFld, ref PDQHnd, ref PDQAttLst, ref PDQTmpFlg, ref tTyp);

									// The group heading is printed only when the group has at
									// least one qualifying benefit line.
									if (dedRec != 0)
									{
										ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, GlobalValues.RptHdr, ref RHF, ref RHN);
										RptUsg[1] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paygrp", "grpnme", RCN[CTR].ToString(), "recnum");
										ReportUtilities.Rpt_Usg_Str("employ*paygrp", RptLns[5], RptUsg, ref RHF, ref RHN, ref GlobalValues.RptHdr);

										while (dedRec != 0)
										{
											q1 = MBString.Str_Num_Val(PDQSubLst[1]);
											// The calculation method is read from payded, keyed by
											// the benefit's deduction number, and picks the branch
											// below.
											q2 = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clcmth", q1.ToString(), "recnum"));
											// d1 is now the benefit's deduction rate, and
											// RptUsg[4] shows it exactly as stored.
											d1 = MBString.Str_Num_Val(PDQSubLst[2]);

											RptUsg[1] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clcnme", q1.ToString(), "recnum");
											RptUsg[4] = PDQSubLst[2];
											// The base column is blank unless a case fills it.
											// Cases 12 to 16 leave it blank.
											RptUsg[3] = "";

											// Percentage methods take rate × group wages ÷ 100.
											// For example, 2.5 × 1000 ÷ 100 gives 25.00. Hourly
											// methods multiply the rate by hour sums, with weights
											// of 1.5 or 2 on some kinds. For example, case 13 with
											// a rate of 1, 4 overtime hours and 2 premium hours
											// gives 6 + 4 = 10.00.
											switch ((int)q2) //Calc Method
											{
												case 1:
												case 2:
												case 4:
												case 5:
												case 6:
												case 7:
													RptUsg[2] = "%";
													RptUsg[3] = MBString.Str_Fmt_Num(RTE[CTR]);
													d8 = MBNumber.Rnd_Num(d1 * RTE[CTR] / 100, 2);
													break;
												case 3:
													RptUsg[2] = "%";
													RptUsg[3] = MBString.Str_Fmt_Num(RTE[CTR]);
													d8 = MBNumber.Rnd_Num(d1 * RTE[CTR] / 100, 2);
													break;
												case 8:				//Total Hours Worked
													RptUsg[2] = "Hour";
													RptUsg[3] = MBString.Str_Fmt_Num(GRG[CTR] + GOT[CTR] + GPM[CTR]);
													d8 = MBNumber.Rnd_Num(d1 * (GRG[CTR] + GOT[CTR] + GPM[CTR]), 2);
													break;
												case 9:				//Regular Hours
													RptUsg[2] = "Hour";
													RptUsg[3] = MBString.Str_Fmt_Num(GRG[CTR]);
													d8 = MBNumber.Rnd_Num(d1 * GRG[CTR], 2);
													break;
												case 12:			//Overtime and Premium Hours
													RptUsg[2] = "Hour";
													d8 = MBNumber.Rnd_Num(d1 * GOT[CTR] + d1 * GPM[CTR], 2);
													break;
												case 13:			//Overtime and Premium Hours
													RptUsg[2] = "Hour";
													d8 = MBNumber.Rnd_Num(1.5M * d1 * GOT[CTR] + 2 * d1 * GPM[CTR], 2);
													break;
												case 14:			//Total Hours Worked
													RptUsg[2] = "Hour";
													d8 = MBNumber.Rnd_Num(d1 * GRG[CTR] + 1.5M * d1 * GOT[CTR] + 1.5M * d1 * GPM[CTR], 2);
													break;
												case 15:			//Total Hours Worked
													RptUsg[2] = "Hour";
													d8 = MBNumber.Rnd_Num(d1 * GRG[CTR] + 1.5M * d1 * GOT[CTR] + 2 * d1 * GPM[CTR], 2);
													break;
												case 16:			//Total Hours Worked
													RptUsg[2] = "Hour";
													d8 = MBNumber.Rnd_Num(d1 * GRG[CTR] + 2 * d1 * GOT[CTR] + 2 * d1 * GPM[CTR], 2);
													break;
												// An unknown method prints with an empty type and an
												// amount of 0. It still produces a row.
												default:
													RptUsg[2] = "";
													d8 = 0;
													break;
											}

											RptUsg[5] = MBString.Str_Fmt_Num(d8);
											// dTtl adds up the amounts across every group of the
											// union. It was reset to 0 before the group loop.
											dTtl += d8;

											ReportUtilities.Rpt_Usg_Str("payrec*clcnme,payrec*clctyp,payrec*hrswge,payrec*payrte,payrec*totals",
												RptLns[6], RptUsg, ref RHF, ref RHN, ref GlobalValues.RptHdr);

											dedRec = CBFunctions.Dbs_Nxt_Qry(INT1, PDQSubLst, benFld, PDQHnd, PDQAttLst, PDQTmpFlg);
										}
										// The benefit query is closed for each group, so the next
										// group can open its own query.
										dedRec = CBFunctions.Dbs_Cls_Qry(ref PDQHnd, PDQTmpFlg);
									}
								}
								CTR++;
							}
							// Prints the union's closing total line, with double underlines, after
							// all of its groups.
							ReportUtilities.Rpt_Wid_Orp("7,8", RptLns, GlobalValues.RptHdr, ref RHF, ref RHN);
							ReportUtilities.Rpt_Usg_Str("", RptLns[7], RptUsg, ref RHF, ref RHN, ref GlobalValues.RptHdr);
							RptUsg[1] = MBString.Str_Fmt_Num(dTtl);
							ReportUtilities.Rpt_Usg_Str("payrec*ttlamt", RptLns[8], RptUsg, ref RHF, ref RHN, ref GlobalValues.RptHdr,
								PageObject.eRowType.DoubleUnderlinedRows);
						}

						// The group arrays are zeroed after each union's report, before
						// Rpt_End_Rpt closes it.
						if (RCN != null)
						{
							System.Array.Clear(RCN, 0, RCN.Length);
						}

						if (GRG != null)
						{
							System.Array.Clear(GRG, 0, GRG.Length);
						}

						if (GOT != null)
						{
							System.Array.Clear(GOT, 0, GOT.Length);
						}

						if (GPM != null)
						{
							System.Array.Clear(GPM, 0, GPM.Length);
						}

						if (RTE != null)
						{
							System.Array.Clear(RTE, 0, RTE.Length);
						}

						// The report is ended only for unions that have at least one pay group.
						ReportUtilities.Rpt_End_Rpt(ref RHF);
					}

					if (REG != null)
					{
						System.Array.Clear(REG, 0, REG.Length);
					}

					if (OVT != null)
					{
						System.Array.Clear(OVT, 0, OVT.Length);
					}

					if (PRM != null)
					{
						System.Array.Clear(PRM, 0, PRM.Length);
					}

					// A fresh array of the same length is handed to the reader, so no field from
					// the previous union row carries over.
					tmp1 = new string[tmp1.GetUpperBound(0) + 1];
					endGrp = DataFunctions.Dbs_Nxt_Fil(RSB, lPCg, ref tmp1);

				}

				#region Catch Code

			}
			catch (CustomErrorException exc)
			{
				// Known report exceptions pass through as they are. Any other error below is
				// wrapped with the method name.
				throw exc;
			}
			catch (NoRecordsFoundException exc)
			{
				throw exc;
			}
			catch (Exception exc) //Error Handler
			{
				throw new CustomErrorException("Error in Rpt05010736. " + exc.Message);
			}
			#endregion
		}
	}
}
