/*
 * Tracks, for each source table, which record keys have been migrated, so that foreign-key
 * references to rows that were not migrated can be dropped or repaired. For each table a caller
 * first runs InitializeSpecialTableHandler, which sets that table's HasMigratedAll flag to true
 * and gives it a fresh empty key list. UpdateSpecialTableHandler is then called once per migrated
 * row and appends the row's key while the flag is true. IsInvalidRelation later takes a field's
 * relation name and value and looks the value up in the matching list. It then either reports the
 * reference as one to ignore or calls Migrator.CreateMissingReference to supply the parent. All of
 * this state is static and shared by the three methods, so a referenced table must go through Init
 * and then Update before any relation to it is checked.
 */
using System;
using System.Collections.Generic;
using ZalriRix.DatabaseAdministration.Properties;

namespace ZalriRix.DatabaseAdministration.Migration_Tab
{
	/// <summary>
	/// Nothing here clears all state at once. Each list is replaced only when
	/// InitializeSpecialTableHandler is called with its table name. MigratedServiceInvoiceClient is
	/// never cleared by code in this class, so its entries persist for the life of the process.
	/// </summary>
	internal static class ForeignKeyManager
    {

        #region Properties

        /// <summary>
        /// Access key(associations id of equipmentheader) and value(Id of the corresponding equipmentheader
        /// </summary>
        internal static Dictionary<long, Guid> equipmentHeaderIds = null;

        #region Vendors

        /// <summary>
        /// Vendor keys come from field 1 of actpay rows, parsed as Int64. Like the other
        /// auto-properties here, the flag starts false and the list starts null. Any Contains on
        /// this list before InitializeSpecialTableHandler("actpay") therefore throws
        /// NullReferenceException. IsInvalidRelation reads it for actpay.recnum and for subaccounts
        /// under LedgerSetup.AccountsPayable.
        /// </summary>
        internal static bool HasMigratedAllVendors { get; set; }
        internal static List<long> MigratedVendors { get; set; }

        #endregion

        #region Jobs

        /// <summary>
        /// Job keys come from actrec rows as Int64. IsInvalidRelation consults this list in four
        /// places: actrec.recnum, subaccounts under LedgerSetup.AccountsReceivable, and the parent
        /// check when a bid item or phase key is missing.
        /// </summary>
        internal static bool HasMigratedAllJobs { get; set; }
        internal static List<long> MigratedJobs { get; set; }

        #endregion

        #region AlertQueries

        /// <summary>
        /// Alert query keys from altqry rows, stored as Int64 and matched against altqry.recnum.
        /// </summary>
        internal static bool HasMigratedAllAlertQueries { get; set; }
        internal static List<long> MigratedAlertQueries { get; set; }

        #endregion

        #region AppointmentTypes

        /// <summary>
        /// Stored as Int32, and the lookup in IsInvalidRelation also parses with Int32.Parse, so
        /// the element types agree. A value above 2147483647 throws OverflowException on either
        /// side rather than silently failing to match.
        /// </summary>
        internal static bool HasMigratedAllAppointmentTypes { get; set; }
        internal static List<int> MigratedAppointmentTypes { get; set; }

        #endregion

        #region AssemblyClasses

        /// <summary>
        /// Assembly class keys from asmcls rows (Int64), checked for asmcls.recnum.
        /// </summary>
        internal static bool HasMigratedAllAssemblyClasses { get; set; }
        internal static List<long> MigratedAssemblyClasses { get; set; }

        #endregion

        #region Assemblies

        /// <summary>
        /// Filled and reset like the other Int64 lists. IsInvalidRelation has no assemb.recnum
        /// case, however, so a relation to this table is never rejected by this class.
        /// </summary>
        internal static bool HasMigratedAllAssemblies { get; set; }
        internal static List<long> MigratedAssemblies { get; set; }

        #endregion

        #region BidItems

        /// <summary>
        /// Unlike most entries, this pair is a set of fields initialised to true with an empty
        /// list. UpdateSpecialTableHandler can therefore add to it before
        /// InitializeSpecialTableHandler("biditm") runs. Keys are two parts joined by a tab, such
        /// as "15\t3", with the job record number first.
        /// </summary>
        internal static bool HasMigratedAllBidItems = true;
        internal static List<string> MigratedBidItems = new List<string>();

        #endregion

        #region TaxCodes

        /// <summary>
        /// Tax code keys from ca_tax rows, stored as Int32 and checked for ca_tax.recnum.
        /// </summary>
        internal static bool HasMigratedAllTaxCodes { get; set; }
        internal static List<int> MigratedTaxCodes { get; set; }

        #endregion

        #region ChangeTypes

        /// <summary>
        /// Int32 keys from chgtyp rows, matched against chgtyp.recnum.
        /// </summary>
        internal static bool HasMigratedAllChangeTypes { get; set; }
        internal static List<int> MigratedChangeTypes { get; set; }

        #endregion

        #region ClientStatuses

        internal static bool HasMigratedAllClientStatuses { get; set; }
        /// <summary>
        /// Int32 keys from clnsts rows, matched against clnsts.recnum.
        /// </summary>
        internal static List<int> MigratedClientStatuses { get; set; }

        #endregion

        #region ClientTypes

        internal static bool HasMigratedAllClientTypes { get; set; }
        /// <summary>
        /// Int32 keys from clntyp rows, matched against clntyp.recnum.
        /// </summary>
        internal static List<int> MigratedClientTypes { get; set; }

        #endregion

        #region ServiceContracts

        internal static bool HasMigratedAllServiceContracts { get; set; }
        /// <summary>
        /// Int32 keys from conlst rows, matched against conlst.recnum.
        /// </summary>
        internal static List<int> MigratedServiceContracts { get; set; }

        #endregion

        #region Correspondence

        internal static bool HasMigratedAllCorrespondence { get; set; }
        /// <summary>
        /// Correspondence keys (Int64) from coresp rows, matched against coresp.recnum.
        /// </summary>
        internal static List<long> MigratedCorrespondence { get; set; }

        #endregion

        #region CorrespondenceTypes

        internal static bool HasMigratedAllCorrespondenceTypes { get; set; }
        /// <summary>
        /// Int32 keys from cortyp rows, matched against cortyp.recnum.
        /// </summary>
        internal static List<int> MigratedCorrespondenceTypes { get; set; }

        #endregion

        #region CostCodes

        internal static bool HasMigratedAllCostCodes { get; set; }
        /// <summary>
        /// Cost code keys are decimals rather than integers. Decimal equality ignores trailing
        /// zeros, so a row key "12.50" and a reference "12.5" parse to the same value and match.
        /// </summary>
        internal static List<decimal> MigratedCostCodes { get; set; }

        #endregion

        #region CostDivisions

        internal static bool HasMigratedAllCostDivisions { get; set; }
        /// <summary>
        /// Int64 keys from cstdiv rows, matched against cstdiv.recnum.
        /// </summary>
        internal static List<long> MigratedCostDivisions { get; set; }
        #endregion

        #region Departments

        internal static bool HasMigratedAllDepartments { get; set; }
        /// <summary>
        /// Int64 keys from dptmnt rows, matched against dptmnt.recnum.
        /// </summary>
        internal static List<long> MigratedDepartments { get; set; }

        #endregion

        #region Absences

        internal static bool HasMigratedAllAbsences { get; set; }
        /// <summary>
        /// Int32 keys from empabs rows, matched against empabs.recnum.
        /// </summary>
        internal static List<int> MigratedAbsences { get; set; }

        #endregion

        #region Employees

        internal static bool HasMigratedAllEmployees { get; set; }
        /// <summary>
        /// Employee keys (Int64) from employ rows, matched against employ.recnum.
        /// </summary>
        internal static List<long> MigratedEmployees { get; set; }

        #endregion

        #region Equipment

