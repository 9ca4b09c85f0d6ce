/*
 * Builds one list of cost codes in two stages that share it. GetCostCodeList adds a company-wide
 * entry for each cstcde row. GetJobSpecificCostCodes then adds entries keyed by job, sub-job and
 * cost code identifier, first from budget lines and then from change order lines. A row whose key
 * is already in the list is not added again unless its type flags differ from the existing entry's
 * (budget) or include ones it lacks (change orders); then the flags are combined by OR, the old
 * entry is removed and a new one is appended, so change order rows merge into entries the budget
 * pass made.
 */
using System;
using System.Collections.Generic;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;
using ZalriRix.DB;
using ZalriRix.StringUtilities;

namespace NorveTor.ScaPlugin.Entities
{
    internal class CostCodes
    {
        internal static CostCode[] GetCostCodes(string connectionInfo)
        {
            var costCodes = new List<CostCode>();

            // Company-wide codes are added first; the job-specific pass then appends to or
            // replaces entries in the same list, which is returned as one array.
            GetCostCodeList(ref costCodes);
            GetJobSpecificCostCodes(ref costCodes);
            return costCodes.ToArray();
        }

        private static void GetCostCodeList(ref List<CostCode> costCodeList)
        {
            var COST_CODE_FIELD_LIST = "recnum,cdenme,untdsc";
            var queryCostCode = "Select " + COST_CODE_FIELD_LIST + " from cstcde order by cstcde.recnum";

            // GetCostCodeList reads indexes 1 and 2, so the array needs at least three slots.
            var numberOfCostCodeFields = MBString.Str_Ins_Cnt(COST_CODE_FIELD_LIST, ",") + 2;
            var costCodeField = new string[numberOfCostCodeFields];
            var costCodeFieldLength = new int[2];
            var costCodeBuffer = new string[2];
            var queryCostCodeID = 0;
            var costCodeFieldCount = 0;

            var sagaQueryAction = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), queryCostCode, costCodeField, ref COST_CODE_FIELD_LIST, ref queryCostCodeID, ref costCodeFieldLength, ref costCodeBuffer, ref costCodeFieldCount);

