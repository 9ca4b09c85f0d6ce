/*
 * Maps a Job domain object to a JobModel, with its phases as PhaseModel items; a null job throws
 * ArgumentNullException.
 */
using NorveTor.WebApi.Core.Domain;
using System;
using System.Linq;

namespace NorveTor.WebApi.Models.Mappers
{
    public static class JobMapper
    {
        public static JobModel ToModel(this Job job)
        {
            if (job == null)
            {
                throw new ArgumentNullException("job");
            }

            return new JobModel
            {
                Id = job.Id,
                Name = job.Name,
                Phases = job.Phases?.Select(p =>
                        new PhaseModel()
                        {
                            Id = p.Id,
                            Name = p.Name
                        })
            };
        }
    }
}
