/*
 * Builds payroll report data on fringe benefits and certified jobs, using database queries that
 * are opened, walked row by row and closed through CBFunctions. For one employee, each
 * quarter-to-date deduction is looked up in payded, and its calculation method decides which of
 * the regular, overtime and premium hours are paired with which rate multiplier.
 * AddEmployeeFringeBenefit then keeps only deductions whose payded benefit type is 12 or less and
 * appends them to the caller's list. Separately, for a seven-day window ending on a given date,
 * each certified job number is mapped to a tab-separated string of the distinct employees with
 * hours on it.
 */
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// Appends fringe-benefit entries for one employee to efbObjects, which is never cleared
        /// here, so repeated calls add to what the caller already holds.
        /// </summary>
        private static void PopulateEmployeeFringeBenefitsFromEmployee(decimal EmpNum, decimal regularHours, decimal overtimeHours, decimal premiumHours, ref List<EmployeeFringeBenefitHours> efbObjects)
        {
            //loop through all of the employee's QTD deductions. those with a bnftyp < 13 are fringe benefits.
            int iSts, iFldCt = 0, iRecCt = 0;
            decimal dDedRec;
            string strDedRec, strData;
            int iBenefitType, iBenefitTypeRate = 0;
            // Passed as allHours to every entry, so each entry carries the employee's total hours
            // whatever subset of hours it covers.
            decimal sumOfHours = regularHours + overtimeHours + premiumHours;
            decimal OTMult;

            //get employee qtd deductions
            string strFlds = "clcnum,dedrte";
            string strQry = "Select " + strFlds + " from empqtd Where recnum = " + EmpNum.ToString();
            // The query fills strData1 from index 1, so with two fields strData1[1] is clcnum and
            // strData1[2] is dedrte; index 0 is not read.
            int[] iFldTyps = new int[11];
            string[] strData1 = new string[2 + 1];
            string[] strRecPtrs = new string[11];
            // A nonzero status means a row is loaded into strData1; Dbs_Nxt_Qry advances it, and
            // Dbs_Cls_Qry must run after the loop ends.
            iSts = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strQry, strData1, ref strFlds, ref iRecCt, ref iFldTyps, ref strRecPtrs, ref iFldCt);

            while (iSts != 0)
            {
                // clcnum is used as the payded record number to find the deduction's calculation
                // settings.
                dDedRec = MBString.Str_Num_Val(strData1[1]);

                //retrieve the needed fields from payded
                strData = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clctyp,clcmth", dDedRec.ToString(), "recnum");

                //parse the returned 'strData' variable. clctyp and clcmth are delimited by tab characters
                iBenefitType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strData, "\t"));
                // Both calls work on the same ref string, reading clctyp then clcmth in the order
                // they were requested.
                iBenefitTypeRate = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strData, "\t"));

                //if the benefit type is Fringe Benefits
                if (iBenefitType == 3)
                {
                    // Calculation methods not listed here, like any clctyp other than 3, add no
                    // entry.
                    switch (iBenefitTypeRate)
                    {
                        // Unlike the other cases, no hours check is made, so an entry is added
                        // even when the employee has zero hours.
                        case 8: //All Other Fringe Benefits
                            /*This dedrte value is calculated using the payroll deduction's payrecidset
                            and the sum of hours worked for the date range*/
                            OTMult = 1;
                            AddEmployeeFringeBenefit(0, dDedRec, MBString.Str_Num_Val(strData1[2]), regularHours + overtimeHours + premiumHours, OTMult, sumOfHours, ref efbObjects);
                            break;
                        case 9: //All Other Fringe Benefits - Regular Hourly
                            if (regularHours > 0)
                            {
                                OTMult = 1;
                                AddEmployeeFringeBenefit(0, dDedRec, MBString.Str_Num_Val(strData1[2]), regularHours, OTMult, sumOfHours, ref efbObjects);
                            }
                            break;
                        case 12: //All Other Fringe Benefits - Overtime Hourly
                            if (overtimeHours + premiumHours > 0)
                            {
                                OTMult = 1;
                                AddEmployeeFringeBenefit(0, dDedRec, MBString.Str_Num_Val(strData1[2]), overtimeHours + premiumHours, OTMult, sumOfHours, ref efbObjects);
                            }
                            break;
                        // Regular hours are not counted under this method; overtime is paid at 1.5
                        // times dedrte and premium hours at 2 times.
                        case 13: //Prevailing Fringe Benefits
                            if (overtimeHours > 0)
                            {
                                OTMult = 1.5M;
                                AddEmployeeFringeBenefit(0, dDedRec, MBString.Str_Num_Val(strData1[2]), overtimeHours, OTMult, sumOfHours, ref efbObjects);
                            }
                            if (premiumHours > 0)
                            {
                                OTMult = 2;
                                AddEmployeeFringeBenefit(0, dDedRec, MBString.Str_Num_Val(strData1[2]), premiumHours, OTMult, sumOfHours, ref efbObjects);
                            }
                            break;
                        // Overtime and premium hours are combined into one entry at 1.5 times the
                        // rate.
                        case 14: //Prevailing Wage and Fringe Benefits
                            if (regularHours > 0)
                            { //Regular Hours
                                OTMult = 1;
                                AddEmployeeFringeBenefit(0, dDedRec, MBString.Str_Num_Val(strData1[2]), regularHours, OTMult, sumOfHours, ref efbObjects);
                            }
                            if (overtimeHours + premiumHours > 0)
                            { //Premium Time Hours
                                OTMult = 1.5M;
                                AddEmployeeFringeBenefit(0, dDedRec, MBString.Str_Num_Val(strData1[2]), overtimeHours + premiumHours, OTMult, sumOfHours, ref efbObjects);
                            }
                            break;
                        // Example: dedrte 4.00 with 40 regular, 5 overtime and 2 premium hours
                        // gives three entries, at rates 4.00, 6.00 and 8.00 for 40, 5 and 2 hours,
                        // each with 47 total hours.
                        case 15: //Enter Each Type of Hours Separately
                            if (regularHours > 0)
                            { //Regular Hours
                                OTMult = 1;
                                AddEmployeeFringeBenefit(0, dDedRec, MBString.Str_Num_Val(strData1[2]), regularHours, OTMult, sumOfHours, ref efbObjects);
                            }
                            if (overtimeHours > 0)
                            { //Overtime Hours
                                OTMult = 1.5M;
                                AddEmployeeFringeBenefit(0, dDedRec, MBString.Str_Num_Val(strData1[2]), overtimeHours, OTMult, sumOfHours, ref efbObjects);
                            }
                            if (premiumHours > 0)
                            { //Premium Time Hours
                                OTMult = 2;
                                AddEmployeeFringeBenefit(0, dDedRec, MBString.Str_Num_Val(strData1[2]), premiumHours, OTMult, sumOfHours, ref efbObjects);
                            }
                            break;
                        // Overtime and premium hours are combined into one entry at twice the
                        // rate.
                        case 16: //All Other Fringe Benefits - Straight Time & Enter Each Type of Hours Separately
                            if (regularHours > 0)
                            {
                                OTMult = 1;
                                AddEmployeeFringeBenefit(0, dDedRec, MBString.Str_Num_Val(strData1[2]), regularHours, OTMult, sumOfHours, ref efbObjects);
                            }
                            if (overtimeHours + premiumHours > 0)
                            {
                                OTMult = 2;
                                AddEmployeeFringeBenefit(0, dDedRec, MBString.Str_Num_Val(strData1[2]), overtimeHours + premiumHours, OTMult, sumOfHours, ref efbObjects);
                            }
                            break;
                        default:
                            break;
                    }
                }

                iSts = CBFunctions.Dbs_Nxt_Qry(0, strData1, strFlds, iRecCt, iFldTyps, strRecPtrs);
            }

            // Releases the record pointers held by the query.
            iSts = CBFunctions.Dbs_Cls_Qry(ref iRecCt, strRecPtrs);
        }

        /// <summary>
        /// Appends one entry whose rate is the deduction rate times the multiplier, but only when
        /// the deduction's payded benefit type is 12 or less; otherwise the call adds nothing.
        /// </summary>
        private static void AddEmployeeFringeBenefit(decimal paygroup, decimal deductionRecord, decimal deductionRecordRate, decimal effectiveHours, decimal OvtFct, decimal allHours, ref List<EmployeeFringeBenefitHours> efbData)
        {
            // Re-reads payded for each call, so one deduction may be looked up several times when
            // it yields several entries.
            int deductionBenefitType = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "bnftyp", deductionRecord.ToString(), "recnum"));
            //the paygroup parameter is not currently used as anything other than 0

            if (deductionBenefitType <= 12)
            {
                // Example: deductionRecordRate 4.00 with OvtFct 1.5 stores a rate of 6.00.
                efbData.Add(new EmployeeFringeBenefitHours((int)deductionRecord, paygroup, deductionRecordRate * (OvtFct), effectiveHours, allHours));
            }
        }

        /// <summary>
        /// Returns job number to a string of employee numbers, each followed by a tab, such as
        /// "101\t105\t"; jobs with no matching rows are absent.
        /// </summary>
        private static Dictionary<decimal, string> GetCertifiedJobsWithEmployees(string endDate, string jobQuery, string employeeQuery)
        {
            Dictionary<decimal, string> dict = new Dictionary<decimal, string>();
            List<decimal> empNums = new List<decimal>();
            string tab = "\t";

            string[] strData = new string[2 + 1];
            int iFldCt = 0;
            int[] iFldTyps = new int[2 + 1];
            string[] strRecPtrs = new string[2 + 1];
            int iRecCt = 0;
            int iSts = 0;
            string strFlds = string.Empty;
            string strQry = string.Empty;

            int startDate = MBDate.Date2Num(endDate);
            // The window spans the end date and the six days before it, seven days inclusive.
            startDate -= 6; //7 day week

            string strStart = MBDate.Num2Date(startDate);

            // The certified flag is upper-cased and compared to 'Y ' exactly as written here,
            // trailing space included.
            string onlyCertJobs = " And UCase$(tmcdln.crtfid) = 'Y '";

            strFlds = "tmcdln.jobnum,payrec.empnum";
            strQry = "Select " + strFlds + " From tmcdln,payrec,tmcdln inner join payrec on tmcdln.recnum = payrec.recnum";
            // Only payroll records with status 2 or 3 and time-card lines with positive hours are
            // counted.
            strQry += " Where (payrec.status = 2 or payrec.status = 3) " + onlyCertJobs + " And tmcdln.hrswrk > 0";
            if (jobQuery.Length > 0)
            {
                strQry += " And " + jobQuery;
            }
            else
            {
                // Without a job filter, rows with job number 0 or less are excluded.
                strQry += " And tmcdln.jobnum > 0";
            }
            if (employeeQuery.Length > 0)
            {
                strQry += " And " + employeeQuery;
            }

            // Ordering by job is what lets the loop below group rows; each job forms one
            // contiguous run, so dict.Add sees each key once.
            strQry += " And payrec.strprd >= #" + strStart + "# And payrec.payprd <= #" + endDate + "# Order By tmcdln.jobnum, payrec.empnum";
            iSts = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strQry, strData, ref strFlds, ref iRecCt, ref iFldTyps, ref strRecPtrs, ref iFldCt);
            while (iSts != 0)
            {
                decimal job, job2;
                string emps;

                job = MBString.Str_Num_Val(strData[1]);

                job2 = job;

                // Consumes every row of the current job, collecting each employee number once even
                // when it appears on several rows.
                while (iSts != 0 && job2 == job)
                {
                    decimal emp2 = MBString.Str_Num_Val(strData[2]);
                    if (!empNums.Contains(emp2))
                    {
                        empNums.Add(emp2);
                    }

                    // After the last row, job2 is set to -1 so the inner loop stops; otherwise the
                    // row just read belongs to the next job and the outer loop starts from it
                    // without advancing again.
                    iSts = CBFunctions.Dbs_Nxt_Qry(0, strData, strFlds, iRecCt, iFldTyps, strRecPtrs);
                    if (iSts != 0)
                    {
                        job2 = MBString.Str_Num_Val(strData[1]);
                    }
                    else { job2 = -1; }
                }

                emps = string.Empty;
                //convert list to string
                foreach (decimal j in empNums)
                {
                    emps += (j.ToString() + tab);
                }

                dict.Add(job, emps);
                // Cleared so the next job's employees are not mixed with this one's.
                empNums.Clear();
            }
            // Closes the query once all rows are consumed.
            iSts = CBFunctions.Dbs_Cls_Qry(ref iRecCt, strRecPtrs);

            return dict;
        }
    }
}
