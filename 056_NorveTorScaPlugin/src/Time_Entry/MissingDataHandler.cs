/*
 * Fills in payroll details for a time entry by reading company settings and employee, job, pay
 * group, cost code and equipment records through CBFunctions.Dbs_Get_Fld at
 * DataFunctions.GetDataPath(). A multi-field read comes back as one tab-separated string that is
 * consumed field by field, in the order the field names were requested, with Str_Nxt_Str or
 * Str_Nxt_Stx. GetLocality keeps a job cache in its ref parameters and hands back the job
 * department and certified flag that GetDepartment and GetCertified take as inputs. The pay group
 * and pay rate results match the parameters of GetEmployeePayRate and GetEmployeeCompCode, and the
 * two company settings supply the boolean switches those methods take.
 */
using System;
using System.Linq;
using ZalriRix.DB;
using ZalriRix.StringUtilities;

namespace NorveTor.ScaPlugin.Time_Entry
{
    class MissingDataHandler
    {
        /// <summary>
        /// The setting name goes through Str_Pad_Wrd with width 30 and is then used as the record
        /// key into MscTbl; any DtaLin value other than true, in any letter case, gives false.
        /// </summary>
        internal static Boolean GetCompanyPayrollSettingUseHigherPayRate()
        {
            string nInfo = "M5M2M2UseHigh";
            nInfo = MBString.Str_Pad_Wrd(nInfo, 30, false);

            return CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() //strDataPath
                    , "MscTbl" //sqlTableName
                    , "DtaLin" //fieldName
                    , nInfo //recnum
                    , "").ToLower() == "true";
        }

