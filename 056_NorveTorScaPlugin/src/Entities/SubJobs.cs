/*
 * Returns one SubJob per jobphs row with phsnum above 0, ordered by recnum, so phases numbered 0
 * or below are left out. It follows the same open, next, close query cycle as the other entity
 * readers.
 */
using System.Collections.Generic;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using ZalriRix.DB;
using ZalriRix.StringUtilities;

namespace NorveTor.ScaPlugin.Entities
{
    internal class SubJobs
    {
        internal static SubJob[] GetSubJobs(string connectionInfo)
        {
            var subJobList = new List<SubJob>();

            var SUBJOB_FIELD_LIST = "recnum,phsnum,phsnme";
            var querySubJob = "Select " + SUBJOB_FIELD_LIST + " from jobphs where phsnum > 0 order by recnum";

            var numberOfSubJobFields = MBString.Str_Ins_Cnt(SUBJOB_FIELD_LIST, ",") + 2;
            // Indexes 1 to 3 are read, so the array needs at least four slots.
            var subJobField = new string[numberOfSubJobFields];
            var subJobFieldLength = new int[2];
            var subJobBuffer = new string[2];
            var querySubJobID = 0;
            var subJobFieldCount = 0;

            var sagaQueryAction = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), querySubJob, subJobField, ref SUBJOB_FIELD_LIST, ref querySubJobID, ref subJobFieldLength, ref subJobBuffer, ref subJobFieldCount);

            while (sagaQueryAction != 0)
            {
                // Column mapping: recnum becomes the sub-job number, phsnum the name, and phsnme
                // both the description and the fourth constructor argument; the type identifier is
                // always empty.
                var subJobNumber = subJobField[1];
                var subJobName = subJobField[2];
                var subJobDescription = subJobField[3];
                var subDescription = subJobField[3];
                var subJobTypeIdentifier = string.Empty;  // Blank because we don't have a Sub-Job Types to map to
                subJobList.Add(new SubJob(subJobNumber, subJobName, subJobDescription, subDescription, subJobTypeIdentifier));
                sagaQueryAction = CBFunctions.Dbs_Nxt_Qry(0, subJobField, SUBJOB_FIELD_LIST, querySubJobID, subJobFieldLength, subJobBuffer);
            }
            sagaQueryAction = CBFunctions.Dbs_Cls_Qry(ref querySubJobID, subJobBuffer);

            return subJobList.ToArray();
        }
    }
}
