/*
 * Builds a per-employee payroll tax summary and its totals section, with a drill-down link on each
 * detail row. It adds status, pay-type, province and ordering clauses to the shared
 * GlobalValues.RptSql and runs it into a temporary file. It then reads the rows in order, grouping
 * consecutive rows that share an employee number. For each payroll record in a group, a second
 * query over tmcddd is run, and each amount is classified through payded lookups into a gross
 * figure and tax buckets. Each group becomes one detail row, and grand totals are printed at the
 * end. It shares state through GlobalValues, mController, mDrillReportRPF and PrintingStopLight.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
		/// <summary>
		/// isQuebec changes the SQL filter only when IsCanadaVersion is set, but it also decides
		/// where tax types 1, 3, 8 and 9 are added in both versions. Setting
		/// PrintingStopLight.IsRed makes the method return early without reaching Rpt_End_Rpt.
		/// </summary>
		public static void Rpt05010321(string[] RptLns, Controller Controller, bool isQuebec)
		{
			// array and array3 are work buffers handed to Dbs_Opn_Qry and Dbs_Nxt_Qry for the
			// inner tmcddd query. array2 receives the two selected fields at indexes 1 and 2.
			// array4 is reused for both detail and total rows and is read from index 1.
			int[] array = new int[11];
			string[] array2 = new string[3];
			string[] array3 = new string[array.Length];
			string[] array4 = new string[array.Length];
			string tmp_fle = string.Empty;
			string text2 = string.Empty;
			string text3 = string.Empty;
			string text4 = string.Empty;
			string text5 = string.Empty;
			int num = 0;
			int num2 = 0;
			string text6 = string.Empty;
			string tbl_nam = string.Empty;
			int num3 = 0;
			string wrk_fil = string.Empty;
			int str_cnt = 0;
			int num4 = 0;
			int num5 = 0;
			string t2 = string.Empty;
			decimal num6 = 0m;
			decimal num7 = 0m;
			string text7 = string.Empty;
			string t3 = string.Empty;
			decimal num8 = 0m;
			decimal num9 = 0m;
			decimal num10 = 0m;
			decimal num11 = 0m;
			decimal num12 = 0m;
			decimal num13 = 0m;
			decimal num14 = 0m;
			decimal num15 = 0m;
			decimal num16 = 0m;
			string t4 = string.Empty;
			string t5 = string.Empty;
			int num19 = 0;
			int num20 = 0;
			int num21 = 0;
			decimal num22 = 0m;
			int num23 = 0;
			decimal num25 = 0m;
			decimal num26 = 0m;
			decimal num27 = 0m;
			decimal num28 = 0m;
			decimal num29 = 0m;
			mController = Controller;
			mDrillReportRPF = "05010331.RPF";
			string wherefld = string.Empty;
			bool isUSLetter = false;
			decimal num31 = 0m;
			decimal num32 = 0m;
			decimal num33 = 0m;
			decimal num34 = 0m;
			decimal num35 = 0m;
			try
			{
				// wherefld is filled from the pay period and check date fields and is later added
				// to each row's drill-down filter.
				ReportUtilities.Rpt_Whr_Rpt("payrec.payprd,payrec.chkdte", ref wherefld, true);
				// Checks for an existing WHERE so the extra conditions are joined with And rather
				// than starting a second WHERE clause.
				if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0)
				{
					GlobalValues.RptSql += " And payrec.status Between 2 And 3 And payrec.paytyp <> 5";
				}
				else
				{
					GlobalValues.RptSql += " Where payrec.status Between 2 And 3 And payrec.paytyp <> 5";
				}
				if (GlobalValues.IsCanadaVersion)
				{
					if (isQuebec)
					{
						// The literal includes a trailing space, so the match is on 'QC ' and not
						// on 'QC'.
						GlobalValues.RptSql += " And Ucase$(payrec.taxste) = 'QC '";
					}
					else
					{
						GlobalValues.RptSql += " And Ucase$(payrec.taxste) <> 'QC '";
					}
				}
				// Both orderings end in empnum and recnum, so all records of one employee are
				// adjacent. The grouping loop below depends on this: it closes a group as soon as
				// the employee number changes.
				if (GlobalValues.RptCk1 == 1)
				{
					GlobalValues.RptSql += " Order By employ.lstnme, employ.fstnme, payrec.empnum, payrec.recnum";
				}
				else
				{
					GlobalValues.RptSql += " Order By payrec.empnum, payrec.recnum";
				}
				text2 = GlobalValues.AllFld;
				text2 = ",tmcddd.clcnum,tmcddd.amount,payded.clctyp,payded.taxtyp,payded.fedtax";
				text3 = StandardReports.Rpt_Fld_Clc();
				text4 = StandardReports.Rpt_Whr_Fld();
				text2 = text2 + text3 + text4;
				// The field list built above is checked by Rpt_Chk_Scr, and a result of -1 stops
				// the report before any query runs.
				if (StandardReports.Rpt_Chk_Scr(ref text2) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}
				if (GlobalValues.IsCanadaVersion)
				{
					// In the Canadian version, RptCk2 sets the gross column heading. It also
					// decides whether clctyp 1 amounts can reduce gross.
					if (GlobalValues.RptCk2 == 0)
					{
						GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Taxable Gross", "Total Gross");
					}
					else
					{
						GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Total Gross", "Taxable Gross");
					}
				}
				text6 = GlobalValues.RptHdr;
				text5 = GlobalValues.RptHdr;
				// Each pass adds the numeric value of Str_Nxt_Str(3, …, tab) to num. It then moves
				// text5 past the next line break, so the loop ends once the whole header is
				// consumed.
				while (text5.Length > 0)
				{
					num = (int)(num + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref text5, "\t")));
					MBString.Str_Nxt_Str(2, ref text5, GlobalValues.CrtLnf);
				}
				num3 = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref tbl_nam, ref GlobalValues.RptSql, ref wrk_fil, ref tmp_fle);
				// The field count is one more than the comma count, so "a,b,c" gives 3. array5
				// gets one extra slot because row fields are read from index 1.
				str_cnt = MBString.Str_Ins_Cnt(wrk_fil, ",") + 1;
				string[] array5 = new string[str_cnt + 1];
				// With no rows, the temporary file is deleted and NoRecordsFoundException is
				// thrown, which the catch below rethrows unchanged.
				if (num3 == 0)
				{
					MBFile.Fil_Kil_Fle(tmp_fle);
					PrintingStopLight.IsRed = true;
					throw new NoRecordsFoundException();
				}
				num5 = DataFunctions.Dbs_Fst_Fil(tmp_fle, out num4, array5);
				while (num5 != 0)
				{
					// DoEvents lets the UI run between employees, so the stop light can be set
					// while the report is running.
					Application.DoEvents();
					if (PrintingStopLight.IsRed)
					{
						return;
					}
					// num6 holds the group's employee number, and num7 holds the current row's.
					// For rows with employee numbers 12, 12, 15, the first group has two records
					// and the second has one. At end of file num7 becomes -1, which ends the inner
					// loop, and num5 is 0, which ends the outer one.
					num6 = MBString.Str_Num_Val(array5[1]);
					num7 = num6;
					// The name is built as field 8, a comma, field 7, a space and field 9:
					// "Smith", "Ann", "B" gives "Smith, Ann B".
					text7 = array5[8].Trim() + ", " + array5[7].Trim() + " " + array5[9];
					num8 = 0m;
					num9 = 0m;
					num10 = 0m;
					num11 = 0m;
					num12 = 0m;
					bool flag = false;
					num31 = 0m;
					num32 = 0m;
					num33 = 0m;
					num34 = 0m;
					// This applies only to the US version when field 10 equals 1. With RptCk2 set,
					// type 3 amounts are then not added; a positive one only marks the employee
					// with "*".
					if (!GlobalValues.IsCanadaVersion && MBString.Str_Num_Val(array5[10]) == 1m)
					{
						flag = true;
					}
					bool flag2 = false;
					while (num7 == num6)
					{
						decimal recordId = MBString.Str_Num_Val(array5[2]);
						// Field 4 starts the gross for this record. Field 2 is the record number
						// whose tmcddd lines are then read.
						num8 += MBString.Str_Num_Val(array5[4]);
						t4 = "tmcddd.clcnum,tmcddd.amount";
						t5 = "Select " + t4 + " from tmcddd Where recnum = " + recordId.ToString();
						num22 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), t5, array2, ref t4, ref num19, ref array, ref array3, ref num20);
						while (num22 != 0)
						{
							num25 = MBString.Str_Num_Val(array2[1]);
							num21 = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clctyp", num25.ToString(), "recnum"));
							// In the US version, and in the Canadian version with RptCk2 = 1, a
							// clctyp 1 line lowers gross when payded.fedtax is 0. Clctyp 2–4 lines
							// raise gross when fedtax is non-zero. For example, a gross of 1000
							// with a clctyp 1 line of 50 and fedtax 0 gives 950.
							switch (num21)
							{
							case 1:
								if (!GlobalValues.IsCanadaVersion || (GlobalValues.IsCanadaVersion && GlobalValues.RptCk2 == 1))
								{
									string fedTax = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "fedtax", num25.ToString(), "recnum");
									if (MBString.Str_Num_Val(fedTax) == 0m)
									{
										num8 -= MBString.Str_Num_Val(array2[2]);
									}
								}
								break;
							case 2:
							case 3:
							case 4:
							{
								string fedTax = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "fedtax", num25.ToString(), "recnum");
								if (MBString.Str_Num_Val(fedTax) != 0m)
								{
									num8 += MBString.Str_Num_Val(array2[2]);
								}
								break;
							}
							}
							// taxtyp and taxste come back as one tab-separated string and are
							// split in that order.
							string text10 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "taxtyp,taxste", num25.ToString(), "recnum");
							num23 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref text10, "\t"));
							string taxStat = MBString.Str_Nxt_Stx(ref text10, "\t");
							// In the US version, types 1 and 3 go to num9, 2 and 4 to num10, 5 to
							// num11 and 6 to num12. In the Canadian version, types 1 and 3 feed
							// num31 and num33 outside Quebec, and 8 and 9 feed them for Quebec.
							// Types 2 and 4 go to num32 and num34, and 5 to num11. Any other type
							// is ignored.
							switch (num23)
							{
							case 1:
								num9 += MBString.Str_Num_Val(array2[2]);
								if (!isQuebec)
								{
									num31 += MBString.Str_Num_Val(array2[2]);
								}
								break;
							case 2:
								if (GlobalValues.IsCanadaVersion)
								{
									// Counted when no province is stored, or for a Quebec report
									// when the province is QC in any case.
									if (taxStat.Length == 0)
									{
										num32 += MBString.Str_Num_Val(array2[2]);
									}
									else if (isQuebec && taxStat.ToUpper() == "QC")
									{
										num32 += MBString.Str_Num_Val(array2[2]);
									}
								}
								else
								{
									num10 += MBString.Str_Num_Val(array2[2]);
								}
								break;
							case 3:
								if (GlobalValues.RptCk2 == 1)
								{
									if (flag)
									{
										if (MBString.Str_Num_Val(array2[2]) > 0m)
										{
											flag2 = true;
										}
									}
									else
									{
										num9 += MBString.Str_Num_Val(array2[2]);
										if (!isQuebec)
										{
											num33 += MBString.Str_Num_Val(array2[2]);
										}
									}
								}
								else
								{
									num9 += MBString.Str_Num_Val(array2[2]);
									if (!isQuebec)
									{
										num33 += MBString.Str_Num_Val(array2[2]);
									}
								}
								break;
							case 4:
								num10 += MBString.Str_Num_Val(array2[2]);
								if (GlobalValues.IsCanadaVersion)
								{
									if (taxStat.Length == 0)
									{
										num34 += MBString.Str_Num_Val(array2[2]);
									}
									else if (isQuebec && taxStat.ToUpper() == "QC")
									{
										num34 += MBString.Str_Num_Val(array2[2]);
									}
								}
								break;
							case 5:
								num11 += MBString.Str_Num_Val(array2[2]);
								break;
							case 6:
								num12 += MBString.Str_Num_Val(array2[2]);
								break;
							case 8:
								if (isQuebec)
								{
									num31 += MBString.Str_Num_Val(array2[2]);
								}
								break;
							case 9:
								if (isQuebec)
								{
									num33 += MBString.Str_Num_Val(array2[2]);
								}
								break;
							}
							num22 = CBFunctions.Dbs_Nxt_Qry(0, array2, t4, num19, array, array3);
						}
						num22 = CBFunctions.Dbs_Cls_Qry(ref num19, array3);
						array5 = new string[str_cnt + 1];
						num5 = DataFunctions.Dbs_Nxt_Fil(tmp_fle, num4, ref array5);
						if (num5 == 0)
						{
							num7 = -1m;
						}
						else
						{
							num7 = MBString.Str_Num_Val(array5[1]);
						}
					}
					// Detail column order must match the usage string passed to Rpt_Usg_Str:
					// employee number, name, gross, then the four version-specific buckets and one
					// more.
					array4[1] = num6.ToString();
					array4[2] = text7;
					array4[3] = MBString.Str_Fmt_Num(num8);
					if (GlobalValues.IsCanadaVersion)
					{
						array4[4] = MBString.Str_Fmt_Num(num31);
						array4[5] = MBString.Str_Fmt_Num(num33);
						array4[6] = MBString.Str_Fmt_Num(num32);
						array4[7] = MBString.Str_Fmt_Num(num34);
						array4[8] = MBString.Str_Fmt_Num(num11);
						ReportUtilities.Rpt_Usg_Str("employ.recnum,payrec*empnme,payrec*taxgrs,payrec*empcpp,payrec*emrcpp,payrec*empeit,payrec*emreit,payrec*fittax", RptLns[1], array4, ref text6, ref num, ref GlobalValues.RptHdr);
					}
					else
					{
						array4[4] = MBString.Str_Fmt_Num(num9);
						if (flag2)
						{
							array4[5] = "*";
							isUSLetter = true;
						}
						else
						{
							array4[5] = string.Empty;
						}
						array4[6] = MBString.Str_Fmt_Num(num10);
						array4[7] = MBString.Str_Fmt_Num(num11);
						array4[8] = MBString.Str_Fmt_Num(num12);
						ReportUtilities.Rpt_Usg_Str("employ.recnum,payrec*empnme,payrec*taxgrs,payrec*ficatx,*ef,payrec*medtax,payrec*fittax,payrec*futatx", RptLns[1], array4, ref text6, ref num, ref GlobalValues.RptHdr);
					}
					t2 = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, text6, ref num2);
					ReportUtilities.CodedReportMiracleWorker(RptLns[1], t2, mController, ref num2, "", "employ.recnum", "", "", true);
					// For employee 42 with wherefld "payrec.payprd = 3", the drill-down filter
					// becomes "payrec.empnum = 42 And payrec.payprd = 3".
					t3 = "payrec.empnum = " + num6.ToString();
					if (wherefld.Length > 0)
					{
						t3 = t3 + " And " + wherefld;
					}
					ReportUtilities.CodedReportMiracleWorker(RptLns[1], t2, mController, ref num2, "", "", mDrillReportRPF, t3, false);
					// Grand totals are added only after a whole group is finished, so each
					// employee counts once per bucket.
					num13 += num8;
					num14 += num9;
					num15 += num10;
					num16 += num11;
					num29 += num12;
					num28 += num31;
					num26 += num33;
					num27 += num32;
					num35 += num34;
				}
				// Total rows have no employee number or name, so each value sits one index earlier
				// than in the detail row, starting with gross at index 1.
				array4[1] = MBString.Str_Fmt_Num(num13);
				if (GlobalValues.IsCanadaVersion)
				{
					array4[2] = MBString.Str_Fmt_Num(num28);
					array4[3] = MBString.Str_Fmt_Num(num26);
					array4[4] = MBString.Str_Fmt_Num(num27);
					array4[5] = MBString.Str_Fmt_Num(num35);
					array4[6] = MBString.Str_Fmt_Num(num16);
					ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref text6, ref num);
					ReportUtilities.Rpt_Usg_Str("", RptLns[2], array4, ref text6, ref num, ref GlobalValues.RptHdr);
					ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*empcpp,payrec*emrcpp,payrec*empeit,payrec*emreit,payrec*fittax", RptLns[3], array4, ref text6, ref num, ref GlobalValues.RptHdr, PageObject.eRowType.DBL_LINE);
				}
				else
				{
					array4[2] = MBString.Str_Fmt_Num(num14);
					if (isUSLetter)
					{
						array4[3] = "*";
					}
					else
					{
						array4[3] = string.Empty;
					}
					array4[4] = MBString.Str_Fmt_Num(num15);
					array4[5] = MBString.Str_Fmt_Num(num16);
					array4[6] = MBString.Str_Fmt_Num(num29);
					ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref text6, ref num);
					ReportUtilities.Rpt_Usg_Str("", RptLns[2], array4, ref text6, ref num, ref GlobalValues.RptHdr);
					ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*ficatx,*ef,payrec*medtax,payrec*fittax,payrec*futatx", RptLns[3], array4, ref text6, ref num, ref GlobalValues.RptHdr, PageObject.eRowType.DBL_LINE);
					if (isUSLetter)
					{
						ReportUtilities.Rpt_Usg_Str("", RptLns[4], array4, ref text6, ref num, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str("", RptLns[5], array4, ref text6, ref num, ref GlobalValues.RptHdr);
					}
				}
				ReportUtilities.Rpt_End_Rpt(ref text6);
			}
			catch (CustomErrorException ex)
			{
				// CustomErrorException and NoRecordsFoundException keep their type. Any other
				// exception is wrapped in a CustomErrorException whose message starts with the
				// method name.
				throw ex;
			}
			catch (NoRecordsFoundException ex2)
			{
				throw ex2;
			}
			catch (Exception ex3)
			{
				throw new CustomErrorException("Error in Rpt05010321. " + ex3.Message);
			}
		}

		public static void Rpt05010331(string[] RptLns, bool isQuebec)
		{
			// Forwards to the three-argument overload with a null controller.
			Rpt05010331(RptLns, null, isQuebec);
		}
	}
}
