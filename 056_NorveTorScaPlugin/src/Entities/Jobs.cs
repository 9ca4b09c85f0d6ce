/*
 * Reads every row of the actrec table through a cursor query and turns each into a Job data
 * contract, translating the numeric status column into a text label. Fields that the query does
 * not select, such as job code and modified date, are passed as empty strings.
 */
using System.Collections.Generic;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using ZalriRix.DB;
using ZalriRix.StringUtilities;

namespace NorveTor.ScaPlugin.Entities
{
    internal class Jobs
    {
        #region CRUD
        internal static PelraRo.CloudConnector.Integration.Interfaces.DataContracts.Job[] GetJobs(string connectionInfo)
        {
            List<PelraRo.CloudConnector.Integration.Interfaces.DataContracts.Job> retVal 
                = new List<PelraRo.CloudConnector.Integration.Interfaces.DataContracts.Job>();

            // The column order here fixes the indexes read in the loop: recnum lands in
            // arPassStr[1] and status in arPassStr[8].
            string sqlREL = "recnum,jobnme,addrs1,addrs2,ctynme,state_,zipcde,status";
            const string qryStr = "Select {0} from actrec order by actrec.recnum";
            string sqlStr1 = string.Format(qryStr, sqlREL);
            // Sized as the comma count plus two, so these eight columns (seven commas) give ten
            // slots; index 0 is not read here.
            string[] arPassStr = new string[(MBString.Str_Ins_Cnt(sqlREL, ",") + 2)];
            int[] arDap = new int[2];
            string[] arFs = new string[2];
            int intCursorID = 0;
            int intLen = 0;

            int rcode = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sqlStr1, arPassStr, ref sqlREL, ref intCursorID, ref arDap, ref arFs, ref intLen);

            // A nonzero return from the open or next call is treated as a fetched row, so an empty
            // table skips the loop entirely.
            while (rcode != 0)
            {
                string id = arPassStr[1];               
                string jobName = arPassStr[2];
                string address1 = arPassStr[3];
                string address2 = arPassStr[4];
                string city = arPassStr[5];
                string state = arPassStr[6];
                string zipOrPostalCode = arPassStr[7];
                string status = GetStatusDescription(arPassStr[8]);

                string modifiedOn = string.Empty;
                string jobCode = string.Empty;
                string jobName2 = string.Empty;
                string address3 = string.Empty;
                string address4 = string.Empty;
                


                retVal.Add(new PelraRo.CloudConnector.Integration.Interfaces.DataContracts.Job(id, jobName, address1, address2, city, state, zipOrPostalCode, jobCode, modifiedOn, jobName2, address3, address4, status)); 
                rcode = CBFunctions.Dbs_Nxt_Qry(0, arPassStr, sqlREL, intCursorID, arDap, arFs);
            }

            // The cursor is closed once the loop ends; its return code does not affect the
            // returned array.
            rcode = CBFunctions.Dbs_Cls_Qry(ref intCursorID, arFs);

            return retVal.ToArray();
        }

        /// <summary>
        /// Maps codes "1" through "6" to labels; any other value, including null, falls through the
        /// switch and yields an empty string.
        /// </summary>
        static string GetStatusDescription(string statusNumber)
        {
            string status = string.Empty;

            switch (statusNumber)
            {
                case "1":
                    status = "Bid";
                    break;

                case "2":
                    status = "Refused";
                    break;

                case "3":
                    status = "Contract";
                    break;

                case "4":
                    status = "Current";
                    break;

                case "5":
                    status = "Complete";
                    break;

                case "6":
                    status = "Closed";
                    break;
            }

            return status;
        }

        #endregion
    }
}
