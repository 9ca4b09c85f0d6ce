/*
 * Pages through equipment for time entry, passing the request to the repository only when the
 * identity and paging parameters pass the base checks.
 */
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Services
{
    public class EquipmentService : ServiceBase<Equipment>, IEquipmentService
    {
        private readonly IEquipmentRepository _repository;
        public EquipmentService(IEquipmentRepository equipmentRepository, 
                                IConfiguration configuration)
            : base(equipmentRepository, configuration)
        {
            _repository = equipmentRepository;
        }

        /// <summary>
        /// The repository task is returned without awaiting it. A rejected request gets an
        /// already-completed task whose result is null, so callers must check the result rather
        /// than expect an exception.
        /// </summary>
        public Task<IEnumerable<Equipment>> GetManyTimeEntryAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (ValidParameters(companyName, identity, correlationId) &&
                ValidParameters(skip, take, sortField))
            {
                return _repository.GetManyTimeEntryAsync(companyName, identity, correlationId, skip, take, sortField, ascending, cancellationToken);
            }
            return Task.FromResult<IEnumerable<Equipment>>(null);
        }
    }
}
