/*
 * Payroll helpers and event handlers for a form that works out limited wage and deduction amounts
 * for a pay run. Red_Emp_Ded reads an employee's quarter-to-date rows into a list and adjusts six
 * taxable wage bases from gross pay. GetYtdCppPlusQpp later sums quarters from that list, so it
 * relies on Red_Emp_Ded having filled it. Wge_Max and Vfy_Max cap wages and deductions against
 * maximums; Wge_Max carries AccGrsWage and MonGrs across calls for one employee's lines. Ttl_Pst
 * collects posting amounts per account and department, and Sav_Pst then replaces the stored
 * posting rows with them.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using NorveTor.SQL;
using System.Windows.Forms;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.PayrollTax;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;

#endregion

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	partial class Frm5_2_3
		: VbxForm
	{
		/// <summary>
		/// Returns the year's total of two calculations: the four quarters of the first row whose
		/// TaxTyp equals the "hours" code, plus the same for the "gross" code. The two codes are
		/// picked by payer and by isSecondCppQpp. If no ClcPrp entry has a code, calcNumber stays 0
		/// and only a list row with CalculationNumber 0 can match. SingleOrDefault throws if two
		/// rows share a calculation number.
		/// </summary>
		private decimal GetYtdCppPlusQpp(ClcAry[] ClcPrp, List<EmployeeQuarterToDate> QtdDta, PaidBy payer, bool isSecondCppQpp = false)
		{
			int hours = 0;
			int gross = 0;
			int calcNumber = 0;
			decimal ytdCppPlusQpp = 0m;

			// Employee codes are 1 and 8, or 20 and 22 for the second amount; the other payer uses
			// 3 and 9, or 21 and 23.
			if (payer == PaidBy.Employee)
			{
				if (isSecondCppQpp == false)
				{
					hours = 1;
					gross = 8;
				}
				else
				{
					hours = 20;
					gross = 22;
				}
			}
			else
			{
				if (isSecondCppQpp == false)
				{
					hours = 3;
					gross = 9;
				}
				else
				{
					hours = 21;
					gross = 23;
				}
			}

			calcNumber = 0;
			// ClcPrp is scanned from index 1, so slot 0 is never read, and the first match wins.
			for (int i = 1; i <= ClcPrp.GetUpperBound(0); i++)
			{
				if (ClcPrp[i].TaxTyp == hours)
				{
					calcNumber = ClcPrp[i].RecNum;
					break;
				}
			}

			EmployeeQuarterToDate qtd = null;
			if (QtdDta.Count > 0)
			{
				qtd = QtdDta.SingleOrDefault(qtd2 => qtd2.CalculationNumber == calcNumber);
			}

			if (qtd != null)
			{
				ytdCppPlusQpp += qtd.Quarter1;
				ytdCppPlusQpp += qtd.Quarter2;
				ytdCppPlusQpp += qtd.Quarter3;
				ytdCppPlusQpp += qtd.Quarter4;
			}

			// Both values are reset before the second lookup, so a missing gross entry cannot
			// reuse the first lookup's match.
			calcNumber = 0;
			for (int i = 1; i <= ClcPrp.GetUpperBound(0); i++)
			{
				if (ClcPrp[i].TaxTyp == gross)
				{
					calcNumber = ClcPrp[i].RecNum;
					break;
				}
			}

			qtd = null;
			if (QtdDta.Count > 0)
			{
				qtd = QtdDta.SingleOrDefault(qtd2 => qtd2.CalculationNumber == calcNumber);
			}

			if (qtd != null)
			{
				ytdCppPlusQpp += qtd.Quarter1;
				ytdCppPlusQpp += qtd.Quarter2;
				ytdCppPlusQpp += qtd.Quarter3;
				ytdCppPlusQpp += qtd.Quarter4;
			}

			return ytdCppPlusQpp;
		}
		/// <summary>
		/// Starts all six wage bases at GrsWge, then adjusts them with each quarter-to-date row
		/// whose calculation appears in ClcPrp. Each row is also appended to QtdDta, which is not
		/// cleared first.
		/// </summary>
		private void Red_Emp_Ded(Transaction transaction, ClcAry[] ClcPrp, ref List<EmployeeQuarterToDate> QtdDta, decimal Emp, decimal GrsWge, ref decimal FutWge, ref decimal UnmWge, ref decimal SdiWge, ref decimal CmpWge, ref decimal LibWge, ref decimal LclWge)
		{
			decimal subTtl = 0m;
			int CltRec = 0;
			int ClcNum = 0;
			int Empqt_Num = 0;
			string Fl_List = "recnum,clcnum,active,dedrte,dedmax,mrtsts,allows,addall,tblnum,addste,offset,td1cde,othcrd,dsbldp,fstqtr,scdqtr,thdqtr,fthqtr,annall";
			string SQLString = string.Empty;
			FutWge = GrsWge;
			UnmWge = GrsWge;
			SdiWge = GrsWge;
			CmpWge = GrsWge;
			LibWge = GrsWge;
			LclWge = GrsWge;

			// Field positions in splitedData follow Fl_List starting at index 1: recnum is 1,
			// clcnum is 2, and so on up to annall at 19.
			SQLString = "Select " + Fl_List + " From empqtd Where recnum = " + Emp.ToString();
			string[] splitedData = new string[20];
			RowData Lead = MiddleMan.ReadData(transaction, SQLString);

			List<string> dataFields = Lead.GetFieldData();

			foreach (string line in dataFields)
			{
				splitedData = MBString.ConvertToStringArray(line);

				Empqt_Num++;
				EmployeeQuarterToDate newData = new EmployeeQuarterToDate();
				newData.EmployeeNumber = MBString.Str_Num_Val(splitedData[1]);
				newData.CalculationNumber = (int)MBString.Str_Num_Val(splitedData[2]);
				newData.Active = splitedData[3];
				newData.DeductionRate = MBString.Str_Num_Val(splitedData[4]);
				newData.DeductionMax = MBString.Str_Num_Val(splitedData[5]);
				newData.MaritalStatus = (int)MBString.Str_Num_Val(splitedData[6]);
				newData.Allowances = (int)MBString.Str_Num_Val(splitedData[7]);
				newData.AdditioanlAllowances = (int)MBString.Str_Num_Val(splitedData[8]);
				newData.TableNumber = (int)MBString.Str_Num_Val(splitedData[9]);
				newData.AdditionalWithholding = MBString.Str_Num_Val(splitedData[10]);
				newData.Offset = MBString.Str_Num_Val(splitedData[11]);
				newData.TD1Code = (int)MBString.Str_Num_Val(splitedData[12]);
				newData.OtherTaxCredits = MBString.Str_Num_Val(splitedData[13]);
				newData.DisabledDependents = (int)MBString.Str_Num_Val(splitedData[14]);
				newData.Quarter1 = MBString.Str_Num_Val(splitedData[15]);
				newData.Quarter2 = MBString.Str_Num_Val(splitedData[16]);
				newData.Quarter3 = MBString.Str_Num_Val(splitedData[17]);
				newData.Quarter4 = MBString.Str_Num_Val(splitedData[18]);
				newData.AnnualAllowance = MBString.Str_Num_Val(splitedData[19]);
				QtdDta.Add(newData);

				ClcNum = (int)MBString.Str_Num_Val(splitedData[2]);

				// Sch_RecNum returns 0 when the calculation number is not in ClcPrp, and such rows
				// only go into QtdDta.
				CltRec = Sch_RecNum(ClcPrp, ClcNum);
				if (CltRec > 0)
				{
					// The year's amount for this calculation is the sum of its four quarter
					// fields, 15 through 18.
					subTtl = MBString.Str_Num_Val(splitedData[15]) + MBString.Str_Num_Val(splitedData[16]) + MBString.Str_Num_Val(splitedData[17]) + MBString.Str_Num_Val(splitedData[18]);
					switch (ClcPrp[CltRec].ClcTyp)
					{
						// Type 1 removes the amount from each base whose flag is 0. Example:
						// GrsWge 1000 with quarters 50, 50, 0 and 0 gives subTtl 100, so FutWge
						// becomes 900 when FtaTax is 0.
						case 1:
							{
								if (ClcPrp[CltRec].FtaTax == 0)
								{
									FutWge -= subTtl;
								}
								if (ClcPrp[CltRec].SteUnp == 0)
								{
									UnmWge -= subTtl;
								}
								if (ClcPrp[CltRec].SteDsb == 0)
								{
									SdiWge -= subTtl;
								}
								if (ClcPrp[CltRec].WkrCmp == 0)
								{
									CmpWge -= subTtl;
								}
								if (ClcPrp[CltRec].LibIns == 0)
								{
									LibWge -= subTtl;
								}
								if (ClcPrp[CltRec].LocTax == 0)
								{
									LclWge -= subTtl;
								}
								break;
							}
						// Types 2 to 4 work the other way round: the amount is added only to bases
						// whose flag is 1.
						case 2:
						case 3:
						case 4:
							{
								if (ClcPrp[CltRec].FtaTax == 1)
								{
									FutWge += subTtl;
								}
								if (ClcPrp[CltRec].SteUnp == 1)
								{
									UnmWge += subTtl;
								}
								if (ClcPrp[CltRec].SteDsb == 1)
								{
									SdiWge += subTtl;
								}
								if (ClcPrp[CltRec].WkrCmp == 1)
								{
									CmpWge += subTtl;
								}
								if (ClcPrp[CltRec].LibIns == 1)
								{
									LibWge += subTtl;
								}
								if (ClcPrp[CltRec].LocTax == 1)
								{
									LclWge += subTtl;
								}
								break;
							}
					}
				}
			}
		}

		/// <summary>
		/// Deletes every existing pstpyr row for RcdNbr first, so each save replaces the postings
		/// instead of adding to them. It then writes one child row for each entry from 1 to NumPst,
		/// all with the same pstnum, LinPst.
		/// </summary>
		private void Sav_Pst(Transaction transaction, string payRecordIdNumber, int NumPst, string[] PstAct, decimal[] PstAmt, decimal RcdNbr, int LinPst)
		{
			Dictionary<string, string> whereClause = new Dictionary<string, string>();
			whereClause.Add("recnum", RcdNbr.ToString());
			MiddleMan.DeleteRecord(transaction, "pstpyr", whereClause);

			decimal Dept = 0;
			decimal DbtAct = 0;
			string[] fieldValArray = new string[6];

			for (int itr = 1; itr <= NumPst; itr++)
			{
				// Each PstAct entry has the form "account-department", as built by Ttl_Pst. For
				// example, "4100-12" gives DbtAct 4100 and Dept 12.
				DbtAct = MBString.Str_Num_Val(PstAct[itr].Substring(0, Math.Min(PstAct[itr].Length, PstAct[itr].IndexOf('-'))));
				Dept = MBString.Str_Num_Val(PstAct[itr].Substring(PstAct[itr].IndexOf('-') + 1));

				List<RecordDataInfo> pstPayrinfo = new List<RecordDataInfo>();
				pstPayrinfo.Add(new RecordDataInfo("_idref", payRecordIdNumber));
				pstPayrinfo.Add(new RecordDataInfo("recnum", RcdNbr.ToString()));
				pstPayrinfo.Add(new RecordDataInfo("pstnum", LinPst.ToString()));
				pstPayrinfo.Add(new RecordDataInfo("dptmnt", Dept.ToString()));
				pstPayrinfo.Add(new RecordDataInfo("dbtact", DbtAct.ToString()));
				// Amounts are rounded to two decimal places only when written; the amounts
				// collected in PstAmt are not rounded.
				pstPayrinfo.Add(new RecordDataInfo("amount", MBNumber.Rnd_Num(PstAmt[itr], 2).ToString()));
				MiddleMan.AddNewChildRecord(transaction, "pstpyr", pstPayrinfo);
			}
		}

		/// <summary>
		/// Returns the index of the first ClcAry entry whose RecNum equals SchNum, searching from
		/// index 1. It returns 0 when there is no match, which callers treat as "not found".
		/// </summary>
		private int Sch_RecNum(ClcAry[] SchAry, int SchNum)
		{
			int Sch_RecNum_Re = 0;
			for (int itr = 1; itr <= SchAry.GetUpperBound(0); itr++)
			{
				if (SchNum == SchAry[itr].RecNum)
				{
					Sch_RecNum_Re = itr;
					break;
				}
			}
			return Sch_RecNum_Re;
		}

		/// <summary>
		/// Loads every time card line for RcdNbr into LinDta as a 1-based array, leaving slot 0
		/// unused. TtlLin is set to the last filled index, which equals the line count, or 0 when
		/// there are no rows.
		/// </summary>
		private void Red_Tim_Lin(Transaction transaction, decimal RcdNbr, ref TcdLin[] LinDta, ref int TtlLin)
		{
			int Lst = 0;
			string Fl_List = "tmcdln.recnum,tmcdln.linnum,tmcdln.dtewrk,tmcdln.dscrpt,tmcdln.wrkord,tmcdln.jobnum,tmcdln.eqpnum,tmcdln.loctax";
			Fl_List += ",tmcdln.crtfid,tmcdln.phsnum,tmcdln.cstcde,tmcdln.paytyp,tmcdln.paygrp,tmcdln.payrte,tmcdln.hrswrk,tmcdln.pcerte,tmcdln.pieces";
			Fl_List += ",tmcdln.cmpcde,tmcdln.dptmnt,tmcdln.jobcst,tmcdln.cmpsub,tmcdln.bensub,tmcdln.ntetxt,paytyp.systyp";
			string SQLString = string.Empty;

			// Resetting to a single slot drops any earlier lines, so the array only holds this
			// card's rows.
			LinDta = new TcdLin[1];
			TtlLin = 0;

			SQLString = "Select " + Fl_List + " From tmcdln,paytyp,tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where tmcdln.recnum = " + RcdNbr.ToString();
			string[] splitedData = new string[25];
			bool isGetAllRecord = true;
			string customFilter = string.Empty;

			RowData Lead = MiddleMan.ReadData(transaction, SQLString, false, out customFilter, string.Empty, isGetAllRecord, false);

			List<string> dataFields = Lead.GetFieldData();

			foreach (string line in dataFields)
			{
				splitedData = MBString.ConvertToStringArray(line);

				// The array grows by one slot per row, and the new row goes into that last slot.
				Lst = LinDta.GetUpperBound(0) + 1;
				Array.Resize(ref LinDta, Lst + 1);

				LinDta[Lst].RecNum = (int)MBString.Str_Num_Val(splitedData[1]);
				LinDta[Lst].LinNum = (int)MBString.Str_Num_Val(splitedData[2]);
				LinDta[Lst].DteWrk = splitedData[3];
				LinDta[Lst].Dscrpt = splitedData[4];
				LinDta[Lst].WrkOrd = splitedData[5];
				LinDta[Lst].JobNum = MBString.Str_Num_Val(splitedData[6]);
				LinDta[Lst].EqpNum = MBString.Str_Num_Val(splitedData[7]);
				LinDta[Lst].LocTax = (int)MBString.Str_Num_Val(splitedData[8]);
				LinDta[Lst].CrtFid = splitedData[9];
				LinDta[Lst].PhsNum = MBString.Str_Num_Val(splitedData[10]);
				LinDta[Lst].CstCde = MBString.Str_Num_Val(splitedData[11]);
				LinDta[Lst].PayTyp = (int)MBString.Str_Num_Val(splitedData[12]);
				// Field 24 is paytyp.systyp, the last column in Fl_List, taken from the joined pay
				// type row.
				LinDta[Lst].SystemPayType = (int)MBString.Str_Num_Val(splitedData[24]);
				LinDta[Lst].PayGrp = MBString.Str_Num_Val(splitedData[13]);
				LinDta[Lst].PayRte = MBString.Str_Num_Val(splitedData[14]);
				LinDta[Lst].HrsWrk = MBString.Str_Num_Val(splitedData[15]);
				LinDta[Lst].PceRte = MBString.Str_Num_Val(splitedData[16]);
				LinDta[Lst].Pieces = MBString.Str_Num_Val(splitedData[17]);
				LinDta[Lst].CmpCde = MBString.Str_Num_Val(splitedData[18]);

				LinDta[Lst].dptmnt = MBString.Str_Num_Val(splitedData[19]);
				LinDta[Lst].JobCst = MBString.Str_Num_Val(splitedData[20]);
				LinDta[Lst].CmpSub = MBString.Str_Num_Val(splitedData[21]);
				LinDta[Lst].BenSub = MBString.Str_Num_Val(splitedData[22]);
				LinDta[Lst].NteTxt = splitedData[23];
			}
			TtlLin = Lst;
		}

		/// <summary>
		/// Adds TtlPst to the posting entry keyed "DbtAct-LinDpt", creating the entry if it is not
		/// there. Calling it twice with 25 for account 4100 and department 12 leaves one entry,
		/// "4100-12", holding 50.
		/// </summary>
		private void Ttl_Pst(decimal TtlPst, decimal DbtAct, decimal LinDpt, ref string[] PstAct, ref decimal[] PstAmt, ref int NumPst)
		{
			int LstPst = 0;
			string TmpPst = string.Empty;

			// The decimal constructor gives 0.004, so amounts whose absolute value is 0.004 or
			// less are ignored.
			if (Math.Abs(TtlPst) > new decimal(4, 0, 0, false, 3))
			{
				TmpPst = DbtAct.ToString() + "-" + LinDpt.ToString();
				if (NumPst > 0)
				{
					LstPst = MBString.Str_Sch_Lst(PstAct, TmpPst);
					if (LstPst > 0)
					{
						PstAmt[LstPst] += TtlPst;
					}
					else
					{
						NumPst += 1;
						// The parallel arrays grow only when the new index would fall past their
						// end, and both are kept the same length.
						if (NumPst >= PstAct.Length)
						{
							Array.Resize(ref PstAct, NumPst + 1);
							Array.Resize(ref PstAmt, NumPst + 1);
						}
						PstAct[NumPst] = TmpPst;
						PstAmt[NumPst] += TtlPst;
					}
				}
				else
				{
					// The first entry goes straight into slot 1, which requires both arrays to
					// already have at least two slots.
					NumPst = 1;
					PstAct[1] = TmpPst;
					PstAmt[1] = TtlPst;
				}
			}
		}

		/// <summary>
		/// Lowers DedTtl so that it, the amount already taken (DedAm) and the period-to-date figure
		/// chosen by MaxTyp stay within EmpMax. For types other than 5 to 10, or when EmpMax is not
		/// positive (except for type 10), DedTtl is left unchanged.
		/// </summary>
		private void Vfy_Max(Transaction transaction, decimal TtlGrs, decimal EmpMax, ref decimal DedTtl, decimal EmpYtd, decimal Empqt, decimal DedAm, int MaxTyp, decimal Emp, string Chkdt, int DedRcd)
		{
			decimal MonYtd = 0;
			decimal PayCst = 0;
			if (EmpMax > decimal.Zero && MaxTyp > 4 && MaxTyp < 9)
			{
				// Type 5 ignores earlier periods, type 6 adds the month's figure from Pay_Mth_Dtl,
				// type 7 adds Empqt and type 8 adds EmpYtd.
				switch (MaxTyp)
				{
					case 5:
						{
							if (DedTtl + DedAm > EmpMax)
							{
								DedTtl = EmpMax - DedAm;
							}
							break;
						}
					case 6:
						{
							PayCst = DBPayrollFunctions.Pay_Mth_Dtl(transaction, Emp, Chkdt, DedRcd);
							if (DedTtl + DedAm + PayCst > EmpMax)
							{
								DedTtl = EmpMax - DedAm - PayCst;
							}
							break;
						}
					case 7:
						{
							if (DedTtl + DedAm + Empqt > EmpMax)
							{
								DedTtl = EmpMax - DedAm - Empqt;
							}
							break;
						}
					case 8:
						{
							if (DedTtl + DedAm + EmpYtd > EmpMax)
							{
								DedTtl = EmpMax - EmpYtd - DedAm;
							}
							break;
						}
				}
			}
			else if (EmpMax > decimal.Zero && MaxTyp == 9)
			{
				// Type 9 treats EmpMax as a percentage of TtlGrs. For example, EmpMax 10 and
				// TtlGrs 2000 give a limit of 200, so DedTtl 150 with DedAm 80 is cut to 120.
				MonYtd = (EmpMax * TtlGrs) / 100;
				if (DedTtl + DedAm > MonYtd)
				{
					DedTtl = MonYtd - DedAm;
				}
			}
			else if ((MaxTyp == 10))
			{
				if (DedTtl + DedAm + EmpYtd > EmpMax)
				{
					DedTtl = EmpMax - EmpYtd - DedAm;
				}
			}
		}

		/// <summary>
		/// Sets SubWage to the part of GrsWage that still fits under EmpMax, never below 0 and
		/// never above GrsWage. AccGrsWage adds up the gross of earlier lines for the same
		/// employee, so lines must be passed in order, starting with Lnm 1. Types other than 1 to
		/// 4, or a non-positive EmpMax, give the full GrsWage.
		/// </summary>
		private void Wge_Max(Transaction transaction, int Lnm, int MaxTyp, decimal EmpMax, decimal Emp, string Chkdt, decimal MedQtr, decimal MedWge, decimal GrsWage, ref decimal SubWage)
		{
			string SQLString = string.Empty;
			string Fl_List = string.Empty;
			string Endate = string.Empty;
			string strtdt = string.Empty;
			decimal TtlEmp = 0m;

			if (EmpMax > decimal.Zero)
			{
				if (MaxTyp >= 1 && MaxTyp <= 4)
				{
					// The running total starts again on the first line. For example, with type 1,
					// EmpMax 1000, AccGrsWage 800 and GrsWage 300, the total of 1100 is over the
					// limit, so SubWage is 200 and AccGrsWage becomes 1100.
					if (Lnm <= 1)
					{
						AccGrsWage = 0m;
					}
					TtlEmp = GrsWage;
					switch (MaxTyp)
					{
						case 1:
							{
								if (AccGrsWage + TtlEmp > EmpMax)
								{
									SubWage = EmpMax - AccGrsWage;
									if (SubWage < decimal.Zero)
									{
										SubWage = 0;
									}
								}
								else
								{
									SubWage = TtlEmp;
								}
								break;
							}
						case 2:
							{
								// The query covers check dates from the first of the check's month
								// up to, but not including, the first of the next month.
								Chkdt = MBDate.SetToFirstOfTheMonth(Chkdt);
								Endate = MBDate.AddMonths(Chkdt, 1);
								strtdt = "payrec.grspay";
								Fl_List = strtdt;
								SQLString = "Select " + Fl_List + " From payrec Where empnum = " + Emp.ToString() + " And status Between 2 and 3 And paytyp <> 5 And chkdte >= #" + Chkdt + "# and chkdte < #" + Endate + "#";
								if (Lnm == 1)
								{
									MonGrs = 0;
									string[] splitedData = new string[2];
									RowData Lead = MiddleMan.ReadData(transaction, SQLString);

									List<string> dataFields = Lead.GetFieldData();

									foreach (string line in dataFields)
									{
										splitedData = MBString.ConvertToStringArray(line);
										MonGrs += MBString.Str_Num_Val(splitedData[1]);
									}
								}
								if (MonGrs + AccGrsWage + TtlEmp > EmpMax)
								{
									SubWage = EmpMax - MonGrs - AccGrsWage;
									if (SubWage < decimal.Zero)
									{
										SubWage = 0;
									}
								}
								else
								{
									SubWage = TtlEmp;
								}
								break;
							}
						// Types 3 and 4 use the MedQtr and MedWge amounts passed in, instead of
						// querying the database.
						case 3:
							{
								if (MedQtr + AccGrsWage + TtlEmp > EmpMax)
								{
									SubWage = EmpMax - MedQtr - AccGrsWage;
									if (SubWage < decimal.Zero)
									{
										SubWage = 0;
									}
								}
								else
								{
									SubWage = TtlEmp;
								}
								break;
							}
						case 4:
							{
								if (MedWge + AccGrsWage + TtlEmp > EmpMax)
								{
									SubWage = EmpMax - MedWge - AccGrsWage;
									if (SubWage < decimal.Zero)
									{
										SubWage = 0;
									}
								}
								else
								{
									SubWage = TtlEmp;
								}
								break;
							}
					}
					if (SubWage > GrsWage)
					{
						SubWage = GrsWage;
					}
					// Every line's full gross pay is added, even when only part of it was within
					// the limit.
					AccGrsWage += GrsWage;
				}
				else
				{
					SubWage = GrsWage;
				}
			}
			else
			{
				SubWage = GrsWage;
			}
		}

		/// <summary>
		/// Moves focus to Text1[4] and sends an F5 keystroke to it. DoEvents lets that keystroke be
		/// handled before the click returns.
		/// </summary>
		private void Btn_Cmd1_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Set_Fcs(Text1[4]);
			SendKeys.Send("{F5}");
			Application.DoEvents();
		}

		private void Btn_Cmd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			// While the mouse is over a command button LstFcs is -1, and leaving the button puts
			// it back to 0.
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Btn_Cmd2_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Set_Fcs(Text1[7]);
			SendKeys.Send("{F5}");
		}

		private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
		{
			VbxTextBox[] tmpArray2 = Text1;
			Object[] tmpArray1 = Btn_Wnd;
			// Btn_Wnd and Text1 are parallel arrays: the clicked button's position picks the text
			// box at the same index.
			FormManager.Frm_Wnd_Clk(tmpArray2[Array.IndexOf(tmpArray1, eventSender)], ref Changes);
		}

		private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Btn_Wnd2_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Wnd_Clk(Text1[5], ref Changes);
		}

		private void Btn_Wnd3_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Wnd_Clk(Text1[6], ref Changes);
		}

		private void Cancel_Click(Object eventSender, EventArgs eventArgs)
		{
			// Sets StpCmp to -1 and does nothing else.
			StpCmp = -1;
		}

		private void Frm5_2_3_Closed(Object eventSender, EventArgs eventArgs)
		{
			// The tax objects are released before the form is unloaded.
			MBTax = null;
			MBTax_Canada = null;

			// Free up resources, unload the form from memory
			FormManager.Frm_Unl_Glb(this);
		}
	}
}
