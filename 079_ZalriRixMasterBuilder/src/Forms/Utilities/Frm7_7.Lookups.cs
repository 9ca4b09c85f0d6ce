/*
 * Turns audit records into tab-separated grid rows and supplies the lookups those rows need. Each
 * CreateGridData method reads named fields from one record's field dictionary. It replaces codes
 * with labels from the form's label collections, or numbers with names fetched through the cached
 * Get...Name methods, and appends one row whose last two columns are the modification time and the
 * audit ID. The name lookups and GetAccountingPeriodDescription check a form dictionary first and
 * query the database only on a miss, storing each answer so later rows reuse it; those
 * dictionaries must exist before the first row is built, and nothing here clears them. Other
 * helpers build fixed code-to-label lists, read amounts from ledger transaction lines, fill empty
 * numeric text with zeros, and test whether an employee change touched quarterly payroll totals.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.ProgressPanel;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UIManagement.BASE;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using ZalriRix.ORM.Constants;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    #region Imports
    using System;
    using System.Collections.Generic;
    
    using NorveTor.SQL;
    using ZalriRix.DataAccess;
    using ZalriRix.StringUtilities;
    using ZalriRix.MasterBuilder.AppInit;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.MasterBuilder.UIManagement.BASE;
    using ZalriRix.BusinessLogic;
    using ZalriRix.DateUtilities;
    using ZalriRix.ORM.Constants;
    #endregion Imports

    /// <summary>
    /// Activity Report (Utilities) form
    /// </summary>
    internal partial class Frm7_7 : VbxForm
    {
        /// <summary>
        /// Create the grid data (for Employees - Training)
        /// </summary>
        private void CreateGridData_Employees_Training(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, Int64 recordAuditID)
        {
            // The training type code is parsed with Str_Num_Val and cast to int, then used
            // directly as an index into TrainingTypes, so that collection needs an entry for every
            // code a record can carry.
            string trainingTypeName = this.TrainingTypes[(int)MBString.Str_Num_Val(recordAction["typnum"])];
            // Columns are the employee number, its cached name, the type code and label, two dates
            // passed through MBDate.FormatDate, the cycle as stored, the modification time and the
            // audit ID. Tabs separate the columns and "\r" ends the row. Every key read here must
            // be present in recordAction, because the Dictionary indexer throws
            // KeyNotFoundException for a missing key.
            gridData.Add(recordAction["empnum"] + "\t" +
                GetEmployeeName(connection, MBString.Str_Num_Val(recordAction["empnum"])) + "\t" +
                recordAction["typnum"] + "\t" +
                trainingTypeName + "\t" +
                MBDate.FormatDate(recordAction["lstdte"]) + "\t" +
                recordAction["trcycl"] + "\t" +
                MBDate.FormatDate(recordAction["nxtdte"]) + "\t" +
                recordModified.ToString() + "\t" +
                recordAuditID.ToString() + "\r"
                );
        }

        /// <summary>
        /// Create the grid data (for Payroll Records)
        /// </summary>
        private void CreateGridData_PayrollRecords(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, Int64 recordAuditID)
        {
            // The pay type code is used directly as an index into PayrollTypes, so that collection
            // needs an entry for every code a record can hold.
            string payrollTypeName = this.PayrollTypes[(int)MBString.Str_Num_Val(recordAction["paytyp"])];
            // Only the pay type label is shown, not its code. Gross pay goes through
            // FormatDecimalValue with leaveBlankIfZero false and 2 places, so empty formatter
            // output still appears as "0.00".
            gridData.Add(recordAction["recnum"] + "\t" +
                recordAction["empnum"] + "\t" +
                GetEmployeeName(connection, MBString.Str_Num_Val(recordAction["empnum"])) + "\t" +
                MBDate.FormatDate(recordAction["chkdte"]) + "\t" +
                recordAction["chknum"] + "\t" +
                payrollTypeName + "\t" +
                FormatDecimalValue(recordAction["grspay"], false, 2) + "\t" +
                recordModified.ToString() + "\t" +
                recordAuditID.ToString() + "\r"
                );
        }

        /// <summary>
        /// Create the grid data (for Payroll Calculations)
        /// </summary>
        private void CreateGridData_PayrollCalculations(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, Int64 recordAuditID)
        {
            // Three codes on the same record are each parsed and used as indexes into their own
            // label collection, and each collection must cover every code the record can carry.
            string taxTypeName = this.TaxTypes[(int)MBString.Str_Num_Val(recordAction["taxtyp"])];
            // The calculation type code is looked up the same way, in CalcTypes.
            string calcTypeName = this.CalcTypes[(int)MBString.Str_Num_Val(recordAction["clctyp"])];
            // The calculation method code is looked up the same way, in CalcMethods.
            string calcMethodName = this.CalcMethods[(int)MBString.Str_Num_Val(recordAction["clcmth"])];
            // The default rate uses 4 places and is left blank when the formatter returns nothing.
            // The default maximum uses 2 places and falls back to "0.00", so a missing maximum and
            // a missing rate look different in the grid.
            gridData.Add(recordAction["recnum"] + "\t" +
                recordAction["clcnme"] + "\t" +
                taxTypeName + "\t" +
                calcTypeName + "\t" +
                calcMethodName + "\t" +
                FormatDecimalValue(recordAction["dftrte"], true, 4) + "\t" +
                FormatDecimalValue(recordAction["dftmax"], false, 2) + "\t" +
                recordModified.ToString() + "\t" +
                recordAuditID.ToString() + "\r"
                );
        }

        /// <summary>
        /// Create the grid data (for Workers Comp)
        /// </summary>

        private void CreateGridData_WorkersComp(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, Int64 recordAuditID)
        {
            // No lookups run here, so this row never touches the database. The percent rate uses 4
            // places and stays blank on empty formatter output.
            gridData.Add(recordAction["recnum"] + "\t" +
                recordAction["cdenme"] + "\t" +
                recordAction["taxste"] + "\t" +
                FormatDecimalValue(recordAction["pctrte"], true, 4) + "\t" +
                recordModified.ToString() + "\t" +
                recordAuditID.ToString() + "\r"
                ); 
        }

        /// <summary>
        /// Create the grid data (for Employee Positions)
        /// </summary>
        private void CreateGridData_EmployeePositions(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, Int64 recordAuditID)
        {
            // Each account number is followed by its name from GetAccountName, and the department
            // number by its name. A number of 0 or less produces an empty name column without a
            // database read.
            gridData.Add(recordAction["recnum"] + "\t" +
                recordAction["pstnme"] + "\t" +
                recordAction["jobact"] + "\t" +
                GetAccountName(connection, MBString.Str_Num_Val(recordAction["jobact"])) + "\t" +
                recordAction["othact"] + "\t" +
                GetAccountName(connection, MBString.Str_Num_Val(recordAction["othact"])) + "\t" +
                recordAction["dptmnt"] + "\t" +
                GetDepartmentName(connection, MBString.Str_Num_Val(recordAction["dptmnt"])) + "\t" +
                recordModified.ToString() + "\t" +
                recordAuditID.ToString() + "\r"
                );
        }

        /// <summary>
        /// Create the grid data (for Paygroups)
        /// </summary>
        private void CreateGridData_Paygroups(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, Int64 recordAuditID)
        {
            // All three pay rates use 4 places and stay blank when empty. The union number is
            // followed by its name, which is fetched once per distinct number and then reused from
            // UnionNames.
            gridData.Add(recordAction["recnum"] + "\t" +
                recordAction["grpnme"] + "\t" +
                FormatDecimalValue(recordAction["payrt1"], true, 4) + "\t" +
                FormatDecimalValue(recordAction["payrt2"], true, 4) + "\t" +
                FormatDecimalValue(recordAction["payrt3"], true, 4) + "\t" +
                recordAction["uninum"] + "\t" +
                GetUnionName(connection, MBString.Str_Num_Val(recordAction["uninum"])) + "\t" +
                recordModified.ToString() + "\t" +
                recordAuditID.ToString() + "\r"
                );
        }

        /// <summary>
        /// Create the grid data (for Paygroups - Benefits)
        /// </summary>
        private void CreateGridData_Paygroups_Benefits(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, Int64 recordAuditID)
        {
            // The deduction number is resolved through GetPayrollCalculationName, which reads the
            // name from the same table family as the Payroll Calculations rows. The rate uses 4
            // places and is blank when empty.
            gridData.Add(recordAction["paygrp"] + "\t" +
                GetPaygroupName(connection, MBString.Str_Num_Val(recordAction["paygrp"])) + "\t" +
                recordAction["dednum"] + "\t" +
                GetPayrollCalculationName(connection, MBString.Str_Num_Val(recordAction["dednum"])) + "\t" +
                FormatDecimalValue(recordAction["dedrte"], true, 4) + "\t" +
                recordModified.ToString() + "\t" +
                recordAuditID.ToString() + "\r"
                );
        }

        /// <summary>
        /// Create the grid data (for Payroll Unions) ...
        /// </summary>
        private void CreateGridData_PayrollUnions(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, Int64 recordAuditID)
        {
            // Every column except the time and the audit ID is copied as stored, with no
            // formatting or lookups.
            gridData.Add(recordAction["recnum"] + "\t" +
                recordAction["uninme"] + "\t" +
                recordAction["addrs1"] + "\t" +
                recordAction["addrs2"] + "\t" +
                recordAction["ctynme"] + "\t" +
                recordAction["state_"] + "\t" +
                recordAction["zipcde"] + "\t" +
                recordModified.ToString() + "\t" +
                recordAuditID.ToString() + "\r"
                );
        }

        /// <summary>
        /// Create the grid data (for Local Payroll Tax) ...
        /// </summary>
        private void CreateGridData_LocalPayrollTax(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, Int64 recordAuditID)
        {
            // recnum, dscrpt, resrte, nonrte, inctax
            gridData.Add(recordAction["recnum"] + "\t" +                 
                recordAction["dscrpt"] + "\t" +
                FormatDecimalValue(recordAction["resrte"], true, 4) + "\t" +
                FormatDecimalValue(recordAction["nonrte"], true, 4) + "\t" +
                recordAction["inctax"] + "\t" +
                recordModified.ToString() + "\t" +
                recordAuditID.ToString() + "\r"
                );
        }

        /// <summary>
        /// Create the grid data (for Simple Time)
        /// </summary>
        private void CreateGridData_SimpleTime(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, Int64 recordAuditID)
        {
            // The pay date is copied as stored rather than passed through MBDate.FormatDate.
            // Employee, job and cost code each add a name column, and each distinct number costs
            // at most one query. Hours are shown with 2 places and zero-filled, while the
            // submitted, reviewed and approved columns are raw.
            gridData.Add(recordAction["paydte"] + "\t" +
                recordAction["empnum"] + "\t" +
                GetEmployeeName(connection, MBString.Str_Num_Val(recordAction["empnum"])) + "\t" +
                recordAction["jobnum"] + "\t" +
                GetJobName(connection, MBString.Str_Num_Val(recordAction["jobnum"])) + "\t" +
                recordAction["cstcde"] + "\t" +
                GetCostCodeName(connection, MBString.Str_Num_Val(recordAction["cstcde"])) + "\t" +
                FormatDecimalValue(recordAction["ttlhrs"], false, 2) + "\t" +
                recordAction["submby"] + "\t" +
                recordAction["rvwdby"] + "\t" + 
                recordAction["apprby"] + "\t" +
                recordModified.ToString() + "\t" +
                recordAuditID.ToString() + "\r"
                );
        }

        /// <summary>
        /// Create the grid data (for Equipment)
        /// </summary>
        private void CreateGridData_Equipment(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, Int64 recordAuditID)
        {
            // recnum, eqpnme, srlnum, licnum, eqptyp, status
            string equipmentTypeName = this.EquipmentTypes[(int)MBString.Str_Num_Val(recordAction["eqptyp"])];
            // The status code is used directly as an index into EquipmentStatuses, so every status
            // a record can hold needs an entry there.
            string equipmentStatus = this.EquipmentStatuses[(int)MBString.Str_Num_Val(recordAction["status"])];
            // The type appears twice, as the raw code and as its label, while the status appears
            // only as its label.
            gridData.Add(recordAction["recnum"] + "\t" +
                recordAction["eqpnme"] + "\t" +
                recordAction["srlnum"] + "\t" +
                recordAction["licnum"] + "\t" +
                recordAction["eqptyp"] + "\t" +
                equipmentTypeName + "\t" +
                equipmentStatus + "\t" +
                recordModified.ToString() + "\t" +
                recordAuditID.ToString() + "\r"
                );
        }

        /// <summary>
        /// Create the grid data (for Equipment Allocation)
        /// </summary>
        private void CreateGridData_EquipmentAllocation(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, Int64 recordAuditID)
        {
            // recnum, trnnum, trndte, dscrpt, postyr, actprd
            gridData.Add(recordAction["recnum"] + "\t" +
                recordAction["trnnum"] + "\t" +
                MBDate.FormatDate(recordAction["trndte"]) + "\t" +
                recordAction["dscrpt"] + "\t" +
                GetAccountingPeriodDescription(connection, (int)MBString.Str_Num_Val(recordAction["postyr"]), (int)MBString.Str_Num_Val(recordAction["actprd"])) + "\t" +
                recordModified.ToString() + "\t" +
                recordAuditID.ToString() + "\r"
                );
        }

        /// <summary>
        /// Create the grid data (for Inventory Allocation)
        /// </summary>
        private void CreateGridData_InventoryAllocation(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, Int64 recordAuditID)
        {
            // recnum, trnnum, jobnum, trndte, dscrpt, postyr, actper
            gridData.Add(recordAction["recnum"] + "\t" +
                recordAction["trnnum"] + "\t" +
                recordAction["jobnum"] + "\t" +
                GetJobName(connection, MBString.Str_Num_Val(recordAction["jobnum"])) + "\t" +
                MBDate.FormatDate(recordAction["trndte"]) + "\t" +
                recordAction["dscrpt"] + "\t" +
                GetAccountingPeriodDescription(connection, (int)MBString.Str_Num_Val(recordAction["postyr"]), (int)MBString.Str_Num_Val(recordAction["actper"])) + "\t" +
                recordModified.ToString() + "\t" +
                recordAuditID.ToString() + "\r"
                );
        }

        /// <summary>
        /// Create the grid data (for Inventory Locations)
        /// </summary>
        private void CreateGridData_InventoryLocations(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, Int64 recordAuditID)
        {
            // The employee name is resolved through the shared EmployeeNames cache, so several
            // locations kept by the same employee cost a single query.
            gridData.Add(recordAction["recnum"] + "\t" +
                recordAction["locnme"] + "\t" +
                recordAction["empnum"] + "\t" +
                GetEmployeeName(connection, MBString.Str_Num_Val(recordAction["empnum"])) + "\t" +
                recordModified.ToString() + "\t" +
                recordAuditID.ToString() + "\r"
                );
        }

        /// <summary>
        /// Create the grid data
        /// </summary>
        private void CreateGridDataForServiceRecords(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, Int64 recordAuditID, bool isInvoiceRecord = false)
        {
            // Invoice rows read invnum and all other rows read ordnum, so the record only needs
            // the key for the chosen kind. Every other column, including orddte and invttl, is
            // read the same way for both kinds.
            string invOrdNum = isInvoiceRecord ? recordAction["invnum"] : recordAction["ordnum"];
            // The total uses 2 places and falls back to "0.00" when the formatter returns nothing.
            // The client name comes from the ClientNames cache.
            gridData.Add(recordAction["recnum"] + "\t" +                
                invOrdNum + "\t" +
                recordAction["clnnum"] + "\t" +
                GetClientName(connection, MBString.Str_Num_Val(recordAction["clnnum"])) + "\t" +
                recordAction["dscrpt"] + "\t" +
                MBDate.FormatDate(recordAction["orddte"]) + "\t" +
                FormatDecimalValue(recordAction["invttl"], false, 2) + "\t" +
                recordModified.ToString() + "\t" +
                recordAuditID.ToString() + "\r"
                );
        }

        /// <summary>
        /// Get the department name
        /// </summary>
        private string GetDepartmentName(Connection connection, decimal departmentNumber)
        {
            // Starts empty, and that empty value is what gets returned for a number of 0 or less.
            string departmentName = string.Empty;
            // Numbers of 0 or less skip both the cache and the database, so they never add a cache
            // entry.
            if (departmentNumber > 0)
            {
                // A number fetched by an earlier call is answered from DepartmentNames without a
                // query.
                if (DepartmentNames.ContainsKey(departmentNumber))
                {
                    departmentName = DepartmentNames[departmentNumber];
                }
                else
                {
                    // On a miss, reads dptnme from the dptmnt row whose recnum matches the number
                    // as written by decimal.ToString.
                    departmentName = MiddleMan.GetField(connection, "dptmnt", "dptnme", departmentNumber.ToString(), "recnum");
                    // The result is cached even when it is empty, so a number with no matching row
                    // is queried once and afterwards returns the cached empty string. The
                    // ContainsKey check above keeps Add from meeting a duplicate key.
                    DepartmentNames.Add(departmentNumber, departmentName);
                }
            }
            return departmentName;
        }

        /// <summary>
        /// Get the account name
        /// </summary>
        private string GetAccountName(Connection connection, decimal accountNumber)
        {
            // Same contract as GetDepartmentName: empty for 0 or less, cached after the first
            // query.
            string accountName = string.Empty;
            if (accountNumber > 0)
            {
                if (AccountNames.ContainsKey(accountNumber))
                {
                    accountName = AccountNames[accountNumber];
                }
                else
                {
                    // On a miss, reads lngnme from lgract by recnum. Empty results are cached too.
                    accountName = MiddleMan.GetField(connection, "lgract", "lngnme", accountNumber.ToString(), "recnum");
                    AccountNames.Add(accountNumber, accountName);
                }
            }
            return accountName;
        }

        /// <summary>
        /// Get the job name
        /// </summary>
        private string GetJobName(Connection connection, decimal jobNumber)
        {
            // Same contract as GetDepartmentName: empty for 0 or less, cached after the first
            // query.
            string jobName = string.Empty;
            if (jobNumber > 0)
            {
                if (JobNames.ContainsKey(jobNumber))
                {
                    jobName = JobNames[jobNumber];
                }
                else
                {
                    // On a miss, reads jobnme from actrec by recnum and caches the answer, empty
                    // or not.
                    jobName = MiddleMan.GetField(connection, "actrec", "jobnme", jobNumber.ToString(), "recnum");
                    JobNames.Add(jobNumber, jobName);
                }
            }
            return jobName;
        }

        /// <summary>
        /// Get the client name
        /// </summary>
        private string GetClientName(Connection connection, decimal clientNumber)
        {
            // Same contract as GetDepartmentName: empty for 0 or less, cached after the first
            // query.
            string clientName = string.Empty;
            if (clientNumber > 0)
            {
                if (ClientNames.ContainsKey(clientNumber))
                {
                    clientName = ClientNames[clientNumber];
                }
                else
                {
                    // On a miss, reads clnnme from reccln by recnum and caches the answer, empty
                    // or not.
                    clientName = MiddleMan.GetField(connection, "reccln", "clnnme", clientNumber.ToString(), "recnum");
                    ClientNames.Add(clientNumber, clientName);
                }
            }
            return clientName;
        }

        /// <summary>
        /// Get the vendor name
        /// </summary>
        private string GetVendorName(Connection connection, decimal vendorNumber)
        {
            string vendorName = string.Empty;
            if (vendorNumber > 0)
            {
                if (VendorNames.ContainsKey(vendorNumber))
                {
                    vendorName = VendorNames[vendorNumber];
                }
                else
                {
                    // On a miss, reads vndnme from actpay by recnum and caches the answer, empty
                    // or not.
                    vendorName = MiddleMan.GetField(connection, "actpay", "vndnme", vendorNumber.ToString(), "recnum");
                    VendorNames.Add(vendorNumber, vendorName);
                }
            }
            return vendorName;
        }

        /// <summary>
        /// Get the cost code name
        /// </summary>
        private string GetCostCodeName(Connection connection, decimal costCodeNumber)
        {
            string costCodeName = string.Empty;
            if (costCodeNumber > 0)
            {
                if (CostCodeNames.ContainsKey(costCodeNumber))
                {
                    costCodeName = CostCodeNames[costCodeNumber];
                }
                else
                {
                    // On a miss, reads cdenme from cstcde by recnum and caches the answer, empty
                    // or not.
                    costCodeName = MiddleMan.GetField(connection, "cstcde", "cdenme", costCodeNumber.ToString(), "recnum");
                    CostCodeNames.Add(costCodeNumber, costCodeName);
                }
            }
            return costCodeName;
        }

        /// <summary>
        /// Get the employee name
        /// </summary>
        private string GetEmployeeName(Connection connection, decimal employeeNumber)
        {
            string employeeName = string.Empty;
            if (employeeNumber > 0)
            {
                if (EmployeeNames.ContainsKey(employeeNumber))
                {
                    employeeName = EmployeeNames[employeeNumber];
                }
                else
                {
                    // On a miss, reads fulfst from employ by recnum. Several grid builders share
                    // this cache, so an employee seen in any table is fetched once.
                    employeeName = MiddleMan.GetField(connection, "employ", "fulfst", employeeNumber.ToString(), "recnum");
                    EmployeeNames.Add(employeeNumber, employeeName);
                }
            }
            return employeeName;
        }

        /// <summary>
        /// Get the payroll calculation name
        /// </summary>
        private string GetPayrollCalculationName(Connection connection, decimal calculationNumber)
        {
            string payrollCalculationName = string.Empty;
            if (calculationNumber > 0)
            {
                if (PayrollCalculationNames.ContainsKey(calculationNumber))
                {
                    payrollCalculationName = PayrollCalculationNames[calculationNumber];
                }
                else
                {
                    // On a miss, reads clcnme from payded by recnum and caches the answer, empty
                    // or not.
                    payrollCalculationName = MiddleMan.GetField(connection, "payded", "clcnme", calculationNumber.ToString(), "recnum");
                    PayrollCalculationNames.Add(calculationNumber, payrollCalculationName);
                }
            }
            return payrollCalculationName;
        }

        /// <summary>
        /// Get the paygroup name
        /// </summary>
        private string GetPaygroupName(Connection connection, decimal paygroupNumber)
        {
            string paygroupName = string.Empty;
            if (paygroupNumber > 0)
            {
                if (PaygroupNames.ContainsKey(paygroupNumber))
                {
                    paygroupName = PaygroupNames[paygroupNumber];
                }
                else
                {
                    // On a miss, reads grpnme from paygrp by recnum and caches the answer, empty
                    // or not.
                    paygroupName = MiddleMan.GetField(connection, "paygrp", "grpnme", paygroupNumber.ToString(), "recnum");
                    PaygroupNames.Add(paygroupNumber, paygroupName);
                }
            }
            return paygroupName;
        }

        /// <summary>
        /// Get the union name
        /// </summary>
        private string GetUnionName(Connection connection, decimal unionNumber)
        {
            string unionName = string.Empty;
            if (unionNumber > 0)
            {
                if (UnionNames.ContainsKey(unionNumber))
                {
                    unionName = UnionNames[unionNumber];
                }
                else
                {
                    // On a miss, reads uninme from payuni by recnum and caches the answer, empty
                    // or not.
                    unionName = MiddleMan.GetField(connection, "payuni", "uninme", unionNumber.ToString(), "recnum");
                    UnionNames.Add(unionNumber, unionName);
                }
            }
            return unionName;
        }

        /// <summary>
        /// Get the equipment name
        /// </summary>
        private string GetEquipmentName(Connection connection, decimal equipmentNumber)
        {
            string equipmentName = string.Empty;
            if (equipmentNumber > 0)
            {
                if (EquipmentNames.ContainsKey(equipmentNumber))
                {
                    equipmentName = EquipmentNames[equipmentNumber];
                }
                else
                {
                    // On a miss, reads eqpnme from eqpmnt by recnum and caches the answer, empty
                    // or not.
                    equipmentName = MiddleMan.GetField(connection, "eqpmnt", "eqpnme", equipmentNumber.ToString(), "recnum");
                    EquipmentNames.Add(equipmentNumber, equipmentName);
                }
            }
            return equipmentName;
        }

        /// <summary>
        /// Get the ledger account lists
        /// </summary>
        private void GetLedgerAccountLists(out Dictionary<int, string> accountTypes, out Dictionary<int, string> debitCreditTypes, out Dictionary<int, string> subsidiaryTypes)
        {
            // New dictionaries are created on every call, so each caller gets its own copies and
            // changes to one never reach another.
            accountTypes = new Dictionary<int, string>();
            debitCreditTypes = new Dictionary<int, string>();
            subsidiaryTypes = new Dictionary<int, string>();

            // Account type codes run from 1 to 17 with no entry for 0. Each label repeats its code
            // as a prefix, so key 10 gives "10 - Owner's Drawing".
            accountTypes.Add(1, "1 - Cash Accounts");
            accountTypes.Add(2, "2 - Current Assets");
            accountTypes.Add(3, "3 - WIP Assets");
            accountTypes.Add(4, "4 - Other Assets");
            accountTypes.Add(5, "5 - Fixed Assets");
            accountTypes.Add(6, "6 - Depreciation");
            accountTypes.Add(7, "7 - Current Liabilities");
            accountTypes.Add(8, "8 - Long Term Liabilities");
            accountTypes.Add(9, "9 - Equity");
            accountTypes.Add(10, "10 - Owner's Drawing");
            accountTypes.Add(11, "11 - Operating Income");
            accountTypes.Add(12, "12 - Other Income");
            accountTypes.Add(13, "13 - Direct Expense");
            accountTypes.Add(14, "14 - Equip/Shop Expense");
            accountTypes.Add(15, "15 - Overhead Expense");
            accountTypes.Add(16, "16 - Administrative Expense");
            accountTypes.Add(17, "17 - After Tax Inc/Expense");
            // Debit is 1 and credit is 2, and there is no entry for 0.
            debitCreditTypes.Add(1, "Debit");
            debitCreditTypes.Add(2, "Credit");
            // Subsidiary types are the only list here that starts at 0.
            subsidiaryTypes.Add(0, "0 - None");
            subsidiaryTypes.Add(1, "1 - Subaccounts");
            subsidiaryTypes.Add(2, "2 - Departments");
        }

        /// <summary>
        /// Get the payroll calculation lists
        /// </summary>
        private void GetPayrollCalculationLists(out Dictionary<int, string> taxTypes, out Dictionary<int, string> calcTypes, out Dictionary<int, string> calcMethods)
        {
            // New dictionaries are created on every call. taxTypes stays empty for an edition that
            // is neither United States nor Canada, while calcTypes and calcMethods are filled in
            // every case.
            taxTypes = new Dictionary<int, string>();
            calcTypes = new Dictionary<int, string>();
            calcMethods = new Dictionary<int, string>();

            // USA Tax Types
            //
            if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates)
            {
                // United States edition: codes 0 through 24, which is 25 entries.
                taxTypes.Add(0, "0 - None");
                taxTypes.Add(1, "1 - Employee Social Security");
                taxTypes.Add(2, "2 - Employee Medicare");
                taxTypes.Add(3, "3 - Employer Social Security");
                taxTypes.Add(4, "4 - Employer Medicare");
                taxTypes.Add(5, "5 - Federal Income Tax");
                taxTypes.Add(6, "6 - Federal Unemployment");
                taxTypes.Add(7, "7 - State Income Tax");
                taxTypes.Add(8, "8 - Employee SUI");
                taxTypes.Add(9, "9 - Employer SUI");
                taxTypes.Add(10, "10 - State Disability");
                taxTypes.Add(11, "11 - Workers' Compensation");
                taxTypes.Add(12, "12 - Liability Insurance");
                taxTypes.Add(13, "13 - Local Income Tax");
                taxTypes.Add(14, "14 - Advance Deduction");
                taxTypes.Add(15, "15 - Per Diem (non-taxable)");
                taxTypes.Add(16, "16 - Dependant Care Benefits");
                taxTypes.Add(17, "17 - Advance EIC Payments");
                taxTypes.Add(18, "18 - Union Pension Plan");
                taxTypes.Add(19, "19 - Elective Deferrals (i.e. 401(k))");
                taxTypes.Add(20, "20 - Employee State Paid Leave");
                taxTypes.Add(21, "21 - Employer State Paid Leave");
                taxTypes.Add(22, "22 - State Sick Hours - Accrual");
                taxTypes.Add(23, "23 - State Sick Hours - Taken");
                taxTypes.Add(24, "24 - State Sick Hours - Carryover");
            }
            // Canada Tax Types
            //
            else if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
            {
                // Canada edition: codes 0 through 23, which is 24 entries. A code can mean
                // something different than in the United States list; for example, 6 is vacation
                // accrual here but federal unemployment there.
                taxTypes.Add(0, "0 - None");
                taxTypes.Add(1, "1 - Employee CPP Contributions");
                taxTypes.Add(2, "2 - Employee EI Premiums");
                taxTypes.Add(3, "3 - Employer CPP Contributions");
                taxTypes.Add(4, "4 - Employer EI Premiums");
                taxTypes.Add(5, "5 - Federal Income Tax");
                taxTypes.Add(6, "6 - Vacation Accrual");
                taxTypes.Add(7, "7 - Provincial Income Tax");
                taxTypes.Add(8, "8 - Employee QPP Contributions");
                taxTypes.Add(9, "9 - Employer QPP Contributions");
                taxTypes.Add(10, "10 - Quebec CIP/FTQ/Fondaction");
                taxTypes.Add(11, "11 - Workers' Compensation");
                taxTypes.Add(12, "12 - Employee PPIP Premiums");
                taxTypes.Add(13, "13 - Employer PPIP Premiums");
                taxTypes.Add(14, "14 - Advance Deduction");
                taxTypes.Add(15, "15 - Per Diem (non-taxable)");
                taxTypes.Add(16, "16 - Alimony/Maint. Payments");
                taxTypes.Add(17, "17 - Charitable Donations");
                taxTypes.Add(18, "18 - Union Dues");
                taxTypes.Add(19, "19 - Employee RPP Contributions");
                taxTypes.Add(20, "20 - Employee Second CPP Contributions");
                taxTypes.Add(21, "21 - Employer Second CPP Contributions");
                taxTypes.Add(22, "22 - Employee Second QPP Contributions");
                taxTypes.Add(23, "23 - Employer Second QPP Contributions");
            }
            
            // Calculation Type
            //
            calcTypes.Add(1, "1 - Deduct from Employee");
            // Calculation types run from 1 to 5, are the same for every edition, and have no entry
            // for 0.
            calcTypes.Add(2, "2 - Add to Gross");
            calcTypes.Add(3, "3 - Employer Cost");
            calcTypes.Add(4, "4 - Add/Deduct (taxable)");
            calcTypes.Add(5, "5 - Accrue Hours");

            // Calculation Method
            //
            calcMethods.Add(1, "1 - % Gross Pay (unadjusted)");
            // Calculation methods run from 1 to 19, are the same for every edition, and have no
            // entry for 0.
            calcMethods.Add(2, "2 - % Total Taxable Wages");
            calcMethods.Add(3, "3 - % Gross + Paygroup Benefits");
            calcMethods.Add(4, "4 - % Reg Pay (reg hours only)");
            calcMethods.Add(5, "5 - % Reg Pay (all hours)");
            calcMethods.Add(6, "6 - % Disposable Income (net)");
            calcMethods.Add(7, "7 - % Other Calculation");
            calcMethods.Add(8, "8 - Per Hour (all hours)");
            calcMethods.Add(9, "9 - Per Hour (reg hours only)");
            calcMethods.Add(10, "10 - Per Day");
            calcMethods.Add(11, "11 - Per Pay Period");
            calcMethods.Add(12, "12 - Reg/Ovt/Prm (0*,1*,1*)");
            calcMethods.Add(13, "13 - Reg/Ovt/Prm (0*,1.5*,2*)");
            calcMethods.Add(14, "14 - Reg/Ovt/Prm (1*,1.5*,1.5*)");
            calcMethods.Add(15, "15 - Reg/Ovt/Prm (1*,1.5*,2*)");
            calcMethods.Add(16, "16 - Reg/Ovt/Prm (1*,2*,2*)");
            calcMethods.Add(17, "17 - Tables");
            calcMethods.Add(18, "18 - Variable (manually calc)");
            calcMethods.Add(19, "19 - Per Hour (worked hours)");
        }

        /// <summary>
        /// Get account number and amount for check
        /// </summary>
        private void GetDataForCheck(Connection connection, string recordNumber, out decimal accountNumber, out string accountName, out string checkAmount)
        {
            // C# requires every out parameter to be set before returning. These defaults are what
            // the caller receives when no ledger line qualifies: 0, an empty name and an empty
            // amount.
            accountNumber = 0;
            accountName = string.Empty;
            checkAmount = string.Empty;

            // Selects the account number and the credit amount of the ledger line.
            string fieldNames = "lgtnln.lgract,lgtnln.crdamt";
            // The record number is parsed and rewritten with the invariant culture, so the SQL
            // literal always uses a dot as decimal separator; "123" becomes 123. Only lines with a
            // nonzero credit, on an account whose acttyp is 1, are kept.
            string selectStatement = "Select " + fieldNames +
                " from lgtnln, lgract, " +
                "lgtnln inner join lgract on lgtnln.lgract = lgract.recnum " +
                "where lgtnln.recnum = " + MBString.Str_Num_Val(recordNumber).ToString(CultureInfo.InvariantCulture) + " " +
                "and lgract.acttyp = 1 " + 
                "and lgtnln.crdamt <> 0";

            // Runs the statement on the given connection; the returned RowData holds any matching
            // rows.
            RowData rowData = MiddleMan_Extensions.ReadData(connection, selectStatement);
            List<string> fieldData = rowData.GetFieldData();
            // Only the first returned row is used, and any further rows are ignored.
            if (fieldData.Count > 0)
            {
                // The converted row puts the account number at index 1 and the amount at index 2;
                // index 0 is not read.
                string[] values = MBString.ConvertToStringArray(fieldData[0]);
                accountNumber = MBString.Str_Num_Val(values[1]);
                // The account name comes through the AccountNames cache, so it is empty when the
                // parsed number is 0 or less.
                accountName = GetAccountName(connection, accountNumber);
                // The credit amount is passed back as the text that was read, without
                // FormatDecimalValue.
                checkAmount = values[2];
            }
        }

        /// <summary>
        /// Get account number and amount for deposit
        /// </summary>
        private void GetDataForDeposit(Connection connection, string recordNumber, out decimal accountNumber, out string accountName, out string depositAmount)
        {
            // Same defaults as GetDataForCheck, returned when no line qualifies.
            accountNumber = 0;
            accountName = string.Empty;
            depositAmount = string.Empty;

            // Mirrors GetDataForCheck but reads the debit amount instead of the credit.
            string fieldNames = "lgtnln.lgract,lgtnln.dbtamt";
            // The filter keeps lines with a nonzero debit on an account whose acttyp is 1, with
            // the record number written in the invariant culture.
            string selectStatement = "Select " + fieldNames +
                " from lgtnln," +
                "lgract," +
                "lgtnln inner join lgract on lgtnln.lgract = lgract.recnum " +
                "where lgtnln.recnum = " + MBString.Str_Num_Val(recordNumber).ToString(CultureInfo.InvariantCulture) + " " +
                "and lgract.acttyp = 1 " +
                "and lgtnln.dbtamt <> 0";

            // Runs the statement on the given connection; the returned RowData holds any matching
            // rows.
            RowData rowData = MiddleMan_Extensions.ReadData(connection, selectStatement);
            List<string> fieldData = rowData.GetFieldData();
            // Only the first matching row is used.
            if (fieldData.Count > 0)
            {
                // Index 1 holds the account number and index 2 the debit amount.
                string[] values = MBString.ConvertToStringArray(fieldData[0]);
                accountNumber = MBString.Str_Num_Val(values[1]);
                // The name is resolved through the shared AccountNames cache.
                accountName = GetAccountName(connection, accountNumber);
                // The debit amount is passed back as the text that was read, unformatted.
                depositAmount = values[2];
            }
        }

        /// <summary>
        /// Get amount for check, deposit, journal entry 
        /// (or electronic funds transfer or letters of credit)
        /// </summary>
        private void GetDataForTransaction(Connection connection, string recordNumber, out decimal amount)
        {
            // The amount starts at 0, so a record with no qualifying lines yields 0.
            amount = 0;
            string fieldNames = "lgtnln.dbtamt";
            // Unlike the check and deposit queries, there is no account filter: every line of the
            // record with a nonzero debit counts.
            string selectStatement = "Select " + fieldNames + " from " +
                "lgtnln where lgtnln.recnum = " + MBString.Str_Num_Val(recordNumber).ToString(CultureInfo.InvariantCulture) + " " +
                "and lgtnln.dbtamt <> 0";

            // Runs the statement on the given connection; the returned RowData holds any matching
            // rows.
            RowData rowData = MiddleMan_Extensions.ReadData(connection, selectStatement);
            List<string> fieldData = rowData.GetFieldData();
            // Adds up the debit of every row, so lines of 100.00 and 25.50 give 125.50. Credits
            // are never read and add nothing.
            foreach (string rowString in fieldData)
            {
                // With a single selected field, the debit sits at index 1 of the converted row.
                string[] values = MBString.ConvertToStringArray(rowString);
                amount += MBString.Str_Num_Val(values[1]);
            }
        }

        /// <summary>
        /// Get amount for check, deposit, journal entry 
        /// (or electronic funds transfer or letters of credit)
        /// </summary>
        private void GetDataForRecurringTransaction(Connection connection, string recordNumber, out decimal amount)
        {
            // The amount starts at 0, so a record with no qualifying lines yields 0.
            amount = 0;
            string fieldNames = "rctnln.dbtamt";
            // Same query shape as GetDataForTransaction, but on the rctnln lines.
            string selectStatement = "Select " + fieldNames + " from " +
                "rctnln where rctnln.recnum = " + MBString.Str_Num_Val(recordNumber).ToString(CultureInfo.InvariantCulture) + " " +
                "and rctnln.dbtamt <> 0";

            // Runs the statement on the given connection; the returned RowData holds any matching
            // rows.
            RowData rowData = MiddleMan_Extensions.ReadData(connection, selectStatement);
            List<string> fieldData = rowData.GetFieldData();
            // Sums the nonzero debits of every matching line, with no account filter.
            foreach (string rowString in fieldData)
            {
                // The debit sits at index 1 of the converted row.
                string[] values = MBString.ConvertToStringArray(rowString);
                amount += MBString.Str_Num_Val(values[1]);
            }
        }

        /// <summary>
        /// Format the amount value
        /// </summary>
        private string FormatDecimalValue(string value, bool leaveBlankIfZero = false, int numberDecimalPlaces = 2)
        {
            string formattedValue = string.Empty;

            // The text is first turned into a number by Str_Num_Val, then rendered by Str_Fmt_Num
            // with the requested number of places.
            formattedValue = MBString.Str_Fmt_Num(MBString.Str_Num_Val(value), numberDecimalPlaces);

            // Only an empty result is replaced, and only when leaveBlankIfZero is false; any
            // non-empty result is returned as it is. Rate columns pass true and keep the blank,
            // while amount and hour columns pass false.
            if (false == leaveBlankIfZero && formattedValue.Length == 0)
            {
                // The zero text is chosen by place count, so that a replaced value has the same
                // shape as a formatted one.
                switch(numberDecimalPlaces)
                {
                    // Four places, used by the rate columns.
                    case 4:
                        formattedValue = "0.0000";
                        break;
                    // Six places.
                    case 6:
                        formattedValue = "0.000000";
                        break;
                    // Any other count, 2 or for instance 3, falls back to two places, so a call
                    // with 3 places would still get "0.00".
                    default:
                        formattedValue = "0.00";
                        break;
                }
            }

            return formattedValue;
        }

        /// <summary>
        /// Get the accounting period description (nn) mmm yyyy
        /// </summary>
        private string GetAccountingPeriodDescription(NorveTor.SQL.Connection connection, int year, int period)
        {
            string description = string.Empty;

            // The cache key joins year and period with a comma, which keeps (12, 3) as "12,3"
            // apart from (1, 23) as "1,23".
            if (this.PeriodDescriptions.ContainsKey(year.ToString() + "," + period.ToString()))
            {
                description = this.PeriodDescriptions[year.ToString() + "," + period.ToString()];
            }
            else
            {
                // On a miss, PeriodHelper builds the description from the database for that year
                // and period.
                description = PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, year, period, true);
                // The description is cached even when it is empty, so each year and period pair is
                // looked up at most once.
                this.PeriodDescriptions.Add(year.ToString() + "," + period.ToString(), description);
            }

            return description;
        }

        /// <summary>
        /// Determine if an "employee" change is due to running Payroll Compute
        /// </summary>
        private bool IsEmployeeChangeDueToPayrollCompute(AuditRecord record)
        {
            // Walks every key of the before image. AfterAction is indexed with the same keys, so
            // it must hold each of them.
            foreach (string key in record.BeforeAction.Keys)
            {
                // A key counts only when its before and after values differ; unchanged fields are
                // skipped.
                if (record.BeforeAction[key] != record.AfterAction[key])
                {
                    // Changed fields outside the list below are ignored rather than ruling the
                    // change out.
                    switch (key)
                    {
                        // These are the quarter 1 to 4 grs, fic and med fields. A change to any
                        // one of them makes the method return true at once, even if other fields
                        // changed too.
                        case "qt1grs":
                        case "qt1fic":
                        case "qt1med":
                        case "qt2grs":
                        case "qt2fic":
                        case "qt2med":
                        case "qt3grs":
                        case "qt3fic":
                        case "qt3med":
                        case "qt4grs":
                        case "qt4fic":
                        case "qt4med":
                            return true;
                    }
                }
            }
            // Reached when none of the listed fields changed, which includes a before image with
            // no keys.
            return false;
        }
    }
}