        internal static bool HasMigratedAllEquipment { get; set; }
        /// <summary>
        /// Equipment keys (Int64) from eqpmnt rows. Besides eqpmnt.recnum, IsInvalidRelation checks
        /// this list for subaccounts under the equipment asset, depreciation and loan ledger
        /// accounts.
        /// </summary>
        internal static List<long> MigratedEquipment { get; set; }

        #endregion

        #region EquipmentTypes

        internal static bool HasMigratedAllEquipmentTypes { get; set; }
        /// <summary>
        /// Int32 keys from eqptyp rows, matched against eqptyp.recnum.
        /// </summary>
        internal static List<int> MigratedEquipmentTypes { get; set; }

        #endregion

        #region UserGroups

        internal static bool HasMigratedAllUserGroups { get; set; }
        /// <summary>
        /// Int32 keys from grplst rows, matched against grplst.recnum.
        /// </summary>
        internal static List<int> MigratedUserGroups { get; set; }

        #endregion

        #region IncidentTypes

        internal static bool HasMigratedAllIncidentTypes { get; set; }
        internal static List<int> MigratedIncidentTypes { get; set; }

        #endregion

        #region InventoryLocations

        internal static bool HasMigratedAllInventoryLocations { get; set; }
        /// <summary>
        /// Int32 keys from invloc rows, matched against invloc.recnum.
        /// </summary>
        internal static List<int> MigratedInventoryLocations { get; set; }

        #endregion

        #region Phases

        internal static bool HasMigratedAllPhases = true;
        /// <summary>
        /// Initialised to true with an empty list, like the bid item pair, so it works before
        /// InitializeSpecialTableHandler("jobphs"). Keys are job and phase numbers joined by a tab,
        /// for example "15\t2".
        /// </summary>
        internal static List<string> MigratedPhases = new List<string>();

        #endregion

        #region JobTypes

        internal static bool HasMigratedAllJobTypes = true;
        /// <summary>
        /// Also initialised up front, but its keys are plain Int32 record numbers, not composite
        /// strings.
        /// </summary>
        internal static List<int> MigratedJobTypes = new List<int>();

        #endregion

        #region LeadSources

        internal static bool HasMigratedAllLeadSources { get; set; }
        internal static List<int> MigratedLeadSources { get; set; }

        #endregion

        #region Accounts

        internal static bool HasMigratedAllAccounts { get; set; }
        /// <summary>
        /// Ledger account keys (Int64) from lgract rows. They are checked only for the single-field
        /// relation lgract.recnum; composite account codes use MigratedSubaccounts instead.
        /// </summary>
        internal static List<long> MigratedAccounts { get; set; }
        
        #endregion

        #region Subaccounts

        internal static bool HasMigratedAllSubaccounts = true;
        /// <summary>
        /// Keys are an account record number and a subaccount record number joined by a tab, taken
        /// from fields 4 and 1 of an lgrsub row, for example "1200\t27". IsInvalidRelation compares
        /// the whole tab-joined reference value against this list for any account not handled by a
        /// LedgerSetup branch.
        /// </summary>
        internal static List<string> MigratedSubaccounts = new List<string>();
        /// <summary>
        /// Maps the field-1 key of each srvinv row to its field-4 value, keeping the first row seen
        /// for each key. It has no flag, is filled without InitializeSpecialTableHandler and is not
        /// read by any method in this class.
        /// </summary>
        internal static Dictionary<long, long> MigratedServiceInvoiceClient = new Dictionary<long, long>();

        #endregion

        #region LicenseTypes

        internal static bool HasMigratedAllLicenseTypes { get; set; }
        /// <summary>
        /// Int32 keys from lictyp rows, matched against lictyp.recnum.
        /// </summary>
        internal static List<int> MigratedLicenseTypes { get; set; }

        #endregion

        #region PayrollLocales

        internal static bool HasMigratedAllPayrollLocales { get; set; }
        internal static List<int> MigratedPayrollLocales { get; set; }

        #endregion

        #region Mailings

        internal static bool HasMigratedAllMailings { get; set; }
        internal static List<int> MigratedMailings { get; set; }

        #endregion

        #region MeetingTypes

        internal static bool HasMigratedAllMeetingTypes { get; set; }
        internal static List<int> MigratedMeetingTypes { get; set; }

        #endregion

        #region Paygroups

        internal static bool HasMigratedAllPaygroups { get; set; }
        internal static List<int> MigratedPaygroups { get; set; }

        #endregion

        #region PayrollPositions

        internal static bool HasMigratedAllPayrollPositions { get; set; }
        internal static List<int> MigratedPayrollPositions { get; set; }

        #endregion

        #region PayrollRecords

        internal static bool HasMigratedAllPayrollRecords { get; set; }
        /// <summary>
        /// Int64 keys from payrec rows, matched against payrec.recnum.
        /// </summary>
        internal static List<long> MigratedPayrollRecords { get; set; }

        #endregion

        #region Unions

        internal static bool HasMigratedAllUnions { get; set; }
        internal static List<int> MigratedUnions { get; set; }

        #endregion

        #region PurchaseOrders

        internal static bool HasMigratedAllPurchaseOrders { get; set; }
        /// <summary>
        /// Int64 keys from pchord rows, matched against pchord.recnum.
        /// </summary>
        internal static List<long> MigratedPurchaseOrders { get; set; }

        #endregion

        #region PoTypes

        internal static bool HasMigratedAllPoTypes { get; set; }
        internal static List<int> MigratedPoTypes { get; set; }

        #endregion

        #region Products

        internal static bool HasMigratedAllProducts { get; set; }
        internal static List<int> MigratedProducts { get; set; }

        #endregion

        #region ChangeOrders

        internal static bool HasMigratedAllChangeOrders { get; set; }
        /// <summary>
        /// Int64 keys from prmchg rows, matched against prmchg.recnum.
        /// </summary>
        internal static List<long> MigratedChangeOrders { get; set; }

        #endregion

        #region PartClasses

        internal static bool HasMigratedAllPartClasses { get; set; }
        internal static List<long> MigratedPartClasses { get; set; }

        #endregion

        #region Clients

        internal static bool HasMigratedAllClients { get; set; }
        /// <summary>
        /// Client keys (Int64) from reccln rows, checked for reccln.recnum and for subaccounts
        /// under LedgerSetup.ServiceReceivable.
        /// </summary>
        internal static List<long> MigratedClients { get; set; }

        #endregion

        #region Rfis

        internal static bool HasMigratedAllRfis { get; set; }
        internal static List<long> MigratedRfis { get; set; }

        #endregion

        #region Rfps

        internal static bool HasMigratedAllRfps { get; set; }
        internal static List<long> MigratedRfps { get; set; }

        #endregion

        #region RequestTypes

        internal static bool HasMigratedAllRequestTypes { get; set; }
        internal static List<int> MigratedRequestTypes { get; set; }

        #endregion

        #region RfiTypes

        internal static bool HasMigratedAllRfiTypes { get; set; }
        internal static List<int> MigratedRfiTypes { get; set; }

        #endregion

        #region ReportSchedules

        internal static bool HasMigratedAllReportSchedules { get; set; }
        /// <summary>
        /// Keys here come from field 4 of rptscd rows rather than field 1.
        /// InitializeSpecialTableHandler has no rptscd case, so that method sets up neither this
        /// flag nor this list, and IsInvalidRelation never reads the list.
        /// </summary>
        internal static List<int> MigratedReportSchedules { get; set; }

        #endregion

        #region SubcontractTypes

        internal static bool HasMigratedAllSubcontractTypes { get; set; }
        internal static List<int> MigratedSubcontractTypes { get; set; }

        #endregion

        #region SubmittalStatuses

        internal static bool HasMigratedAllSubmittalStatuses { get; set; }
        internal static List<int> MigratedSubmittalStatuses { get; set; }

        #endregion

        #region Tasks

