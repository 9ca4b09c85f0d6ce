/*
 * Builds certified-payroll report rows for one employee on one job for the seven days ending at
 * endDate. A first query walks that employee's certified timecard lines and groups consecutive
 * rows by pay group. Within each group it buckets hours by weekday into regular, vacation and
 * holiday, and stores one tab-separated summary per pay group in a dictionary. A second query sums
 * the employee's pay records for the same week through PayrollReports.Tax_Clc. The last loop
 * merges each stored summary with those week totals into one output row per pay group.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using ZalriRix.PathUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DB;
using ZalriRix.Reporting;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
		 /// <summary>
		 /// Returns one tab-separated row per pay group, or an empty list when no timecard line
		 /// matches. ClcPrp is only handed on to Tax_Clc.
		 /// </summary>
		 private List<string> GetFederalCertifiedEmployeeInfoOnJob(
			decimal jobNumber,
			string endDate,
			decimal employee,
			PayrollReports.ClcAry[] ClcPrp)
		{
			List<string> Query = new List<string>();
			string[] sWkDays = new string[8];
			decimal hrsWrk;
			// The hour arrays are indexed 1 to 7 by weekday, matching sWkDays, and index 8 holds
			// the current pay group's week total; index 0 is never used.
			decimal[] hrsRegWrk = new decimal[9];
			decimal[] hrsVacWrk = new decimal[9];
			decimal[] hrsHolWrk = new decimal[9];
			decimal[] hrsSkWrk = new decimal[9];
			decimal[] hrsRegTot = new decimal[9];
			decimal[] hrsVacTot = new decimal[9];
			decimal[] hrsHolTot = new decimal[9];
			string socSec = string.Empty;
			string a1 = string.Empty;
			string editedEmpAddress = string.Empty;
			decimal pyht1 = 0;
			decimal clcGross = 0;
			decimal pyht2 = 0;
			decimal pyht3 = 0;
			decimal pyht4 = 0;
			decimal ss2 = 0;
			decimal pyht5 = 0;
			decimal benRte1 = 0;
			decimal benRte2 = 0;
			decimal benRte3 = 0;
			decimal benRte4 = 0;
			decimal benRte3WF = 0;
			decimal benRte2WF = 0;
			decimal benRte1WF = 0;
			decimal holHr1 = 0;
			decimal vacHr1 = 0;
			decimal regHr1 = 0;
			decimal regPyTot = 0;
			decimal othPyTot = 0;
			decimal curPayRec;
			decimal lbrBrk1;
			decimal lbrBrk2;
			decimal lbrBrk3;

			// The week runs from six days before endDate up to endDate, both inclusive. For
			// example, if endDate converts to day number 100, the start is day 94 and
			// sWkDays[1..7] get days 94 to 100.
			int tmpDte = MBDate.Date2Num(endDate);
			string sEndDate = MBDate.Num2Date(tmpDte);
			tmpDte = tmpDte - 6;
			string sStartDate = MBDate.Num2Date((int)tmpDte);

			// Decides below whether zero-rate hours are priced at the higher of the Ben_Rte rates
			// and the pay record's own rates.
			bool sUseHigherEmpRte = PayrollReports.UserHigherEmployeeRate();

			Dictionary<decimal, string> dict = new Dictionary<decimal, string>();


			string strWD1 = sStartDate;
			for (int ctr = 1; ctr <= 7; ctr++)
			{
				sWkDays[ctr] = strWD1;
				tmpDte = (int)MBDate.Date2Num(strWD1);
				tmpDte = tmpDte + 1;
				strWD1 = MBDate.Num2Date((int)tmpDte);
			}

			string whereCertifiedEmployee = " And UCase$(tmcdln.crtfid) = 'Y '";

			string strFieldList = "employ.socsec,employ.addrs1,tmcdln.jobnum,tmcdln.paygrp,tmcdln.paytyp,tmcdln.hrswrk,tmcdln.payrte,payrec.empnum,tmcdln.dtewrk,payrec.recnum,payrec.strprd,payrec.grspay,payrec.addttl";
			// Later code reads sArray[4] as pay group, [5] as pay type, [6] as hours, [7] as rate,
			// [9] as work date and [10] as the pay record number, matching strFieldList counted
			// from 1.
			string strQry = "Select " + strFieldList + " From tmcdln,employ,payrec,tmcdln inner join payrec on tmcdln.recnum = payrec.recnum";
			strQry = strQry + ",payrec inner join employ on payrec.empnum = employ.recnum Where";
			// Job and employee are fixed, so ordering by paygrp keeps each pay group's rows
			// together. The grouping loop and the unique dictionary keys rely on this.
			strQry = strQry
					+ " (payrec.status = 2 or payrec.status = 3) "
					+ whereCertifiedEmployee
					+ " And tmcdln.jobnum = " + jobNumber.ToString()
					+ " And payrec.empnum = " + employee.ToString()
					+ " And tmcdln.hrswrk > 0"
					+ " And payrec.strprd >= #" + sStartDate
					+ "# And payrec.payprd <= #" + sEndDate
					+ "# Order By tmcdln.jobnum, payrec.empnum, tmcdln.paygrp, tmcdln.dtewrk";
			string[] sArray = new string[14];
			int cbRet;
			int qryHndl = 0;
			int[] tmpIntAry = new int[4];
			string[] strFldNamAry = new string[4];
			int fldNamAryCnt = 0;
			cbRet = CBFunctions.Dbs_Opn_Qry(0,
										   this._dataPath,
										   strQry,
										   sArray,
										   ref strFieldList,
										   ref qryHndl,
										   ref tmpIntAry,
										   ref strFldNamAry,
										   ref fldNamAryCnt);
			decimal prvPayGrp;
			// Each pass handles one run of rows sharing a pay group; the inner loop stops with
			// sArray already holding the next group's first row.
			while (cbRet != 0)
			{
				int wrkCls;
				decimal tmpPayGp;
				int wrkDay;
				tmpPayGp = MBString.Str_Num_Val(sArray[4]);
				prvPayGrp = tmpPayGp;
				wrkCls = 0;
				curPayRec = MBString.Str_Num_Val(sArray[10]);//cur payrec
				hrsWrk = MBString.Str_Num_Val(sArray[8]);

				// Pay totals and zero-rate hour counters restart for every pay group.
				othPyTot = 0;
				regPyTot = 0;
				lbrBrk1 = 0;
				lbrBrk2 = 0;
				lbrBrk3 = 0;

				while (cbRet != 0 && prvPayGrp == MBString.Str_Num_Val(sArray[4]))
				{

					for (wrkDay = 1; wrkDay <= 7; wrkDay++)
					{
						// Only rows whose formatted work date equals one of the seven week date
						// strings are counted; other rows are read past with no effect.
						if (MBDate.FormatDate(MBDate.Parse(sArray[9])) == sWkDays[wrkDay])
						{
							wrkCls = (int)MBString.Str_Num_Val(sArray[5]);
							// Pay types 1, 4, 5 and 6 count as regular, 2 as vacation and 3 as
							// holiday, and any other type adds nothing. Hours times rate go to
							// regPyTot for regular and othPyTot for the rest. Hours at a zero rate
							// are also collected per class so they can be priced after Ben_Rte.
							switch (wrkCls)
							{
								case 1:
								case 4:
								case 5:
								case 6:
									{
										hrsRegWrk[wrkDay] += MBString.Str_Num_Val(sArray[6]);
										hrsRegTot[wrkDay] += MBString.Str_Num_Val(sArray[6]);
										hrsRegWrk[8] += MBString.Str_Num_Val(sArray[6]);
										hrsRegTot[8] += MBString.Str_Num_Val(sArray[6]);
										regPyTot = regPyTot + (MBString.Str_Num_Val(sArray[6]) * MBString.Str_Num_Val(sArray[7]));
										if (MBString.Str_Num_Val(sArray[7]) == 0)
										{
											lbrBrk1 += MBString.Str_Num_Val(sArray[6]);
										}
										break;
									}
								case 2:
									{
										hrsVacWrk[wrkDay] += MBString.Str_Num_Val(sArray[6]);
										hrsVacTot[wrkDay] += MBString.Str_Num_Val(sArray[6]);
										hrsVacWrk[8] += MBString.Str_Num_Val(sArray[6]);
										hrsVacTot[8] += MBString.Str_Num_Val(sArray[6]);
										othPyTot = othPyTot + (MBString.Str_Num_Val(sArray[6]) * MBString.Str_Num_Val(sArray[7]));
										if (MBString.Str_Num_Val(sArray[7]) == 0)
										{
											lbrBrk2 += MBString.Str_Num_Val(sArray[6]);
										}
										break;
									}
								case 3:
									{
										hrsHolWrk[wrkDay] += MBString.Str_Num_Val(sArray[6]);
										hrsHolTot[wrkDay] += MBString.Str_Num_Val(sArray[6]);
										hrsHolWrk[8] += MBString.Str_Num_Val(sArray[6]);
										hrsHolTot[8] += MBString.Str_Num_Val(sArray[6]);
										othPyTot = othPyTot + (MBString.Str_Num_Val(sArray[6]) * MBString.Str_Num_Val(sArray[7]));
										if (MBString.Str_Num_Val(sArray[7]) == 0)
										{
											lbrBrk3 += MBString.Str_Num_Val(sArray[6]);
										}
										break;
									}

							}
							// Forces the day scan to end after the first matching day.
							wrkDay = 8;
						}
					}
					cbRet = CBFunctions.Dbs_Nxt_Qry(0,
												  sArray,
												  strFieldList,
												  qryHndl,
												  tmpIntAry,
												  strFldNamAry);
					if (cbRet == 0)
					{
						prvPayGrp = -1;//get the next working group
					}
				}

				/* - Get benefit rates
				 * and deduction amount
				 */

				holHr1 = 0;
				vacHr1 = 0;
				regHr1 = 0;

				// Receives this pay group and the last matched pay type. Its ref outputs are used
				// below: the WF rates price zero-rate hours, and holHr1, vacHr1 and regHr1 act as
				// per-hour add-on amounts. Those three were zeroed first, so they stay 0 if not
				// set.
				PayrollReports.Ben_Rte(tmpPayGp,
						wrkCls,
						hrsWrk,
						ref benRte1,
						ref benRte2,
						ref benRte3,
						ref benRte4,
						ref benRte3WF,
						ref benRte2WF,
						ref benRte1WF,
						ref holHr1,
						ref vacHr1,
						ref regHr1,
						1);//1 is the tran type

				// Reads the pay group record as one tab-separated string; Str_Nxt_Stx takes fields
				// off the front in the order wrkcls, clslvl, clsprc.
				string work = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(),
										"paygrp",
										"wrkcls,clslvl,clsprc",
										tmpPayGp.ToString(),
										"recnum");
				string wrkCls1 = MBString.Str_Nxt_Stx(ref work,
								   "\t");
				decimal clsLvl = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref work,
											  "\t"));
				string wrkClsDesc = string.Empty;
				// Class levels 1, 2 and 3 map to T, A and J; any other level leaves the
				// description empty.
				if (clsLvl == 1)
				{
					wrkClsDesc = "T";
				}
				else if (clsLvl == 2)
				{
					wrkClsDesc = "A";
				}
				else if (clsLvl == 3)
				{
					wrkClsDesc = "J";
				}
				string clsPr = MBString.Str_Nxt_Stx(ref work,
									"\t");

				// Zero-rate hours are priced only when some exist. With the option on, each WF
				// rate is raised to the pay record's matching payrt value if that is larger. For
				// example, benRte1WF 20 and payrt1 22 give 22, so 5 zero-rate regular hours add
				// 110 to regPyTot.
				if (lbrBrk1 > 0 || lbrBrk2 > 0 || lbrBrk3 > 0)
				{
					if (sUseHigherEmpRte == true)
					{
						string strHrWkPd = (CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(),
											"payrec",
											"payrt1,payrt2,payrt3",
											curPayRec.ToString(),
											"recnum"));
						decimal brRte1 = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strHrWkPd,
												   "\t"));
						decimal brRte2 = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strHrWkPd,
												   "\t"));
						decimal brRte3 = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strHrWkPd,
												   "\t"));
						if (brRte1 > benRte1WF)
						{
							benRte1WF = brRte1;
						}
						if (brRte2 > benRte2WF)
						{
							benRte2WF = brRte2;
						}
						if (brRte3 > benRte3WF)
						{
							benRte3WF = brRte3;
						}
					}
					regPyTot = regPyTot
						   + (lbrBrk1 * benRte1WF);
					othPyTot = othPyTot
						   + (lbrBrk3 * benRte3WF)
						   + (lbrBrk2 * benRte2WF);

				}
				// Holiday and vacation hours each earn their per-hour add-on amount, summed into
				// ben2total together with othPyTot.
				decimal benn1 = hrsHolWrk[8] * holHr1;
				decimal benn3 = hrsVacWrk[8] * vacHr1;
				decimal ben2total = othPyTot + benn1 + benn3;
				decimal totHrs = hrsHolWrk[8] + hrsVacWrk[8];
				decimal lbrRte = 0;
				if (totHrs > 0)
				{
					// Average rate over holiday plus vacation hours; e.g. othPyTot 120 over 8
					// vacation and 4 holiday hours gives 10. With no such hours it stays 0 instead
					// of dividing by zero.
					lbrRte = othPyTot / totHrs;
				}
				decimal salReg = hrsRegWrk[8] * regHr1;
				decimal totPay = regPyTot + salReg;
				decimal regPyRte = 0;
				if (hrsRegWrk[8] > 0)
				{
					// Average regular rate, left at 0 when the group has no regular hours.
					regPyRte = regPyTot / hrsRegWrk[8];
				}
				decimal[] hrsTotal = new decimal[9];
				// hrsTotal keeps the combined per-day holiday and vacation hours. The per-day
				// slots are cleared so the next pay group starts from zero. The [8] totals are
				// cleared only after lrbRte1 has used them.
				for (int day = 1; day <= 7; day++)
				{
					hrsTotal[day] = hrsHolWrk[day] + hrsVacWrk[day];
					hrsHolWrk[day] = 0;
					hrsVacWrk[day] = 0;
				}

				string strTot2 = this.FormatDecimalValue(totPay + ben2total);

				// The summary holds 22 tab-separated fields in this order: work class, regular
				// rate, regular add-on, total pay, seven regular daily hours, lbrRte, seven
				// holiday-plus-vacation daily hours, class letter, class price and lrbRte1. Only
				// total pay goes through FormatDecimalValue; the other decimals use default
				// formatting.
				strQry = wrkCls1
						 + "\t"
						 + regPyRte
						 + "\t"
						 + regHr1
						 + "\t"
						 + strTot2
						 + "\t";
				for (int day = 1; day <= 7; day++)
				{
					strQry = strQry + hrsRegWrk[day] + "\t";
					hrsRegWrk[day] = 0;
				}

				strQry = strQry + lbrRte + "\t";
				for (int day = 1; day <= 7; day++)
				{
					strQry = strQry + hrsTotal[day] + "\t";
				}
				decimal lrbRte1 = 0;
				if (totHrs > 0)
				{
					// Hour-weighted average of the vacation and holiday add-on amounts, again
					// guarded against zero hours.
					lrbRte1 = ((vacHr1 * hrsVacWrk[8]) + (holHr1 * hrsHolWrk[8])) / totHrs;
				}
				strQry = strQry + wrkClsDesc + "\t" + clsPr + "\t" + lrbRte1;
				// Keyed by pay group. A repeated key would throw, but the paygrp ordering keeps
				// each group in a single run.
				dict.Add(tmpPayGp, strQry);

				hrsHolWrk[8] = 0;
				hrsVacWrk[8] = 0;
				hrsRegWrk[8] = 0;

			}

			cbRet = CBFunctions.Dbs_Cls_Qry(ref qryHndl, strFldNamAry);

			string reportFieldList = "payrec.recnum,payrec.grspay,payrec.addttl";
			// Covers every pay record of the employee in the week, not only those on this job, so
			// the totals it builds are employee-wide.
			string reportQuery = "Select " + reportFieldList + " From PayRec Where (PayRec.Status = 2 Or PayRec.Status = 3) and PayRec.EmpNum = " +
				employee.ToString();
			strQry = reportQuery;
			strQry = strQry + " And payrec.strprd >= #" + sStartDate
						 + "# And payrec.payprd <= #" + sEndDate
						 + "#";

			string[] reportsArray = new string[4];
			int[] numAry = new int[2];
			string[] strAry = new string[2];
			int cnt = 0;
			int qryhnd = 0;
			cbRet = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strQry, reportsArray, ref reportFieldList, ref qryhnd, ref numAry, ref strAry, ref cnt);
			decimal grossPay = 0;
			decimal regularPay = 0;
			decimal sickpay = 0;
			decimal holidayPay = 0;
			decimal otherPay = 0;
			decimal vacationPay = 0;
			decimal gross = 0;
			decimal tax = 0;
			decimal addPayRecAmnt = 0;
			decimal clcGrossTot = 0;
			// Each record's first field goes to Tax_Clc, and the ref outputs are summed. tax adds
			// pyht1 minus clcGross, gross adds all six pay outputs, and addPayRecAmnt adds the
			// record's grspay and addttl.
			while (cbRet != 0)
			{
				decimal strEndPyPrdQRY = MBString.Str_Num_Val(reportsArray[1]);

				PayrollReports.Tax_Clc(strEndPyPrdQRY,
						ClcPrp,
						ref pyht1,
						ref pyht2,
						ref pyht3,
						ref pyht4,
						ref pyht5,
						0,
						ref grossPay,
						ref ss2,
						ref clcGross);
				tax = tax + pyht1 - clcGross;
				clcGrossTot = clcGrossTot + clcGross;
				regularPay = regularPay + pyht2;
				holidayPay = holidayPay + pyht3;
				otherPay = otherPay + pyht4;
				sickpay = sickpay + pyht5;
				vacationPay = vacationPay + ss2;
				gross = gross + pyht1 + pyht2 + pyht3 + pyht4 + pyht5 + ss2;
				addPayRecAmnt = addPayRecAmnt + (MBString.Str_Num_Val(reportsArray[2]) + MBString.Str_Num_Val(reportsArray[3]));
				cbRet = CBFunctions.Dbs_Nxt_Qry(0,
											reportsArray,
											reportFieldList,
											qryhnd,
											numAry,
											strAry);
			}
			cbRet = CBFunctions.Dbs_Cls_Qry(ref qryhnd, strAry);

			// Each pay group summary becomes one output row, so the employee-wide totals repeat on
			// every row. Fields come off strTb in stored order but are written in report order.
			// That order is work class, total pay and the pay totals, then regular rate and
			// add-on, then the daily hours with lbrRte between the two weeks. It ends with tax,
			// clcGrossTot, class letter, price and lrbRte1.
			foreach (KeyValuePair<decimal, string> entry in dict)
			{
				string ref0 = jobNumber.ToString()
							  + "\t"
							  + endDate
							  + "\t";
				string strTb;
				strTb = entry.Value.ToString();
				string str0;
				string str1;
				string str2;
				string str3;
				string str4;
				string str5;
				str0 = MBString.Str_Nxt_Stx(ref strTb,
												 "\t");
				str1 = MBString.Str_Nxt_Stx(ref strTb,
												 "\t");
				str2 = MBString.Str_Nxt_Stx(ref strTb,
												 "\t");
				str3 = MBString.Str_Nxt_Stx(ref strTb,
												 "\t");

				ref0 = ref0 + str0 + "\t";
				ref0 = ref0 + str3 + "\t";

				ref0 = ref0 + this.FormatDecimalValue(addPayRecAmnt) + "\t";
				ref0 = ref0 + this.FormatDecimalValue(regularPay) + "\t";
				ref0 = ref0 + this.FormatDecimalValue(holidayPay) + "\t";
				ref0 = ref0 + this.FormatDecimalValue(vacationPay) + "\t";
				ref0 = ref0 + this.FormatDecimalValue(otherPay) + "\t";
				ref0 = ref0 + this.FormatDecimalValue(sickpay) + "\t";
				// Recorded pay plus additions, minus the summed Tax_Clc pay outputs.
				ref0 = ref0 + this.FormatDecimalValue(addPayRecAmnt - gross) + "\t";
				ref0 = ref0 + str1 + "\t";
				ref0 = ref0 + str2 + "\t";
				str1 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str1 + "\t";
				str2 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str2 + "\t";
				str0 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str0 + "\t";
				str1 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str1 + "\t";
				str2 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str2 + "\t";
				str3 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str3 + "\t";
				str4 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str4 + "\t";
				// This eighth value read after the rate fields is lbrRte, which sits between the
				// two sets of seven daily hours.
				str5 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str5 + "\t";
				str4 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str4 + "\t";
				str5 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str5 + "\t";
				str0 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str0 + "\t";
				str1 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str1 + "\t";
				str2 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str2 + "\t";
				str3 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str3 + "\t";
				str4 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str4 + "\t";
				// tax and clcGrossTot are placed before the last three summary fields: class
				// letter, class price and lrbRte1.
				ref0 = ref0 + this.FormatDecimalValue(tax) + "\t";
				ref0 = ref0 + this.FormatDecimalValue(clcGrossTot) + "\t";
				str0 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str0 + "\t";
				str1 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str1 + "\t";
				str2 = MBString.Str_Nxt_Stx(ref strTb, "\t");
				ref0 = ref0 + str2 + "\t";
				Query.Add(ref0);
			}
			return Query;
		}
	}
}
