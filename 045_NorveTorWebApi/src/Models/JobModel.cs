using System;
using System.Collections.Generic;

namespace NorveTor.WebApi.Models
{
    /// <summary>
    /// A job with its phases as the API gives it.
    /// </summary>
    public class JobModel
    {
        public ulong Id { get; set; }
        public string Name { get; set; }
        public IEnumerable<PhaseModel> Phases { get; set; }
    }
}
