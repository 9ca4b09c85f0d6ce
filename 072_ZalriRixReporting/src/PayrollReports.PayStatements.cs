/*
 * Prints pay statements, one page per payroll record. The method first extends and validates the
 * report's field list, orders the main query by the report option, then walks each returned
 * record. For each record it prints lines of state codes with their state tax values, header
 * lines, a two-column block of calculations with check and year-to-date amounts, and then the
 * record's time card lines. GetStateIDs supplies the state pairs. Progress and cancellation go
 * through the shared GlobalValues fields and PrintingStopLight.IsRed, which is checked before each
 * record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.ReportManager;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
		/// <summary>
		/// Static, so one value of each field is shared by every caller in the process.
		/// </summary>
		public static Controller mController = null;

		public static string mFirstPeriod = string.Empty;

		public static string mLastPeriod = string.Empty;

		public static string mFirstDate = string.Empty;

		public static string mLastDate = string.Empty;

		public static string mTaxState = string.Empty;

		public static string mDrillReportRPF = string.Empty;

		/// <summary>
		/// RptLns is read by index: 1 state line, 2 and 8–10 header, 11 calculation row, 7, 3–5
		/// detail headings, 6 detail row, so it needs at least 12 entries. Turning the stop light
		/// red mid-run returns without calling Rpt_End_Rpt.
		/// </summary>
		public static void Rpt05020741(string[] RptLns)
		{
			string text = string.Empty;
			string text2 = string.Empty;
			string text3 = string.Empty;
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			decimal d = new decimal(0);
			string dbFilter = string.Empty;
			string text4 = string.Empty;
			string text5 = string.Empty;
			int num4 = 0;
			string text6 = string.Empty;
			string text7 = string.Empty;
			string dbFilter4 = string.Empty;
			int num5 = 0;
			int num6 = 0;
			int num7 = 0;
			int num8 = 0;
			string GblFld = string.Empty;
			string Out8 = string.Empty;
			string FilNam = string.Empty;
			string text8 = string.Empty;
			// Row arrays in this method are 1-based; slot 0 is never filled.
			string[] array = new string[8];
			text8 = GlobalValues.AllFld;
			checked
			{
				text8 = text8 + ',' + "tmcdln.dtewrk,tmcdln.jobnum,actrec.jobnme,tmcdln.eqpnum,eqpmnt.eqpnme,tmcdln.cstcde,cstcde.cdenme,tmcdln.paytyp,tmcdln.payrte,tmcdln.pcerte,tmcdln.hrswrk,tmcdln.pieces";
				text8 = text8 + "empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr,empqtd.clcnum,payded.clctyp";
				text8 = text8 + ",tmcdln.loctax,loctax.inctax,stetax.stetax";
				string text9 = StandardReports.Rpt_Fld_Clc();
				string text10 = StandardReports.Rpt_Whr_Fld();
				text8 = text8 + text9 + text10;
				// A result of -1 marks printing as stopped, and nothing is queried or printed.
				if (StandardReports.Rpt_Chk_Scr(ref text8) == -1)
				{
					PrintingStopLight.IsRed = true;
				}
				else
				{
					num3 = (int)(PrinterSetup.GetPrinterHeight() - PrinterSetup.GetPrintableAreaHeight());
					num2 = ReportUtilities.Rpt_Fnd_Det(1, GlobalValues.ObjDta);
					int height = GlobalValues.ObjDta[num2].Height;
					int top = GlobalValues.ObjDta[num2].Top;
					// Option 1 orders by record number, option 2 by employee name, option 3 by
					// paypst then name; record number breaks ties. Any other value leaves the
					// query unordered.
					switch (GlobalValues.RptOpt)
					{
					case 1:
						GlobalValues.RptSql += " order by payrec.recnum";
						break;
					case 2:
						GlobalValues.RptSql += " order by employ.lstnme,employ.fstnme,payrec.recnum";
						break;
					case 3:
						GlobalValues.RptSql += " order by employ.paypst,employ.lstnme,employ.fstnme,payrec.recnum";
						break;
					}
					// Returns the row count. Out8 receives the comma-separated column list, and
					// GblFld is then the handle used by Dbs_Fst_Fil and Dbs_Nxt_Fil to walk the
					// rows.
					num8 = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref FilNam, ref GlobalValues.RptSql, ref Out8, ref GblFld);
					// Column count is commas plus one, e.g. "a,b,c" gives 3. The row array gets
					// one extra slot because it is 1-based.
					num7 = MBString.Str_Ins_Cnt(Out8, ",") + 1;
					string[] array2 = new string[num7 + 1];
					// Column positions of the payroll record number and employee number, used to
					// pick those values out of each row.
					num6 = MBString.Str_Ins_Col(Out8.ToLower(), "payrec.recnum", ",");
					num5 = MBString.Str_Ins_Col(Out8.ToLower(), "payrec.empnum", ",");
					if (GlobalValues.RptSql.ToLower().IndexOf("tmcdln") >= 0)
					{
						PrintingStopLight.IsRed = true;
						// Quotes the 13 characters starting at the first "tmcdln", e.g.
						// "tmcdln.dtewrk".
						string arg_3CF_0 = GlobalValues.RptSql.ToLower().Substring(GlobalValues.RptSql.ToLower().IndexOf("tmcdln"), 13);
						throw new CustomErrorException("Unable to print report: Field '" + arg_3CF_0 + "' is not allowed on pay statement forms.");
					}
					if (num8 == 0)
					{
						PrintingStopLight.IsRed = true;
						throw new NoRecordsFoundException();
					}
					GlobalValues.GlbFld = Out8;
					int Num2 = 0;
					int num11 = DataFunctions.Dbs_Fst_Fil(GblFld, out Num2, array2);
					while (num11 != 0)
					{
						// Lets the UI process input so a cancel can set IsRed before the next
						// record prints.
						Application.DoEvents();
						if (PrintingStopLight.IsRed)
						{
							return;
						}
						// Publishes a copy of the current row; index 0 stays null.
						GlobalValues.GlbDta = new string[array2.GetUpperBound(0) + 1];
						int num12 = 1;
						int num13 = array2.GetUpperBound(0);
						for (int i = num12; i <= num13; i++)
						{
							GlobalValues.GlbDta[i] = array2[i];
						}
						// decimal.Parse throws FormatException if the record number column is not
						// numeric.
						decimal d2 = decimal.Parse(array2[num6]);
						Dictionary<string, string> stateIDs = GetStateIDs(d2);
						IEnumerator enumerator = default(IEnumerator);
						try
						{
							enumerator = stateIDs.GetEnumerator();
							while (enumerator.MoveNext())
							{
								KeyValuePair<string, string> keyValuePair = (KeyValuePair<string, string>)enumerator.Current;
								array[1] = keyValuePair.Key;
								array[2] = keyValuePair.Value;
								// Prints one line per state pair: array[1] holds the state and
								// array[2] its stetax value.
								ReportUtilities.Rpt_Usg_Str("payrec*state_,payrec*steid_", RptLns[1], array, ref text6, ref num4, ref GlobalValues.RptHdr);
							}
						}
						finally
						{
							if (enumerator is IDisposable)
							{
								(enumerator as IDisposable).Dispose();
							}
						}
						ReportUtilities.Rpt_Usg_Str(Out8, RptLns[2], array2, ref text6, ref num4, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(Out8, RptLns[8], array2, ref text6, ref num4, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(Out8, RptLns[9], array2, ref text6, ref num4, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(Out8, RptLns[10], array2, ref text6, ref num4, ref GlobalValues.RptHdr);
						text7 = "empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr,empqtd.clcnum,payded.clctyp";
						// Selects the employee's quarter-to-date amounts for calculations flagged
						// dspchk = 1 that have any nonzero quarter, ordered by calculation number.
						dbFilter4 = "Select " + text7 + " from empqtd,payded,empqtd inner join payded on empqtd.clcnum = payded.recnum where payded.dspchk = 1 And empqtd.recnum = " + MBString.Str_Num_Val(array2[num5]).ToString() + " And (empqtd.fstqtr <> 0 or empqtd.scdqtr <> 0 or empqtd.thdqtr <> 0 or empqtd.fthqtr <> 0) order by empqtd.clcnum";
						// Slots 1–4 receive the four quarters, slot 5 the calculation number and
						// slot 6 its type code.
						string[] rowAry = new string[7];
						FilNam = "empqtd";
						dbFilter = string.Empty;
						int num14 = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref FilNam, ref dbFilter4, ref text7, ref dbFilter);
						d = new decimal(0);
						num = 0;
						// Entries are stored from index 1. An odd count gets one blank filler
						// entry so the entries split evenly into two columns: 3 rows give a size-5
						// array with entries 1–3 and a blank at 4.
						if (num14 > 0)
						{
							string[] array3 = new string[num14 + 1];
							if (num14 % 2 != 0)
							{
								array3 = new string[num14 + 2];
								array3[array3.GetUpperBound(0)] = "\t\t\t\t";
							}
							int Num3 = 0;
							int num15 = DataFunctions.Dbs_Fst_Fil(dbFilter, out Num3, rowAry);
							while (num15 != 0)
							{
								// Year-to-date is the sum of the four quarters, e.g. 100 + 200 + 0
								// + 50 = 350, and is shown in the last field of each entry.
								d = MBString.Str_Num_Val(rowAry[1]) + MBString.Str_Num_Val(rowAry[2]) + MBString.Str_Num_Val(rowAry[3]) + MBString.Str_Num_Val(rowAry[4]);
								text5 = "payded.recnum,payded.clctyp,tmcddd.amount";
								// Finds this payroll record's nonzero amounts for the current
								// calculation. Each amount becomes its own entry, and all of them
								// share the same year-to-date value.
								dbFilter4 = "Select " + text5 + " from tmcddd,payded,tmcddd inner join payded on tmcddd.clcnum = payded.recnum where payded.recnum = " + MBString.Str_Num_Val(rowAry[5]).ToString() + " And tmcddd.recnum = " + MBString.Str_Num_Val(array2[num6]).ToString() + " And tmcddd.amount <> 0";
								string[] rowAry2 = new string[4];
								FilNam = "tmcddd";
								string dbFilter5 = string.Empty;
								int num16 = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref FilNam, ref dbFilter4, ref text5, ref dbFilter5);
								if (num16 > 0)
								{
									int num17 = 0;
									int num18 = DataFunctions.Dbs_Fst_Fil(dbFilter5, out num17, rowAry2);
									checked
									{
										while (num18 != 0)
										{
											// array3 was sized from the empqtd count only, so it
											// grows when tmcddd returns more rows than that.
											num++;
											text4 = MBString.Str_Fmt_Cur(d);
											text = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clcnme", rowAry2[1], "recnum");
											num2 = (int)MBString.Str_Num_Val(rowAry2[2]);
											// Type codes 1–5 map to short labels. Any other code
											// leaves text2 holding the label from the previous
											// entry.
											switch (num2)
											{
											case 1:
												text2 = "Ded";
												break;
											case 2:
												text2 = "Add";
												break;
											case 3:
												text2 = "Acc";
												break;
											case 4:
												text2 = "A/D";
												break;
											case 5:
												text2 = "Hrs";
												break;
											}
											if (num > array3.GetUpperBound(0))
											{
												Array.Resize(ref array3, num + 1);
											}
											array3[num] = string.Concat(new string[]
											{
												text,
												"\t",
												text2,
												"\t",
												rowAry2[3],
												"\t",
												text4
											});
											num18 = DataFunctions.Dbs_Nxt_Fil(dbFilter5, num17, ref rowAry2);
										}
									}
								}
								else
								{
									num++;
									text4 = MBString.Str_Fmt_Cur(d);
									text = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clcnme", rowAry[5], "recnum");
									num2 = (int)MBString.Str_Num_Val(rowAry[6]);
									switch (num2)
									{
									case 1:
										text2 = "Ded";
										break;
									case 2:
										text2 = "Add";
										break;
									case 3:
										text2 = "Acc";
										break;
									case 4:
										text2 = "A/D";
										break;
									case 5:
										text2 = "Hrs";
										break;
									}
									if (num > array3.GetUpperBound(0))
									{
										Array.Resize(ref array3, num + 1);
									}
									array3[num] = text + "\t" + text2 + "\t0.00\t" + text4;
								}
								num15 = DataFunctions.Dbs_Nxt_Fil(dbFilter, Num3, ref rowAry);
							}
							// After extra entries, the array is resized to the entry count plus
							// one, and one more slot is added when the count is odd, which then
							// gets the blank filler: 5 entries give size 7 with a blank at index
							// 6.
							if (num > num14)
							{
								Array.Resize(ref array3, num + 1 + num % 2);
								if (num % 2 != 0)
								{
									array3[num + 1] = "\t\t\t\t";
								}
							}
							text3 = "tmcddd*clcnme,tmcddd*clctyp,tmcddd*chkamt,tmcddd*ytdamt,tmcddd*clcnm2,tmcddd*clcty2,tmcddd*chkam2,tmcddd*ytdam2";
							// Pairs entry j with entry half+j, so the first half fills the left
							// column and the second half the right. With upper bound 4, row 1
							// joins entries 1 and 3, and row 2 joins 2 and 4.
							string[] array4 = new string[array3.GetUpperBound(0) / 2 + 1];
							int num19 = 1;
							int num20 = array4.GetUpperBound(0);
							for (int j = num19; j <= num20; j++)
							{
								if (array3.GetUpperBound(0) / 2 + j > array3.GetUpperBound(0))
								{
									array4[j] = array3[j];
								}
								else
								{
									array4[j] = array3[j] + "\t" + array3[array3.GetUpperBound(0) / 2 + j];
								}
							}
							int num21 = 1;
							int num22 = array4.GetUpperBound(0);
							for (int k = num21; k <= num22; k++)
							{
								// Splits a paired row into eight tab-separated fields: name, type,
								// check amount and year-to-date for the left entry, then the same
								// four for the right.
								string[] rowAry3 = new string[9];
								int num23 = 1;
								do
								{
									rowAry3[num23] = MBString.Str_Nxt_Str(1, ref array4[k], "\t");
									num23++;
								}
								while (num23 <= 8);
								GlobalValues.RptHdr = string.Concat(new string[]
								{
									RptLns[8],
									GlobalValues.CrtLnf,
									RptLns[9],
									GlobalValues.CrtLnf,
									RptLns[10],
									GlobalValues.CrtLnf
								});
								bool flag = false;
								ReportUtilities.Rpt_Usg_Str(text3, RptLns[11], rowAry3, ref text6, ref num4, ref GlobalValues.RptHdr, ref flag);
								GlobalValues.RptHdr = string.Empty;
							}
						}
						ReportUtilities.Rpt_Usg_Str(Out8, RptLns[7], array2, ref text6, ref num4, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(Out8, RptLns[3], array2, ref text6, ref num4, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(Out8, RptLns[4], array2, ref text6, ref num4, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(Out8, RptLns[5], array2, ref text6, ref num4, ref GlobalValues.RptHdr);
						text5 = "tmcdln.dtewrk,tmcdln.jobnum,actrec.jobnme,tmcdln.eqpnum,eqpmnt.eqpnme,tmcdln.cstcde,cstcde.cdenme,tmcdln.paytyp,tmcdln.payrte,tmcdln.pcerte,tmcdln.hrswrk,tmcdln.pieces";
						// Fetches this payroll record's time card lines in line-number order.
						dbFilter4 = "Select " + text5 + " from tmcdln,actrec,eqpmnt,cstcde,payrec,tmcdln inner join payrec on tmcdln.recnum = payrec.recnum,tmcdln inner join actrec on tmcdln.jobnum = actrec.recnum,tmcdln inner join eqpmnt on tmcdln.eqpnum = eqpmnt.recnum,tmcdln inner join cstcde on tmcdln.cstcde = cstcde.recnum Where tmcdln.recnum = " + d2.ToString() + " Order By tmcdln.linnum";
						dbFilter = string.Empty;
						int num24 = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref FilNam, ref dbFilter4, ref text5, ref dbFilter);
						// Slots follow the select list: 1 date, 2–3 job and name, 4–5 equipment
						// and name, 6–7 cost code and name, 8 pay type, 9 pay rate, 10 piece rate,
						// 11 hours, 12 pieces.
						string[] rowAry4 = new string[13];
						if (num24 > 0)
						{
							int num25 = 0;
							int num26 = DataFunctions.Dbs_Fst_Fil(dbFilter, out num25, rowAry4);
							while (num26 != 0)
							{
								decimal d3 = MBString.Str_Num_Val(rowAry4[2]);
								decimal d4 = MBString.Str_Num_Val(rowAry4[4]);
								decimal d5 = MBString.Str_Num_Val(rowAry4[6]);
								decimal d6 = MBString.Str_Num_Val(rowAry4[9]);
								decimal d7 = MBString.Str_Num_Val(rowAry4[11]);
								int num27 = (int)MBString.Str_Num_Val(rowAry4[8]);
								// Reset per line so a value from the previous line cannot carry
								// over into an empty column.
								array = new string[8];
								array[1] = rowAry4[1];
								// A positive job number wins over equipment. When neither is
								// positive, the column stays empty.
								if (d3 > new decimal(0))
								{
									array[2] = d3.ToString() + " - " + rowAry4[3];
								}
								else if (d4 > new decimal(0))
								{
									array[2] = d4.ToString() + " - " + rowAry4[5];
								}
								if (d5 > new decimal(0))
								{
									array[3] = d5.ToString() + " - " + rowAry4[7];
								}
								// Shows the formatted pay rate when it is positive, otherwise the
								// raw piece-rate text.
								if (d6 > new decimal(0))
								{
									array[4] = MBString.Str_Fmt_Num(d6);
								}
								else
								{
									array[4] = rowAry4[10];
								}
								// Pay type codes 1–9 map to labels. Other codes leave the column
								// empty.
								switch (num27)
								{
								case 1:
									array[5] = "Regular";
									break;
								case 2:
									array[5] = "Overtime";
									break;
								case 3:
									array[5] = "Premium";
									break;
								case 4:
									array[5] = "Sick";
									break;
								case 5:
									array[5] = "Vacation";
									break;
								case 6:
									array[5] = "Holiday";
									break;
								case 7:
									array[5] = "Piece";
									break;
								case 8:
									array[5] = "Per Diem";
									break;
								case 9:
									array[5] = "Misc.";
									break;
								}
								// Shows the formatted hours when nonzero, otherwise the raw pieces
								// text.
								if (d7 != new decimal(0))
								{
									array[6] = MBString.Str_Fmt_Num(d7);
								}
								else
								{
									array[6] = rowAry4[12];
								}
								GlobalValues.RptHdr = string.Concat(new string[]
								{
									RptLns[3],
									GlobalValues.CrtLnf,
									RptLns[4],
									GlobalValues.CrtLnf,
									RptLns[5],
									GlobalValues.CrtLnf
								});
								ReportUtilities.Rpt_Usg_Str("tmcdln*paydte,tmcdln*jobeqp,tmcdln*cstcde,tmcdln*rtepce,tmcdln*paytyp,tmcdln*hrspcs", RptLns[6], array, ref text6, ref num4, ref GlobalValues.RptHdr);
								num26 = DataFunctions.Dbs_Nxt_Fil(dbFilter, num25, ref rowAry4);
							}
						}
						// Each payroll record ends its own page, and the running count passed to
						// Rpt_Usg_Str restarts at 0.
						ReportUtilities.Rpt_New_Pge(ref text6, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
						num4 = 0;
						// A fresh row buffer of the same size receives the next record.
						array2 = new string[array2.GetUpperBound(0) + 1];
						num11 = DataFunctions.Dbs_Nxt_Fil(GblFld, Num2, ref array2);
					}
					ReportUtilities.Rpt_End_Rpt(ref text6);
				}
			}
		}

		/// <summary>
		/// Maps each state found through this record's time card lines with a positive local tax
		/// (loctax.inctax) to that state's stetax value. Two taxes in the same state yield one
		/// entry, keeping the first. If none are found, it falls back to the record's
		/// payrec.taxste, and it returns an empty dictionary when that is blank too.
		/// </summary>
		private static Dictionary<string, string> GetStateIDs(decimal payrollRecord)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			string Out = string.Empty;
			string Out2 = string.Empty;
			string text = "tmcdln.loctax";
			string list = "Select " + text + " from tmcdln Where tmcdln.recnum = " + payrollRecord.ToString() + " And tmcdln.loctax > 0";
			int num = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref Out2, ref list, ref text, ref Out);
			string[] rowAry = new string[2];
			string text2 = string.Empty;
			if (num > 0)
			{
				int Num = 0;
				int num2 = DataFunctions.Dbs_Fst_Fil(Out, out Num, rowAry);
				while (num2 > 0)
				{
					text2 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "loctax", "inctax", rowAry[1], "recnum");
					// Local taxes with a blank state are skipped.
					if (text2.Length > 0)
					{
						string text3 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "stetax", "stetax", text2, "state_");
						if (!dictionary.ContainsKey(text2))
						{
							dictionary.Add(text2, text3);
						}
					}
					num2 = DataFunctions.Dbs_Nxt_Fil(Out, Num, ref rowAry);
				}
			}
			if (dictionary.Count == 0)
			{
				text2 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payrec", "taxste", payrollRecord.ToString(), "recnum");
				if (text2.Length > 0)
				{
					string text3 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "stetax", "stetax", text2, "state_");
					dictionary.Add(text2, text3);
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Value-type record whose two string fields, when marshaled to unmanaged memory, become
		/// fixed-size inline character buffers of 25 and 2; the other fields carry no marshaling
		/// attributes.
		/// </summary>
		public struct ClcAry
		{
			public int RecNum;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
			public string ClcNme;

			public decimal DbtAct;

			public decimal DbtShp;

			public decimal DbtOvh;

			public decimal DbtAdm;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
			public string TaxSte;

			public int TaxLoc;

			public int TaxTyp;

			public int ClcTyp;

			public int ClcMth;

			public int BsdDed;

			public int MaxTyp;

			public int UniNum;

			public int BnfTyp;

			public int SscTax;

			public int MedElnetia;

			public int FedTax;

			public int FtaTax;

			public int SteTax;

			public int SteUnp;

			public int SteDsb;

			public int WkrCmp;

			public int LibIns;

			public int LocTax;

			public int BenOvr;

			public int DspChk;

			public int EmpSub;

			public decimal ExmDol;

			public decimal AddExm;

			public int DspInc;
		}
	}
}