            while (sagaQueryAction != 0)
            {
                var number = costCodeField[1];
                var name = costCodeField[2];
                var description = costCodeField[2];
                var taxCode = string.Empty;  // We don't use the codes on a cost code

                // Company-wide codes are offered for every cost type: all five type flags and
                // reportAsLaborOnSubcontract are true, and the custom flag is passed as a literal
                // false.
                var isSubcontract = true;
                var isLabor = true;
                var isEquipment = true;
                var isMaterial = true;
                var isOther = true;
                var reportAsLaborOnSubcontract = true;

                // The two leading arguments stay empty for these entries, where job-specific
                // entries put their job and phase values; cdenme serves as both name and
                // description.
                costCodeList.Add(new CostCode(string.Empty, string.Empty, number, name, description, taxCode, false, isLabor, isMaterial, isSubcontract, isEquipment, reportAsLaborOnSubcontract, isOther));

                sagaQueryAction = CBFunctions.Dbs_Nxt_Qry(0, costCodeField, COST_CODE_FIELD_LIST, queryCostCodeID, costCodeFieldLength, costCodeBuffer);
            }
            sagaQueryAction = CBFunctions.Dbs_Cls_Qry(ref queryCostCodeID, costCodeBuffer);
        }

        private static void GetJobSpecificCostCodes(ref List<CostCode> costCodeList)
        {
            // First get the cost codes from the Budget
            {
                // These holders live across rows, but each row overwrites the identifiers, name,
                // description and all five type flags; tax code, the custom flag and
                // reportAsLaborOnSubcontract stay empty or false for every budget entry.
                var jobUniqueIdentifier = string.Empty;
                var subJobUniqueIdentifier = string.Empty;
                var uniqueIdentifier = string.Empty;
                var name = string.Empty;
                var description = string.Empty;
                var taxCode = string.Empty;
                var isCustomCostCode = false;
                var isLabor = false;
                var isMaterial = false;
                var isSubcontract = false;
                var isEquipment = false;
                var reportAsLaborOnSubcontract = false;
                var isOther = false;

                // Fifteen columns read at indexes 1 to 15: bdglin.recnum and phsnum give job and
                // sub-job, cstcde and the joined cdenme give code and text, and hrsbdg through
                // usrcs9 (indexes 6 to 15) feed the type flags.
                var BUDGET_FIELD_LIST = "bdglin.recnum,bdglin.phsnum,bdglin.cstcde,cstcde.cdenme,cstcde.untdsc,bdglin.hrsbdg,bdglin.labbdg,bdglin.matbdg,bdglin.subbdg,bdglin.eqpbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9";
                // Rows arrive ordered by bdglin.recnum, phase and cost code, which is the order in
                // which repeats of one key are merged.
                var SAGA_QUERY_STR = "Select " + BUDGET_FIELD_LIST + " from bdglin,cstcde,bdglin inner join cstcde on bdglin.cstcde = cstcde.recnum order by bdglin.recnum, bdglin.phsnum, bdglin.cstcde";

                var numberOfBudgetFields = MBString.Str_Ins_Cnt(BUDGET_FIELD_LIST, ",") + 2;
                var budgetField = new string[numberOfBudgetFields];
                var budgetFieldLength = new int[3];
                var budgetBuffer = new string[3];
                var queryID = 0;
                var budgetFieldCount = 0;
                var sagaQueryAction = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), SAGA_QUERY_STR, budgetField, ref BUDGET_FIELD_LIST, ref queryID, ref budgetFieldLength, ref budgetBuffer, ref budgetFieldCount);
                while (sagaQueryAction != 0)
                {
                    jobUniqueIdentifier = budgetField[1];  // recnum 
                    subJobUniqueIdentifier = budgetField[2];  // phsnum (jobPhase.recnum)
                    uniqueIdentifier = budgetField[3];  // cstcde
                    name = budgetField[4];  // cdenme
                    description = budgetField[4];  // cdenme
                    // A flag is set when any of its columns holds non-empty text, whatever number
                    // that text shows; only null or an empty string clears it. isOther takes
                    // othbdg and usrcs6 to usrcs9, indexes 11 to 15.
                    isLabor = (! String.IsNullOrEmpty(budgetField[6]) || ! String.IsNullOrEmpty(budgetField[7]));  //hrsbdg(6), labbdg(7)
                    isMaterial = (! String.IsNullOrEmpty(budgetField[8]));  // matbdg
                    isSubcontract = (! String.IsNullOrEmpty(budgetField[9]));  // subbdg
                    isEquipment = (! String.IsNullOrEmpty(budgetField[10]));  // eqpbdg
                    isOther = (! String.IsNullOrEmpty(budgetField[11]) || ! String.IsNullOrEmpty(budgetField[12]) || ! String.IsNullOrEmpty(budgetField[13]) || ! String.IsNullOrEmpty(budgetField[14]) || ! String.IsNullOrEmpty(budgetField[15])); // usrcs6 - 9

                    // A match needs ordinal string equality on job, sub-job and cost code
                    // identifier together.
                    var foundCostCode = costCodeList.FindAll(costCode => string.Equals(costCode.JobUniqueIdentifier, jobUniqueIdentifier) && string.Equals(costCode.SubJobUniqueIdentifier, subJobUniqueIdentifier) && string.Equals(costCode.UniqueIdentifier, uniqueIdentifier));
                    var foundNodes = false;
                    var removeNode = false;
                    CostCode costCodeFound = null;
                    foreach (var costCode in foundCostCode)
                    {
                        foundNodes = true;
                        // if the existing cost code has different cost code types, then remove this one and add with the new combination of cost code types
                        if ((isLabor != costCode.IsLabor) || (isMaterial != costCode.IsMaterial) || (isSubcontract != costCode.IsSubcontract) || (isEquipment != costCode.IsEquipment) || (isOther != costCode.IsOther))
                        {
                            // Flags merge by OR: an entry with only labor and a row with only
                            // matbdg end up with labor and material both true. Because the check
                            // is any difference, a row whose flags are a subset also triggers a
                            // rebuild with unchanged flags, and the new entry lands at the end of
                            // the list.
                            isLabor = isLabor || costCode.IsLabor;
                            isMaterial = isMaterial || costCode.IsMaterial;
                            isSubcontract = isSubcontract || costCode.IsSubcontract;
                            isEquipment = isEquipment || costCode.IsEquipment;
                            isOther = isOther || costCode.IsOther;
                            // Only the last differing match is kept here; when several matches
                            // differ, all their flags are merged but only that one is removed
                            // below.
                            costCodeFound = costCode;
                        }
                    }
                    if (costCodeFound != null)
                    {
                        costCodeList.Remove(costCodeFound);
                        removeNode = true;
                    }

                    // we could potentially add a cost code more than once, but only save it once
                    if (!foundNodes || removeNode)
                    {
                        // When a match exists with identical flags nothing is added or removed, so
                        // that budget row leaves the list as it was.
                        costCodeList.Add(new CostCode(jobUniqueIdentifier, subJobUniqueIdentifier, uniqueIdentifier, name, description, taxCode, isCustomCostCode, isLabor, isMaterial, isSubcontract, isEquipment, reportAsLaborOnSubcontract, isOther));
                    }

                    sagaQueryAction = CBFunctions.Dbs_Nxt_Qry(0, budgetField, BUDGET_FIELD_LIST, queryID, budgetFieldLength, budgetBuffer);
                }
                sagaQueryAction = CBFunctions.Dbs_Cls_Qry(ref queryID, budgetBuffer);
            }

            // Second, get the cost codes from the change order lines
            {
                // Job and phase come from the prmchg header, cost code and type from each sbcgln
                // line; only headers with status 1 and lines with a nonzero bdgprc are returned.
                var CHANGE_ORDER_FIELD_LIST = "prmchg.jobnum,prmchg.phsnum,sbcgln.cstcde,sbcgln.csttyp";
                var SAGA_QUERY_STR = "Select " + CHANGE_ORDER_FIELD_LIST + " from sbcgln,prmchg,sbcgln inner join prmchg on prmchg.recnum = sbcgln.recnum where prmchg.status = 1 and sbcgln.bdgprc <> 0";
                
                // Indexes 1 to 4 are read, so the array needs at least five slots.
                var numberOfChangeOrderFields = MBString.Str_Ins_Cnt(CHANGE_ORDER_FIELD_LIST, ",") + 2;
                var changeOrderField = new string[numberOfChangeOrderFields];
                var changeOrderFieldLength = new int[3];
                var changeOrderBuffer = new string[3];
                var changeOrderID = 0;
                var changeOrderFieldCount = 0;
                var sagaQueryAction = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), SAGA_QUERY_STR, changeOrderField, ref CHANGE_ORDER_FIELD_LIST, ref changeOrderID, ref changeOrderFieldLength, ref changeOrderBuffer, ref changeOrderFieldCount);
                while (sagaQueryAction != 0)
                {
                    // Flags are fresh for each change order row, and the switch below sets at most
                    // one of them.
                    bool isSubcontract = false;
                    bool isLabor = false;
                    bool isEquipment = false;
                    bool isMaterial = false;
                    bool isOther = false;

                    var jobNumber = changeOrderField[1]; // prmchg.jobnum
                    var phaseNumber = changeOrderField[2]; // prmchg.phsnum
                    var costCodeNumber = changeOrderField[3]; // sbcgln.cstcde
                    // The Str_Num_Val result is cast to int, dropping any fraction; a csttyp of 2
                    // gives 2 and sets isLabor.
                    var costCodeType = (int)MBString.Str_Num_Val(changeOrderField[4]); // sbcgln.csttyp

                    // Types outside 1 to 9 set no flag, so a new entry from such a row has all
                    // five flags false.
                    switch (costCodeType)
                    {
                        case 1:  // Material
                            isMaterial = true;
                            break;
                        case 2:  // Labor
                            isLabor = true;
                            break;
                        case 3:  // Equipment
                            isEquipment = true; 
                            break;
                        case 4:  // Subcontract
                            isSubcontract = true;
                            break;
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                            isOther = true;
                            break;
                    }

                    var foundCostCode = costCodeList.FindAll(costCode => string.Equals(costCode.JobUniqueIdentifier, jobNumber) && string.Equals(costCode.SubJobUniqueIdentifier, phaseNumber) && string.Equals(costCode.UniqueIdentifier, costCodeNumber));
                    var foundNodes = false;
                    var removeNode = false;
                    CostCode costCodeFound = null;
                    foreach (var costCode in foundCostCode)
                    {
                        foundNodes = true;
                        // if the existing cost code has different cost code types, then remove this one and add with the new combination of cost code types
                        if ((isLabor && !costCode.IsLabor) ||
                            (isMaterial && !costCode.IsMaterial) ||
                            (isSubcontract && !costCode.IsSubcontract) ||
                            (isEquipment && !costCode.IsEquipment) ||
                            (isOther && !costCode.IsOther))
                        {
                            // Unlike the budget pass, only a type this row adds and the entry
                            // lacks counts as a difference, so a line whose type the entry already
                            // has changes nothing. Example: a budget entry with only labor plus a
                            // type 1 line becomes one entry with labor and material; every flag
                            // the old entry had is copied in.
                            isLabor = costCode.IsLabor ? true : isLabor;
                            isMaterial = costCode.IsMaterial ? true : isMaterial;
                            isSubcontract = costCode.IsSubcontract ? true : isSubcontract;
                            isEquipment = costCode.IsEquipment ? true : isEquipment;
                            isOther = costCode.IsOther ? true : isOther;
                            // As in the budget pass, only the last such match is removed below.
                            costCodeFound = costCode;
                        }
                    }
                    if (costCodeFound != null)
                    {
                        costCodeList.Remove(costCodeFound);
                        removeNode = true;
                    }

                    // With no match, the flags come from csttyp alone and equal the single type
                    // the switch chose.
                    if (!foundNodes)
                    {
                        isLabor = costCodeType == 2;
                        isMaterial = costCodeType == 1;
                        isSubcontract = costCodeType == 4;
                        isEquipment = costCodeType == 3;
                        isOther = costCodeType == 5 
                               || costCodeType == 6
                               || costCodeType == 7
                               || costCodeType == 8
                               || costCodeType == 9;
                    }

                    // we could potentially add a cost code more than once, but only save it once
                    if (!foundNodes || removeNode)
                    {
                        // The name is looked up only when an entry is added: cdenme from the
                        // cstcde row whose recnum equals this line's cost code, used for both name
                        // and description.
                        var costCodeDescription = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstcde", "cdenme", costCodeNumber, "recnum");
                        var name = costCodeDescription;
                        var description = costCodeDescription;
                        var taxCode = string.Empty; // We don't use the codes on a cost code
                        var isCustomCostCode = false; 
                        // Tax code stays empty and the custom and reportAsLaborOnSubcontract flags
                        // stay false for change order entries.
                        var reportLaborOnSub = false;

                        costCodeList.Add(new CostCode(jobNumber, phaseNumber, costCodeNumber, name, description, taxCode, isCustomCostCode, isLabor, isMaterial, isSubcontract, isEquipment, reportLaborOnSub, isOther));
                    }

                    sagaQueryAction = CBFunctions.Dbs_Nxt_Qry(0, changeOrderField, CHANGE_ORDER_FIELD_LIST, changeOrderID, changeOrderFieldLength, changeOrderBuffer);
                }
                sagaQueryAction = CBFunctions.Dbs_Cls_Qry(ref changeOrderID, changeOrderBuffer);
            }
        }
    }
}
