/*
 * Payroll report helpers that work from rows of the payroll data store. Ben_Rte_Emp_Rte reads an
 * employee's three pay rates, then walks their empqtd rows and adds each rate into benefit totals
 * according to the payded calculation method and type. SchDed finds a code's row in a deduction
 * table. Minority_HrsTtl adds one time-card row's hours, plus a headcount taken once per employee,
 * into a 1-based Ttl array by pay category and file number; Minority_TtlPrt then turns those slots
 * into percentages, rolls them into group and grand totals, and writes one report line.
 * Check_Register_PrtPayRec prints one check's header and amounts, updating running totals, and
 * calls Check_Register_PrtPayDed to print its deductions three to a line.
 */
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
		/// <summary>
		/// Sets the three pay rates from the employ record, then adds into SBen, OBen and PBen and,
		/// through Ben_Rte_Add_Ebn, into the four other rates. None of these are cleared first, so
		/// they build on whatever values the caller passes in.
		/// </summary>
		private static void Ben_Rte_Emp_Rte(decimal EmpNum, ref decimal PRte, ref decimal ORte, ref decimal SRte, ref decimal SBen, ref decimal OBen, ref decimal PBen, ref decimal VacRte, ref decimal PenRte, ref decimal HltRte, ref decimal OthRte, int Typ, int Add_Deduct)
		{
			int Err = 0;
			int queryHandle = 0;
			int numberOfFields = 0;
			decimal clockCo = 0m;
			string fldDtd = string.Empty;
			int clockTyp = 0;
			int clockMth = 0;
			decimal multBy = 0m;
			// The three payrt fields come back tab-delimited and are taken off one at a time in
			// the order requested: payrt3 into PRte, payrt2 into ORte and payrt1 into SRte.
			string fldDta = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "payrt3,payrt2,payrt1", EmpNum.ToString(), "recnum");
			PRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fldDta, "\t"));
			ORte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fldDta, "\t"));
			SRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fldDta, "\t"));
			string fldDtdelimeters = "clcnum,dedrte";
			// Every empqtd row for the employee is read. fldResults[1] holds clcnum and
			// fldResults[2] holds dedrte; slot 0 is unused.
			string sqlSelect = "Select " + fldDtdelimeters + " from empqtd Where recnum = " + EmpNum;
			int[] fldPos = new int[11];
			string[] fldResults = new string[3];
			string[] fieldDescriptions = new string[11];
			int nxt_err = CBFunctions.Dbs_Opn_Qry(Err, ZalriRix.DB.DataFunctions.GetDataPath(), sqlSelect, fldResults, ref fldDtdelimeters, ref queryHandle, ref fldPos, ref fieldDescriptions, ref numberOfFields);
			// Loops while the fetch result is nonzero. An employee with no empqtd rows leaves
			// everything except the three pay rates unchanged.
			while (nxt_err != 0)
			{
				clockCo = MBString.Str_Num_Val(fldResults[1]);
				// The payded record for the code supplies clctyp and clcmth, which decide how the
				// rate is counted.
				fldDtd = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clctyp,clcmth", clockCo.ToString(), "recnum");
				clockTyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fldDtd, "\t"));
				clockMth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fldDtd, "\t"));
				// Only methods 8, 9 and 12 to 16 do anything; any other value skips the row. In
				// every case the benefit totals grow only for type 2, or for type 4 when
				// Add_Deduct is 1, while the Ben_Rte_Add_Ebn call depends only on the method and
				// Typ.
				switch (clockMth)
				{
					// Method 8 counts the rate once in all three totals and always passes it on at
					// factor 1, whatever Typ is.
					case 8:
						if ((clockTyp == 2 || ((Add_Deduct == 1) && (clockTyp == 4))))
						{
							SBen = SBen + (MBString.Str_Num_Val(fldResults[2]) * decimal.One);
							OBen = OBen + (MBString.Str_Num_Val(fldResults[2]) * decimal.One);
							PBen = PBen + (MBString.Str_Num_Val(fldResults[2]) * decimal.One);
						}
						multBy = decimal.One;
						Ben_Rte_Add_Ebn(clockCo, MBString.Str_Num_Val(fldResults[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, multBy);
						break;
					// Method 9 counts only in SBen, and it reaches Ben_Rte_Add_Ebn only when Typ
					// is 1.
					case 9:
						if (clockTyp == 2 || ((Add_Deduct == 1) && (clockTyp == 4)))
						{
							SBen = SBen + (MBString.Str_Num_Val(fldResults[2]) * decimal.One);
						}
						if (Typ != 1)
						{
							break;
						}
						multBy = decimal.One;
						Ben_Rte_Add_Ebn(clockCo, MBString.Str_Num_Val(fldResults[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, multBy);
						break;
					// Method 12 counts in OBen and PBen only, and it is passed on only for Typ 2
					// or 3.
					case 12:
						if (clockTyp == 2 || ((Add_Deduct == 1) && (clockTyp == 4)))
						{
							OBen = OBen + (MBString.Str_Num_Val(fldResults[2]) * decimal.One);
							PBen = PBen + (MBString.Str_Num_Val(fldResults[2]) * decimal.One);
						}
						switch (Typ)
						{
							case 2:
							case 3:
								multBy = decimal.One;
								Ben_Rte_Add_Ebn(clockCo, MBString.Str_Num_Val(fldResults[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, multBy);
								break;
						}
						break;
					// Method 13 weights OBen by 1.5 and PBen by 2 and leaves SBen alone. The
					// passed-on factor follows Typ: 1.5 for Typ 2, 2 for Typ 3, and no call for
					// any other value.
					case 13:
						if (clockTyp == 2 || ((Add_Deduct == 1) && (clockTyp == 4)))
						{
							OBen = OBen + (MBString.Str_Num_Val(fldResults[2]) * 1.5m);
							PBen = PBen + (MBString.Str_Num_Val(fldResults[2]) * 2);
						}
						switch (Typ)
						{
							case 2:
								multBy = 1.5m;
								Ben_Rte_Add_Ebn(clockCo, MBString.Str_Num_Val(fldResults[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, multBy);
								break;
							case 3:
								multBy = 2;
								Ben_Rte_Add_Ebn(clockCo, MBString.Str_Num_Val(fldResults[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, multBy);
								break;
						}
						break;
					// Method 14 weights SBen, OBen and PBen by 1, 1.5 and 1.5. Typ 1, 4, 5 or 6
					// passes the rate on at 1, and Typ 2 or 3 at 1.5.
					case 14:
						if (clockTyp == 2 || ((Add_Deduct == 1) && (clockTyp == 4)))
						{
							SBen = SBen + (MBString.Str_Num_Val(fldResults[2]) * decimal.One);
							OBen = OBen + (MBString.Str_Num_Val(fldResults[2]) * 1.5m);
							PBen = PBen + (MBString.Str_Num_Val(fldResults[2]) * 1.5m);
						}
						switch (Typ)
						{
							case 1:
							case 4:
							case 5:
							case 6:
								multBy = decimal.One;
								Ben_Rte_Add_Ebn(clockCo, MBString.Str_Num_Val(fldResults[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, multBy);
								break;
							case 2:
							case 3:
								multBy = 1.5m;
								Ben_Rte_Add_Ebn(clockCo, MBString.Str_Num_Val(fldResults[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, multBy);
								break;
						}
						break;
					// Method 15 uses 1, 1.5 and 2. For a dedrte of 4 with clctyp 2, that adds 4 to
					// SBen, 6 to OBen and 8 to PBen; with Typ 3 the rate is passed on at factor 2.
					case 15:
						if (clockTyp == 2 || ((Add_Deduct == 1) && (clockTyp == 4)))
						{
							SBen = SBen + (MBString.Str_Num_Val(fldResults[2]) * decimal.One);
							OBen = OBen + (MBString.Str_Num_Val(fldResults[2]) * 1.5m);
							PBen = PBen + (MBString.Str_Num_Val(fldResults[2]) * 2);
						}
						switch (Typ)
						{
							case 1:
							case 4:
							case 5:
							case 6:
								multBy = decimal.One;
								Ben_Rte_Add_Ebn(clockCo, MBString.Str_Num_Val(fldResults[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, multBy);
								break;
							case 2:
								multBy = 1.5m;
								Ben_Rte_Add_Ebn(clockCo, MBString.Str_Num_Val(fldResults[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, multBy);
								break;
							case 3:
								multBy = 2;
								Ben_Rte_Add_Ebn(clockCo, MBString.Str_Num_Val(fldResults[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, multBy);
								break;
						}
						break;
					// Method 16 uses 1, 2 and 2. Typ 2 or 3 passes the rate on at 2, and Typ 1, 4,
					// 5 or 6 at 1.
					case 16:
						if ((clockTyp == 2 || ((Add_Deduct == 1) && (clockTyp == 4))))
						{
							SBen = SBen + (MBString.Str_Num_Val(fldResults[2]) * decimal.One);
							OBen = OBen + (MBString.Str_Num_Val(fldResults[2]) * 2);
							PBen = PBen + (MBString.Str_Num_Val(fldResults[2]) * 2);
						}
						switch (Typ)
						{
							case 1:
							case 4:
							case 5:
							case 6:
								multBy = decimal.One;
								Ben_Rte_Add_Ebn(clockCo, MBString.Str_Num_Val(fldResults[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, multBy);
								break;
							case 2:
							case 3:
								multBy = 2;
								Ben_Rte_Add_Ebn(clockCo, MBString.Str_Num_Val(fldResults[2]), ref VacRte, ref PenRte, ref HltRte, ref OthRte, multBy);
								break;
						}
						break;
				}
				// Fetches the next row into the same fldResults array; a zero result ends the
				// loop.
				nxt_err = CBFunctions.Dbs_Nxt_Qry(Err, fldResults, fldDtdelimeters, queryHandle, fldPos, fieldDescriptions);
			}
			// Closes the query once the rows are exhausted.
			nxt_err = CBFunctions.Dbs_Cls_Qry(ref queryHandle, fieldDescriptions);
		}

		/// <summary>
		/// Adds the hours in FldDta[4] into Ttl by file number (FldDta[11]) and pay category
		/// (FldDta[9]). It counts the employee in FldDta[7] once per group, using EmpNum as a
		/// tab-separated list of employees already seen.
		/// </summary>
		private static void Minority_HrsTtl(string[] FldDta, decimal[] Ttl, ref string EmpNum)
		{
			// Fnd becomes true only on the first row seen for this employee, and it gates the
			// headcount slots.
			bool Fnd = false;
			//controls if employee is counted only once within the group
			if ((("\t" + EmpNum).IndexOf("\t" + FldDta[7] + "\t") + 1) == 0)
			{
				// Wrapping both sides in tabs keeps a number from matching inside a longer one.
				// With EmpNum "112\t", employee 12 searches "\t112\t" for "\t12\t", is still new,
				// and EmpNum becomes "112\t12\t".
				EmpNum = EmpNum + FldDta[7] + "\t";
				Fnd = true;
			}
			// A file number of 1 picks the first slot of each pair, and every other value picks
			// the second.
			int FilNo = (int)MBString.Str_Num_Val(FldDta[11]);
			int PayCat = (int)MBString.Str_Num_Val(FldDta[9]);
			// Ttl[29] and Ttl[30] take the hours of every row whatever its category, so they can
			// exceed the sum of the category slots.
			switch (FilNo)
			{
				case 1:
					Ttl[29] = Ttl[29] + MBString.Str_Num_Val(FldDta[4]);
					break;
				default:
					Ttl[30] = Ttl[30] + MBString.Str_Num_Val(FldDta[4]);
					break;
			}
			// Pay category k (1 to 7) adds hours to Ttl[2k-1] for file 1 or Ttl[2k] otherwise, and
			// the headcount goes to that slot plus 14. For example, category 3 with file 2 uses
			// Ttl[6] and Ttl[20]. Other categories add no category hours or headcount, yet the
			// employee has already been marked as seen.
			switch (PayCat)
			{
				case 1: //Executive Administrative Managerial
					switch (FilNo)
					{
						case 1:
							Ttl[1] = Ttl[1] + MBString.Str_Num_Val(FldDta[4]);
							if (Fnd == true)
							{
								Ttl[15] = Ttl[15] + 1;
							}
							break;
						default:
							Ttl[2] = Ttl[2] + MBString.Str_Num_Val(FldDta[4]);
							if (Fnd == true)
							{
								Ttl[16] = Ttl[16] + 1;
							}
							break;
					}
					break;
				case 2: //Professionals
					switch (FilNo)
					{
						case 1:
							Ttl[3] = Ttl[3] + MBString.Str_Num_Val(FldDta[4]);
							if (Fnd == true)
							{
								Ttl[17] = Ttl[17] + 1;
							}
							break;
						default:
							Ttl[4] = Ttl[4] + MBString.Str_Num_Val(FldDta[4]);
							if (Fnd == true)
							{
								Ttl[18] = Ttl[18] + 1;
							}
							break;
					}
					break;
				case 3: //Technicians
					switch (FilNo)
					{
						case 1:
							Ttl[5] = Ttl[5] + MBString.Str_Num_Val(FldDta[4]);
							if (Fnd == true)
							{
								Ttl[19] = Ttl[19] + 1;
							}
							break;
						default:
							Ttl[6] = Ttl[6] + MBString.Str_Num_Val(FldDta[4]);
							if (Fnd == true)
							{
								Ttl[20] = Ttl[20] + 1;
							}
							break;
					}
					break;
				case 4: //Sales
					switch (FilNo)
					{
						case 1:
							Ttl[7] = Ttl[7] + MBString.Str_Num_Val(FldDta[4]);
							if (Fnd == true)
							{
								Ttl[21] = Ttl[21] + 1;
							}
							break;
						default:
							Ttl[8] = Ttl[8] + MBString.Str_Num_Val(FldDta[4]);
							if (Fnd == true)
							{
								Ttl[22] = Ttl[22] + 1;
							}
							break;
					}
					break;
				case 5: //Office and Clerical
					switch (FilNo)
					{
						case 1:
							Ttl[9] = Ttl[9] + MBString.Str_Num_Val(FldDta[4]);
							if (Fnd == true)
							{
								Ttl[23] = Ttl[23] + 1;
							}
							break;
						default:
							Ttl[10] = Ttl[10] + MBString.Str_Num_Val(FldDta[4]);
							if (Fnd == true)
							{
								Ttl[24] = Ttl[24] + 1;
							}
							break;
					}
					break;
				case 6: //Skilled Craft Workers
					switch (FilNo)
					{
						case 1:
							Ttl[11] = Ttl[11] + MBString.Str_Num_Val(FldDta[4]);
							if (Fnd == true)
							{
								Ttl[25] = Ttl[25] + 1;
							}
							break;
						default:
							Ttl[12] = Ttl[12] + MBString.Str_Num_Val(FldDta[4]);
							if (Fnd == true)
							{
								Ttl[26] = Ttl[26] + 1;
							}
							break;
					}
					break;
				case 7: //Service Maintenance
					switch (FilNo)
					{
						case 1:
							Ttl[13] = Ttl[13] + MBString.Str_Num_Val(FldDta[4]);
							if (Fnd == true)
							{
								Ttl[27] = Ttl[27] + 1;
							}
							break;
						default:
							Ttl[14] = Ttl[14] + MBString.Str_Num_Val(FldDta[4]);
							if (Fnd == true)
							{
								Ttl[28] = Ttl[28] + 1;
							}
							break;
					}
					break;
			}
		}
		/// <summary>
		/// Closes out one group's Ttl. It fills percentage slots 31 and 32, adds slots 1 to 32 into
		/// Gtl and Ptl, formats the hours into St for the printed line, and appends a tab-separated
		/// headcount row to employeeNumberLine.
		/// </summary>
		private static void Minority_TtlPrt(decimal[] Ttl, string[] St, decimal[] Gtl, decimal[,] Ptl, string WrkAbr, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt, ref string employeeNumberLine)
		{
			decimal cTotal = 0;
			//Minority and Other Percentages
			if (Math.Abs(Ttl[29] + Ttl[30]) > 0)
			{
				// Ttl[31] is the hours in categories 2 to 6 as a percent of all hours, and Ttl[32]
				// is the share of hours whose file number is not 1. With 30 file-1 hours, 10 other
				// hours and 20 in categories 2 to 6, they come to 50 and 25. When the total is
				// zero, both slots keep their incoming values.
				Ttl[31] = (100 * (Ttl[3] + Ttl[4] + Ttl[5] + Ttl[6] + Ttl[7] + Ttl[8] + Ttl[9] + Ttl[10] + Ttl[11] + Ttl[12])) / (Ttl[29] + Ttl[30]);
				Ttl[32] = (100 * Ttl[30]) / (Ttl[29] + Ttl[30]);
			}
			// Ptl row 4 collects every group, and one of rows 1 to 3 also gets it depending on
			// WrkAbr, ignoring case. APP is tested before TRN, so a name holding both lands in row
			// 2, and one holding neither lands in row 1. Ptl needs at least five rows, and Ttl,
			// Gtl and Ptl need 33 columns.
			for (int i = 1; i <= 32; i++)
			{
				Gtl[i] = Gtl[i] + Ttl[i];
				Ptl[4, i] = Ptl[4, i] + Ttl[i];
				//totals all paygroups
				if (WrkAbr.ToUpper().IndexOf("APP") >= 0)
				{
					Ptl[2, i] = Ptl[2, i] + Ttl[i];
				}
				else if (WrkAbr.ToUpper().IndexOf("TRN") >= 0)
				{
					Ptl[3, i] = Ptl[3, i] + Ttl[i];
				}
				else
				{
					Ptl[1, i] = Ptl[1, i] + Ttl[i];
				}
			}
			// Columns run category 3 for both file numbers first, then categories 1, 2, 6, 4, 5
			// and 7 for file 1, then the same again for other files; the trailing comments give
			// each category. St[1] is not set here and is printed as it stands.
			St[2] = MBString.Str_Fmt_Num(Ttl[5]);
			St[3] = MBString.Str_Fmt_Num(Ttl[6]);
			St[4] = MBString.Str_Fmt_Num(Ttl[1]); //'1
			St[5] = MBString.Str_Fmt_Num(Ttl[3]); //'2
			St[6] = MBString.Str_Fmt_Num(Ttl[11]);  //'6
			St[7] = MBString.Str_Fmt_Num(Ttl[7]); //'4
			St[8] = MBString.Str_Fmt_Num(Ttl[9]); //'5
			St[9] = MBString.Str_Fmt_Num(Ttl[13]);  //'7
			St[10] = MBString.Str_Fmt_Num(Ttl[2]); //'1
			St[11] = MBString.Str_Fmt_Num(Ttl[4]);  //'2
			St[12] = MBString.Str_Fmt_Num(Ttl[12]);  //'6
			St[13] = MBString.Str_Fmt_Num(Ttl[8]); //'4
			St[14] = MBString.Str_Fmt_Num(Ttl[10]); //'5
			St[15] = MBString.Str_Fmt_Num(Ttl[14]);  //'7
			//totals
			St[16] = MBString.Str_Fmt_Num((Ttl[29] + Ttl[30])); //ttl
			// St[16] gets total hours, and St[17] and St[18] get the two percentages, which show
			// whatever slots 31 and 32 held when there were no hours.
			St[17] = MBString.Str_Fmt_Num(Ttl[31]); //minotal
			St[18] = MBString.Str_Fmt_Num(Ttl[32]); //female
			//format: empnum, emp1, emp2, emp3, emp4, emp5, emp6, emp7, ..., emptotal, emp%min, emp%Fem

			//set Group total: field 1
			employeeNumberLine = employeeNumberLine + St[1] + "\t"; //group name
			//set line of values - 14 Columns
			employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(Ttl[19]) + "\t";
			// Like Ttl[19] before it, each headcount sits 14 slots above its hours slot, so the
			// headcount row follows the same column order as St.
			employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(Ttl[20]) + "\t";
			employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(Ttl[15]) + "\t";
			employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(Ttl[17]) + "\t";
			employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(Ttl[25]) + "\t";
			employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(Ttl[21]) + "\t";
			employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(Ttl[23]) + "\t";
			employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(Ttl[27]) + "\t";
			employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(Ttl[16]) + "\t";
			employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(Ttl[18]) + "\t";
			employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(Ttl[26]) + "\t";
			employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(Ttl[22]) + "\t";
			employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(Ttl[24]) + "\t";
			employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(Ttl[28]) + "\t";
			//Total and % Calcs
			cTotal = Ttl[19] + Ttl[20] + Ttl[15] + Ttl[17] + Ttl[25] + Ttl[21] + Ttl[23] + Ttl[27] + Ttl[16] + Ttl[18] + Ttl[26] + Ttl[22] + Ttl[24] + Ttl[28];
			// cTotal sums the fourteen headcounts, so twelve distinct employees show as 12 however
			// many rows they had.
			employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(cTotal) + "\t";
			if (cTotal > 0)
			{
				// The first percent covers categories 2 to 6 in both files, matching Ttl[31]; the
				// second covers all headcounts whose file is not 1, matching Ttl[32]. With 8 of 20
				// and 5 of 20, they print 40 and 25.
				employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(100 * (Ttl[19] + Ttl[17] + Ttl[25] + Ttl[21] + Ttl[23] + Ttl[20] + Ttl[18] + Ttl[26] + Ttl[22] + Ttl[24]) / cTotal) + "\t";
				employeeNumberLine = employeeNumberLine + MBString.Str_Fmt_Num(100 * (Ttl[20] + Ttl[16] + Ttl[18] + Ttl[26] + Ttl[22] + Ttl[24] + Ttl[28]) / cTotal) + GlobalValues.CrtLnf;
			}
			else
			{
				// With no employees, one tab plus the line end leaves both percent fields empty,
				// so every row keeps the same number of fields.
				employeeNumberLine = employeeNumberLine + "\t";
				employeeNumberLine = employeeNumberLine + GlobalValues.CrtLnf;
			}
			ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
			// The eighteen names in this field list match St[1] to St[18] in count.
			ReportUtilities.Rpt_Usg_Str("tmcdln*paygrp,*mhsp,*fhsp,*mwht,*mblk,*mnho,*masn,*mnam,*m2rc,*fwht,*fblk,*fnho,*fasn,*fnam,*f2rc,*ttls,*minp,*femp", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
		}
		/// <summary>
		/// Sets fnd to the first row, from 1 upward, whose column 0 equals Clc, or to 0 when none
		/// does. Row 0 is never searched, so a table whose only row is row 0 always gives 0.
		/// </summary>
		private static void SchDed(ref int fnd, decimal[,] DedAmt, decimal Clc)
		{
			fnd = 0;
			for (int i = 1; i <= DedAmt.GetUpperBound(0); i++)
			{
				if (Clc == DedAmt[i, 0])
				{
					fnd = i;
					break;
				}
			}
		}
		/// <summary>
		/// Prints the deductions of one check record, pairing each payded name with its amount
		/// three pairs per line, and then prints RptLns[5] in every case.
		/// </summary>
		private static void Check_Register_PrtPayDed(string strRec, string[] RptLns, string[] St, ref string DtlTxt, ref int TxtHgt, ref string RptHdr)
		{
			decimal clockCo = 0m;
			int clockOn = 0;
			int numberOfFields = 0;
			int queryHandle = 0;
			int qOpenFlg = 0;
			string fldDtdelimeters = "tmcddd.clcnum,tmcddd.amount";
			// strRec passes through Str_Num_Val, so only its numeric value reaches the SQL text.
			string sqlSelect = "Select " + fldDtdelimeters + " from tmcddd Where recnum = " + MBString.Str_Num_Val(strRec).ToString();
			int[] fldPos = new int[11];
			string[] fldResults = new string[3];
			string[] fieldDescriptions = new string[11];
			int nxt_err = CBFunctions.Dbs_Opn_Qry(queryHandle, ZalriRix.DB.DataFunctions.GetDataPath(), sqlSelect, fldResults, ref fldDtdelimeters, ref numberOfFields, ref fldPos, ref fieldDescriptions, ref qOpenFlg);
			while (nxt_err != 0)
			{
				clockCo = MBString.Str_Num_Val(fldResults[1]);
				// clockOn is the last St slot filled: names go to odd slots and amounts to even
				// ones, from 1 to 6.
				clockOn = clockOn + 1;
				St[clockOn] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clcnme", clockCo.ToString(), "recnum");
				clockOn = clockOn + 1;
				St[clockOn] = fldResults[2];
				// After the third pair the line prints and clockOn restarts at 0, so St[1] to
				// St[6] are reused for the next line.
				if (clockOn == 6)
				{
					ReportUtilities.Rpt_Usg_Str("payrec*dednm1,payrec*dedam1,payrec*dednm2,payrec*dedam2,payrec*dednm3,payrec*dedam3", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
					clockOn = 0;
				}
				nxt_err = CBFunctions.Dbs_Nxt_Qry(queryHandle, fldResults, fldDtdelimeters, numberOfFields, fldPos, fieldDescriptions);
			}
			nxt_err = CBFunctions.Dbs_Cls_Qry(ref numberOfFields, fieldDescriptions);
			// Leftover pairs are printed with the unused slots blanked; with four deductions, the
			// second line holds one pair and four empty fields. With no deductions, no deduction
			// line is printed.
			if (clockOn > 0)
			{
				for (int i = clockOn + 1; i <= 6; i++)
				{
					St[i] = "";
				}
				ReportUtilities.Rpt_Usg_Str("payrec*dednm1,payrec*dedam1,payrec*dednm2,payrec*dedam2,payrec*dednm3,payrec*dedam3", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
				clockOn = 0;
			}
			// RptLns[5] prints with an empty field list after the deductions, even when there were
			// none.
			ReportUtilities.Rpt_Usg_Str("", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
		}
		private static void Check_Register_PrtPayRec(string[] St, string[] FldDta, int RptCk1, ref int DirDep, ref decimal Emp, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, decimal[] Ttl, decimal[] Gtl, ref string detailRows, ref int rowNumber, ref ZalriRix.DrillDown.Controller mController, ref string netPayFormula)
		{
			St[1] = FldDta[1]; //payrec.chknum
			St[2] = FldDta[16]; //Batch#
			// The direct-deposit mark shows only when FldDta[15] is 1 and RptCk1 is 0. DirDep is
			// set to -1 but never cleared here, so once set it stays -1 across calls that share
			// the variable.
			if (MBString.Str_Num_Val(FldDta[15]) == 1 && (RptCk1 == 0))
			{
				St[3] = "*"; //Direct Deposit
				DirDep = -1;
			}
			else
			{
				St[3] = "";
			}
			St[4] = FldDta[2]; //payrec.chkdte
			St[5] = FldDta[3]; //payrec.week
			// FldDta[14] is inserted between FldDta[12] and FldDta[13] only when it is not empty,
			// which avoids a doubled space.
			if (FldDta[14] == "")
			{
				St[6] = FldDta[11].Trim() + " - " + FldDta[12].Trim() + " " + FldDta[13].Trim(); //Name
			}
			else
			{
				St[6] = FldDta[11].Trim() + " - " + FldDta[12].Trim() + " " + FldDta[14].Trim() + " " + FldDta[13].Trim(); //Name
			}
			// Emp takes the numeric value of FldDta[11], the same field that starts the printed
			// name.
			Emp = MBString.Str_Num_Val(FldDta[11]);
			int chkVoid = (int)MBString.Str_Num_Val(FldDta[9]);
			// Values 1 to 3 of FldDta[9] print a full check. Any other value prints only the
			// header line marked (Void), with no amounts, totals or deductions.
			switch (chkVoid)
			{
				case 1: //Regular Pay
				case 2:  //Manual Pay
				case 3: //Direct Deposit
					St[7] = "";
					// The header line must print before St[1] to St[4] are reused below for the
					// amounts.
					ReportUtilities.Rpt_Usg_Str("payrec.recnum,*batch,*dd,payrec.chknum,payrec.chkdte,employ*empnme,tmcdln*void", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
					// The rows just added to DtlTxt are taken from rowNumber and handed, with
					// mController, to CodedReportMiracleWorker, which also updates rowNumber.
					detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
					ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mController, ref rowNumber, "", "", "", "", false);
					// When FldDta[10] is 5, only the amount in FldDta[7] prints, on RptLns[3], and
					// nothing is added to Ttl or Gtl. Every other value prints all four amounts
					// and adds them to both.
					chkVoid = (int)MBString.Str_Num_Val(FldDta[10]);
					switch (chkVoid)
					{
						case 5:
							St[1] = FldDta[7]; //advance amount
							ReportUtilities.Rpt_Usg_Str("payrec*advnce", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
							break;
						default:
							St[1] = FldDta[4];
							St[2] = FldDta[5];
							St[3] = FldDta[6];
							St[4] = FldDta[7];
							Ttl[1] = Ttl[1] + MBString.Str_Num_Val(FldDta[4]); //Gross Pay
							Ttl[2] = Ttl[2] + MBString.Str_Num_Val(FldDta[5]); //Addl Pay
							Ttl[3] = Ttl[3] + MBString.Str_Num_Val(FldDta[6]); //Ded Pay
							Ttl[4] = Ttl[4] + MBString.Str_Num_Val(FldDta[7]); //NET
							Gtl[1] = Gtl[1] + MBString.Str_Num_Val(FldDta[4]);
							Gtl[2] = Gtl[2] + MBString.Str_Num_Val(FldDta[5]);
							Gtl[3] = Gtl[3] + MBString.Str_Num_Val(FldDta[6]);
							Gtl[4] = Gtl[4] + MBString.Str_Num_Val(FldDta[7]);
							ReportUtilities.Rpt_Usg_Str("payrec.grspay,payrec.addttl,payrec.dedttl,payrec.netpay", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "payrec.netpay");
							// Each printed net pay appends "+", the CHR167 marker, the last report
							// GUID and the marker again, so netPayFormula grows into a sum over
							// the net-pay cells. Advance-only and void checks add no term.
							netPayFormula += "+" + GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
							break;
					}
					// Deductions are looked up by FldDta[1], the value also shown in St[1], and
					// they print for advance-only checks as well as regular ones.
					Check_Register_PrtPayDed(FldDta[1], RptLns, St, ref DtlTxt, ref TxtHgt, ref RptHdr);
					break;
				default: //Void Checks
					St[7] = "(Void)";
					ReportUtilities.Rpt_Usg_Str("payrec.recnum,*batch,*dd,payrec.chknum,payrec.chkdte,employ*empnme,tmcdln*void", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
					detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
					ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mController, ref rowNumber, "", "", "", "", false);
					break;
			}
		}
	}
}
