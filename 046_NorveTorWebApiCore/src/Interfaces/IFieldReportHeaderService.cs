using NorveTor.WebApi.Core.Domain;

namespace NorveTor.WebApi.Core.Interfaces
{
    /// <summary>
    /// Adds nothing to the base service contract.
    /// </summary>
    public interface IFieldReportHeaderService : IServiceBase<FieldReportHeader>
    {
    }
}