        /// <summary>
        /// Unlike the higher-rate setting, this comparison is case-sensitive, so only the exact
        /// text ResidenceLocale yields true.
        /// </summary>
        internal static Boolean GetCompanyPayrollSettingEmployeeLocaleDefault()
        {
            string nInfo = "M5M2M2EmpLocaleDefault";
            nInfo = MBString.Str_Pad_Wrd(nInfo, 30, false);

            return CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() //strDataPath
                    , "MscTbl" //sqlTableName
                    , "DtaLin" //fieldName
                    , nInfo //recnum
                    , "") == "ResidenceLocale";
        }

        internal static int GetEmployeePayGroup(decimal employee, int payType, decimal job)
        {
            int tmpPay = 0;
            // Only positive employee numbers with pay types below 7 are looked up; anything else
            // returns 0.
            if (employee > 0 && payType < 7)
            {
                //Get Pay Status's and Pay Group of Employee and store in Local Variables.
                string strEmployee = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() //strDataPath
                                        , "employ" //sqlTableName
                                        , "paypst,paygrp" //fieldName
                                        , employee.ToString() //recnum
                                        , "recnum"); //keyName
                
                // The two values come off the tab-separated result in request order: pay status
                // first, then pay group.
                int iPayPst =  (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEmployee, "\t"));
                int iPayGrp =  (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEmployee, "\t"));

                // With no job and no employee pay group, the result stays 0.
                if (job > 0 || iPayGrp > 0)
                {
                    if (job > 0) //Used for Job level Pay Groups
                    {
                        string[] aFields = new string[2];
                        string[] aValues = new string[2];
                        Int32[] lenArr = new Int32[2];
                        Int32 lresult = new Int32();
                        int numCols = new Int32();

                        string sFields = "jobpgp.paygrp";
                        // Looks for a job-level pay group row keyed by the job number and the
                        // employee's pay status.
                        string sSQL = "Select " + sFields + " from jobpgp where recnum = " + job.ToString()
                                + " And reggrp = " + iPayPst.ToString();
                        
                        int iQryHdl = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sSQL, 
                            aFields, 
                            ref sFields, 
                            ref numCols, 
                            ref lenArr, 
                            ref aValues, 
                            ref lresult);

                        // A handle of -1 is the only case read from aFields[1]; any other handle
                        // falls back to the employee's own pay group. Example: employee pay group
                        // 3 and a job query that does not return -1 gives 3.
                        if (iQryHdl == -1)
                            tmpPay = (int)MBString.Str_Num_Val(aFields[1]);
                        else
                            tmpPay = iPayGrp;

                        // The query is closed whichever value was taken.
                        iQryHdl = CBFunctions.Dbs_Cls_Qry(ref numCols, aValues);
                    }
                    else
                        tmpPay = iPayGrp;
                }
            }
            return tmpPay;
        }


        internal static int GetLocality(decimal job, decimal employee, ref decimal lastJob, 
            ref int jobLocality, ref decimal jobDepartment, ref bool isCertifiedJob, bool useEmpResLocale)
        {
            if (job > 0)
            {
                // lastJob, jobLocality, jobDepartment and isCertifiedJob act as a cache owned by
                // the caller: actrec is read only when the job differs from lastJob, so repeated
                // calls for the same job reuse the earlier values.
                if (job != lastJob)
                {
                    lastJob = job;
                    if (lastJob > 0)
                    {
                        // Reads the job's locality, department and certified flag, in that order.
                        string strJob = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() //strDataPath
                                        , "actrec" //sqlTableName
                                        , "lcltax,dptmnt,crtfid" //fieldName
                                        , lastJob.ToString() //recnum
                                        , "recnum"); //keyName

                        jobLocality = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strJob, "\t"));
                        jobDepartment = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strJob, "\t"));
                        // The certified flag is true only when crtfid parses to exactly 1.
                        isCertifiedJob = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strJob, "\t")) == 1;
                    }
                }
            }
            else
            {
                // A zero or negative job clears the whole cache, so the next positive job is
                // always read fresh.
                lastJob = 0;
                jobLocality = 0;
                jobDepartment = 0;
                isCertifiedJob = false;
            }

            //Determine LOCALITY TAX from Job or Employee depending on whether there is a locality tax for the job.
            if (jobLocality > 0) //Job Specific
            {
                return jobLocality;
            }
            else
            {
                // When the job gives no positive locality, the employee record decides; with no
                // positive employee number the method returns 0.
                if (employee > 0)
                {
                    string strEmployee = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() //strDataPath
                                            , "employ" //sqlTableName
                                            , "locwrk,loctax" //fieldName
                                            , employee.ToString() //recnum
                                            , "recnum"); //keyName

                    int locWrk = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEmployee, "\t"));
                    int locTax = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEmployee, "\t"));

                    // useEmpResLocale picks loctax over locwrk. Example: job locality 0, locwrk 4
                    // and loctax 9 give 9 when true and 4 when false.
                    if (useEmpResLocale)
                        return locTax;
                    else
                        return locWrk;
                }
            }

            return 0;
        }

        internal static decimal GetEmployeePayRate(decimal employee, int payType, int payGroup, bool useHigherRate)
        {
            // Pay types outside 1 to 6, or a non-positive employee, leave the rate at 0.
            decimal givenRate = 0;
            decimal pay1 = 0, pay2 = 0, pay3 = 0, eePay1 = 0, eePay2 = 0, eePay3 = 0;

            if (employee > 0)
            {
                switch (payType)
                {
                    case 1: //Time
                    case 2: //Piece
                    case 3: //Daily
                    case 4: //Salaried
                    case 5: //Commissioned
                    case 6: //Miscellaneous Detail
                        //Load the Pay Group Rates.
                        string pInfo = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() //strDataPath
                                    , "paygrp" //sqlTableName
                                    , "payrt1,payrt2,payrt3" //fieldName
                                    , payGroup.ToString() //recnum
                                    , "recnum"); //keyName

                        // An empty result leaves all three group rates at 0. The group rates are
                        // fetched even when payGroup is 0, but they are used only when it is
                        // positive.
                        if (pInfo.Length > 0)
                        {
                            pay1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref pInfo, "\t"));
                            pay2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref pInfo, "\t"));
                            pay3 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref pInfo, "\t"));
                        }

                        //Load the Employee Rates.
                        string eeInfo = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() //strDataPath
                                    , "employ" //sqlTableName
                                    , "payrt1,payrt2,payrt3" //fieldName
                                    , employee.ToString() //recnum
                                    , "recnum"); //keyName

                        // An empty employee record likewise leaves the employee rates at 0.
                        if (eeInfo.Length > 0)
                        {
                            eePay1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref eeInfo, "\t"));
                            eePay2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref eeInfo, "\t"));
                            eePay3 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref eeInfo, "\t"));
                        }

                        //Do math, if there is a pay group.
                        if (payGroup > 0)
                        {
                            // Types 1, 4, 5 and 6 use rate 1, type 2 uses rate 2 and type 3 uses
                            // rate 3. Without useHigherRate a positive group rate wins and a zero
                            // group rate falls back to the employee rate; with useHigherRate the
                            // larger of the two is taken, the employee rate winning ties.
                            switch (payType)
                            {
                                case 1:
                                case 4:
                                case 5:
                                case 6:
                                    // Each break inside these if blocks leaves the inner switch at
                                    // once, skipping the fall-back to the employee rate. Example:
                                    // group rate 18.50 and employee rate 20.00 give 18.50 without
                                    // useHigherRate and 20.00 with it.
                                    if (pay1 > 0 && !useHigherRate)
                                    {
                                        givenRate = pay1; //Rate without Comp
                                        break;
                                    }
                                    //added check for useHigherRate
                                    else
                                        if (pay1 > eePay1)
                                        {
                                            if (useHigherRate)
                                            {
                                                givenRate = pay1; //Raise this, so the checks blow
                                                break;
                                            }
                                        }
                                        givenRate = eePay1;
                                    break;
                                case 2:
                                    if (pay2 > 0 && !useHigherRate)
                                    {
                                        givenRate = pay2; //Rate without Comp
                                        break;
                                    }
                                    //added check for useHigherRate
                                    else
                                        if (pay2 > eePay2)
                                        {
                                            if (useHigherRate)
                                            {
                                                givenRate = pay2; //Raise this, so the checks blow
                                                break;
                                            }
                                        }
                                        givenRate = eePay2;
                                    break;
                                case 3:
                                    if (pay3 > 0 && !useHigherRate)
                                    {
                                        givenRate = pay3; //Rate without Comp
                                        break;
                                    }
                                    //added check for useHigherRate
                                    else
                                        if (pay3 > eePay3)
                                        {
                                            if (useHigherRate)
                                            {
                                                givenRate = pay3; //Raise this, so the checks blow
                                                break;
                                            }
                                        }
                                        givenRate = eePay3;
                                    break;
                            }
                        }
                        else
                        {
                            //Copy Employee Rates into Given Rate
                            switch (payType)
                            {
                                case 1:
                                case 4:
                                case 5:
                                case 6:
                                    givenRate = eePay1;
                                    break;
                                case 2:
                                    givenRate = eePay2;
                                    break;
                                case 3:
                                    givenRate = eePay3;
                                    break;
                            }
                        }
                        break;
                }
            }

            return givenRate;
        }

        internal static int GetEmployeeCompCode(decimal employee, decimal costCode, int payType, int payGroup, decimal payRate)
        {
            int compCd = 0;
            decimal givenRate = 0;
            // Sized 4 so that pay types 2 and 3 can index the arrays directly; slot 0 is unused.
            decimal[] eePayRt = new decimal[4];
            decimal[] pgPayRt = new decimal[4];
            // Set when a piece or daily entry falls back to a zero pay group rate; it then also
            // blocks the employee's default comp code at the end.
            bool isPgPayZero = false;

            //Load the Employee Rates and Comp Code Information.  Used in this function.
            if (employee > 0)
            {
                string eeInfo = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() //strDataPath
                                , "employ" //sqlTableName
                                , "payrt1,wrkcmp,empcmp" //fieldName
                                , employee.ToString() //recnum
                                , "recnum"); //keyName

                // Values come off in request order: pay rate 1, default comp code, then the fixed
                // comp code flag.
                decimal EeRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref eeInfo, "\t"));
                int wrkCmp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref eeInfo, "\t"));
                int empCmp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref eeInfo, "\t"));

                // An empcmp of 1 returns the employee's wrkcmp and ignores the cost code entirely.
                if (empCmp == 1) //Employee Fixed Comp Code
                {
                    compCd = wrkCmp;
                }
                else
                {
                    if (costCode > 0)
                    {
                        string cInfo = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() //strDataPath
                                        , "cstcde" //sqlTableName
                                        , "cmpcde,cmpcd2,maxwge" //fieldName
                                        , costCode.ToString() //recnum
                                        , "recnum"); //keyName

                        // cmpcde applies to rates at or below maxwge and cmpcd2 to rates above it;
                        // the split is used only when both maxwge and cmpcd2 are positive,
                        // otherwise cmpcde stands alone.
                        int cstCmpCd = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref cInfo, "\t"));
                        int cstCmpCd2 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref cInfo, "\t"));
                        decimal cstMaxWge = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref cInfo, "\t"));

                        if (cstMaxWge > 0 && cstCmpCd2 > 0)
                        {
                            // The rate compared against maxwge starts as the passed payRate.
                            givenRate = payRate;
                            if (payType == 2 || payType == 3) //Piece or Daily
                            {
                                //Handle Piece and Daily.
                                if (payGroup > 0)
                                {
                                    string ePay = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() //strDataPath
                                        , "employ" //sqlTableName
                                        , "payrt1,payrt2,payrt3" //fieldName
                                        , employee.ToString() //recnum
                                        , "recnum"); //keyName

                                    eePayRt[1] = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref ePay, "\t"));
                                    eePayRt[2] = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref ePay, "\t"));
                                    eePayRt[3] = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref ePay, "\t"));

                                    string pInfo = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() //strDataPath
                                        , "paygrp" //sqlTableName
                                        , "payrt1,payrt2,payrt3" //fieldName
                                        , payGroup.ToString() //recnum
                                        , "recnum"); //keyName

                                    pgPayRt[1] = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref pInfo, "\t"));
                                    pgPayRt[2] = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref pInfo, "\t"));
                                    pgPayRt[3] = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref pInfo, "\t"));
                                    // If payRate matches the employee's rate for this type but not
                                    // the group's, the employee's rate 1 is compared; otherwise
                                    // the group's rate 1 is. A zero group rate 1 clears the cost
                                    // code's comp code and sets isPgPayZero, so the result ends at
                                    // 0.
                                    if (givenRate == eePayRt[payType] && givenRate != pgPayRt[payType])
                                    {
                                        givenRate = eePayRt[1];
                                    }
                                    else
                                    {
                                        givenRate = pgPayRt[1];
                                        if (givenRate == 0)
                                        {
                                            cstCmpCd = 0;
                                            isPgPayZero = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // Without a pay group, piece and daily entries compare the
                                    // employee's rate 1.
                                    givenRate = EeRate;
                                }
                            }
                            //Other Pay Types
                            else
                            {
                                // Other pay types compare payRate itself, or the employee's rate 1
                                // when payRate is 0.
                                if (givenRate == 0)
                                    givenRate = EeRate;
                            }
                            // Example: payRate 32 with maxwge 30, cmpcde 5501 and cmpcd2 5502
                            // gives 5502; payRate 30 or 25 gives 5501, since equality does not
                            // switch codes.
                            if (givenRate > cstMaxWge)
                                cstCmpCd = cstCmpCd2;
                        }
                        if (cstCmpCd > 0)
                            compCd = cstCmpCd;
                    }
                    // The employee's default wrkcmp is the last resort, used when the cost code
                    // supplies no positive code and no zero pay group rate was hit.
                    if (compCd == 0 && wrkCmp > 0 && !isPgPayZero)
                        compCd = wrkCmp;
                }
            }
            return compCd;
        }

        internal static decimal GetDepartment(decimal equipmentRepaired, decimal jobDepartment, decimal costCode, decimal employee, decimal job)
        {
            // The equipment department is the starting value. For a positive job, a nonzero job
            // department replaces it; failing that, a positive cost code department does; failing
            // that, a positive department of the employee's pay status does. A job whose lookups
            // all give 0 keeps the equipment value.
            decimal tmpDepartment = 0;
            
            //If Actrec.dptmnt = 0  and Eqpmnt.dptmnt = 0 then grab the from costcode else set to blank department.
            if (equipmentRepaired > 0)
            {
                decimal eqpmntDepartment = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() //strDataPath
                        , "eqpmnt", "depmnt", equipmentRepaired.ToString(), "recnum"));

                if (eqpmntDepartment > 0)
                    tmpDepartment = eqpmntDepartment;
            }

            if (job > 0)
            {
                if (jobDepartment == 0)
                {
                    decimal ccDepartment = 0;

                    if (costCode > 0)
                    {
                        ccDepartment = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() //strDataPath
                            , "cstcde", "dptnum", costCode.ToString(), "recnum"));
                    }
                    if (ccDepartment > 0)
                    {
                        tmpDepartment = ccDepartment;
                    }
                    else
                    {
                        string strEmployee = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() //strDataPath
                                            , "employ" //sqlTableName
                                            , "paypst" //fieldName
                                            , employee.ToString() //recnum
                                            , "recnum"); //keyName

                        // Example: equipment department 7, job department 0, cost code department
                        // 0 and an employee pay status 2 whose paypst record has department 3 give
                        // 3; if that record gives 0, the result stays 7.
                        decimal employeePayStatus = MBString.Str_Num_Val(strEmployee);
                        if (employeePayStatus > 0)
                        {
                            string strPaypst = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() //strDataPath
                                                , "paypst" //sqlTableName
                                                , "dptmnt" //fieldName
                                                , employeePayStatus.ToString() //recnum
                                                , "recnum"); //keyName

                            decimal payPstDepartment = MBString.Str_Num_Val(strPaypst);
                            if (payPstDepartment > 0)
                            {
                                tmpDepartment = payPstDepartment;
                            }
                        }
                    }
                }
                else
                {
                    tmpDepartment = jobDepartment;
                }
            }
            return tmpDepartment;
        }

        internal static bool GetCertified(decimal job, decimal employee, bool certifiedJob)
        {
            bool tmpCertified = false;
            // Only an exact zero job or employee short-circuits to false; other values read the
            // employee's crtrpt flag.
            if (job == 0 || employee == 0)
            {
                tmpCertified = false;
            }
            else
            {
                int cPrt = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "crtrpt",
                       employee.ToString(), "recnum"));
                // A crtrpt of 0 passes the job's certified flag through; any other value forces
                // false. For example, certifiedJob true with crtrpt 1 returns false.
                if (cPrt == 0)
                    tmpCertified = certifiedJob;
                else
                    tmpCertified = false;
            }

            return tmpCertified;
        }
    }
}
