/*
 * Totals one employee's state wages and state taxes for a reporting quarter of a payroll year. It
 * also works out how much of the SUI and SDI wages fall under the yearly wage limits.
 * GetStateWages first reads the employee's active deduction setup to decide whether SUI and SDI
 * totals are kept for the state. It then walks the employee's payroll records with status 2 or 3,
 * one row per record and deduction. Rows for the reporting quarter add to the quarter totals and
 * can be listed to a tab-separated file, while rows from earlier quarters only build the
 * year-to-date wages used to cap subject wages. GetSuiStatesForEmployee and GetSickWages supply
 * the state list and sick pay used for Washington.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities.ReportGeneration;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using NorveTor.Foundation;
using ZalriRix.BusinessObjects;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
	{

        /// <summary>
        /// this returns all state wages and taxes for a given employee for the given reporting quarter (called in conjunction with isRunningPriorYear - true  
        /// to return values for a quarter in the prior year)
        /// set RcdLst to write the record numbers of the payroll records with their amounts for the state
        /// </summary>
        public static void GetStateWages(Connection connection, decimal employee, int reportingQuarter, int payrollYear, bool isRunningPriorYear, string reportingState, 
            ref decimal stateWages, ref decimal incomeTax, ref decimal suiTaxEE, ref decimal suiTaxER, 
            ref decimal sdiTax, ref decimal suiSubjectWages, ref decimal sdiSubjectWages, decimal suiWageMax, decimal sdiWageMax, ref decimal suiTotalWages, ref decimal sdiTotalWages, string RcdLst)

		{
			string pytsid = string.Empty;
			int clcmth = 0;
			int tmcdd2 = 0;
			int tmcdd1 = 0;
			int tmcdd0 = 0;
			int pydtyp = 0;
			int pytclc = 0;
			decimal suiWag0 = 0;
			decimal sdiWag0 = 0;
			decimal suiWag1 = 0;
			decimal sdiWag1 = 0;
			decimal amount = 0;
			decimal incTax = 0;
			decimal tmcdd3 = 0;
			decimal tmcdd6 = 0;
			decimal tmcdd8 = 0;
			decimal tmcdd9 = 0;
			// out1 collects, per other state, the state wages of that state's income tax
			// deductions on the current record.
			Dictionary<string, decimal> out1 = new Dictionary<string, decimal>();
			Dictionary<string, decimal> out2 = new Dictionary<string, decimal>();
			string chcdte = string.Empty;
			string chknum = string.Empty;
			string stcst = string.Empty;
			string paydte = string.Empty;
			string payDedFields = string.Empty;
			int qtrnum = 0;
			// Set to -1 when the record's quarter equals reportingQuarter; any nonzero value
			// selects the current-quarter branch.
			int setCurrentQuarter = 0;
			decimal dec4 = 0;
			decimal rcdnum1 = 0;
			decimal rcdnum2 = 0;
			decimal incstg = 0;
			bool isEmployeePayroll = false;
			bool isEmployerPayroll = false;
			
			// The writer is created only when a list path is given; the writes test RcdLst the
			// same way and Dispose runs only when the writer exists.
			GenWriter RcdLstWriter = null;
			if (RcdLst != "")
			{
				RcdLstWriter = new GenWriter(RcdLst);
			}
			// Fetched once up front; only the Washington sick-wage steps read it.
			List<string> suiStates = PayrollReports.GetSuiStatesForEmployee(connection, employee, isRunningPriorYear, payrollYear);
			RowData row = new RowData();
			string selectFieldsPayded = "payded.taxtyp,payded.taxste";	
			// Prior-year runs read the deduction setup from the snapshot tables filtered to
			// payrollYear, current runs read the live tables.
			if (isRunningPriorYear)
			{
				string sql2 = "Select " + selectFieldsPayded + " From [dbo_SnapShot].[empqtd] Join [dbo_SnapShot].[payded] On [empqtd].[clcnum] = [payded].[recnum] Where [empqtd].[recnum] = " + employee.ToString() + " and [empqtd].[active] = 'Y '" + " and [payded].[payrollyear] = " + payrollYear.ToString();
				row = connection.ReadData_FromSnapShot(sql2, selectFieldsPayded);
			}
			else
			{
				string sql3 ="Select " + selectFieldsPayded + " From empqtd,payded,empqtd Left Join payded On empqtd.clcnum = payded.recnum Where empqtd.recnum = " + employee.ToString() + " and empqtd.active = 'Y '";
				row = connection.ReadData(sql3);
			}
			List<string> list = row.GetFieldData();
			string[] row3 = new string[3];
			// Each row holds taxtyp at index 1 and taxste at index 2. Type 9 for the reporting
			// state turns on SUI total accumulation (isEmployeePayroll) and type 10 turns on SDI
			// accumulation (isEmployerPayroll).
			foreach (string str2 in list)
			{
				row3 = MBString.ConvertToStringArray(str2);
				if (MBString.Str_Num_Val(row3[1]) == 9.0m & row3[2] == reportingState)
				{
					isEmployeePayroll = true;
				}
				if (MBString.Str_Num_Val(row3[1]) == 10.0m & row3[2] == reportingState)
				{
					isEmployerPayroll = true;
				}
			}
			// The ref outputs are reset here, so values passed in are discarded and each call
			// starts from zero.
			incomeTax = 0.0m;
			stateWages = 0.0m;
			suiTaxEE = 0.0m;
			suiTaxER = 0.0m;
			sdiTax = 0.0m;
			suiTotalWages = 0.0m;
			suiSubjectWages = 0.0m;
			sdiTotalWages = 0.0m;
			sdiSubjectWages = 0.0m;
			string dateFilter = string.Empty;
			// With payrollYear of 0 or less no date range is applied and every matching payroll
			// record of the employee is read; for year Y the range runs from 01/01/Y up to but not
			// including 01/01/Y+1.
			if (payrollYear > 0)
			{
				dateFilter = " And payrec.chkdte >= #01/01/" + payrollYear.ToString() + "# And " + "payrec.chkdte < #01/01/" + (payrollYear + 1).ToString() + "#";
			}
			RowData row2 = new RowData();
			string selectFieldsPayrec = "payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum,payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs,payrec.paytyp";
			// Ordering by payrec.recnum keeps all deduction rows of one payroll record together;
			// the inner loops below rely on this, consuming rows until the record number changes.
			string q = "Select " + selectFieldsPayrec + " From payrec,tmcddd,payrec Left Join tmcddd On payrec.recnum = tmcddd.recnum Where payrec.paytyp <> 5 " + "And (payrec.status = 2 or payrec.status = 3) And payrec.empnum = " + employee.ToString() + dateFilter + " Order By payrec.recnum";
			row2 = connection.ReadData(q);
			List<string> listTmc = row2.GetFieldData();
			string[] rowTmc = new string[14];
			int index = 0;
			// index is advanced only inside the branches, never at the loop end, so each branch
			// must move past the rows it consumed.
			while (index < listTmc.Count)
			{
				rowTmc = MBString.ConvertToStringArray(listTmc[index]);
				// Only the first two characters of the record's tax state are compared with
				// reportingState later.
				stcst = rowTmc[3].Substring(0, Math.Min(rowTmc[3].Length, 2));
				int w2tax9 = (int)MBString.Str_Num_Val(rowTmc[13]);
				// For New Jersey, records whose paytyp is 6 are skipped one row at a time, each of
				// their rows failing this test in turn.
				if (reportingState.ToUpper() == "NJ" && w2tax9 == 6)
				{
					++index;
					continue;
				}
				
				// The record's gross pay seeds all three wage bases (income-tax, SUI and SDI);
				// deductions below add to or subtract from each base.
				rcdnum1 = MBString.Str_Num_Val(rowTmc[1]);
				incstg = MBString.Str_Num_Val(rowTmc[2]);
				suiWag1 = MBString.Str_Num_Val(rowTmc[2]);
				sdiWag1 = MBString.Str_Num_Val(rowTmc[2]);
				paydte = rowTmc[4];
				chcdte = rowTmc[5];
				chknum = rowTmc[6];
				qtrnum = (int)MBString.Str_Num_Val(rowTmc[7]);
				setCurrentQuarter = 0;
				// With reportingQuarter 0 no record counts as current or earlier, so every row
				// falls to the final skip branch and all totals stay zero.
				if (reportingQuarter > 0 && qtrnum == reportingQuarter)
				{
					setCurrentQuarter = -1;
				}
				// Per-record accumulators are reset so the amounts written for this record and
				// added to the totals cover only its own deduction rows.
				if (setCurrentQuarter != 0)
				{
					out1 = new Dictionary<string, decimal>();
					amount = 0.0m; 
					out2 = new Dictionary<string, decimal>();
					tmcdd6 = 0.0m;
					tmcdd8 = 0.0m; 
					tmcdd3 = 0.0m; 
					tmcdd9 = 0.0m; 
					incTax = 0.0m;

					rcdnum2 = rcdnum1;
					// Consumes every row with the same payroll record number; rcdnum2 becomes -1
					// at the end of the list to stop the loop.
					while (rcdnum2 == rcdnum1)
					{
						dec4 = MBString.Str_Num_Val(rowTmc[9]);
						// Rows whose deduction record cannot be found still advance the index but
						// add nothing.
						if (MiddleMan.RecordExists(connection, "payded", dec4.ToString(), "recnum"))
						{
							// For prior-year runs the snapshot is tried first, and the live table
							// is read when it returns nothing; fields come back tab-separated and
							// are taken off in the order requested.
							if (isRunningPriorYear)
							{
								payDedFields = MiddleMan.GetField_FromSnapShot(connection, "payded", "taxtyp,clctyp,clcmth,stetax,steunp,stedsb,taxste", dec4.ToString(), "recnum", payrollYear);
							}
							if (payDedFields.Length == 0)
							{
								payDedFields = MiddleMan.GetField(connection, "payded", "taxtyp,clctyp,clcmth,stetax,steunp,stedsb,taxste", dec4.ToString(), "recnum");
							}
							pydtyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payDedFields, "\t"));
							pytclc = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payDedFields, "\t"));
							clcmth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payDedFields, "\t"));
							tmcdd2 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payDedFields, "\t"));
							tmcdd1 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payDedFields, "\t"));
							tmcdd0 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payDedFields, "\t"));
							pytsid = MBString.Str_Nxt_Str(1, ref payDedFields, "\t");
							// Types 8, 9 and 10 add the deduction amount to the SUI employee tax,
							// SUI employer tax and SDI tax when the deduction's state matches or
							// no state is given; type 7 handles state income tax and its wages,
							// and any other type adjusts the wage bases.
							switch (pydtyp)
							{
								case 8:
									if (pytsid != reportingState && reportingState != "")
										break;
									tmcdd3 += MBString.Str_Num_Val(rowTmc[10]);
									break;
								case 9:
									if (pytsid != reportingState && reportingState != "")
										break;
									tmcdd9 += MBString.Str_Num_Val(rowTmc[10]);
									break;
								case 10:
									if (pytsid != reportingState && reportingState != "")
										break;
									tmcdd8 += MBString.Str_Num_Val(rowTmc[10]);
									break;
								// Income tax deductions are taken only in the Canada version or
								// when clcmth is 17. For the reporting state, state wages go to
								// amount, state gross (or state wages when gross is zero) to
								// tmcdd6, and the tax to incTax; other states collect their state
								// wages in out1 per state.
								case 7:
									if (!GlobalValues.IsCanadaVersion && clcmth != 17)
										break;
									if (pytsid == reportingState || reportingState == "")
									{
										amount += MBString.Str_Num_Val(rowTmc[11]);
										if (MBString.Str_Num_Val(rowTmc[12]) == 0.0m)
											tmcdd6 += MBString.Str_Num_Val(rowTmc[11]);
										else
											tmcdd6 += MBString.Str_Num_Val(rowTmc[12]);
										incTax += MBString.Str_Num_Val(rowTmc[10]);
										break;
									}
									if (out1.ContainsKey(pytsid))
										out1[pytsid] += MBString.Str_Num_Val(rowTmc[11]);
									else
										out1.Add(pytsid, MBString.Str_Num_Val(rowTmc[11]));
									if (MBString.Str_Num_Val(rowTmc[12]) == 0.0m)
									{
										if (out2.ContainsKey(pytsid))
										{
											out2[pytsid] += MBString.Str_Num_Val(rowTmc[11]);
											break;
										}
										out2.Add(pytsid, MBString.Str_Num_Val(rowTmc[11]));
										break;
									}
									if (out2.ContainsKey(pytsid))
									{
										out2[pytsid] += MBString.Str_Num_Val(rowTmc[12]);
										break;
									}
									out2.Add(pytsid, MBString.Str_Num_Val(rowTmc[12]));
									break;
								default:
									// clctyp 1 lowers each base whose flag (stetax, steunp,
									// stedsb) is 0, and clctyp 2 to 4 raise each base whose flag
									// is 1. Example: a 100 deduction of clctyp 1 with stetax 0 and
									// steunp 1 takes 1000 gross to 900 income-tax wages and leaves
									// SUI wages at 1000.
									switch (pytclc)
									{
										case 1:
											if (tmcdd2 == 0)
											{
												incstg -= MBString.Str_Num_Val(rowTmc[10]);
											}
											if (tmcdd1 == 0)
											{
												suiWag1 -= MBString.Str_Num_Val(rowTmc[10]);
											}
											if (tmcdd0 == 0)
											{
												sdiWag1 -= MBString.Str_Num_Val(rowTmc[10]);
											}
											break;
										case 2:
										case 3:
										case 4:
											if (tmcdd2 == 1)
											{
												incstg += MBString.Str_Num_Val(rowTmc[10]);
											}
											if (tmcdd1 == 1)
											{
												suiWag1 += MBString.Str_Num_Val(rowTmc[10]);
											}
											if (tmcdd0 == 1)
											{
												sdiWag1 += MBString.Str_Num_Val(rowTmc[10]);
											}
											break;
									}
									break;
							}

						}
						++index;
						if (index < listTmc.Count)
						{
							rowTmc = MBString.ConvertToStringArray(listTmc[index]);
							rcdnum2 = MBString.Str_Num_Val(rowTmc[1]);
							continue;
						}
						rcdnum2 = -1.0m;
						continue;
					}
					// Washington SUI wages leave out sick pay when the employee has a Washington
					// SUI deduction; the sick pay is read from the time-card lines of this payroll
					// record.
					if (reportingState == "WA")
					{
						decimal theWages = 0.0m;
						if (suiStates.Contains("WA"))
						{
							theWages = PayrollReports.GetSickWages(connection, rcdnum1);
							suiWag1 -= theWages;
						}
					}
					
					// The SUI and SDI totals and both state-wage adjustments below apply only when
					// a state is given, and each total grows only when its matching deduction type
					// exists for that state.
					if (reportingState != "")
					{
						if (isEmployerPayroll)
							sdiTotalWages += sdiWag1;
						if (isEmployeePayroll)
							suiTotalWages += suiWag1;
						
						// On a record taxed to the reporting state, other states' wages are
						// removed unless the home state still withholds on them, and the result is
						// kept at zero or above when any were seen. Otherwise state wages are
						// limited to amount: gross-based 1000 with amount 400 gives 400, and with
						// amount 0 it gives 0.
						if (stcst == reportingState)
						{
							foreach (string key1 in out1.Keys)
							{
								if (!BusinessLogic.Payroll.IsOutOfStateWagesSubjectToHomeStateWithholding(connection, stcst, key1))
								{
									incstg -= out1[key1];
								}
							}
							if (out1.Count > 0 && incstg < 0.0m)
								incstg = 0.0m;
						}
						else if (incstg > 0.0m && amount < incstg || incstg < 0.0m && amount > incstg)
							incstg = amount;
					}
					// A record enters the totals and the record list only when at least one of its
					// amounts is nonzero; each list line holds the record number, check number,
					// check date and the five amounts, tab-separated, formatted by Str_Fmt_Num
					// with 0.
					if (incstg != 0.0m || incTax != 0.0m || tmcdd3 != 0.0m || tmcdd9 != 0.0m || tmcdd8 != 0.0m)
					{
						stateWages += incstg;
						incomeTax += incTax;
						suiTaxEE += tmcdd3;
						suiTaxER += tmcdd9;
						sdiTax += tmcdd8;
						if (RcdLst != "")
							RcdLstWriter.WriteLine(rcdnum1.ToString() + "\t" + chknum + "\t" + chcdte + "\t" + MBString.Str_Fmt_Num(incstg, 0) + "\t" + MBString.Str_Fmt_Num(incTax, 0) + "\t" + MBString.Str_Fmt_Num(tmcdd3, 0) + "\t" + MBString.Str_Fmt_Num(tmcdd9, 0) + "\t" + MBString.Str_Fmt_Num(tmcdd8, 0));
					}
				}
				else if (reportingQuarter > 0 && qtrnum < reportingQuarter && (isEmployerPayroll || isEmployeePayroll))
				{
					// Records from earlier quarters of the year build the year-to-date SUI and SDI
					// wages (suiWag0, sdiWag0). They start from gross pay, are adjusted by the
					// same clctyp rules, and count only for the taxes enabled for the state.
					if (isEmployerPayroll)
						sdiWag0 += sdiWag1;
					if (isEmployeePayroll)
						suiWag0 += suiWag1;
					rcdnum2 = rcdnum1;
					while (rcdnum2 == rcdnum1)
					{
						dec4 = MBString.Str_Num_Val(rowTmc[9]);
						if (MiddleMan.RecordExists(connection, "payded", dec4.ToString(), "recnum"))
						{
							if (isRunningPriorYear)
							{
								// Only four fields are requested here, so the field order differs
								// from the current-quarter read.
								payDedFields = MiddleMan.GetField_FromSnapShot(connection, "payded", "taxtyp,clctyp,steunp,stedsb", dec4.ToString(), "recnum", payrollYear);
							}
							if (payDedFields.Length == 0)
							{
								payDedFields = MiddleMan.GetField(connection, "payded", "taxtyp,clctyp,steunp,stedsb", dec4.ToString(), "recnum");
							}
							pydtyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payDedFields, "\t"));
							pytclc = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payDedFields, "\t"));
							tmcdd1 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payDedFields, "\t"));
							tmcdd0 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref payDedFields, "\t"));
							switch (pytclc)
							{
								case 1:
									if (tmcdd1 == 0 && isEmployeePayroll)
									{
										suiWag0 -= MBString.Str_Num_Val(rowTmc[10]);
									}
									if (tmcdd0 != 0 || !isEmployerPayroll)
										break;
									sdiWag0 -= MBString.Str_Num_Val(rowTmc[10]);
									break;
								case 2:
								case 3:
								case 4:
									if (tmcdd1 == 1 && isEmployeePayroll)
									{
										suiWag0 += MBString.Str_Num_Val(rowTmc[10]);
									}
									if (tmcdd0 != 1 || !isEmployerPayroll)
										break;
									sdiWag0 += MBString.Str_Num_Val(rowTmc[10]);
									break;
							}
						}
						++index;
						if (index < listTmc.Count)
						{
							rowTmc = MBString.ConvertToStringArray(listTmc[index]);
							rcdnum2 = MBString.Str_Num_Val(rowTmc[1]);
							continue;
						}
						rcdnum2 = -1.0m;
						continue;
					}
					if (reportingState == "WA")
					{
						decimal theWages = 0.0m;
						if (suiStates.Contains("WA"))
						{
							theWages = PayrollReports.GetSickWages(connection, rcdnum1);
							suiWag0 -= theWages;
						}
					}
				}
				else
				{
					// Records of later quarters, or earlier ones when neither SUI nor SDI applies,
					// are passed over one row at a time; the top of the loop parses the next row
					// again.
					++index;
					if (index < listTmc.Count)
					{
						rowTmc = MBString.ConvertToStringArray(listTmc[index]);
						continue;
					}
					continue;
				}
			}
			// Subject wages are the quarter totals trimmed to the part that fits under the yearly
			// limit after prior-quarter wages; a limit of 0 means no limit. Example: limit 7000,
			// prior 5000, quarter 4000 gives 2000; with prior 8000 the result would be -1000 and
			// is raised to 0.
			suiSubjectWages = suiTotalWages;
			if (suiWageMax > 0.0m && suiSubjectWages + suiWag0 > suiWageMax)
			{
				suiSubjectWages = suiWageMax - suiWag0;
				if (suiSubjectWages < 0.0m)
					suiSubjectWages = 0.0m;
			}
			sdiSubjectWages = sdiTotalWages;
			if (sdiWageMax > 0.0m && sdiSubjectWages + sdiWag0 > sdiWageMax)
			{
				sdiSubjectWages = sdiWageMax - sdiWag0;
				if (sdiSubjectWages < 0.0m)
					sdiSubjectWages = 0.0m;
			}
			// The writer is disposed only after all lines are written.
			if (RcdLstWriter != null)
				RcdLstWriter.Dispose();
		}

        /// <summary>
        /// Returns the states, upper-cased, of the employee's active deductions with taxtyp 9. On
        /// prior-year runs they are read from the snapshot for payrollYear, and from the live
        /// tables otherwise.
        /// </summary>
        private static List<string> GetSuiStatesForEmployee(Connection connection, decimal employeeRecord,bool isRunningPriorYear,int payrollYear)
        {
            List<string> result = new List<string>();
            string selectFieldsPayded = "payded.taxste";
            RowData row;
            if (isRunningPriorYear)
            {
                string sql2 = "Select " + selectFieldsPayded + " From [dbo_SnapShot].[empqtd] Join [dbo_SnapShot].[payded] On [empqtd].[clcnum] = [payded].[recnum] Where [empqtd].[recnum] = " + employeeRecord.ToString() + "  and [payded].[taxtyp] = 9 and [empqtd].[active] = 'Y '"+ " and [payded].[payrollyear] = " + payrollYear.ToString();
                row = connection.ReadData_FromSnapShot(sql2, selectFieldsPayded);
            }
            else
            {
                string sql5 ="Select " + selectFieldsPayded + " From empqtd,payded,empqtd inner join payded " + "on empqtd.clcnum = payded.recnum Where empqtd.recnum = " + employeeRecord.ToString() + " and payded.taxtyp = 9 " + "and empqtd.active = 'Y '";
                row = connection.ReadData(sql5);
            }
            string[] theRow = new string[2];
            List<string> list = row.GetFieldData();
            foreach (string str2 in list)
            {
                // theRow[1] is taxste, the only selected field.
                theRow = MBString.ConvertToStringArray(str2);
                if (!result.Contains(theRow[1]))
                {
                    result.Add(theRow[1].ToUpper());
                }
            }
            return result;
        }
		// Get the sick wages for a specific employee. The sick wages are payments with paytype attribute 4.
		private static decimal GetSickWages(Connection connection, decimal recordNumber)
		{
			decimal theSickWages = 0;
			string fieldList = "tmcdln.payrte,tmcdln.hrswrk";
			// Each matching time-card line of the payroll record contributes rate times hours.
			string sql = "Select " + fieldList + " from tmcdln,paytyp,tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum where tmcdln.recnum = " + recordNumber.ToString() + " And paytyp.systyp = 4";
			string[] valueRow = new string[3];
			bool withHeaders = false;
			RowData row = connection.ReadData(sql, false, withHeaders);
			List<string> list = row.GetFieldData();
			foreach (string rowEntry in list)
			{
				valueRow = MBString.ConvertToStringArray(rowEntry);
				// Each line is rounded to two places before adding, so the total is a sum of
				// rounded amounts; for example 12.50 per hour for 3 hours adds 37.50.
				theSickWages += MBNumber.Rnd_Num(MBString.Str_Num_Val(valueRow[1]) * MBString.Str_Num_Val(valueRow[2]), 2);
			}
			return theSickWages;
		}
	}
}
