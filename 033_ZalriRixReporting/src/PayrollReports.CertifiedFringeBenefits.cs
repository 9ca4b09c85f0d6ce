namespace ZalriRix.Reporting
{
    using System;
    using System.Collections.Generic;
    using NorveTor.SQL;
    using ZalriRix.DataAccess;
    using ZalriRix.DateUtilities;
    using ZalriRix.StringUtilities;

    /// <summary>
    /// This is the PayrollReports class that contains all methods to do with the building of reports on all payroll related items.
    /// </summary>
    public partial class PayrollReports
    {
        /// <summary>
        /// Calcalutes the fringe benefits for the hours specified and return the fringe benefits per deduction.
        /// </summary>
        /// <param name="connection">
        /// Is the connection to the database.
        /// </param>
        /// <param name="EmpNum">
        /// Is the employees in question.
        /// </param>
        /// <param name="regularHours">
        /// Is the regular hours that are to be worked.
        /// </param>
        /// <param name="overtimeHours">
        /// Is the Overtime Hours that are to be worked.
        /// </param>
        /// <param name="premiumHours">
        /// Is the premium hours to be worked.
        /// </param>
        /// <param name="includeAddToGross">
        /// Is the question wether or not to include the Add to Gross Fringe Benefits.
        /// </param>
        /// <param name="efbObjects">
        /// Are the list of Employee Fringe Benefit Objects that are to be built.
        /// </param>
        private static void PopulateEmployeeFringeBenefitsFromEmployee(Connection connection, decimal EmpNum, decimal regularHours, decimal overtimeHours, decimal premiumHours, bool includeAddToGross, ref List<EmployeeFringeBenefitHours> efbObjects)
        {
            // Each empqtd row links the employee to a deduction record through clcnum and gives
            // that employee's rate in dedrte. Array fields are read from index 1.
            decimal xDedRecord = 0;
            string sCalcTypeMethod = string.Empty;
            int iCalcType = 0;
            int iCalcMethod = 0;
            decimal dOvtFactor = 0;

            decimal dAllHours = (regularHours + overtimeHours) + premiumHours;

            string sUsrFields = "clcnum,dedrte";
            string sQry = "Select " + sUsrFields + " from empqtd Where recnum = " + EmpNum.ToString();

            string[] sEmpQtd = new string[3];
            RowData rdEmpQtd = connection.ReadData(sQry);
            List<string> dataEmpQtd = rdEmpQtd.GetFieldData();
            foreach (string empQtdData in dataEmpQtd)
            {
                sEmpQtd = empQtdData.ConvertToStringArray();

                xDedRecord = sEmpQtd[1].Str_Num_Val();
                // clctyp and clcmth come back as one tab-separated string and are taken apart in
                // that order.
                sCalcTypeMethod = MiddleMan.GetField(connection, "payded", "clctyp,clcmth", xDedRecord.ToString(), "recnum");
                iCalcType = (int)MBString.Str_Nxt_Str(1, ref sCalcTypeMethod, "\t").Str_Num_Val();
                iCalcMethod = (int)MBString.Str_Nxt_Str(1, ref sCalcTypeMethod, "\t").Str_Num_Val();

                // Only calculation types 2 and 3 are fringe benefits here. Other types add
                // nothing.
                if ((iCalcType == 2) || (iCalcType == 3))
                {
                    switch (iCalcMethod)
                    {
                        // Each method decides which hours the rate applies to and the factor it is
                        // scaled by. Methods 8 and 19 cover all hours at factor 1. Methods 9 and
                        // 12 cover only regular hours or only overtime plus premium hours. Methods
                        // 13 to 16 split the hours at 1, 1.5 or 2.
                        case 8:
                            dOvtFactor = 1M;
                            // The pay group is passed as 0 because these benefits come from the
                            // employee record rather than a pay group.
                            AddEmployeeFringeBenefit(connection, 0, xDedRecord, sEmpQtd[2].Str_Num_Val(), regularHours + overtimeHours + premiumHours, dOvtFactor, dAllHours, iCalcType, includeAddToGross, ref efbObjects);
                            break;
                        case 9:
                            if ((regularHours > 0.0M))
                            {
                                dOvtFactor = 1M;
                                AddEmployeeFringeBenefit(connection, 0, xDedRecord, sEmpQtd[2].Str_Num_Val(), regularHours, dOvtFactor, dAllHours, iCalcType, includeAddToGross, ref efbObjects);
                            }

                            break;
                        case 12:
                            if ((overtimeHours + premiumHours > 0.0M))
                            {
                                dOvtFactor = 1M;
                                AddEmployeeFringeBenefit(connection, 0, xDedRecord, sEmpQtd[2].Str_Num_Val(), overtimeHours + premiumHours, dOvtFactor, dAllHours, iCalcType, includeAddToGross, ref efbObjects);
                            }

                            break;
                        case 13:
                            if ((overtimeHours > 0.0M))
                            {
                                dOvtFactor = 1.5M;
                                AddEmployeeFringeBenefit(connection, 0, xDedRecord, sEmpQtd[2].Str_Num_Val(), overtimeHours, dOvtFactor, dAllHours, iCalcType, includeAddToGross, ref efbObjects);
                            }

                            if ((premiumHours > 0.0M))
                            {
                                dOvtFactor = 2M;
                                AddEmployeeFringeBenefit(connection, 0, xDedRecord, sEmpQtd[2].Str_Num_Val(), premiumHours, dOvtFactor, dAllHours, iCalcType, includeAddToGross, ref efbObjects);
                            }

                            break;
                        case 14:
                            if ((regularHours > 0.0M))
                            {
                                dOvtFactor = 1M;
                                AddEmployeeFringeBenefit(connection, 0, xDedRecord, sEmpQtd[2].Str_Num_Val(), regularHours, dOvtFactor, dAllHours, iCalcType, includeAddToGross, ref efbObjects);
                            }

                            if ((overtimeHours + premiumHours > 0.0M))
                            {
                                dOvtFactor = 1.5M;
                                AddEmployeeFringeBenefit(connection, 0, xDedRecord, sEmpQtd[2].Str_Num_Val(), overtimeHours + premiumHours, dOvtFactor, dAllHours, iCalcType, includeAddToGross, ref efbObjects);
                            }

                            break;
                        case 15:
                            if ((regularHours > 0.0M))
                            {
                                dOvtFactor = 1M;
                                AddEmployeeFringeBenefit(connection, 0, xDedRecord, sEmpQtd[2].Str_Num_Val(), regularHours, dOvtFactor, dAllHours, iCalcType, includeAddToGross, ref efbObjects);
                            }

                            if ((overtimeHours > 0.0M))
                            {
                                dOvtFactor = 1.5M;
                                AddEmployeeFringeBenefit(connection, 0, xDedRecord, sEmpQtd[2].Str_Num_Val(), overtimeHours, dOvtFactor, dAllHours, iCalcType, includeAddToGross, ref efbObjects);
                            }

                            if ((premiumHours > 0.0M))
                            {
                                dOvtFactor = 2M;
                                AddEmployeeFringeBenefit(connection, 0, xDedRecord, sEmpQtd[2].Str_Num_Val(), premiumHours, dOvtFactor, dAllHours, iCalcType, includeAddToGross, ref efbObjects);
                            }

                            break;
                        case 16:
                            if ((regularHours > 0.0M))
                            {
                                dOvtFactor = 1M;
                                AddEmployeeFringeBenefit(connection, 0, xDedRecord, sEmpQtd[2].Str_Num_Val(), regularHours, dOvtFactor, dAllHours, iCalcType, includeAddToGross, ref efbObjects);
                            }

                            if ((overtimeHours + premiumHours > 0.0M))
                            {
                                dOvtFactor = 2M;
                                AddEmployeeFringeBenefit(connection, 0, xDedRecord, sEmpQtd[2].Str_Num_Val(), overtimeHours + premiumHours, dOvtFactor, dAllHours, iCalcType, includeAddToGross, ref efbObjects);
                            }

                            break;
                        case 19:
                            dOvtFactor = 1M;
                            AddEmployeeFringeBenefit(connection, 0, xDedRecord, sEmpQtd[2].Str_Num_Val(), regularHours + overtimeHours + premiumHours, dOvtFactor, dAllHours, iCalcType, includeAddToGross, ref efbObjects);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// This method checks a fringe to make sure it's supported and then add it to the EmplyeeFringeBenefitHours object.
        /// </summary>
        /// <param name="connection">
        /// Is the connection to the database.
        /// </param>
        /// <param name="paygroup">
        /// Is the pay group associated with the checks
        /// </param>
        /// <param name="deductionRecord">
        /// Is the deduction record in question.
        /// </param>
        /// <param name="deductionRecordRate">
        /// Is the rate associated with that record.
        /// </param>
        /// <param name="effectiveHours">
        /// Is the hours that are involved.
        /// </param>
        /// <param name="OvtFct">
        /// Is the Overtime factor that we want to extend by to increase the rate to what we need it to be.
        /// </param>
        /// <param name="allHours">
        /// Is the total hours on the check.
        /// </param>
        /// <param name="calcType">
        /// Is the calculation type we are working wtih.
        /// </param>
        /// <param name="includeAddToGross">
        /// Is question to take in assist to the gross.
        /// </param>
        /// <param name="efbData">
        /// Is the list of objects that are being created to flow into the reports.
        /// </param>
        private static void AddEmployeeFringeBenefit(Connection connection, decimal paygroup, decimal deductionRecord, decimal deductionRecordRate, decimal effectiveHours, decimal OvtFct, decimal allHours, int calcType, bool includeAddToGross, ref List<EmployeeFringeBenefitHours> efbData)
        {
            string sBnfTyp = MiddleMan.GetField(connection, "payded", "bnftyp", deductionRecord.ToString(), "recnum");

            int iBnfTyp = (int)sBnfTyp.Str_Num_Val();

            // Benefit types above 12 are skipped.
            if (iBnfTyp <= 12)
            {
                string calcTy = string.Empty;
                if (calcType == 2)
                {
                    calcTy = "E";
                }

                if (calcType == 3)
                {
                    calcTy = "F";
                }

                // Type 3 (F) is always added. Type 2 (E) is added only when includeAddToGross is
                // true.
                if ((calcType == 3) || ((calcType == 2) && (includeAddToGross == true)))
                {
                    // The rate is scaled by the factor, for example a rate of 5 at a factor of 1.5
                    // is stored as 7.5.
                    efbData.Add(new EmployeeFringeBenefitHours((int)deductionRecord, paygroup, deductionRecordRate * OvtFct, effectiveHours, allHours, calcTy));
                }
            }
        }

        /// <summary>
        /// This method returns a dictinoary of Jobs with a string containing all the records for the employees on that job
        /// </summary>
        /// <param name="connection">
        /// Is the connection to the database.
        /// </param>
        /// <param name="endDate">
        /// Is the end date to use to figure out the certified payroll for the week.
        /// </param>
        /// <param name="jobQuery">
        /// Is the query to narrow down the selection of jobs.
        /// </param>
        /// <param name="employeeQuery">
        /// Is the query to narrow down the selection of employees
        /// </param>
        /// <returns>
        /// Dictionary of Jobs and the employees records that work on it.
        /// </returns>
        private static Dictionary<decimal, string> GetCertifiedJobsWithEmployees(Connection connection, string endDate, string jobQuery, string employeeQuery)
        {
            Dictionary<decimal, string> returnJobs = new Dictionary<decimal, string>();
            List<decimal> empRecords = new List<decimal>();
            string[] sTmCdLn = new string[3];

            string sQry = string.Empty;

            // get weekend start date
            int date = MBDate.Date2Num(endDate);
            string periodEndDate = MBDate.Num2Date(date);
            // The week runs from six days before the end date up to the end date, which makes
            // seven days inclusive.
            date = date - 6;
            string strDate = MBDate.Num2Date(date);

            string crtfly = " And UCase$(tmcdln.crtfid) = 'Y '";
            string userflds = "tmcdln.jobnum,payrec.empnum";
            sQry = "Select " + userflds;
            sQry = sQry + " From tmcdln,payrec,tmcdln inner join payrec on tmcdln.recnum = payrec.recnum";
            sQry = sQry + " Where (payrec.status = 2 or payrec.status = 3) " + crtfly + " And tmcdln.hrswrk > 0";

            if (jobQuery.Length > 0)
            {
                sQry = sQry + " And " + jobQuery;
            }
            else
            {
                sQry += " And tmcdln.jobnum > 0";
            }

            if (employeeQuery.Length > 0)
            {
                sQry = sQry + " And " + employeeQuery;
            }

            // A check is taken only if its pay period lies wholly inside that seven-day window.
            sQry = sQry + " And payrec.strprd >= #" + strDate + "# And payrec.payprd <= #" + periodEndDate + "# Order By tmcdln.jobnum, payrec.empnum";

            RowData tmdLnData = connection.ReadData(sQry);

            List<string> sTmdLn = tmdLnData.GetFieldData();
            if (sTmdLn.Count > 0)
            {
                int record = 0;
                while (record < sTmdLn.Count)
                {
                    sTmCdLn = sTmdLn[record].ConvertToStringArray();

                    decimal tm = sTmCdLn[1].Str_Num_Val();
                    decimal hldTm = tm;
                    // This grouping relies on the query's Order By tmcdln.jobnum, so each job's
                    // rows form one unbroken run. Without that order the same job could start a
                    // second run, and the Add below would throw on the duplicate key.
                    while (record < sTmdLn.Count && (hldTm == tm))
                    {
                        //// Add all the employees records
                        decimal empRecord = sTmCdLn[2].Str_Num_Val();

                        // An employee usually has several time card lines on one job, so each
                        // employee number is kept only once per job.
                        if (!empRecords.Contains(empRecord))
                        {
                            empRecords.Add(empRecord);
                        }

                        record++;
                        if (record < sTmdLn.Count)
                        {
                            sTmCdLn = sTmdLn[record].ConvertToStringArray();
                            hldTm = sTmCdLn[1].Str_Num_Val();
                        }
                        else
                        {
                            // -1 ends the inner loop after the last row. Without a job query, only
                            // rows with jobnum > 0 are selected, so -1 cannot match a real job.
                            hldTm = -1;
                        }
                    }

                    //// get string of employee recnums
                    string empRecs = string.Empty;
                    foreach (decimal emp in empRecords)
                    {
                        // Each record number is followed by a tab, trailing one included. For
                        // example, employees 12 and 15 give "12\t15\t".
                        empRecs = empRecs + emp.ToString() + "\t";
                    }

                    // Keys are unique because of the ordering above. The list is cleared so the
                    // next job starts empty.
                    returnJobs.Add(tm, empRecs);
                    empRecords.Clear();
                }
            }

            return returnJobs;
        }

        /// <summary>
        /// This method takes in the infomration to figure out what we need to do to create teh stat reports for the information that we need to do
        /// </summary>
        /// <param name="connection">
        /// Is the connection to the database.
        /// </param>
        /// <param name="reportingState">
        /// This is the state that we want to report stuff for.
        /// </param>
        /// <param name="jobNumber">
        /// Is the job number that is in question.
        /// </param>
        /// <param name="endDate">
        /// Is the Payroll end date that we're trying to get to report information for.
        /// </param>
        /// <param name="employee">
        /// Is the employee in question.
        /// </param>
        /// <param name="ClcPrp">
        /// Is the array that contains all of the fringe benefits that we're going to need to get the information for.
        /// </param>
        /// <param name="efbObjects">
        /// Is the list of objects that contain Employee Fringe Benifits we're going to need to know.
        /// </param>
        /// <param name="payrollAddObjects">
        /// Is the list of objects that contain Payroll Add records
        /// </param>
        /// <param name="otherDeductions">
        /// Is the dictoinary of other deductions ID/Amounts set aside.
        /// </param>
        /// <param name="checkNumber">
        /// Is the check number that this report is associated with.
        /// </param>
        /// <returns>
        /// This returns a list of strings that contain the information that we've been handed with the Employee in question.
        /// </returns>
        private static List<string> GetStateCertifiedEmployeeInfoOnJob(Connection connection, string reportingState, decimal jobNumber, string endDate, decimal employee, ClcAry[] ClcPrp, ref List<EmployeeFringeBenefitHours> efbObjects, ref List<PayrollAdds> payrollAddObjects, ref Dictionary<int, decimal> otherDeductions, out string checkNumber)
        {
            List<string> employeeData = new List<string>();

            // get week from End Date
            string[] tmCdLn = new string[8];

            // Index 0 is unused, 1 to 7 are the seven days from the week start, and 8 holds the
            // week total for the current pay group.
            decimal[] dailyHours = new decimal[9];
            decimal[] totalHours = new decimal[9];

            decimal[] hoursOvertimeA = new decimal[9];
            decimal[] hoursOvertimeB = new decimal[9];

            decimal dOtherTax = 0;
            decimal dOtherTaxMemo = 0;
            decimal dCertGrossAmt = 0;

            decimal rgFringeContr = 0;
            decimal ovtAFringeContr = 0;
            decimal ovtBFringeContr = 0;
            decimal OutAddFringe = 0;

            decimal premAmt = 0;
            decimal multiPremAmt = 0;
            decimal regularOutPremAmt = 0;
            decimal outPremAmt = 0;

            decimal liTax = 0;
            decimal oaTax = 0;
            decimal ssTax = 0;
            decimal medTax = 0;
            decimal sdiTax = 0;
            decimal recCert = 0;
            decimal taxesAmt = 0;
            decimal grossAmt = 0;
            decimal netAmt = 0;
            decimal payAddTotal = 0;

            decimal dOutAddFringes = 0;

            decimal adHourly = 0;
            decimal adJour = 0;
            decimal adFring = 0;
            decimal typ5adFring = 0;
            decimal typ6adFring = 0;
            decimal typ7adFring = 0;

            Dictionary<decimal, string> certCheckInfo = new Dictionary<decimal, string>();

            int date = MBDate.Date2Num(endDate);
            string periodEndDate = MBDate.Num2Date(date);
            date = date - 6;
            string strDate = MBDate.Num2Date(date);

            // get user defined rate purposes
            bool ue = UserHigherEmployeeRate(connection);

            string tempDate = strDate;
            for (int i = 1; i <= 7; i++)
            {
                //// set the date for each day of the week
                tmCdLn[i] = tempDate;
                date = MBDate.Date2Num(tempDate);
                date++;
                tempDate = MBDate.Num2Date(date);
            }

            // check for match in Time Card Tble for Job#
            string crtfly = " And UCase$(tmcdln.crtfid) = 'Y '";
            string userFlds = "payrec.recnum,payrec.grspay,payrec.addttl,payrec.dedttl,payrec.netpay,tmcdln.hrswrk,tmcdln.dtewrk,paytyp.systyp,tmcdln.paygrp,tmcdln.payrte,payrec.chknum";
            string sQry = "Select " + userFlds + " From tmcdln,payrec,paytyp,tmcdln inner join payrec on tmcdln.recnum = payrec.recnum, tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum";
            sQry = sQry + " Where (payrec.status = 2 or payrec.status = 3) " + crtfly + " And tmcdln.jobnum = " + jobNumber.ToString() + " And payrec.empnum = " + employee.ToString() + " And tmcdln.hrswrk > 0";

            sQry = sQry + " And payrec.strprd >= #" + strDate + "# And payrec.payprd <= #" + periodEndDate + "# Order By tmcdln.jobnum, payrec.empnum, tmcdln.paygrp, tmcdln.dtewrk";

            string[] sTmCdLn = new string[12];

            checkNumber = string.Empty;

            RowData tmdLnData = connection.ReadData(sQry);
            List<string> sTmdLn = tmdLnData.GetFieldData();

            if (sTmdLn.Count > 0)
            {
                int record = 0;
                while (record < sTmdLn.Count)
                {
                    sTmCdLn = sTmdLn[record].ConvertToStringArray();

                    decimal payGrp = sTmCdLn[9].Str_Num_Val();

                    decimal hldPayGrp = payGrp;

                    int payPt = 0;

                    decimal recPayRec = sTmCdLn[1].Str_Num_Val();

                    // The check number is overwritten for each pay group, so the value returned is
                    // the check on the first row of the last pay group read.
                    checkNumber = sTmCdLn[11]; ////this is the last check until we get to the Next payrecords

                    // Wage and hour sums for pay time types are reset for each pay group.
                    // adHourly, adJour and adFring are not reset here and carry over between
                    // groups.
                    outPremAmt = 0;
                    recCert = 0;
                    regularOutPremAmt = 0;
                    premAmt = 0;
                    multiPremAmt = 0;
                    // Rows are ordered by job, employee, pay group and then work date. This loop
                    // therefore gathers one pay group's lines into a single report line, and the
                    // -1 sentinel ends it after the last row.
                    while (record < sTmdLn.Count && hldPayGrp == sTmCdLn[9].Str_Num_Val())
                    {
                        for (int i = 1; i <= 7; i++)////each day of the week
                        {
                            if (MBDate.FormatDate(MBDate.Parse(sTmCdLn[7])) == tmCdLn[i])
                            {
                                // Pay types 1, 4, 5 and 6 count as regular hours, 2 as overtime A
                                // and 3 as overtime B. Other types match a day but add nothing.
                                payPt = (int)sTmCdLn[8].Str_Num_Val();
                                switch (payPt)
                                {
                                    case 1:
                                    case 4:
                                    case 5:
                                    case 6:
                                        dailyHours[i] = dailyHours[i] + sTmCdLn[6].Str_Num_Val();
                                        dailyHours[8] = dailyHours[8] + sTmCdLn[6].Str_Num_Val();
                                        outPremAmt = outPremAmt + (sTmCdLn[6].Str_Num_Val() * sTmCdLn[10].Str_Num_Val());
                                        // A line with a zero pay rate adds no wages here. Its
                                        // hours are counted separately so they can be priced later
                                        // at the add or employee rates.
                                        if (sTmCdLn[10].Str_Num_Val() == 0)
                                        {
                                            regularOutPremAmt = regularOutPremAmt + sTmCdLn[6].Str_Num_Val();
                                        }

                                        break;
                                    case 2:
                                        hoursOvertimeA[i] = hoursOvertimeA[i] + sTmCdLn[6].Str_Num_Val();
                                        hoursOvertimeA[8] = hoursOvertimeA[8] + sTmCdLn[6].Str_Num_Val();
                                        recCert = recCert + (sTmCdLn[6].Str_Num_Val() * sTmCdLn[10].Str_Num_Val());
                                        if (sTmCdLn[10].Str_Num_Val() == 0)
                                        {
                                            premAmt = premAmt + sTmCdLn[6].Str_Num_Val();
                                        }

                                        break;
                                    case 3:
                                        hoursOvertimeB[i] = hoursOvertimeB[i] + sTmCdLn[6].Str_Num_Val();
                                        hoursOvertimeB[8] = hoursOvertimeB[8] + sTmCdLn[6].Str_Num_Val();
                                        recCert = recCert + (sTmCdLn[6].Str_Num_Val() * sTmCdLn[10].Str_Num_Val());
                                        if (sTmCdLn[10].Str_Num_Val() == 0)
                                        {
                                            multiPremAmt = multiPremAmt + sTmCdLn[6].Str_Num_Val();
                                        }

                                        break;
                                }

                                // Setting i to 8 stops the day search once the line's work date
                                // has matched a day.
                                i = 8;
                            }
                        }

                        record++;
                        if (record < sTmdLn.Count)
                        {
                            sTmCdLn = sTmdLn[record].ConvertToStringArray();
                        }
                        else
                        {
                            hldPayGrp = -1;
                        }
                    }

                    // These three add rates are cleared for each pay group before
                    // PopulatePayrollAdds fills them.
                    typ5adFring = 0;
                    typ6adFring = 0;
                    typ7adFring = 0;

                    // retrieve addr info
                    PopulatePayrollAdds(connection, payGrp, employee, ref adHourly, ref adJour, ref adFring, ref typ5adFring, ref typ6adFring, ref typ7adFring, dailyHours[8], hoursOvertimeA[8], hoursOvertimeB[8], ref payrollAddObjects);

                    // Get Fringes
                    PopulateEmployeeFringeBenefits(connection, payGrp, employee, dailyHours[8], hoursOvertimeA[8], hoursOvertimeB[8], false, ref efbObjects);

                    // The result is four tab-separated fields read in this order: work class code,
                    // level, price code and class code.
                    string certId = MiddleMan.GetField(connection, "paygrp", "wrkcls,clslvl,clsprc,clscde", payGrp.ToString(), "recnum");
                    string certCde = MBString.Str_Nxt_Stx(ref certId, "\t");
                    decimal certLvl = MBString.Str_Nxt_Stx(ref certId, "\t").Str_Num_Val(); ////worklevel
                    string certLvlString = string.Empty;
                    // Levels 1, 2 and 3 map to T, A and J. Any other level leaves the field empty.
                    if (certLvl == 1)
                    {
                        certLvlString = "T";
                    }
                    else if (certLvl == 2)
                    {
                        certLvlString = "A";
                    }
                    else if (certLvl == 3)
                    {
                        certLvlString = "J";
                    }

                    string certPrc = MBString.Str_Nxt_Stx(ref certId, "\t");

                    string certAppn = MBString.Str_Nxt_Stx(ref certId, "\t");
                    // Zero-rate hours are priced only when some exist, and the user rate lookup
                    // runs only in that case.
                    if ((multiPremAmt > 0.0M) || (regularOutPremAmt > 0.0M) || (premAmt > 0.0M))
                    {
                        if (ue == true)
                        {
                            string hldUpUERt = MiddleMan.GetField(connection, "payrec", "payrt1,payrt2,payrt3", recPayRec.ToString(), "recnum");
                            decimal poUERt1 = MBString.Str_Nxt_Stx(ref hldUpUERt, "\t").Str_Num_Val();
                            decimal poUErt2 = MBString.Str_Nxt_Stx(ref hldUpUERt, "\t").Str_Num_Val();
                            decimal poUErt3 = MBString.Str_Nxt_Stx(ref hldUpUERt, "\t").Str_Num_Val();

                            // With the higher-rate option on, each add rate is raised to the
                            // check's own rate when the check's rate is higher. It is never
                            // lowered.
                            if (poUERt1 > adFring)
                            {
                                adFring = poUERt1;
                            }

                            if (poUErt2 > adJour)
                            {
                                adJour = poUErt2;
                            }

                            if (poUErt3 > adHourly)
                            {
                                adHourly = poUErt3;
                            }
                        }

                        // For example, 10 zero-rate regular hours at an adFring of 30 add 300 to
                        // regular wages. Zero-rate overtime A uses adJour and overtime B uses
                        // adHourly.
                        outPremAmt = outPremAmt + (regularOutPremAmt * adFring);
                        recCert = recCert + (premAmt * adJour);
                        recCert = recCert + (multiPremAmt * adHourly);
                    }

                    decimal ovtPRatenum = hoursOvertimeB[8] * typ5adFring;
                    decimal ovtARatenum = hoursOvertimeA[8] * typ6adFring;
                    // Despite its name, this is an amount: overtime wages plus the type 5 and type
                    // 6 add amounts on overtime B and A hours.
                    decimal ovtHours = recCert + ovtPRatenum + ovtARatenum;
                    decimal regularHours = hoursOvertimeB[8] + hoursOvertimeA[8];
                    decimal ovtARateAvg = 0;
                    if (regularHours > 0.0M)
                    {
                        // This is the average overtime wage per overtime hour, for example 180
                        // over 4 hours gives 45. It stays 0 when there are no overtime hours.
                        ovtARateAvg = recCert / regularHours;
                    }

                    decimal crtRateContrib = dailyHours[8] * typ7adFring;
                    decimal result = outPremAmt + crtRateContrib;
                    decimal crtRateAvg = 0;
                    if (dailyHours[8] > 0.0M)
                    {
                        // This is the average regular wage per regular hour, for example 1200 over
                        // 40 hours gives 30. It stays 0 when there are no regular hours.
                        crtRateAvg = outPremAmt / dailyHours[8];
                    }

                    // The per-day overtime arrays are cleared here, after their values are copied
                    // into totalHours, so the next pay group starts from zero. The week totals at
                    // index 8 are kept until 662 because 618 still reads them.
                    for (int i = 1; i <= 7; i++)
                    {
                        //// sum total hours /payrtes set to zero
                        totalHours[i] = hoursOvertimeB[i] + hoursOvertimeA[i];
                        hoursOvertimeB[i] = 0;
                        hoursOvertimeA[i] = 0;
                    }

                    // The gross total is regular wages plus the type 7 amount plus overtime wages
                    // and the type 5 and 6 amounts. For example, 1200 + 40 + 180 + 20 gives 1440.
                    string dataOut = (result + ovtHours).ToString();
                    decimal insAmt = typ7adFring;

                    decimal ovtFringeRateAvg = 0;
                    if (regularHours > 0.0M)
                    {
                        // This is the overtime add rate weighted by hours. For example, 2 hours at
                        // 6 and 2 hours at 10 give 32 over 4 hours, which is 8.
                        ovtFringeRateAvg = ((typ6adFring * hoursOvertimeA[8]) + (typ5adFring * hoursOvertimeB[8])) / regularHours;
                    }

                    ////record employee data to main out stream
                    string tmpStr = certCde + "\t"; //// 1 Code
                    tmpStr = tmpStr + crtRateAvg.ToString() + "\t"; //// 2 Average Wage
                    tmpStr = tmpStr + insAmt.ToString() + "\t"; //// 3
                    tmpStr = tmpStr + dataOut + "\t"; //// 4 Gross TOT
                    tmpStr = tmpStr + dailyHours[1].ToString() + "\t"; ////5
                    tmpStr = tmpStr + dailyHours[2].ToString() + "\t"; ////6
                    tmpStr = tmpStr + dailyHours[3].ToString() + "\t"; ////7
                    tmpStr = tmpStr + dailyHours[4].ToString() + "\t"; ////8
                    tmpStr = tmpStr + dailyHours[5].ToString() + "\t"; ////9
                    tmpStr = tmpStr + dailyHours[6].ToString() + "\t"; ////10
                    tmpStr = tmpStr + dailyHours[7].ToString() + "\t"; ////11
                    tmpStr = tmpStr + ovtARateAvg.ToString() + "\t"; ////12 Overtime average rate
                    tmpStr = tmpStr + totalHours[1].ToString() + "\t"; ////13
                    tmpStr = tmpStr + totalHours[2].ToString() + "\t"; ////14
                    tmpStr = tmpStr + totalHours[3].ToString() + "\t"; ////15
                    tmpStr = tmpStr + totalHours[4].ToString() + "\t"; ////16
                    tmpStr = tmpStr + totalHours[5].ToString() + "\t"; ////17
                    tmpStr = tmpStr + totalHours[6].ToString() + "\t"; ////18
                    tmpStr = tmpStr + totalHours[7].ToString() + "\t"; ////19
                    tmpStr = tmpStr + "\t"; ////20
                    tmpStr = tmpStr + "\t"; ////21
                    tmpStr = tmpStr + "\t"; ////22
                    tmpStr = tmpStr + "\t"; ////23
                    tmpStr = tmpStr + "\t"; ////24
                    tmpStr = tmpStr + "\t"; ////25
                    tmpStr = tmpStr + "\t"; ////26
                    tmpStr = tmpStr + "\t"; ////27
                    tmpStr = tmpStr + certLvlString + "\t"; ////28
                    tmpStr = tmpStr + certPrc + "\t"; ////29
                    tmpStr = tmpStr + ovtFringeRateAvg.ToString() + "\t\t"; ////30, 31
                    // dailyHours is read for fields 5 to 11 before it is cleared here. The
                    // combined columns add regular and overtime hours for each day.
                    for (int i = 1; i <= 7; i++)
                    {
                        tmpStr = tmpStr + (dailyHours[i] + totalHours[i]).ToString() + "\t"; ////32 - 38
                        dailyHours[i] = 0;
                    }

                    tmpStr = tmpStr + certAppn + "\t"; ////39

                    // The key is the pay group. Each pay group forms one run because of the
                    // ordering, so Add does not meet a duplicate.
                    certCheckInfo.Add(payGrp, tmpStr);

                    hoursOvertimeB[8] = 0;
                    hoursOvertimeA[8] = 0;
                    dailyHours[8] = 0;
                }
            }

            // Unlike the time card query, this one is not limited to the job or the certified
            // flag. It covers every check the employee has in the week, so the same totals are
            // repeated on every pay group line.
            string userFlds2 = "payrec.recnum,payrec.grspay,payrec.addttl";
            string sQry2 = "Select " + userFlds2 + " From PayRec Where (PayRec.Status = 2 Or PayRec.Status = 3) and PayRec.EmpNum = " + employee.ToString();
            sQry2 = sQry2 + " And payrec.strprd >= #" + strDate + "# And payrec.payprd <= #" + periodEndDate + "#";

            string[] sPayRec = new string[4];

            RowData payRecData = connection.ReadData(sQry2);
            List<string> sPayRecs = payRecData.GetFieldData();

            foreach (string payRecord in sPayRecs)
            {
                sPayRec = payRecord.ConvertToStringArray();
                decimal recPr = sPayRec[1].Str_Num_Val();

                PopulateOtherTax(connection, recPr, ClcPrp, ref liTax, ref oaTax, ref ssTax, ref medTax, ref sdiTax, 0, ref dOtherTax, ref taxesAmt, ref dOtherTaxMemo, ref otherDeductions);

                dOutAddFringes = dOutAddFringes + (liTax - dOtherTaxMemo);
                OutAddFringe = OutAddFringe + dOtherTaxMemo;
                ovtAFringeContr = ovtAFringeContr + oaTax;
                ovtBFringeContr = ovtBFringeContr + ssTax;
                rgFringeContr = rgFringeContr + medTax;
                netAmt = netAmt + sdiTax;
                grossAmt = grossAmt + taxesAmt;
                // This is the sum of every tax and deduction amount returned for the check, and it
                // is subtracted from the adds total at 732.
                dCertGrossAmt = dCertGrossAmt + liTax + oaTax + ssTax + medTax + sdiTax + taxesAmt;

                // payAddTotal adds gross pay and the add total of each check.
                payAddTotal = payAddTotal + (sPayRec[2].Str_Num_Val() + sPayRec[3].Str_Num_Val());
            }

            string userFlds3 = "tmcdln.hrswrk";
            // These are the employee's hours on all jobs in the week, with no certified filter,
            // written last on each line.
            string sQry3 = "Select " + userFlds3 + " From tmcdln,payrec,tmcdln Inner Join payrec On tmcdln.recnum = payrec.recnum Where (PayRec.Status = 2 Or PayRec.Status = 3) and PayRec.EmpNum = " + employee.ToString();
            sQry3 = sQry3 + " And payrec.strprd >= #" + strDate + "# And payrec.payprd <= #" + periodEndDate + "#";

            string[] sTmCdLndata = new string[2];

            RowData tmdLnData2 = connection.ReadData(sQry3);
            List<string> sTmdLn2 = tmdLnData2.GetFieldData();
            decimal holdTotlhrs = 0;
            foreach (string tmCdLnd in sTmdLn2)
            {
                sTmCdLndata = tmCdLnd.ConvertToStringArray();

                holdTotlhrs = holdTotlhrs + sTmCdLndata[1].Str_Num_Val();
            }

            foreach (KeyValuePair<decimal, string> statReports in certCheckInfo)
            {
                string initialInfo = statReports.Key.ToString() + "\t";
                initialInfo = initialInfo + jobNumber.ToString() + "\t";
                initialInfo = initialInfo + endDate + "\t";
                string statCheckInfo = statReports.Value.ToString();

                // The stored line is read back field by field in the order it was written at 622
                // to 658. Adding, removing or moving a field there shifts every field read below.
                string cert = MBString.Str_Nxt_Stx(ref statCheckInfo, "\t");
                string wageps = MBString.Str_Nxt_Stx(ref statCheckInfo, "\t");
                string tax = MBString.Str_Nxt_Stx(ref statCheckInfo, "\t");
                string dataOut = MBString.Str_Nxt_Stx(ref statCheckInfo, "\t");

                initialInfo = initialInfo + cert + "\t";
                initialInfo = initialInfo + dataOut.ToString() + "\t";
                initialInfo = initialInfo + payAddTotal + "\t";
                initialInfo = initialInfo + ovtAFringeContr + "\t";
                initialInfo = initialInfo + ovtBFringeContr + "\t";
                initialInfo = initialInfo + grossAmt + "\t";
                initialInfo = initialInfo + rgFringeContr + "\t";
                initialInfo = initialInfo + netAmt + "\t";
                initialInfo = initialInfo + (payAddTotal - dCertGrossAmt) + "\t";
                initialInfo = initialInfo + wageps + "\t";
                initialInfo = initialInfo + tax + "\t";

                //// daily hours, overtime average rate, overtime hours and the empty columns
                for (int field = 5; field <= 27; field++)
                {
                    initialInfo = initialInfo + MBString.Str_Nxt_Stx(ref statCheckInfo, "\t") + "\t";
                }

                initialInfo = initialInfo + dOutAddFringes + "\t";
                initialInfo = initialInfo + OutAddFringe + "\t";
                string levelCode = MBString.Str_Nxt_Stx(ref statCheckInfo, "\t");
                initialInfo = initialInfo + levelCode + "\t";
                string priceCode = MBString.Str_Nxt_Stx(ref statCheckInfo, "\t");
                initialInfo = initialInfo + priceCode + "\t";

                //// overtime fringe average and the combined daily hours
                for (int field = 30; field <= 38; field++)
                {
                    initialInfo = initialInfo + MBString.Str_Nxt_Stx(ref statCheckInfo, "\t") + "\t";
                }

                // The check number goes after field 38 and before the class code, which is stored
                // field 39.
                initialInfo = initialInfo + checkNumber + "\t"; //// is on purpose
                string classCode = MBString.Str_Nxt_Stx(ref statCheckInfo, "\t");
                initialInfo = initialInfo + classCode + "\t";
                initialInfo = initialInfo + holdTotlhrs + "\t";
                employeeData.Add(initialInfo);
            }

            return employeeData;
        }

        /// <summary>
        /// Reads the user option that decides whether the higher employee rate is used.
        /// </summary>
        /// <param name="connection">
        /// Is the connection to the database.
        /// </param>
        /// <returns>
        /// True when the higher employee rate is to be used.
        /// </returns>
        public static bool UserHigherEmployeeRate(Connection connection)
        {
            // The entry name is padded to 150 characters and uppercased so it matches the stored
            // dtanme value.
            string entryName = ("M5M2M2UseHigh".Str_Pad_Wrd(150, false)).ToUpper();
            string cf = MiddleMan.GetField(connection, "MscTbl", "DtaLin", entryName, "dtanme");
            // Only the text "true", in any letter case, turns the option on. Any other value,
            // including empty, leaves it off.
            bool compareTo = (cf.ToLower() == "true");
            return compareTo;
        }
    }
}
