/*
 * Reads every eqpmnt row in recnum order and returns one Equipment per row, with recnum as the
 * number and eqpnme as both name and description. It uses the same open, next, close query cycle
 * on CBFunctions as the other entity readers: the loop runs while the open or next call returns
 * nonzero, and the query is closed by its ID afterwards.
 */
using System.Collections.Generic;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using ZalriRix.DB;
using ZalriRix.StringUtilities;

namespace NorveTor.ScaPlugin.Entities
{
    internal class Equipments
    {
        internal static Equipment[] GetEquipments(string connectionInfo)
        {
            var equipmentList = new List<Equipment>();

            var EQUIPMENT_FIELD_LIST = "recnum,eqpnme";
            var queryEquipment = "Select " + EQUIPMENT_FIELD_LIST + " from eqpmnt order by eqpmnt.recnum";

            // Columns land from index 1 upward, so the array must reach index 2 for the two fields
            // read.
            var numberOfEquipmentFields = MBString.Str_Ins_Cnt(EQUIPMENT_FIELD_LIST, ",") + 2;
            var equipmentField = new string[numberOfEquipmentFields];
            var equipmentFieldLength = new int[2];
            var equipmentBuffer = new string[2];
            var queryEquipmentID = 0;
            var equipmentFieldCount = 0;

            var sagaQueryAction = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), queryEquipment, equipmentField, ref EQUIPMENT_FIELD_LIST, ref queryEquipmentID, ref equipmentFieldLength, ref equipmentBuffer, ref equipmentFieldCount);

            while (sagaQueryAction != 0)
            {
                var equipmentNumber = equipmentField[1];
                var equipmentName = equipmentField[2];
                var equipmentDescription = equipmentField[2];
                equipmentList.Add(new Equipment(equipmentNumber, equipmentName, equipmentDescription));
                sagaQueryAction = CBFunctions.Dbs_Nxt_Qry(0, equipmentField, EQUIPMENT_FIELD_LIST, queryEquipmentID, equipmentFieldLength, equipmentBuffer);
            }
            sagaQueryAction = CBFunctions.Dbs_Cls_Qry(ref queryEquipmentID, equipmentBuffer);

            return equipmentList.ToArray();
        }
    }
}
