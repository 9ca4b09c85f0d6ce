/*
 * Exposes the generic ServiceBase operations for FieldReportHeader over its repository, with no
 * extra methods; the constructor only forwards its arguments to the base.
 */
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Interfaces;

namespace NorveTor.WebApi.Core.Services
{
    public class FieldReportHeaderService : ServiceBase<FieldReportHeader>, IFieldReportHeaderService
    {
        public FieldReportHeaderService(IFieldReportHeaderRepository fieldReportHeaderRepository, 
                                        IConfiguration configuration) 
            : base(fieldReportHeaderRepository, configuration)
        {
        }
    }
}
