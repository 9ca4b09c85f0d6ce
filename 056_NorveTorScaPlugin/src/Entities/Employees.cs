/*
 * Reads employ rows with status below 7, in recnum order, into Employee or EmployeeV2 objects.
 * Both readers share the same column mapping and per-row helpers: GetPositionDescription turns the
 * paypst column into a position name with one extra lookup, and IsActive turns status into a flag.
 * EmployeeV2 differs only by carrying the paygrp column and three more empty slots.
 */
using System.Collections.Generic;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using ZalriRix.DB;
using ZalriRix.StringUtilities;

namespace NorveTor.ScaPlugin.Entities
{
    internal class Employees
    {
        internal static Employee[] GetEmployees(string connectionInfo)
        {
            var employeeList = new List<Employee>();

            // Columns come back in this order and are read by position below, so inserting a
            // column shifts every later index.
            var EMPLOYEE_FIELD_LIST = "recnum,fstnme,midini,lstnme,fullst,e_mail,phnnum,cllphn,paypst,status, ";
            var QUERY_STRING_EMPLOYEE = "Select " + EMPLOYEE_FIELD_LIST + " from employ where status < 7 order by employ.recnum";

            // Indexes 1 to 10 are read in field-list order, so the array must have at least eleven
            // slots.
            var numberOfEmployeeFields = MBString.Str_Ins_Cnt(EMPLOYEE_FIELD_LIST, ",") + 2;
            var employeeField = new string[numberOfEmployeeFields];
            var employeeFieldLength = new int[2];
            var employeeBuffer = new string[2];
            var queryID = 0;
            var employeeFieldCount = 0;

            var sagaQueryAction = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), QUERY_STRING_EMPLOYEE, employeeField, ref EMPLOYEE_FIELD_LIST, ref queryID, ref employeeFieldLength, ref employeeBuffer, ref employeeFieldCount);

            while (sagaQueryAction != 0)
            {
                var number = employeeField[1];
                var firstName = employeeField[2];
                var middleInitial = employeeField[3];
                var lastName = employeeField[4];
                // fullst becomes the display name, and cllphn goes into the homePhone argument.
                var name = employeeField[5];
                var emailAddress = employeeField[6];
                var phone = employeeField[7];
                var homePhone = employeeField[8];
                var jobTitle = GetPositionDescription(employeeField[9]);
                var isActive = IsActive(employeeField[10]);
                // Empty strings fill the constructor slots that have no source column, at argument
                // positions 3, 7, 12 and 13.
                var padChar1 = string.Empty;
                var padChar2 = string.Empty;
                var padChar3 = string.Empty;
                var padChar4 = string.Empty;

                employeeList.Add(new Employee(number, name, padChar1, firstName, middleInitial, lastName, padChar2, emailAddress, phone, homePhone, jobTitle, padChar3, padChar4, isActive));
                sagaQueryAction = CBFunctions.Dbs_Nxt_Qry(0, employeeField, EMPLOYEE_FIELD_LIST, queryID, employeeFieldLength, employeeBuffer);
            }
            sagaQueryAction = CBFunctions.Dbs_Cls_Qry(ref queryID, employeeBuffer);

            return employeeList.ToArray();
        }

        /// <summary>
        /// Same query and mapping as GetEmployees plus paygrp at index 11, passed right after
        /// isActive and followed by three more empty slots.
        /// </summary>
        internal static EmployeeV2[] GetEmployeesV2(string connectionInfo)
        {
            var employeeList = new List<EmployeeV2>();

            // paygrp is appended last, so indexes 1 to 10 match GetEmployees.
            var EMPLOYEE_FIELD_LIST = "recnum,fstnme,midini,lstnme,fullst,e_mail,phnnum,cllphn,paypst,status,paygrp, ";
            var QUERY_STRING_EMPLOYEE = "Select " + EMPLOYEE_FIELD_LIST + " from employ where status < 7 order by employ.recnum";

            var numberOfEmployeeFields = MBString.Str_Ins_Cnt(EMPLOYEE_FIELD_LIST, ",") + 2;
            var employeeField = new string[numberOfEmployeeFields];
            var employeeFieldLength = new int[2];
            var employeeBuffer = new string[2];
            var queryID = 0;
            var employeeFieldCount = 0;

            var sagaQueryAction = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), QUERY_STRING_EMPLOYEE, employeeField, ref EMPLOYEE_FIELD_LIST, ref queryID, ref employeeFieldLength, ref employeeBuffer, ref employeeFieldCount);

            while (sagaQueryAction != 0)
            {
                var number = employeeField[1];
                var firstName = employeeField[2];
                var middleInitial = employeeField[3];
                var lastName = employeeField[4];
                var name = employeeField[5];
                var emailAddress = employeeField[6];
                var phone = employeeField[7];
                var homePhone = employeeField[8];
                var jobTitle = GetPositionDescription(employeeField[9]);
                var isActive = IsActive(employeeField[10]);
                var payGroupId = employeeField[11];
                var padChar1 = string.Empty;
                var padChar2 = string.Empty;
                var padChar3 = string.Empty;
                var padChar4 = string.Empty;
                var padChar5 = string.Empty;
                var padChar6 = string.Empty;
                var padChar7 = string.Empty;

                employeeList.Add(new EmployeeV2(number, name, padChar1, firstName, middleInitial, lastName, padChar2, emailAddress, phone, homePhone, jobTitle, padChar3, padChar4, isActive, payGroupId, padChar5, padChar6, padChar7));

                sagaQueryAction = CBFunctions.Dbs_Nxt_Qry(0, employeeField, EMPLOYEE_FIELD_LIST, queryID, employeeFieldLength, employeeBuffer);
            }
            sagaQueryAction = CBFunctions.Dbs_Cls_Qry(ref queryID, employeeBuffer);

            return employeeList.ToArray();
        }

        /// <summary>
        /// Looks up pstnme in paypst by recnum; one Dbs_Get_Fld call per employee row.
        /// </summary>
        private static string GetPositionDescription(string positionNumber)
        {
            string position = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paypst", "pstnme", positionNumber, "recnum");
            return position;
        }

        /// <summary>
        /// Status text is made numeric by Str_Num_Val and cast to int, dropping any fraction.
        /// Statuses 1, 2 and 6 count as active; every other value, including 3 to 5, is inactive.
        /// Example: 2 gives true, 4 gives false.
        /// </summary>
        private static bool IsActive(string statusNumber)
        {
            var statusNumberMB = MBString.Str_Num_Val(statusNumber);
            switch ((int)statusNumberMB)
            {
                case 1:
                case 2:
                case 6:
                    return true;
                case 3:
                case 4:
                case 5:
                    return false;
                default:
                    return false;
            }
        }
    }
}
