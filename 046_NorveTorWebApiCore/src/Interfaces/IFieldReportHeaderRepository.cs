using NorveTor.WebApi.Core.Domain;

namespace NorveTor.WebApi.Core.Interfaces
{
    /// <summary>
    /// Adds nothing to the base repository contract.
    /// </summary>
    public interface IFieldReportHeaderRepository : IRepositoryBase<FieldReportHeader>
    {
    }
}
