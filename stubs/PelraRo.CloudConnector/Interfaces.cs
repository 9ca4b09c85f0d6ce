// Stand-in for the cloud connector's integration contract (PelraRo.CloudConnector.Integration.Interfaces):
// the interfaces its host calls on a plug-in (056 ScaPlugin) and the data contracts that travel between
// them, with only the members the plug-in uses. The host itself is not to be had.
using System.Collections.Generic;
using System.Security;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;

namespace PelraRo.CloudConnector.Integration.Interfaces
{
    public interface IEntityRetrieval
    {
        GetContactsResponse GetContacts(string userName, SecureString password, string connectionInfo, string hashValue);
        GetJobsResponse GetJobs(string userName, SecureString password, string connectionInfo, string hashValue);
        GetVendorsResponse GetVendors(string userName, SecureString password, string connectionInfo, string hashValue);
        EntityContainer<Equipment> GetEquipments(string userName, SecureString password, string connectionInfo, string hashValue);
        EntityContainer<PayPeriod> GetPayPeriods(string userName, SecureString password, string connectionInfo, string hashValue);
        EntityContainer<Certification> GetCertifications(string userName, SecureString password, string connectionInfo, string hashValue);
        EntityContainer<PayType> GetPayTypes(string userName, SecureString password, string connectionInfo, string hashValue);
        EntityContainer<Employee> GetEmployees(string userName, SecureString password, string connectionInfo, string hashValue);
        EntityContainer<Category> GetCategories(string userName, SecureString password, string connectionInfo, string hashValue);
        EntityContainer<CostCode> GetCostCodes(string userName, SecureString password, string connectionInfo, string hashValue);
        EntityContainer<SubJob> GetSubJobs(string userName, SecureString password, string connectionInfo, string hashValue);
    }

    public interface IEntityRetrievalV2
    {
        EntityContainer<EmployeeV2> GetEmployeesV2(string userName, SecureString password, string connectionInfo, string hashValue);
        EntityContainer<Union> GetUnions(string userName, SecureString password, string connectionInfo, string hashValue);
    }

    public interface IEntityPosting
    {
        PostEntryResponse<EquipmentCost> PostEquipmentCostEntry(string userName, SecureString password, string connectionInformation, IEnumerable<EquipmentCost> equipmentCosts);
        PostEntryResponse<ProductionUnit> PostProductionUnitEntry(string userName, SecureString password, string connectionInformation, IEnumerable<ProductionUnit> productionUnits);
        PostEntryResponse<TimeEntry> PostTimeEntry(string userName, SecureString password, string connectionInformation, IEnumerable<TimeEntry> timeEntries);
    }

    public interface IEntityPostingV2
    {
        PostEntryResponse<TimeEntryV2> PostTimeEntryV2(string userName, SecureString password, string connectionInformation, IEnumerable<TimeEntryV2> timeEntries);
    }

    public interface IReportRequest
    {
        ReportListResponse ReportList(string userName, SecureString password, string connectionInformation, string hashValue);
        RequestReportResponse RequestReport(string userName, SecureString password, string connectionInformation, string reportUniqueIdentifier, string reportResponseFilepath, ReportParamValue[] parameterValues, SystemFilterParamValue[] filterValues);
    }

    public interface IVersionInfo
    {
        GetInterfaceVersionResponse GetInterfaceVersion();
        GetProductVersionResponse GetProductVersion();
    }

    public interface IVerifyCredentials
    {
        ApplicationAdministratorCredentialsRequiredResponse ApplicationAdministratorCredentialsRequired();
        ValidApplicationAdministratorResponse ValidApplicationAdministrator(string userName, SecureString password);
        ValidConnectionsForCredentialsResponse ValidConnectionsForCredentials(string userName, SecureString password);
        ValidCredentialsResponse ValidCredentials(string userName, SecureString password);
        ValidateConnectionResponse ValidateConnection(string userName, SecureString password, string connectionInfo);
    }
}