        internal static bool HasMigratedAllTasks { get; set; }
        /// <summary>
        /// Task keys are decimals, parsed with Decimal.Parse on both the add side and the lookup
        /// side.
        /// </summary>
        internal static List<decimal> MigratedTasks { get; set; }

        #endregion

        #region SubmittalTypes

        internal static bool HasMigratedAllSubmittalTypes { get; set; }
        internal static List<int> MigratedSubmittalTypes { get; set; }

        #endregion

        #region ServiceEquipment

        /// <summary>
        /// Created only by InitializeSpecialTableHandler("srveqp") and null until then.
        /// UpdateSpecialTableHandler adds srveqp rows to it without checking
        /// HasMigratedAllServiceEquipment, and no case in IsInvalidRelation reads it.
        /// </summary>
        internal static List<string> MigratedServiceEquipment { get; set; }
        internal static bool HasMigratedAllServiceEquipment { get; set; }

        #endregion

        #region ServiceAreas

        internal static bool HasMigratedAllServiceAreas { get; set; }
        internal static List<int> MigratedServiceAreas { get; set; }

        #endregion

        #region ServiceLocations

        internal static bool HasMigratedAllServiceLocations { get; set; }
        /// <summary>
        /// String keys of two tab-joined parts, like the bid item and phase keys. IsInvalidRelation
        /// matches them exactly, with no parent fallback.
        /// </summary>
        internal static List<string> MigratedServiceLocations { get; set; }

        #endregion

        #region ServiceRoutes

        internal static bool HasMigratedAllServiceRoutes { get; set; }
        internal static List<int> MigratedServiceRoutes { get; set; }

        #endregion

        #region ServiceTypes

        internal static bool HasMigratedAllServiceTypes { get; set; }
        internal static List<int> MigratedServiceTypes { get; set; }

        #endregion

        #region Subcontracts

        internal static bool HasMigratedAllSubcontracts { get; set; }
        /// <summary>
        /// Int64 keys from subcon rows, matched against subcon.recnum.
        /// </summary>
        internal static List<long> MigratedSubcontracts { get; set; }

        #endregion

        #region ClientSizes

        internal static bool HasMigratedAllClientSizes { get; set; }
        internal static List<int> MigratedClientSizes { get; set; }

        #endregion

        #region TaxDistricts

        internal static bool HasMigratedAllTaxDistricts { get; set; }
        internal static List<int> MigratedTaxDistricts { get; set; }

        #endregion

        #region TaxEntities

        internal static bool HasMigratedAllTaxEntities { get; set; }
        internal static List<int> MigratedTaxEntities { get; set; }

        #endregion

        #region EmployeeRateTables

        internal static bool HasMigratedAllEmployeeRateTables { get; set; }
        internal static List<int> MigratedEmployeeRateTables { get; set; }

        #endregion

        #region EquipmentRateTables

        internal static bool HasMigratedAllEquipmentRateTables { get; set; }
        internal static List<int> MigratedEquipmentRateTables { get; set; }

        #endregion

        #region Parts

        internal static bool HasMigratedAllParts { get; set; }
        /// <summary>
        /// Part keys (Int64) from tkfprt rows, checked for tkfprt.recnum.
        /// </summary>
        internal static List<long> MigratedParts { get; set; }

        #endregion

        #region TransmittalTypes

        internal static bool HasMigratedAllTransmittalTypes { get; set; }
        internal static List<int> MigratedTransmittalTypes { get; set; }

        #endregion

        #region TrainingTypes

        internal static bool HasMigratedAllTrainingTypes { get; set; }
        internal static List<int> MigratedTrainingTypes { get; set; }

        #endregion

        #region TaskTypes

        internal static bool HasMigratedAllTaskTypes { get; set; }
        internal static List<int> MigratedTaskTypes { get; set; }

        #endregion

        #region VendorTypes

        internal static bool HasMigratedAllVendorTypes { get; set; }
        internal static List<int> MigratedVendorTypes { get; set; }

        #endregion

        #region CompCodes

        internal static bool HasMigratedAllCompCodes { get; set; }
        /// <summary>
        /// Int32 keys from wkrcmp rows, matched against wkrcmp.recnum.
        /// </summary>
        internal static List<int> MigratedCompCodes { get; set; }

        #endregion

        #endregion

        #region Methods

        #region InitializeSpecialTableHandler

