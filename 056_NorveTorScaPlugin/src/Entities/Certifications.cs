/*
 * Reads every paygrp row in recnum order and turns each into a Certification whose number is
 * recnum and whose name and description are both grpnme. The query runs as an open, next, close
 * cycle on CBFunctions: Dbs_Opn_Qry loads the first row into certificationField, each Dbs_Nxt_Qry
 * reloads that same array, a zero return ends the loop, and Dbs_Cls_Qry releases the query by the
 * ID the open call set.
 */
using System.Collections.Generic;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using ZalriRix.DB;
using ZalriRix.StringUtilities;

namespace NorveTor.ScaPlugin.Entities
{
    internal class Certifications
    {
        internal static Certification[] GetCertifications(string connectionInfo)
        {
            var certificationList = new List<Certification>();
            var PAY_GROUP_FIELD_LIST = "recnum,grpnme";
            var queryCertification = "Select " + PAY_GROUP_FIELD_LIST + " from paygrp order by paygrp.recnum";

            // The loop reads indexes 1 and 2 in field-list order, so this length must be at least
            // 3; index 0 is not read.
            var numberOfCertificationFields = MBString.Str_Ins_Cnt(PAY_GROUP_FIELD_LIST, ",") + 2;
            var certificationField = new string[numberOfCertificationFields];
            var equipmentFieldLength = new int[2];
            var equipmentBuffer = new string[2];
            var queryCertificationID = 0;
            var certificationFieldCount = 0;

            var sagaQueryAction = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), queryCertification, certificationField, ref PAY_GROUP_FIELD_LIST, ref queryCertificationID, ref equipmentFieldLength, ref equipmentBuffer, ref certificationFieldCount);

            while (sagaQueryAction != 0)
            {
                var certificationNumber = certificationField[1];
                var certificationName = certificationField[2];
                var certificationDescription = certificationField[2];
                certificationList.Add(new Certification(certificationNumber, certificationName, certificationDescription));
                sagaQueryAction = CBFunctions.Dbs_Nxt_Qry(0, certificationField, PAY_GROUP_FIELD_LIST, queryCertificationID, equipmentFieldLength, equipmentBuffer);
            }
            sagaQueryAction = CBFunctions.Dbs_Cls_Qry(ref queryCertificationID, equipmentBuffer);

            return certificationList.ToArray();
        }
    }
}
