/*
 * Builds tab-separated weekly payroll lines for one employee on one job, one line per pay group
 * worked in the seven days ending on endDate. A first query walks the employee's time-card rows on
 * the job that are flagged in crtfid. It buckets their hours by day and pay type, prices them, and
 * stores one intermediate tab string per pay group. Two more queries total the employee's taxes,
 * deductions and gross pay, and all hours worked that week, across every job. A last pass reorders
 * each intermediate string around those totals and the check number to produce the returned lines.
 */
using System;
using System.Collections.Generic;
using ZalriRix.DrillDown;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DB;
using ZalriRix.PrintingUtilities;
using ZalriRix.PathUtilities;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
		/// <summary>
		/// Returns one line per pay group, or an empty list if no matching time-card rows exist.
		/// The ref lists and dictionary are handed on to the Populate helpers so they can fill
		/// them. checkNumber comes back as the check number from the first row of the last pay
		/// group read, or empty when there are none.
		/// </summary>
		private static List<string> GetStateCertifiedEmployeeInfoOnJob(string reportingState, decimal jobNumber, string endDate, decimal employee, ClcAry[] ClcPrp, ref List<EmployeeFringeBenefitHours> efbObjects, ref List<PayrollAdds> payrollAddObjects, ref Dictionary<int, decimal> otherDeductions, out string checkNumber)
		{
			List<string> ret = new List<string>();
			// Day slots are 1 to 7, so index 0 is never used.
			string[] fldDate = new string[8];
            // In the hour arrays, slots 1 to 7 hold per-day values and slot 8 holds the weekly
            // total for the current pay group.
            decimal[] fldReg = new decimal[9];
            decimal[] fldOT = new decimal[9];
            decimal[] fldDblOT = new decimal[9];
            decimal[] fldDHours = new decimal[9];
            decimal[] fldPHours = new decimal[9];
            decimal[] fldTotHrs = new decimal[9];
            decimal[] fldNormalAmount = new decimal[9];

			decimal fldDedFedTax = 0;
			decimal fldDedSSTax = 0;
			decimal fldDedMedTax = 0;
			decimal fldDedUI = 0;
			decimal fldDedTriMet = 0;
			decimal fldDedSUI = 0;
			decimal highDTRte = 0;
			decimal highOTRte = 0;
			decimal highRegRte = 0;
			decimal fldDedOther = 0;


			int tmpDate;
            string strStartDate;
            // The week runs from six days before endDate through endDate. If Date2Num(endDate) is
            // N, the start is N-6, fldDate[1] is N-6 and fldDate[7] is N.
            tmpDate = MBDate.Date2Num(endDate);
            tmpDate = tmpDate - 6;
            strStartDate = MBDate.Num2Date(tmpDate);
			bool higherEmpRate = UserHigherEmployeeRate();

			Dictionary<decimal, string> jobStrings = new Dictionary<decimal, string>();

			string addDate;
			addDate = strStartDate;
			int addDaysOfTheWeek;
			for (addDaysOfTheWeek = 1; addDaysOfTheWeek <= 7; addDaysOfTheWeek++)
			{
				fldDate[addDaysOfTheWeek] = addDate;
				tmpDate = MBDate.Date2Num(addDate);
				tmpDate = tmpDate + 1;
				addDate = MBDate.Num2Date(tmpDate);
			}

			// Only time-card rows whose crtfid matches this value take part in the per-job
			// figures. The later tax and hour queries do not apply this filter.
			string scndAddOT = " And UCase$(tmcdln.crtfid) = 'Y '";
			
			string strQry5 = "payrec.recnum,payrec.grspay,payrec.addttl,payrec.dedttl," +
			   "payrec.netpay,tmcdln.hrswrk,tmcdln.dtewrk,tmcdln.paytyp,tmcdln.paygrp,tmcdln.payrte,payrec.chknum";
			// The field list is read back into dirs from index 1 in this order. So dirs[1] is
			// payrec.recnum, dirs[6] hrswrk, dirs[7] dtewrk, dirs[8] paytyp, dirs[9] paygrp,
			// dirs[10] payrte and dirs[11] chknum.
			string strQry = "Select " + strQry5 + " From tmcdln,payrec,tmcdln inner join payrec on tmcdln.recnum = payrec.recnum";
			strQry = strQry + " Where (payrec.status = 2 or payrec.status = 3) " + scndAddOT +
				" And tmcdln.jobnum = " + jobNumber + " And payrec.empnum = " + employee + " And tmcdln.hrswrk > 0";
			strQry = strQry + " And payrec.strprd >= #" + strStartDate + "# And payrec.payprd <= #" + endDate + "# Order By tmcdln.jobnum, payrec.empnum, " +
			   "tmcdln.paygrp, tmcdln.dtewrk";
			string[] dirs = new string[12];
			int fldCount = 0;
			int[] fldCmd = new int[3];
			string[] fldNames = new string[3];

			int ret5 = 0;
			checkNumber = string.Empty;

			int ret2 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strQry, dirs, ref strQry5, ref fldCount, ref fldCmd, ref fldNames, ref ret5);
			while (ret2 != 0)
			{
				// Despite its name, curRecNum holds the pay group (dirs[9]). It keys jobStrings
				// and the paygrp table lookup.
				decimal curRecNum = MBString.Str_Num_Val(dirs[9]);
				decimal wrkRecNum = curRecNum;
				int curPayType = 0;

				decimal payRecNum = MBString.Str_Num_Val(dirs[1]);
                checkNumber = dirs[11];

				decimal fldBaseEarn = 0;
				decimal fldXOther = 0;
				decimal regNoRateHrs = 0;
				decimal otNoRateHrs = 0;
				decimal dtNoRateHrs = 0;

                // Rows come ordered by pay group, so this inner loop consumes one contiguous run
                // of the same pay group. When it stops, dirs already holds the first row of the
                // next group, and the outer loop starts from that row.
                while (ret2 != 0 && wrkRecNum == MBString.Str_Num_Val(dirs[9]))
                {
                    for (addDaysOfTheWeek = 1; addDaysOfTheWeek <= 7; addDaysOfTheWeek++)
                    {
                        // Rows dated outside the seven week days match no slot and add nothing.
                        if (MBDate.FormatDate(MBDate.Parse(dirs[7])) == fldDate[addDaysOfTheWeek])
                        {
							curPayType = (int)MBString.Str_Num_Val(dirs[8]);
							bool ignoreType = false;
							// Pay types 1, 4, 5 and 6 count as regular hours, 2 as overtime and 3
							// as double time. Any other type is matched to its day but adds
							// nothing.
							switch (curPayType)
							{
								case 1:
								case 4:
								case 5:
								case 6:
									ignoreType = true;
									break;
							}

							if (ignoreType == true)
							{
								fldReg[addDaysOfTheWeek] = fldReg[addDaysOfTheWeek] + MBString.Str_Num_Val(dirs[6]);
								fldDHours[addDaysOfTheWeek] = fldDHours[addDaysOfTheWeek] + MBString.Str_Num_Val(dirs[6]);
								fldReg[8] = fldReg[8] + MBString.Str_Num_Val(dirs[6]);
								fldDHours[8] = fldDHours[8] + MBString.Str_Num_Val(dirs[6]);
								fldBaseEarn = fldBaseEarn + (MBString.Str_Num_Val(dirs[6]) * MBString.Str_Num_Val(dirs[10]));
								// Hours with a zero rate earn nothing here. They are tallied so
								// they can be priced afterwards at the highest known rate.
								if (MBString.Str_Num_Val(dirs[10]) == 0)
									regNoRateHrs += MBString.Str_Num_Val(dirs[6]);
							}
							else
							{
								if (curPayType == 2)
								{
									fldOT[addDaysOfTheWeek] = fldOT[addDaysOfTheWeek] + MBString.Str_Num_Val(dirs[6]);
									fldPHours[addDaysOfTheWeek] = fldPHours[addDaysOfTheWeek] + MBString.Str_Num_Val(dirs[6]);
									fldOT[8] = fldOT[8] + MBString.Str_Num_Val(dirs[6]);
									fldPHours[8] = fldPHours[8] + MBString.Str_Num_Val(dirs[6]);
									fldXOther = fldXOther + (MBString.Str_Num_Val(dirs[6]) * MBString.Str_Num_Val(dirs[10]));
									if (MBString.Str_Num_Val(dirs[10]) == 0)
										otNoRateHrs += MBString.Str_Num_Val(dirs[6]);
								}
								else if (curPayType == 3)
								{
									fldDblOT[addDaysOfTheWeek] = fldDblOT[addDaysOfTheWeek] + MBString.Str_Num_Val(dirs[6]);
									fldTotHrs[addDaysOfTheWeek] = fldTotHrs[addDaysOfTheWeek] + MBString.Str_Num_Val(dirs[6]);
									fldDblOT[8] = fldDblOT[8] + MBString.Str_Num_Val(dirs[6]);
									fldTotHrs[8] = fldTotHrs[8] + MBString.Str_Num_Val(dirs[6]);
									fldXOther = fldXOther + (MBString.Str_Num_Val(dirs[6]) * MBString.Str_Num_Val(dirs[10]));
									if (MBString.Str_Num_Val(dirs[10]) == 0)
										dtNoRateHrs += MBString.Str_Num_Val(dirs[6]);
								}
							}

                            // Setting the counter past 7 ends the day search once the row's date
                            // has been placed.
                            addDaysOfTheWeek = 8;
                        }
                    }
                    ret2 = CBFunctions.Dbs_Nxt_Qry(0, dirs, strQry5, fldCount, fldCmd, fldNames);
                    // Forcing -1 guarantees the inner loop exits even if a pay group value could
                    // equal the last compared one.
                    if (ret2 == 0)
                        wrkRecNum = -1;
				}

				decimal addDTRte = 0;
				decimal addOTRte = 0;
				decimal addRegRte = 0;
				// The high rates are declared outside the loop and passed by ref, so whatever they
				// hold carries over from one pay group to the next. The add rates are reset per
				// group.
				PopulatePayrollAdds(curRecNum, employee, ref highDTRte, ref highOTRte, ref highRegRte, ref addDTRte, ref addOTRte, ref addRegRte, fldReg[8], fldOT[8], fldDblOT[8], ref payrollAddObjects);
                PopulateEmployeeFringeBenefits(curRecNum, employee, fldReg[8], fldOT[8], fldDblOT[8], ref efbObjects);

                // The paygrp record comes back as tab-separated wrkcls, clslvl, clsprc and clscde,
                // which are peeled off in that order.
                string paygrpTwo = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paygrp", "wrkcls,clslvl,clsprc,clscde", curRecNum.ToString(), "recnum");
				string paygrpLineOne = MBString.Str_Nxt_Stx(ref paygrpTwo, "\t");
				decimal paygrpLineTwo = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref paygrpTwo, "\t"));

                string box3TradeTitle = string.Empty;
                // Class level 1, 2 or 3 maps to a one-letter trade title, and any other level
                // leaves it empty.
                if (paygrpLineTwo == 1)
                    box3TradeTitle = "T";
                else if (paygrpLineTwo == 2)
                    box3TradeTitle = "A";
                else if (paygrpLineTwo == 3)
                    box3TradeTitle = "J";

				string box9Classification = MBString.Str_Nxt_Stx(ref paygrpTwo, "\t");
				string paygrpLineThree = MBString.Str_Nxt_Stx(ref paygrpTwo, "\t");

				// Unrated hours are priced at the highest rates. When the configuration flag is
				// on, the pay record's own payrt1 to payrt3 can raise those rates first.
				if (regNoRateHrs > 0 || otNoRateHrs > 0 || dtNoRateHrs > 0)
				{
					if (higherEmpRate == true)
					{
						string ovrtRt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payrec", "payrt1,payrt2,payrt3", payRecNum.ToString(), "recnum");
                        decimal regOverRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref ovrtRt, "\t"));
						decimal otOverRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref ovrtRt, "\t"));
						decimal dtOverRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref ovrtRt, "\t"));

                        if (regOverRate > highRegRte)
                            highRegRte = regOverRate;
                        if (otOverRate > highOTRte)
                            highOTRte = otOverRate;
                        if (dtOverRate > highDTRte)
                            highDTRte = dtOverRate;
					}

					// For example, 4 unrated regular hours with highRegRte 30 add 120 to base
					// earnings.
					fldBaseEarn = fldBaseEarn + (regNoRateHrs * highRegRte);
					fldXOther = fldXOther + (otNoRateHrs * highOTRte);
					fldXOther = fldXOther + (dtNoRateHrs * highDTRte);
				}
                

				decimal dblOTAddAmount = fldDblOT[8] * addDTRte;
				decimal otAddAmount = fldOT[8] * addOTRte;

				// Overtime and double-time hours are added to their priced amount at the add
				// rates.
				decimal fldNormalTot = fldXOther + dblOTAddAmount + otAddAmount;
				decimal wrkHrs = fldDblOT[8] + fldOT[8];
				decimal basePayRate = 0;

				// For example, 6 overtime plus 2 double-time hours priced at 360 give a base
				// overtime rate of 360 / 8 = 45. The guard keeps the rate at 0 when there are no
				// such hours.
				if (wrkHrs > 0)
					basePayRate = fldXOther / wrkHrs;

				decimal regAddAmount = fldReg[8] * addRegRte;
				decimal box4Amount = fldBaseEarn + regAddAmount;

				decimal normBaseRate = 0;
				// For example, 1200 of base earnings over 40 regular hours gives 30.
				if (fldReg[8] > 0)
					normBaseRate = fldBaseEarn / fldReg[8];

				fldNormalAmount = new decimal[9];
				int i;
				// Each day's overtime and double-time hours are merged into one figure. The daily
				// arrays are zeroed so the next pay group starts clean.
				for (i = 1; i <= 7; i++)
				{
					fldNormalAmount[i] = fldDblOT[i] + fldOT[i];
					fldDblOT[i] = 0;
					fldOT[i] = 0;
				}

				string box23AmountTotal = (box4Amount + fldNormalTot).ToString();
				decimal box22Rate = addRegRte;
				// Intermediate layout: wrkcls, regular base rate, regular add rate and total
				// amount, then 7 daily regular hours, the overtime base rate, 7 daily overtime
				// hours and 8 empty fields. After those come the trade title, classification,
				// overtime add rate, one empty field, 7 daily totals and the class code. The final
				// pass depends on exactly these positions.
				string pline = paygrpLineOne + "\t" + normBaseRate.ToString() + "\t" + box22Rate + "\t" + box23AmountTotal + "\t";

				for (int k = 1; k <= 7; k++)
				{
					pline += fldReg[k] + "\t";
				}
				pline += basePayRate.ToString() + "\t";
				for (int k = 1; k <= 7; k++)
				{
					pline += fldNormalAmount[k] + "\t";
				}
				pline += "\t";

				for (int k = 1; k <= 7; k++)
				{
					pline += "\t";
				}

				// This blends the two add rates by hours. For example, 5 overtime hours at 2 and 3
				// double-time hours at 4 give (10 + 12) / 8 = 2.75.
				decimal otAddRate = 0;
				if (wrkHrs > 0)
					otAddRate = (addOTRte * fldOT[8] + addDTRte * fldDblOT[8]) / wrkHrs;

				pline = pline + box3TradeTitle + "\t" + box9Classification + "\t" + otAddRate.ToString() + "\t\t";
				// Each day's total hours are written, and daily regular hours are then zeroed for
				// the next group.
				for (int j = 1; j <= 7; j++)
				{
					pline = pline + (fldReg[j] + fldNormalAmount[j]) + "\t";
					fldReg[j] = 0;
				}
				pline += paygrpLineThree + "\t";

				// Add throws on a repeated key. Because rows are ordered by pay group, each
				// group's run is finished in one pass and added only once.
				jobStrings.Add(curRecNum, pline);

                // Clearing the weekly totals keeps the next pay group's sums separate.
                fldDblOT[8] = 0;
                fldOT[8] = 0;
                fldReg[8] = 0;
			}
			ret2 = CBFunctions.Dbs_Cls_Qry(ref fldCount, fldNames);



			string query2 = "payrec.recnum,payrec.grspay,payrec.addttl";
			// This query covers all of the employee's pay records in the week for every job, so
			// the totals below are weekly figures. Each output line repeats them.
			string strQry4 = "Select " + query2 + " From PayRec Where (PayRec.Status = 2 Or PayRec.Status = 3) " +
				"and PayRec.EmpNum = " + employee;
			strQry4 = strQry4 + " And payrec.strprd >= #" + strStartDate + "# And payrec.payprd <= #" + endDate + "#";
			string[] dirs4 = new string[4];
			int fldCount4 = 0;
			int ret54 = 0;
			int[] fldCmd4 = new int[3];
			string[] fldNames4 = new string[3];
			int ret22 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strQry4, dirs4, ref query2, ref fldCount4, ref fldCmd4, ref fldNames4, ref ret54);

			decimal fldDedCAPRMIUM = 0;
			decimal fldFedTaxTotal = 0;
			decimal fldSSTaxTotal = 0;
			decimal fldMedTaxTotal = 0;
			decimal fldUITotal = 0;
			decimal fldSUITotal = 0;
			decimal fldTriMetTotal = 0;
			decimal fldTotDeduct = 0;
			decimal fldGrossTotal = 0;
			decimal fldDedOtherTotal = 0;
			
			while (ret22 != 0)
			{
				decimal payRecNumber = MBString.Str_Num_Val(dirs4[1]);
                PopulateOtherTax(payRecNumber, ClcPrp, ref fldDedFedTax, ref fldDedSSTax, ref fldDedMedTax, ref fldDedUI, ref fldDedSUI, 0, ref fldDedCAPRMIUM, ref fldDedTriMet, ref fldDedOther, ref otherDeductions);
                // Federal tax is reported net of the other deduction, which is totalled
                // separately. fldTotDeduct still counts the federal amount in full, with the other
                // deduction included.
                fldFedTaxTotal += fldDedFedTax - fldDedOther;
                fldDedOtherTotal += fldDedOther;
                fldSSTaxTotal += fldDedSSTax;
                fldMedTaxTotal += fldDedMedTax;
                fldUITotal += fldDedUI;
                fldSUITotal += fldDedSUI;
                fldTriMetTotal += fldDedTriMet;

				fldTotDeduct = fldTotDeduct + fldDedFedTax + fldDedSSTax + fldDedMedTax + fldDedUI + fldDedSUI + fldDedTriMet;

				// Gross is the sum of each record's grspay and addttl.
				fldGrossTotal += MBString.Str_Num_Val(dirs4[2]) + MBString.Str_Num_Val(dirs4[3]);
			
				ret22 = CBFunctions.Dbs_Nxt_Qry(0, dirs4, query2, fldCount4, fldCmd4, fldNames4);
			}
			ret22 = CBFunctions.Dbs_Cls_Qry(ref fldCount4, fldNames4);



			string strQry3 = "tmcdln.hrswrk";
			// Hours are summed across all jobs and without the crtfid filter, giving the
			// employee's total hours for the week.
			string strQry6 = "Select " + strQry3 + " From tmcdln,payrec,tmcdln Inner Join payrec On tmcdln.recnum = " +
				"payrec.recnum Where (PayRec.Status = 2 Or PayRec.Status = 3) and PayRec.EmpNum = " + employee;
			strQry6 = strQry6 + " And payrec.strprd >= #" + strStartDate + "# And payrec.payprd <= #" + endDate + "#";
			string[] dirs3 = new string[2];
			int fldCount3 = 0;
			int ret4 = 0;
			int[] fldCmd3 = new int[3];
			string[] fldNames3 = new string[3];
			int ret23 = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strQry6, dirs3, ref strQry3, ref fldCount3, ref fldCmd3, ref fldNames3, ref ret4);

			decimal fldEOWHrs = 0;

			while (ret23 != 0)
			{
				fldEOWHrs = fldEOWHrs + MBString.Str_Num_Val(dirs3[1]);
				ret23 = CBFunctions.Dbs_Nxt_Qry(0, dirs3, strQry3, fldCount3, fldCmd3, fldNames3);
			}
			ret23 = CBFunctions.Dbs_Cls_Qry(ref fldCount3, fldNames3);

			// Each pay group line is rebuilt in report order. The order is pay group, job, end
			// date, wrkcls, total amount, weekly gross and taxes, and net as gross minus
			// deductions. The regular base and add rates, the 23 day and rate fields, federal and
			// other totals, trade title and classification follow. The line ends with the
			// remaining 9 fields, check number, class code and weekly hours.
			foreach (KeyValuePair<decimal, string> kp in jobStrings)
			{
				string bline = kp.Key.ToString() + "\t";
				bline = bline + jobNumber + "\t";
				bline = bline + endDate + "\t";

                string thing = kp.Value.ToString();
				// These four names are reused positionally. In order they receive wrkcls, the
				// regular base rate, the regular add rate and the total amount.
				string paygrpLineOne = MBString.Str_Nxt_Stx(ref thing, "\t");
                string paygrpLineTwo = MBString.Str_Nxt_Stx(ref thing, "\t");
                string paygrpLineThree = MBString.Str_Nxt_Stx(ref thing, "\t");
                string paygrpLineFour = MBString.Str_Nxt_Stx(ref thing, "\t");

                bline = bline + paygrpLineOne + "\t";

                bline = bline + paygrpLineFour.ToString() + "\t";
                bline = bline + fldGrossTotal + "\t";
                bline = bline + fldSSTaxTotal + "\t";
                bline = bline + fldMedTaxTotal + "\t";
                bline = bline + fldTriMetTotal + "\t";
                bline = bline + fldUITotal + "\t";
                bline = bline + fldSUITotal + "\t";
                bline = bline + (fldGrossTotal - fldTotDeduct) + "\t";
                bline = bline + paygrpLineTwo + "\t";
                bline = bline + paygrpLineThree + "\t";

				// The 23 fields are 7 regular day hours, the overtime base rate, 7 overtime day
				// hours and 8 empty slots.
				for (int k = 1; k <= 23; k++)
				{
					string dayField = MBString.Str_Nxt_Stx(ref thing, "\t");
					bline = bline + dayField + "\t";
				}

                bline = bline + fldFedTaxTotal + "\t";
                bline = bline + fldDedOtherTotal + "\t";

				string box3TradeTitle = MBString.Str_Nxt_Stx(ref thing, "\t");
				bline = bline + box3TradeTitle + "\t";
				string box9Classification = MBString.Str_Nxt_Stx(ref thing, "\t");
				bline = bline + box9Classification + "\t";

				// The 9 fields are the overtime add rate, an empty slot and the 7 daily total
				// hours.
				for (int k = 1; k <= 9; k++)
				{
					string totalField = MBString.Str_Nxt_Stx(ref thing, "\t");
					bline = bline + totalField + "\t";
				}

                bline = bline + checkNumber + "\t";
				string classCode = MBString.Str_Nxt_Stx(ref thing, "\t");
                bline = bline + classCode + "\t";
                bline = bline + fldEOWHrs + "\t";

                ret.Add(bline);
			}

			return ret;
		}



		/// <summary>
		/// Returns true only when the stored configuration value equals "true" ignoring case. Any
		/// other value, including empty, gives false.
		/// </summary>
		public static bool UserHigherEmployeeRate()
		{
			// The key is padded to 30 characters and uppercased to match how it is stored in
			// MscTbl.
			string config = MBString.Str_Pad_Wrd("M5M2M2UseHigh", 30, false).ToUpper();
			string whrUseHigher = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "MscTbl", "DtaLin", config, "");
			bool ret = whrUseHigher.ToLower() == "true";
			return ret;
		}
    }
}