        /// <summary>
        /// Measures which tables in datasets we can't migrate all of, because we would break references if we did so
        /// </summary>
        internal static void InitializeSpecialTableHandler(string tableName)
        {
            // Each recognised table name sets its flag to true and replaces its list with a new
            // empty one, discarding any keys collected earlier for that table. An unrecognised
            // name, including rptscd and srvinv, changes nothing. Call this before
            // UpdateSpecialTableHandler for the table's rows, and before IsInvalidRelation checks
            // relations that point to the table, because the auto-property lists are null until
            // they are created here.
            switch (tableName)
            {
                #region Accounts

                case "lgract":

                    // lgract resets the account list used for lgract.recnum lookups. The composite
                    // lgrsub keys are reset separately, under lgrsub.
                    HasMigratedAllAccounts = true;
                    MigratedAccounts = new List<long>();

                    break;

                #endregion

                #region AccountsPayable

                case "actpay":

                    // actpay rows feed the vendor list, which the Accounts Payable branch of
                    // IsInvalidRelation also depends on.
                    HasMigratedAllVendors = true;
                    MigratedVendors = new List<long>();

                    break;

                #endregion

                #region AccountsReceivable

                case "actrec":

                    // actrec rows feed the job list. Resetting it here also empties the parent set
                    // used when missing bid items and phases are checked.
                    HasMigratedAllJobs = true;
                    MigratedJobs = new List<long>();

                    break;

                #endregion

                #region AlertQueries

                case "altqry":

                    HasMigratedAllAlertQueries = true;
                    MigratedAlertQueries = new List<long>();

                    break;

                #endregion

                #region AppointmentTypes

                case "apttyp":

                    HasMigratedAllAppointmentTypes = true;
                    MigratedAppointmentTypes = new List<int>();

                    break;

                #endregion

                #region AssemblyClasses

                case "asmcls":

                    HasMigratedAllAssemblyClasses = true;
                    MigratedAssemblyClasses = new List<long>();

                    break;

                #endregion

                #region Assemblies

                case "assemb":

                    HasMigratedAllAssemblies = true;
                    MigratedAssemblies = new List<long>();

                    break;

                #endregion

                #region BidItems

                case "biditm":

                    HasMigratedAllBidItems = true;
                    // Replaces the list created by the field initialiser, so any bid item keys
                    // added before this call are dropped.
                    MigratedBidItems = new List<string>();

                    break;

                #endregion

                #region TaxCodes

                case "ca_tax":

                    HasMigratedAllTaxCodes = true;
                    MigratedTaxCodes = new List<int>();

                    break;

                #endregion

                #region ChangeTypes

                case "chgtyp":

                    HasMigratedAllChangeTypes = true;
                    MigratedChangeTypes = new List<int>();

                    break;

                #endregion

                #region ClientStatuses

                case "clnsts":

                    HasMigratedAllClientStatuses = true;
                    MigratedClientStatuses = new List<int>();

                    break;

                #endregion

                #region ClientTypes

                case "clntyp":

                    HasMigratedAllClientTypes = true;
                    MigratedClientTypes = new List<int>();

                    break;

                #endregion

                #region ServiceContracts

                case "conlst":

                    HasMigratedAllServiceContracts = true;
                    MigratedServiceContracts = new List<int>();

                    break;

                #endregion

                #region Correspondence

                case "coresp":
                    // NOTE: As long as we migrate all correspondence types, we should also comprehensively migrate all corresponences, too.
                    HasMigratedAllCorrespondence = true;
                    MigratedCorrespondence = new List<long>();

                    break;

                #endregion

                #region CorrespondenceTypes

                case "cortyp":

                    HasMigratedAllCorrespondenceTypes = true;
                    MigratedCorrespondenceTypes = new List<int>();

                    break;

                #endregion

                #region CostCodes

                case "cstcde":

                    HasMigratedAllCostCodes = true;
                    // Uses List<decimal> to match the Decimal.Parse calls in the other two
                    // methods.
                    MigratedCostCodes = new List<decimal>();

                    break;

                #endregion

                #region CostDivisions

                case "cstdiv":

                    HasMigratedAllCostDivisions = true;
                    MigratedCostDivisions = new List<long>();

                    break;

                #endregion

                #region Departments

                case "dptmnt":

                    HasMigratedAllDepartments = true;
                    MigratedDepartments = new List<long>();

                    break;

                #endregion

                #region Absences

                case "empabs":

                    HasMigratedAllAbsences = true;
                    MigratedAbsences = new List<int>();

                    break;

                #endregion

                #region Employees

                case "employ":

                    HasMigratedAllEmployees = true;
                    MigratedEmployees = new List<long>();

                    break;

                #endregion

                #region Equipment

                case "eqpmnt":

                    HasMigratedAllEquipment = true;
                    // Equipment list reset; this list is also consulted for three equipment ledger
                    // accounts.
                    MigratedEquipment = new List<long>();

                    break;

                #endregion

                #region EquipmentTypes

                case "eqptyp":

                    HasMigratedAllEquipmentTypes = true;
                    MigratedEquipmentTypes = new List<int>();

                    break;

                #endregion

                #region UserGroups

                case "grplst":

                    HasMigratedAllUserGroups = true;
                    MigratedUserGroups = new List<int>();

                    break;

                #endregion

                #region IncidentTypes

                case "inctyp":

                    HasMigratedAllIncidentTypes = true;
                    MigratedIncidentTypes = new List<int>();

                    break;

                #endregion

                #region InventoryLocations

                case "invloc":

                    HasMigratedAllInventoryLocations = true;
                    MigratedInventoryLocations = new List<int>();

                    break;

                #endregion

                #region Phases

                case "jobphs":

                    HasMigratedAllPhases = true;
                    // Same reset of an initialiser-created list as for bid items.
                    MigratedPhases = new List<string>();

                    break;

                #endregion

                #region JobTypes

                case "jobtyp":

                    HasMigratedAllJobTypes = true;
                    MigratedJobTypes = new List<int>();

                    break;

                #endregion

                #region LeadSources

                case "ledsrc":

                    HasMigratedAllLeadSources = true;
                    MigratedLeadSources = new List<int>();

                    break;

                #endregion

                #region LgrSubs

                case "lgrsub":

                    HasMigratedAllSubaccounts = true;
                    // Resets the composite account-and-subaccount keys, not MigratedAccounts.
                    MigratedSubaccounts = new List<string>();

                    break;

                #endregion

                #region LicenseTypes

                case "lictyp":

                    HasMigratedAllLicenseTypes = true;
                    MigratedLicenseTypes = new List<int>();

                    break;

                #endregion

                #region PayrollLocales

                case "loctax":

                    HasMigratedAllPayrollLocales = true;
                    MigratedPayrollLocales = new List<int>();

                    break;

                #endregion

                #region Mailings

                case "mallst":

                    HasMigratedAllMailings = true;
                    MigratedMailings = new List<int>();

                    break;

                #endregion

                #region MeetingTypes

                case "mtgtyp":

                    HasMigratedAllMeetingTypes = true;
                    MigratedMeetingTypes = new List<int>();

                    break;

                #endregion

                #region Paygroups

                case "paygrp":

                    HasMigratedAllPaygroups = true;
                    MigratedPaygroups = new List<int>();

                    break;

                #endregion

                #region PayrollPositions

                case "paypst":

                    HasMigratedAllPayrollPositions = true;
                    MigratedPayrollPositions = new List<int>();

                    break;

                #endregion

                #region PayrollRecords

                case "payrec":

                    HasMigratedAllPayrollRecords = true;
                    MigratedPayrollRecords = new List<long>();

                    break;

                #endregion

                #region Unions

                case "payuni":

                    HasMigratedAllUnions = true;
                    MigratedUnions = new List<int>();

                    break;

                #endregion

                #region PurchaseOrders

                case "pchord":

                    HasMigratedAllPurchaseOrders = true;
                    MigratedPurchaseOrders = new List<long>();

                    break;

                #endregion

                #region PoTypes

                case "pchtyp":

                    HasMigratedAllPoTypes = true;
                    MigratedPoTypes = new List<int>();

                    break;

                #endregion

                #region Products

                case "prdlst":

                    HasMigratedAllProducts = true;
                    MigratedProducts = new List<int>();

                    break;

                #endregion

                #region ChangeOrders

                case "prmchg":

                    HasMigratedAllChangeOrders = true;
                    MigratedChangeOrders = new List<long>();

                    break;

                #endregion

                #region PartClasses

                case "prtcls":

                    HasMigratedAllPartClasses = true;
                    MigratedPartClasses = new List<long>();

                    break;

                #endregion

                #region Clients

                case "reccln":

                    HasMigratedAllClients = true;
                    MigratedClients = new List<long>();

                    break;

                #endregion

                #region Rfis

                case "reqinf":

                    HasMigratedAllRfis = true;
                    MigratedRfis = new List<long>();

                    break;

                #endregion

                #region Rfps

                case "reqprp":

                    HasMigratedAllRfps = true;
                    MigratedRfps = new List<long>();

                    break;

                #endregion

                #region RequestTypes

                case "reqtyp":

                    HasMigratedAllRequestTypes = true;
                    MigratedRequestTypes = new List<int>();

                    break;

                #endregion

                #region RfiTypes

                case "rfityp":

                    HasMigratedAllRfiTypes = true;
                    MigratedRfiTypes = new List<int>();

                    break;

                #endregion

                #region SubcontractTypes

                case "sbctyp":

                    HasMigratedAllSubcontractTypes = true;
                    MigratedSubcontractTypes = new List<int>();

                    break;

                #endregion

                #region SubmittalStatuses

                case "sbmsts":

                    HasMigratedAllSubmittalStatuses = true;
                    MigratedSubmittalStatuses = new List<int>();

                    break;

                #endregion

                #region Tasks

                case "schtsk":

                    HasMigratedAllTasks = true;
                    MigratedTasks = new List<decimal>();

                    break;

                #endregion

                #region SubmittalTypes

                case "smttyp":

                    HasMigratedAllSubmittalTypes = true;
                    MigratedSubmittalTypes = new List<int>();

                    break;

                #endregion

                #region ServiceEquipment

                case "srveqp":

                    HasMigratedAllServiceEquipment = true;
                    // The only place the service equipment list is created.
                    // UpdateSpecialTableHandler adds srveqp rows without a flag check, so that
                    // method needs this call to have run first.
                    MigratedServiceEquipment = new List<string>();

                    break;

                #endregion

                #region ServiceAreas

                case "srvgeo":

                    HasMigratedAllServiceAreas = true;
                    MigratedServiceAreas = new List<int>();

                    break;

                #endregion

                #region ServiceLocations

                case "srvloc":

                    HasMigratedAllServiceLocations = true;
                    // A string list, because service location keys are tab-joined pairs.
                    MigratedServiceLocations = new List<string>();

                    break;

                #endregion

                #region ServiceRoutes

                case "srvrte":

                    HasMigratedAllServiceRoutes = true;
                    MigratedServiceRoutes = new List<int>();

                    break;

                #endregion

                #region ServiceTypes

                case "srvtyp":

                    HasMigratedAllServiceTypes = true;
                    MigratedServiceTypes = new List<int>();

                    break;

                #endregion

                #region Subcontracts

                case "subcon":

                    HasMigratedAllSubcontracts = true;
                    MigratedSubcontracts = new List<long>();

                    break;

                #endregion

                #region ClientSizes

                case "szelst":

                    HasMigratedAllClientSizes = true;
                    MigratedClientSizes = new List<int>();

                    break;

                #endregion

                #region TaxDistricts

                case "taxdst":

                    HasMigratedAllTaxDistricts = true;
                    MigratedTaxDistricts = new List<int>();

                    break;

                #endregion

                #region TaxEntities

                case "taxent":

                    HasMigratedAllTaxEntities = true;
                    MigratedTaxEntities = new List<int>();

                    break;

                #endregion

                #region EmployeeRateTables

                case "timemp":

                    HasMigratedAllEmployeeRateTables = true;
                    MigratedEmployeeRateTables = new List<int>();

                    break;

                #endregion

                #region EquipmentRateTables

                case "timeqp":

                    HasMigratedAllEquipmentRateTables = true;
                    MigratedEquipmentRateTables = new List<int>();

                    break;

                #endregion

                #region Parts

                case "tkfprt":

                    HasMigratedAllParts = true;
                    MigratedParts = new List<long>();

                    break;

                #endregion

                #region TransmittalTypes

                case "trmtyp":

                    HasMigratedAllTransmittalTypes = true;
                    MigratedTransmittalTypes = new List<int>();

                    break;
                #endregion

                #region TrainingTypes

                case "trntyp":

                    HasMigratedAllTrainingTypes = true;
                    MigratedTrainingTypes = new List<int>();

                    break;
                #endregion

                #region TaskTypes

                case "tsktyp":

                    HasMigratedAllTaskTypes = true;
                    MigratedTaskTypes = new List<int>();

                    break;
                #endregion

                #region VendorTypes

                case "vndtyp":

                    HasMigratedAllVendorTypes = true;
                    MigratedVendorTypes = new List<int>();

                    break;
                #endregion

                #region CompCodes

                case "wkrcmp":

                    HasMigratedAllCompCodes = true;
                    // Last case. The switch has no default branch, so any other table name returns
                    // without effect.
                    MigratedCompCodes = new List<int>();

                    break;
                    #endregion

            }
        }

        #endregion

        #region UpdateSpecialTableHandler

        /// <summary>
        /// This method defines what should be migrated
        /// </summary>
        internal static void UpdateSpecialTableHandler(string tableName, string[] fieldData)
        {
            // fieldData is one row's fields, and for most tables index 1 holds the record number
            // that becomes the key. A row is recorded only while its table's flag is true, except
            // for srveqp and srvinv, which have no flag check. Parse calls are not guarded, so a
            // non-numeric key throws FormatException and an out-of-range one throws
            // OverflowException to the caller. Duplicate rows add duplicate entries; lookups still
            // succeed because they only test Contains.
            switch (tableName)
            {
                #region Accounts

                case "lgract":

                    if (HasMigratedAllAccounts)
                    {
                        // Int64.Parse drops leading zeros, so a row key "0042" is stored as 42 and
                        // later matches a reference written as "42".
                        MigratedAccounts.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region AccountsPayable

                case "actpay":

                    if (HasMigratedAllVendors)
                    {
                        // These vendor keys are later matched both directly and as subaccount
                        // numbers under the Accounts Payable ledger account.
                        MigratedVendors.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region AccountsReceivable

                case "actrec":

                    if (HasMigratedAllJobs)
                    {
                        // The job numbers stored here decide whether a missing bid item or phase
                        // gets its parent created.
                        MigratedJobs.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region AlertQueries

                case "altqry":

                    if (HasMigratedAllAlertQueries)
                    {
                        MigratedAlertQueries.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region AppointmentTypes

                case "apttyp":

                    if (HasMigratedAllAppointmentTypes)
                    {
                        // Int32.Parse throws OverflowException for values above 2147483647, so
                        // this table's keys must fit in an int.
                        MigratedAppointmentTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region AssemblyClasses

                case "asmcls":

                    if (HasMigratedAllAssemblyClasses)
                    {
                        MigratedAssemblyClasses.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Assemblies

                case "assemb":

                    if (HasMigratedAllAssemblies)
                    {
                        MigratedAssemblies.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region BidItems

                case "biditm":

                    // Rows whose field 2 is empty are skipped. For field 1 "15" and field 2 "3"
                    // the stored key is "15\t3", and IsInvalidRelation reads the first part as a
                    // job record number.
                    if (HasMigratedAllBidItems
                    && fieldData[2].Length > 0)
                    {
                        MigratedBidItems.Add(fieldData[1] + "\t" + fieldData[2]);
                    }

                    break;

                #endregion

                #region TaxCodes

                case "ca_tax":

                    if (HasMigratedAllTaxCodes)
                    {
                        MigratedTaxCodes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region ChangeTypes

                case "chgtyp":

                    if (HasMigratedAllChangeTypes)
                    {
                        MigratedChangeTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region ClientStatuses

                case "clnsts":

                    if (HasMigratedAllClientStatuses)
                    {
                        MigratedClientStatuses.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region ClientTypes

                case "clntyp":

                    if (HasMigratedAllClientTypes)
                    {
                        MigratedClientTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region ServiceContracts

                case "conlst":

                    if (HasMigratedAllServiceContracts)
                    {
                        MigratedServiceContracts.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Correspondence

                case "coresp":

                    if (HasMigratedAllCorrespondence)
                    {
                        MigratedCorrespondence.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region CorrespondenceTypes

                case "cortyp":

                    if (HasMigratedAllCorrespondenceTypes)
                    {
                        MigratedCorrespondenceTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region CostCodes

                case "cstcde":

                    if (HasMigratedAllCostCodes)
                    {
                        // Decimal.Parse uses the current culture, so the decimal separator in the
                        // row must match the one used when references are parsed.
                        MigratedCostCodes.Add(Decimal.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region CostDivisions

                case "cstdiv":

                    if (HasMigratedAllCostDivisions)
                    {
                        MigratedCostDivisions.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Departments

                case "dptmnt":

                    if (HasMigratedAllDepartments)
                    {
                        MigratedDepartments.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Absences

                case "empabs":

                    if (HasMigratedAllAbsences)
                    {
                        MigratedAbsences.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Employees

                case "employ":

                    if (HasMigratedAllEmployees)
                    {
                        MigratedEmployees.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Equipment

                case "eqpmnt":

                    if (HasMigratedAllEquipment)
                    {
                        MigratedEquipment.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region EquipmentTypes

                case "eqptyp":

                    if (HasMigratedAllEquipmentTypes)
                    {
                        MigratedEquipmentTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region UserGroups

                case "grplst":

                    if (HasMigratedAllUserGroups)
                    {
                        MigratedUserGroups.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region IncidentTypes

                case "inctyp":

                    if (HasMigratedAllIncidentTypes)
                    {
                        MigratedIncidentTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region InventoryLocations

                case "invloc":

                    if (HasMigratedAllInventoryLocations)
                    {
                        MigratedInventoryLocations.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Phases

                case "jobphs":

                    // Same rule as for bid items: an empty field 2 skips the row; otherwise field
                    // 1 and field 2 are joined with a tab, for example "15\t2".
                    if (HasMigratedAllPhases
                    && fieldData[2].Length > 0)
                    {
                        MigratedPhases.Add(fieldData[1] + "\t" + fieldData[2]);
                    }

                    break;

                #endregion

                #region JobTypes

                case "jobtyp":

                    if (HasMigratedAllJobTypes)
                    {
                        MigratedJobTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region LeadSources

                case "ledsrc":

                    if (HasMigratedAllLeadSources)
                    {
                        MigratedLeadSources.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region LgrSubs

                case "lgrsub":

                    if (HasMigratedAllSubaccounts)
                    {
                        // Field order is reversed here: field 4 comes first, then field 1. This
                        // gives keys such as "1200\t27", which match the account-then-subaccount
                        // order that IsInvalidRelation splits on. Unlike the other composite keys,
                        // rows are added even when a field is empty.
                        MigratedSubaccounts.Add(fieldData[4] + "\t" + fieldData[1]);
                    }

                    break;

                #endregion

                #region LicenseTypes

                case "lictyp":

                    if (HasMigratedAllLicenseTypes)
                    {
                        MigratedLicenseTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region PayrollLocales

                case "loctax":

                    if (HasMigratedAllPayrollLocales)
                    {
                        MigratedPayrollLocales.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Mailings

                case "mallst":

                    if (HasMigratedAllMailings)
                    {
                        MigratedMailings.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region MeetingTypes

                case "mtgtyp":

                    if (HasMigratedAllMeetingTypes)
                    {
                        MigratedMeetingTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Paygroups

                case "paygrp":

                    if (HasMigratedAllPaygroups)
                    {
                        MigratedPaygroups.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region PayrollPositions

                case "paypst":

                    if (HasMigratedAllPayrollPositions)
                    {
                        MigratedPayrollPositions.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region PayrollRecords

                case "payrec":

                    if (HasMigratedAllPayrollRecords)
                    {
                        MigratedPayrollRecords.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Unions

                case "payuni":

                    if (HasMigratedAllUnions)
                    {
                        MigratedUnions.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region PurchaseOrders

                case "pchord":

                    if (HasMigratedAllPurchaseOrders)
                    {
                        MigratedPurchaseOrders.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region PoTypes

                case "pchtyp":

                    if (HasMigratedAllPoTypes)
                    {
                        MigratedPoTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Products

                case "prdlst":

                    if (HasMigratedAllProducts)
                    {
                        MigratedProducts.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region ChangeOrders

                case "prmchg":

                    if (HasMigratedAllChangeOrders)
                    {
                        MigratedChangeOrders.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region PartClasses

                case "prtcls":

                    if (HasMigratedAllPartClasses)
                    {
                        MigratedPartClasses.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Clients

                case "reccln":

                    if (HasMigratedAllClients)
                    {
                        // Client keys also back the Service Receivable branch of
                        // IsInvalidRelation.
                        MigratedClients.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Rfis

                case "reqinf":

                    if (HasMigratedAllRfis)
                    {
                        MigratedRfis.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Rfps

                case "reqprp":

                    if (HasMigratedAllRfps)
                    {
                        MigratedRfps.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region RequestTypes

                case "reqtyp":

                    if (HasMigratedAllRequestTypes)
                    {
                        MigratedRequestTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region RfiTypes

                case "rfityp":

                    if (HasMigratedAllRfiTypes)
                    {
                        MigratedRfiTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region ReportSchedules

                case "rptscd":

                    if (HasMigratedAllReportSchedules)
                    {
                        // The key is taken from field 4. The add happens only if
                        // HasMigratedAllReportSchedules is true, a flag that
                        // InitializeSpecialTableHandler does not set.
                        MigratedReportSchedules.Add(Int32.Parse(fieldData[4])); // Report number
                    }

                    break;

                #endregion

                #region SubcontractTypes

                case "sbctyp":

                    if (HasMigratedAllSubcontractTypes)
                    {
                        MigratedSubcontractTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region SubmittalStatuses

                case "sbmsts":

                    if (HasMigratedAllSubmittalStatuses)
                    {
                        MigratedSubmittalStatuses.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Tasks

                case "schtsk":

                    if (HasMigratedAllTasks)
                    {
                        MigratedTasks.Add(Decimal.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region SubmittalTypes

                case "smttyp":

                    if (HasMigratedAllSubmittalTypes)
                    {
                        MigratedSubmittalTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region ServiceEquipment

                case "srveqp":

                    // No flag is checked here. This throws NullReferenceException if
                    // InitializeSpecialTableHandler("srveqp") has not created the list.
                    if (fieldData[2].Length > 0)
                    {
                        MigratedServiceEquipment.Add(fieldData[1] + "\t" + fieldData[2]);
                    }

                    break;

                #endregion

                #region ServiceInventory

                case "srvinv":
                    // The first srvinv row for a key wins, and later rows with the same field-1
                    // value are skipped. For rows (1: "501", 4: "77") then (1: "501", 4: "80"),
                    // the dictionary keeps 501 → 77.
                    if (MigratedServiceInvoiceClient.ContainsKey(long.Parse(fieldData[1])))
                    {
                        break;
                    }
                    // The ContainsKey check above keeps Dictionary.Add from throwing
                    // ArgumentException on a repeated key.
                    MigratedServiceInvoiceClient.Add(long.Parse(fieldData[1]), long.Parse(fieldData[4]));
                    break;
                #endregion

                #region ServiceAreas

                case "srvgeo":

                    if (HasMigratedAllServiceAreas)
                    {
                        MigratedServiceAreas.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region ServiceLocations

                case "srvloc":

                    // Composite key like those for bid items and phases; an empty field 2 skips
                    // the row.
                    if (HasMigratedAllServiceLocations
                        && fieldData[2].Length > 0)
                    {
                        MigratedServiceLocations.Add(fieldData[1] + "\t" + fieldData[2]);
                    }

                    break;

                #endregion

                #region ServiceRoutes

                case "srvrte":

                    if (HasMigratedAllServiceRoutes)
                    {
                        MigratedServiceRoutes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region ServiceTypes

                case "srvtyp":

                    if (HasMigratedAllServiceTypes)
                    {
                        MigratedServiceTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Subcontracts

                case "subcon":

                    if (HasMigratedAllSubcontracts)
                    {
                        MigratedSubcontracts.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region ClientSizes

                case "szelst":

                    if (HasMigratedAllClientSizes)
                    {
                        MigratedClientSizes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region TaxDistricts

                case "taxdst":

                    if (HasMigratedAllTaxDistricts)
                    {
                        MigratedTaxDistricts.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region TaxEntities

                case "taxent":

                    if (HasMigratedAllTaxEntities)
                    {
                        MigratedTaxEntities.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region EmployeeRateTables

                case "timemp":

                    if (HasMigratedAllEmployeeRateTables)
                    {
                        MigratedEmployeeRateTables.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region EquipmentRateTables

                case "timeqp":

                    if (HasMigratedAllEquipmentRateTables)
                    {
                        MigratedEquipmentRateTables.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region Parts

                case "tkfprt":

                    if (HasMigratedAllParts)
                    {
                        // Part keys are stored as Int64 and looked up as tkfprt.recnum.
                        MigratedParts.Add(Int64.Parse(fieldData[1])); // Record number
                    }

                    break;

                #endregion

                #region TransmittalTypes

                case "trmtyp":

                    if (HasMigratedAllTransmittalTypes)
                    {
                        MigratedTransmittalTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;
                #endregion

                #region TrainingTypes

                case "trntyp":

                    if (HasMigratedAllTrainingTypes)
                    {
                        MigratedTrainingTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;
                #endregion

                #region TaskTypes

                case "tsktyp":

                    if (HasMigratedAllTaskTypes)
                    {
                        MigratedTaskTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;
                #endregion

                #region VendorTypes

                case "vndtyp":

                    if (HasMigratedAllVendorTypes)
                    {
                        MigratedVendorTypes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;
                #endregion

                #region CompCodes

                case "wkrcmp":

                    if (HasMigratedAllCompCodes)
                    {
                        // Last table handled; any other table name passes through the switch
                        // without change.
                        MigratedCompCodes.Add(Int32.Parse(fieldData[1])); // Record number
                    }

                    break;
                    #endregion

            }
        }

        #endregion

        #region IsInvalidRelation

        /// <summary>
        /// This function tells whether this reference has to be ignored
        /// </summary>
        internal static bool IsInvalidRelation(FieldProps.Props fieldProps, string fieldValue, bool isParentFieldRequired, NorveTor.SQL.Connection connection)
        {
            // Initialize return value, by default indicates that reference has to be wrote 
            bool returnValue = false;

            // If the reference still does not exist (by default migrated), 
            // otherwise should not be committed to db
            bool result = true;

            // Set when a missing bid item or phase belongs to a migrated job
            bool isParentRequired = false;

            // If the Field is part of a Relation
            if (fieldProps.Relation.Length > 0 && fieldValue.Length > 0)
            {
                // Account code is the only composite pkey so handle it differently
                if (fieldProps.Relation == "lgrsub.recnum")
                {
                    // Composite account references arrive as two tab-separated numbers, account
                    // first and subaccount second, for example "1200\t27". A value without a tab
                    // yields only one part, and reading the second part below then throws
                    // IndexOutOfRangeException.
                    string[] modifiedFieldValue = fieldValue.Split('\t');

                    // An empty or "0" account part returns true before any lookup or
                    // CreateMissingReference call is made.
                    if (modifiedFieldValue[0].Length == 0 || modifiedFieldValue[0] == "0")
                    {
                        // The GLS has no subAccounts - they were not exported from CM: ignore it
                        returnValue = true;
                    }
                    else
                    {

                        // Actual account recnum of the account reference
                        Int64 recnum = Int64.Parse(modifiedFieldValue[0]);

                        // Actual subaccount recnum of the account reference, i.e.
                        // if the account reference is a Job it will contain the Jobs recnum, etc.
                        Int64 subaccount_recnum = Int64.Parse(modifiedFieldValue[1]);

                        // Verify Accounts Receivable parent account
                        if (recnum == LedgerSetup.AccountsReceivable)
                        {
                            // Check if the receivables account is a passed Job (else one of the Job subaccounts had negative balance & may not be Migrated)
                            if (!MigratedJobs.Contains(subaccount_recnum))
                            {
                                // In this branch the caller's isParentFieldRequired decides, not
                                // fieldProps.IsRequired. When it is true, the missing job is
                                // passed to CreateMissingReference and returnValue stays false, so
                                // the reference is still written.
                                if (isParentFieldRequired)
                                {
                                    Migrator.CreateMissingReference("actrec.recnum", subaccount_recnum.ToString(), connection);
                                }
                                else
                                {
                                    // Not required, so the reference is dropped by returning true.
                                    returnValue = true;
                                }
                            }
                        }
                        // Verify Accounts Payable parent account
                        else if (recnum == LedgerSetup.AccountsPayable)
                        {
                            // Check if the payables account is a passed Vendor (else one of the Vendor subaccounts had negative balance & may not be Migrated)
                            if (!MigratedVendors.Contains(subaccount_recnum))
                            {
                                // Same rule for payables, with the subaccount part looked up in
                                // MigratedVendors.
                                if (isParentFieldRequired)
                                {
                                    Migrator.CreateMissingReference("actpay.recnum", subaccount_recnum.ToString(), connection);
                                }
                                else
                                {
                                    returnValue = true;
                                }
                            }
                        }
                        // Verify Service Receives Account
                        else if (recnum == LedgerSetup.ServiceReceivable)
                        {
                            // Service receivable subaccounts must be migrated clients. A miss
                            // either creates the reccln parent or drops the reference.
                            if (!MigratedClients.Contains(subaccount_recnum))
                            {
                                if (isParentFieldRequired)
                                {
                                    Migrator.CreateMissingReference("reccln.recnum", subaccount_recnum.ToString(), connection);
                                }
                                else
                                {
                                    returnValue = true;
                                }
                            }
                        }
                        // Verify Equipment Accounts
                        else if ((recnum == LedgerSetup.EquipmentAsset || recnum == LedgerSetup.EquipmentDepreciation || recnum == LedgerSetup.EquipmentLoans))
                        {
                            // All three equipment ledger accounts share one check against
                            // MigratedEquipment. For an asset account reference whose subaccount
                            // part is 9, with 9 not in the list and isParentFieldRequired false,
                            // the method returns true.
                            if (!MigratedEquipment.Contains(subaccount_recnum))
                            {
                                if (isParentFieldRequired)
                                {
                                    Migrator.CreateMissingReference("eqpmnt.recnum", subaccount_recnum.ToString(), connection);
                                }
                                else
                                {
                                    returnValue = true;
                                }
                            }
                        }
                        else if (!MigratedSubaccounts.Contains(fieldValue))
                        {
                            // Any other account is checked by its whole tab-joined value against
                            // MigratedSubaccounts, so "1200\t27" matches only if an lgrsub row
                            // produced exactly that string. Here the full value and the relation,
                            // not a single part, go to CreateMissingReference.
                            if (isParentFieldRequired)
                            {
                                Migrator.CreateMissingReference(fieldProps.Relation, fieldValue, connection);
                            }
                            else
                            {
                                returnValue = true;
                            }
                        }
                    }
                }
                else
                {
                    // Each case sets result to whether the parsed value is in the table's list. A
                    // relation with no case leaves result true, and the reference is kept. The
                    // parse type in each case matches the list's element type, and a value that
                    // does not parse throws to the caller.
                    switch (fieldProps.Relation)
                    {
                        #region Single field references

                        // Example: with MigratedVendors holding 7 and 42, the value "42" gives
                        // result true and the method returns false. The value "43" gives false and
                        // goes on to the required check below.
                        case "actpay.recnum":
                            result = MigratedVendors.Contains(Int64.Parse(fieldValue));
                            break;
                        case "actrec.recnum":
                            // Jobs are matched as Int64 against the keys taken from actrec rows.
                            result = MigratedJobs.Contains(Int64.Parse(fieldValue));
                            break;
                        case "altqry.recnum":
                            result = MigratedAlertQueries.Contains(Int64.Parse(fieldValue));
                            break;
                        case "apttyp.recnum":
                            result = MigratedAppointmentTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "asmcls.recnum":
                            result = MigratedAssemblyClasses.Contains(Int64.Parse(fieldValue));
                            break;
                        // Bid item values are the tab-joined job and item numbers, compared first
                        // as whole strings.
                        case "biditm.itmnum":
                            result = MigratedBidItems.Contains(fieldValue);

                            if (!result)
                            {
                                // Only reached on a miss. The value must contain a tab, or reading
                                // index 1 throws IndexOutOfRangeException.
                                string[] modifiedFieldValue = fieldValue.Split('\t');

                                string job = modifiedFieldValue[0];
                                string itmnum = modifiedFieldValue[1];

                                // If the job itself was not migrated, result and isParentRequired
                                // both stay false. The reference is then created only when the
                                // field is required, and is otherwise dropped.
                                if (MigratedJobs.Contains(Int64.Parse(job)))
                                {
                                    // Item "0" under a migrated job is accepted and cached in
                                    // MigratedBidItems, so the next identical value matches on the
                                    // first Contains without splitting.
                                    if (itmnum == "0") // BidItem 0 may exist even if the Job's BidItem file is empty.
                                    {
                                        result = true;
                                        MigratedBidItems.Add(fieldValue);
                                    }
                                    else
                                    {
                                        // Any other missing item under a migrated job forces
                                        // CreateMissingReference below, even when the field itself
                                        // is optional. For "15\t3" with job 15 migrated, that call
                                        // receives "biditm.itmnum" and "15\t3".
                                        isParentRequired = true;
                                    }
                                }
                            }
                            break;
                        case "ca_tax.recnum":
                            result = MigratedTaxCodes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "chgtyp.recnum":
                            result = MigratedChangeTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "clnsts.recnum":
                            result = MigratedClientStatuses.Contains(Int32.Parse(fieldValue));
                            break;
                        case "clntyp.recnum":
                            result = MigratedClientTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "conlst.recnum":
                            result = MigratedServiceContracts.Contains(Int32.Parse(fieldValue));
                            break;
                        case "coresp.recnum":
                            result = MigratedCorrespondence.Contains(Int64.Parse(fieldValue));
                            break;
                        case "cortyp.recnum":
                            result = MigratedCorrespondenceTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "cstcde.recnum":
                            // Decimal lookup, so a reference "12.5" matches a stored 12.50.
                            result = MigratedCostCodes.Contains(Decimal.Parse(fieldValue));
                            break;
                        case "cstdiv.recnum":
                            result = MigratedCostDivisions.Contains(Int64.Parse(fieldValue));
                            break;
                        case "dptmnt.recnum":
                            result = MigratedDepartments.Contains(Int64.Parse(fieldValue));
                            break;
                        case "empabs.recnum":
                            result = MigratedAbsences.Contains(Int32.Parse(fieldValue));
                            break;
                        case "employ.recnum":
                            result = MigratedEmployees.Contains(Int64.Parse(fieldValue));
                            break;
                        case "eqpmnt.recnum":
                            result = MigratedEquipment.Contains(Int64.Parse(fieldValue));
                            break;
                        case "eqptyp.recnum":
                            result = MigratedEquipmentTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "grplst.recnum":
                            result = MigratedUserGroups.Contains(Int32.Parse(fieldValue));
                            break;
                        case "inctyp.recnum":
                            result = MigratedIncidentTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "invloc.recnum":
                            result = MigratedInventoryLocations.Contains(Int32.Parse(fieldValue));
                            break;
                        // Phases follow the bid item rules exactly, with phase "0" accepted under
                        // a migrated job.
                        case "jobphs.phsnum":
                            result = MigratedPhases.Contains(fieldValue);

                            if (!result)
                            {
                                string[] modifiedFieldValue = fieldValue.Split('\t');

                                string job = modifiedFieldValue[0];
                                string phsnum = modifiedFieldValue[1];

                                if (MigratedJobs.Contains(Int64.Parse(job)))
                                {
                                    // Example: "15\t0", missing from MigratedPhases but with job
                                    // 15 migrated, is added and accepted. "15\t2" sets
                                    // isParentRequired instead.
                                    if (phsnum == "0")
                                    {
                                        result = true;
                                        MigratedPhases.Add(fieldValue);
                                    }
                                    else
                                    {
                                        isParentRequired = true;
                                    }
                                }
                            }
                            break;
                        case "jobtyp.recnum":
                            result = MigratedJobTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "ledsrc.recnum":
                            result = MigratedLeadSources.Contains(Int32.Parse(fieldValue));
                            break;
                        // Single-field account references only. Composite account codes took the
                        // lgrsub branch above and never reach here.
                        case "lgract.recnum":
                            result = MigratedAccounts.Contains(Int64.Parse(fieldValue));
                            break;
                        case "lictyp.recnum":
                            result = MigratedLicenseTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "loctax.recnum":
                            result = MigratedPayrollLocales.Contains(Int32.Parse(fieldValue));
                            break;
                        case "mallst.recnum":
                            result = MigratedMailings.Contains(Int32.Parse(fieldValue));
                            break;
                        case "mtgtyp.recnum":
                            result = MigratedMeetingTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "paygrp.recnum":
                            result = MigratedPaygroups.Contains(Int32.Parse(fieldValue));
                            break;
                        case "paypst.recnum":
                            result = MigratedPayrollPositions.Contains(Int32.Parse(fieldValue));
                            break;
                        case "payrec.recnum":
                            result = MigratedPayrollRecords.Contains(Int64.Parse(fieldValue));
                            break;
                        case "payuni.recnum":
                            result = MigratedUnions.Contains(Int32.Parse(fieldValue));
                            break;
                        case "pchord.recnum":
                            result = MigratedPurchaseOrders.Contains(Int64.Parse(fieldValue));
                            break;
                        case "pchtyp.recnum":
                            result = MigratedPoTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "prdlst.recnum":
                            result = MigratedProducts.Contains(Int32.Parse(fieldValue));
                            break;
                        case "prmchg.recnum":
                            result = MigratedChangeOrders.Contains(Int64.Parse(fieldValue));
                            break;
                        case "prtcls.recnum":
                            result = MigratedPartClasses.Contains(Int64.Parse(fieldValue));
                            break;
                        case "reccln.recnum":
                            result = MigratedClients.Contains(Int64.Parse(fieldValue));
                            break;
                        case "reqinf.recnum":
                            result = MigratedRfis.Contains(Int64.Parse(fieldValue));
                            break;
                        case "reqprp.recnum":
                            result = MigratedRfps.Contains(Int64.Parse(fieldValue));
                            break;
                        case "reqtyp.recnum":
                            result = MigratedRequestTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "rfityp.recnum":
                            result = MigratedRfiTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "sbctyp.recnum":
                            result = MigratedSubcontractTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "sbmsts.recnum":
                            result = MigratedSubmittalStatuses.Contains(Int32.Parse(fieldValue));
                            break;
                        case "schtsk.recnum":
                            result = MigratedTasks.Contains(Decimal.Parse(fieldValue));
                            break;
                        case "srvgeo.recnum":
                            result = MigratedServiceAreas.Contains(Int32.Parse(fieldValue));
                            break;
                        // Service locations are matched as whole tab-joined strings with no job
                        // fallback, so a miss goes straight to the required check.
                        case "srvloc.locnum":
                            result = MigratedServiceLocations.Contains(fieldValue);
                            break;
                        case "srvrte.recnum":
                            result = MigratedServiceRoutes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "srvtyp.recnum":
                            result = MigratedServiceTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "subcon.recnum":
                            result = MigratedSubcontracts.Contains(Int64.Parse(fieldValue));
                            break;
                        case "szelst.recnum":
                            result = MigratedClientSizes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "taxdst.recnum":
                            result = MigratedTaxDistricts.Contains(Int32.Parse(fieldValue));
                            break;
                        case "taxent.recnum":
                            result = MigratedTaxEntities.Contains(Int32.Parse(fieldValue));
                            break;
                        case "timemp.recnum":
                            result = MigratedEmployeeRateTables.Contains(Int32.Parse(fieldValue));
                            break;
                        case "timeqp.recnum":
                            result = MigratedEquipmentRateTables.Contains(Int32.Parse(fieldValue));
                            break;
                        case "tkfprt.recnum":
                            result = MigratedParts.Contains(Int64.Parse(fieldValue));
                            break;
                        case "trmtyp.recnum":
                            result = MigratedTransmittalTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "trntyp.recnum":
                            result = MigratedTrainingTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "tsktyp.recnum":
                            result = MigratedTaskTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        case "vndtyp.recnum":
                            result = MigratedVendorTypes.Contains(Int32.Parse(fieldValue));
                            break;
                        // Last single-field case. Relations not listed in this switch fall out
                        // with result still true.
                        case "wkrcmp.recnum":
                            result = MigratedCompCodes.Contains(Int32.Parse(fieldValue));
                            break;
                            #endregion
                    }


                    // Reached for every relation except lgrsub.recnum. When result is still true
                    // nothing else happens, and the reference is written.
                    if(!result)
                    {
                        // Uses fieldProps.IsRequired and does not consult the
                        // isParentFieldRequired parameter. isParentRequired is the local flag, set
                        // only by the bid item and phase cases.
                        if (fieldProps.IsRequired || isParentRequired)
                        {
                            // returnValue stays false after this call, so the reference is kept.
                            Migrator.CreateMissingReference(fieldProps.Relation, fieldValue, connection);
                        }
                        else
                        {
                            // An optional reference to a row that is not in the list is reported
                            // as one to ignore.
                            returnValue = true;
                        }
                    }
                }
            }

            // true means drop the reference. false means keep it: its target was found, no
            // relation or value applied, or CreateMissingReference was called.
            return returnValue;
        }

        #endregion

        #endregion
    }
}
